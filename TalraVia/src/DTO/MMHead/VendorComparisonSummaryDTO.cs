/*
 * Holds an item-level row of a vendor comparison: the item serial number, item and SKU ids, codes
 * and names, quantity, unit and remarks, with no party data. These field names and types match the
 * item fields of VendorComparisonDetailDTO. Fields are declared in one partial declaration and
 * exposed through plain get/set properties in the other.
 */
namespace TalraVia.DTO.MMHead
{
    public partial class VendorComparisonSummaryDTO
    {
        private long itemslno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Quantity is a decimal, and the unit is kept beside it in UomId, UomCode and UomName.
        /// Nothing here converts between units.
        /// </summary>
        private decimal quantity;
        private int uomid;
        private string uomcode;
        private string uomname;
        private string remarks;        
    }
}
namespace TalraVia.DTO.MMHead
{
    public partial class VendorComparisonSummaryDTO
    {
        public long ItemSlNo { get => itemslno; set => itemslno = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SkuId { get => skuid; set => skuid = value; }
        public string SkuCode { get => skucode; set => skucode = value; }
        public string SkuName { get => skuname; set => skuname = value; }
        public decimal Quantity { get => quantity; set => quantity = value; }
        public int UomId { get => uomid; set => uomid = value; }
        public string UomCode { get => uomcode; set => uomcode = value; }
        public string UomName { get => uomname; set => uomname = value; }
        public string Remarks { get => remarks; set => remarks = value; }
    }
}
