/*
 * Holds one counter operation record: its organization unit, period and business transaction type,
 * its own and reference number and date, the counter and cashier, open and close timestamps and
 * amounts, a day's target, a status byte and remarks. It derives from GB4Transaction and adds no
 * logic. Each property is a virtual getter and setter over a private field, so values come back
 * exactly as assigned and a subclass may override any accessor.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.User;
using TalraVia.Poco;
namespace TalraVia.Poco
{
    /// <summary>
    /// Marked [Serializable], so runtime formatters that honour SerializableAttribute write the
    /// private fields below when the object is serialized.
    /// </summary>
    [Serializable]
    public class CounterOperation : GB4Transaction
    {
        private System.Int32 id;
        private OrganizationUnit ou;
        private Period period;
        private BIZTransactionType biztransactiontype;
        private String number;
        private DateTime date;
        private String referencenumber;
        private DateTime referencedate;
        private Counter counter;
        /// <summary>
        /// The open and close timestamps are kept apart from Date. Nothing here checks that the
        /// close time follows the open time, and a timestamp that was never set reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime counteropentimestamp;
        private DateTime counterclosetimestamp;
        private User cashier;
        /// <summary>
        /// Open and close amounts are independent fields, and no difference or balance between them
        /// is computed in this class.
        /// </summary>
        private System.Double openamount;
        private System.Double closeamount;
        private System.Double daystarget;
        /// <summary>
        /// Counter status is a raw byte from 0 to 255 with no validation, so whatever code the
        /// caller assigns is stored and returned unchanged.
        /// </summary>
        private System.Byte counterstatus;
        private System.String remarks;
        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }
        public virtual OrganizationUnit OU
        {
            get { return this.ou; }
            set { this.ou = value; }
        }
        public virtual Period Period
        {
            get { return this.period; }
            set { this.period = value; }
        }
        public virtual BIZTransactionType BizTransactionType
        {
            get { return this.biztransactiontype; }
            set { this.biztransactiontype = value; }
        }
        public virtual String Number
        {
            get { return this.number; }
            set { this.number = value; }
        }
        public virtual DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }
        public virtual String ReferenceNumber
        {
            get { return this.referencenumber; }
            set { this.referencenumber = value; }
        }
        public virtual DateTime ReferenceDate
        {
            get { return this.referencedate; }
            set { this.referencedate = value; }
        }
        public virtual Counter Counter
        {
            get { return this.counter; }
            set { this.counter = value; }
        }
        public virtual DateTime CounterOpenTimeStamp
        {
            get { return this.counteropentimestamp; }
            set { this.counteropentimestamp = value; }
        }
        public virtual DateTime CounterCloseTimeStamp
        {
            get { return this.counterclosetimestamp; }
            set { this.counterclosetimestamp = value; }
        }
        public virtual User Cashier
        {
            get { return this.cashier; }
            set { this.cashier = value; }
        }
        public virtual System.Double OpenAmount
        {
            get { return this.openamount; }
            set { this.openamount = value; }
        }
        public virtual System.Double CloseAmount
        {
            get { return this.closeamount; }
            set { this.closeamount = value; }
        }
        public virtual System.Double DaysTarget
        {
            get { return this.daystarget; }
            set { this.daystarget = value; }
        }
        public virtual System.Byte CounterStatus
        {
            get { return this.counterstatus; }
            set { this.counterstatus = value; }
        }
        public virtual System.String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
        /// <summary>
        /// Calls the base parameterless constructor and sets nothing, so reference fields start
        /// null, numbers start at zero and dates start at DateTime.MinValue.
        /// </summary>
        public CounterOperation() : base() { }
    }
}
