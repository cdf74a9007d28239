/*
 * Holds one stock line for a sales abstract: item and SKU ids, code, name and unit, then opening
 * and closing quantity and value, and inward and outward quantity and posted value. Every property
 * is a plain get/set over its own field, so no figure is checked or derived from another.
 */
namespace TalraVia.DTO.Margin
{
    public class SalesAbstractStockDTO
    {
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string uom;
        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }
        /// <summary>
        /// No setter recomputes another figure: after OpeningStock 100, InwardQuantity 20 and
        /// OutwardQuantity 30 are set, ClosingStock still reads 0 until it is assigned.
        /// </summary>
        private decimal openingstock;
        public decimal OpeningStock
        {
            get { return openingstock; }
            set { openingstock = value; }
        }
        private decimal openingvalue;
        public decimal OpeningValue
        {
            get { return openingvalue; }
            set { openingvalue = value; }
        }
        private decimal closingstock;
        public decimal ClosingStock
        {
            get { return closingstock; }
            set { closingstock = value; }
        }
        private decimal closingvalue;
        public decimal ClosingValue
        {
            get { return closingvalue; }
            set { closingvalue = value; }
        }
        /// <summary>
        /// Quantities and values come in pairs, InwardQuantity with InwardPostedValue and
        /// OutwardQuantity with OutwardPostedValue, and each member of a pair is stored
        /// independently; an unset decimal reads as 0.
        /// </summary>
        private decimal inwardquantity;
        public decimal InwardQuantity
        {
            get { return inwardquantity; }
            set { inwardquantity = value; }
        }
        private decimal inwardpostedvalue;
        public decimal InwardPostedValue
        {
            get { return inwardpostedvalue; }
            set { inwardpostedvalue = value; }
        }
        private decimal outwardquantity;
        public decimal OutwardQuantity
        {
            get { return outwardquantity; }
            set { outwardquantity = value; }
        }
        private decimal outwardpostedvalue;
        public decimal OutwardPostedValue
        {
            get { return outwardpostedvalue; }
            set { outwardpostedvalue = value; }
        }
    }
}
