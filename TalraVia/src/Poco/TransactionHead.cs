/*
 * Holds a voucher header identified by plain integer ids (class, sub-class, voucher type, item),
 * together with a date, a number string and the TransactionTail rows that belong to it.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    public class TransactionHead
    {
        #region "Class Variables"

        private int id;
        private int classid;
        private int subclassid;
        private int vouchertypeid;
        private DateTime vdate;
        private string vino;
        private int itemid;
        /// <summary>
        /// Starts as an empty list, so unlike the list properties of the other entities it can be
        /// added to without a null check. Assigning null through the setter removes that guarantee.
        /// </summary>
        private IList<TransactionTail> transactiontaillist = new List<TransactionTail>();

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual int ClassId { get { return classid; } set { this.classid = value; } }
        public virtual int SubClassId { get { return subclassid; } set { this.subclassid = value; } }
        public virtual int VoucherTypeId { get { return vouchertypeid; } set { this.vouchertypeid = value; } }
        public virtual DateTime Vdate { get { return vdate; } set { this.vdate = value; } }
        public virtual string Vino { get { return vino; } set { this.vino = value; } }
        public virtual int ItemId { get { return itemid; } set { this.itemid = value; } }
        public virtual IList<TransactionTail> TransactionTailList { get { return transactiontaillist; } set { this.transactiontaillist = value; } }

        #endregion  

    }
}
