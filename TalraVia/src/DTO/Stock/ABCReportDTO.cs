/*
 * Carries one row of an item sales ranking report. A row holds the item's category, item, unit of
 * measure and bin identity, its sales quantity and amount, running cumulative figures, a class
 * label, and report-wide totals. The class derives from ReportPaginationDTO and adds only private
 * fields behind pass-through properties, so it does no calculation, validation or ordering of its
 * own. Whatever fills a row must set the cumulative and class values so they agree with the sales
 * figures. Unset decimals and ints read as 0 and unset strings as null.
 */
using System; //DateTime
namespace TalraVia.DTO.Stock
{
    public class ABCReportDTO : Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO
    {
        #region Private Variables
        /// <summary>
        /// CategoryId, ItemCategoryCode and ItemCategoryName describe one category, but nothing
        /// here ties them together, so an id can sit beside a code from a different category.
        /// </summary>
        private int categoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Per-row sales figures are stored exactly as assigned, and negative values are accepted,
        /// because decimal setters here do no range check.
        /// </summary>
        private decimal salesqty;
        private decimal salesamount;
        /// <summary>
        /// The cumulative figures are stored, not computed. CumulativeSales is not derived from
        /// SalesAmount, nor CumulativePercentage from the totals, so rows filled out of order or
        /// with mismatched totals go unnoticed.
        /// </summary>
        private decimal cumulativesales;
        private decimal cumulativepercentage;
        private string classsection;
        private int uomid;
        private string uomcode;
        private string binnumber;
        /// <summary>
        /// Report-wide totals are held on every row instance, so each row keeps its own copy, and
        /// changing one row's totals leaves the other rows unchanged.
        /// </summary>
        private decimal totalsalesqty;
        private decimal totalsalesamount;
        private decimal totalavgrate;

        #endregion
        #region Public Properties
        public decimal TotalSalesQty
        {
            get
            {
                return this.totalsalesqty;
            }
            set
            {
                this.totalsalesqty = value;
            }
        }
        public decimal TotalSalesAmount
        {
            get
            {
                return this.totalsalesamount;
            }
            set
            {
                this.totalsalesamount = value;
            }
        }
        public decimal TotalAvgRate
        {
            get
            {
                return this.totalavgrate;
            }
            set
            {
                this.totalavgrate = value;
            }
        }
        public int CategoryId
        {
            get
            {
                return this.categoryid;
            }
            set
            {
                this.categoryid = value;
            }
        }
        public string ItemCategoryCode
        {
            get
            {
                return this.itemcategorycode;
            }
            set
            {
                this.itemcategorycode = value;
            }
        }
        public string ItemCategoryName
        {
            get
            {
                return this.itemcategoryname;
            }
            set
            {
                this.itemcategoryname = value;
            }
        }
        public int ItemId
        {
            get
            {
                return this.itemid;
            }
            set
            {
                this.itemid = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return this.itemcode;
            }
            set
            {
                this.itemcode = value;
            }
        }
        public string ItemName
        {
            get
            {
                return this.itemname;
            }
            set
            {
                this.itemname = value;
            }
        }
        /// <summary>
        /// The name is spelled Salesqty with a lower-case q, unlike its neighbours. C# reflection
        /// matches member names case-sensitively by default, so any code that maps columns to this
        /// property by name must use this exact spelling.
        /// </summary>
        public decimal Salesqty
        {
            get
            {
                return this.salesqty;
            }
            set
            {
                this.salesqty = value;
            }
        }
        public decimal SalesAmount
        {
            get
            {
                return this.salesamount;
            }
            set
            {
                this.salesamount = value;
            }
        }
        public decimal CumulativeSales
        {
            get
            {
                return this.cumulativesales;
            }
            set
            {
                this.cumulativesales = value;
            }
        }
        public decimal CumulativePercentage
        {
            get
            {
                return this.cumulativepercentage;
            }
            set
            {
                this.cumulativepercentage = value;
            }
        }
        /// <summary>
        /// Holds the class label as free text. No set of allowed values is enforced, and unset it
        /// reads as null.
        /// </summary>
        public string ClassSection
        {
            get
            {
                return this.classsection;
            }
            set
            {
                this.classsection = value;
            }
        }
        public int UOMId
        {
            get
            {
                return this.uomid;
            }
            set
            {
                this.uomid = value;
            }
        }
        public string UOMCode
        {
            get
            {
                return this.uomcode;
            }
            set
            {
                this.uomcode = value;
            }
        }
        public string BinNumber
        {
            get
            {
                return this.binnumber;
            }
            set
            {
                this.binnumber = value;
            }
        }
        #endregion
    }
}
