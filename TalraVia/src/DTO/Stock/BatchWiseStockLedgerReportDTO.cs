/*
 * Carries one row of a batch-wise stock ledger report. A row holds item, SKU, category, unit and
 * lot identity, and good, rejected, rework and other quantities, kept both as plain figures and as
 * separate Stock-prefixed figures. It also holds an age, a report type selector, opening, inward,
 * outward and closing quantities with their values, and rate and cost figures. It derives from
 * ReportPaginationDTO and only stores what is assigned: balances, values and ages are never
 * computed here, so each stays 0 unless set.
 */
using System; //DateTime
namespace TalraVia.DTO.Stock
{
    public class BatchWiseStockLedgerReportDTO : Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO
    {
        #region Private Variables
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
        /// These quantities are separate from the Stock-prefixed ones below; setting one set does
        /// not change the other.
        /// </summary>
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;

        private int uomid;
        private string uomcode;
        private string uomname;

        private int lotid;
        private string lotnumber;
        private decimal stockgoodquantity;
        private decimal stockrejectedquantity;
        private decimal stockreworkquantity;
        private decimal stockotherquantity;
        /// <summary>
        /// Age is an int, so a fractional age converted into it with an explicit cast loses its
        /// fraction; for example, (int)12.9 stores 12. This class does not fix the unit.
        /// </summary>
        private int age;
        /// <summary>
        /// ReportType is an unconstrained int, and this class defines no named values for it.
        /// </summary>
        private int reporttype;

        private decimal postedvalue;

        /// <summary>
        /// Opening and closing are stored as quantity-and-value pairs. The closing pair is not
        /// derived here from opening plus inward minus outward.
        /// </summary>
        private decimal openingstock;
        private decimal openingvalue;
        private decimal inwardquantity;
        private decimal inwardpostedvalue;
        private decimal outwardquantity;
        private decimal outwardpostedvalue;
        private decimal closingstock;
        private decimal closingvalue;
        /// <summary>
        /// MRPRate, PostedCost and ItemPostedCost are independent decimals, and nothing links
        /// PostedValue to a quantity times a cost.
        /// </summary>
        private decimal mrprate;
        private decimal postedcost;
        private string itemdescription;
        private decimal itempostedcost;

        #endregion
        #region Public Properties 
        public int ReportType
        {
            get { return this.reporttype; }
            set { this.reporttype = value; }
        }
        public int Age
        {
            get { return this.age; }
            set { this.age = value; }
        }

        public int ItemId
        {
            get{return itemid;}
            set{this.itemid = value;}
        }

        public string ItemCode
        {
            get{return itemcode;}
            set{this.itemcode = value;}
        }

        public string ItemName
        {
            get{return itemname;}
            set{this.itemname = value;}
        }

        public int SKUId
        {
            get{return skuid;}
            set{this.skuid = value;}
        }

        public string SKUCode
        {
            get{return skucode;}
            set{this.skucode = value;}
        }

        public string SKUName
        {
            get{return skuname;}
            set{this.skuname = value;}
        }

        public int ItemCategoryId
        {
            get{return itemcategoryid;}
            set{this.itemcategoryid = value;}
        }

        public string ItemCategoryCode
        {
            get{return itemcategorycode;}
            set{this.itemcategorycode = value;}
        }

        public string ItemCategoryName
        {
            get{return itemcategoryname;}
            set{this.itemcategoryname = value;}
        }


        public decimal GoodQuantity
        {
            get{return goodquantity;}
            set{this.goodquantity = value;}
        }

        public decimal RejectedQuantity
        {
            get{return rejectedquantity;}
            set{this.rejectedquantity = value;}
        }

        public decimal ReworkQuantity
        {
            get{return reworkquantity;}
            set{this.reworkquantity = value;}
        }

        public decimal OtherQuantity
        {
            get{return otherquantity;}
            set{this.otherquantity = value;}
        }

        public int UOMId
        {
            get{return uomid;}
            set{this.uomid = value;}
        }

        public string UOMCode
        {
            get{return uomcode;}
            set{this.uomcode = value;}
        }

        public string UOMName
        {
            get{return uomname;}
            set{this.uomname = value;}
        }

        public int LotId
        {
            get { return lotid;}
            set{this.lotid = value;}
        }

        public string LotNumber
        {
            get { return lotnumber;}
            set{this.lotnumber = value;}
        }

        public decimal StockGoodQuantity
        {
            get{return stockgoodquantity;}
            set{this.stockgoodquantity = value;}
        }

        public decimal StockRejectedQuantity
        {
            get{return stockrejectedquantity;}
            set{this.stockrejectedquantity = value;}
        }

        public decimal StockReworkQuantity
        {
            get{return stockreworkquantity;}
            set{this.stockreworkquantity = value;}
        }

        public decimal StockOtherQuantity
        {
            get{return stockotherquantity;}
            set{this.stockotherquantity = value;}
        }
        public decimal PostedValue
        {
            get{return postedvalue;}
            set{this.postedvalue = value;}
        }

        public decimal OpeningStock
        {
            get{return openingstock;}
            set{this.openingstock = value;}
        }

        public decimal OpeningValue
        {
            get{return openingvalue;}
            set{this.openingvalue = value;}
        }

        public decimal InwardQuantity
        {
            get{return inwardquantity;}
            set{this.inwardquantity = value;}
        }

        public decimal InwardPostedValue
        {
            get{return inwardpostedvalue;}
            set{this.inwardpostedvalue = value;}
        }

        public decimal OutwardQuantity
        {
            get{return outwardquantity;}
            set{this.outwardquantity = value;}
        }

        public decimal OutwardPostedValue
        {
            get{return outwardpostedvalue;}
            set{this.outwardpostedvalue = value;}
        }

        public decimal ClosingStock
        {
            get{return closingstock;}
            set{this.closingstock = value;}
        }

        public decimal ClosingValue
        {
            get{return closingvalue;}
            set{this.closingvalue = value;}
        }
        public decimal MRPRate
        {
            get{return mrprate;}
            set{this.mrprate = value;}
        }
        public decimal PostedCost
        {
            get{return postedcost;}
            set{this.postedcost = value;}
        }
        public string ItemDescription
        {
            get{return itemdescription;}
            set{this.itemdescription = value;}


        }
        public decimal ItemPostedCost
        {
            get{return itempostedcost;}
            set{this.itempostedcost = value;}
        }
        #endregion
    }
}
