/*
 * Maps an activity entry and its lines. The organization unit, period, person and transaction type
 * are plain ids, while the device, party branch and other charge are object references. Each
 * TActionDetail in ActionDetailArray points back to its entry through its Action property. The
 * register query reads PeriodFrom and PeriodTo.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.DevadminDAL.Poco;

namespace Evrenia.CRMDAL.Poco
{
    /// <summary>
    /// An activity entry (TACTION): a person's actions of a period, with one line a task worked on.
    /// </summary>
    [Serializable]
    public class TAction : GB4Transaction
    {
        #region "Class Variables"

        private int id;
        private string transactionnumber;
        private DateTime transactiondate;
        /// <summary>
        /// For a register day to match, this must be on or before that day.
        /// </summary>
        private DateTime periodfrom;
        /// <summary>
        /// And this must be on or after that day.
        /// </summary>
        private DateTime periodto;
        private string referencenumber;
        private DateTime referencedate;
        private byte entrymode;
        private int biztransactiontypeid;
        private int organizationunitid;
        private int periodid;
        /// <summary>
        /// A plain id, so loading the entry does not load the person.
        /// </summary>
        private int personid;
        private Device device;
        private PartyBranch partybranch;
        /// <summary>
        /// An object reference to the other charge; TActionDTO carries the same thing as
        /// OtherChargeId.
        /// </summary>
        private ChargeReport othercharge;
        private string remarks;
        private string tags;
        /// <summary>
        /// Starts as an empty List, so lines can be added to a new entry at once. It is typed as
        /// IList so NHibernate can put its own collection here on load, and the setter replaces the
        /// whole collection.
        /// </summary>
        private IList<TActionDetail> actiondetailarray = new List<TActionDetail>();

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string TransactionNumber { get { return transactionnumber; } set { this.transactionnumber = value; } }
        public virtual DateTime TransactionDate { get { return transactiondate; } set { this.transactiondate = value; } }
        public virtual DateTime PeriodFrom { get { return periodfrom; } set { this.periodfrom = value; } }
        public virtual DateTime PeriodTo { get { return periodto; } set { this.periodto = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { this.referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual byte EntryMode { get { return entrymode; } set { this.entrymode = value; } }
        public virtual int BIZTransactionTypeId { get { return biztransactiontypeid; } set { this.biztransactiontypeid = value; } }
        public virtual int OrganizationUnitId { get { return organizationunitid; } set { this.organizationunitid = value; } }
        public virtual int PeriodId { get { return periodid; } set { this.periodid = value; } }
        public virtual int PersonId { get { return personid; } set { this.personid = value; } }
        public virtual Device Device { get { return device; } set { this.device = value; } }
        public virtual PartyBranch PartyBranch { get { return partybranch; } set { this.partybranch = value; } }
        public virtual ChargeReport OtherCharge { get { return othercharge; } set { this.othercharge = value; } }
        public virtual string Remarks { get { return remarks; } set { this.remarks = value; } }
        public virtual string Tags { get { return tags; } set { this.tags = value; } }
        public virtual IList<TActionDetail> ActionDetailArray { get { return actiondetailarray; } set { this.actiondetailarray = value; } }

        #endregion
    }
}
