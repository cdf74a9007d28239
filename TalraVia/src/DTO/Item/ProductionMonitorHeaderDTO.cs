/*
 * Holds the production monitor result for one item: its ItemId plus three lists, of process lines,
 * of child item details and of stock summaries. It sits at the top of the nesting, since the
 * process lines and item details each carry their own detail lists. The lists start null and the
 * setters keep the reference passed in.
 */
namespace TalraVia.DTO.Item
{
    public class ProductionMonitorHeaderDTO
    {
        private int itemid;
        private System.Collections.Generic.IList<ProductionMoniterServiceDTO> productionmoniterservicearray;
        private System.Collections.Generic.IList<ProductionMoniterItemDetailsDTO> productionmoniteritemdetail;
        private System.Collections.Generic.IList<ProducitonMonitorTotalStockSummaryDTO> totalstockarray;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }


        public System.Collections.Generic.IList<ProductionMoniterServiceDTO> ProductionMoniterServiceArray
        {
            get { return productionmoniterservicearray; }
            set { productionmoniterservicearray = value; }
        }

        public System.Collections.Generic.IList<ProductionMoniterItemDetailsDTO> ProductionMoniterItemDetailArray
        {
            get { return productionmoniteritemdetail; }
            set { productionmoniteritemdetail = value; }
        }

        public System.Collections.Generic.IList<ProducitonMonitorTotalStockSummaryDTO> TotalStockArray
        {
            get { return totalstockarray; }
            set { totalstockarray = value; }
        }
    }
}
