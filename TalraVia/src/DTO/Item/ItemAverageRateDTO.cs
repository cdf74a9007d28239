/*
 * Holds one decimal average rate for an item, SKU and store triple; the three ids and the rate all
 * read 0 until set.
 */
namespace TalraVia.DTO.Item
{
    public class ItemAverageRateDTO
    {
        private int itemid;
        private int skuid;
        private int storeid;
        private decimal averagerate;

        public int ItemId { get => itemid; set => itemid = value; }
        public int SkuId { get => skuid; set => skuid = value; }
        public int StoreId { get => storeid; set => storeid = value; }
        public decimal AverageRate { get => averagerate; set => averagerate = value; }
    }
}
