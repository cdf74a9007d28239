/*
 * Holds one stock quantity for a combination of OU, store, item and SKU ids as plain settable
 * properties; the ids start at 0 and the quantity at decimal zero.
 */
namespace TalraVia.DTO.MMHead
{
    public class DocStockPositionDTO
    {
        private int ouid;
        private int storeid;
        private int itemid;
        private int skuid;
        private decimal quantity = 0;

        public int OuId { get { return ouid; } set { ouid = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public int SkuId { get { return skuid; } set { skuid = value; } }
        public decimal Quantity { get { return quantity; } set { quantity = value; } }
    }
}
