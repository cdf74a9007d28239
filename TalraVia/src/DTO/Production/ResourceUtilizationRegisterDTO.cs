/*
 * Carries one row of the resource utilization register report, on top of whatever members
 * ReportPaginationDTO declares, as a plain property bag with no logic. Durations and stoppages
 * appear both as int fields and as separate string fields with a Call prefix. Nothing in the class
 * keeps the two forms in step, so the code that fills a row must set each one.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
namespace TalraVia.DTO.Production
{
    #region Resource Utilization Register Report
    public class ResourceUtilizationRegisterDTO : ReportPaginationDTO
    {
        public string Type { get; set; }
        /// <summary>
        /// The Call-prefixed strings have no initializer, so each stays null until assigned, even
        /// when the matching int Duration or Stoppage value is set.
        /// </summary>
        public string CallStoppage { get; set; }
        public string CallDuration { get; set; }

        public int TotalDuration { get; set; }
        public int TotalStoppage { get; set; }

        public string CallTotalStoppage { get; set; }
        public string CallTotalDuration { get; set; }
        
        /// <summary>
        /// DateTime properties that are never set hold DateTime.MinValue rather than null, so a row
        /// without punch data still carries a date.
        /// </summary>
        public DateTime PunchInDateTime { get; set; }
        public DateTime PunchOutDateTime { get; set; }
        
        public string IndentNumber { get; set; }
        public DateTime IndentDate { get; set; }
        public decimal PlannedQuantity { get; set; }
        public DateTime ProductionDate { get; set; }
        public string ProductionNumber { get; set; }
        /// <summary>
        /// SlNo and ProcessSlNo are short, so they cannot exceed 32767.
        /// </summary>
        public short SlNo { get; set; }
        public int ItemId { get; set; }
        public int SkuId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string SkuCode { get; set; }
        public string SkuName { get; set; }
        public short ProcessSlNo { get; set; }
        public string ProcessCode { get; set; }
        public int ResourceId { get; set; }
        public string ResourceCode { get; set; }
        public string ResourceName { get; set; }
        public int ResourceTypeId { get; set; }
        public int Duration { get; set; }
        public decimal ProductionQuantity { get; set; }
        public decimal GoodQuantity { get; set; }
        public decimal RejectedQuantity { get; set; }
        public decimal ReWorkQuantity { get; set; }
        public decimal OtherQuantity { get; set; }
        public int Stoppage { get; set; }
        /// <summary>
        /// Days, Hrs and Mins are plain ints that are not computed here; the code that fills the
        /// row must keep them consistent with Duration.
        /// </summary>
        public int Days { get; set; }
        public int Hrs { get; set; }
        public int Mins { get; set; }
        public int IndentId { get; set; }
    }
    #endregion
}
