/*
 * Describes one row of a sales price-list report: the item, its price category and party price
 * category, the unit of measure, and the MRP, rate, GST and discount figures. Paging members are
 * inherited from ReportPaginationDTO.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.PriceList
{
    public class SalesPriceListReportDTO: ReportPaginationDTO
    {
        /// <summary>
        /// ItemId starts at 0 and the text fields start null, so a row that is never filled shows a
        /// zero id with null codes and names.
        /// </summary>
        private int itemid = 0;
        private string itemcode;
        private string itemname;
        private string pricecategorycode;
        private string pricecategoryname;
        private string partypricecategorycode;
        private string partypricecategoryname;
        private string uom;
        /// <summary>
        /// All money and percentage fields are decimal and start at 0. Each is set on its own, and
        /// nothing in this class derives SalesRatewithTax, GST or BasicSalesRate from the others,
        /// so whatever fills the row must keep them consistent.
        /// </summary>
        private decimal mrp = 0;
        private decimal salesrate = 0;
        private decimal gstpercent = 0;
        private decimal basicsalesrate = 0;
        private decimal gst = 0;
        private decimal salesratewithtax = 0;

        /// <summary>
        /// DiscountPercentage is stored as given; the class does not apply it to any rate.
        /// </summary>
        private decimal discountpercentage = 0;


        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string PriceCategoryCode { get => pricecategorycode; set => pricecategorycode = value; }
        public string PriceCategoryName { get => pricecategoryname; set => pricecategoryname = value; }
        public string PartyPriceCategoryCode { get => partypricecategorycode; set => partypricecategorycode = value; }
        public string PartyPriceCategoryName { get => partypricecategoryname; set => partypricecategoryname = value; }
        public string UOM { get => uom; set => uom = value; }
        public decimal MRP { get => mrp; set => mrp = value; }
        public decimal SalesRate { get => salesrate; set => salesrate = value; }
        public decimal GSTPercent { get => gstpercent; set => gstpercent = value; }
        public decimal GST { get => gst; set => gst = value; }


        public decimal DiscountPercentage { get => discountpercentage; set => discountpercentage = value; }

        public decimal BasicSalesRate { get => basicsalesrate; set => basicsalesrate = value; }
        public decimal SalesRatewithTax { get => salesratewithtax; set => salesratewithtax = value; }
    }
}
