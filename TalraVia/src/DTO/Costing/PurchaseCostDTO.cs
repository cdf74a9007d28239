/*
 * Carries one item's identity, SKU and unit data with two cost figures, each in a private field
 * behind a plain get/set property. Nothing here validates or computes, ids and costs start at 0,
 * and strings start at null.
 */
namespace TalraVia.DTO.Costing
{
    public class PurchaseCostDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int uomid;
        private string uomcode;
        private string uomname;
        private decimal availablecost;
        private decimal projectedcost;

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

        /// <summary>
        /// The SKU and UOM properties use uppercase prefixes, as in SKUId and UOMId, unlike SkuId
        /// in the other costing classes, so code reading them by name must match this casing.
        /// </summary>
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

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// AvailableCost and ProjectedCost are independent, and setting one never changes the
        /// other.
        /// </summary>
        public decimal AvailableCost
        {
            get { return availablecost; }
            set { availablecost = value; }
        }
        public decimal ProjectedCost
        {
            get { return projectedcost; }
            set { projectedcost = value; }
        }
    }
}
