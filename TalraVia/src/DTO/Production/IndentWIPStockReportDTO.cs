/*
 * Holds one row of an indent-level work-in-progress stock report as a flat set of values. Most
 * private fields back one public property whose getter returns the field and whose setter
 * overwrites it, with no checks and no derived values. The class derives from ReportPaginationDTO,
 * so a row also carries that base type's members. Nothing in the class ties fields together.
 * Totals, stage quantities and next-process figures are stored independently, so whatever fills a
 * row must supply every figure it wants shown, and any field left unset keeps its type's default.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// A new instance starts with every number at 0, every string null and both dates at
    /// DateTime.MinValue, so a row that was never filled reads as zero stock rather than as missing
    /// data.
    /// </summary>
    public class IndentWIPStockReportDTO: ReportPaginationDTO
    {
        #region Private members

        /// <summary>
        /// Item, indent, SKU, work-center and party-branch ids are plain ints with no range check;
        /// 0 is both the default and what an unset row reports.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int indentid;
        /// <summary>
        /// CombineIndentId, CIndentNumber and CIndentDate form a second indent reference held
        /// beside IndentId, IndentNumber and IndentDate; the two sets are assigned separately and
        /// nothing here keeps them consistent.
        /// </summary>
        private int combineindentid;
        private string indentnumber;
        /// <summary>
        /// DateTime is non-nullable, so an absent date cannot be null and instead reads as
        /// DateTime.MinValue, which display code has to treat as empty.
        /// </summary>
        private DateTime indentdate;
        private string cindentnumber;
        private DateTime cindentdate;
        private int skuid;
        private string skucode;
        private string skuname;
        private string uomcode;
        /// <summary>
        /// Stock, cost and quantity figures use decimal, which keeps base-10 fractions exact: 0.1
        /// plus 0.2 gives exactly 0.3, not the near value double would give.
        /// </summary>
        private decimal wipstock;
        /// <summary>
        /// TotalCost and Totalvalue are stored, not calculated, so assigning a new WIPStock leaves
        /// both totals exactly as they were.
        /// </summary>
        private decimal totalcost;
        private decimal totalvalue;
        private decimal nextsent;
        private decimal mfrleadtime;
        private decimal duration;
        private string nextindentnumber;
        private int workcenterid;
        private int partybranchid;
        private string workcentercode;
        private string workcentername;
        private string partybranchcode;
        private string partybranchname;
        /// <summary>
        /// Planned, Received, Produced, AvailableToWork and Pending are separate settable values;
        /// AvailableToWork and Pending are not derived from the others, so a caller that changes
        /// one must recompute dependents itself.
        /// </summary>
        private decimal planned;
        private decimal received;
        private decimal produced;
        private decimal availabletowork;
        private decimal nextplanned;
        private string nextprocesscode;
        private string nextprocessname;
        private decimal pending;
        private decimal nextprocesspending;
        private string locationtype;
        private decimal soh;
        /// <summary>
        /// The Final* fields sit beside TotalCost, Totalvalue and Duration with no link between
        /// them in this class; setting one pair never updates the other.
        /// </summary>
        private decimal finaltotalcost;
        private decimal finaltotalvalue;
        private decimal finalduration;
        private string releasestatus;
        private string currentprocesscode;
        private string currentprocessname;
        /// <summary>
        /// SlNo holds whatever number the filler assigns; no counter in this class numbers rows.
        /// </summary>
        private int slno;
        private string bomcode;
        private string bomname;
        /// <summary>
        /// ProcessSortOrder is only stored here; the class applies no ordering by it.
        /// </summary>
        private int processsortorder;
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        /// <summary>
        /// Both excess/shortage figures are held side by side; assigning ExcessShortage does not
        /// copy the earlier value into OldExcessShortage, so each one is set on its own.
        /// </summary>
        private decimal oldexcessshortage;
        private decimal excessshortage;

        #endregion
        #region Public Properties

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public string BomCode
        {
            get { return bomcode; }
            set { bomcode = value; }
        }

        public string BomName
        {
            get { return bomname; }
            set { bomname = value; }
        }
        public int ProcessSortOrder
        {
            get { return processsortorder; }
            set { processsortorder = value; }
        }

        public string ReleaseStatus
        {
            get { return releasestatus; }
            set { releasestatus = value; }
        }

        public string CurrentProcessCode
        {
            get { return currentprocesscode; }
            set { currentprocesscode = value; }
        }

        public string CurrentProcessName
        {
            get { return currentprocessname; }
            set { currentprocessname = value; }
        }

        public decimal FinalTotalCost
        {
            get { return finaltotalcost; }
            set { finaltotalcost = value; }
        }

        /// <summary>
        /// The property is spelled with a lowercase v, so any case-sensitive lookup of it by name
        /// must use exactly FinalTotalvalue.
        /// </summary>
        public decimal FinalTotalvalue
        {
            get { return finaltotalvalue; }
            set { finaltotalvalue = value; }
        }

        public decimal FinalDuration
        {
            get { return finalduration; }
            set { finalduration = value; }
        }

        public string LocationType
        {
            get { return locationtype; }
            set { locationtype = value; }
        }

        public decimal Pending
        {
            get { return pending; }
            set { pending = value; }
        }
       
        public decimal NextProcessPending
        {
            get { return nextprocesspending; }
            set { nextprocesspending = value; }
        }

        public string NextProcessName
        {
            get { return nextprocessname; }
            set { nextprocessname = value; }
        }

        public string NextProcessCode
        {
            get { return nextprocesscode; }
            set { nextprocesscode = value; }
        }

        public decimal NextPlanned
        {
            get { return nextplanned; }
            set { nextplanned = value; }
        }

        public decimal NextSent
        {
            get { return nextsent; }
            set { nextsent = value; }
        }

        public decimal MfrLeadTime
        {
            get { return mfrleadtime; }
            set { mfrleadtime = value; }
        }

        public decimal Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public string NextIndentNumber
        {
            get { return nextindentnumber; }
            set { nextindentnumber = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        public int CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }

        public string CIndentNumber
        {
            get { return cindentnumber; }
            set { cindentnumber = value; }
        }

        public DateTime CIndentDate
        {
            get { return cindentdate; }
            set { cindentdate = value; }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        /// <summary>
        /// WIPStock accepts any decimal, including negative values; no sign check is applied.
        /// </summary>
        public decimal WIPStock
        {
            get { return wipstock; }
            set { wipstock = value; }
        }

        public decimal TotalCost
        {
            get { return totalcost; }
            set { totalcost = value; }
        }

        /// <summary>
        /// As with FinalTotalvalue, a case-sensitive lookup by name must use the lowercase v in
        /// Totalvalue.
        /// </summary>
        public decimal Totalvalue
        {
            get { return totalvalue; }
            set { totalvalue = value; }
        }

        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        public decimal Planned
        {
            get { return planned; }
            set { planned = value; }
        }

        public decimal Received
        {
            get { return received; }
            set { received = value; }
        }

        public decimal Produced
        {
            get { return produced; }
            set { produced = value; }
        }

        public decimal AvailableToWork
        {
            get { return availabletowork; }
            set { availabletowork = value; }
        }

        /// <summary>
        /// SOH is a plain stored figure; no relation to WIPStock or AvailableToWork is enforced.
        /// </summary>
        public decimal SOH
        {
            get { return soh; }
            set { soh = value; }
        }
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        /// <summary>
        /// A case-sensitive lookup by name must match the lowercase q in Reworkquantity.
        /// </summary>
        public decimal Reworkquantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        public decimal ExcessShortage
        {
            get { return excessshortage; }
            set { excessshortage = value; }
        }

        public decimal OldExcessShortage
        {
            get { return oldexcessshortage; }
            set { oldexcessshortage = value; }
        }
        #endregion
    }
}
