/*
 * Holds one item and SKU pair with a unit code and a decimal rate, and derives from
 * ReportPaginationDTO. Each property wraps one field with no checks, so an unset rate reads 0 and
 * unset strings read null.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Item
{
    public class ItemWithSKUListDTO : ReportPaginationDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private string uomcode;
        private decimal rate;

        public int ItemId { get => itemid; set => itemid = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public decimal Rate { get => rate; set => rate = value; }
    }
}
