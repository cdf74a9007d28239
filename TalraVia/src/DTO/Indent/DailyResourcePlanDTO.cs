/*
 * Holds one row of a daily resource plan. The row carries the work center, resource type, machine
 * type and machine, the indent with its item, SKU and process, the planned and balance quantities,
 * and the plan's start, end and duration. Every property is a plain get/set over a private field,
 * so nothing converts the integer timing fields to their string counterparts, and nothing checks
 * that the end falls after the start. Members that are never assigned read as 0, null or
 * DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class DailyResourcePlanDTO
    {

        /// <summary>
        /// The fields are private and written only through the properties below; each property
        /// simply stores or returns its value.
        /// </summary>
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private int resourcetypeid;
        private string resourcetypecode;
        private string resourcetypename;
        private int machinetypeid;
        private string machinetypecode;
        private string machinetypename;
        private int machineid;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// A byte status with a range of 0 to 255; the class gives no meaning to any particular
        /// value.
        /// </summary>
        private byte machinestatus;
        private int indentid;
        private string indentnumber;
        private DateTime indentdate;
        /// <summary>
        /// The combined indent is held as text here, unlike the integer CombineIndentId in the
        /// other indent DTOs in this namespace, and no conversion between the two is done.
        /// </summary>
        private string combinedindent;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// The planned and balance quantities are both stored values, and the balance is never
        /// recomputed from the planned quantity.
        /// </summary>
        private decimal plannedquantity;
        private decimal balancequantity;
        /// <summary>
        /// PlanDuration is an int, and PlanDurationInHrs further down is a separate string; setting
        /// one never updates the other, so both must be assigned for them to agree.
        /// </summary>
        private int planduration;
        /// <summary>
        /// The plan start is split into a DateTime and a separate int time, and the same applies to
        /// the end; this class does not fix the unit of the int or combine the two parts.
        /// </summary>
        private DateTime planstartdate;
        private int planstarttime;
        private DateTime planenddate;
        /// <summary>
        /// PlanEndTime is not checked against PlanStartTime, so an end time earlier than the start
        /// time on the same date is stored as given.
        /// </summary>
        private int planendtime;
        private int processid;
        private string processcode;
        private string processname;
        /// <summary>
        /// These three strings take any text, including null or text that is not a time; nothing in
        /// the class parses them or checks them against the integer fields.
        /// </summary>
        private string plandurationinhrs;
        private string starttimeinhrs;
        private string endtimeinhrs;
        /// <summary>
        /// IndentResourceId shares its name with a property of DocumentIndentResourceParameterDTO
        /// in the same namespace, but this class does not link the two.
        /// </summary>
        private int indentresourceid;
        public int WorkCenterId
        {
            get => workcenterid;
            set => workcenterid = value;
        }

        public string WorkCenterCode
        {
            get => workcentercode;
            set => workcentercode = value;
        }

        public string WorkCenterName
        {
            get => workcentername;
            set => workcentername = value;
        }

        public int ResourceTypeId
        {
            get => resourcetypeid;
            set => resourcetypeid = value;
        }

        /// <summary>
        /// The name ends in a lower-case "code", unlike its siblings, so any case-sensitive name
        /// matching must use ResourceTypecode exactly as written.
        /// </summary>
        public string ResourceTypecode
        {
            get => resourcetypecode;
            set => resourcetypecode = value;
        }

        public string ResourceTypeName
        {
            get => resourcetypename;
            set => resourcetypename = value;
        }

        public int MachineTypeId
        {
            get => machinetypeid;
            set => machinetypeid = value;
        }

        public string MachineTypeCode
        {
            get => machinetypecode;
            set => machinetypecode = value;
        }

        public string MachineTypeName
        {
            get => machinetypename;
            set => machinetypename = value;
        }

        public int MachineId
        {
            get => machineid;
            set => machineid = value;
        }

        public string MachineCode
        {
            get => machinecode;
            set => machinecode = value;
        }

        public string MachineName
        {
            get => machinename;
            set => machinename = value;
        }

        public byte MachineStatus
        {
            get => machinestatus;
            set => machinestatus = value;
        }

        public int IndentId
        {
            get => indentid;
            set => indentid = value;
        }

        public string IndentNumber
        {
            get => indentnumber;
            set => indentnumber = value;
        }

        public DateTime IndentDate
        {
            get => indentdate;
            set => indentdate = value;
        }

        public string CombinedIndent
        {
            get => combinedindent;
            set => combinedindent = value;
        }

        public int ItemId
        {
            get => itemid;
            set => itemid = value;
        }

        public string ItemCode
        {
            get => itemcode;
            set => itemcode = value;
        }

        public string ItemName
        {
            get => itemname;
            set => itemname = value;
        }

        public int SKUId
        {
            get => skuid;
            set => skuid = value;
        }

        public string SKUCode
        {
            get => skucode;
            set => skucode = value;
        }

        public string SKUName
        {
            get => skuname;
            set => skuname = value;
        }

        public decimal PlannedQuantity
        {
            get => plannedquantity;
            set => plannedquantity = value;
        }

        public decimal BalanceQuantity
        {
            get => balancequantity;
            set => balancequantity = value;
        }

        public int PlanDuration
        {
            get => planduration;
            set => planduration = value;
        }

        public DateTime PlanStartDate
        {
            get => planstartdate;
            set => planstartdate = value;
        }

        public int PlanStartTime
        {
            get => planstarttime;
            set => planstarttime = value;
        }

        public DateTime PlanEndDate
        {
            get => planenddate;
            set => planenddate = value;
        }

        public int PlanEndTime
        {
            get => planendtime;
            set => planendtime = value;
        }

        public int ProcessId
        {
            get => processid;
            set => processid = value;
        }

        public string ProcessCode
        {
            get => processcode;
            set => processcode = value;
        }

        public string ProcessName
        {
            get => processname;
            set => processname = value;
        }

        public string PlanDurationInHrs
        {
            get => plandurationinhrs;
            set => plandurationinhrs = value;
        }

        public string StartTimeInHrs
        {
            get => starttimeinhrs;
            set => starttimeinhrs = value;
        }

        public string EndTimeInHrs
        {
            get => endtimeinhrs;
            set => endtimeinhrs = value;
        }

        public int IndentResourceId
        {
            get => indentresourceid;
            set => indentresourceid = value;
        }
    }
}
