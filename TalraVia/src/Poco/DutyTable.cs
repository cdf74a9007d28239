/*
 * Holds a duty table's id, code and name plus its detail lines, each exposed through a virtual
 * get/set pair that only reads or writes its backing field.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A serializable duty table that owns an ordered list of detail lines.
    /// </summary>
    [Serializable]
    public class DutyTable : GB4Master
    {
        private System.Int32 id;
        private System.String code;
        private System.String name;
        //Aggregation
        private IList<TalraVia.Poco.DutyTableDetail> dutytabledetailarray;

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
        /// <summary>
        /// The constructor never creates this list, so it reads null until assigned, and the setter
        /// keeps the caller's own list reference.
        /// </summary>
        public virtual IList<DutyTableDetail> DutyTableDetailArray
        {
            get { return this.dutytabledetailarray; }
            set { this.dutytabledetailarray = value; }
        }
        public DutyTable() : base() { }
    }

}
