/*
 * Describes one report row that joins a run's item-level quantities with its planned action. It
 * holds item, SKU and UOM values, BOM and routing choices, required-period quantities, planned
 * dates and quantity, firm-plan values, status and remarks. It also holds allocation, store, task,
 * release transaction type and party branch columns. It derives from ReportPaginationDTO and adds
 * only non-virtual get/set properties. Several codes appear twice, once as an int and once as a
 * string, and the class keeps no link between the two.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MRPRun
{
    public class MRPRunWithActionReportDTO : ReportPaginationDTO
    {
        #region Public Members
        /// <summary>
        /// Allocation id and name are independent values, and nothing checks that AllocationName
        /// belongs to AllocationId.
        /// </summary>
        public int AllocationId
        {
            get { return this.allocationid; }
            set { this.allocationid = value; }
        }
        public string AllocationName
        {
            get { return this.allocationname; }
            set { this.allocationname = value; }
        }
        /// <summary>
        /// ImplementedType is a decimal, unlike the int type and status codes elsewhere in this
        /// row, so a value stored here may carry a fractional part that the class does not reject.
        /// </summary>
        public decimal ImplementedType
        {
            get { return this.implementedtype; }
            set { this.implementedtype = value; }
        }
        public decimal ImplementedQuantity
        {
            get { return this.implementedquantity; }
            set { this.implementedquantity = value; }
        }
        public string StoreName
        {
            get { return this.storename; }
            set { this.storename = value; }
        }
        /// <summary>
        /// This name differs in casing from MRPRunDTO.ReleaseBiztransactiontypeId (BIZ against
        /// Biz), so mapping that matches names exactly and case-sensitively will not pair the two.
        /// </summary>
        public int ReleaseBIZTransactionTypeId
        {
            get { return this.releasebiztransactiontypeid; }
            set { this.releasebiztransactiontypeid = value; }
        }
        public string BIZTransactionTypeName
        {
            get { return this.biztransactiontypename; }
            set { this.biztransactiontypename = value; }
        }
        /// <summary>
        /// Decimal, so fractional day counts are kept as given.
        /// </summary>
        public decimal SafetyDays
        {
            get { return this.safetydays; }
            set { this.safetydays = value; }
        }
        public string PartyBranchCode
        {
            get { return this.partybranchcode; }
            set { this.partybranchcode = value; }
        }
        public string  PartyBranchName
        {
            get { return this.partybranchname; }
            set { this.partybranchname = value; }
        }

        /// <summary>
        /// TaskId and TaskName, like the other id/name pairs in this row, are filled separately, so
        /// a row can hold an id without its name.
        /// </summary>
        public int TaskId
        {
            get { return this.taskid; }
            set { this.taskid = value; }
        }
        public string TaskName
        {
            get { return this.taskname; }
            set { this.taskname = value; }
        }
        /// <summary>
        /// No reference to an MRPRunDTO is kept; linking this row to its run relies on the MRPRunId
        /// value alone.
        /// </summary>
        public int MRPActionId
        {
            get { return this.mrpactionid; }
            set { this.mrpactionid = value; }
        }
        public int MRPRunId
        {
            get { return this.mrprunid; }
            set { this.mrprunid = value; }
        }
        /// <summary>
        /// MRPDate, RequiredPeriod and the planned and firm dates have no initializers and read
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime MRPDate
        {
            get { return this.mrpdate; }
            set { this.mrpdate = value; }
        }
        /// <summary>
        /// Int here but string in MRPRunDetailReportDTO, so copying Type between the two report
        /// rows requires parsing or formatting.
        /// </summary>
        public int Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        public int PlanItemId
        {
            get { return this.planitemid; }
            set { this.planitemid = value; }
        }

        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }

        public int PurchaseUOMId
        {
            get { return this.purchaseuomid; }
            set { this.purchaseuomid = value; }
        }

        public string UOMCode
        {
            get { return this.uomcode; }
            set { this.uomcode = value; }
        }

        public string UOMName
        {
            get { return this.uomname; }
            set { this.uomname = value; }
        }

        public int PlanSKUId
        {
            get { return this.planskuid; }
            set { this.planskuid = value; }
        }

        public string SKUCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SKUName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        /// <summary>
        /// LowLevelCode and LowestLevelInBOM are separate ints; the class does not derive one from
        /// the other or check that either is non-negative.
        /// </summary>
        public int LowLevelCode
        {
            get { return this.lowlevelcode; }
            set { this.lowlevelcode = value; }
        }

        /// <summary>
        /// AlternateBOMId and AlternateRoutingId default to 0, and nothing ties AlternateRoutingId
        /// to RoutingName or VersionName.
        /// </summary>
        public int AlternateBOMId
        {
            get { return this.alternatebomid; }
            set { this.alternatebomid = value; }
        }

        public int AlternateRoutingId
        {
            get { return this.alternateroutingid; }
            set { this.alternateroutingid = value; }
        }

        public string RoutingName
        {
            get { return this.routingname; }
            set { this.routingname = value; }
        }

        public int IsMakeOrBuy
        {
            get { return this.ismakeorbuy; }
            set { this.ismakeorbuy = value; }
        }

        /// <summary>
        /// ReleaseType is an int with no defined values here, and it is separate from
        /// ReleaseBIZTransactionTypeId.
        /// </summary>
        public int ReleaseType
        {
            get { return this.releasetype; }
            set { this.releasetype = value; }
        }
        public string VersionName
        {
            get { return this.versionname; }
            set { this.versionname = value; }
        }
        

        public int LowestLevelInBOM
        {
            get { return this.lowestlevelinbom; }
            set { this.lowestlevelinbom = value; }
        }

        /// <summary>
        /// Int, wider than the Int16 lead times of MRPRunDetailDTO and MRPRunDetailReportDTO.
        /// Copying from here into those needs an explicit cast, which wraps values above 32767 in
        /// an unchecked context.
        /// </summary>
        public int LeadTime
        {
            get { return this.leadtime; }
            set { this.leadtime = value; }
        }

        public int SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        public DateTime RequiredPeriod
        {
            get { return this.requiredperiod; }
            set { this.requiredperiod = value; }
        }

        /// <summary>
        /// These decimal quantities mirror the double fields of MRPRunDetailDTO, so they need an
        /// explicit conversion that throws OverflowException for NaN or infinity.
        /// </summary>
        public decimal TotalGrossRequirement
        {
            get { return this.totalgrossrequirement; }
            set { this.totalgrossrequirement = value; }
        }

        public decimal SOH
        {
            get { return this.soh; }
            set { this.soh = value; }
        }

        public decimal ScheduledReceipts
        {
            get { return this.scheduledreceipts; }
            set { this.scheduledreceipts = value; }
        }

        public decimal ProjectedSOH
        {
            get { return this.projectedsoh; }
            set { this.projectedsoh = value; }
        }

        public decimal Allocation
        {
            get { return this.allocation; }
            set { this.allocation = value; }
        }

        public decimal NetRequirement
        {
            get { return this.netrequirement; }
            set { this.netrequirement = value; }
        }
        public decimal PlannedOrderReceipts
        {
            get { return this.plannedorderreceipts; }
            set { this.plannedorderreceipts = value; }
        }

        public decimal PlannedOrderReleases
        {
            get { return this.plannedorderreleases; }
            set { this.plannedorderreleases = value; }
        }

        public decimal WIP
        {
            get { return this.wip; }
            set { this.wip = value; }
        }

        /// <summary>
        /// Numeric plan type, action and status codes; the string ActionPlanType,
        /// ActionPlannedAction and ActionPlanStatus below are set separately, and nothing keeps
        /// each pair consistent.
        /// </summary>
        public int PlanType
        {
            get { return this.plantype; }
            set { this.plantype = value; }
        }

        /// <summary>
        /// Planned start, order and due dates are stored as given; the class does not check their
        /// order or relate them to LeadTime or CompressionDays.
        /// </summary>
        public DateTime PlannedStartDate
        {
            get { return this.plannedstartdate; }
            set { this.plannedstartdate = value; }
        }

        public DateTime PlannedOrderDate
        {
            get { return this.plannedorderdate; }
            set { this.plannedorderdate = value; }
        }

        public DateTime PlannedDueDate
        {
            get { return this.plannedduedate; }
            set { this.plannedduedate = value; }
        }

        /// <summary>
        /// PlannedQuantity and LotSize are stored side by side, and the class does not round one to
        /// a multiple of the other.
        /// </summary>
        public decimal PlannedQuantity
        {
            get { return this.plannedquantity; }
            set { this.plannedquantity = value; }
        }

        /// <summary>
        /// Int, so negative day counts are accepted; the class does not apply this value to any of
        /// the planned dates.
        /// </summary>
        public int CompressionDays
        {
            get { return this.compressiondays; }
            set { this.compressiondays = value; }
        }

        /// <summary>
        /// An int flag, not bool, so values other than 0 and 1 are accepted; FirmDate and
        /// FirmQuantity are kept whether or not it is set.
        /// </summary>
        public int IsFirmPlan
        {
            get { return this.isfirmplan; }
            set { this.isfirmplan = value; }
        }

        public DateTime FirmDate
        {
            get { return this.firmdate; }
            set { this.firmdate = value; }
        }

        public decimal FirmQuantity
        {
            get { return this.firmquantity; }
            set { this.firmquantity = value; }
        }

        public int PlanStatus
        {
            get { return this.planstatus; }
            set { this.planstatus = value; }
        }

        /// <summary>
        /// Free text, null until set.
        /// </summary>
        public string Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }

        public int PlannedAction
        {
            get { return this.plannedaction; }
            set { this.plannedaction = value; }
        }

        /// <summary>
        /// Non-virtual, unlike LotSize in MRPRunDetailReportDTO, so a subclass can hide it with new
        /// but cannot override it.
        /// </summary>
        public decimal LotSize
        {
            get { return this.lotsize; }
            set { this.lotsize = value; }
        }

        /// <summary>
        /// String counterparts stored independently of PlanType, PlannedAction and PlanStatus; they
        /// default to null.
        /// </summary>
        public string ActionPlanType
        {
            get { return this.actionplantype; }
            set { this.actionplantype = value; }
        }
        public string ActionPlannedAction
        {
            get { return this.actionplannedaction; }
            set { this.actionplannedaction = value; }
        }

        public string ActionPlanStatus
        {
            get { return this.actionplanstatus; }
            set { this.actionplanstatus = value; }
        }

        #endregion
        #region Private Member
        /// <summary>
        /// Backing fields have no initializers, so ints and decimals start at 0, strings at null
        /// and dates at DateTime.MinValue.
        /// </summary>
        private int planitemid;
        private string itemcode;
        private string itemname;
        private int planskuid;
        private string skucode;
        private string skuname;
        private int purchaseuomid;
        private string uomcode;
        private string uomname;
        private int mrpactionid;
        private int mrprunid;
        private DateTime mrpdate;
        private int type;
        private int lowlevelcode;
        private int alternatebomid;
        private int lowestlevelinbom;
        private int leadtime;
        private string versionname;
        private int alternateroutingid;
        private string routingname;
        private int ismakeorbuy;
        private decimal lotsize;
        private int slno;
        private DateTime requiredperiod;
        private decimal totalgrossrequirement;
        private decimal soh;
        private decimal scheduledreceipts;
        private decimal projectedsoh;
        private decimal allocation;
        private decimal netrequirement;
        private decimal plannedorderreceipts;
        private decimal plannedorderreleases;
        private decimal wip;
        private int plantype;
        private DateTime plannedstartdate;
        private DateTime plannedorderdate;
        private DateTime plannedduedate;
        private decimal plannedquantity;
        private int compressiondays;
        private int isfirmplan;
        private DateTime firmdate;
        private decimal firmquantity;
        private int planstatus;
        private string remarks;
        private int plannedaction;
        private int releasetype;
        private decimal implementedtype;
        private decimal implementedquantity;
        private string storename;
        private int allocationid;
        private string allocationname;
        private int taskid;
        private string taskname;
        private int releasebiztransactiontypeid;
        private string biztransactiontypename;
        private decimal safetydays;
        private string partybranchcode;
        private string partybranchname;
        private string actionplantype;
        private string actionplannedaction;
        private string actionplanstatus;
        #endregion
    }
}
