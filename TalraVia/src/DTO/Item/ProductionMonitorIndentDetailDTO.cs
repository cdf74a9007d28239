/*
 * Holds one indent detail row for the production monitor: item, SKU and process ids with codes and
 * names, work-order, production, rework, balance, rejection, inspection and stock quantities, and
 * indent ids and number. ProductionMoniterServiceDTO keeps a list of these in
 * ProductionMonitorIndentDetailArray, and its own fields match this class's one for one, though
 * the two share no base type. Each property stores its value unchanged, so no quantity is derived
 * from another.
 */
namespace TalraVia.DTO.Item
{
    public class ProductionMonitorIndentDetailDTO
    {
        /// <summary>
        /// Unset ids read 0 and unset strings read null, so an id of 0 cannot be told apart from an
        /// unfilled one.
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
        /// BalanceQuantity is held as given: with WorkOrderQuantity 200 and ProductionQuantity 150
        /// it remains 0 until a caller sets it.
        /// </summary>
        private decimal balancequantity;
        private decimal rejectionquantity;
        private decimal inspectedquantity;
        private decimal waitingforinspection;
        private decimal ourstock;
        private decimal outsidestock;
        /// <summary>
        /// RejectedQuantity is a separate value from RejectionQuantity, MachineRejection and
        /// MaterialRejection; setting MachineRejection 4 and MaterialRejection 6 leaves both of the
        /// other two at 0.
        /// </summary>
        private decimal rejectedquantity;
        private decimal machinerejection;
        private decimal materialrejection;
        /// <summary>
        /// Both indent ids default to 0 and are not tied together or to IndentNumber, so a row can
        /// carry an IndentNumber while IndentId is still 0.
        /// </summary>
        private int indentid;
        private int combineindentid;
        private string indentnumber;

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
        /// <summary>
        /// BalanceQuantity is declared last among the properties although its field sits with the
        /// other quantities; the order of declaration has no effect on behaviour.
        /// </summary>
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }
    }
}
