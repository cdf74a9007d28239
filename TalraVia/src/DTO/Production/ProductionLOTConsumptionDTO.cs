/*
 * Carries one consumption row against an indent. It holds indent, object and adjustment header
 * ids, the item id, code and name, an adjustment number and quantity, a lot number, and unit and
 * SKU codes. Every property is a plain get/set over its own field, so nothing links AdjQuantity to
 * UOMCode or checks that LotNumber is set.
 */
namespace TalraVia.DTO.Production
{
    public class ProductionLOTConsumptionDTO
    {
        private int indentid;
        private int objectid;
        private int adjobjectheaderid;
        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Decimal, so fractional quantities survive, and a negative value is stored as given.
        /// </summary>
        private decimal adjquantity;
        private string adjnumber;
        private string lotnumber;
        private string uomcode;
        private string skucode;
        private string skuname;

        public int IndentId { get => indentid; set => indentid = value; }
        public int ObjectId { get => objectid; set => objectid = value; }
        public int AdjObjectHeaderId { get => adjobjectheaderid; set => adjobjectheaderid = value; }

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string AdjNumber { get => adjnumber; set => adjnumber = value; }
        public string LotNumber { get => lotnumber; set => lotnumber = value; }
        public decimal AdjQuantity { get => adjquantity; set => adjquantity = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
    }
}
