/*
 * Holds one stock row for an item and SKU in a store and an OUId. The row also carries bin
 * details, a quantity split into good, rejected, rework and other parts, a transaction quantity, a
 * currency id and two posted values. Every field sits behind a pass-through property, so no total
 * or split is computed or checked. Unset numbers read 0 and strings read null.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class LocationandNonLocationStockDTO : ReportPaginationDTO
    {

        /// <summary>
        /// The ids default to 0, so an id that was never set reads exactly like an id of 0.
        /// </summary>
        private int itemid = 0;
        private int skuid = 0;
        private int storeid = 0;
        private int ouid = 0;

        private String itemcode;
        private String itemname;
        private String skucode;
        private String skuname;
        private String storecode;
        private String storename;

        /// <summary>
        /// The bin number, the bin quantity and the BINId (declared last) are independent. A row
        /// can carry a non-zero BINQuantity while BINNumber is still null.
        /// </summary>
        private string binnumber;
        private decimal binquantity = 0;
        /// <summary>
        /// CurrencyId is only an int. Nothing here ties it to PostedValue or PostedValueGC, which
        /// are two independent decimals.
        /// </summary>
        private int currencyid = 0;

        /// <summary>
        /// Quantity is not the sum of the four parts that follow. Good 8, rejected 1, rework 0 and
        /// other 1 add up to 10, but Quantity keeps whatever value is set.
        /// </summary>
        private decimal quantity = 0;
        private decimal goodquantity = 0;
        private decimal rejectedquantity = 0;
        private decimal reworkquantity = 0;
        private decimal otherquantity = 0;
        /// <summary>
        /// TransactionQuantity is stored apart from Quantity. Neither one updates the other.
        /// </summary>
        private decimal transactionquantity = 0;
        private decimal postedvalue = 0;
        private decimal postedvaluegc = 0;
        private int binid = 0;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public int BINId
        {
            get { return binid; }
            set { binid = value; }
        }
        /// <summary>
        /// This property is spelled SkuId, while the other DTOs here use SKUId. Name-based lookups
        /// must match each spelling exactly.
        /// </summary>
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public String ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public String SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public String SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public String StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }
        public String StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
        public String BINNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }
        public decimal BINQuantity
        {
            get { return binquantity; }
            set { binquantity = value; }
        }
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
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
        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        public decimal TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }
        public decimal PostedValue
        {
            get { return postedvalue; }
            set { postedvalue = value; }
        }
        public decimal PostedValueGC
        {
            get { return postedvaluegc; }
            set { postedvaluegc = value; }
        }


    }
}
