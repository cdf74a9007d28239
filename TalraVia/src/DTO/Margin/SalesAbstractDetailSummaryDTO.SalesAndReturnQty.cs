/*
 * Holds one summary row of item sales as plain stored values: a name, its unit of measure, the
 * quantity sold and the quantity returned.
 */
namespace TalraVia.DTO.Margin
{
    public partial class SalesAbstractDetailSummaryDTO
    {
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
        private decimal salesqty;
        public decimal SalesQty
        {
            get { return salesqty; }
            set { salesqty = value; }
        }
        /// <summary>
        /// Kept apart from SalesQty and never netted against it here: with SalesQty 10 and
        /// SalesReturnQty 2, both read back unchanged, and any net of 8 is left to callers.
        /// </summary>
        private decimal salesreturnqty;
        public decimal SalesReturnQty
        {
            get { return salesreturnqty; }
            set { salesreturnqty = value; }
        }
    }
}
