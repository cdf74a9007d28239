/*
 * Records one schedule line tied to an MMHead document and an MMDetail line, with its party and
 * branch, a date, a scheduled quantity, and that quantity split into good, rejected, rework and
 * other amounts. The class is a flat property bag with virtual accessors and no behaviour, so any
 * totals or checks happen in the code that uses it.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.LogisticsDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Marked [Serializable], so its fields, including the referenced document, detail, party and
    /// branch objects, are copied by field-based serialization.
    /// </summary>
    [Serializable]
    public class MMSchedule
    {
        private int id;
        public virtual int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private MMHead document;
        public virtual MMHead Document
        {
            get { return this.document; }
            set { this.document = value; }
        }
        private MMDetail documentdetail;
        public virtual MMDetail DocumentDetail
        {
            get { return this.documentdetail; }
            set { this.documentdetail = value; }
        }
        private Int16 slno;
        public virtual Int16 SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }
        private Party party;
        public virtual Party Party
        {
            get { return this.party; }
            set { this.party = value; }
        }
        private PartyBranch partybranch;
        public virtual PartyBranch PartyBranch
        {
            get { return this.partybranch; }
            set { this.partybranch = value; }
        }
        /// <summary>
        /// DateTime is a value type, so an unset ScheduleDate holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime scheduledate;
        public virtual DateTime ScheduleDate
        {
            get { return this.scheduledate; }
            set { this.scheduledate = value; }
        }
        /// <summary>
        /// ScheduleQuantity is stored separately from the four outcome quantities below. Nothing
        /// checks that GoodQuantity + RejectedQuantity + ReworkQuantity + OtherQuantity equals it.
        /// For example, 100 scheduled with 90 good and 5 rejected is kept exactly as entered.
        /// </summary>
        private Double schedulequantity;
        public virtual Double ScheduleQuantity
        {
            get { return this.schedulequantity; }
            set { this.schedulequantity = value; }
        }
        private Double goodquantity;
        public virtual Double GoodQuantity
        {
            get { return this.goodquantity; }
            set { this.goodquantity = value; }
        }
        private Double rejectedquantity;
        public virtual Double RejectedQuantity
        {
            get { return this.rejectedquantity; }
            set { this.rejectedquantity = value; }
        }
        private Double reworkquantity;
        public virtual Double ReworkQuantity
        {
            get { return this.reworkquantity; }
            set { this.reworkquantity = value; }
        }
        private Double otherquantity;
        public virtual Double OtherQuantity
        {
            get { return this.otherquantity; }
            set { this.otherquantity = value; }
        }
        private String remarks;
        public virtual String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
    }
}
