/*
 * Carries one flat row for a multi-process indent report. Each row joins party and branch, indent,
 * SKU, item, BOM, routing, process, work center, incharge and nesting values into a single object.
 * Two child lists hold the input items and input resources for that row. The class holds data
 * only: no member computes, checks or links any value, so every field keeps exactly what the
 * caller assigns.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// It derives from ReportPaginationDTO, so it can be passed anywhere that base type is
    /// expected.
    /// </summary>
    public class MultiProcessReortDTO : ReportPaginationDTO
    {
        /// <summary>
        /// This is the only explicit backing field here. IndentId reads and writes it directly,
        /// while every other property is auto-implemented.
        /// </summary>
        private int indentid;
        public int PartyBranchId { get; set; }
        public string PartyBranchCode { get; set; }
        public string PartyBranchName { get; set; }
        public int PartyId { get; set; }
        public string PartyCode { get; set; }
        public string PartyName { get; set; }
        public string BOMName { get; set; }
        public string CreatedByName { get; set; }
        public string Location { get; set; }
        public string Remarks { get; set; }
        public decimal SetupTime { get; set; }
        public decimal CycleTime { get; set; }
        public decimal NestingDetailWeight { get; set; }
        /// <summary>
        /// NestingDetailQuantity is a short, so it holds only whole numbers from -32768 to 32767,
        /// unlike the decimal quantities around it.
        /// </summary>
        public short NestingDetailQuantity { get; set; }
        public string NestingDetailItemCode { get; set; }
        public string NestingDetailItemName { get; set; }
        public string NestingUOM { get; set; }
        public decimal NestingItemWeight { get; set; }
        public int NestingItemId { get; set; }
        public string NestingItemCode { get; set; }
        public string NestingItemName { get; set; }
        public decimal RMQty { get; set; }
        public decimal Weight { get; set; }
        /// <summary>
        /// RMSpecfication is a byte, so it ranges over 0 to 255 and defaults to 0 when unset.
        /// </summary>
        public byte RMSpecfication { get; set; }
        public int IndentId { get { return indentid; } set { indentid = value; } }
        public int IndentDetailId { get; set; }
        public short SlNo { get; set; }
        public int CombineIndentId { get; set; }
        public string IndentNumber { get; set; }
        /// <summary>
        /// IndentDate and DeliveryDate are non-nullable DateTime values, so an unset row shows
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime IndentDate { get; set; }
        public DateTime DeliveryDate { get; set; }
        public byte Status { get; set; }
        public string ReferenceNumber { get; set; }
        public byte Nature { get; set; }
        public byte IndentNature { get; set; }
        public int SKUId { get; set; }
        public string SKUCode { get; set; }
        public string SKUName { get; set; }
        public decimal Quantity { get; set; }
        public int AllocationId { get; set; }
        public string AllocationName { get; set; }
        public int ItemId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string DrawingNumber { get; set; }
        public int UOMId { get; set; }
        public string UOMCode { get; set; }
        public int NestingPlanId { get; set; }
        public string NestingPlanCode { get; set; }
        public int RoutingId { get; set; }
        public string RoutingCode { get; set; }
        public string RoutingName { get; set; }
        /// <summary>
        /// Int16 is the same type as short, so RoutingVersion ranges over -32768 to 32767.
        /// </summary>
        public Int16 RoutingVersion { get; set; }
        public int ProcessId { get; set; }
        public string ProcessCode { get; set; }
        public string ProcessName { get; set; }
        public string ProcessRemarks { get; set; }
        public int WorkCenterId { get; set; }
        public string WorkCenterCode { get; set; }
        public string WorkCenterName { get; set; }
        public int InchargeId { get; set; }
        public string InchargeCode { get; set; }
        public string InchargeName { get; set; }
        public int BOMId { get; set; }
        public string BOMVersion { get; set; }
        public int BizTransactionTypeId { get; set; }
        public string BizTransactionTypeCode { get; set; }
        public string BizTransactionTypeName { get; set; }
        /// <summary>
        /// Both lists start empty, so code can call Add or enumerate them without a null check.
        /// That holds only until someone assigns null to the property.
        /// </summary>
        public List<InputItemDTO> InputItem { get; set; } = new List<InputItemDTO>();
        public List<InputResourceDTO> InputResource { get; set; } = new List<InputResourceDTO>();


        public string ItemDescription { get; set; }
        public string RoutingDetailRemarks { get; set; }

    }
}
