/*
 * Holds one input value tied to a document header, one of its lines and a Parameter, ordered by a
 * short serial. The value can be a date, text or number, stored next to a final number. Every
 * member is a plain virtual get/set over a private field, with no checks and no derived values.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Parameter;
namespace TalraVia.Poco

{
    public class MMAddon    {
        #region Properties
        int id;
        MMHead document;
        MMDetail documentdetail;
        short slno;
		Parameter parameter;
        DateTime inputdate;
        string inputtext;
        double inputvalue;
        double finalvalue;
        public virtual int Id            {
            get { return this.id; }
            set { this.id = value; }
        }
        public virtual MMHead Document            {
            get { return this.document; }
            set { this.document = value; }
        }
        public virtual MMDetail DocumentDetail            {
            get { return this.documentdetail; }
            set { this.documentdetail = value; }
        }
        public virtual short SlNo            {
            get { return this.slno; }
            set { this.slno = value; }
        }
        public virtual Parameter Parameter            {
            get { return this.parameter; }
            set { this.parameter = value; }
        }
        public virtual DateTime InputDate            {
            get { return this.inputdate; }
            set { this.inputdate = value; }
        }
        public virtual string InputText            {
            get { return this.inputtext; }
            set { this.inputtext = value; }
        }
        /// <summary>
        /// InputValue and FinalValue are kept apart, and nothing here computes one from the other,
        /// so whoever fills the object must set both; unset, each reads 0.
        /// </summary>
        public virtual double InputValue            {
            get { return this.inputvalue; }
            set { this.inputvalue = value; }
        }
        public virtual double FinalValue            {
            get { return this.finalvalue; }
            set { this.finalvalue = value; }
        }
        #endregion
    }

}
