/*
 * Holds a standard type master on top of GB4Master: its id, code, name and remarks, each set and
 * read without checks. The class is marked [Serializable].
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A standard type master that quality standards are classed under.
    /// </summary>
    [Serializable]
    public class StandardType : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Remarks is optional free text, and null or empty text is stored as given.
        /// </summary>
        private string remarks;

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
        #endregion
    }
}
