/*
 * Holds one child item of a parent item for the production monitor: parent and child ids, child
 * code and name, unit code, and required, quantity, pending, inspection, rejected, sub-inspection
 * and inspect-inspection figures. It also carries its own list of ProductionMoniterPODetailsDTO
 * rows, and ProductionMonitorHeaderDTO collects these objects in ProductionMoniterItemDetailArray.
 * All values are stored exactly as set.
 */
namespace TalraVia.DTO.Item
{
    public class ProductionMoniterItemDetailsDTO
    {
        private int childitemid;
        private int itemid;
        private string childitemcode;
        private string childitemname;
        private decimal requiredquantity;
        private decimal quantity;
        /// <summary>
        /// PendingQty is stored, not derived from RequiredQuantity or Quantity; with those at 100
        /// and 60 it still reads 0 until assigned.
        /// </summary>
        private decimal pendingqty;
        private decimal inspectionqty;
        private decimal rejectedqty;
        private string uomcode;
        private decimal subinspectionqty;
        private decimal inspectinspectionqty;
        /// <summary>
        /// The list starts null, and the setter keeps the reference it is given rather than a copy,
        /// so later changes to that list by the caller show here and readers must check for null
        /// before iterating.
        /// </summary>
        private System.Collections.Generic.IList<ProductionMoniterPODetailsDTO> productionmoniterpodetailsdto;

        public string ChildItemCode
        {
            get { return childitemcode; }
            set { childitemcode = value; }
        }

        public string ChildItemName
        {
            get { return childitemname; }
            set { childitemname = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public int ChildItemId
        {
            get { return childitemid; }
            set { childitemid = value; }
        }

        public decimal RequiredQuantity
        {
            get { return requiredquantity; }
            set { requiredquantity = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public decimal PendingQty
        {
            get { return pendingqty; }
            set { pendingqty = value; }
        }
        /// <summary>
        /// The property is spelled InsPectionQty while its field is inspectionqty; code that finds
        /// members by name must use the property spelling.
        /// </summary>
        public decimal InsPectionQty
        {
            get { return inspectionqty; }
            set { inspectionqty = value; }
        }
        public decimal RejectedQty
        {
            get { return rejectedqty; }
            set { rejectedqty = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public decimal SubInspectionQty
        {
            get { return subinspectionqty; }
            set { subinspectionqty = value; }
        }
        public decimal InspectInspectionQty
        {
            get { return inspectinspectionqty; }
            set { inspectinspectionqty = value; }
        }
        public System.Collections.Generic.IList<ProductionMoniterPODetailsDTO> ProductionMoniterPODetailArray
        {
            get { return productionmoniterpodetailsdto; }
            set { productionmoniterpodetailsdto = value; }
        }

    }
}
