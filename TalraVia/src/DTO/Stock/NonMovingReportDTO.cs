/*
 * Holds one row of a report on stock that has not moved, for an item, SKU and category. The row
 * carries its stock quantity and value, its last transaction, inward and outward dates with
 * matching day counts, a share of the total stock value, and rate and location data. Every
 * property is a direct get/set over a private field with no checks or derived values, so any link
 * between the dates and the day counts, or between the values and the percent, must be set up by
 * the caller. The class derives from ReportPaginationDTO.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class NonMovingReportDTO : ReportPaginationDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        /// <summary>
        /// Stock and StockValue are separate decimals. StockValue is not Stock times Rate.
        /// </summary>
        private decimal stock;
        private decimal stockvalue;
        /// <summary>
        /// Each last-date field sits beside a day-count int, and neither is computed from the
        /// other. Setting LastTransactedDate to a date 30 days back leaves LastTransactedDays at 0
        /// until it too is set. An unset date reads DateTime.MinValue.
        /// </summary>
        private DateTime lasttransacteddate;
        private int lasttransacteddays;
        private DateTime lastinwarddate;
        private int lastinwarddays;
        private DateTime lastoutwarddate;
        private int lastoutwarddays;
        /// <summary>
        /// NonMovingPercent is stored, not computed. With StockValue 250 and TotalStockValue 1000
        /// it still reads 0 rather than 25 unless assigned. No division happens here, so a
        /// TotalStockValue of 0 raises nothing.
        /// </summary>
        private decimal totalstockvalue;
        private decimal nonmovingpercent;
        private decimal goodquantity;
        private decimal rejectedquantity;
        /// <summary>
        /// Rate, RatePerc and RateValue are three independent decimals with no formula binding
        /// them.
        /// </summary>
        private decimal rate;
        private string locationtype;
        /// <summary>
        /// LocationType and MakeorBuy are free strings with no set of allowed values enforced.
        /// </summary>
        private string makeorbuy;
        private decimal rateperc;
        private decimal ratevalue;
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

        /// <summary>
        /// C# names are case-sensitive, so SkuId, SkuCode and SkuName here are different member
        /// names from the SKUId, SKUCode and SKUName used by other DTOs in this namespace.
        /// </summary>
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

        public int ItemCategoryId
        {
            get { return this.itemcategoryid; }
            set { this.itemcategoryid = value; }
        }

        public string ItemCategoryCode
        {
            get { return this.itemcategorycode; }
            set { this.itemcategorycode = value; }
        }

        public string ItemCategoryName
        {
            get { return this.itemcategoryname; }
            set { this.itemcategoryname = value; }
        }

        public decimal Stock
        {
            get { return this.stock; }
            set { this.stock = value; }
        }

        public decimal StockValue
        {
            get { return this.stockvalue; }
            set { this.stockvalue = value; }
        }

        public DateTime LastTransactedDate
        {
            get { return this.lasttransacteddate; }
            set { this.lasttransacteddate = value; }
        }

        public int LastTransactedDays
        {
            get { return this.lasttransacteddays; }
            set { this.lasttransacteddays = value; }
        }

        public DateTime LastInwardDate
        {
            get { return this.lastinwarddate; }
            set { this.lastinwarddate = value; }
        }

        public int LastInwardDays
        {
            get { return this.lastinwarddays; }
            set { this.lastinwarddays = value; }
        }

        public DateTime LastOutwardDate
        {
            get { return this.lastoutwarddate; }
            set { this.lastoutwarddate = value; }
        }

        public int LastOutwardDays
        {
            get { return this.lastoutwarddays; }
            set { this.lastoutwarddays = value; }
        }

        public decimal NonMovingPercent
        {
            get { return this.nonmovingpercent; }
            set { this.nonmovingpercent = value; }
        }

        public decimal TotalStockValue
        {
            get { return this.totalstockvalue; }
            set { this.totalstockvalue = value; }
        }

        /// <summary>
        /// GoodQuantity and RejectedQuantity are kept apart from Stock. Their sum is not checked
        /// against it.
        /// </summary>
        public decimal GoodQuantity
        {
            get { return this.goodquantity; }
            set { this.goodquantity = value; }
        }

        public decimal RejectedQuantity
        {
            get { return this.rejectedquantity; }
            set { this.rejectedquantity = value; }
        }

        public decimal Rate
        {
            get { return this.rate; }
            set { this.rate = value; }
        }

        public string LocationType
        {
            get { return this.locationtype; }
            set { this.locationtype = value; }
        }

        public string MakeorBuy
        {
            get { return this.makeorbuy; }
            set { this.makeorbuy = value; }
        }

        public decimal RatePerc
        {
            get { return this.rateperc; }
            set { this.rateperc = value; }
        }

        public decimal RateValue
        {
            get { return this.ratevalue; }
            set { this.ratevalue = value; }
        }
    }
}
