
/*
 * Plain value holder whose properties each read and write one private field with no checks, so
 * whatever a caller sets comes back unchanged.
 */
namespace TalraVia.DTO.Item
{
    /// <summary>
    /// Work-in-progress quantity of an item and SKU at one routing step, named by RoutingId and
    /// RoutingDetailId.
    /// </summary>
    public class ItemWipQuantityDTO 
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Decimal, so it reads 0 until set; an unset quantity and a zero quantity look the same.
        /// </summary>
        private decimal quantity;
        private int routingid;
        private int routingdetailid;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        /// <summary>
        /// Spelled SkuId here, unlike SKUId in the other item DTOs, so any case-sensitive binding
        /// by name must use this spelling.
        /// </summary>
        public int SkuId { get => skuid; set => skuid = value; }
        public string SkuCode { get => skucode; set => skucode = value; }
        public string SkuName { get => skuname; set => skuname = value; }
        public decimal Quantity { get => quantity; set => quantity = value; }
        public int RoutingId { get => routingid; set => routingid = value; }
        public int RoutingDetailId { get => routingdetailid; set => routingdetailid = value; }
    }
}
