/*
 * Carries one row listing a production with its number, date and id, the item and SKU codes and
 * names, the indent number and date, a quantity to inspect and a store name. Each is a plain
 * get/set property over its own field.
 */
namespace TalraVia.DTO.Production
{
    public class ProductionInspectionDTO
    {
        private int productionid;
        private string productionnumber;
        /// <summary>
        /// Both dates are DateTime values, so an unset ProductionDate or IndentDate reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime productiondate;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string indentnumber;
        private System.DateTime indentdate;
        /// <summary>
        /// QtyToInspect has no range check, so zero or negative values are stored as given.
        /// </summary>
        private decimal qtytoinspect;
        private string storename;

        public int ProductionId { get => productionid; set => productionid = value; }
        public string ProductionNumber { get => productionnumber; set => productionnumber = value; }
        public System.DateTime ProductionDate { get => productiondate; set => productiondate = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public string IndentNumber { get => indentnumber; set => indentnumber = value; }
        public System.DateTime IndentDate { get => indentdate; set => indentdate = value; }
        public decimal QtyToInspect { get => qtytoinspect; set => qtytoinspect = value; }
        public string StoreName { get => storename; set => storename = value; }
    }
}
