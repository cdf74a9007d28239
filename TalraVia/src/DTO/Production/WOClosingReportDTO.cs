/*
 * Holds one row of the work order closing report on top of ReportPaginationDTO's members. It
 * covers the indent, its item, SKU and work center, and decimal quantities for good, rework,
 * rejected, other, planned, closed, produced, excess or shortage, and allotted amounts. There are
 * no initializers or logic, so strings start null, numbers 0 and IndentDate DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    #region WOClosingReportDTO
    public class WOClosingReportDTO : ReportPaginationDTO
    {
        public int IndentId { get; set; }
        public string IndentNumber { get; set; }
        public DateTime IndentDate { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string SKUCode { get; set; }
        public string SKUName { get; set; }
        public int ItemId { get; set; }
        public int SKUId { get; set; }

        public string WorkCenterCode { get; set; }
        public string WorkCenterName { get; set; }

        public decimal GoodQuantity { get; set; }
        public decimal ReworkQuantity { get; set; }
        public decimal RejectedQuantity { get; set; }
        public decimal OtherQuantity { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal ClosedQuantity { get; set; }
        public decimal Produced { get; set; }
       /// <summary>
       /// ExcessShortage is a single signed decimal, and no code here derives it from Produced and
       /// PlannedQuantity.
       /// </summary>
       public  decimal ExcessShortage { get; set; }
        /// <summary>
        /// The allotted and RejClosed quantities are stored as given and are not checked against
        /// ReworkQuantity, GoodQuantity or RejectedQuantity.
        /// </summary>
        public decimal AllotedReworkQuantity { get; set; }
        public decimal AllotedGoodQuantity { get; set; }
        public decimal RejClosedQuantity { get; set; }

    }
    #endregion
}
