/*
 * Holds one row of a month-by-month stock ledger for an item and SKU. A DateKey and several month
 * and year texts are kept beside opening, inward, outward and closing figures, each with a
 * quantity, a value and a rate. Each exposed property is a plain get/set over a private field. The
 * class does no ledger arithmetic and derives from ReportPaginationDTO.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class MonthWiseStockLedgerReportDTO : ReportPaginationDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// DateKey is an int while MonthYear, Month and MonthName are strings. Each is stored on
        /// its own, so nothing parses DateKey into the texts or checks that they agree.
        /// </summary>
        private int datekey;
        private string monthyear;
        private string particulars;
        private string monthname;
        private string month;
        private string year;
        /// <summary>
        /// The four blocks are kept apart. The opening, inward, outward and closing blocks each
        /// hold a qty, value and rate, and none is computed from another.
        /// </summary>
        private decimal openingqty;
        private decimal openingvalue;
        /// <summary>
        /// Rates are stored, not computed as value divided by quantity. A zero quantity therefore
        /// never causes a division here, and a rate reads 0 until it is assigned.
        /// </summary>
        private decimal openingrate;
        private decimal inwardqty;
        private decimal inwardvalue;
        private decimal inwardrate;
        private decimal outwardqty;
        private decimal outwardrate;
        private decimal outwardvalue;
        private decimal closingqty;
        private decimal closingvalue;
        private decimal closingrate;
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }

        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }

        public string SKUCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SKUName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        /// <summary>
        /// DateKey accepts any int, including 0 and negative values. An unset key reads 0.
        /// </summary>
        public int DateKey
        {
            get { return this.datekey; }
            set { this.datekey = value; }
        }

        public string MonthYear
        {
            get { return this.monthyear; }
            set { this.monthyear = value; }
        }

        public string Month
        {
            get { return this.month; }
            set { this.month = value; }
        }

        public string MonthName
        {
            get { return this.monthname; }
            set { this.monthname = value; }
        }
        /// <summary>
        /// Particulars is free text with no format rule. It stays null until it is set.
        /// </summary>
        public string Particulars
        {
            get { return this.particulars; }
            set { this.particulars = value; }
        }

        public decimal OpeningQty
        {
            get { return this.openingqty; }
            set { this.openingqty = value; }
        }

        public decimal OpeningValue
        {
            get { return this.openingvalue; }
            set { this.openingvalue = value; }
        }

        public decimal OpeningRate
        {
            get { return this.openingrate; }
            set { this.openingrate = value; }
        }

        public decimal InwardQty
        {
            get { return this.inwardqty; }
            set { this.inwardqty = value; }
        }

        public decimal InwardValue
        {
            get { return this.inwardvalue; }
            set { this.inwardvalue = value; }
        }

        public decimal InwardRate
        {
            get { return this.inwardrate; }
            set { this.inwardrate = value; }
        }

        public decimal OutwardQty
        {
            get { return this.outwardqty; }
            set { this.outwardqty = value; }
        }

        public decimal OutwardValue
        {
            get { return this.outwardvalue; }
            set { this.outwardvalue = value; }
        }

        public decimal OutwardRate
        {
            get { return this.outwardrate; }
            set { this.outwardrate = value; }
        }

        /// <summary>
        /// ClosingQty is independent of the other quantities. For example, with OpeningQty 10,
        /// InwardQty 5 and OutwardQty 3 assigned, ClosingQty still reads 0, not 12, until a caller
        /// sets it.
        /// </summary>
        public decimal ClosingQty
        {
            get { return this.closingqty; }
            set { this.closingqty = value; }
        }

        public decimal ClosingValue
        {
            get { return this.closingvalue; }
            set { this.closingvalue = value; }
        }

        /// <summary>
        /// ClosingRate, like the other rates, returns only what was assigned.
        /// </summary>
        public decimal ClosingRate
        {
            get { return this.closingrate; }
            set { this.closingrate = value; }
        }
    }
}
