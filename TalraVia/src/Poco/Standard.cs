/*
 * Holds a quality standard master on top of GB4Master: its id, code, name, remarks, nature and the
 * StandardType it belongs to. Every property simply stores or returns its field, with no checks.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A quality standard master, classed under a standard type.
    /// </summary>
    [Serializable]
    public class Standard : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        private string remarks;
        /// <summary>
        /// The standard type is kept as an object reference, not an id. It is null until it is set,
        /// and the setter stores the reference it is given.
        /// </summary>
        private StandardType standardtype;
        /// <summary>
        /// Nature is free text that is stored as given, and no property restricts the values it may
        /// take.
        /// </summary>
        private string nature;

        #endregion

        #region Properties

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { this.code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { this.remarks = value; }
        }

        public virtual StandardType StandardType
        {
            get { return standardtype; }
            set { this.standardtype = value; }
        }

        public virtual string Nature
        {
            get { return nature; }
            set { this.nature = value; }
        }
        #endregion
    }
}
