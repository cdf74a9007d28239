/*
 * Holds one row of item data: item, SKU, unit and brand ids with their codes and names, plus
 * decimal quantities such as scheduled receipt, average sales, stock, required, minimum order,
 * actual required, max level, lot size and final required. Every member is a private field behind
 * a get/set property that stores and returns the value unchanged, so no quantity here is computed
 * from another. Whoever fills the object must work out RequiredQuantity, ActualRequiredQuantity
 * and FinalRequiredQuantity and keep them consistent with the stock and order figures.
 */
namespace TalraVia.DTO.Item
{
    public class LoadSafetyQuantityLessThanStockItemDTO
    {
        /// <summary>
        /// Unset ids stay 0 and unset codes and names stay null, so a reader cannot tell an
        /// unfilled id from a real id of 0.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int materialaccountid;
        private int skuid;
        private string skucode;
        private string skuname;
        private int uomid;
        private string uomcode;
        private string uomname;
        private int itembrandid;
        private string itembrandcode;
        private string itembrandname;
        /// <summary>
        /// Decimal fields default to 0m and accept any sign; no property rejects negative stock or
        /// a zero lot size, so a caller dividing by LotSize or MinimumOrderQuantity must check for
        /// zero itself.
        /// </summary>
        private decimal scheduledreceipt;
        private decimal avgsalesqty;
        private decimal stockquantity;
        private decimal requiredquantity;
        private decimal minimumorderquantity;
        private decimal actualrequiredquantity;
        private decimal maxlevel;
        private decimal lotsize;
        private decimal finalrequiredquantity;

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

        public int MaterialAccountId
        {
            get { return materialaccountid; }
            set { materialaccountid = value; }
        }

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public int UomId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string UomName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        public int ItemBrandId
        {
            get { return itembrandid; }
            set { itembrandid = value; }
        }

        public string ItemBrandCode
        {
            get { return itembrandcode; }
            set { itembrandcode = value; }
        }

        public string ItemBrandName
        {
            get { return itembrandname; }
            set { itembrandname = value; }
        }

        public decimal ScheduledReceipt
        {
            get { return scheduledreceipt; }
            set { scheduledreceipt = value; }
        }

        /// <summary>
        /// The property keeps the capitalisation AVGSalesQty while its field is avgsalesqty, so
        /// code that looks members up by name must use that exact spelling.
        /// </summary>
        public decimal AVGSalesQty
        {
            get { return avgsalesqty; }
            set { avgsalesqty = value; }
        }

        public decimal StockQuantity
        {
            get { return stockquantity; }
            set { stockquantity = value; }
        }

        public decimal RequiredQuantity
        {
            get { return requiredquantity; }
            set { requiredquantity = value; }
        }

        public decimal MinimumOrderQuantity
        {
            get { return minimumorderquantity; }
            set { minimumorderquantity = value; }
        }

        public decimal ActualRequiredQuantity
        {
            get { return actualrequiredquantity; }
            set { actualrequiredquantity = value; }
        }

        public decimal MaxLevel
        {
            get { return maxlevel; }
            set { maxlevel = value; }
        }

        public decimal LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }

        /// <summary>
        /// Stored as given: setting StockQuantity to 40 and RequiredQuantity to 100 leaves
        /// FinalRequiredQuantity at 0 until a caller assigns it.
        /// </summary>
        public decimal FinalRequiredQuantity
        {
            get { return finalrequiredquantity; }
            set { finalrequiredquantity = value; }
        }
    }
}
