/*
 * Reads the data an MRP run needs: opening stock per item, BOM component rows for explosion, and
 * the workbench list of run details with their planned actions. Each reader builds an HQL or SQL
 * string and passes it with name and value arrays through ChangedByNamedParam. It then runs the
 * result through a GenericNhibernateFrameDAL created inside that call, so no query state is shared
 * between calls. Comma-separated item id lists go through ToIdList before they reach a query.
 * ApplyCriteria adds criteria filters to the workbench queries before their Order by is appended,
 * and DeleteMRPRunDetails only returns a delete statement for the caller to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Globalization;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO;
using TalraVia.DTO.MRPRun;
using TalraVia.Poco;
using TalraVia.DTO.Stock;
using TalraVia.DTO.BOM;
using TalraVia.DTO.Item;

namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {
        /// <summary>
        /// Method to get the opening stock
        /// </summary>
        /// <param name="ItemIds"></param>
        /// <param name="FromDate"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>

        public List<StockLedgerDTO> GetOpeningStockForMRPProcess(string ItemIds, DateTime FromDate, LoginDTO LoginDTO)
        {
            // Sums each item's stock movements dated before FromDate in the login's work OU into
            // one opening quantity per item. A row with StockPostType 0 adds its GoodQuantity and
            // any other post type subtracts it, so rows of type 0 with 100 and type 1 with 30 give
            // 70. An item with no matching ledger rows gets no result row at all.
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = " ";
                Hql = @"Select  
     sum(case stockledger.StockPostType when 0 then stockledger.GoodQuantity else (-1*stockledger.GoodQuantity) End) as StockLedgerGoodQuantity, 
     stockledger.Item.Id as ItemId,  
     stockledger.Item.Name as ItemName  
 from   
     StockLedger stockledger 
 where  
     1=1  
     and stockledger.Item.Id In (:itemids)  
     and stockledger.StockLedgerDate < ':fromdate'  
     and stockledger.OU.Id= :ouid  
 Group By   
     stockledger.Item.Id,  
     stockledger.Item.Name  
"; string[] paramname = { "itemids", "fromdate", "ouid" };
                // Ids are normalised by ToIdList while this array is built, so a non-numeric id
                // throws here before any query runs; the date uses the yyyy/MM/dd pattern.
                object[] objval = { ToIdList(ItemIds), FromDate.ToString("yyyy/MM/dd"), LoginDTO.WorkOUId };
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramname, objval);
                return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<StockLedgerDTO>(Hql, LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Setting the locals to null only drops this method's references; the list
                // produced by the return statement is still what the caller receives.
                GenericNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// Method to get the bom explosion
        /// </summary>
        /// <param name="ItemIds"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>

        public List<BOMMRPDTO> GetBOMExplosionDetails(string ItemIds, LoginDTO LoginDTO)
        {
            // Returns the component rows below level 0 for the listed production items' BOMs with
            // Status 1 and IsDefaultVersion 0, each with FinalQuantity as stored. Both the
            // production item and the component must have MasterPlanMethod 0, and rows whose
            // component Id is -1 are skipped. The overload taking one item id reads level 0
            // instead and scales the quantities.
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = " ";
                Hql = @"Select  
     bom.BOMProductionItem.Id as ItemId,  
     bom.BOMProductionItem.Name as ItemName,  
     bomdetail.BOMDetailItem.IsMakeOrBuy as MakeOrBuy,  
     bom.BOMProductionItem.MasterPlanMethod as ItemMasterPlanMethod,  
     bomdetail.BOMDetailItem.Id as DetailItemId,  
     bomdetail.BOMDetailItem.Name as DetailItemName,  
     bomdetail.BOMDetailItem.LeadTime as DetailItemLeadTime,  
     bomdetail.BOMDetailItem.LotSize as DetailItemLotSize,  
     bomdetail.Level as DetailItemLowLevelCode,  
     bomdetail.BOMDetailItem.MasterPlanMethod as DetailItemMasterPlanMethod,  
     bomdetail.FinalQuantity as FinalQuantity,  
     bomdetail.SKU.Id as SKUId  
 from   
     BOMDetail bomdetail, BOM bom 
 where  
     1=1  
     and bomdetail.BOMDetailBOM.Id=bom.Id 
     and bomdetail.BOMDetailItem.Id <> -1 
     and bom.BOMProductionItem.MasterPlanMethod = 0 
     and bomdetail.BOMDetailItem.MasterPlanMethod = 0 
     and bom.Status = 1 
     and bom.IsDefaultVersion = 0 
      and bomdetail.Level>0 and bom.BOMProductionItem.Id In (:itemids)  
"; string[] paramname = { "itemids" };
                object[] objval = { ToIdList(ItemIds) };
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramname, objval);
                return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<BOMMRPDTO>(Hql, LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Explodes one production item for a planned order release quantity. It first picks one
        /// BOM, then reads that BOM's level 0 component rows with FinalQuantity multiplied by
        /// PlanOrderReleaseQuantity, so a component with FinalQuantity 2 and a release quantity of
        /// 50 comes back as 100. When the first query returns no rows, the method returns an empty
        /// list rather than null.
        /// </summary>
        public List<BOMMRPDTO> GetBOMExplosionDetails(int ItemId, double PlanOrderReleaseQuantity, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = " ";
                string[] paramname = { "itemid", "por" };
                object[] objval = { ItemId, PlanOrderReleaseQuantity };
                // The highest active default-version BOM Id for the item picks the BOM used below.
                // The 'por' value is also in the parameter list but this query has no such placeholder.
                Hql = @"Select Max(bom.Id) as Id from BOM bom where  bom.BOMProductionItem.Id In (:itemid) and bom.Status = 1 and bom.IsDefaultVersion = 0 
"; Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramname, objval);
                List<Poco.BOM> BOMs = GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<Poco.BOM>(Hql, LoginDTO, -1, -1, null);
                List<BOMMRPDTO> BOMMRPDTOs = new List<BOMMRPDTO>();
                // The component query runs only when the BOM lookup returned at least one row, and
                // then only BOMs[0].Id is used.
                if (BOMs.Count > 0)
                {
                    Hql = @"Select  
     bom.BOMProductionItem.Id as ItemId,  
     bom.BOMProductionItem.Name as ItemName,  
     bomdetail.BOMDetailItem.IsMakeOrBuy as MakeOrBuy,  
     bom.BOMProductionItem.MasterPlanMethod as ItemMasterPlanMethod,  
     bomdetail.BOMDetailItem.Id as DetailItemId,  
     bomdetail.BOMDetailItem.Name as DetailItemName,  
     bomdetail.BOMDetailItem.LeadTime as DetailItemLeadTime,  
     bomdetail.BOMDetailItem.LotSize as DetailItemLotSize,  
     bomdetail.Level as DetailItemLowLevelCode,  
     bomdetail.BOMDetailItem.MasterPlanMethod as DetailItemMasterPlanMethod,  
     (bomdetail.FinalQuantity*:por) as FinalQuantity,  
      bomdetail.SKU.Id as SKUId  
 from   
     BOMDetail bomdetail, BOM bom 
 where  
     1=1  
     and bomdetail.BOMDetailBOM.Id=bom.Id 
     and bomdetail.BOMDetailItem.Id <> -1 
     and bom.BOMProductionItem.MasterPlanMethod = 0 
     and bomdetail.BOMDetailItem.MasterPlanMethod = 0 
     and bom.Status = 1 
     and bom.IsDefaultVersion = 0 
      and bomdetail.Level=0 and bom.BOMProductionItem.Id In (:itemid)  
";
                    // The chosen BOM Id is appended to the where text so only that BOM's rows come
                    // back, even if the item has several qualifying BOMs. It is added before
                    // ChangedByNamedParam so the whole string, including :por in the select list,
                    // goes through it in one pass.
                    Hql = Hql + " and bom.Id=" + BOMs[0].Id.ToString() + "";
                    Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramname, objval);
                    BOMMRPDTOs = GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<BOMMRPDTO>(Hql, LoginDTO, -1, -1, null);
                }
                return BOMMRPDTOs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// Method to build the delete query for MRPRun Details based on MRPRunId
        /// </summary>
        /// <param name="MRPRunId"></param>
        /// <returns></returns>
        public string DeleteMRPRunDetails(int MRPRunId)
        {
            // Builds the statement only and executes nothing, so the caller must run the returned
            // text. For MRPRunId 42 it returns DELETE FROM TMRPRUNDETAILS WHERE MRPRUNID='42'
            // followed by a trailing space.
            try
            {

                return "DELETE FROM TMRPRUNDETAILS WHERE MRPRUNID='" + MRPRunId.ToString() + "' ";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the MRP workbench list for one master schedule and MRP. ItemWise 1 returns one
        /// row per run detail and action with material cost attached, and ItemWise 0 returns one
        /// grouped row per run, item, SKU and UOM. Any other ItemWise value leaves the list empty.
        /// Type is passed as the plan method and make-or-buy filter. The criteria fields status,
        /// partyid, mrprunid and onlyparent shape the filters, and onlyparent 0 with Type 0 trims
        /// the result to parent items from the master schedule details.
        /// </summary>
        public List<WorkBenchDTO> GetWorkBenchDetail(int MasterScheduleId, int MRPId, int Type, int ItemWise, int OuId, CriteriaDTO CriteriaDTO, Int32 FirstNumber, Int32 MaxResult, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IList<ItemDTO> ItemDTOs = new List<ItemDTO>();
            List<WorkBenchDTO> WorkBenchDTO = new List<WorkBenchDTO>();
            try
            {
                string Hql = " ";
                int makeorbuy = 0; ;
                string policyTypeDetails = "";
                int partyId = -1;
                if (Type == 0)
                {
                    makeorbuy = 0;
                }
                else
                {
                    makeorbuy = 1;
                }
                string statusCondition = "";
                // These starting values mean no filter: status -2 adds no PlanStatus condition,
                // partyId -1 adds no party join, and onlyParent 1 leaves the parent-item
                // restriction off.
                int status = -2;
                int MRPRunId = -1;
                int onlyParent = 1;
                if (CriteriaDTO != null)
                {
                    // Only the first criteria section is scanned. Field names are lower-cased
                    // before comparison, so StatUS matches status. A field given more than once
                    // keeps its last value, and a value that is not an integer makes
                    // Convert.ToInt32 throw.
                    for (int count = 0; count < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; count++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[count].FieldName.ToLower() == "status")
                        {
                            status = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[count].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[count].FieldName.ToLower() == "partyid")
                        {
                            partyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[count].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[count].FieldName.ToLower() == "mrprunid")
                        {
                            MRPRunId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[count].FieldValue);
                        }
                        if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[count].FieldName.ToLower() == "onlyparent")
                        {
                            onlyParent = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[count].FieldValue);
                        }
                    }
                }
                string Query = "";
                // Parent item list: the run's master schedule detail items with source type 0, 1
                // or 5, itemortemplate 0, and remarks not containing BOM. The ids are put in by
                // plain string replacement, and the query names tables and columns rather than
                // entity paths.
                if(onlyParent==0 && Type==0)
                {
                    Query = @"SELECT a.ItemId as ItemId
            FROM   mmasterscheduledetail a,
                   mitem b
            WHERE  masterscheduleid = :masterscheduleid
                   AND a.mrprunid=:mrprunid
                   AND a.sourcetype IN ( 0, 1, 5 )
                   AND a.itemid = b.itemid
                   AND b.itemortemplate = 0
                   AND remarks NOT LIKE '%BOM%'";
                    Query = Query.Replace(":masterscheduleid",MasterScheduleId.ToString());
                    Query = Query.Replace(":mrprunid", MRPRunId.ToString());

                    ItemDTOs = GenericNhibernateFrameDAL.ExceuteSelectQuery<ItemDTO>(Query, LoginDTO, -1, -1, null);
                    // The caller's FirstNumber and MaxResult are overwritten with -1, the value
                    // the other full-list queries here pass, so the workbench query below gets -1
                    // rather than the caller's values before the parent filter trims its result.
                    FirstNumber = -1;
                    MaxResult = -1;
                }

                if (status != -2)
                {
                    // Status -1 widens the filter to PlanStatus 0, 1 and 3, while any other value
                    // filters on that one status; for example, 2 gives in(2).
                    if (status == -1)//all
                    {
                        statusCondition = "and mrpaction.PlanStatus in(0,1,3)";
                    }
                    else
                    {
                        statusCondition = "and mrpaction.PlanStatus in(" + status + ")";
                    }
                }
                string newPartyTables = "";
                string newPartyTablesCondition = "";
                string partySelectionFields = "";
                // A party filter restricts actions to that party and adds Party and PartyBranch to
                // the from list, joined only to branches of Type 0. The ItemWise query also gets
                // four party columns in its select list. Without a party these strings stay empty,
                // so the select list runs straight from the transaction type columns to the
                // alternate BOM columns.
                if (partyId != -1)
                {
                    policyTypeDetails = " and  mrpaction.Party.Id in(" + partyId + ") and mrpaction.Party.Id=party.Id and mrpaction.PartyBranch.Id=partybranch.Id";
                    newPartyTables = " ,Party party,PartyBranch partybranch";
                    newPartyTablesCondition = @" and party.Id=partybranch.PartyBranchParty.Id and partybranch.Type=0
";
                    partySelectionFields = @"     case when mrpaction.Party.Id is null then -1 else party.Id End as PartyId, 
     case when mrpaction.Party.Name is null then '' else party.Name End as PartyName, 
     case when mrpaction.PartyBranch.Id is null then -1 else partybranch.Id End as PartyBranchId, 
     case when mrpaction.PartyBranch.Name is null then '' else partybranch.Name End as PartyBranchName, 
";
                }
                IList<WorkBenchDTO> WorkBenchDTOs = new List<WorkBenchDTO>();
                if (ItemWise == 1)//Item Wise
                {
                    var WorkBenchs = new List<WorkBenchDTO>();
                    // The case expressions turn null action fields into -1, an empty string or 0.
                    // NetRequirement is ImplementedQuantity unless that is 0, in which case
                    // PlannedQuantity is used. When NestingPlanId is -1 the item columns come from
                    // the plan item; otherwise they come from the nesting plan, whose Code fills
                    // both ItemCode and ItemName. The or itemou.Id = -1 branches let the ItemOU
                    // row with Id -1 pass the OU and plan method tests.
                    Hql = @"Select  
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
                    // Names and values are paired by index, so a new placeholder needs its name
                    // and its value at the same position in both arrays.
                    string[] paramname = { "masterscheduleid", "mrpid", "makeorbuy", "replacefield", "OuId", "planmethod", "partyreplace", "newpartytables", "newreplacecondition", "partyselectionfields", "mrprunid" };
                    object[] objval = { MasterScheduleId, MRPId, makeorbuy, statusCondition, OuId, Type, policyTypeDetails, newPartyTables, newPartyTablesCondition, partySelectionFields, MRPRunId };
                    Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramname, objval);
                    // The request's criteria are applied first and the user's own criteria second,
                    // both before the Order by text is appended.
                    Hql = ApplyCriteria(Hql, CriteriaDTO, LoginDTO);
                    Hql = ApplyCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    Hql = Hql + @"Order by  mrpaction.PlannedDueDate, mrprundetail.PlanItem.Code asc";
                    WorkBenchDTOs = GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<WorkBenchDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);

                    // SQL cost lookup for every action in the run. The outer apply takes the
                    // highest PRODUCTCOSTID of type 0 for the action's plan item in this OU whose
                    // TODATE falls on or before the last day of the action's due month. The left
                    // join then brings in that row's TOTALCOST. The nested DATEADD and DATEDIFF
                    // expression yields that last day of the month.
                    string ItemsTotalCost = @"select
c.TOTALCOST as MaterialTotalCost,c.ITEMID as ItemId,mrpaction.PLANNEDDUEDATE as PlannedDueDate
from
Tmrpaction mrpaction  
outer apply (select MAX(PRODUCTCOSTID)PRODUCTCOSTID,ITEMID from MPRODUCTCOST where OUID=:ouid and TYPE=0 and 
ITEMID=mrpaction.PLANITEMID  and TODATE<=DATEADD(d, -1, DATEADD(m, DATEDIFF(m, 0, mrpaction.PLANNEDDUEDATE) + 1, 0)) group by ITEMID) b
left outer join  MPRODUCTCOST c on(b.PRODUCTCOSTID=c.PRODUCTCOSTID)
where 1=1 
and mrpaction.MRPRUNID=:mrprunid";
                    string[] paramnames = { "ouid", "mrprunid" };
                    object[] objvals = { OuId, MRPRunId };
                    ItemsTotalCost = CommonFunctionFrameDAL.ChangedByNamedParam(ItemsTotalCost, paramnames, objvals);
                    var ItemsTotalCosts = GenericNhibernateFrameDAL.ExceuteSelectQuery<WorkBenchDTO>(ItemsTotalCost, LoginDTO, -1, -1, null);
                    // The first cost row for the same item and due-date month is used. Rows without a cost are
                    // still kept with MaterialTotalCost left unchanged.
                    for (int i = 0; i < WorkBenchDTOs.Count; i++)
                    {
                        // Matching uses the item and the year and month of PlannedDueDate only, so
                        // a detail due on the 15th and a cost row due on the 2nd of the same month
                        // and year match. ItemsTotalCosts is copied into a new list for every
                        // detail.
                        var itemCost = ItemsTotalCosts.ToList().FindAll(Workbench => Workbench.ItemId == WorkBenchDTOs[i].ItemId && Workbench.PlannedDueDate.Year == WorkBenchDTOs[i].PlannedDueDate.Year && Workbench.PlannedDueDate.Month == WorkBenchDTOs[i].PlannedDueDate.Month);
                        if (itemCost.Count != 0)
                        {
                            WorkBenchDTOs[i].MaterialTotalCost = itemCost[0].MaterialTotalCost;
                            WorkBenchs.Add(WorkBenchDTOs[i]);
                        }
                        else
                        {
                            WorkBenchs.Add(WorkBenchDTOs[i]);
                        }
                    }
                    // Every detail is added exactly once, so order and count match the query
                    // result and only MaterialTotalCost may differ.
                    WorkBenchDTOs = WorkBenchs;
                }
                if (ItemWise == 0)
                {
                    #region<Lazy Loading>

                    // This is the grouped item list. Unlike the ItemWise query, it requires an
                    // exact ItemOU match.
                    Hql = @"Select  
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

                    // Grouping collapses the actions of each run, item, SKU and UOM into one row,
                    // so this list carries no action, party or cost columns. It uses the same
                    // status and party filter pieces as the ItemWise query but no party select
                    // fields, and its rows are ordered by item code after both criteria passes.
                    string[] paramname = { "masterscheduleid", "mrpid", "makeorbuy", "replacefield", "OuId", "planmethod", "partyreplace", "newpartytables", "newreplacecondition" };
                    object[] objval = { MasterScheduleId, MRPId, makeorbuy, statusCondition, OuId, Type, policyTypeDetails, newPartyTables, newPartyTablesCondition };
                    Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramname, objval);
                    Hql = ApplyCriteria(Hql, CriteriaDTO, LoginDTO);
                    Hql = ApplyCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    Hql = Hql + @"Order by  mrprundetail.PlanItem.Code asc";
                    WorkBenchDTOs = GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<WorkBenchDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);
                    #endregion

                }
                if(onlyParent==0 && Type==0){                    
                    for (int i = 0; i < ItemDTOs.Count; i++)
                    {
                        // Parent items are walked in the order the master schedule query returned
                        // them, and each one's workbench rows are flagged IsOnlyParent 0 and
                        // appended. Rows for items not in the list are dropped, and an item listed
                        // twice has its rows added twice. For example, parents 5 then 9 give all
                        // rows for item 5 followed by all rows for item 9.
                        var WorkBenchDtos = WorkBenchDTOs.ToList().FindAll(Workbench => Workbench.ItemId == ItemDTOs[i].ItemId);
                        for(int j=0;j<WorkBenchDtos.Count; j++)
                        {
                            WorkBenchDtos[j].IsOnlyParent = 0;
                            WorkBenchDTO.Add(WorkBenchDtos[j]);
                        }
                    }
                }
                else
                {
                    // Without the parent restriction, rows are returned in the order the chosen
                    // query produced them.
                    WorkBenchDTO = WorkBenchDTOs.ToList();
                }
                return WorkBenchDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The return value is already taken when this block runs, so nulling WorkBenchDTO
                // does not change what the caller receives.
                GenericNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
                ItemDTOs = null;
                WorkBenchDTO = null;
            }
        }

        /// <summary>
        /// Normalises a comma-separated id list. Empty entries are dropped, and each remaining
        /// entry is trimmed, parsed as a long with invariant culture and written back, so " 12,
        /// 007,,3" becomes "12,7,3". A null input is returned unchanged. Any entry that is not an
        /// integer, such as "7a", makes long.Parse throw.
        /// </summary>
        private static string ToIdList(string ItemIds)
        {
            if (ItemIds == null)
            {
                return ItemIds;
            }
            string[] parts = ItemIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join(",", parts.Select(p => long.Parse(p.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Maps criteria field names to the query paths they filter and passes that table, the
        /// criteria and the login to the common ApplyCriteria; its result replaces Hql. A null
        /// CriteriaDTO returns Hql as given. The paths use the mrprundetail and mrpaction aliases,
        /// which both workbench queries define. FromItem and ToItem share the plan item id, and
        /// PeriodFromDate and PeriodToDate share PlannedDueDate.
        /// </summary>
        public string ApplyCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {               

                if (CriteriaDTO != null)
                {
                    string[,] parameters = 
								{                            
                                    {"ItemId","mrprundetail.PlanItem.Id"},
                                    {"CategoryId","mrprundetail.PlanItem.Category.Id"},
                                    {"SubCategoryId","mrprundetail.PlanItem.SubCategory.Id"},
                                    {"GroupId","mrprundetail.PlanItem.ItemGroup.Id"},
                                    {"BrandId","mrprundetail.PlanItem.ItemBrand.Id"},
                                    {"ModelId","mrprundetail.PlanItem.Model.Id"},
                                    {"FromItem","mrprundetail.PlanItem.Id"},
                                    {"ToItem","mrprundetail.PlanItem.Id"},
                                    {"MakrOrBuy","mrprundetail.PlanItem.IsMakeOrBuy"},
                                    {"PlanType","mrpaction.PlanType"},
                                    {"ActionType","mrpaction.ActionType"},
                                    {"MrpRunId","mrprundetail.MRPRun.Id"},                                    
                                    {"PeriodFromDate","mrpaction.PlannedDueDate"},
                                    {"PeriodToDate","mrpaction.PlannedDueDate"},

								};

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, parameters, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
            return Hql;
        }
    }
}
