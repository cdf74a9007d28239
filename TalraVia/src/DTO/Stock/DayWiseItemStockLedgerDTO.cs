/*
 * Carries one row of a stock ledger report split into sub-periods. A row holds a generic Id, Code,
 * Name and UOM identity plus SKU fields, the sub-period's date range, and opening, inward, outward
 * and closing quantities and values. It also holds a separately calculated stock figure, movement
 * quantities broken out by kind (returns, adjustments, transfers, trip load and unload, arrival,
 * sales), a price point label and a sort order. It derives from ReportPaginationDTO, and every
 * member is a plain stored value with no calculation or checking.
 */
using System; //DateTime
namespace TalraVia.DTO.Stock
{
    public class DayWiseItemStockLedgerDTO : Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO
    {
        #region Private Variables

        /// <summary>
        /// ReportType is an unconstrained int. Id, Code and Name are generic, and this class does
        /// not say which kind of entity they identify.
        /// </summary>
        private int reporttype;
        private int id;
        private string code;
        private string name;
        private string uom;

        private int skuid;
        private string skucode;
        private string skuname;

        /// <summary>
        /// The sub-period dates are non-nullable, so an unset date reads as DateTime.MinValue, and
        /// nothing keeps the from date on or before the to date.
        /// </summary>
        private DateTime subperiodfromdate;
        private DateTime subperiodtodate;

        private decimal openingstock;
        private decimal openingvalue;
        private decimal inwardquantity;
        private decimal inwardpostedvalue;
        private decimal outwardquantity;
        private decimal outwardpostedvalue;
        private decimal closingstock;
        private decimal closingvalue;

        /// <summary>
        /// CalculatedStock is held apart from ClosingStock; the class neither computes nor compares
        /// them.
        /// </summary>
        private decimal calculatedstock;
        /// <summary>
        /// The movement fields by kind are independent of InwardQuantity and OutwardQuantity, and
        /// their sums are not checked against those totals.
        /// </summary>
        private decimal salesreturn;
        private decimal purchasereturn;
        /// <summary>
        /// AdjustmentPlus and AdjustmentMinus are two separate fields with no sign imposed, so the
        /// minus side may arrive as either a positive or a negative amount.
        /// </summary>
        private decimal adjustmentplus;
        private decimal adjustmentminus;
        private decimal transferin;
        private decimal transferout;
        private decimal tripload;
        private decimal tripunload;
        private decimal arrival;
        private decimal sales;

        /// <summary>
        /// PricePoint is a string, so sorting or comparing it follows string rules unless a reader
        /// converts it. An ordinal comparison, for example, puts "10" before "9".
        /// </summary>
        private string pricepoint;
        /// <summary>
        /// SortOrder defaults to 0, so rows that never had it set all share the same order value.
        /// </summary>
        private int sortorder;


        #endregion
        #region Public Properties 
        public int ReportType
        {
            get { return this.reporttype; }
            set { this.reporttype = value; }
        }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public string UOM
        {
            get { return this.uom; }
            set { this.uom = value; }
        }

        public int SkuId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }

        public string SkuCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SkuName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }


        public DateTime SubPeriodFromDate
        {
            get { return this.subperiodfromdate; }
            set { this.subperiodfromdate = value; }
        }

        public DateTime SubPeriodToDate
        {
            get { return this.subperiodtodate; }
            set { this.subperiodtodate = value; }
        }

        public decimal OpeningStock
        {
            get { return this.openingstock; }
            set { this.openingstock = value; }
        }

        public decimal OpeningValue
        {
            get { return this.openingvalue; }
            set { this.openingvalue = value; }
        }

        public decimal InwardQuantity
        {
            get { return this.inwardquantity; }
            set { this.inwardquantity = value; }
        }

        public decimal InwardPostedValue
        {
            get { return this.inwardpostedvalue; }
            set { this.inwardpostedvalue = value; }
        }

        public decimal OutwardQuantity
        {
            get { return this.outwardquantity; }
            set { this.outwardquantity = value; }
        }

        public decimal OutwardPostedValue
        {
            get { return this.outwardpostedvalue; }
            set { this.outwardpostedvalue = value; }
        }

        public decimal ClosingStock
        {
            get { return this.closingstock; }
            set { this.closingstock = value; }
        }

        public decimal ClosingValue
        {
            get { return this.closingvalue; }
            set { this.closingvalue = value; }
        }

        public decimal CalculatedStock
        {
            get { return this.calculatedstock; }
            set { this.calculatedstock = value; }
        }

        public decimal SalesReturn
        {
            get { return this.salesreturn; }
            set { this.salesreturn = value; }
        }

        public decimal PurchaseReturn
        {
            get { return this.purchasereturn; }
            set { this.purchasereturn = value; }
        }
        public decimal AdjustmentPlus
        {
            get { return this.adjustmentplus; }
            set { this.adjustmentplus = value; }
        }

        public decimal AdjustmentMinus
        {
            get { return this.adjustmentminus; }
            set { this.adjustmentminus = value; }
        }

        public decimal TransferIn
        {
            get { return this.transferin; }
            set { this.transferin = value; }
        }

        public decimal TransferOut
        {
            get { return this.transferout; }
            set { this.transferout = value; }
        }

        public decimal TripLoad
        {
            get { return this.tripload; }
            set { this.tripload = value; }
        }

        public decimal TripUnLoad
        {
            get { return this.tripunload; }
            set { this.tripunload = value; }
        }

        public decimal Arrival
        {
            get { return this.arrival; }
            set { this.arrival = value; }
        }

        public decimal Sales
        {
            get { return this.sales; }
            set { this.sales = value; }
        }

        public string PricePoint
        {
            get { return this.pricepoint; }
            set { this.pricepoint = value; }
        }

        public int SortOrder
        {
            get { return this.sortorder; }
            set { this.sortorder = value; }
        }
        #endregion
    }
}
