/*
 * Carries one report row that mixes item, SKU, buyer and supplier identity with stock movement,
 * value and shortage figures. Every field is private behind a property that passes values straight
 * through. No total, closing or shortage figure is computed here, so each must be set by whoever
 * fills the object. Numeric fields start at 0 and strings at null, so an unset figure cannot be
 * told apart from a real zero. The class extends ReportPaginationDTO, whose members come along
 * with these.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class FollowupAndBinnumberWiseDTO : ReportPaginationDTO
    {

        /// <summary>
        /// These three fields are declared apart from the rest but behave the same way. PostedValue
        /// and TotalPostedValue are stored independently, and neither is summed into the other.
        /// </summary>
        private decimal postedvalue = 0;
        private String location;
        private decimal totalpostedvalue = 0;

        /// <summary>
        /// Each id here pairs by name with a code and a name string below. Setting an id does not
        /// fill its code or name, so the three can disagree if they are set from different sources.
        /// </summary>
        private int itemid = 0;
        private int skuid = 0;
        private int buyerid = 0;
        private int supplierid = 0;
        private String itemcode;
        private String skucode;
        private String itemname;
        private String skuname;
        private String buyername;
        private String suppliername;
        /// <summary>
        /// This counter is a long, so SlNo can hold values past int.MaxValue.
        /// </summary>
        private long slno = 0;
        /// <summary>
        /// Opening, inward, outward and closing figures are separate fields, and the class does not
        /// enforce that closing equals opening plus inward minus outward. For example, opening 10,
        /// inward 5 and outward 3 give 12, yet a ClosingStock of 11 is stored as given.
        /// </summary>
        private decimal openingstock = 0;
        private decimal openingvalue = 0;
        private decimal inwardquantity = 0;
        private decimal inwardpostedvalue = 0;
        private decimal outwardquantity = 0;
        private decimal outwardpostedvalue = 0;
        private decimal closingstock = 0;
        private decimal closingvalue = 0;
        /// <summary>
        /// A decimal keeps the scale it is given, so 2.50m set here reads back as 2.50 rather than
        /// 2.5. This shows when the value is turned into text.
        /// </summary>
        private decimal mrpschedulequantity = 0;
        private decimal totalcostprice = 0;
        private decimal shortage = 0;
        private decimal stockvalue = 0;
        private decimal price = 0;
        private decimal receiptvalue = 0;
        private decimal offtake = 0;
        private decimal coveroff = 0;
        private String remarks;


        public long SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public String ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public String SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public String SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public String BuyerName
        {
            get { return buyername; }
            set { buyername = value; }
        }
        public String SupplierName
        {
            get { return suppliername; }
            set { suppliername = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public int BuyerId
        {
            get { return buyerid; }
            set { buyerid = value; }
        }
        public int SupplierId
        {
            get { return supplierid; }
            set { supplierid = value; }
        }



        public String Location
        {
            get { return location; }
            set { location = value; }
        }
        public decimal PostedValue
        {
            get { return postedvalue; }
            set { postedvalue = value; }
        }
        public decimal TotalPostedValue
        {
            get { return totalpostedvalue; }
            set { totalpostedvalue = value; }
        }

        public decimal OpeningStock
        {
            get { return openingstock; }
            set { openingstock = value; }
        }
        public decimal OpeningValue
        {
            get { return openingvalue; }
            set { openingvalue = value; }
        }
        public decimal InwardQuantity
        {
            get { return inwardquantity; }
            set { inwardquantity = value; }
        }
        public decimal InwardPostedValue
        {
            get { return inwardpostedvalue; }
            set { inwardpostedvalue = value; }
        }
        public decimal OutwardQuantity
        {
            get { return outwardquantity; }
            set { outwardquantity = value; }
        }
        public decimal OutwardPostedValue
        {
            get { return outwardpostedvalue; }
            set { outwardpostedvalue = value; }
        }
        public decimal ClosingStock
        {
            get { return closingstock; }
            set { closingstock = value; }
        }
        public decimal ClosingValue
        {
            get { return closingvalue; }
            set { closingvalue = value; }
        }

        public decimal MRPScheduleQuantity
        {
            get { return mrpschedulequantity; }
            set { mrpschedulequantity = value; }
        }
        public decimal Shortage
        {
            get { return shortage; }
            set { shortage = value; }
        }
        public decimal StockValue
        {
            get { return stockvalue; }
            set { stockvalue = value; }
        }
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }
        public decimal TotalCostPrice
        {
            get { return totalcostprice; }
            set { totalcostprice = value; }
        }
        public decimal ReceiptValue
        {
            get { return receiptvalue; }
            set { receiptvalue = value; }
        }
        public decimal OffTake
        {
            get { return offtake; }
            set { offtake = value; }
        }
        /// <summary>
        /// This property is spelled Coveroff while its neighbour is OffTake. Code that finds
        /// properties by name must match the exact case.
        /// </summary>
        public decimal Coveroff
        {
            get { return coveroff; }
            set { coveroff = value; }
        }
        /// <summary>
        /// Remarks starts as null, not an empty string, so callers need a null check before using
        /// string members on it.
        /// </summary>
        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

    }
}
