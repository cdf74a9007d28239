/*
 * Holds one process line of the production monitor for an item and SKU: work-order, production,
 * rework, balance, rejection, inspection, stock, PO pending, SO pending, issue and unassigned
 * quantities, with indent ids and number. Beside these flat figures it carries five lists of
 * detail rows: indent detail, vendor process pending, PO pending, issue and SO detail. Every
 * property stores and returns its field as is, so each figure and each list is filled separately,
 * and nothing keeps, say, IssueQuantity equal to the sum of the issue rows.
 * ProductionMonitorHeaderDTO gathers these lines in ProductionMoniterServiceArray.
 */
namespace TalraVia.DTO.Item
{
    public class ProductionMoniterServiceDTO
    {
        /// <summary>
        /// The fields from processid through indentnumber match ProductionMonitorIndentDetailDTO
        /// one for one, but the two classes share no base type, so copying between them is done
        /// property by property and a field added to one is not added to the other.
        /// </summary>
        private int processid;
        private int itemid;
        private int skuid;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string processcode;
        private string processname;
        private decimal workorderquantity;
        private decimal productionquantity;
        private decimal reworkquantity;
        /// <summary>
        /// BalanceQuantity is stored, not computed: WorkOrderQuantity 500 and ProductionQuantity
        /// 320 still leave it at 0 until a caller sets it.
        /// </summary>
        private decimal balancequantity;
        private decimal rejectionquantity;
        private decimal inspectedquantity;
        private decimal waitingforinspection;
        private decimal ourstock;
        private decimal outsidestock;
        /// <summary>
        /// Both rejectionquantity and rejectedquantity exist, each behind its own property,
        /// alongside MachineRejection and MaterialRejection; none is summed into another, so a
        /// change to one never updates the others.
        /// </summary>
        private decimal rejectedquantity;
        private decimal machinerejection;
        private decimal materialrejection;
        private int indentid;
        /// <summary>
        /// IndentId and CombineIndentId are separate ints that both default to 0, and nothing here
        /// links them to each other or to IndentNumber.
        /// </summary>
        private int combineindentid;
        private string indentnumber;
        private decimal sopendingquantity;
        private decimal issuequantity;
        private System.Collections.Generic.IList<ProductionMonitorIndentDetailDTO> productionmonitorindentdetailarray;
        /// <summary>
        /// This field and popendingdeetail both hold VendorProcessPendingDetailsDTO rows but sit
        /// behind different properties; assigning one list object to both makes the two properties
        /// share it, so an edit through one shows through the other.
        /// </summary>
        private System.Collections.Generic.IList<VendorProcessPendingDetailsDTO> vendorprocesspendingdeetail;
        private System.Collections.Generic.IList<VendorProcessPendingDetailsDTO> popendingdeetail;
        /// <summary>
        /// The field is productionmonitorissuearray, but the property keeps the spelling
        /// ProducitonMonitorIssueArray, matching its ProducitonMonitorIssueDTO element type.
        /// </summary>
        private System.Collections.Generic.IList<ProducitonMonitorIssueDTO> productionmonitorissuearray;
        /// <summary>
        /// The scalar POPending is separate from POPendingDetailArray and is not recomputed when
        /// rows are added or removed.
        /// </summary>
        private decimal popending;
        private decimal stockquantity;
        private decimal stockreworkquantity;
        private decimal stockrejqty;
        private decimal otherquantity;
        /// <summary>
        /// TotalStockQuantity is not derived from StockQuantity, StockReworkQuantity, StockRejQty
        /// or OtherQuantity; with those at 10, 2, 1 and 3 it still reads 0 until assigned.
        /// </summary>
        private decimal totalstockquantity;
        private decimal unassignedgood;
        private decimal unassignedwip;
        /// <summary>
        /// All list fields start null; callers must check before iterating, and the setters store
        /// the reference passed in rather than a copy.
        /// </summary>
        private System.Collections.Generic.IList<ProductionMoniterSODetailsDTO> productionmonitersodetailarray;

        public System.Collections.Generic.IList<ProductionMonitorIndentDetailDTO> ProductionMonitorIndentDetailArray
        {
            get { return productionmonitorindentdetailarray; }
            set { productionmonitorindentdetailarray = value; }
        }

        public System.Collections.Generic.IList<VendorProcessPendingDetailsDTO> VendorProcessPendingDetailArray
        {
            get { return vendorprocesspendingdeetail; }
            set { vendorprocesspendingdeetail = value; }
        }

        public System.Collections.Generic.IList<VendorProcessPendingDetailsDTO> POPendingDetailArray
        {
            get { return popendingdeetail; }
            set { popendingdeetail = value; }
        }
        public System.Collections.Generic.IList<ProducitonMonitorIssueDTO> ProducitonMonitorIssueArray
        {
            get { return productionmonitorissuearray; }
            set { productionmonitorissuearray = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }
        public decimal WorkOrderQuantity
        {
            get { return workorderquantity; }
            set { workorderquantity = value; }
        }
        public decimal ProductionQuantity
        {
            get { return productionquantity; }
            set { productionquantity = value; }
        }
        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public decimal RejectionQuantity
        {
            get { return rejectionquantity; }
            set { rejectionquantity = value; }
        }
        public decimal InspectedQuantity
        {
            get { return inspectedquantity; }
            set { inspectedquantity = value; }
        }
        public decimal WaitingForInspection
        {
            get { return waitingforinspection; }
            set { waitingforinspection = value; }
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
        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }
        public decimal MachineRejection
        {
            get { return machinerejection; }
            set { machinerejection = value; }
        }

        public decimal MaterialRejection
        {
            get { return materialrejection; }
            set { materialrejection = value; }
        }

        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
        public int CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }
        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }

        public decimal POPending
        {
            get { return popending; }
            set { popending = value; }
        }
        public decimal StockQuantity
        {
            get { return stockquantity; }
            set { stockquantity = value; }
        }
        public decimal StockReworkQuantity
        {
            get { return stockreworkquantity; }
            set { stockreworkquantity = value; }
        }
        public decimal StockRejQty
        {
            get { return stockrejqty; }
            set { stockrejqty = value; }
        }
        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        public decimal TotalStockQuantity
        {
            get { return totalstockquantity; }
            set { totalstockquantity = value; }
        }
        public decimal UnAssignedGood
        {
            get { return unassignedgood; }
            set { unassignedgood = value; }
        }
        public decimal UnAssignedWIP
        {
            get { return unassignedwip; }
            set { unassignedwip = value; }
        }

        public decimal SOPendingQuantity
        {
            get { return sopendingquantity; }
            set { sopendingquantity = value; }
        }
        public System.Collections.Generic.IList<ProductionMoniterSODetailsDTO> ProductionMoniterSODetailArray
        {
            get { return productionmonitersodetailarray; }
            set { productionmonitersodetailarray = value; }
        }

        /// <summary>
        /// IssueQuantity is separate from ProducitonMonitorIssueArray, so adding an issue row with
        /// IssueQuantity 5 leaves this value unchanged.
        /// </summary>
        public decimal IssueQuantity
        {
            get { return issuequantity; }
            set { issuequantity = value; }
        }

    }
}
