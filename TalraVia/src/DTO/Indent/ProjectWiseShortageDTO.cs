/*
 * Holds one line of a project-wise shortage report. Each line ties an allocation and work order to
 * an item or SKU. It also carries a set of stored quantity figures, the unit of measure, bin, work
 * center, process and output item. Each public property maps to its own private field with no
 * logic in between. The line also carries its own record count and total instead of inheriting
 * paging members.
 */
using System;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// It has no base class, unlike the report rows that extend ReportPaginationDTO.
    /// </summary>
    public class ProjectWiseShortageDTO
    {
        private int allocationid;
        private string allocationname;
        private int indentid;
        private string allocationdescription;
        private string workordernumber;
        private DateTime workorderdate;
        private DateTime firstdeliverydate;
        private string itemcode;
        private int itemid;
        private string itemname;
        private string skucode;
        private int skuid;
        private string skuname;
        /// <summary>
        /// ismakeorbuy is a free string rather than a bool or enum, so any text can be stored in
        /// it.
        /// </summary>
        private string ismakeorbuy;
        /// <summary>
        /// None of these quantities is calculated from the others. With RequiredQuantity 10 and
        /// StockQuantity 4, Shortage stays 0 until a caller assigns it.
        /// </summary>
        private decimal requiredquantity;
        private decimal issuedquantity;
        private decimal pendingquantity;
        private decimal stockquantity;
        private decimal plannedquantity;
        private decimal totalpending;
        private decimal pendingworkorder;
        private decimal popending;
        private decimal shortage;
        private string uomcode;
        private int uomid;
        private string uomname;
        private string binnumber;
        private int workcenterid;
        private string workcentername;
        private int outputitemid;
        private string outputitemname;
        private string outputitemcode;
        private int processid;
        private string processcode;
        private string processname;
        /// <summary>
        /// Every other field here has a property too; the declaration order of the properties below
        /// simply differs from the field order.
        /// </summary>
        private int slno;
        private int numberofrecords;
        private int total;

        /// <summary>
        /// SlNo is stored as given. Nothing numbers rows automatically or checks that numbers are
        /// unique.
        /// </summary>
        public int SlNo { get { return slno; } set { slno = value; } }
        public int IndentId { get { return indentid; } set { indentid = value; } }
        public string WorkOrderNumber { get { return workordernumber; } set { workordernumber = value; } }
        /// <summary>
        /// WorkOrderDate and FirstDeliveryDate are non-nullable, so unset dates read as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime WorkOrderDate { get { return workorderdate; } set { workorderdate = value; } }
        public DateTime FirstDeliveryDate { get { return firstdeliverydate; } set { firstdeliverydate = value; } }
        public int AllocationId { get { return allocationid; } set { allocationid = value; } }
        public string AllocationName { get { return allocationname; } set { allocationname = value; } }
        public string AllocationDescription { get { return allocationdescription; } set { allocationdescription = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public string ISMakeOrBuy { get { return ismakeorbuy; } set { ismakeorbuy = value; } }
        public decimal RequiredQuantity { get { return requiredquantity; } set { requiredquantity = value; } }
        public decimal StockQuantity { get { return stockquantity; } set { stockquantity = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public string UOMName { get { return uomname; } set { uomname = value; } }
        public decimal IssuedQuantity { get { return issuedquantity; } set { issuedquantity = value; } }
        public decimal PendingQuantity { get { return pendingquantity; } set { pendingquantity = value; } }
        public decimal TotalPending { get { return totalpending; } set { totalpending = value; } }
        public decimal Shortage { get { return shortage; } set { shortage = value; } }
        public decimal POPending { get { return popending; } set { popending = value; } }
        public decimal PendingWorkOrder { get { return pendingworkorder; } set { pendingworkorder = value; } }
        public string BINNumber { get { return binnumber; } set { binnumber = value; } }
        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        public string WorkCenterName { get { return workcentername; } set { workcentername = value; } }
        public decimal PlannedQuantity { get { return plannedquantity; } set { plannedquantity = value; } }
        public int ProcessId { get { return processid; } set { processid = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public string ProcessCode { get { return processcode; } set { processcode = value; } }
        public int OutputItemId { get { return outputitemid; } set { outputitemid = value; } }
        public string OutputItemCode { get { return outputitemcode; } set { outputitemcode = value; } }
        public string OutputItemName { get { return outputitemname; } set { outputitemname = value; } }
        /// <summary>
        /// NumberOfRecords and Total are plain ints set per line. Every row can carry the same
        /// values, and nothing keeps them consistent across rows.
        /// </summary>
        public int NumberOfRecords { get { return numberofrecords; } set { numberofrecords = value; } }
        public int Total { get { return total; } set { total = value; } }

    }
}
