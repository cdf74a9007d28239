/*
 * Holds one item and SKU pair, each with id, code and name, plus the decimal rate for that pair;
 * nothing is computed or checked, and an unset rate reads 0.
 */
namespace TalraVia.DTO.Item
{
    public class ItemSkuRateDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private decimal itemrate;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SkuId { get => skuid; set => skuid = value; }
        public string SkuCode { get => skucode; set => skucode = value; }
        public string SkuName { get => skuname; set => skuname = value; }
        public decimal ItemRate { get => itemrate; set => itemrate = value; }
    }
}
