/*
 * Represents a defect definition with a code, a name, remarks and a points value per defect. It is
 * a GB4Master subclass made only of virtual pass-through properties and carries no logic.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    [Serializable]
    public class Defect : GB4Master
    {
        private System.Int32 id;
        private System.String code;
        private System.String name;
        /// <summary>
        /// Point per defect is a double with no bounds, so fractional or negative points are kept
        /// as assigned.
        /// </summary>
        private System.Double pointperdefect;
		private System.String remarks;

        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }
        public virtual System.String Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public virtual System.String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public virtual System.Double PointPerDefect
        {
            get { return this.pointperdefect; }
            set { this.pointperdefect = value; }
        }

        public virtual System.String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
		public Defect() : base() { }
    }
    
}
