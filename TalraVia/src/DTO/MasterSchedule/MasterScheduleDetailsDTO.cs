/*
 * Holds one item and SKU with its demand split into forecast, sales order, safety, work order and
 * other quantities, plus a total. All amounts are decimal and are plain stored values, so nothing
 * here sums them or checks them.
 */
namespace TalraVia.DTO.MasterSchedule
{
    /// <summary>
    /// ItemId and SKUId start at -1. The quantities start at 0.
    /// </summary>
    public class MasterScheduleDetailsDTO
    {
        private int itemid = -1;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        private int skuid = -1;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private decimal forecastquantity;
        public decimal ForeCastQuantity
        {
            get { return forecastquantity; }
            set { forecastquantity = value; }
        }
        private decimal saleorderquantity;
        public decimal SaleOrderQuantity
        {
            get { return saleorderquantity; }
            set { saleorderquantity = value; }
        }
        private decimal safetyquantity;
        public decimal SafetyQuantity
        {
            get { return safetyquantity; }
            set { safetyquantity = value; }
        }
        private decimal workorderdemandquantity;
        public decimal WorkOrderDemandQuantity
        {
            get { return workorderdemandquantity; }
            set { workorderdemandquantity = value; }
        }
        private decimal otherquantity;
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        /// <summary>
        /// Not computed from the five quantities above. With ForeCastQuantity 10 and
        /// SaleOrderQuantity 5, this reads 0 until the caller sets 15.
        /// </summary>
        private decimal totalquantity;
        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }

    }
}
