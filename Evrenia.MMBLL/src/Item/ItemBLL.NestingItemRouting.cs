/*
 * Builds a JSON list of indents that describe how each requested item is made, for nesting. It
 * first looks up the material-issue and material-receipt business transaction types for the
 * login's work OU and period. Then, for each requested item, it picks a routing and a routing
 * version and gathers indents from one of three sources: a BOM-based DAL call, a routing-based DAL
 * call, or a chain built here from the version's detail steps. Each gathered indent is flagged
 * with IsSingle and Combine according to the version's WorkOrderType and collected in one list. A
 * second pass turns each routing step whose Splits is above 1 into batch copies. The session is
 * then committed and the collected list is serialized and returned, while any exception rolls the
 * current session back and is rethrown.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.CustomeCode.BizTransactionType;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Item;
using TalraVia.Poco;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL : IItemBLL
    {
        #region Nesting
        /// <summary>
        /// ListItemDTOs gives, per entry, the item and SKU ids, the quantity, optional routing,
        /// routing version, routing detail and BOM ids, and the From and IsWipWorkOrder switches.
        /// LoginDTO gives the work OU and period used in every lookup and stamped on built indents.
        /// The result is a JSON array of IndentDTO. An empty ListItemDTOs still runs both
        /// transaction-type lookups, which can throw; if they pass, the result is the serialization
        /// of an empty list.
        /// </summary>
        public string GetNestingItemRouting(List<ListItemDTO> ListItemDTOs, LoginDTO LoginDTO)
        {
            // commonFunctionFrameDAL serializes both the per-batch copies in the split pass and
            // the final result. It is disposed in the finally block on every exit path.
            PooledCommonFunctionFrameDAL commonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL itemDAL = new ItemDAL();
            int RoutingId = -1;
            // This is declared outside the try so the catch can roll back whichever session is
            // current. It is still null only if the first constructor call fails.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Both ids are filled by the two lookups below and are passed to every DAL call
                // and stamped on built indents. MaterialIssueId stays 0 when several issue types
                // match and ListItemDTOs is empty.
                int MaterialIssueId = 0;
                int MaterialReceiptId = 0;
                IBizTransactionTypeDAL BizTransactionTypeDAL = new BizTransactionTypeDAL();
                List<BIZTransactionTypePicklistDTO> BIZTransactionTypePicklistDTOList = new List<BIZTransactionTypePicklistDTO>();
                #region MaterialIssue
                // The issue type is found with one section that holds three attribute criteria
                // joined by AND. The transaction class id must equal the fixed value, and OUId and
                // PeriodId must equal the login's work OU and period. The receipt lookup below
                // builds the same shape with a different class id.
                List<AttributesCriteriaDTO> FindByAttributeCriteriaDTOList = new List<AttributesCriteriaDTO>();
                List<SectionCriteriaDTO> FindBySectionCriteriaList = new List<SectionCriteriaDTO>();
                CriteriaDTO FindByCriteriaDTO = new CriteriaDTO();

                AttributesCriteriaDTO FindByAttributeCriteriaDTO = new AttributesCriteriaDTO();

                FindByAttributeCriteriaDTO = new AttributesCriteriaDTO();
                FindByAttributeCriteriaDTO.FieldName = "BIZTransactionClassId";
                FindByAttributeCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                FindByAttributeCriteriaDTO.FieldValue = -1399999916;
                FindByAttributeCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                FindByAttributeCriteriaDTOList.Add(FindByAttributeCriteriaDTO);
                FindByAttributeCriteriaDTO = new AttributesCriteriaDTO();
                FindByAttributeCriteriaDTO.FieldName = "OUId";
                FindByAttributeCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                FindByAttributeCriteriaDTO.FieldValue = LoginDTO.WorkOUId;
                FindByAttributeCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                FindByAttributeCriteriaDTOList.Add(FindByAttributeCriteriaDTO);
                FindByAttributeCriteriaDTO = new AttributesCriteriaDTO();
                FindByAttributeCriteriaDTO.FieldName = "PeriodId";
                FindByAttributeCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                FindByAttributeCriteriaDTO.FieldValue = LoginDTO.WorkPeriodId;
                FindByAttributeCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                FindByAttributeCriteriaDTOList.Add(FindByAttributeCriteriaDTO);
                SectionCriteriaDTO FindByCriteriaSection = new SectionCriteriaDTO();

                FindByCriteriaSection.AttributesCriteriaList = FindByAttributeCriteriaDTOList;
                FindByCriteriaSection.OperationType = CriteriaDTO.SectionOperationType.AND;
                FindBySectionCriteriaList.Add(FindByCriteriaSection);
                FindByCriteriaDTO.SectionCriteriaList = FindBySectionCriteriaList;
                BIZTransactionTypePicklistDTOList = BizTransactionTypeDAL.GetBizTransactionTypeBasedOnCriteria(FindByCriteriaDTO, LoginDTO);
                // Exactly one match is used directly, and no match throws UNIB0070. With several
                // matches, the caller's choice in the first ListItemDTO's BiztransactionTypeId is
                // used as given, and -1 there throws UNIB0071.
                if (BIZTransactionTypePicklistDTOList.Count == 1)
                {
                    MaterialIssueId = BIZTransactionTypePicklistDTOList[0].Id;
                }
                if (BIZTransactionTypePicklistDTOList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0070);
                }
                if (BIZTransactionTypePicklistDTOList.Count > 1)
                {
                    if (ListItemDTOs.Count > 0)
                    {
                        // Only the first entry's choice is read, and that one issue type then
                        // applies to every item in the list.
                        MaterialIssueId = ListItemDTOs[0].BiztransactionTypeId;

                        if (MaterialIssueId == -1)
                        {
                            throw new NotFoundException(ExceptionMessages.UNIB0071);
                        }
                    }
                }
                #endregion
                #region MaterialReceipt
                // Unlike the issue type, the receipt type must match exactly once. No match throws
                // UNIB0072 and more than one throws UNIB0073, and there is no fallback to a
                // caller's choice.
                List<BIZTransactionTypePicklistDTO> BIZTransactionTypePicklistDTOList1 = new List<BIZTransactionTypePicklistDTO>();
                List<AttributesCriteriaDTO> FindByAttributeCriteriaDTOList1 = new List<AttributesCriteriaDTO>();
                List<SectionCriteriaDTO> FindBySectionCriteriaList1 = new List<SectionCriteriaDTO>();
                CriteriaDTO FindByCriteriaDTO1 = new CriteriaDTO();
                AttributesCriteriaDTO FindByAttributeCriteriaDTO1 = new AttributesCriteriaDTO();
                FindByAttributeCriteriaDTO1 = new AttributesCriteriaDTO();
                FindByAttributeCriteriaDTO1.FieldName = "BIZTransactionClassId";
                FindByAttributeCriteriaDTO1.OperationType = CriteriaDTO.OperationType.Equal;
                FindByAttributeCriteriaDTO1.FieldValue = -1399999908;
                FindByAttributeCriteriaDTO1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                FindByAttributeCriteriaDTOList1.Add(FindByAttributeCriteriaDTO1);
                FindByAttributeCriteriaDTO1 = new AttributesCriteriaDTO();
                FindByAttributeCriteriaDTO1.FieldName = "OUId";
                FindByAttributeCriteriaDTO1.OperationType = CriteriaDTO.OperationType.Equal;
                FindByAttributeCriteriaDTO1.FieldValue = LoginDTO.WorkOUId;
                FindByAttributeCriteriaDTO1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                FindByAttributeCriteriaDTOList1.Add(FindByAttributeCriteriaDTO1);
                FindByAttributeCriteriaDTO1 = new AttributesCriteriaDTO();
                FindByAttributeCriteriaDTO1.FieldName = "PeriodId";
                FindByAttributeCriteriaDTO1.OperationType = CriteriaDTO.OperationType.Equal;
                FindByAttributeCriteriaDTO1.FieldValue = LoginDTO.WorkPeriodId;
                FindByAttributeCriteriaDTO1.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                FindByAttributeCriteriaDTOList1.Add(FindByAttributeCriteriaDTO1);
                SectionCriteriaDTO FindByCriteriaSection1 = new SectionCriteriaDTO();

                FindByCriteriaSection1.AttributesCriteriaList = FindByAttributeCriteriaDTOList1;
                FindByCriteriaSection1.OperationType = CriteriaDTO.SectionOperationType.AND;
                FindBySectionCriteriaList1.Add(FindByCriteriaSection1);
                FindByCriteriaDTO1.SectionCriteriaList = FindBySectionCriteriaList1;
                BIZTransactionTypePicklistDTOList1 = BizTransactionTypeDAL.GetBizTransactionTypeBasedOnCriteria(FindByCriteriaDTO1, LoginDTO);
                if (BIZTransactionTypePicklistDTOList1.Count == 1)
                {
                    MaterialReceiptId = BIZTransactionTypePicklistDTOList1[0].Id;
                }
                if (BIZTransactionTypePicklistDTOList1.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0072);
                }
                if (BIZTransactionTypePicklistDTOList1.Count > 1)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0073);
                }
                #endregion
                #region MyRegion
                // This collects the indents of all items, in item order and then in the order each
                // source returns them. The split pass reads it in that order, so the result keeps
                // it.
                List<IndentDTO> NestingHeadingDTOs = new List<IndentDTO>();
                // This is reassigned by each DAL call below. The routing chain path starts a new
                // list and appends its steps to it.
                List<IndentDTO> MRDTOs = new List<IndentDTO>();
                // LastMRDTOs is the output list and is filled only by the split pass after the
                // item loop.
                List<IndentDTO> LastMRDTOs;
                string ItemNestingRoutingJson;
                #endregion
                #region Nesting & BOM Validation
                if (ListItemDTOs.Count > 0)
                {
                    // Each item is handled on its own. The exceptions are that GetRouting always
                    // receives the first entry's FirstLevelRequired, and the issue type may come
                    // from the first entry.
                    for (int i = 0; i < ListItemDTOs.Count; i++)
                    {
                        // The item is loaded for its routing fallback, BOMType, Code and StockUOM.
                        TalraVia.Poco.Item item = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(ListItemDTOs[i].ItemId, LoginDTO);
                        // A RoutingId of -1 on the entry falls back to the item's own routing. If
                        // that is also -1, the NotFoundException names the item code.
                        if (ListItemDTOs[i].RoutingId != -1)
                        {
                            RoutingId = ListItemDTOs[i].RoutingId;
                        }
                        else
                        {
                            RoutingId = item.Routing.Id;
                        }
                        if (RoutingId == -1)
                        {
                            throw new NotFoundException("Routing not set for the Item Code:" + item.Code);
                        }
                        // With IsWipWorkOrder 0, a BOMType above 4 is refused, so BOMType 5 gets
                        // past this point only when IsWipWorkOrder is not 0.
                        if ((ListItemDTOs[i].IsWipWorkOrder == 0) && (item.BOMType > 4))
                        {
                            throw new MethodNotAllowedException("Only Bom based item can be generated using Wip(WorkOrder) Case");
                        }
                        if (RoutingId != -1)
                        {
                            // BOMType 5 sets From to 1 on the caller's own entry, changing the
                            // passed list in place. This sends the item past the BOM branch and
                            // into the routing branch below.
                            if (item.BOMType == 5)
                            {
                                ListItemDTOs[i].From = 1;
                            }
                            #region BomLogic
                            // BOMType and From choose the branch. A BOMType other than 4 with From
                            // 0 uses the BOM indent calls, and with From 1 it uses GetRouting,
                            // while BOMType 4 builds the chain further down. A From value other
                            // than 0 or 1 with a BOMType other than 4 adds nothing for the item.
                            if (item.BOMType != 4)
                            {
                                if (ListItemDTOs[i].From == 0)
                                {
                                    IList<RoutingVersion> DefaultRoutingVersionHelpers = new List<RoutingVersion>();
                                    // A RoutingVersionId of -1 takes every version of the routing;
                                    // any other value takes only the version with that Id. In both
                                    // cases the last entry returned is the one used.
                                    if (ListItemDTOs[i].RoutingVersionId == -1)
                                    {
                                        DefaultRoutingVersionHelpers = GenericLazyLoadingFrameDAL.GetCondition<RoutingVersion>("Routing.Id", RoutingId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                                    }
                                    else
                                    {
                                        DefaultRoutingVersionHelpers = GenericLazyLoadingFrameDAL.GetCondition<RoutingVersion>("Id", ListItemDTOs[i].RoutingVersionId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                                    }
                                    // An empty version list adds no indents for this item and
                                    // raises no error.
                                    if (DefaultRoutingVersionHelpers.Count > 0)
                                    {
                                        int routingversionindex = DefaultRoutingVersionHelpers.Count - 1;

                                        // IsWipWorkOrder 1 calls BOMIndent, and any other value
                                        // calls BOMIndentWipWorkOrder, which also receives the
                                        // entry's RoutingDetailId. Both calls take the version id,
                                        // SKU, quantity, both transaction types and DefaultBOMId.
                                        if (ListItemDTOs[i].IsWipWorkOrder == 1)
                                        {
                                            MRDTOs = itemDAL.BOMIndent(DefaultRoutingVersionHelpers[routingversionindex].Id, ListItemDTOs[i].SKUId, ListItemDTOs[i].Quantity,
                         MaterialIssueId, MaterialReceiptId, ListItemDTOs[i].DefaultBOMId, LoginDTO);
                                        }
                                        else
                                        {
                                            MRDTOs = itemDAL.BOMIndentWipWorkOrder(DefaultRoutingVersionHelpers[routingversionindex].Id, ListItemDTOs[i].RoutingDetailId, ListItemDTOs[i].SKUId, ListItemDTOs[i].Quantity,
                         MaterialIssueId, MaterialReceiptId, ListItemDTOs[i].DefaultBOMId, LoginDTO);
                                        }

                                        // The returned indents are flagged in place, and the same
                                        // objects are then added to NestingHeadingDTOs.
                                        if (MRDTOs.Count > 0)
                                        {
                                            for (int MRC = 0; MRC < MRDTOs.Count; MRC++)
                                            {
                                                // WorkOrderType 2 sets IsSingle 0 and Combine 0 on
                                                // every indent. WorkOrderType 0 sets IsSingle 1 on
                                                // all of them and Combine 1 on the first only.
                                                // Indents under any other WorkOrderType are not
                                                // added.
                                                if (DefaultRoutingVersionHelpers[routingversionindex].WorkOrderType == 2)
                                                {
                                                    if (MRC == 0)
                                                    {
                                                        MRDTOs[MRC].IsSingle = 0;
                                                        MRDTOs[MRC].Combine = 0;
                                                        NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                                    }
                                                    else
                                                    {
                                                        MRDTOs[MRC].IsSingle = 0;
                                                        MRDTOs[MRC].Combine = 0;
                                                        NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                                    }
                                                }
                                                if (DefaultRoutingVersionHelpers[routingversionindex].WorkOrderType == 0)
                                                {
                                                    if (MRC == 0)
                                                    {
                                                        MRDTOs[MRC].IsSingle = 1;
                                                        MRDTOs[MRC].Combine = 1;
                                                        NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                                    }
                                                    else
                                                    {
                                                        MRDTOs[MRC].IsSingle = 1;
                                                        MRDTOs[MRC].Combine = 0;
                                                        NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                            #region RoutingLogic
                            if (item.BOMType != 4)
                            {
                                if (ListItemDTOs[i].From == 1)
                                {
                                    IList<RoutingVersion> DefaultRoutingVersionHelpers = new List<RoutingVersion>();
                                    if (ListItemDTOs[i].RoutingVersionId == -1)
                                    {
                                        DefaultRoutingVersionHelpers = GenericLazyLoadingFrameDAL.GetCondition<RoutingVersion>("Routing.Id", RoutingId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                                    }
                                    else
                                    {
                                        DefaultRoutingVersionHelpers = GenericLazyLoadingFrameDAL.GetCondition<RoutingVersion>("Id", ListItemDTOs[i].RoutingVersionId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                                    }
                                    if (DefaultRoutingVersionHelpers.Count > 0)
                                    {
                                        int routingversionindex = DefaultRoutingVersionHelpers.Count - 1;

                                        // GetRouting also receives i + 1, the item's 1-based
                                        // position in the list, and the item's stock UOM. Its
                                        // FirstLevelRequired always comes from ListItemDTOs[0].
                                        MRDTOs = itemDAL.GetRouting(DefaultRoutingVersionHelpers[routingversionindex].Id, ListItemDTOs[i].SKUId, ListItemDTOs[i].Quantity, i + 1, item.StockUOM.Id,
                                      MaterialIssueId, MaterialReceiptId, LoginDTO, ListItemDTOs[0].FirstLevelRequired);
                                        if (MRDTOs.Count > 0)
                                        {
                                            for (int MRC = 0; MRC < MRDTOs.Count; MRC++)
                                            {
                                                // In this branch only Combine is set and IsSingle is
                                                // left as returned. WorkOrderType 2 sets Combine 1
                                                // on every indent, and WorkOrderType 0 sets it on
                                                // the first only. Indents under any other
                                                // WorkOrderType are not added.
                                                if (DefaultRoutingVersionHelpers[routingversionindex].WorkOrderType == 2)
                                                {
                                                    MRDTOs[MRC].Combine = 1;
                                                    NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                                }
                                                if (DefaultRoutingVersionHelpers[routingversionindex].WorkOrderType == 0)
                                                {
                                                    if (MRC == 0)
                                                    {
                                                        MRDTOs[MRC].Combine = 1;
                                                        NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                                    }
                                                    else
                                                    {
                                                        MRDTOs[MRC].Combine = 0;
                                                        NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                            #region RoutingChain
                            if (item.BOMType == 4)
                            {

                                IList<RoutingVersion> RoutingVersionHelpers = new List<RoutingVersion>();

                                // The version is chosen as in the branches above: all versions of
                                // the routing when RoutingVersionId is -1, otherwise the one with
                                // that Id.
                                if (ListItemDTOs[i].RoutingVersionId == -1)
                                {
                                    RoutingVersionHelpers = GenericLazyLoadingFrameDAL.GetCondition<RoutingVersion>("Routing.Id", RoutingId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                                }
                                else
                                {
                                    RoutingVersionHelpers = GenericLazyLoadingFrameDAL.GetCondition<RoutingVersion>("Id", ListItemDTOs[i].RoutingVersionId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                                }

                                int routingversionindex = RoutingVersionHelpers.Count - 1;

                                // The last version's Id is loaded with Get, and its NestingPlan,
                                // Routing, Item, SKU, Quantity and RoutingVersionDetailArray are
                                // read from the loaded object.
                                RoutingVersion RoutingVersionHelper2 = GenericLazyLoadingFrameDAL.Get<RoutingVersion>(RoutingVersionHelpers[routingversionindex].Id, LoginDTO);
                                // MRDTOs1 holds one indent per detail step, in step order, and
                                // step n reads step n-1's indent from it by index. MRDTOs is reset
                                // so that a version with a nesting plan adds nothing here, instead
                                // of re-adding the indents a previous item left in it.
                                IList<IndentDTO> MRDTOs1 = new List<IndentDTO>();
                                MRDTOs = new List<IndentDTO>();
                                List<IndentMaterialDTO> TempIndentMaterialDTOList = new List<IndentMaterialDTO>();
                                // Steps are only built when the version has no nesting plan, which
                                // is marked by -1. With a nesting plan, MRDTOs stays empty.
                                if (RoutingVersionHelper2.NestingPlan.Id == -1)
                                {
                                    // A version without a nesting plan must have detail steps. An
                                    // empty detail array throws NotFoundException, naming the
                                    // routing and the version.
                                    if (RoutingVersionHelper2.RoutingVersionDetailArray.Count > 0)
                                    {
                                        for (int RVHC = 0; RVHC < RoutingVersionHelper2.RoutingVersionDetailArray.Count; RVHC++)
                                        {
                                            // Step 0 consumes the routing version's own item and
                                            // SKU. Each later step consumes the output item and
                                            // SKU of the step before it, so the steps form a
                                            // chain.
                                            if (RVHC == 0)
                                            {
                                                IndentDTO TempIndentDTO = new IndentDTO();
                                                IndentDetailDTO TempIndentDetailDTO = new IndentDetailDTO();
                                                IndentMaterialDTO TempIndentMaterialDTO = new IndentMaterialDTO();
                                                // LocationType 0 makes an issue indent, with nature
                                                // 1 and the issue type. LocationType 1 or 2 makes a
                                                // receipt indent, with nature 2 and the receipt
                                                // type. Any other LocationType leaves both fields at
                                                // their defaults.
                                                if (RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].LocationType == 0)
                                                {
                                                    TempIndentDTO.BizTransactionTypeId = MaterialIssueId;
                                                    TempIndentDTO.IndentNature = 1;
                                                }
                                                if (RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].LocationType == 1 || RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].LocationType == 2)
                                                {
                                                    TempIndentDTO.BizTransactionTypeId = MaterialReceiptId;
                                                    TempIndentDTO.IndentNature = 2;
                                                }
                                                // Every date is the current UTC time, the reference
                                                // number is empty and the version is 1. Party
                                                // branch, process and work center come from the
                                                // step, and ReceivedbyId is the Incharge of the
                                                // step's work center, loaded with a separate Get.
                                                TempIndentDTO.OUId = LoginDTO.WorkOUId;
                                                TempIndentDTO.ChangeReasonId = -1;
                                                TempIndentDTO.IndentExpectedCompletionDate = DateTime.UtcNow;
                                                TempIndentDTO.IndentExpectedFirstDeliveryDate = DateTime.UtcNow;
                                                TempIndentDTO.IndentIndentDate = DateTime.UtcNow;
                                                TempIndentDTO.IndentIndentType = 0;
                                                TempIndentDTO.IndentReferenceDate = DateTime.UtcNow;
                                                TempIndentDTO.IndentReferenceNumber = "";
                                                TempIndentDTO.IndentVersion = 1;
                                                TempIndentDTO.PartyBranchId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].PartyBranch.Id;
                                                TempIndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                                                TempIndentDTO.ProcessId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].Process.Id;
                                                TempIndentDTO.WorkCenterId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].WorkCenter.Id;
                                                TalraVia.Poco.WorkCenter WorkCenterHelper = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.WorkCenter>(RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].WorkCenter.Id, LoginDTO);
                                                TempIndentDTO.ReceivedbyId = WorkCenterHelper.Incharge.Id;
                                                // Each indent has exactly one detail, so
                                                // IndentDetailSlNo is always 1. RoutingDetailId ties
                                                // the detail to its step, and the split pass loads
                                                // the step's Splits through it. Every step's planned
                                                // quantity is the requested Quantity.
                                                TempIndentDetailDTO.IndentDetailSlNo = 1;
                                                TempIndentDetailDTO.MMDetailId = -1;
                                                TempIndentDetailDTO.LinkTypeId = -1899997952; // Routing
                                                TempIndentDetailDTO.ItemId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].OutputItem.Id;
                                                TempIndentDetailDTO.RoutingDetailId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].Id;
                                                TempIndentDetailDTO.SKUId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].OutputSKU.Id;
                                                TempIndentDetailDTO.RoutingId = RoutingVersionHelper2.Routing.Id;
                                                TempIndentDetailDTO.IndentDetailPlannedQuantity = ListItemDTOs[i].Quantity;
                                                TempIndentDetailDTO.IndentDetailRate = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].StandaredRate;
                                                TempIndentDetailDTO.NestingPlanId = -1;
                                                // IndentMaterialSlNo is the step's 1-based position,
                                                // and Convert.ToInt16 throws OverflowException past
                                                // 32767. For the first step all five quantity fields
                                                // are the version Quantity times the requested
                                                // Quantity, so a version Quantity of 2 and a request
                                                // of 5 gives 10.
                                                TempIndentMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(RVHC + 1);
                                                TempIndentMaterialDTO.IndentMaterialAdjustQuantity = 0;
                                                TempIndentMaterialDTO.IndentMaterialFinalQuantity = RoutingVersionHelper2.Quantity * ListItemDTOs[i].Quantity;
                                                TempIndentMaterialDTO.IndentMaterialRequiredQuantity = RoutingVersionHelper2.Quantity * ListItemDTOs[i].Quantity;
                                                TempIndentMaterialDTO.IndentMaterialLevel = 0;
                                                TempIndentMaterialDTO.IndentMaterialMaterialRequiredPer = 1;
                                                TempIndentMaterialDTO.IndentMaterialMaterialSlNo = 1;
                                                TempIndentMaterialDTO.IndentMaterialNetQuantity = RoutingVersionHelper2.Quantity * ListItemDTOs[i].Quantity;
                                                TempIndentMaterialDTO.IndentMaterialProcessForQty = RoutingVersionHelper2.Quantity * ListItemDTOs[i].Quantity;
                                                TempIndentMaterialDTO.IndentMaterialTotalQuantity = RoutingVersionHelper2.Quantity * ListItemDTOs[i].Quantity;
                                                TempIndentMaterialDTO.IndentMaterialType = 0;
                                                TempIndentMaterialDTO.IndentMaterialWastePercentage = 0;
                                                TempIndentMaterialDTO.ItemId = RoutingVersionHelper2.Item.Id;
                                                TempIndentMaterialDTO.ProcessForItemId = RoutingVersionHelper2.Item.Id;
                                                // The material's process comes from the version
                                                // SKU's Process and its UOM from the version item's
                                                // StockUOM, and both are loaded with Get.
                                                TalraVia.Poco.SKU SKUHelper = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.SKU>(RoutingVersionHelper2.SKU.Id, LoginDTO);
                                                TempIndentMaterialDTO.ProcessId = SKUHelper.Process.Id;
                                                TempIndentMaterialDTO.SKUId = RoutingVersionHelper2.SKU.Id;
                                                TalraVia.Poco.Item ItemHelper = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(RoutingVersionHelper2.Item.Id, LoginDTO);
                                                TempIndentMaterialDTO.UOMId = ItemHelper.StockUOM.Id;
                                                TempIndentDetailDTO.IndentMaterialArray.Add(TempIndentMaterialDTO);
                                                TempIndentMaterialDTOList.Add(TempIndentMaterialDTO);
                                                TempIndentDTO.IndentDetailArray.Add(TempIndentDetailDTO);
                                                MRDTOs1.Add(TempIndentDTO);
                                            }
                                            if (RVHC != 0)
                                            {
                                                IndentDTO TempIndentDTO = new IndentDTO();
                                                IndentDetailDTO TempIndentDetailDTO = new IndentDetailDTO();
                                                IndentMaterialDTO TempIndentMaterialDTO = new IndentMaterialDTO();
                                                if (RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].LocationType == 0)
                                                {
                                                    TempIndentDTO.BizTransactionTypeId = MaterialIssueId;
                                                    TempIndentDTO.IndentNature = 1;
                                                }
                                                if (RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].LocationType == 1 || RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].LocationType == 2)
                                                {
                                                    TempIndentDTO.BizTransactionTypeId = MaterialReceiptId;
                                                    TempIndentDTO.IndentNature = 2;
                                                }
                                                TempIndentDTO.OUId = LoginDTO.WorkOUId;
                                                TempIndentDTO.ChangeReasonId = -1;
                                                TempIndentDTO.IndentExpectedCompletionDate = DateTime.UtcNow;
                                                TempIndentDTO.IndentExpectedFirstDeliveryDate = DateTime.UtcNow;
                                                TempIndentDTO.IndentIndentDate = DateTime.UtcNow;
                                                TempIndentDTO.IndentIndentType = 0;
                                                TempIndentDTO.IndentReferenceDate = DateTime.UtcNow;
                                                TempIndentDTO.IndentReferenceNumber = "";
                                                TempIndentDTO.IndentVersion = 1;
                                                TempIndentDTO.PartyBranchId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].PartyBranch.Id;
                                                TempIndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                                                TempIndentDTO.ProcessId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].Process.Id;
                                                TalraVia.Poco.WorkCenter WorkCenterHelper = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.WorkCenter>(RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].WorkCenter.Id, LoginDTO);
                                                TempIndentDTO.ReceivedbyId = WorkCenterHelper.Incharge.Id;
                                                TempIndentDTO.WorkCenterId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].WorkCenter.Id;
                                                TempIndentDetailDTO.IndentDetailSlNo = 1;
                                                TempIndentDetailDTO.MMDetailId = -1;
                                                TempIndentDetailDTO.LinkTypeId = -1899997952; // Routing
                                                TempIndentDetailDTO.ItemId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].OutputItem.Id;
                                                TempIndentDetailDTO.RoutingDetailId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].Id;
                                                TempIndentDetailDTO.SKUId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].OutputSKU.Id;
                                                TempIndentDetailDTO.RoutingId = RoutingVersionHelper2.Routing.Id;
                                                TempIndentDetailDTO.IndentDetailPlannedQuantity = ListItemDTOs[i].Quantity;
                                                TempIndentDetailDTO.IndentDetailRate = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC].StandaredRate;
                                                TempIndentDetailDTO.NestingPlanId = -1;
                                                // For later steps every material quantity equals the
                                                // previous step's planned quantity, which is the
                                                // requested Quantity and not the version product.
                                                // With version Quantity 2, a request of 5 and three
                                                // steps, the materials are 10, 5 and 5.
                                                TempIndentMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(RVHC + 1);
                                                TempIndentMaterialDTO.IndentMaterialAdjustQuantity = 0;
                                                TempIndentMaterialDTO.IndentMaterialFinalQuantity = MRDTOs1[RVHC - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                TempIndentMaterialDTO.IndentMaterialRequiredQuantity = MRDTOs1[RVHC - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                TempIndentMaterialDTO.IndentMaterialLevel = 0;
                                                TempIndentMaterialDTO.IndentMaterialMaterialRequiredPer = 1;
                                                TempIndentMaterialDTO.IndentMaterialMaterialSlNo = 1;
                                                TempIndentMaterialDTO.IndentMaterialNetQuantity = MRDTOs1[RVHC - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                TempIndentMaterialDTO.IndentMaterialProcessForQty = MRDTOs1[RVHC - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                TempIndentMaterialDTO.IndentMaterialTotalQuantity = MRDTOs1[RVHC - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                TempIndentMaterialDTO.IndentMaterialType = 0;
                                                TempIndentMaterialDTO.IndentMaterialWastePercentage = 0;
                                                // The material's item, SKU and process are the
                                                // previous step's output item, output SKU and
                                                // process. Its UOM is the requested item's StockUOM.
                                                TempIndentMaterialDTO.ItemId = MRDTOs1[RVHC - 1].IndentDetailArray[0].ItemId;
                                                TempIndentMaterialDTO.ProcessForItemId = MRDTOs1[RVHC - 1].IndentDetailArray[0].ItemId;
                                                TempIndentMaterialDTO.ProcessId = RoutingVersionHelper2.RoutingVersionDetailArray[RVHC - 1].Process.Id;
                                                TempIndentMaterialDTO.SKUId = MRDTOs1[RVHC - 1].IndentDetailArray[0].SKUId;
                                                TempIndentMaterialDTO.UOMId = item.StockUOM.Id;
                                                TempIndentMaterialDTOList.Add(TempIndentMaterialDTO);
                                                TempIndentDetailDTO.IndentMaterialArray.Add(TempIndentMaterialDTO);
                                                TempIndentDTO.IndentDetailArray.Add(TempIndentDetailDTO);
                                                // Appending here keeps MRDTOs1[RVHC] matched to step
                                                // RVHC, which the next iteration relies on when it
                                                // reads index RVHC - 1.
                                                MRDTOs1.Add(TempIndentDTO);
                                            }
                                        }
                                        if (MRDTOs1.Count > 0)
                                        {
                                            for (int MRC = 0; MRC < MRDTOs1.Count; MRC++)
                                            {
                                                // The chain indents are appended to MRDTOs, which
                                                // holds only this item's steps.
                                                MRDTOs.Add(MRDTOs1[MRC]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        throw new NotFoundException("No Entries Found in RoutingVersionDetail Table for this Routing >>" + RoutingVersionHelper2.Routing.Name + "With ths Version >>" + RoutingVersionHelper2.Version.ToString());
                                    }
                                }
                                // When a nesting plan is set, MRDTOs is empty and this loop adds
                                // nothing. WorkOrderType 2 sets IsSingle 0 and Combine 1 on every
                                // indent. WorkOrderType 0 sets IsSingle 1 on all of them and
                                // Combine 1 on the first only. Other WorkOrderType values add
                                // nothing.
                                if (MRDTOs.Count > 0)
                                {
                                    for (int MRC = 0; MRC < MRDTOs.Count; MRC++)
                                    {
                                        if (RoutingVersionHelpers[routingversionindex].WorkOrderType == 2)
                                        {
                                            MRDTOs[MRC].IsSingle = 0;
                                            MRDTOs[MRC].Combine = 1;
                                            NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                        }
                                        if (RoutingVersionHelpers[routingversionindex].WorkOrderType == 0)
                                        {
                                            if (MRC == 0)
                                            {
                                                MRDTOs[MRC].IsSingle = 1;
                                                MRDTOs[MRC].Combine = 1;
                                                NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                            }
                                            else
                                            {
                                                MRDTOs[MRC].IsSingle = 1;
                                                MRDTOs[MRC].Combine = 0;
                                                NestingHeadingDTOs.Add(MRDTOs[MRC]);
                                            }
                                        }
                                    }

                                }

                            }
                            #endregion
                        }
                    }
                }
                #endregion
                // The split pass visits each detail of each indent and adds either the indent
                // itself or Splits copies of it. An indent with several details is therefore added
                // once per detail.
                LastMRDTOs = new List<IndentDTO>();
                // A new session replaces the one used by the item loop. It serves the Splits
                // lookups, and it is the session committed below or rolled back if this pass
                // fails.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                for (int NHDArrayC = 0; NHDArrayC < NestingHeadingDTOs.Count; NHDArrayC++)
                {
                    for (int NHDArrayDetailC = 0; NHDArrayDetailC < NestingHeadingDTOs[NHDArrayC].IndentDetailArray.Count; NHDArrayDetailC++)
                    {
                        // The step named by the detail's RoutingDetailId is loaded to read its
                        // Splits.
                        RoutingVersionDetail RVDHelper = GenericLazyLoadingFrameDAL.Get<RoutingVersionDetail>(NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].RoutingDetailId, LoginDTO);
                        // When Splits is greater than 1, the step's planned quantity is divided
                        // into Splits batches. Each batch adds a copy of the indent, holding that
                        // batch's quantities, so the indent appears Splits times. A step with
                        // Splits of 1 or less is passed through once.
                        if (RVDHelper.Splits > 1)
                        {
                            // The original required quantities are saved before the loop
                            // overwrites them, because every batch's share is computed from the
                            // original value. Reading the live field instead would scale a number
                            // that an earlier batch already scaled.
                            System.Collections.ArrayList tempSourceMatQuantity = new System.Collections.ArrayList();
                            for (int MFC1 = 0; MFC1 < NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray.Count; MFC1++)
                            {
                                tempSourceMatQuantity.Add(NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC1].IndentMaterialRequiredQuantity);
                            }
                            double OpQty = NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentDetailPlannedQuantity;
                            // Each batch except the last gets the floor of the quantity divided by
                            // Splits, and the last gets what is left. For example, 10 with Splits
                            // 3 gives 3, 3 and then 10 - 6 = 4. A quantity of 2 with Splits 3
                            // gives 0, 0 and 2.
                            double tempOpQty = Math.Floor(OpQty / RVDHelper.Splits);
                            double TQ = 0;
                            for (int SC = 1; SC < (RVDHelper.Splits + 1); SC++)
                            {
                                if (SC == RVDHelper.Splits)
                                {
                                    // TQ holds the running total of earlier batches here, so
                                    // subtracting it from OpQty leaves exactly the remainder, and
                                    // the batches always sum to OpQty.
                                    TQ = OpQty - TQ;
                                    NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentDetailPlannedQuantity = TQ;
                                    for (int MFC = 0; MFC < NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray.Count; MFC++)
                                    {
                                        double SourceMatQty = Convert.ToDouble(tempSourceMatQuantity[MFC]);

                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialProcessForQty = TQ;

                                        // Material quantity stays proportional to the batch,
                                        // rounded to four places. A source requirement of 25 for
                                        // 10 units gives 25 / 10 × 4 = 10 for the last batch of 4.
                                        // ProcessForQty receives the batch quantity without
                                        // rounding.
                                        double propqty = Math.Round(SourceMatQty / OpQty * TQ, 4);

                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialRequiredQuantity = propqty;
                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialTotalQuantity = propqty;
                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialNetQuantity = propqty;
                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialFinalQuantity = propqty;
                                    }
                                    // The indent is changed in place for every batch, so each
                                    // batch is stored as a copy made by serializing it and
                                    // deserializing the JSON. Storing the object itself would
                                    // leave every entry with the last batch's values. The original
                                    // entry keeps the last batch's quantities afterwards.
                                    LastMRDTOs.Add(Newtonsoft.Json.JsonConvert.DeserializeObject<IndentDTO>(commonFunctionFrameDAL.SerializeJson(NestingHeadingDTOs[NHDArrayC])));
                                }
                                else
                                {
                                    TQ = TQ + tempOpQty;
                                    NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentDetailPlannedQuantity = tempOpQty;
                                    for (int MFC = 0; MFC < NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray.Count; MFC++)
                                    {
                                        double SourceMatQty = Convert.ToDouble(tempSourceMatQuantity[MFC]);

                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialProcessForQty = tempOpQty;

                                        // For each batch before the last, a source of 25 for 10
                                        // units with a batch of 3 gives 25 / 10 × 3 = 7.5.
                                        double propqty = Math.Round(SourceMatQty / OpQty * tempOpQty, 4);

                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialRequiredQuantity = propqty;
                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialTotalQuantity = propqty;
                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialNetQuantity = propqty;
                                        NestingHeadingDTOs[NHDArrayC].IndentDetailArray[NHDArrayDetailC].IndentMaterialArray[MFC].IndentMaterialFinalQuantity = propqty;
                                    }
                                    LastMRDTOs.Add(Newtonsoft.Json.JsonConvert.DeserializeObject<IndentDTO>(commonFunctionFrameDAL.SerializeJson(NestingHeadingDTOs[NHDArrayC])));
                                }
                            }

                        }
                        else
                        {
                            // With Splits of 1 or less, the indent object itself is added, not a
                            // copy.
                            LastMRDTOs.Add(NestingHeadingDTOs[NHDArrayC]);
                        }
                    }
                }
                // The commit runs only after every item and the whole split pass have succeeded.
                // LastMRDTOs is then serialized as the return value.
                GenericLazyLoadingFrameDAL.Commit();
                ItemNestingRoutingJson = commonFunctionFrameDAL.SerializeJson(LastMRDTOs);
                return ItemNestingRoutingJson;
            }
            catch (Exception ex)
            {
                // The null check covers a failure of the first session constructor, before any
                // session exists. After the rollback, the exception goes on to the caller.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                // This runs on both success and failure. It disposes commonFunctionFrameDAL only
                // after the returned string has been built, and clears the session reference.
                commonFunctionFrameDAL.Dispose();
                GenericLazyLoadingFrameDAL = null;
            }
        }
        #endregion
    }
}
