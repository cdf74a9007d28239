/*
 * Holds one row of schedule reporting data as a plain property bag: identifiers tying the row to a
 * document and a detail line, party and branch references, dates, a scheduled quantity with four
 * outcome quantities, and week and month labels. Each property reads and writes its backing field
 * directly, with no validation or derived values, so consumers see exactly what was assigned.
 */
using System;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// [Serializable] lets runtime serializers copy the whole field graph, but serializing fails if
    /// a non-null Party or PartyBranch value is of a type that is not itself serializable.
    /// </summary>
    [System.Serializable]
    public class MMScheduleReport
    {
        private int id;
        private int documentid;
        private int documentdetailid;
        private short slno;
        #region Entity
        /// <summary>
        /// Party and branch are held as object references, not ids, and stay null until assigned,
        /// so readers must check them before dereferencing.
        /// </summary>
        private PartyReport party;
        private PartyBranchReport partybranch;
        /// <summary>
        /// Unset DateTime fields hold DateTime.MinValue rather than null, so a missing date shows
        /// up as that minimum value.
        /// </summary>
        private DateTime scheduledate;
        /// <summary>
        /// Quantities are doubles, and no code here relates them, so nothing ensures that good,
        /// rejected, rework and other add up to the scheduled amount.
        /// </summary>
        private Double schedulequantity;
        private Double goodquantity;
        private Double rejectedquantity;
        private Double reworkquantity;
        private Double otherquantity;
        private string remarks;
        private int week;
        private string month;
        private DateTime mmscheduledate;
        #endregion

        #region Simple Properties

        public virtual int Week
        {
            get { return week; }
            set { week = value; }
        }
        public virtual string Month
        {
            get { return month; }
            set { month = value; }
        }
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public virtual int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public virtual short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        #endregion

        #region Entity Properties
        public virtual PartyReport Party
        {
            get { return party; }
            set { party = value; }
        }
        public virtual PartyBranchReport PartyBranch
        {
            get { return partybranch; }
            set { partybranch = value; }
        }
        public virtual DateTime ScheduleDate
        {
            get { return scheduledate; }
            set { scheduledate = value; }
        }
        public virtual Double ScheduleQuantity
        {
            get { return schedulequantity; }
            set { schedulequantity = value; }
        }
        public virtual Double GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        public virtual Double RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }
        public virtual Double ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public virtual Double OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// Unlike every other property in this class, MMScheduleDate is not virtual, so a derived
        /// type cannot override it.
        /// </summary>
        public DateTime MMScheduleDate
        {
            get { return mmscheduledate; }
            set { mmscheduledate = value; }
        }
        #endregion
        #region Child Collections
        #endregion
    }
}
