/*
 * Turns a list of requested items into work-order and subcontract indents for MRP, one item at a
 * time in input order. For each item it loads the item, requires a routing, then picks a path by
 * BOMType. BOM types 1 to 3 and 5 hand the last routing version to ItemDAL (BOMIndent or
 * GetRouting). Type 4 builds indents itself when the version has no nesting plan, one per routing
 * step, feeding each step's output in as the next step's material. The indents are flagged with
 * Combine (and, outside type 5, IsSingle) according to the version's WorkOrderType and appended to
 * one result list; all entity reads share one lazy-loading frame opened with the caller's login,
 * which is rolled back on any failure.
 */
using System;
using TalraVia.DTO.Item;
using TalraVia.Poco;
using System.Collections.Generic;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.ProductionPlan;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL : IItemBLL
    {

        #region To Get All Items For MRP

        /// <summary>
        /// Returns the indents for all items in ListItemDTOs, in input order. The first item with
        /// no routing, an unsupported BOMType or a nesting routing version with no steps aborts the
        /// whole call with an exception rather than skipping the item. Each input entry supplies
        /// ItemId, SKUId, Quantity and, for BOM types 1 to 3, DefaultBOMId. The two biztransaction
        /// type ids go to ItemDAL, or are stamped on built indents depending on whether a step runs
        /// in-house or at a subcontractor.
        /// </summary>
        public List<IndentDTO> GetNestingItemRoutingForMRP(List<ListItemDTO> ListItemDTOs, int WorkOrderBiztransactionTypeId, int SubContractBiztransactionTypeId, LoginDTO LoginDTO)
        {
            // ItemDAL supplies BOMIndent and GetRouting, which build the indents for BOM types 1
            // to 3 and type 5.
            IItemDAL Item = new ItemDAL();
            IGenericLazyLoadingFrameDAL _GenericNhibernateLazyLoadingFrame = null;
            try
            {
                // Created inside the try, so a failure here leaves the frame null and the catch
                // skips the rollback. Every entity read below goes through this one frame with the
                // same login.
                _GenericNhibernateLazyLoadingFrame = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                int intWorkOrderBiztransactionTypeId = 0;
                int intSubContractBiztransactionTypeId = 0;
                intWorkOrderBiztransactionTypeId = WorkOrderBiztransactionTypeId;
                intSubContractBiztransactionTypeId = SubContractBiztransactionTypeId;

                // Accumulates the indents of every item; it is the only value returned.
                List<IndentDTO> ListIndent = new List<IndentDTO>();
                // Scratch list reused per item. Each branch reassigns it before reading it, so
                // entries from a previous item are never added again.
                List<IndentDTO> IndentDTOArray = new List<IndentDTO>();
                // An empty request skips straight to returning an empty list; a null one throws
                // inside the try and is rolled back and rethrown.
                if (ListItemDTOs.Count > 0)
                {
                    for (int i = 0; i < ListItemDTOs.Count; i++)
                    {
                        // Loads the full item so its Routing, BOMType and StockUOM can be read;
                        // the loop position i also picks the requested quantity and feeds
                        // GetRouting a sequence number.
                        TalraVia.Poco.Item Item2 = _GenericNhibernateLazyLoadingFrame.Get<TalraVia.Poco.Item>(ListItemDTOs[i].ItemId, LoginDTO);
                        int RoutingId = Item2.Routing.Id;
                        // A routing id of -1 means the item has no routing. The exception leaves
                        // the loop even if earlier items were already processed, and triggers the
                        // rollback in the catch.
                        if (RoutingId == -1)
                        {
                            throw new NotFoundException("Routing not set for the Item Code:" + Item2.Code);
                        }
                        else
                        {
                            // BOM types 1, 2 and 3 share one path: ItemDAL.BOMIndent expands the
                            // item's bill of materials against the current routing version.
                            if (Item2.BOMType == 1 || Item2.BOMType == 2 || Item2.BOMType == 3)
                            {
                                // Fetches every version of the item's routing; the last entry in
                                // the returned list is treated as the current one. With no
                                // versions at all, this item adds nothing and processing moves on.
                                IList<RoutingVersion> ListRoutingVersion = _GenericNhibernateLazyLoadingFrame.GetCondition<RoutingVersion>("Routing.Id", Item2.Routing.Id, OperationType.Equal, LoginDTO);
                                if (ListRoutingVersion.Count > 0)
                                {
                                    int RoutingVersionLength = ListRoutingVersion.Count - 1;
                                    // The request's DefaultBOMId picks the BOM that BOMIndent
                                    // uses; the quantity is the requested quantity for this item.
                                    IndentDTOArray = Item.BOMIndent(ListRoutingVersion[RoutingVersionLength].Id, ListItemDTOs[i].SKUId, ListItemDTOs[i].Quantity, intWorkOrderBiztransactionTypeId, intSubContractBiztransactionTypeId, ListItemDTOs[i].DefaultBOMId, LoginDTO);
                                    if (IndentDTOArray.Count > 0)
                                    {
                                        for (int j = 0; j < IndentDTOArray.Count; j++)
                                        {
                                            // WorkOrderType 2 marks every indent of the item as
                                            // combined (IsSingle 0, Combine 1). Both checks are
                                            // independent ifs, so a WorkOrderType other than 0 or
                                            // 2 adds none of the item's indents to the result.
                                            if (ListRoutingVersion[RoutingVersionLength].WorkOrderType == 2)
                                            {
                                                IndentDTOArray[j].IsSingle = 0;
                                                IndentDTOArray[j].Combine = 1;
                                                ListIndent.Add(IndentDTOArray[j]);
                                            }
                                            if (ListRoutingVersion[RoutingVersionLength].WorkOrderType == 0)
                                            {
                                                // WorkOrderType 0 keeps each indent single, and only
                                                // the first one gets Combine 1. For example, three
                                                // indents come out as Combine 1, 0, 0, all with
                                                // IsSingle 1.
                                                if (j == 0)
                                                {
                                                    IndentDTOArray[j].IsSingle = 1;
                                                    IndentDTOArray[j].Combine = 1;
                                                    ListIndent.Add(IndentDTOArray[j]);

                                                }
                                                else
                                                {
                                                    IndentDTOArray[j].IsSingle = 1;
                                                    IndentDTOArray[j].Combine = 0;
                                                    ListIndent.Add(IndentDTOArray[j]);

                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else if (Item2.BOMType == 5)      // Routing 
                            {
                                // BOM type 5 uses the same version lookup and last-version rule,
                                // but builds indents through ItemDAL.GetRouting instead of a BOM
                                // expansion.
                                IList<RoutingVersion> ListRoutingVersion = _GenericNhibernateLazyLoadingFrame.GetCondition<RoutingVersion>("Routing.Id", Item2.Routing.Id, OperationType.Equal, LoginDTO);
                                if (ListRoutingVersion.Count > 0)
                                {
                                    int RoutingLength = ListRoutingVersion.Count - 1;
                                    // GetRouting also receives i + 1 (the item's one-based
                                    // position in the request), the item's stock UOM id and a
                                    // trailing 1; for the second requested item that position is
                                    // 2.
                                    IndentDTOArray = Item.GetRouting(ListRoutingVersion[RoutingLength].Id, ListItemDTOs[i].SKUId, ListItemDTOs[i].Quantity, (i + 1), Item2.StockUOM.Id, intWorkOrderBiztransactionTypeId, intSubContractBiztransactionTypeId, LoginDTO, 1);
                                    if (IndentDTOArray.Count > 0)
                                    {
                                        for (int j = 0; j < IndentDTOArray.Count; j++)
                                        {
                                            // Same WorkOrderType rule as the BOM path, except that
                                            // IsSingle is left as GetRouting set it and only
                                            // Combine is written.
                                            if (ListRoutingVersion[RoutingLength].WorkOrderType == 2)
                                            {
                                                IndentDTOArray[j].Combine = 1;
                                                ListIndent.Add(IndentDTOArray[j]);
                                            }
                                            if (ListRoutingVersion[RoutingLength].WorkOrderType == 0)
                                            {
                                                if (j == 0)
                                                {
                                                    IndentDTOArray[j].Combine = 1;
                                                    ListIndent.Add(IndentDTOArray[j]);

                                                }
                                                else
                                                {
                                                    IndentDTOArray[j].Combine = 0;
                                                    ListIndent.Add(IndentDTOArray[j]);
                                                }
                                            }
                                        }
                                    }
                                    // This pass walks only the orders built for this item and
                                    // stamps the first detail of each with this routing version's
                                    // nesting plan.
                                    for (int k = 0; k < IndentDTOArray.Count; k++)
                                    {
                                        // Indents without details are skipped so that index 0
                                        // exists. ListIndent holds the same IndentDTO objects, so
                                        // stamping them here, after they were added, still changes
                                        // the returned indents.
                                        if (IndentDTOArray[k].IndentDetailArray.Count > 0)
                                        {
                                            // The version's nesting plan id is copied as is, so a
                                            // version without a nesting plan writes the same -1
                                            // that the type 4 path tests for.
                                            IndentDTOArray[k].IndentDetailArray[0].NestingPlanId = ListRoutingVersion[RoutingLength].NestingPlan.Id;
                                        }
                                    }

                                }
                            }
                            else if (Item2.BOMType == 4) // Nesting 
                            {
                                // BOM type 4 builds the indents itself from the routing steps.
                                // This path expects at least one version: with none, RoutingLength
                                // is -1 and the index below throws.
                                IList<RoutingVersion> ListRoutingVersion = _GenericNhibernateLazyLoadingFrame.GetCondition<RoutingVersion>("Routing.Id", Item2.Routing.Id, OperationType.Equal, LoginDTO);
                                int RoutingLength = ListRoutingVersion.Count - 1;

                                // Reloads the chosen version by id to reach its NestingPlan,
                                // Quantity, Item, SKU and the ordered RoutingVersionDetailArray of
                                // steps.
                                RoutingVersion RoutingResult = _GenericNhibernateLazyLoadingFrame.Get<RoutingVersion>(ListRoutingVersion[RoutingLength].Id, LoginDTO);

                                IList<IndentDTO> ListNestingIndent = new List<IndentDTO>();
                                List<IndentMaterialDTO> NestingIndentMaterial = new List<IndentMaterialDTO>();
                                // Reset, so that a version which does have a nesting plan leaves
                                // this empty and the item contributes no indents.
                                IndentDTOArray = new List<IndentDTO>();
                                // Indents are built here only when the version has no nesting plan
                                // (id -1).
                                if (RoutingResult.NestingPlan.Id == -1)
                                {
                                    if (RoutingResult.RoutingVersionDetailArray.Count > 0)
                                    {
                                        // One indent with one detail and one material is built per
                                        // routing step, in step order, so ListNestingIndent[j - 1]
                                        // is always the indent of the step just before j.
                                        for (int j = 0; j < RoutingResult.RoutingVersionDetailArray.Count; j++)
                                        {
                                            // The first step consumes the routing version's own
                                            // input item and SKU; every later step consumes the
                                            // previous step's output (see the j != 0 branch).
                                            if (j == 0)
                                            {
                                                IndentDTO IndentDTO = new IndentDTO();
                                                IndentDetailDTO IndentDetail = new IndentDetailDTO();
                                                IndentMaterialDTO IndentMaterialDTO = new IndentMaterialDTO();
                                                // LocationType 0 makes the step an in-house work
                                                // order (IndentNature 1), while 1 or 2 make it a
                                                // subcontract (IndentNature 2). Any other value
                                                // leaves the biztransaction type and nature at the
                                                // DTO's defaults.
                                                if (RoutingResult.RoutingVersionDetailArray[j].LocationType == 0)
                                                {
                                                    IndentDTO.BizTransactionTypeId = intWorkOrderBiztransactionTypeId;
                                                    IndentDTO.IndentNature = 1;
                                                }
                                                if (RoutingResult.RoutingVersionDetailArray[j].LocationType == 1 || RoutingResult.RoutingVersionDetailArray[j].LocationType == 2)
                                                {
                                                    IndentDTO.BizTransactionTypeId = intSubContractBiztransactionTypeId;
                                                    IndentDTO.IndentNature = 2;
                                                }

                                                // Header values come from the login's working OU and
                                                // period. Every date is set to the current UTC time,
                                                // read separately for each field.
                                                IndentDTO.OUId = LoginDTO.WorkOUId;
                                                IndentDTO.ChangeReasonId = -1;
                                                IndentDTO.IndentExpectedCompletionDate = DateTime.UtcNow;
                                                IndentDTO.IndentExpectedFirstDeliveryDate = DateTime.UtcNow;
                                                IndentDTO.IndentIndentDate = DateTime.UtcNow;
                                                IndentDTO.IndentIndentType = 0;
                                                IndentDTO.IndentReferenceDate = DateTime.UtcNow;
                                                IndentDTO.IndentReferenceNumber = "";
                                                IndentDTO.IndentVersion = 1;
                                                IndentDTO.PartyBranchId = RoutingResult.RoutingVersionDetailArray[j].PartyBranch.Id;
                                                IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                                                IndentDTO.ProcessId = RoutingResult.RoutingVersionDetailArray[j].Process.Id;
                                                IndentDTO.WorkCenterId = RoutingResult.RoutingVersionDetailArray[j].WorkCenter.Id;
                                                // The work center is loaded only to take its
                                                // incharge as the receiver of the indent.
                                                TalraVia.Poco.WorkCenter WorkCenter = _GenericNhibernateLazyLoadingFrame.Get<TalraVia.Poco.WorkCenter>(RoutingResult.RoutingVersionDetailArray[j].WorkCenter.Id, LoginDTO);
                                                IndentDTO.ReceivedbyId = WorkCenter.Incharge.Id;

                                                // Each built indent has exactly one detail, so its
                                                // serial number is always 1. The detail records the
                                                // step's output item and SKU, with the requested
                                                // quantity as the planned output.
                                                IndentDetail.IndentDetailSlNo = 1;
                                                IndentDetail.MMDetailId = -1;
                                                IndentDetail.LinkTypeId = -1899997952;
                                                IndentDetail.ItemId = RoutingResult.RoutingVersionDetailArray[j].OutputItem.Id;
                                                IndentDetail.SKUId = RoutingResult.RoutingVersionDetailArray[j].OutputSKU.Id;
                                                IndentDetail.RoutingId = RoutingResult.Routing.Id;
                                                IndentDetail.IndentDetailPlannedQuantity = ListItemDTOs[i].Quantity;
                                                IndentDetail.IndentDetailRate = RoutingResult.RoutingVersionDetailArray[j].StandaredRate;
                                                IndentDetail.NestingPlanId = -1;
                                                IndentDetail.RoutingDetailId = RoutingResult.RoutingVersionDetailArray[j].Id;

                                                // The material serial follows the one-based step
                                                // position; Convert.ToInt16 throws OverflowException
                                                // beyond 32767 steps.
                                                IndentMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(j + 1);
                                                IndentMaterialDTO.IndentMaterialAdjustQuantity = 0;
                                                // The first step's input is the version's quantity
                                                // per unit scaled by the requested quantity. A
                                                // version quantity of 2.5 and a request of 4 give 10
                                                // for the final, net, process-for and total
                                                // quantities alike.
                                                IndentMaterialDTO.IndentMaterialFinalQuantity = (RoutingResult.Quantity * ListItemDTOs[i].Quantity);
                                                IndentMaterialDTO.IndentMaterialLevel = 0;
                                                IndentMaterialDTO.IndentMaterialMaterialRequiredPer = 1;
                                                IndentMaterialDTO.IndentMaterialMaterialSlNo = 1;
                                                IndentMaterialDTO.IndentMaterialNetQuantity = (RoutingResult.Quantity * ListItemDTOs[i].Quantity);
                                                IndentMaterialDTO.IndentMaterialProcessForQty = (RoutingResult.Quantity * ListItemDTOs[i].Quantity);
                                                IndentMaterialDTO.IndentMaterialTotalQuantity = (RoutingResult.Quantity * ListItemDTOs[i].Quantity);
                                                IndentMaterialDTO.IndentMaterialType = 0;
                                                IndentMaterialDTO.IndentMaterialWastePercentage = 0;
                                                IndentMaterialDTO.ItemId = RoutingResult.Item.Id;
                                                IndentMaterialDTO.ProcessForItemId = RoutingResult.Item.Id;
                                                // The material's process comes from the SKU record
                                                // and its UOM from the input item's stock UOM, so
                                                // both the SKU and the item are loaded here.
                                                TalraVia.Poco.SKU Result = _GenericNhibernateLazyLoadingFrame.Get<TalraVia.Poco.SKU>(RoutingResult.SKU.Id, LoginDTO);
                                                IndentMaterialDTO.ProcessId = Result.Process.Id;
                                                IndentMaterialDTO.SKUId = RoutingResult.SKU.Id;
                                                TalraVia.Poco.Item ResultItem = _GenericNhibernateLazyLoadingFrame.Get<TalraVia.Poco.Item>(RoutingResult.Item.Id, LoginDTO);
                                                IndentMaterialDTO.UOMId = ResultItem.StockUOM.Id;

                                                // The same material object goes into the detail and
                                                // into NestingIndentMaterial.
                                                IndentDetail.IndentMaterialArray.Add(IndentMaterialDTO);

                                                NestingIndentMaterial.Add(IndentMaterialDTO);

                                                // Adding exactly one indent per step keeps
                                                // ListNestingIndent aligned with step positions,
                                                // which the j != 0 branch relies on.
                                                IndentDTO.IndentDetailArray.Add(IndentDetail);
                                                ListNestingIndent.Add(IndentDTO);
                                            }
                                            // Later steps repeat the header and detail setup, but
                                            // take their material from the previous step's indent.
                                            if (j != 0)
                                            {
                                                IndentDTO IndentDTO = new IndentDTO();
                                                IndentDetailDTO IndentDetail = new IndentDetailDTO();
                                                IndentMaterialDTO IndentMaterialDTO = new IndentMaterialDTO();
                                                if (RoutingResult.RoutingVersionDetailArray[j].LocationType == 0)
                                                {
                                                    IndentDTO.BizTransactionTypeId = intWorkOrderBiztransactionTypeId;
                                                    IndentDTO.IndentNature = 1;
                                                }
                                                if (RoutingResult.RoutingVersionDetailArray[j].LocationType == 1 || RoutingResult.RoutingVersionDetailArray[j].LocationType == 2)
                                                {
                                                    IndentDTO.BizTransactionTypeId = intSubContractBiztransactionTypeId;
                                                    IndentDTO.IndentNature = 2;
                                                }
                                                IndentDTO.OUId = LoginDTO.WorkOUId;
                                                IndentDTO.ChangeReasonId = -1;
                                                IndentDTO.IndentExpectedCompletionDate = DateTime.UtcNow;
                                                IndentDTO.IndentExpectedFirstDeliveryDate = DateTime.UtcNow;
                                                IndentDTO.IndentIndentDate = DateTime.UtcNow;
                                                IndentDTO.IndentIndentType = 0;
                                                IndentDTO.IndentReferenceDate = DateTime.UtcNow;
                                                IndentDTO.IndentReferenceNumber = "";
                                                IndentDTO.IndentVersion = 1;
                                                IndentDTO.PartyBranchId = RoutingResult.RoutingVersionDetailArray[j].PartyBranch.Id;
                                                IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                                                IndentDTO.ProcessId = RoutingResult.RoutingVersionDetailArray[j].Process.Id;
                                                TalraVia.Poco.WorkCenter WorkCenter = _GenericNhibernateLazyLoadingFrame.Get<TalraVia.Poco.WorkCenter>(RoutingResult.RoutingVersionDetailArray[j].WorkCenter.Id, LoginDTO);
                                                IndentDTO.ReceivedbyId = WorkCenter.Incharge.Id;
                                                IndentDTO.WorkCenterId = RoutingResult.RoutingVersionDetailArray[j].WorkCenter.Id;
                                                IndentDetail.IndentDetailSlNo = 1;                                                 
                                                IndentDetail.MMDetailId = -1;
                                                IndentDetail.LinkTypeId = -1899997952;
                                                IndentDetail.ItemId = RoutingResult.RoutingVersionDetailArray[j].OutputItem.Id;
                                                IndentDetail.RoutingDetailId = RoutingResult.RoutingVersionDetailArray[j].Id;
                                                IndentDetail.SKUId = RoutingResult.RoutingVersionDetailArray[j].OutputSKU.Id;
                                                IndentDetail.RoutingId = RoutingResult.Routing.Id;
                                                // Every step plans the requested quantity as output,
                                                // whatever version quantity was used for the first
                                                // step's input.
                                                IndentDetail.IndentDetailPlannedQuantity = ListItemDTOs[i].Quantity;
                                                IndentDetail.IndentDetailRate = RoutingResult.RoutingVersionDetailArray[j].StandaredRate;
                                                IndentDetail.NestingPlanId = -1;
                                                IndentMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(j + 1);
                                                IndentMaterialDTO.IndentMaterialAdjustQuantity = 0;
                                                // A later step consumes exactly what the previous
                                                // step plans to produce. For a request of 4, steps 2
                                                // onward each take 4 units of the prior output item
                                                // and SKU, while step 1 took the version quantity
                                                // times 4.
                                                IndentMaterialDTO.IndentMaterialFinalQuantity = ListNestingIndent[j - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                IndentMaterialDTO.IndentMaterialLevel = 0;
                                                IndentMaterialDTO.IndentMaterialMaterialRequiredPer = 1;
                                                IndentMaterialDTO.IndentMaterialMaterialSlNo = 1;
                                                IndentMaterialDTO.IndentMaterialNetQuantity = ListNestingIndent[j - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                IndentMaterialDTO.IndentMaterialProcessForQty = ListNestingIndent[j - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                IndentMaterialDTO.IndentMaterialTotalQuantity = ListNestingIndent[j - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                IndentMaterialDTO.IndentMaterialType = 0;
                                                IndentMaterialDTO.IndentMaterialWastePercentage = 0;
                                                IndentMaterialDTO.ItemId = ListNestingIndent[j - 1].IndentDetailArray[0].ItemId;
                                                IndentMaterialDTO.ProcessForItemId = ListNestingIndent[j - 1].IndentDetailArray[0].ItemId;
                                                // The material's process is the previous step's
                                                // process, the operation that produced it.
                                                IndentMaterialDTO.ProcessId = RoutingResult.RoutingVersionDetailArray[j - 1].Process.Id;
                                                IndentMaterialDTO.SKUId = ListNestingIndent[j - 1].IndentDetailArray[0].SKUId;
                                                // Unlike the first step, the UOM here is the
                                                // requested item's stock UOM rather than that of the
                                                // consumed item.
                                                IndentMaterialDTO.UOMId = Item2.StockUOM.Id;

                                                NestingIndentMaterial.Add(IndentMaterialDTO);

                                                IndentDetail.IndentMaterialArray.Add(IndentMaterialDTO);
                                                IndentDTO.IndentDetailArray.Add(IndentDetail);
                                                ListNestingIndent.Add(IndentDTO);
                                            }
                                        }
                                        // Copies the built indents into IndentDTOArray in step
                                        // order so the shared flagging below applies to them.
                                        if (ListNestingIndent.Count > 0)
                                        {
                                            for (int k = 0; k < ListNestingIndent.Count; k++)
                                            {
                                                IndentDTOArray.Add(ListNestingIndent[k]);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // A version with no steps aborts the whole request with a
                                        // NotFoundException naming the routing and version.
                                        throw new NotFoundException("No Entries Found in RoutingVersionDetail Table for this Routing >>" + RoutingResult.Routing.Name + "With ths Version >>" + RoutingResult.Version.ToString());
                                    }

                                }
                                // Flags the built indents with the same WorkOrderType rule as BOM
                                // types 1 to 3, using the version chosen from the list above. When
                                // a nesting plan exists, IndentDTOArray is empty and nothing is
                                // added.
                                if (IndentDTOArray.Count > 0)
                                {
                                    for (int l = 0; l < IndentDTOArray.Count; l++)
                                    {
                                        if (ListRoutingVersion[RoutingLength].WorkOrderType == 2)
                                        {
                                            IndentDTOArray[l].IsSingle = 0;
                                            IndentDTOArray[l].Combine = 1;
                                            ListIndent.Add(IndentDTOArray[l]);
                                        }
                                        if (ListRoutingVersion[RoutingLength].WorkOrderType == 0)
                                        {
                                            if (l == 0)
                                            {
                                                IndentDTOArray[l].IsSingle = 1;
                                                IndentDTOArray[l].Combine = 1;
                                                ListIndent.Add(IndentDTOArray[l]);

                                            }
                                            else
                                            {
                                                IndentDTOArray[l].IsSingle = 1;
                                                IndentDTOArray[l].Combine = 0;
                                                ListIndent.Add(IndentDTOArray[l]);

                                            }
                                        }
                                    }
                                }

                            }

                            else
                            {
                                // Any BOMType other than 1 to 5 aborts the whole request with a
                                // MethodAccessException.
                                throw new System.MethodAccessException("Please check BomType for Item it is None");
                            }
                        }
                    }
                }
                // Indents appear in input item order and, within an item, in the order its path
                // produced them.
                return ListIndent;

            }
            catch (Exception Ex)
            {
                // Any exception, including the NotFoundException and MethodAccessException thrown
                // above, rolls back the frame's work before propagating to the caller. If the
                // frame was never created, there is nothing to roll back.
                if (_GenericNhibernateLazyLoadingFrame != null) _GenericNhibernateLazyLoadingFrame.Rollback(); throw Ex;
            }
            finally
            {
                // Runs on both return and exception, and only clears the local references.
                Item = null;
                _GenericNhibernateLazyLoadingFrame = null;
            }
        }

        #endregion
    }
}
