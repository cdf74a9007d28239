/*
 * Describes a measure type: a code and name, a count of measures, up to five name slots D1Name to
 * D5Name, an expression string and a UOM. Every member is a virtual get/set pair over a private
 * field with no logic.
 */
using System;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
namespace TalraVia.Poco

{
    [Serializable()]
	public class MeasureType : GB4Master     {
        #region Properties
        int id;
        string code;
        string name;
        /// <summary>
        /// NoOfMeasure is a byte with no cap, and nothing ties it to how many of the five D1Name to
        /// D5Name slots are filled, so a count of 7, or a count of 2 with all five names set, is
        /// accepted.
        /// </summary>
        byte noofmeasure;
        string d1name;
        string d2name;
        string d3name;
        string d4name;
        string d5name;
        /// <summary>
        /// TypeExpression is only stored here; nothing in this class parses or checks it.
        /// </summary>
        string typeexpression;
		UOM uom;
        public virtual int Id            {
            get { return this.id; }
            set { this.id = value; }
        }
        public virtual string Code            {
            get { return this.code; }
            set { this.code = value; }
        }
        public virtual string Name            {
            get { return this.name; }
            set { this.name = value; }
        }
        public virtual string D1Name            {
            get { return this.d1name; }
            set { this.d1name = value; }
        }
        public virtual string D2Name            {
            get { return this.d2name; }
            set { this.d2name = value; }
        }
        public virtual string D3Name            {
            get { return this.d3name; }
            set { this.d3name = value; }
        }
        public virtual string D4Name            {
            get { return this.d4name; }
            set { this.d4name = value; }
        }
        public virtual string D5Name            {
            get { return this.d5name; }
            set { this.d5name = value; }
        }
        public virtual byte NoOfMeasure            {
            get { return this.noofmeasure; }
            set { this.noofmeasure = value; }
        }
        public virtual string TypeExpression            {
            get { return this.typeexpression; }
            set { this.typeexpression = value; }
        }
        public virtual UOM Uom            {
            get { return this.uom; }
            set { this.uom = value; }
        }
        #endregion
    }

}
