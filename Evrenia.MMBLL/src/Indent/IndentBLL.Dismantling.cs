/*
 * Turns each incoming indent into a new indent whose rows are swapped: every source detail line
 * becomes a material row, and every material under that line becomes a detail row. The method
 * loops over indents, then over detail lines, then over the materials of each line. Two lists are
 * built per indent and grow across all of its detail lines: one of material rows and one of detail
 * rows. After each detail line, the detail-row list is attached to the new indent, and the
 * material rows plus a single resource row are hung on the first detail row. A missing resource
 * array stops the whole call with an exception.
 */
using System.Collections.Generic;
using System.Transactions;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Indent;

namespace Evrenia.MMBLL.Indent
{
    public partial class IndentBLL : IIndentBLL
    {
        /// <summary>
        /// Returns one new IndentDTO per input indent, in input order; the input indents are read
        /// but not modified. For example, an indent with two detail lines, the first holding three
        /// materials and the second two, comes back with five detail rows. Its first detail row
        /// then carries a two-entry material list and one resource row. A null argument fails on
        /// the first Count access. An empty list returns an empty list.
        /// </summary>
        public List<IndentDTO> IndentDTOforDismantling(List<IndentDTO> IndentDTOs)
        {
            ICommonFunctionFrameDAL objCom = new CommonFunctionFrameDAL();
            // Result list; it gains exactly one entry per pass of the outer loop, so its count
            // matches the input count when no exception is thrown.
            List<IndentDTO> indentDTO = new List<IndentDTO>();

            for (int j = 0; j < IndentDTOs.Count; j++)
            {
                // The header fields are copied one by one into a fresh object rather than reusing
                // the input instance, so the rebuilt detail list assigned later never replaces the
                // caller's own IndentDetailArray. Any header property added to IndentDTO must be
                // copied here too, or it is silently left at its default.
                IndentDTO indentDTO1 = new IndentDTO();
                indentDTO1.NumberOfRecords = IndentDTOs[j].NumberOfRecords;
                indentDTO1.Label = IndentDTOs[j].Label;
                indentDTO1.IndentId = IndentDTOs[j].IndentId;
                indentDTO1.CombineIndentId = IndentDTOs[j].CombineIndentId;
                indentDTO1.IndentAmendmentSlNo = IndentDTOs[j].IndentAmendmentSlNo;
                indentDTO1.BizTransactionTypeId = IndentDTOs[j].BizTransactionTypeId;
                indentDTO1.BizTransactionTypeCode = IndentDTOs[j].BizTransactionTypeCode;
                indentDTO1.BizTransactionTypeName = IndentDTOs[j].BizTransactionTypeName;
                indentDTO1.BizTransactionTypeBIZTransactionTypeClassId = IndentDTOs[j].BizTransactionTypeBIZTransactionTypeClassId;
                indentDTO1.BizTransactionTypeBIZTransactionTypeClassName = IndentDTOs[j].BizTransactionTypeBIZTransactionTypeClassName;
                indentDTO1.BizTransactionTypeNOGenerationType = IndentDTOs[j].BizTransactionTypeNOGenerationType;
                indentDTO1.OUId = IndentDTOs[j].OUId;
                indentDTO1.OUCode = IndentDTOs[j].OUCode;
                indentDTO1.OUName = IndentDTOs[j].OUName;
                indentDTO1.PeriodId = IndentDTOs[j].PeriodId;
                indentDTO1.PeriodCode = IndentDTOs[j].PeriodCode;
                indentDTO1.PeriodName = IndentDTOs[j].PeriodName;
                indentDTO1.PeriodFromDate = IndentDTOs[j].PeriodFromDate;
                indentDTO1.PeriodToDate = IndentDTOs[j].PeriodToDate;
                indentDTO1.IndentIndentDate = IndentDTOs[j].IndentIndentDate;
                indentDTO1.IndentIndentNumber = IndentDTOs[j].IndentIndentNumber;
                indentDTO1.IndentReferenceNumber = IndentDTOs[j].IndentReferenceNumber;
                indentDTO1.IndentReferenceDate = IndentDTOs[j].IndentReferenceDate;
                indentDTO1.IndentNature = IndentDTOs[j].IndentNature;
                indentDTO1.ProcessId = IndentDTOs[j].ProcessId;
                indentDTO1.ProcessCode = IndentDTOs[j].ProcessCode;
                indentDTO1.ProcessName = IndentDTOs[j].ProcessName;
                indentDTO1.IndentIndentType = IndentDTOs[j].IndentIndentType;
                indentDTO1.PartyBranchId = IndentDTOs[j].PartyBranchId;
                indentDTO1.PartyBranchCode = IndentDTOs[j].PartyBranchCode;
                indentDTO1.PartyBranchName = IndentDTOs[j].PartyBranchName;
                indentDTO1.PartyBranchPartyBranchPartyId = IndentDTOs[j].PartyBranchPartyBranchPartyId;
                indentDTO1.PartyBranchPartyBranchPartyName = IndentDTOs[j].PartyBranchPartyBranchPartyName;
                indentDTO1.WorkCenterId = IndentDTOs[j].WorkCenterId;
                indentDTO1.WorkCenterCode = IndentDTOs[j].WorkCenterCode;
                indentDTO1.WorkCenterName = IndentDTOs[j].WorkCenterName;
                indentDTO1.WorkCenterDepartmentId = IndentDTOs[j].WorkCenterDepartmentId;
                indentDTO1.WorkCenterDepartmentCode = IndentDTOs[j].WorkCenterDepartmentCode;
                indentDTO1.WorkCenterDepartmentName = IndentDTOs[j].WorkCenterDepartmentName;
                indentDTO1.WorkCenterWorkingMinutes = IndentDTOs[j].WorkCenterWorkingMinutes;
                indentDTO1.WorkCenterStartTime = IndentDTOs[j].WorkCenterStartTime;
                indentDTO1.WorkCenterCalendarId = IndentDTOs[j].WorkCenterCalendarId;
                indentDTO1.WorkCenterCalendarCode = IndentDTOs[j].WorkCenterCalendarCode;
                indentDTO1.WorkCenterCalendarName = IndentDTOs[j].WorkCenterCalendarName;
                indentDTO1.IndentPlannedNumberOfMachine = IndentDTOs[j].IndentPlannedNumberOfMachine;
                indentDTO1.IndentIsBatchRequired = IndentDTOs[j].IndentIsBatchRequired;
                indentDTO1.IndentExpectedFirstDeliveryDate = IndentDTOs[j].IndentExpectedFirstDeliveryDate;
                indentDTO1.IndentExpectedCompletionDate = IndentDTOs[j].IndentExpectedCompletionDate;
                indentDTO1.ReceivedbyId = IndentDTOs[j].ReceivedbyId;
                indentDTO1.ReceivedbyCode = IndentDTOs[j].ReceivedbyCode;
                indentDTO1.ReceivedbyName = IndentDTOs[j].ReceivedbyName;
                indentDTO1.ChangeReasonId = IndentDTOs[j].ChangeReasonId;
                indentDTO1.ChangeReasonCode = IndentDTOs[j].ChangeReasonCode;
                indentDTO1.ChangeReasonName = IndentDTOs[j].ChangeReasonName;
                indentDTO1.IndentReceivedOn = IndentDTOs[j].IndentReceivedOn;
                indentDTO1.IndentRemarks = IndentDTOs[j].IndentRemarks;
                indentDTO1.IndentChangeRemarks = IndentDTOs[j].IndentChangeRemarks;
                indentDTO1.IndentCreatedById = IndentDTOs[j].IndentCreatedById;
                indentDTO1.IndentCreatedOn = IndentDTOs[j].IndentCreatedOn;
                indentDTO1.IndentModifiedById = IndentDTOs[j].IndentModifiedById;
                indentDTO1.IndentModifiedOn = IndentDTOs[j].IndentModifiedOn;
                indentDTO1.IndentStatus = IndentDTOs[j].IndentStatus;
                indentDTO1.IndentVersion = IndentDTOs[j].IndentVersion;
                indentDTO1.IsUsed = IndentDTOs[j].IsUsed;
                indentDTO1.Pending = IndentDTOs[j].Pending;
                indentDTO1.Combine = IndentDTOs[j].Combine;
                indentDTO1.IsSingle = IndentDTOs[j].IsSingle;
                indentDTO1.WhereUsed = IndentDTOs[j].WhereUsed;
                indentDTO1.UpdateQty = IndentDTOs[j].UpdateQty;
                indentDTO1.ProcessInstanceId = IndentDTOs[j].ProcessInstanceId;
                indentDTO1.GuId = IndentDTOs[j].GuId;
                indentDTO1.WorkFlowInchargeId = IndentDTOs[j].WorkFlowInchargeId;
                indentDTO1.BaseTenantId = IndentDTOs[j].BaseTenantId;
                indentDTO1.IndentPostingType = IndentDTOs[j].IndentPostingType;
                // Both lists are created once per indent, outside the detail-line loop, so they
                // accumulate rows from every detail line of this indent. If they were moved inside
                // the loop, only the last line's rows would survive.
                List<IndentMaterialDTO> indentMaterialDTO = new List<IndentMaterialDTO>();
                List<IndentDetailDTO> allIndentDetailDTO = new List<IndentDetailDTO>();

                string json;
                // If the source indent has no detail lines, this loop does not run and the new
                // indent's IndentDetailArray is never assigned here, keeping whatever default
                // IndentDTO gives it.
                for (int i = 0; i < IndentDTOs[j].IndentDetailArray.Count; i++)
                {
                    // Builds one material row from the current source detail line. Only the item,
                    // SKU, indent date and planned quantity are taken from the line; every other
                    // field gets a fixed value of 0, -1, 1 or an empty string.
                    IndentMaterialDTO indentMaterialDTO1 = new IndentMaterialDTO();
                    indentMaterialDTO1.ItemId = IndentDTOs[j].IndentDetailArray[i].ItemId;
                    indentMaterialDTO1.IndentMaterialId = 0;
                    indentMaterialDTO1.IndentDetailId = 0;
                    indentMaterialDTO1.IndentDetailIndentId = 0;
                    indentMaterialDTO1.IndentDetailIndentBizTransactionTypeId = -1;
                    indentMaterialDTO1.IndentDetailIndentIndentNumber = "";
                    indentMaterialDTO1.IndentDetailIndentIndentDate = IndentDTOs[j].IndentDetailArray[i].IndentIndentDate;
                    indentMaterialDTO1.IndentDetailMMDetailId = 0;
                    indentMaterialDTO1.IndentDetailMMDetailItemName = "";
                    indentMaterialDTO1.IndentDetailMMDetailDocumentNumber = "";
                    indentMaterialDTO1.IndentDetailMMDetailDocumentPartyName = "";
                    indentMaterialDTO1.IndentDetailMMDetailDocumentMerchandiserName = "";
                    // Every material row gets serial number 1 and material serial number 1, not a
                    // running count, so rows from different detail lines share the same numbers.
                    indentMaterialDTO1.IndentMaterialSlNo = 1;
                    indentMaterialDTO1.ProcessId = -1;
                    indentMaterialDTO1.ProcessCode = "";
                    indentMaterialDTO1.ProcessName = "";
                    indentMaterialDTO1.IndentMaterialLevel = 0;
                    indentMaterialDTO1.ProcessForItemId = IndentDTOs[j].IndentDetailArray[i].ItemId;
                    indentMaterialDTO1.ProcessForItemCode = "";
                    indentMaterialDTO1.ProcessForItemName = "";
                    // The planned quantity is copied unchanged into the process-for, required,
                    // total, net and final quantities. The per-unit factor is set to 1 and waste
                    // to 0, so all five agree. For example, a planned quantity of 250 gives 250 in
                    // each of them.
                    indentMaterialDTO1.IndentMaterialProcessForQty = IndentDTOs[j].IndentDetailArray[i].IndentDetailPlannedQuantity;
                    indentMaterialDTO1.IndentMaterialMaterialSlNo = 1;
                    indentMaterialDTO1.ItemCode = "";
                    indentMaterialDTO1.ItemName = "";
                    indentMaterialDTO1.IndentMaterialType = 1;
                    indentMaterialDTO1.SKUId = IndentDTOs[j].IndentDetailArray[i].SKUId;
                    indentMaterialDTO1.SKUName = "";
                    indentMaterialDTO1.SKUCountId = -1;
                    indentMaterialDTO1.SKUCountName = "";
                    indentMaterialDTO1.SKUColorId = -1;
                    indentMaterialDTO1.SKUColorName = "";
                    indentMaterialDTO1.IndentMaterialRequiredQuantity = IndentDTOs[j].IndentDetailArray[i].IndentDetailPlannedQuantity;
                    indentMaterialDTO1.IndentMaterialMaterialRequiredPer = 1;
                    indentMaterialDTO1.IndentMaterialTotalQuantity = IndentDTOs[j].IndentDetailArray[i].IndentDetailPlannedQuantity;
                    indentMaterialDTO1.IndentMaterialWastePercentage = 0;
                    indentMaterialDTO1.IndentMaterialNetQuantity = IndentDTOs[j].IndentDetailArray[i].IndentDetailPlannedQuantity;
                    indentMaterialDTO1.UOMId = -1;
                    indentMaterialDTO1.UOMCode = "";
                    indentMaterialDTO1.UOMName = "";
                    indentMaterialDTO1.CountId = -1;
                    indentMaterialDTO1.CountName = "";
                    indentMaterialDTO1.ColorId = -1;
                    indentMaterialDTO1.ColorName = "";
                    indentMaterialDTO1.IndentMaterialRemarks = "";
                    indentMaterialDTO1.IndentMaterialEnds = 0;
                    indentMaterialDTO1.IndentMaterialAdjustQuantity = 0;
                    indentMaterialDTO1.IndentMaterialFinalQuantity = IndentDTOs[j].IndentDetailArray[i].IndentDetailPlannedQuantity;
                    indentMaterialDTO1.ProcessGroupId = -1;
                    indentMaterialDTO1.IndentMaterialTypeOfData = 0;
                    indentMaterialDTO1.AllotedBizTransactionTypeId = -1;
                    indentMaterialDTO1.AllotedBizTransactionClassId = -1;
                    indentMaterialDTO1.AllotedHeaderTypeId = -1;
                    indentMaterialDTO1.AllotedHeaderObjectId = -1;
                    indentMaterialDTO1.AllotedObjectId = -1;
                    indentMaterialDTO1.AllotedObjectTypeId = -1;
                    indentMaterialDTO1.AllotedForProcessOrDespatch = 0;
                    // Added before the material loop below runs, so a detail line with no
                    // materials still contributes a material row even though it yields no detail
                    // rows.
                    indentMaterialDTO.Add(indentMaterialDTO1);

                    #region  IndentDetail
                    // Fresh per source detail line; its rows are copied into the indent-wide list
                    // after the resource step, so anything thrown there discards this line's rows.
                    List<IndentDetailDTO> indentDetailDTO = new List<IndentDetailDTO>();

                    // Each material of the source line becomes one detail row in the output. A
                    // line with an empty material array produces no detail rows.
                    for (int k = 0; k < IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray.Count; k++)
                    {
                        // Mixes two sources: SKU, colour, count, item and quantity come from the
                        // material being iterated. Routing, machine, beam lot, allocation, rate,
                        // priority, remarks and warping figures come from the parent detail line,
                        // so sibling rows share those values.
                        IndentDetailDTO indentDetailDTO1 = new IndentDetailDTO();
                        // Task, call and MM-detail references are cleared with -1 or 0 and empty
                        // names, so the new row keeps no link to those records from the source
                        // line.
                        indentDetailDTO1.TaskId = -1;
                        indentDetailDTO1.TaskNumber = "";

                        indentDetailDTO1.CallId = -1;
                        indentDetailDTO1.CallNumber = "";

                        indentDetailDTO1.IndentDetailId = 0;
                        indentDetailDTO1.IndentId = 0;
                        indentDetailDTO1.IndentIndentNumber = "";
                        // The date comes from the parent detail line, not from the header,
                        // matching the date given to the material row built from the same line.
                        indentDetailDTO1.IndentIndentDate = IndentDTOs[j].IndentDetailArray[i].IndentIndentDate;
                        indentDetailDTO1.IndentBizTransactionTypeId = 0;
                        indentDetailDTO1.IndentBizTransactionTypeName = "";
                        indentDetailDTO1.IndentBizTransactionTypeBIZTransactionTypeClassId = 0;
                        indentDetailDTO1.IndentBizTransactionTypeBIZTransactionTypeClassName = "";
                        indentDetailDTO1.IndentDetailSlNo = 1;
                        indentDetailDTO1.LinkTypeId = -1899997952;
                        indentDetailDTO1.LinkTypeCode = "";
                        indentDetailDTO1.LinkTypeName = "";
                        indentDetailDTO1.MMDetailId = -1;
                        indentDetailDTO1.MMDetailDocumentId = -1;
                        indentDetailDTO1.MMDetailDocumentNumber = "";
                        indentDetailDTO1.MMDetailItemId = -1;
                        indentDetailDTO1.MMDetailItemName = "";
                        indentDetailDTO1.MMDetailTransactionActualQuantity = 0;
                        indentDetailDTO1.MMDetailDocumentPartyId = -1;
                        indentDetailDTO1.MMDetailDocumentPartyName = "";
                        indentDetailDTO1.MMDetailDocumentMerchandiserId = -1;
                        indentDetailDTO1.MMDetailDocumentMerchandiserName = "";
                        indentDetailDTO1.MMDetailDocumentBizTransactionTypeId = 0;
                        indentDetailDTO1.MMDetailDocumentBizTransactionTypeSelectionType = 0;
                        indentDetailDTO1.MMDetailDocumentDepartmentId = 0;
                        indentDetailDTO1.MMDetailDocumentDepartmentName = "";
                        indentDetailDTO1.MMDetailDocumentAllocationId = 0;
                        indentDetailDTO1.MMDetailDocumentAllocationName = "";
                        indentDetailDTO1.MMDetailDocumentFromStoreId = 0;
                        indentDetailDTO1.MMDetailDocumentFromStoreName = "";
                        indentDetailDTO1.MMDetailDocumentToStoreId = 0;
                        indentDetailDTO1.MMDetailDocumentToStoreName = "";
                        indentDetailDTO1.IndentDetailDocumentId = -1;
                        indentDetailDTO1.IndentDetailDocumentIndentId = -1;
                        indentDetailDTO1.IndentDetailDocumentIndentIndentNumber = "";
                        indentDetailDTO1.IndentDetailDocumentPlannedQuantity = 0;
                        indentDetailDTO1.IndentDetailDocumentMMDetailItemId = 0;
                        indentDetailDTO1.IndentDetailDocumentMMDetailItemName = "";
                        indentDetailDTO1.ProcessGroupId = -1;
                        indentDetailDTO1.ProcessGroupProcessGroupNumber = "";
                        indentDetailDTO1.ProcessGroupTotalGroupOutputQuantity = 0;
                        indentDetailDTO1.WorkPlanDetailId = -1;
                        indentDetailDTO1.SKUId = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].SKUId;
                        indentDetailDTO1.SKUName = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].SKUName;
                        indentDetailDTO1.SKUColorId = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].SKUColorId;
                        indentDetailDTO1.SKUColorName = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].SKUColorName;
                        indentDetailDTO1.SKUCountId = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].SKUCountId;
                        indentDetailDTO1.SKUCountName = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].SKUCountName;
                        indentDetailDTO1.RoutingId = IndentDTOs[j].IndentDetailArray[i].RoutingId;
                        indentDetailDTO1.RoutingCode = IndentDTOs[j].IndentDetailArray[i].RoutingCode;
                        indentDetailDTO1.RoutingName = IndentDTOs[j].IndentDetailArray[i].RoutingName;
                        indentDetailDTO1.RoutingDetailId = IndentDTOs[j].IndentDetailArray[i].RoutingDetailId;
                        indentDetailDTO1.RoutingDetailBatchType = IndentDTOs[j].IndentDetailArray[i].RoutingDetailBatchType;
                        // Both the planned quantity and the quantity for allocation take the
                        // material's net quantity. For example, a material with net quantity 40
                        // yields a detail row planned for 40 and allocatable for 40.
                        indentDetailDTO1.IndentDetailPlannedQuantity = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialNetQuantity;
                        indentDetailDTO1.IndentDetailPlannedQuantityForAllocation = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].IndentMaterialNetQuantity;
                        indentDetailDTO1.IndentDetailRate = IndentDTOs[j].IndentDetailArray[i].IndentDetailRate;
                        indentDetailDTO1.IndentDetailPriority = IndentDTOs[j].IndentDetailArray[i].IndentDetailPriority;
                        indentDetailDTO1.IndentDetailRemarks = IndentDTOs[j].IndentDetailArray[i].IndentDetailRemarks;
                        indentDetailDTO1.IndentDetailIndentBeamType = IndentDTOs[j].IndentDetailArray[i].IndentDetailIndentBeamType;
                        indentDetailDTO1.IndentDetailRevisedWidth = IndentDTOs[j].IndentDetailArray[i].IndentDetailRevisedWidth;
                        indentDetailDTO1.MachineTypeId = IndentDTOs[j].IndentDetailArray[i].MachineTypeId;
                        indentDetailDTO1.MachineTypeCode = IndentDTOs[j].IndentDetailArray[i].MachineTypeCode;
                        indentDetailDTO1.MachineTypeName = IndentDTOs[j].IndentDetailArray[i].MachineTypeName;
                        indentDetailDTO1.MachineId = IndentDTOs[j].IndentDetailArray[i].MachineId;
                        indentDetailDTO1.MachineCode = IndentDTOs[j].IndentDetailArray[i].MachineCode;
                        indentDetailDTO1.MachineName = IndentDTOs[j].IndentDetailArray[i].MachineName;
                        indentDetailDTO1.BeamLotId = IndentDTOs[j].IndentDetailArray[i].BeamLotId;
                        indentDetailDTO1.BeamLotCode = IndentDTOs[j].IndentDetailArray[i].BeamLotCode;
                        indentDetailDTO1.BeamLotName = IndentDTOs[j].IndentDetailArray[i].BeamLotName;
                        indentDetailDTO1.IndentDetailMetersPerPiece = IndentDTOs[j].IndentDetailArray[i].IndentDetailMetersPerPiece;
                        indentDetailDTO1.IndentDetailWeavePick = IndentDTOs[j].IndentDetailArray[i].IndentDetailWeavePick;
                        indentDetailDTO1.IndentDetailWeaveWidth = IndentDTOs[j].IndentDetailArray[i].IndentDetailWeaveWidth;
                        indentDetailDTO1.IndentDetailReleaseDate = IndentDTOs[j].IndentDetailArray[i].IndentDetailReleaseDate;
                        // This copied release status is overwritten before the row is added; see
                        // the assignment after the generated-allocation fields.
                        indentDetailDTO1.IndentDetailReleaseStatus = IndentDTOs[j].IndentDetailArray[i].IndentDetailReleaseStatus;
                        indentDetailDTO1.ItemId = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].ItemId;
                        indentDetailDTO1.ItemCode = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].ItemCode;
                        indentDetailDTO1.ItemName = IndentDTOs[j].IndentDetailArray[i].IndentMaterialArray[k].ItemName;
                        indentDetailDTO1.ItemStockUOMId = IndentDTOs[j].IndentDetailArray[i].ItemStockUOMId;
                        indentDetailDTO1.NestingPlanId = IndentDTOs[j].IndentDetailArray[i].NestingPlanId;
                        indentDetailDTO1.NestingPlanCode = IndentDTOs[j].IndentDetailArray[i].NestingPlanCode;
                        indentDetailDTO1.AllocationId = IndentDTOs[j].IndentDetailArray[i].AllocationId;
                        indentDetailDTO1.AllocationCode = IndentDTOs[j].IndentDetailArray[i].AllocationCode;
                        indentDetailDTO1.AllocationName = IndentDTOs[j].IndentDetailArray[i].AllocationName;
                        indentDetailDTO1.AllotedBizTransactionTypeId = IndentDTOs[j].IndentDetailArray[i].AllotedBizTransactionTypeId;
                        indentDetailDTO1.AllotedBizTransactionClassId = IndentDTOs[j].IndentDetailArray[i].AllotedBizTransactionClassId;
                        indentDetailDTO1.AllotedHeaderTypeId = IndentDTOs[j].IndentDetailArray[i].AllotedHeaderTypeId;
                        indentDetailDTO1.AllotedHeaderObjectId = IndentDTOs[j].IndentDetailArray[i].AllotedHeaderObjectId;
                        indentDetailDTO1.AllotedObjectTypeId = IndentDTOs[j].IndentDetailArray[i].AllotedObjectTypeId;
                        indentDetailDTO1.AllotedObjectId = IndentDTOs[j].IndentDetailArray[i].AllotedObjectId;
                        indentDetailDTO1.AllotedForProcessOrDespatch = IndentDTOs[j].IndentDetailArray[i].AllotedForProcessOrDespatch;
                        indentDetailDTO1.WarpingProductionIndentOriginalQuantity = IndentDTOs[j].IndentDetailArray[i].WarpingProductionIndentOriginalQuantity;
                        indentDetailDTO1.WarpingProductionProducedQuantity = IndentDTOs[j].IndentDetailArray[i].WarpingProductionProducedQuantity;
                        indentDetailDTO1.GenerateAllocationId = IndentDTOs[j].IndentDetailArray[i].GenerateAllocationId;
                        indentDetailDTO1.GenerateAllocationCode = IndentDTOs[j].IndentDetailArray[i].GenerateAllocationCode;
                        indentDetailDTO1.GenerateAllocationName = IndentDTOs[j].IndentDetailArray[i].GenerateAllocationName;
                        // Set after all copying, so every generated detail row leaves with release
                        // status 3 regardless of the value copied from the source line. Moving
                        // this line above the copy would let the source value win.
                        indentDetailDTO1.IndentDetailReleaseStatus = 3;

                        indentDetailDTO.Add(indentDetailDTO1);

                    }
                    #endregion IndentDetail

                    #region  IndentResource
                    // Holds at most one resource row. It is rebuilt for each detail line, and each
                    // rebuild replaces the list attached to the first detail row.
                    List<IndentResourceDTO> indentResourceDTO = new List<IndentResourceDTO>();

                    if (IndentDTOs[0].IndentDetailArray[0].IndentResourceArray.Count > 0)
                    {

                        // Runs exactly once, producing a single resource row that carries the plan
                        // start and end dates, the calculated start and end times, and the
                        // duration.
                        for (int r = 0; r < 1; r++)
                        {
                            IndentResourceDTO indentResourceDTO1 = new IndentResourceDTO();
                            indentResourceDTO1.IndentResourcePlanStartDate = IndentDTOs[0].IndentDetailArray[0].IndentResourceArray[0].IndentResourcePlanStartDate;
                            indentResourceDTO1.IndentResourceCalPlanStartTime = IndentDTOs[0].IndentDetailArray[0].IndentResourceArray[0].IndentResourceCalPlanStartTime;
                            indentResourceDTO1.IndentResourcePlanEndDate = IndentDTOs[0].IndentDetailArray[0].IndentResourceArray[0].IndentResourcePlanEndDate;
                            indentResourceDTO1.IndentResourceCalPlanEndTime = IndentDTOs[0].IndentDetailArray[0].IndentResourceArray[0].IndentResourceCalPlanEndTime;
                            indentResourceDTO1.IndentResourcePlanDuration = IndentDTOs[0].IndentDetailArray[0].IndentResourceArray[0].IndentResourcePlanDuration;
                            indentResourceDTO.Add(indentResourceDTO1);
                        }
                    }
                    else
                    {
                        // Thrown from inside the loops, so the caller receives nothing, including
                        // indents that were already converted.
                        throw new MethodNotAllowedException("Indent Resource is not passing. Please check.");
                    }
                    #endregion IndentResource

                    // Appends this line's detail rows to the indent-wide list. Rows from earlier
                    // detail lines stay ahead of them, preserving source order.
                    allIndentDetailDTO.AddRange(indentDetailDTO);
                    // The same list object is assigned on every pass, so later AddRange calls on
                    // allIndentDetailDTO also show up in indentDTO1.IndentDetailArray without
                    // reassignment.
                    indentDTO1.IndentDetailArray = allIndentDetailDTO;
                    // Guards the index below. While no detail line has produced a detail row yet,
                    // the material and resource lists are not attached. If no line ever produces
                    // one, the indent ends with an empty detail list and no material rows attached
                    // anywhere.
                    if (indentDTO1.IndentDetailArray.Count > 0)
                    {
                        // Always targets element 0, which is the first generated detail row
                        // overall. If the first source line had no materials, that row belongs to
                        // a later source line. Because the material list is shared and keeps
                        // growing, element 0 ends up holding one material row per source detail
                        // line.
                        indentDTO1.IndentDetailArray[0].IndentMaterialArray = indentMaterialDTO;
                        // Reassigned on each detail line, so the resource list left on element 0
                        // is the one built on the last pass.
                        indentDTO1.IndentDetailArray[0].IndentResourceArray = indentResourceDTO;
                    }

                }
                // The indent is added after all its detail lines are processed, so an exception on
                // any line of this indent leaves it out; the exception also ends the whole call.
                indentDTO.Add(indentDTO1);
                json = objCom.SerializeJson(indentDTO);

            }

            // The returned objects are newly built. Only the scalar values copied from the input,
            // and any reference values among them, are shared with the caller's indents.
            return indentDTO;

        }

    }
}
