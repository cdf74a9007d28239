/*
 * Holds one row of the efficiency report, plus the report's running totals, on a
 * ReportPaginationDTO base. A row describes an indent's process and resource type, with work
 * centre, item and SKU, planned, actual, standard and stoppage durations, delays, quantities and
 * cost values. Most durations come as a number and a separate String "Call" text, and the hour
 * figures come as decimals, with no conversion between these forms inside the class. The Total
 * fields sit on the same object as the per-row fields. Totals and rows are therefore told apart
 * only by which fields a caller fills.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Only WorkCenterId, ItemId and SKUId start at -1; every other number starts at 0, every
    /// String at null, and every DateTime at DateTime.MinValue.
    /// </summary>
    public class EfficiencyReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Each int duration is paired with a String Call field; for example, setting
        /// TotalExcludeStoppageActualDuration to 90 leaves CallTotalExcludeStoppageActualDuration
        /// null until it is set on its own.
        /// </summary>
        private int totalexcludestoppageactualduration;
        public int TotalExcludeStoppageActualDuration { get { return totalexcludestoppageactualduration; } set { totalexcludestoppageactualduration = value; } }
        private String calltotalexcludestoppageactualduration;
        public String CallTotalExcludeStoppageActualDuration { get { return calltotalexcludestoppageactualduration; } set { calltotalexcludestoppageactualduration = value; } }
        private int excludestoppageactualduration;
        public int ExcludeStoppageActualDuration { get { return excludestoppageactualduration; } set { excludestoppageactualduration = value; } }
        private String callexcludestoppageactualduration;
        public String CallExcludeStoppageActualDuration { get { return callexcludestoppageactualduration; } set { callexcludestoppageactualduration = value; } }
        /// <summary>
        /// DifferenceDuration is decimal while ActualDuration and StoppageDuration are int, so
        /// putting them together in one expression converts the int values to decimal.
        /// </summary>
        private decimal differenceduration;
        public decimal DifferenceDuration { get { return differenceduration; } set { differenceduration = value; } }
        /// <summary>
        /// Total planned and production quantities are stored as given and are not summed from
        /// PlannedQuantity or ProductionQuantity.
        /// </summary>
        private decimal totalplannedquantity;
        public decimal TotalPlannedQuantity { get { return totalplannedquantity; } set { totalplannedquantity = value; } }
        private decimal totalproductionquantity;
        public decimal TotalProductionQuantity { get { return totalproductionquantity; } set { totalproductionquantity = value; } }
        /// <summary>
        /// Delays are ints with no unit fixed by this class, just like DelayStart and DelayEnd
        /// further down.
        /// </summary>
        private int totaldelaystart;
        public int TotalDelayStart { get { return totaldelaystart; } set { totaldelaystart = value; } }
        private int totaldelayend;
        public int TotalDelayEnd { get { return totaldelayend; } set { totaldelayend = value; } }
        private int totalactualduration;
        public int TotalActualDuration { get { return totalactualduration; } set { totalactualduration = value; } }
        private String calltotalactualduration;
        public String CallTotalActualDuration { get { return calltotalactualduration; } set { calltotalactualduration = value; } }
        /// <summary>
        /// Plan and standard totals are decimal, while the actual and stoppage totals are int; the
        /// String forms sit beside each one.
        /// </summary>
        private decimal totalplanduration;
        public decimal TotalPlanDuration { get { return totalplanduration; } set { totalplanduration = value; } }
        private String calltotalplanduration;
        public String CallTotalPlanDuration { get { return calltotalplanduration; } set { calltotalplanduration = value; } }
        private decimal totalstandardduration;
        public decimal TotalStandardDuration { get { return totalstandardduration; } set { totalstandardduration = value; } }
        private String calltotalstandardduration;
        public String CallTotalStandardDuration { get { return calltotalstandardduration; } set { calltotalstandardduration = value; } }
        /// <summary>
        /// Difference text exists both as a total and per row, and neither has a matching numeric
        /// total-difference duration field.
        /// </summary>
        private String calltotaldifference;
        public String CallTotalDifference { get { return calltotaldifference; } set { calltotaldifference = value; } }
        private String calldifference;
        public String CallDifference { get { return calldifference; } set { calldifference = value; } }
        
        /// <summary>
        /// The cost and value totals are independent decimals; TotalDifferenceValue is not derived
        /// from TotalStandardValue and TotalActualValue.
        /// </summary>
        private decimal totalcost;
        public decimal TotalCost { get { return totalcost; } set { totalcost = value; } }
        private decimal totalstandardvalue;
        public decimal TotalStandardValue { get { return totalstandardvalue; } set { totalstandardvalue = value; } }
        private decimal totalactualvalue;
        public decimal TotalActualValue { get { return totalactualvalue; } set { totalactualvalue = value; } }
        private decimal totaldifferencevalue;
        public decimal TotalDifferenceValue { get { return totaldifferencevalue; } set { totaldifferencevalue = value; } }
        private int totalstoppageduration;
        public int TotalStoppageDuration { get { return totalstoppageduration; } set { totalstoppageduration = value; } }
        private String calltotalstoppageduration;
        public String CallTotalStoppageDuration { get { return calltotalstoppageduration; } set { calltotalstoppageduration = value; } }
        private int employeeid;
        public int EmployeeId { get { return employeeid; } set { employeeid = value; } }
        /// <summary>
        /// The release status is held both as an int code and as its display name, and each is set
        /// separately.
        /// </summary>
        private int releasestatus;
        public int ReleaseStatus { get { return releasestatus; } set { releasestatus = value; } }
        private String releasestatusname;
        public String ReleaseStatusName { get { return releasestatusname; } set { releasestatusname = value; } }
        /// <summary>
        /// The hour figures are separate decimals and do not follow from the int minute-style
        /// durations; for example, setting ActualDuration to 120 leaves ActualDurationHrs at 0.
        /// </summary>
        private decimal plandurationhrs;
        public decimal PlanDurationHrs { get { return plandurationhrs; } set { plandurationhrs = value; } }
        private decimal actualdurationhrs;
        public decimal ActualDurationHrs { get { return actualdurationhrs; } set { actualdurationhrs = value; } }
        private decimal differencehrs;
        public decimal DifferenceHrs { get { return differencehrs; } set { differencehrs = value; } }
        private decimal stoppagedurationhrs;
        public decimal StoppageDurationHrs { get { return stoppagedurationhrs; } set { stoppagedurationhrs = value; } }
        /// <summary>
        /// The plan and actual start and end dates are DateTime values and read as
        /// DateTime.MinValue when unset.
        /// </summary>
        private DateTime planstartdate;
        public DateTime PlanStartDate { get { return planstartdate; } set { planstartdate = value; } }
        private DateTime planenddate;
        public DateTime PlanEndDate { get { return planenddate; } set { planenddate = value; } }
        private DateTime actualstartdate;
        public DateTime ActualStartDate { get { return actualstartdate; } set { actualstartdate = value; } }
        private DateTime actualenddate;
        public DateTime ActualEndDate { get { return actualenddate; } set { actualenddate = value; } }
        private int delaystart;
        public int DelayStart { get { return delaystart; } set { delaystart = value; } }
        private int delayend;
        public int DelayEnd { get { return delayend; } set { delayend = value; } }
        /// <summary>
        /// Per-row cost and values mirror the Total fields above; DifferenceValue is stored, not
        /// computed.
        /// </summary>
        private decimal cost;
        public decimal Cost { get { return cost; } set { cost = value; } }
        private decimal standardvalue;
        public decimal StandardValue { get { return standardvalue; } set { standardvalue = value; } }
        private decimal actualvalue;
        public decimal ActualValue { get { return actualvalue; } set { actualvalue = value; } }
        private decimal differencevalue;
        public decimal DifferenceValue { get { return differencevalue; } set { differencevalue = value; } }
        private String callstandardduration;
        public String CallStandardDuration { get { return callstandardduration; } set { callstandardduration = value; } }
        private String callactualduration;
        public String CallActualDuration { get { return callactualduration; } set { callactualduration = value; } }
        private String callstoppageduration;
        public String CallStoppageDuration { get { return callstoppageduration; } set { callstoppageduration = value; } }
        private String callplanduration;
        public String CallPlanDuration { get { return callplanduration; } set { callplanduration = value; } }
        /// <summary>
        /// Nesting plan and resource type code/name are text carried through from the source row.
        /// </summary>
        private String nestingplancode;
        public String NestingPlanCode { get { return nestingplancode; } set { nestingplancode = value; } }
        private String resourcetypecode;
        public String ResourceTypeCode { get { return resourcetypecode; } set { resourcetypecode = value; } }
        private String resourcetypename;
        public String ResourceTypeName { get { return resourcetypename; } set { resourcetypename = value; } }
        private int indentid;
        public int IndentId { get { return indentid; } set { indentid = value; } }
        private DateTime indentdate;
        public DateTime IndentDate { get { return indentdate; } set { indentdate = value; } }
        private String indentnumber;
        public String IndentNumber { get { return indentnumber; } set { indentnumber = value; } }
        private int slno;
        public int SlNo { get { return slno; } set { slno = value; } }
        private int processid;
        public int ProcessId { get { return processid; } set { processid = value; } }
        private String processcode;
        public String ProcessCode { get { return processcode; } set { processcode = value; } }
        private String processname;
        public String ProcessName { get { return processname; } set { processname = value; } }
        /// <summary>
        /// A second serial number beside SlNo, counting within the resource type, stored as an int.
        /// </summary>
        private int resourcetypeslno;
        public int ResourceTypeSlNo { get { return resourcetypeslno; } set { resourcetypeslno = value; } }
        /// <summary>
        /// Starts at -1 rather than 0, so a freshly built instance already carries -1 here; the
        /// same holds for ItemId and SKUId below.
        /// </summary>
        private int workcenterid = -1;
        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        private String workcentercode;
        public String WorkCenterCode { get { return workcentercode; } set { workcentercode = value; } }
        private String workcentername;
        public String WorkCenterName { get { return workcentername; } set { workcentername = value; } }
        private int itemid = -1;
        public int ItemId { get { return itemid; } set { itemid = value; } }
        private String itemcode;
        public String ItemCode { get { return itemcode; } set { itemcode = value; } }
        private String itemname;
        public String ItemName { get { return itemname; } set { itemname = value; } }
        private int skuid = -1;
        public int SKUId { get { return skuid; } set { skuid = value; } }
        private String skucode;
        public String SKUCode { get { return skucode; } set { skucode = value; } }
        private String skuname;
        public String SKUName { get { return skuname; } set { skuname = value; } }
        private decimal plannedquantity;
        public decimal PlannedQuantity { get { return plannedquantity; } set { plannedquantity = value; } }
        private decimal productionquantity;
        public decimal ProductionQuantity { get { return productionquantity; } set { productionquantity = value; } }
        /// <summary>
        /// BalanceQuantity is stored independently; with PlannedQuantity 100 and ProductionQuantity
        /// 60 it stays 0 unless a caller sets it to 40.
        /// </summary>
        private decimal balancequantity;
        public decimal BalanceQuantity { get { return balancequantity; } set { balancequantity = value; } }
        /// <summary>
        /// StandardTime and StandardDuration are two separate decimals, and neither is derived from
        /// the other.
        /// </summary>
        private decimal standardtime;
        public decimal StandardTime { get { return standardtime; } set { standardtime = value; } }
        private decimal standardduration;
        public decimal StandardDuration { get { return standardduration; } set { standardduration = value; } }
        private int actualduration;
        public int ActualDuration { get { return actualduration; }set { actualduration = value; } }
        private decimal planduration;
        public decimal PlanDuration { get { return planduration; } set { planduration = value; } }
        private int stoppageduration;
        public int StoppageDuration { get { return stoppageduration; } set { stoppageduration = value; } }
        /// <summary>
        /// StoppagePercentage and Efficiency are stored ready-made; nothing here divides the
        /// durations to produce them.
        /// </summary>
        private decimal stoppagepercentage;
        public decimal StoppagePercentage { get { return stoppagepercentage; } set { stoppagepercentage = value; } }
        private decimal efficiency;
        public decimal Efficiency { get { return efficiency; } set { efficiency = value; } }
        /// <summary>
        /// A generic Id, Code, Name, Type and SubType set, independent of the specific work centre,
        /// item and SKU fields above.
        /// </summary>
        private int id;
        public int Id { get { return id; } set { id = value; } }
        private String code;
        public String Code { get { return code; } set { code = value; } }
        private String name;
        public String Name { get { return name; } set { name = value; } }
        private int type;
        public int Type { get { return type; } set { type = value; } }
        private int subtype;
        public int SubType { get { return subtype; } set { subtype = value; } }
    }
}
