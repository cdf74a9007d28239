/*
 * Holds one row of the stoppage register report, added to the members inherited from
 * ReportPaginationDTO, and has no behaviour of its own. It groups the production and indent, the
 * punch interval, the stoppage reason, and the employee, machine and resource involved. It also
 * holds the stoppage interval with its duration in three forms, plus a summary duration and a
 * total duration, each paired with a string counterpart.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
namespace TalraVia.DTO.Production
{
    #region StoppageRegisterDTO
    public class StoppageRegisterDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The = 0 initializer only repeats decimal's default, so every other decimal here also
        /// starts at 0.
        /// </summary>
        public decimal StoppageSummaryDuration { get; set; } = 0;
        public string CallStoppageSummaryDuration { get; set; }
        public int ReasonTypeId { get; set; }
        public int ItemId { get; set; }
        public int IndentId { get; set; }
        public int ProductionId { get; set; }

        public string ProductionNumber { get; set; }
        public DateTime ProductionDate { get; set; }
        public DateTime IndentDate { get; set; }
        public string IndentNumber { get; set; }

        public DateTime PunchInDateTime { get; set; }
        public DateTime PunchOutDateTime { get; set; }
        public int PunchDuration { get; set; }

        public int ReasonId { get; set; }
        public string ReasonCode { get; set; }
        public string ReasonName { get; set; }

        public int EmployeeId { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }

        public int MachineId { get; set; }
        public string MachineCode { get; set; }
        public string MachineName { get; set; }

        public int ResourceId { get; set; }
        public string ResourceCode { get; set; }
        public string ResourceName { get; set; }

        public DateTime StoppageFromDateTime { get; set; }
        public DateTime StoppageToDateTime { get; set; }
        public string CallStoppageDuration { get; set; }
        /// <summary>
        /// The duration appears as int minutes here, as decimal StoppageDuration below and as the
        /// string above. None of these is derived from another, so each must be set separately.
        /// </summary>
        public int StoppageDurationMinute { get; set; }
        public decimal StoppageDuration { get; set; }

        public string Remarks { get; set; }
        public string AllocationName { get; set; }
        public string AllocationShortName { get; set; }
        public string Description { get; set; }

        public string ItemCode { get; set; }
        public string ItemName { get; set; }


        /// <summary>
        /// The total fields sit on every row object, and nothing in this class adds up the
        /// individual stoppage durations into them.
        /// </summary>
        public decimal TotalStoppageDuration { get; set; }
        public string CallTotalStoppageDuration { get; set; }
    }
    #endregion
}
