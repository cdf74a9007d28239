/*
 * Serves the MRP workbench screen and MRP run reports, returning either JSON rows or a record
 * count as a string. GetWorkBenchDetail loads the MRP to find its OU. It then either hands paging
 * to the MRP run DAL or builds an HQL count query from the criteria. ApplyCriteria maps criteria
 * field names to HQL paths and passes them to the common function helper. The report methods
 * delegate to the DAL and serialize the result, and two handlers log how an asynchronous MRP run
 * process ended. Each method creates its own DAL objects and releases the references in its
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MRP;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.CustomCode.MRPRun;
using TalraVia.DTO.MRPRun;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.CustomCode.MasterSchedule;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Transactions;
using Evrenia.FrameworkDAL.DTO.Event;
using AsyncFunc;


namespace Evrenia.MMBLL.MRPRun
{
    public partial class MRPRunBLL : IMRPRunBLL
    {
        /// <summary>
        /// Returns a JSON page of workbench rows when ISTotal is false, otherwise a row count as a
        /// string. Type is used both as the plan method in the HQL and to pick the parent-only
        /// count. ItemWise chooses between a per-action query (1) and an item-grouped query (0).
        /// FirstNumber and MaxResult only affect the JSON branch.
        /// </summary>
        public string GetWorkBenchDetail(int MasterScheduleId, int MRPId, int Type, int ItemWise, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool ISTotal = false)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            TalraVia.CustomCode.MRPRun.IMRPRunDAL MRPRunDAL = new MRPRunDAL();
            // Left null until inside the try so that the catch can tell whether a session was
            // opened before it tries to roll back.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

            // Only filled by the parent-only count branch, where just its Count is used.
            IList<TalraVia.DTO.Item.ItemDTO> lstt = new List<TalraVia.DTO.Item.ItemDTO>();
            try
            {
                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The OU of the loaded MRP scopes the DAL query and the itemou rows in both HQL
                // queries.
                TalraVia.Poco.MRP objmrp = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.MRP>(MRPId, LoginDTO);
                System.Int32 OUId = objmrp.OU.Id;
                // Stays empty unless a party filter is given, so the :partyreplace placeholder
                // becomes empty text.
                System.String pQry = "";
                // -1 means no party criterion was supplied.
                int pPartyId = -1;

                if (ISTotal == false)
                {
                    // Paging and filtering happen inside the DAL, and the resulting list is
                    // serialized directly to JSON.
                    List<WorkBenchDTO> lstMrpTable = MRPRunDAL.GetWorkBenchDetail(MasterScheduleId, MRPId, Type, ItemWise, OUId, CriteriaDTO, FirstNumber, MaxResult, LoginDTO);

                    return ICommonFunctionFrameDAL.SerializeJson<System.Collections.Generic.List<TalraVia.DTO.MRPRun.WorkBenchDTO>>(lstMrpTable);

                }
                else
                {
                    int vMakeorBuy = 0;
                    if (Type == 0)
                        vMakeorBuy = 0;
                    else
                        vMakeorBuy = 1;
                    // Stays empty when no status criterion is given, which removes the status
                    // condition from the query.
                    System.String replacefield = "";
                    // StatusId -2 means no status filter and -1 means statuses 0, 1 and 3.
                    // MRPRunId -1 means no run was chosen, and OnlyParent defaults to 1, which
                    // skips the parent-only count.
                    int StatusId = -2;
                    int MRPRunId = -1;
                    int OnlyParent = 1;

                    // Only the first section's attribute list is scanned, and field names are
                    // matched case-insensitively through ToLower. If a name appears twice, the
                    // later value wins. A FieldValue that Convert.ToInt32 cannot read throws and
                    // ends up in the catch block.
                    if (CriteriaDTO != null)
                    {
                        for (System.Int32 j = 0; j < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "status")
                            {
                                StatusId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "partyid")
                            {
                                pPartyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "mrprunid")
                            {
                                MRPRunId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "onlyparent")
                            {
                                OnlyParent = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                            }   
                        }
                    }
                    string sQueryCategory = "";
                     
                    // With OnlyParent 0 and Type 0, the count comes from a plain SQL query over
                    // master schedule detail rows. It takes source types 0, 1 and 5, non-template
                    // items, and rows whose remarks do not contain BOM. This path ignores
                    // ItemWise, status and party, and returns before the commit further down.
                    if (OnlyParent == 0 && Type == 0)
                    {
                        sQueryCategory = @"SELECT a.ItemId as ItemId
            FROM   mmasterscheduledetail a,
                   mitem b
            WHERE  masterscheduleid = :masterscheduleid
                   AND a.mrprunid=:mrprunid
                   AND a.sourcetype IN ( 0, 1, 5 )
                   AND a.itemid = b.itemid
                   AND b.itemortemplate = 0
                   AND remarks NOT LIKE '%BOM%'";

                        // Placeholders are filled by plain text replacement of the integer values.
                        // If no mrprunid criterion was given, ":mrprunid" becomes -1.
                        sQueryCategory = sQueryCategory.Replace(":masterscheduleid", MasterScheduleId.ToString());
                        sQueryCategory = sQueryCategory.Replace(":mrprunid", MRPRunId.ToString());

                        lstt = GenericFrameDAL.ExceuteSelectQuery<TalraVia.DTO.Item.ItemDTO>(sQueryCategory, LoginDTO);
                        // The count of returned rows is what the caller gets, e.g. 37 matching
                        // rows yields "37".
                        return Convert.ToString(lstt.Count());
                    }

                    // Builds the status condition. For example, StatusId 2 gives "and
                    // mrpaction.PlanStatus in(2)" and StatusId -1 gives "in(0,1,3)".
                    if (StatusId != -2)
                    {
                        if (StatusId == -1)
                        {
                            replacefield = "and mrpaction.PlanStatus in(0,1,3)";
                        }
                        else
                        {
                            replacefield = "and mrpaction.PlanStatus in(" + StatusId.ToString() + ")";
                        }
                    }

                    System.String replacepartyfield = "";

                    System.String pPartydropfields = "";
                    System.String pCarrierdropfields = "";
                    System.String pPartySelectFieldsOnly = "";

                    // A party filter needs four fragments: a where condition on party and branch,
                    // the two extra entities in the from list, a condition limiting branches to
                    // type 0, and party columns for the item-wise select. For example, party 15
                    // gives "and mrpaction.Party.Id in(15) and ...". The branch condition is
                    // injected through the :newreplacecondition placeholder.
                    if (pPartyId != -1)
                    {
                        pQry = " and  mrpaction.Party.Id in(" + pPartyId.ToString() + ") and mrpaction.Party.Id=party.Id and mrpaction.PartyBranch.Id=partybranch.Id";
                        pPartydropfields = " ,Party party,PartyBranch partybranch";
                        pCarrierdropfields = " and party.Id=partybranch.PartyBranchParty.Id and partybranch.Type=0\r\n";
                        pPartySelectFieldsOnly = @"     case when mrpaction.Party.Id is null then -1 else party.Id End as PartyId, 
     case when mrpaction.Party.Name is null then '' else party.Name End as PartyName, 
     case when mrpaction.PartyBranch.Id is null then -1 else partybranch.Id End as PartyBranchId, 
     case when mrpaction.PartyBranch.Name is null then '' else partybranch.Name End as PartyBranchName, 
";
                    }

                    // Stays 0 and is returned as "0" when ItemWise is neither 0 nor 1.
                    System.Int32 TotalCount = 0;

                    // The item-wise query returns one row per action and run detail. When
                    // NestingPlanId is -1 the item columns come from the plan item, otherwise from
                    // the nesting plan. The itemou conditions also accept itemou.Id = -1. The
                    // party column fragment ends with a comma, so the select list stays valid
                    // whether or not it is inserted.
                    if (ItemWise == 1)
                    {
                        String MRPSheetAllocation = @"Select  
     mrprundetail.MRPRun.MRP.MasterSchedule.Id as MasterScheduleId,  
     mrprundetail.MRPRun.MRP.MasterSchedule.Code as MasterScheduleCode,  
     mrprundetail.MRPRun.MRP.MasterSchedule.Name as MasterScheduleName,  
     mrprundetail.MRPRun.MRP.Id as MRPId,  
     mrprundetail.MRPRun.MRP.Code as MRPCode,  
     mrprundetail.MRPRun.MRP.Name as MRPName,  
     mrprundetail.MRPRun.Id as MRPRunId,  
     mrprundetail.MRPRun.MRPDate as MRPRunDate,  
     mrprundetail.MRPRun.Type as MRPRunType,  
     mrprundetail.Id as MRPRunDetailId,  
     mrprundetail.LowLevelCode as LowLevelCode,  
     mrprundetail.TotalGrossRequirement as GrossRequirement,  
     mrprundetail.Allocation as Allocation,  
     mrprundetail.ScheduledReceipts as ScheduledReceipts,  
     mrpaction.CompressionDays as CompressionDays,  
     case when mrpaction.ImplementedQuantity =0 then mrpaction.PlannedQuantity else mrpaction.ImplementedQuantity End  as NetRequirement,  
     mrpaction.OriginalPlannedQuantity  as OriginalPlannedQuantity,  
     mrprundetail.PlannedOrderReceipts as PlannedOrderReceipts,  
     mrprundetail.PlannedOrderReleases as PlannedOrderReleases,  
     mrprundetail.SOH as SOH,  
     mrprundetail.LeadTime as LeadTime,  
     mrprundetail.RequiredPeriod as RequiredPeriod,  
     case when  mrpaction.NestingPlanId=-1 then  mrprundetail.PlanItem.Id else mrpaction.NestingPlanId  end  as ItemId,  
     case when  mrpaction.NestingPlanId=-1 then  mrprundetail.PlanItem.Code else nestingplan.Code end  as ItemCode,  
     case when  mrpaction.NestingPlanId=-1 then  mrprundetail.PlanItem.Name else nestingplan.Code end as ItemName,  
     itemou.IsMakeOrBuy as IsMakeOrBuy,  
     itemou.LeadTime as ItemLeadTime,  
     itemou.LotSize as ItemLotSize,  
     mrprundetail.PlanItem.StockUOM.Id as UOMId,  
     mrprundetail.PlanItem.StockUOM.Code as UOMCode,  
     mrprundetail.PlanItem.StockUOM.Name as UOMName,  
     itemou.IsMakeOrBuy as ItemMakeOrBuy,  
     mrprundetail.PlanSKU.Id as SKUId,  
     mrprundetail.PlanSKU.Code as SKUCode,  
     mrprundetail.PlanSKU.Name as SKUName,  
     case when mrpaction.Id is null then -1 else mrpaction.Id End as MRPActionId,  
     case when mrpaction.ObjectId is null then -1 else mrpaction.ObjectId End as ObjectId,  
     case when mrpaction.IsFirmPlan is null then 1 else mrpaction.IsFirmPlan End as IsFirmPlan,  
     mrpaction.PlannedStartDate as PlannedStartDate,  
     mrpaction.PlannedOrderDate as PlannedOrderDate,  
     mrpaction.PlannedDueDate as PlannedDueDate,  
     mrpaction.PlanType as PlanType,  
     mrpaction.PlannedAction as PlannedAction,  
     mrpaction.PlanStatus as PlanStatus,  
     mrpaction.ReleaseType as ReleaseType,  
     case when mrpaction.Remarks is null then '' else mrpaction.Remarks End as MRPActionRemarks,  
     case when mrpaction.ImplementedQuantity is null then 0 else mrpaction.ImplementedQuantity End as ImplementedQuantity , 
     case when mrpaction.Store.Id is null then -1 else mrpaction.Store.Id End as StoreId, 
     case when mrpaction.Store.Name is null then '' else mrpaction.Store.Name End as StoreName, 
     case when mrpaction.Allocation.Id is null then -1 else mrpaction.Allocation.Id End as AllocationId, 
     case when mrpaction.Allocation.Name is null then '' else mrpaction.Allocation.Name End as AllocationName, 
     case when mrpaction.TaskId is null then -1 else mrpaction.TaskId End as TaskId, 
     task.TaskName as TaskName, 
     case when mrpaction.ReleaseBizTransactionType.Id is null then -1 else mrpaction.ReleaseBizTransactionType.Id End as BizTransactionTypeId, 
     case when mrpaction.ReleaseBizTransactionType.Name is null then '' else mrpaction.ReleaseBizTransactionType.Name End as BizTransactionTypeName, 
     :partyselectionfields
     case when mrpaction.AlternateBOM.Id is null then -1 else mrpaction.AlternateBOM.Id End as AlternateBOMId, 
     case when mrpaction.AlternateBOM.VersionName is null then '' else mrpaction.AlternateBOM.VersionName End as AlternateBOMVersionName, 
     case when mrpaction.AlternateRouting.Id is null then -1 else mrpaction.AlternateRouting.Id End as AlternateRoutingId, 
     case when mrpaction.AlternateRouting.Name is null then '' else mrpaction.AlternateRouting.Name End as AlternateRoutingName 
     ,itemou.SafetyDays as SafetyDays 
 from   
     MRPAction mrpaction right join mrpaction.MRPRunDetail mrprundetail ,Task task,NestingPlan nestingplan, ItemOU itemou:newpartytables
 where  
     1=1  
     and mrprundetail.MRPRun.MRP.Id = :mrpid 
     and mrprundetail.MRPRun.MRP.MasterSchedule.Id = :masterscheduleid 
     and mrpaction.TaskId = task.Id 
     and (itemou.MRPPlanMethod=:planmethod  or itemou.Id =-1)
     and (itemou.MasterPlanMethod=0 or itemou.Id =-1) 
     and (itemou.IsMakeOrBuy=:planmethod or itemou.Id =-1)
     and mrpaction.PlanItem.Id = itemou.Item.Id 
     and mrpaction.NestingPlanId = nestingplan.Id 
     :newreplacecondition 
     and (itemou.OU.Id = :OuId or itemou.Id =-1) 
     :partyreplace 
     :replacefield
";
                        // Names and values pair up by position, and ChangedByNamedParam puts each
                        // value where its ":name" placeholder appears. Adding a placeholder means
                        // adding its name and value at the same index in both arrays.
                        String[] paramName1 = { "masterscheduleid", "mrpid", "makeorbuy", "replacefield", "OuId", "planmethod", "partyreplace", "newpartytables", "newreplacecondition", "partyselectionfields" };
                        object[] objparam1 = { MasterScheduleId, MRPId, vMakeorBuy, replacefield, OUId, Type, pQry, pPartydropfields, pCarrierdropfields, pPartySelectFieldsOnly };
                        MRPSheetAllocation = ICommonFunctionFrameDAL.ChangedByNamedParam(MRPSheetAllocation, paramName1, objparam1);
                        // The request's criteria are applied first and the user's login criteria
                        // second. Both use the same field-to-path mapping, so both filters end up
                        // in the query.
                        MRPSheetAllocation = ApplyCriteria(MRPSheetAllocation, CriteriaDTO, LoginDTO);
                        MRPSheetAllocation = ApplyCriteria(MRPSheetAllocation, LoginDTO.UserCriteriaDTO, LoginDTO);

                        // The count is taken over the fully built query, after every placeholder
                        // and criterion has been applied.
                        TotalCount = GenericFrameDAL.TotalCount(MRPSheetAllocation, LoginDTO, false);
                    }
                    // The grouped query yields one row per MRP run, item, SKU and UOM combination,
                    // so the count is the number of distinct items, not actions. Unlike the
                    // item-wise query, the itemou conditions here have no itemou.Id = -1
                    // alternative and there is no nesting plan join.
                    if (ItemWise == 0)
                    {
                        String MRPSheet = @"Select  
     mrprundetail.MRPRun.MRP.MasterSchedule.Id as MasterScheduleId,  
     mrprundetail.MRPRun.MRP.MasterSchedule.Code as MasterScheduleCode,  
     mrprundetail.MRPRun.MRP.MasterSchedule.Name as MasterScheduleName,  
     mrprundetail.MRPRun.MRP.Id as MRPId,  
     mrprundetail.MRPRun.MRP.Code as MRPCode,  
     mrprundetail.MRPRun.MRP.Name as MRPName,  
     mrprundetail.MRPRun.Id as MRPRunId,  
     mrprundetail.MRPRun.MRPDate as MRPRunDate,  
     mrprundetail.MRPRun.Type as MRPRunType,  
     mrprundetail.PlanItem.Id as ItemId,  
     mrprundetail.PlanItem.Code as ItemCode,  
     mrprundetail.PlanItem.Name as ItemName,  
     mrprundetail.PlanItem.IsMakeOrBuy as IsMakeOrBuy,  
     mrprundetail.PlanSKU.Id as SKUId,  
     mrprundetail.PlanSKU.Code as SKUCode,  
     mrprundetail.PlanSKU.Name as SKUName,  
     mrprundetail.PlanItem.StockUOM.Id as UOMId,  
     mrprundetail.PlanItem.StockUOM.Code as UOMCode,  
     mrprundetail.PlanItem.StockUOM.Name as UOMName  
 from   
     MRPAction mrpaction right join mrpaction.MRPRunDetail mrprundetail ,Task task , ItemOU itemou:newpartytables 
 where  
     1=1  
     and mrprundetail.MRPRun.MRP.Id = :mrpid 
     and mrprundetail.MRPRun.MRP.MasterSchedule.Id = :masterscheduleid 
     and mrpaction.TaskId = task.Id 
     and mrpaction.PlanItem.Id = itemou.Item.Id 
     and itemou.OU.Id = :OuId
     and itemou.MRPPlanMethod=:planmethod
     and itemou.MasterPlanMethod=0--MRP
     :newreplacecondition 
     :partyreplace 
     :replacefield
  group by mrprundetail.MRPRun.MRP.MasterSchedule.Id ,  
     mrprundetail.MRPRun.MRP.MasterSchedule.Code ,  
     mrprundetail.MRPRun.MRP.MasterSchedule.Name ,  
     mrprundetail.MRPRun.MRP.Id ,  
     mrprundetail.MRPRun.MRP.Code ,  
     mrprundetail.MRPRun.MRP.Name ,  
     mrprundetail.MRPRun.Id ,  
     mrprundetail.MRPRun.MRPDate ,  
     mrprundetail.MRPRun.Type ,mrprundetail.PlanItem.Id, mrprundetail.PlanItem.Id, mrprundetail.PlanItem.Code,mrprundetail.PlanItem.Name, mrprundetail.PlanItem.IsMakeOrBuy, mrprundetail.PlanSKU.Id,mrprundetail.PlanSKU.Code,mrprundetail.PlanSKU.Name,mrprundetail.PlanItem.StockUOM.Id,mrprundetail.PlanItem.StockUOM.Code,mrprundetail.PlanItem.StockUOM.Name
";

                        // Same pairing rule as above, but without partyselectionfields, because
                        // this select list has no placeholder for party columns.
                        String[] paramName2 = { "masterscheduleid", "mrpid", "makeorbuy", "replacefield", "OuId", "planmethod", "partyreplace", "newpartytables", "newreplacecondition" };
                        object[] objparam2 = { MasterScheduleId, MRPId, vMakeorBuy, replacefield, OUId, Type, pQry, pPartydropfields, pCarrierdropfields };
                        MRPSheet = ICommonFunctionFrameDAL.ChangedByNamedParam(MRPSheet, paramName2, objparam2);
                        MRPSheet = ApplyCriteria(MRPSheet, CriteriaDTO, LoginDTO);
                        MRPSheet = ApplyCriteria(MRPSheet, LoginDTO.UserCriteriaDTO, LoginDTO);

                        TotalCount = GenericFrameDAL.TotalCount(MRPSheet, LoginDTO, false);
                    }

                    // Reached only on the count path after building the item-wise or grouped
                    // query. The JSON branch and the parent-only count return before this line.
                    GenericLazyLoadingFrameDAL.Commit();
                    return Convert.ToString(TotalCount);
                }
            }
            catch (Exception ex)
            {
                // Rolls back only when the lazy-loading DAL was actually created, then rethrows
                // the exception to the caller.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Runs after every return and every throw, dropping the references to the objects
                // created at the start.
                ICommonFunctionFrameDAL = null;
                MRPRunDAL = null;
                GenericLazyLoadingFrameDAL = null;
                GenericFrameDAL = null;
                lstt = null;
            }
        }

        /// <summary>
        /// Leaves the HQL unchanged when CriteriaDTO is null. Otherwise the common function helper
        /// receives the HQL and a table of criteria names with their HQL paths. FromItem and ToItem
        /// share the item id path, and PeriodFromDate and PeriodToDate share PlannedDueDate, so
        /// both ends of a range target the same property.
        /// </summary>
        public String ApplyCriteria(System.String Hql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with an HQL path. The paths assume the
                    // aliases mrprundetail and mrpaction, so any query passed here must declare
                    // both aliases.
                    string[,] paramMapping = {
        { "ItemId", "mrprundetail.PlanItem.Id" },
        { "CategoryId", "mrprundetail.PlanItem.Category.Id" },
        { "SubCategoryId", "mrprundetail.PlanItem.SubCategory.Id" },
        { "GroupId", "mrprundetail.PlanItem.ItemGroup.Id" },
        { "BrandId", "mrprundetail.PlanItem.ItemBrand.Id" },
        { "ModelId", "mrprundetail.PlanItem.Model.Id" },
        { "FromItem", "mrprundetail.PlanItem.Id" },
        { "ToItem", "mrprundetail.PlanItem.Id" },
        { "MakrOrBuy", "mrprundetail.PlanItem.IsMakeOrBuy" },
        { "PlanType", "mrpaction.PlanType" },
        { "ActionType", "mrpaction.ActionType" },
        { "MrpRunId", "mrprundetail.MRPRun.Id" },
        { "PeriodFromDate", "mrpaction.PlannedDueDate" },
        { "PeriodToDate", "mrpaction.PlannedDueDate" }
                                 };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, paramMapping, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Works like ApplyCriteria, but its mapping has no MrpRunId, PeriodFromDate or
        /// PeriodToDate rows, so those criteria names are not mapped here.
        /// </summary>
        public String ApplyCriterias(System.String Hql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    string[,] paramMapping = {
        { "ItemId", "mrprundetail.PlanItem.Id" },
        { "CategoryId", "mrprundetail.PlanItem.Category.Id" },
        { "SubCategoryId", "mrprundetail.PlanItem.SubCategory.Id" },
        { "GroupId", "mrprundetail.PlanItem.ItemGroup.Id" },
        { "BrandId", "mrprundetail.PlanItem.ItemBrand.Id" },
        { "ModelId", "mrprundetail.PlanItem.Model.Id" },
        { "FromItem", "mrprundetail.PlanItem.Id" },
        { "ToItem", "mrprundetail.PlanItem.Id" },
        { "MakrOrBuy", "mrprundetail.PlanItem.IsMakeOrBuy" },
        { "PlanType", "mrpaction.PlanType" },
        { "ActionType", "mrpaction.ActionType" }
                                 };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, paramMapping, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Completion handler for an asynchronous MRP run process. An error is logged at ERROR,
        /// while cancellation and normal completion are logged at DEBUG. If writing the log fails,
        /// that failure is logged and rethrown.
        /// </summary>
        private void getresulMRPRunProcess_Completed(System.Object sender, AsyncFuncCompletedEventArgs<System.Boolean> e)
        {

            Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO LoggingDTO = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();

            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.DEBUG, null);
                }
                else
                {
                    LoggingDTO.Write("MRPRunProcess  Finsihed>>", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.DEBUG, null);
                }
            }
            catch (Exception ex)
            {
                LoggingDTO.Write(ex.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.DEBUG, null);
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Same handling as the single-run handler, for the combined MRP run process; only the
        /// completion message differs.
        /// </summary>
        private void getresulCombinedMRPRunProcess_Completed(System.Object sender, AsyncFuncCompletedEventArgs<System.Boolean> e)
        {

            Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO LoggingDTO = new Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO();

            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.DEBUG, null);
                }
                else
                {
                    LoggingDTO.Write("Combined MRPRunProcess  Finsihed>>", Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.DEBUG, null);
                }
            }
            catch (Exception ex)
            {
                LoggingDTO.Write(ex.Message, Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.DEBUG, null);
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }


        /// <summary>
        /// With Count false, returns the requested page of the MRP working report as JSON. With
        /// Count true, it calls the same DAL method in count mode and returns NumberOfRecords from
        /// the first row. An empty list in count mode makes the [0] index throw.
        /// </summary>
        public string GetMRPRunDetails(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            TalraVia.CustomCode.MRPRun.IMRPRunDAL MRPRunDAL = new MRPRunDAL();
            try
            {
                string reportjson = "";
                if (Count == false)
                {
                    List<MRPRunDetailReportDTO> MRPRunDetailReport = MRPRunDAL.GetMRPWorkingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    reportjson = ICommonFunctionFrameDAL.SerializeJson<System.Collections.Generic.List<TalraVia.DTO.MRPRun.MRPRunDetailReportDTO>>(MRPRunDetailReport);
                }
                else
                {
                    List<MRPRunDetailReportDTO> MRPRunDetailReport = MRPRunDAL.GetMRPWorkingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    reportjson = MRPRunDetailReport[0].NumberOfRecords.ToString();
                }
                return reportjson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                MRPRunDAL = null;
            }
        }
        /// <summary>
        /// Only the Count false path queries the DAL, and it always passes false. With Count true,
        /// the method returns "0" without querying.
        /// </summary>
        public string GetShortageReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            TalraVia.CustomCode.MRPRun.IMRPRunDAL MRPRunDAL = new MRPRunDAL();
            try
            {
                string reportjson = "";
                if (Count == false)
                {
                    IList<MrpRunShortageReportDTO> ShortageReportData = MRPRunDAL.GetShortageReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    reportjson = ICommonFunctionFrameDAL.SerializeJson<IList<MrpRunShortageReportDTO>>(ShortageReportData);
                }
                else
                {
                    reportjson = "0";
                }
                return reportjson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                MRPRunDAL = null;
            }
        }
        /// <summary>
        /// Same shape as GetShortageReport: the DAL is queried only when Count is false, and a
        /// count request returns "0".
        /// </summary>
        public string GetStageWiseShortageReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            TalraVia.CustomCode.MRPRun.IMRPRunDAL MRPRunDAL = new MRPRunDAL();
            try
            {
                string reportjson = "";
                if (Count == false)
                {
                    IList<MrpRunShortageReportDTO> ShortageReportData = MRPRunDAL.GetStageWiseShortageReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    reportjson = ICommonFunctionFrameDAL.SerializeJson<IList<MrpRunShortageReportDTO>>(ShortageReportData);
                }
                else
                {
                    reportjson = "0";
                }
                return reportjson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                MRPRunDAL = null;
            }
        }
        /// <summary>
        /// Same shape as the shortage reports, returning worksheet rows as shortage report DTOs in
        /// JSON. A count request returns "0" without querying.
        /// </summary>
        public string GetMRPWorkSheet(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            TalraVia.CustomCode.MRPRun.IMRPRunDAL MRPRunDAL = new MRPRunDAL();
            try
            {
                string reportjson = "";
                if (Count == false)
                {
                    IList<MrpRunShortageReportDTO> ShortageReportData = MRPRunDAL.GetMRPWorkSheet(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    reportjson = ICommonFunctionFrameDAL.SerializeJson<IList<MrpRunShortageReportDTO>>(ShortageReportData);
                }
                else
                {
                    reportjson = "0";
                }
                return reportjson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                MRPRunDAL = null;
            }
        }
    }
}
