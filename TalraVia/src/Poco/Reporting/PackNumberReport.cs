/*
 * Records one pack for reporting: where it is held (OU, store, work centre, party branch), what it
 * contains (item, SKU, lot, pack), and its number, type and status. It also carries quantity and
 * weight figures, dates, points and shade. All members are virtual properties over private fields
 * with no logic, so each figure is exactly what a caller last assigned.
 */
namespace TalraVia.Poco.Reporting
{
    using System;
    using Evrenia.AccountsDAL.Poco.Reporting;
    using Evrenia.AdminDAL.Poco.Reporting;
    using Evrenia.PayrollDAL.Poco.Reporting;

    public class PackNumberReport
    {
        int id;     //pkid
        /// <summary>
        /// The location references OU, Store, WorkCenter and PartyBranch are independent and start
        /// null; this class requires none of them.
        /// </summary>
        OrganizationUnitReport ou;  //pkou
        StoreReport store;  //pkst
        WorkCenterReport workcenter;    //pkwc
        PartyBranchReport partybranch;  //pkpb
        ItemReport item;    //pkit
        SKUReport sku;      //pksk
        LotReport lot;      //pklt
        PackReport pack;    //pkpackingsize
        /// <summary>
        /// PackType, like PackStatus, is a byte code, and the class does not check it against any
        /// list of allowed values.
        /// </summary>
        byte packtype;   //pktype
        string number;  //pknumber
        /// <summary>
        /// Quantity, NetQuantity and the good, rejected, rework and other quantities are separate
        /// fields. With Quantity 100, GoodQuantity 90 and RejectedQuantity 10, NetQuantity still
        /// stays 0 until it is set.
        /// </summary>
        double quantity;    //pkquantity
        /// <summary>
        /// ShadowQuantity is kept apart from Quantity. Its property sits after NetWeight in the
        /// class but reads and writes this field the same way.
        /// </summary>
        double shadowquantity;  //pkshadowquantity
        /// <summary>
        /// Shortage and Excess are both stored, so a pack may carry values in both at once; neither
        /// is derived from the other quantities.
        /// </summary>
        double shortage;    //pkshortage
        double excess;  //pkexcess
        double netquantity; //pknetquantity
        double goodquantity;    //pkgoodquantity
        double rejectedquantity;    //pkrejectedquantity
        double reworkquantity;  //pkreworkquantity
        double otherquantity;   //pkotherquantity
        /// <summary>
        /// GrossWeight and NetWeight are stored separately, and nothing keeps NetWeight at or below
        /// GrossWeight.
        /// </summary>
        double grossweight; //pkgrossweight
        double netweight;   //pknetweight
        /// <summary>
        /// StartDate and ExpiryDate stay at DateTime.MinValue until set, and no check keeps
        /// ExpiryDate after StartDate.
        /// </summary>
        DateTime startdate; //pkmanfdate
        DateTime expirydate;//pkexpirydate
        /// <summary>
        /// A short, so Points runs from -32768 to 32767.
        /// </summary>
        short points;       //pkpoints
        string status;      //pkstatus
        string shade;       //pkshade
        byte packstatus; //pkpackstatus

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual OrganizationUnitReport OU
        {
            get { return ou; }
            set { this.ou = value; }
        }
        public virtual StoreReport Store
        {
            get { return store; }
            set { this.store = value; }
        }
        public virtual WorkCenterReport WorkCenter
        {
            get { return workcenter; }
            set { this.workcenter = value; }
        }
        public virtual PartyBranchReport PartyBranch
        {
            get { return partybranch; }
            set { this.partybranch = value; }
        }
        public virtual ItemReport Item
        {
            get { return item; }
            set { this.item = value; }
        }
        public virtual SKUReport SKU
        {
            get { return sku; }
            set { this.sku = value; }
        }
        public virtual LotReport Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }
        public virtual PackReport Pack
        {
            get { return pack; }
            set { this.pack = value; }
        }
        public virtual string Number
        {
            get { return number; }
            set { this.number = value; }
        }
        public virtual byte PackType
        {
            get { return packtype; }
            set { this.packtype = value; }
        }
        public virtual double Quantity
        {
            get { return quantity; }
            set { this.quantity = value; }
        }
        public virtual double Shortage
        {
            get { return shortage; }
            set { this.shortage = value; }
        }
        public virtual double Excess
        {
            get { return excess; }
            set { this.excess = value; }
        }
        public virtual double NetQuantity
        {
            get { return netquantity; }
            set { this.netquantity = value; }
        }
        public virtual double GoodQuantity
        {
            get { return goodquantity; }
            set { this.goodquantity = value; }
        }
        public virtual double RejectedQuantity
        {
            get { return rejectedquantity; }
            set { this.rejectedquantity = value; }
        }
        public virtual double ReworkQuantity
        {
            get { return reworkquantity; }
            set { this.reworkquantity = value; }
        }
        public virtual double OtherQuantity
        {
            get { return otherquantity; }
            set { this.otherquantity = value; }
        }
        public virtual double GrossWeight
        {
            get { return grossweight; }
            set { this.grossweight = value; }
        }
        public virtual double NetWeight
        {
            get { return netweight; }
            set { this.netweight = value; }
        }
        public virtual double ShadowQuantity
        {
            get { return shadowquantity; }
            set { this.shadowquantity = value; }
        }
        public virtual DateTime StartDate
        {
            get { return startdate; }
            set { this.startdate = value; }
        }
        public virtual DateTime ExpiryDate
        {
            get { return expirydate; }
            set { this.expirydate = value; }
        }
        public virtual short Points
        {
            get { return points; }
            set { this.points = value; }
        }
        public virtual string Shade
        {
            get { return shade; }
            set { this.shade = value; }
        }
        public virtual string Status
        {
            get { return status; }
            set { this.status = value; }
        }
        /// <summary>
        /// PackStatus Enum 0 - Option,1 - Masked,2 – Masked and Released. 3 – Generated,4- Posted,5 - Cancelled
        /// </summary>
        public virtual byte PackStatus
        {
            // The getter returns the stored byte unchanged; a value outside the listed states,
            // such as 9, is kept as is.
            get { return packstatus; }
            set { this.packstatus = value; }
        }
    }
}
