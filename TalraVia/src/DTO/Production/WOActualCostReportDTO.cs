/*
 * Carries one row of the work order actual cost report. To ReportPaginationDTO it adds production,
 * resource, employee, machine, item, process, work center and indent details, with quantities and
 * cost figures. Ids default to -1 and the leading code and name strings to empty, so a new object
 * has no null in those members. Resource, material and total values appear per row, as totals, per
 * quantity and as a combined sum. The class computes none of them.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
namespace TalraVia.DTO.Production
{
    #region WOActualCostReportDTO
    public class WOActualCostReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Starts at -1 instead of int's default 0, so a test for an unassigned id must compare
        /// with -1.
        /// </summary>
        public int ProductionId { get; set; } = -1;
        public string ProductionNumber { get; set; } = "";
        public DateTime ProductionDate { get; set; }
        public decimal CostPerQuantity { get; set; }
        public string ResourceTypeCode { get; set; } = "";
        public string ResourceTypeName { get; set; } = "";
        public int ResourceId { get; set; } = -1;
        public string ResourceCode { get; set; } = "";
        public string ResourceName { get; set; } = "";
        public int EmployeeId { get; set; } = -1;
        public string EmployeeCode { get; set; } = "";
        public string EmployeeName { get; set; } = "";
        public int MachineId { get; set; } = -1;
        public string MachineCode { get; set; } = "";
        public string MachineName { get; set; } = "";
        public int Duration { get; set; }
        public decimal ResourceCost { get; set; }
        /// <summary>
        /// From UOMCode onward, strings have no initializer and are null until set, unlike the
        /// empty-string defaults above.
        /// </summary>
        public string UOMCode { get; set; }
        public int SKUId { get; set; }
        public int ItemId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string SKUCode { get; set; }
        public string SKUName { get; set; }
        public string ProcessCode { get; set; }
        public string ProcessName { get; set; }

        public string WorkCenterCode { get; set; }
        public string WorkCenterName { get; set; }
        public string PartyBranchCode { get; set; }
        public string PartyBranchName { get; set; }
        public int IndentId { get; set; }
        public string IndentNumber { get; set; }
        public DateTime IndentDate { get; set; }
        public short SlNo { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal QuantityProduced { get; set; }
        public decimal ResourceValue { get; set; }

        public decimal TotalResourceValue { get; set; }

        public decimal MaterialValue { get; set; }
        public decimal TotalMaterialValue { get; set; }

        /// <summary>
        /// Holds whatever is assigned; no getter adds TotalResourceValue and TotalMaterialValue, so
        /// 120 and 80 do not become 200 by themselves.
        /// </summary>
        public decimal SumOfResourceMaterialValue { get; set; }

        public decimal TotalValue { get; set; }
        public decimal MaterialCost { get; set; }
        public decimal GoodQuantity { get; set; }
        public decimal GoodQuantityProduced { get; set; }
        public decimal RejectedQuantityProduced { get; set; }
        public decimal ReworkQuantityProduced { get; set; }
        public decimal OtherQuantityProduced { get; set; }
        public decimal ResourceCostPerQuantity { get; set; }
        public decimal MaterialCostPerQuantity { get; set; }
        /// <summary>
        /// The per-quantity figures are plain decimals. Nothing here divides by QuantityProduced,
        /// so a zero quantity raises no error inside this class.
        /// </summary>
        public decimal TotalCostPerQuantity { get; set; }

        public decimal DurationPerQuantity { get; set; }

        public string PartyWorkCenterCode { get; set; }
        public string PartyWorkCenterName { get; set; }
        /// <summary>
        /// The indent item and SKU fields are separate from ItemId, SKUId and their codes above,
        /// and nothing here copies one set into the other.
        /// </summary>
        public int IndentSKUId { get; set; }
        public int IndentItemId { get; set; }
        public string IndentItemCode { get; set; }
        public string IndentItemName { get; set; }
        public string IndentSKUCode { get; set; }
        public string IndentSKUName { get; set; }
        public int WorkCenterId { get; set; }
        public int ProcessId { get; set; }
    }
    #endregion
}
