/*
 * Describes one row of a work-order summary report along with report-wide totals. Each row carries
 * an id, code and name, planned, produced and balance quantities, a work-order count, cost and
 * cost value, durations as numbers and as strings, type and subtype, the indent number, the
 * resource, and the planned start and end. Paging members come from ReportPaginationDTO, and no
 * value is calculated inside the class.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class WorkOrderSummaryReportDTO: ReportPaginationDTO
    {
        /// <summary>
        /// Id starts at 0 while Code and Name start null.
        /// </summary>
        private int id = 0;
        private string code;
        private string name;
        private decimal plannedquantity = 0;
        private decimal productionquantity = 0;
        /// <summary>
        /// BalanceQuantity is stored apart from PlannedQuantity and ProductionQuantity; the class
        /// does not subtract one from the other.
        /// </summary>
        private decimal balancequantity = 0;
        private int noofworkorder = 0;
       
        private decimal cost = 0;
        private decimal costvalue = 0;
        /// <summary>
        /// Duration is an int and DurationHrs a decimal, each set separately. No conversion between
        /// them happens here, so they agree only if whatever fills the row makes them agree.
        /// </summary>
        private int duration = 0;
        private decimal durationhrs = 0;
        /// <summary>
        /// Type and SubType are plain ints that default to 0, with no range check.
        /// </summary>
        private int type = 0;
        private int subtype = 0;
        /// <summary>
        /// The Total fields sit beside their per-row counterparts in every row, for example
        /// TotalCost beside Cost, and are filled the same way as the per-row values.
        /// </summary>
        private int totalnoofworkorder = 0;

        private decimal totalcost = 0;
        private decimal totalcostvalue = 0;
        private int totalduration = 0;
        private decimal totaldurationhrs = 0;
        /// <summary>
        /// The Call fields are strings that start null and are stored apart from the numeric
        /// duration fields; nothing here formats them from those numbers.
        /// </summary>
        private string callduration;
        private string calltotalduration;
        private string calltotaldurationhrs;
        private string indentnumber;
        private string resourcecode;
        private string resourcename;
        /// <summary>
        /// Each planned start and end is split into a DateTime date and an int time. The date
        /// starts at DateTime.MinValue and the time at 0, and nothing combines them or checks that
        /// the end follows the start.
        /// </summary>
        private DateTime planstartdate;
        private int planstarttime = 0;
        private DateTime planenddate;
        private int planendtime = 0;
        public string CallDuration { get => callduration; set => callduration = value; }
        public string CallTotalDuration { get => calltotalduration; set => calltotalduration = value; }
        public string CallTotalDurationHrs { get => calltotaldurationhrs; set => calltotaldurationhrs = value; }
        public int TotalNoofWorkOrder { get => totalnoofworkorder; set => totalnoofworkorder = value; }
        public decimal TotalCost { get => totalcost; set => totalcost = value; }
        public decimal TotalCostValue { get => totalcostvalue; set => totalcostvalue = value; }
        public int TotalDuration { get => totalduration; set => totalduration = value; }
        public decimal TotalDurationHrs { get => totaldurationhrs; set => totaldurationhrs = value; }

        public int NoofWorkOrder { get => noofworkorder; set => noofworkorder = value; }
        public decimal Cost { get => cost; set => cost = value; }
        public decimal CostValue { get => costvalue; set => costvalue = value; }
        public int Duration { get => duration; set => duration = value; }
        public decimal DurationHrs { get => durationhrs; set => durationhrs = value; }
        public int Id { get => id; set => id = value; }
        public string Code { get => code; set => code = value; }
        public string Name { get => name; set => name = value; }
        public decimal PlannedQuantity { get => plannedquantity; set => plannedquantity = value; }
        public decimal ProductionQuantity { get => productionquantity; set => productionquantity = value; }
        public decimal BalanceQuantity { get => balancequantity; set => balancequantity = value; }
        public int Type { get => type; set => type = value; }
        public int SubType { get => subtype; set => subtype = value; }
        public string IndentNumber { get => indentnumber; set => indentnumber = value; }
        public string ResourceCode { get => resourcecode; set => resourcecode = value; }
        public string ResourceName { get => resourcename; set => resourcename = value; }
        public DateTime PlanStartDate { get => planstartdate; set => planstartdate = value; }
        public int PlanStartTime { get => planstarttime; set => planstarttime = value; }
        public DateTime PlanEndDate { get => planenddate; set => planenddate = value; }
        public int PlanEndTime { get => planendtime; set => planendtime = value; }
    }
}
