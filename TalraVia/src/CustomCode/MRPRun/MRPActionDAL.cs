/*
 * Produces three MRP action reports from a run's planned actions, each as either one page of rows
 * or a total count. Each Get method checks the criteria, builds one query string, passes it
 * through its own ApplyCriteria method twice (first with the caller's criteria, then with the user
 * criteria carried on the login), appends an order by clause and hands the text to the generic
 * frame DAL. The first two queries use mapped entities with property paths such as
 * mrpaction.PlanItem.Id, while the third names tables and columns directly and goes through the
 * SQL select and count calls. Where a run id or MRP id is needed, it is read from the first
 * criteria section and substituted for a named placeholder. Nothing is shared between calls: each
 * method creates its helpers and drops them in its finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using TalraVia.DTO.MRP;
using System.Data.SqlClient;
using TalraVia.DTO;
using TalraVia.DTO.MRPRun;
using TalraVia.CustomCode.MRPRun;


namespace TalraVia.CustomCode.MRPRun
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of report calls; each method builds
    /// everything it uses locally.
    /// </summary>
    public class MRPActionDAL : IMRPActionDAL
    {
        #region Getting Data
        /// <summary>
        /// Returns the actions of one MRP run with item, purchase unit and OU lead time, numeric
        /// codes turned into text, sorted by item code. With Count false the result is the page
        /// starting at FirstNumber with at most MaxResult rows. With Count true it is a single DTO
        /// whose NumberOfRecords holds the total row count for the same filtered query.
        /// </summary>
        public List<MRPActionDetailReportDTO> GetMRPActionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            // Created per call and set to null in finally; the finished query text is the only
            // thing passed to it.
            IGenericFrameDAL IGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object or an empty section list is rejected before any query
                // text is built; a null SectionCriteriaList would surface as a
                // NullReferenceException instead.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // Both ids start empty so the check below can detect a missing run id; MRPId may
                // stay empty here because this report only requires the run.
                string MRPRunId = "", MRPId = "";
                if (CriteriaDTO == null)
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                // Only the first section is scanned. Field names are compared in lower case, so
                // MRPRunId, mrprunid and MRPRUNID all match; there is no break, so if a name
                // occurs twice the last value wins. A null FieldValue becomes an empty string
                // through Convert.ToString and then fails the run id check.
                for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "mrprunid")
                        MRPRunId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "mrpid")
                        MRPId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                }
                // Without a run id the :mrprunid placeholder in the query would have no value to
                // receive, so the call stops here with a NotFoundException.
                if (MRPRunId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0187);
                }
               
                string Query = "";
                Query = "";
                // Joins are written as where conditions, so they act as inner joins: an item with
                // no category, subcategory, brand, model, group, purchase unit or ItemOU row for
                // the MRP's OU yields no rows. The ItemOU join on mrp.OU.Id picks the lead time
                // for the OU the MRP belongs to. The CASE expressions turn codes into text; for
                // example PlannedAction 1 gives Release, and any value other than 0, 1 or 2 falls
                // through to Expedite. The where 1=1 keeps the clause valid whatever conditions
                // are appended after it.
                Query = "Select  \r\n" +
                "    mrpaction.PlanItem.Id as ItemId,\r\n" +
                "    item.Code as ItemCode,\r\n" +
                "    item.Name as ItemName,\r\n" +
                "    item.PurchaseUOM.Id as PurchaseUOMId,\r\n" +
                "    uom.Code as PurchaseUOMCode,\r\n" +
                "    uom.Name as PurchaseUOMName,\r\n" +
                "    item.LowestLevelInBOM as LowestLevelInBOM,\r\n" +
                "    itemou.LeadTime as LeadTime,\r\n" +
                "    case when  mrpaction.PlannedAction=0 then 'None' else case when  mrpaction.PlannedAction=1 then 'Release' else  case when  mrpaction.PlannedAction=2 then 'Cancel' else 'Expedite' end  end  end  as PlannedAction,\r\n" +
                "(CASE WHEN item.IsMakeOrBuy = 0 THEN 'Make' \r\n"+
                      " ELSE 'Buy' END) as Type,\r\n" +
                "    mrpaction.SlNo as SlNo,\r\n"+
                "(CASE WHEN mrpaction.PlanType=0 THEN 'PlannedOrder'\r\n"+
                     "  ELSE CASE WHEN mrpaction.PlanType=1 THEN 'PurchaseOrder'\r\n" +
                       "        ELSE CASE WHEN mrpaction.PlanType=2 THEN 'PR'\r\n" +
                       "                  ELSE 'WorkOrder' END END END) as PlanType,\r\n" +
                "    mrpaction.PlannedStartDate as PlannedStartDate,\r\n" +
                "    mrpaction.PlannedOrderDate as PlannedOrderDate,\r\n" +
                "    mrpaction.PlannedDueDate as PlannedDueDate,\r\n" +
                "    mrpaction.PlannedQuantity as PlannedQuantity,\r\n" +
                "    mrpaction.CompressionDays as CompressionDays,\r\n" +
                "(CASE WHEN mrpaction.IsFirmPlan=0 THEN 'Yes'\r\n"+
                     "  ELSE 'No' END) as IsFirmPlan,\r\n" +
                "    mrpaction.FirmDate as FirmDate,\r\n" +
                "    mrpaction.FirmQuantity as FirmQuantity,\r\n" +
                "  (case when  mrpaction.PlanStatus=0 then 'UnRelease' \r\n" +
                   "   else case when  mrpaction.PlanStatus=1 then 'ToBeRelease' \r\n" +
                        "else case when  mrpaction.PlanStatus=2 then 'Release' \r\n" +
                     " else 'OnHold' end end end) as PlanStatus,\r\n" +
                "    mrpaction.Remarks as Remarks\r\n" +
                " from   \r\n" +
                "    Item item, \r\n" +
                "    ItemOU itemou, \r\n" +
                "    UOM uom, \r\n" +
                "    ItemCategory itemcategory,\r\n" +
                "    ItemSubCategory itemsubcategory,\r\n" +
                "    ItemBrand brand,\r\n" +
                "    Model model,\r\n" +
                "    ItemGroup group,\r\n" +
                "    MRPAction mrpaction,\r\n" +
                "    MRPRun mrprun,\r\n" +
                "    MRP mrp\r\n" +
                " where 1=1 \r\n" +
       " and item.Id = mrpaction.PlanItem.Id\r\n" +
            "and item.Id = itemou.Item.Id\r\n" +
            "    and itemou.OU.Id = mrp.OU.Id\r\n" +
            "    and item.PurchaseUOM.Id = uom.Id\r\n" +
            "    and itemcategory.Id=item.Category.Id\r\n" +
            "    and itemsubcategory.Id=item.SubCategory.Id\r\n" +
            "    and brand.Id=item.ItemBrand.Id\r\n" +
            "    and model.Id=item.Model.Id\r\n" +
            "    and group.Id=item.ItemGroup.Id\r\n" +
            "    and mrpaction.MRPRun.Id=mrprun.Id\r\n" +
            "    and mrp.Id=mrprun.MRP.Id\r\n" +
            "    and mrprun.Id=:mrprunid\r\n" +
            "";
                
                // The caller's criteria are applied first and the login's user criteria second, so
                // both sets of conditions end up in the query. A null UserCriteriaDTO passes
                // through unchanged, but a null LoginDTO throws here.
                Query = ApplyCriteriaForMrpActionReports(Query, CriteriaDTO, LoginDTO);
                Query = ApplyCriteriaForMrpActionReports(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Names and values are paired by position, so the two arrays must stay aligned:
                // index 0 pairs mrprunid with the run id read above, and index 1 pairs mrpid with
                // MRPId.
                string[] Name = { "mrprunid", "mrpid"};
                object[] Value = { MRPRunId, MRPId};
                Query = ICommonFunctionFrameDAL.ChangedByNamedParam(Query, Name, Value);
                // Ordering is appended last, after all text that criteria application may add,
                // because a condition placed after order by would not be valid query text.
                Query += " order by \r\n";
                Query += "item.Code\r\n";
                // Both branches run the same filtered query text; only the framework call differs.
                if (Count == false)
                {
                    // Returns the page beginning at FirstNumber with up to MaxResult rows of the
                    // ordered query, typed as MRPActionDetailReportDTO.
                    return IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MRPActionDetailReportDTO>(Query, LoginDTO, FirstNumber, MaxResult,null);
                }
                else
                {
                    // The count is returned inside a one-element list so both branches share one
                    // return type. The number travels in NumberOfRecords of element 0, and the
                    // DTO's other properties stay at their defaults.
                    List<MRPActionDetailReportDTO> lstPlannedOrdersReportDTO = new List<MRPActionDetailReportDTO>();
                    MRPActionDetailReportDTO PlannedOrdersReportDTOTemp = new MRPActionDetailReportDTO();
                    int count = IGenericFrameDAL.TotalCount(Query, LoginDTO, false);
                    PlannedOrdersReportDTOTemp.NumberOfRecords = count;
                    lstPlannedOrdersReportDTO.Add(PlannedOrdersReportDTOTemp);
                    return lstPlannedOrdersReportDTO;
                }
            }
            catch (Exception ExceptionDetails)
            {

                throw ExceptionDetails;
            }
            finally
            {
                // Clears the local references on every exit path, whether the method succeeded or
                // threw.
                IGenericFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists actions joined to their MRPRunDetail row and adds the run detail's requirement
        /// figures, such as gross and net requirement, stock on hand, projected stock, planned
        /// receipts and releases, and WIP. Rows are sorted by lowest BOM level, then item code.
        /// Unlike the other reports it reads no run or MRP id, so which run's rows appear depends
        /// entirely on the criteria. The Count flag works as in GetMRPActionDetails.
        /// </summary>
        public List<MRPRunWithActionReportDTO> GetMRPRUNWITHAction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            IGenericFrameDAL IGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            try
            {
                // Same criteria checks as the other reports; no attribute is required beyond a
                // non-empty section list.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                string Query = "";
                Query = "";
                // Lead time comes from item rather than ItemOU, and no MRP or OU table is joined,
                // so there is no OU-specific value here. PlanStatus is returned as its raw number,
                // while PlanType, PlannedAction, Type and IsFirmPlan are turned into text. The
                // item must match both the action's and the run detail's plan item, and the
                // category, subcategory, brand, model and group joins are inner, so items lacking
                // any of them are left out.
                Query = "Select  \r\n" +
                "    mrpaction.PlanItem.Id as ItemId,\r\n" +
                "    item.Code as ItemCode,\r\n" +
                "    item.Name as ItemName,\r\n" +
                "    item.PurchaseUOM.Id as PurchaseUOMId,\r\n" +
                "    uom.Code as PurchaseUOMCode,\r\n" +
                "    uom.Name as PurchaseUOMName,\r\n" +
                "    item.LowestLevelInBOM as LowestLevelInBOM,\r\n" +
                "    item.LeadTime as LeadTime,\r\n" +
                "    case when  mrpaction.PlannedAction=0 then 'None' else case when  mrpaction.PlannedAction=1 then 'Release' else  case when  mrpaction.PlannedAction=2 then 'Cancel' else 'Expedite' end  end  end  as PlannedAction,\r\n" +
                "    (CASE WHEN item.IsMakeOrBuy = 0 THEN 'Make' \r\n" +
                      " ELSE 'Buy' END) as Type,\r\n" +
                "    mrprundetail.SlNo as SlNo,\r\n" +
                "    mrprundetail.RequiredPeriod as RequiredPeriod,\r\n" +
                "    mrprundetail.TotalGrossRequirement as TotalGrossRequirement,\r\n" +
                "    mrprundetail.SOH as SOH,\r\n" +
                "    mrprundetail.ScheduledReceipts as ScheduledReceipts,\r\n" +
                "    mrprundetail.ProjectedSOH as ProjectedSOH,\r\n" +
                "    mrprundetail.Allocation as Allocation,\r\n" +
                "    mrprundetail.NetRequirement as NetRequirement,\r\n" +
                "    mrprundetail.PlannedOrderReceipts as PlannedOrderReceipts,\r\n" +
                "    mrprundetail.PlannedOrderReleases as PlannedOrderReleases,\r\n" +
                "    mrprundetail.WIP as WIP,\r\n" +
                "    (CASE WHEN mrpaction.PlanType=0 THEN 'PlannedOrder'\r\n" +
                      " ELSE CASE WHEN mrpaction.PlanType=1 THEN 'PurchaseOrder'\r\n" +
                     "  ELSE CASE WHEN mrpaction.PlanType=2 THEN 'PR'\r\n" +
                       "     ELSE 'WorkOrder' END END END) as PlanType,\r\n" +
                "    mrpaction.PlannedStartDate as PlannedStartDate,\r\n" +
                "    mrpaction.PlannedOrderDate as PlannedOrderDate,\r\n" +
                "    mrpaction.PlannedDueDate as PlannedDueDate,\r\n" +
                "    mrpaction.PlannedQuantity as PlannedQuantity,\r\n" +
                "    mrpaction.CompressionDays as CompressionDays,\r\n" +
                "   (CASE WHEN mrpaction.IsFirmPlan=0 THEN 'Yes'\r\n" +
                    "   ELSE 'No' END) as IsFirmPlan,\r\n" +
                "    mrpaction.FirmDate as FirmDate,\r\n" +
                "    mrpaction.FirmQuantity as FirmQuantity,\r\n" +
                "    mrpaction.PlanStatus as PlanStatus,\r\n" +
                "    mrpaction.Remarks as Remarks\r\n" +
                " from   \r\n" +
                "    Item item, \r\n" +
                "    UOM uom, \r\n" +
                "    ItemCategory itemcategory,\r\n" +
                "    ItemSubCategory itemsubcategory,\r\n" +
                "    ItemBrand brand,\r\n" +
                "    Model model,\r\n" +
                "    ItemGroup group,\r\n" +
                "    MRPRunDetail mrprundetail,\r\n" +
                "    MRPAction mrpaction\r\n" +
                " where 1=1 \r\n" +
       " and item.Id = mrpaction.PlanItem.Id\r\n" +
            "    and mrprundetail.Id=mrpaction.MRPRunDetail.Id\r\n" +
            "    and item.PurchaseUOM.Id = uom.Id\r\n" +
            "    and itemcategory.Id=item.Category.Id\r\n" +
            "    and itemsubcategory.Id=item.SubCategory.Id\r\n" +
            "    and brand.Id=item.ItemBrand.Id\r\n" +
            "    and model.Id=item.Model.Id\r\n" +
            "    and group.Id=item.ItemGroup.Id" +
            "    and item.Id=mrprundetail.PlanItem.Id" +
            "";
                
                // The alias map for this report has entries for run detail fields such as
                // LowLevelCode and DemandType but none for a run or MRP id.
                Query = ApplyCriteriaForMrpRunWithActionReports(Query, CriteriaDTO, LoginDTO);
                Query = ApplyCriteriaForMrpRunWithActionReports(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                Query += " order by \r\n";
                // Ordering by LowestLevelInBOM first groups rows by BOM level, then by code within
                // a level; for example, every level 0 item comes before any level 1 item.
                Query += "item.LowestLevelInBOM,item.Code\r\n";
               
                if (Count == false)
                {
                    // Same paging call as in GetMRPActionDetails, typed for
                    // MRPRunWithActionReportDTO.
                    return IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MRPRunWithActionReportDTO>(Query, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    List<MRPRunWithActionReportDTO> lstPlannedOrdersReportDTO = new List<MRPRunWithActionReportDTO>();
                    MRPRunWithActionReportDTO PlannedOrdersReportDTOTemp = new MRPRunWithActionReportDTO();
                    // Counts the entity query with the same flag as GetMRPActionDetails, and the
                    // result is wrapped in a one-element list in the same way.
                    int count = IGenericFrameDAL.TotalCount(Query, LoginDTO, false);
                    PlannedOrdersReportDTOTemp.NumberOfRecords = count;
                    lstPlannedOrdersReportDTO.Add(PlannedOrdersReportDTOTemp);
                    return lstPlannedOrdersReportDTO;
                }
            }
            catch (Exception ExceptionDetails)
            {

                throw ExceptionDetails;
            }
            finally
            {
                IGenericFrameDAL = null;
              
            }
        }
        /// <summary>
        /// Lists one run's actions with run, run detail, item OU, unit, SKU, store and optional
        /// reference data, ordered by item code. Unlike GetMRPActionDetails it requires both
        /// MRPRunId and MRPId, and it returns rows only when the run belongs to that MRP. Because
        /// it is written against tables and columns, it uses the SQL select and SQL count calls of
        /// the frame DAL.
        /// </summary>
        public List<MRPRunWithActionReportDTO> GETMRPRunWithActionNew(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL IGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Both ids default to empty so the checks below can reject a missing value.
                string MRPRunId = "", MRPId = "";
          
                if (CriteriaDTO == null)
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                // Same lookup as in GetMRPActionDetails: first section only, names compared in
                // lower case, last match wins, and null values become empty strings.
                for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "mrprunid")
                        MRPRunId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "mrpid")
                        MRPId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                }
                if (MRPRunId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0187);
                }
                // Both ids are required here because the query binds :mrpid as well as :mrprunid;
                // an empty MRPId stops the call with its own message code.
                if (MRPId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0179);
                }
                string Query = "";
                Query = "";
                // PlannedQuantity shows the implemented quantity once one exists: planned 100 with
                // implemented 0 gives 100, and implemented 60 gives 60. The six LEFT JOIN tables
                // are optional, so an action with no alternate BOM, routing, allocation,
                // transaction type, task or party branch still appears with null names. The
                // comma-listed tables act as inner joins and must all match. Units come from the
                // item's stock unit rather than its purchase unit. PlanType text differs from the
                // other reports: 0 is Purchase Order and any value above 5 is Cancel.
                Query = "select \r\n"+
                  "tmrpaction.mrpactionid                     AS MRPActionId,\r\n"+
                  "tmrpaction.mrprunid                        AS MRPRunId,\r\n"+
                  "tmrprun.mrpdate                            AS MRPDate,\r\n"+
                  "tmrprun.type                               AS Type,\r\n"+
                  "tmrprundetails.lowlevelcode                AS LowLevelCode,\r\n"+
                  "tmrprundetails.totalgrossrequirement       AS TotalGrossRequirement,\r\n"+
                  "tmrprundetails.allocation                  AS Allocation,\r\n"+
                  "tmrprundetails.scheduledreceipts           AS ScheduledReceipts,\r\n"+
                  "tmrpaction.compressiondays                 AS CompressionDays,\r\n"+
                  "tmrpaction.alternatebomid                  AS AlternateBOMId,\r\n"+
                  "mbom.versionname                           AS VersionName,\r\n"+
                  "tmrpaction.alernateroutingid               AS AlternateRoutingId,\r\n"+
                  "mrouting.routingname                       AS RoutingName,\r\n"+
                  "CASE\r\n" +
                    "WHEN tmrpaction.implementedquantity = 0 THEN tmrpaction.plannedquantity\r\n" +
                    "ELSE tmrpaction.implementedquantity\r\n" +
                  "END                                        PlannedQuantity,\r\n"+
                  "tmrpaction.planitemid                      AS PlanItemId,\r\n"+
                  "mitem.itemcode                             AS ItemCode,\r\n"+
                  "mitem.itemname                             AS ItemName,\r\n"+
                  "mitemou.ismakeorbuy                        AS IsMakeOrBuy,\r\n"+
                  "mitemou.leadtime                           AS LeadTime,\r\n"+
                  "mitemou.lotsize                            AS LotSize,\r\n"+
                  "muom.uomcode                               AS UOMCode,\r\n"+
                  "muom.uomname                               AS UOMName,\r\n"+
                  "tmrpaction.planskuid                       AS PlanSKUId,\r\n"+
                  "msku.skucode                               AS SKUCode,\r\n"+
                  "msku.skuname                               AS SKUName,\r\n"+
                  "tmrpaction.isfirmplan                      AS IsFirmPlan,\r\n"+
                  "tmrpaction.plannedstartdate                AS PlannedStartDate,\r\n"+
                  "tmrpaction.plannedorderdate                AS PlannedOrderDate,\r\n"+
                  "tmrpaction.plannedduedate                  AS PlannedDueDate,\r\n"+
                  "tmrpaction.plantype                        AS PlanType,\r\n"+
                 "tmrpaction.plannedaction                   AS PlannedAction,\r\n"+
                  "tmrpaction.planstatus                      AS PlanStatus,\r\n"+
                  "tmrpaction.releasetype                     AS ReleaseType,\r\n"+
                  "tmrpaction.remarks                         AS Remarks,\r\n"+
                  "tmrpaction.implementedquantity             AS ImplementedQuantity,\r\n"+
                  "mstore.storename                           AS StoreName,\r\n"+
                  "tmrpaction.allocationid                    AS AllocationId,\r\n"+
                  "mallocation.allocationname                 AS AllocationName,\r\n"+
                  "tmrpaction.taskid                          AS TaskId,\r\n"+
                  "ttask.taskname                             AS TaskName,\r\n"+
                  "tmrpaction.releasebiztransactiontypeid     AS ReleaseBIZTransactionTypeId,\r\n"+
                  "mbiztransactiontype.biztransactiontypename AS BIZTransactionTypeName,\r\n"+
                  "mitemou.safetydays                         AS SafetyDays,\r\n"+
                  "mpartybranch.partybranchcode               AS PartyBranchCode,\r\n"+
                  "mpartybranch.partybranchname               AS PartyBranchName,\r\n" +
                    "case when tmrpaction.plantype  = 0  then 'Purchase Order' \r\n" +
                    " when tmrpaction.plantype  = 1  then 'Purchase Requistion' \r\n" +
                    " when tmrpaction.plantype  = 2  then 'Indent' \r\n" +
                    " when tmrpaction.plantype  = 3  then 'Work Order' \r\n" +
                    " when tmrpaction.plantype  = 4  then 'Schedule In' \r\n" +
                    " when tmrpaction.plantype  = 5  then 'Schedule Out' \r\n"+
                    " else 'Cancel'  end    AS ActionPlanType," +
                "   case when tmrpaction.plannedaction  = 0  then 'None' \r\n" +
                  " when tmrpaction.plannedaction  = 1  then 'Release' \r\n" +
                  " when tmrpaction.plannedaction  = 2  then 'Cancel' \r\n" +
                  " else 'Expedite'  end    AS ActionPlannedAction," +
                "   case when tmrpaction.planstatus  = 0  then 'UnReleased' \r\n" +
                  " when tmrpaction.planstatus  = 1  then 'ToBeRelease' \r\n" +
                  " when tmrpaction.planstatus  = 2  then 'Release' \r\n" +
                  " else 'OnHold'  end    AS ActionPlanStatus\r\n" +
                "from   tmrpaction\r\n"+
                    "LEFT JOIN mbom ON tmrpaction.alternatebomid = mbom.bomid\r\n" +
                    "LEFT JOIN mrouting ON tmrpaction.alernateroutingid = mrouting.routingid\r\n" +
                    "LEFT JOIN mallocation ON tmrpaction.allocationid = mallocation.allocationid\r\n" +
                    "LEFT JOIN mbiztransactiontype ON tmrpaction.releasebiztransactiontypeid = mbiztransactiontype.biztransactiontypeid\r\n" +
                    "LEFT JOIN ttask ON tmrpaction.taskid = ttask.taskid\r\n"+
                    "LEFT JOIN Mpartybranch ON tmrpaction.partybranchid = mpartybranch.partybranchid,\r\n" +
                    "tmrprun,\r\n"+
                    "tmrprundetails,\r\n" +
                    "mmrp,\r\n" +
                    "mitem,\r\n"+
                    "muom,\r\n" +
                    "msku,\r\n" +
                    "mstore,\r\n" +
                    "mitemou\r\n" +
                "where  tmrpaction.mrprunid = tmrprun.mrprunid\r\n" +
                   "AND tmrpaction.mrprundetailid = tmrprundetails.mrprundetailid\r\n"+
                   "AND tmrpaction.planitemid = mitem.itemid\r\n"+
                   "AND mitem.stockuomid = muom.uomid\r\n"+
                   "AND tmrpaction.planskuid = msku.skuid\r\n"+
                   "AND tmrpaction.storeid = mstore.storeid\r\n"+
                    "AND tmrpaction.planitemid = mitemou.itemid \r\n"
                    + " and mitemou.ouid=mmrp.ouid \r\n"
                    + " and tmrprun.mrprunid=:mrprunid "+
                     " and tmrprun.mrpid=:mrpid \r\n" +
                    " and tmrprun.mrpid=mmrp.mrpid \r\n" +
                " " +
            "";
                // User criteria go through the same column map after the caller's criteria, so
                // both sets refer to table columns such as mitem.categoryId rather than entity
                // paths.
                Query = ApplyCriteriaForMrpRunWithActionNewReports(Query, CriteriaDTO, LoginDTO);
                Query = ApplyCriteriaForMrpRunWithActionNewReports(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                string[] Name = { "mrprunid", "mrpid" };
                object[] Value = { MRPRunId, MRPId };
                // Replaces :mrprunid and :mrpid with the two ids read above, paired by array
                // position.
                Query = ICommonFunctionFrameDAL.ChangedByNamedParam(Query, Name, Value);
                Query += " order by \r\n";
                Query += "mitem.itemcode\r\n";
                if (Count == false)
                {
                    List<MRPRunWithActionReportDTO> MRPRunActionReportDTO;
                    // Runs the text as SQL rather than as an entity query and returns the page
                    // from FirstNumber of at most MaxResult rows.
                    MRPRunActionReportDTO = IGenericFrameDAL.ExceuteSelectQuery<MRPRunWithActionReportDTO>(Query, LoginDTO, FirstNumber, MaxResult,null);
                    return MRPRunActionReportDTO;
                }
                else
                {
                    List<MRPRunWithActionReportDTO> lstPlannedOrdersReportDTO = new List<MRPRunWithActionReportDTO>();
                    MRPRunWithActionReportDTO PlannedOrdersReportDTOTemp = new MRPRunWithActionReportDTO();
                    // Counting uses the SQL count call to match the SQL text; its flag is true
                    // here, unlike in the two entity-query reports.
                    int count = IGenericFrameDAL.TotalCountSql(Query, LoginDTO, true);
                    PlannedOrdersReportDTOTemp.NumberOfRecords = count;
                    lstPlannedOrdersReportDTO.Add(PlannedOrdersReportDTOTemp);
                    return lstPlannedOrdersReportDTO;
                }
            }
            catch (Exception ExceptionDetails)
            {
                // Failures, including the NotFoundExceptions for missing ids, reach the caller
                // after the finally block clears the helpers.
                throw ExceptionDetails;
            }
            finally
            {
                IGenericFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region Criteria
        /// <summary>
        /// Translates criteria field names into expressions of the GetMRPActionDetails query and
        /// lets ApplyCriteria add the conditions. A null CriteriaDTO returns the text unchanged,
        /// which lets the user criteria call pass a null UserCriteriaDTO. Each expression must use
        /// an alias declared in that query; for example, mrp.OU.Id needs the mrp alias.
        /// </summary>
        public string ApplyCriteriaForMrpActionReports(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the query expression it filters.
                    // PeriodFromDate and PeriodToDate both map to mrpaction.PlannedStartDate, so a
                    // period filters the planned start date. Keys are matched as spelled,
                    // including ItmBrand.
                    string[,] ReferenceName = {
    {"Category","itemcategory.Id"},
    {"SubCategory","itemsubcategory.Id"},
    {"ItmBrand","brand.Id"},
    {"Model","model.Id"},
    {"ItemGroup","group.Id"},
    {"IsMakeOrBuy","item.IsMakeOrBuy"},
    {"ItemId","item.Id"},
    {"PeriodFromDate","mrpaction.PlannedStartDate"},
    {"PeriodToDate","mrpaction.PlannedStartDate"},
    {"ReleaseType","mrpaction.ReleaseType"},
    {"OUId","mrp.OU.Id"},
    {"MRPId","mrp.Id"},
       {"MRPRunId","mrpaction.MRPRun.Id"},
       {"PlanStatus","mrpaction.PlanStatus"}
    };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, ReferenceName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ExceptionDetails)
            {
                throw ExceptionDetails;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }

        #region ApplyCriteriaForMrpRunWithActionReports
        /// <summary>
        /// Works like ApplyCriteriaForMrpActionReports but holds the alias map for
        /// GetMRPRUNWITHAction, whose query has no mrp or mrprun alias; a null CriteriaDTO returns
        /// the text unchanged.
        /// </summary>
        public string ApplyCriteriaForMrpRunWithActionReports(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Period dates filter the run detail's RequiredPeriod here rather than an
                    // action date, and LowLevelCode and DemandType filter fields of the run detail
                    // row.
                    string[,] ReferenceName = {
    {"Category","itemcategory.Id"},
    {"SubCategory","itemsubcategory.Id"},
    {"ItmBrand","brand.Id"},
    {"Model","model.Id"},
    {"ItemGroup","group.Id"},
    {"IsMakeOrBuy","item.IsMakeOrBuy"},
    {"LowLevelCode","mrprundetail.LowLevelCode"},
    {"DemandType","mrprundetail.DemandType"},
    {"ItemId","item.Id"},
    {"PeriodFromDate","mrprundetail.RequiredPeriod"},
    {"PeriodToDate","mrprundetail.RequiredPeriod"},
    {"ReleaseType","mrpaction.ReleaseType"},
    {"PlanStatus","mrpaction.PlanStatus"}
    };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, ReferenceName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ExceptionDetails)
            {
                throw ExceptionDetails;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region ApplyCriteriaForMrpRunWithActionNewReports
        /// <summary>
        /// Maps criteria onto the table columns of the GETMRPRunWithActionNew SQL, so each entry
        /// names a table and column rather than an entity path; a null CriteriaDTO returns the text
        /// unchanged.
        /// </summary>
        public string ApplyCriteriaForMrpRunWithActionNewReports(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Period dates filter tmrpaction.plannedorderdate, the planned order date,
                    // unlike the other two maps. Item attributes are read from mitem key columns,
                    // and OUId and PlanMethod from mitemou, which the query already limits to the
                    // MRP's OU. Any entry added here must name a table that is in the query's from
                    // list.
                    string[,] ReferenceName = {
    {"Category","mitem.categoryId"},
    {"SubCategory","mitem.subcategoryId"},
    {"ItmBrand","mitem.itembrandId"},
    {"Model","mitem.modelId"},
    {"ItemGroup","mitem.itemgroupId"},
    {"IsMakeOrBuy","mitem.IsMakeOrBuy"},
    {"ItemId","tmrpaction.planitemid"},
    {"PeriodFromDate","tmrpaction.plannedorderdate"},
    {"PeriodToDate","tmrpaction.plannedorderdate"},
    {"MRPId","tmrprun.mrpid"},
    {"OUId","mitemou.ouid"},
    {"PlanMethod","mitemou.mrpplanmethod"},
    {"PartyId","tmrpaction.partyid"},
    {"PartyBranchId","tmrpaction.partybranchid"},
    {"PlanType","tmrpaction.plantype"},
    {"MRPRunType","tmrprun.type"},
    {"BIZTransactionTypeId","tmrpaction.releasebiztransactiontypeid"},
    {"CompressionDays","tmrpaction.compressiondays"},
    {"FirmPlan",	"tmrpaction.isfirmplan"},
    {"PlanStatus",	"tmrpaction.planstatus"},
    {"PlannedAction",	"tmrpaction.plannedaction"},
    {"AllocationId", "tmrpaction.allocationid" },
    {"ReleaseType", "tmrpaction.releasetype" }
    };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, ReferenceName, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ExceptionDetails)
            {
                throw ExceptionDetails;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }

        }
        #endregion
        #endregion
    }
}
