/*
 * Holds one lot-level stock row for an item, SKU, category, unit of measure and store, as data
 * passed between layers. It carries two separate groups of good, rejected, rework and other
 * quantities, together with posted value and cost figures, a lot expiry date and two ints,
 * ReportType and Age. Every property is a direct get/set over a private field, so values are never
 * validated, rounded or derived from one another. The class derives from ReportPaginationDTO.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class LotWiseStockReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// ReportType and Age are plain ints with no range check. Zero, negative or very large
        /// values are stored exactly as given, and a new instance reads 0 for both.
        /// </summary>
        private int reporttype;
        private int age;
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
        /// The GoodQuantity, RejectedQuantity, ReworkQuantity and OtherQuantity fields are kept
        /// apart from the Stock-prefixed fields further down. Writing one group never changes the
        /// other.
        /// </summary>
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        private int uomid;
        private string uomcode;
        private string uomname;
        private string location;
        private int storeid;
        private int lotid;
        private string lotnumber;
        /// <summary>
        /// The Stock-prefixed quantities default to 0 like the group above. No total across good,
        /// rejected, rework and other is kept, so a caller that needs one must add the four values
        /// itself.
        /// </summary>
        private decimal stockgoodquantity;
        private decimal stockrejectedquantity;
        private decimal stockreworkquantity;
        private decimal stockotherquantity;
        /// <summary>
        /// PostedValue and PostedCost are both stored values. For example, setting PostedCost to 5
        /// with StockGoodQuantity 20 leaves PostedValue at 0 rather than 100.
        /// </summary>
        private decimal postedvalue;
        private decimal postedcost;
        private string itemdescription;
        /// <summary>
        /// DateTime is a value type, so an unset expiry reads as DateTime.MinValue rather than
        /// null. A lot with no expiry cannot be told apart from one whose expiry was set to that
        /// minimum.
        /// </summary>
        private DateTime lotexpirydate;
        /// <summary>
        /// ItemPostedCost and ItemPostedCostValue are independent of each other and of the
        /// lot-level PostedCost and PostedValue.
        /// </summary>
        private decimal itempostedcost;
        private decimal itempostedcostvalue;
        /// <summary>
        /// None of the accessors here interprets ReportType. Any meaning given to each number lives
        /// in the code that sets or reads it.
        /// </summary>
        public int ReportType
        {
            get { return reporttype; }
            set { reporttype = value; }
        }
        public int Age
        {
            get { return age; }
            set { age = value; }
        }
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

        public decimal ReworkQuantity
        {
            get { return this.reworkquantity; }
            set { this.reworkquantity = value; }
        }

        public decimal OtherQuantity
        {
            get { return this.otherquantity; }
            set { this.otherquantity = value; }
        }

        public int UOMId
        {
            get { return this.uomid; }
            set { this.uomid = value; }
        }

        public string UOMCode
        {
            get { return this.uomcode; }
            set { this.uomcode = value; }
        }

        public string UOMName
        {
            get { return this.uomname; }
            set { this.uomname = value; }
        }

        /// <summary>
        /// Location is a free string and is not tied to StoreId. Changing one leaves the other as
        /// it was.
        /// </summary>
        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        public int StoreId
        {
            get { return this.storeid; }
            set { this.storeid = value; }
        }

        public int LotId
        {
            get { return this.lotid; }
            set { this.lotid = value; }
        }

        public string LotNumber
        {
            get { return this.lotnumber; }
            set { this.lotnumber = value; }
        }

        public decimal StockGoodQuantity
        {
            get { return this.stockgoodquantity; }
            set { this.stockgoodquantity = value; }
        }

        public decimal StockRejectedQuantity
        {
            get { return this.stockrejectedquantity; }
            set { this.stockrejectedquantity = value; }
        }

        public decimal StockReworkQuantity
        {
            get { return this.stockreworkquantity; }
            set { this.stockreworkquantity = value; }
        }

        public decimal StockOtherQuantity
        {
            get { return this.stockotherquantity; }
            set { this.stockotherquantity = value; }
        }

        public decimal PostedValue
        {
            get { return this.postedvalue; }
            set { this.postedvalue = value; }
        }

        public decimal PostedCost
        {
            get { return this.postedcost; }
            set { this.postedcost = value; }
        }
        public string ItemDescription
        {
            get { return this.itemdescription; }
            set { this.itemdescription = value; }
        }
        /// <summary>
        /// The getter returns the stored lotexpirydate unchanged. Reading it before any set gives
        /// DateTime.MinValue.
        /// </summary>
        public DateTime LOTEXPIRYDATE
        {
            get { return this.lotexpirydate; }
            set { this.lotexpirydate = value; }
        }
        public decimal ItemPostedCost
        {
            get { return this.itempostedcost; }
            set { this.itempostedcost = value; }
        }

        /// <summary>
        /// The getter returns whatever was last assigned, so nothing here keeps it in step with
        /// ItemPostedCost times a quantity.
        /// </summary>
        public decimal ItemPostedCostValue
        {
            get { return this.itempostedcostvalue; }
            set { this.itempostedcostvalue = value; }
        }
    }
}
