/*
 * Holds one row of the supplier rejection status report on top of ReportPaginationDTO's members,
 * with no logic. It combines the inspection, the item and process, the rejected quantity with its
 * reason, the supplier and the inspector. It also carries six string stage columns and cost and
 * rework figures.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
namespace TalraVia.DTO.Production
{
    #region SupplierRejectionStatusReportDTD
    public class SupplierRejectionStatusReportDTD : ReportPaginationDTO
    {
        public string InspectionNumber { get; set; }

        /// <summary>
        /// An unset InspectionDate holds DateTime.MinValue, not null.
        /// </summary>
        public DateTime InspectionDate { get; set; }

        public int ItemId { get; set; }

        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        public string ProcessCode { get; set; }
        public string ProcessName { get; set; }

        public decimal RejectedQty { get; set; }

        public string ReasonCode { get; set; }

        public string ReasonName { get; set; }

        public string ReasonRemarks { get; set; }

        public int PartyId { get; set; }

        public string SupplierCode { get; set; }

        public string SupplierName { get; set; }

        public int ModifiedById { get; set; }

        public string InspectorCode { get; set; }

        public string InspectorName { get; set; }

        /// <summary>
        /// The six stage columns are strings rather than flags or numbers. With no initializer,
        /// each stays null until it is set.
        /// </summary>
        public string Inward { get; set; }

        public string Inprocess { get; set; }

        public string Final { get; set; }
        public string SubcontractInward { get; set; }

        public string SubcontractInprocess { get; set; }

        public string SubcontractFinal { get; set; }

        /// <summary>
        /// CostPerNumber and TotalCost are independent properties. This class does not compute
        /// TotalCost from CostPerNumber and RejectedQty, and likewise does not compute
        /// ReworkTotalCost.
        /// </summary>
        public decimal CostPerNumber { get; set; }

        public decimal TotalCost { get; set; }
        public decimal TransactionActualQuantity { get; set; }
        public decimal ReworkQuantity { get; set; }
        public decimal GoodQuantity { get; set; } 
        public decimal ReworkTotalCost { get; set; }
    }
    #endregion
}
