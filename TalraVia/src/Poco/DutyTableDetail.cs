/*
 * Represents one numbered line of a duty table. It points back to its DutyTable, names a
 * transaction type and carries a list of add-on entries. It is [Serializable] and, unlike most
 * neighbouring classes, declares no base class.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    [Serializable]
    public class DutyTableDetail
    {
        private System.Int32 id;
        private DutyTable dutytable;
        private System.Int16 slno;
        private TransactionType transactiontype;

        //Aggregation
        private IList<DutyTableDetailAddOn> dutytabledetailaddon;


        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }
        public virtual DutyTable DutyTable
        {
            get { return this.dutytable; }
            set { this.dutytable = value; }
        }
        public virtual System.Int16 SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }
        public virtual TransactionType TransactionType
        {
            get { return transactiontype; }
            set { transactiontype = value; }
        }
        /// <summary>
        /// The add-on list starts null and is never created in this class, so callers must assign a
        /// list before adding to it or must check for null.
        /// </summary>
        public virtual IList<DutyTableDetailAddOn> DutyTableDetailAddOn
        {
            get { return this.dutytabledetailaddon; }
            set { this.dutytabledetailaddon = value; }
        }
    }
}
