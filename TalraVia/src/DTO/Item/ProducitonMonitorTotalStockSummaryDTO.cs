/*
 * Holds a per-item, per-SKU stock summary: decimal figures for process, vendor, total, own,
 * outside, raw-material, rejected and rework stock, plus four strings for process, vendor,
 * raw-material total and total stock in words. Each property stores its value unchanged; no total
 * is summed from its parts and no word string is produced from its number. Whoever fills the
 * object must keep TotalStock in line with the parts and each Words string in line with its
 * decimal.
 */
namespace TalraVia.DTO.Item
{
    public class ProducitonMonitorTotalStockSummaryDTO
    {
        private int itemid;
        private int skuid;
        private decimal processstock;
        private decimal vendorstock;
        /// <summary>
        /// Defaults to 0m, and nothing adds the parts into it: OurStock 30 and OutsideStock 20
        /// still leave TotalStock at 0.
        /// </summary>
        private decimal totalstock;
        private decimal ourstock;
        private decimal outsidestock;
        private decimal rmstock;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// The Words strings are independent of the decimals: setting ProcessStock to 12.5 leaves
        /// ProcessStockWords null until it is assigned.
        /// </summary>
        private string processstockwords;
        private string vendorstockwords;
        private string rmtotalwords;
        private string totalstockwords;

        public string ProcessStockWords
        {
            get { return processstockwords; }
            set { processstockwords = value; }
        }
        public string VendorStockWords
        {
            get { return vendorstockwords; }
            set { vendorstockwords = value; }
        }
        public string RMTotalWords
        {
            get { return rmtotalwords; }
            set { rmtotalwords = value; }
        }
        public string TotalStockWords
        {
            get { return totalstockwords; }
            set { totalstockwords = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public decimal ProcessStock
        {
            get { return processstock; }
            set { processstock = value; }
        }

        public decimal VendorStock
        {
            get { return vendorstock; }
            set { vendorstock = value; }
        }

        public decimal TotalStock
        {
            get { return totalstock; }
            set { totalstock = value; }
        }

        public decimal OurStock
        {
            get { return ourstock; }
            set { ourstock = value; }
        }

        public decimal OutsideStock
        {
            get { return outsidestock; }
            set { outsidestock = value; }
        }

        public decimal RMStock
        {
            get { return rmstock; }
            set { rmstock = value; }
        }

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
    }
}
