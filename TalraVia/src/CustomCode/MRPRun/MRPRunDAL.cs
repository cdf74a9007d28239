/*
 * Builds query text for MRP planning and reporting. Three methods return SQL UPDATE statements,
 * without running them, that copy each master schedule detail's total quantity into its planned
 * quantity and zero its balance, narrowed by master schedule, item, level, dates and run type.
 * ApplyCriterias maps screen filter names onto HQL property paths. GetMRPRunDetails reads the
 * first criteria section, checks that a numeric run id and (for report types 0 and 1) some period
 * input are present, picks one of three HQL reports, and adds both sets of criteria, grouping,
 * ordering and parameter values before fetching a page of rows or a count. Each method creates its
 * own helper objects, so no state is shared between calls.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MRPRun;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Event;
#endregion
namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {

        /// <summary>
        /// To Apply Criterias
        /// </summary>
        /// <param name="TmpHql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyCriterias(string TmpHql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // With no criteria the text is returned unchanged; otherwise each pair in the
                // array maps a filter field name to the HQL path it stands for, so FromItem and
                // ToItem both resolve to the plan item id and the query must use the mrprundetail
                // and mrpaction aliases.
                if (CriteriaDTO != null)
                {
                    // FromTo and equal filter fields replacement
                    string[,] ArrayProperty = { 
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
                    { "ActionType", "mrpaction.ActionType" } };


                    // pass the property mapping
                    TmpHql = CommonFunctionFrameDAL.ApplyCriteria(TmpHql, ArrayProperty, CriteriaDTO, LoginDTO);
                }
                return TmpHql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// To update Master Schedule Detail Quantity
        /// </summary>
        /// <param name="MasterScheduleId"></param>
        /// <returns></returns>
        public string UpdateMasterScheduleDetailQuantity(int MasterScheduleId)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string TmpHql = " ";

                // Copies TOTALQUANTITY into PLANNEDQUANTITY and sets BALANCEQUANTITY to 0 for
                // every detail row of one master schedule whose item has MASTERPLANMETHOD 0; the
                // "1=1" start lets each further condition begin with "and".
                TmpHql = @"Update  
     MMASTERSCHEDULEDETAIL  
 Set  
     MMASTERSCHEDULEDETAIL.PLANNEDQUANTITY = MMASTERSCHEDULEDETAIL.TOTALQUANTITY,  
     MMASTERSCHEDULEDETAIL.BALANCEQUANTITY = 0  
 from   
     MMASTERSCHEDULEDETAIL, MITEM  
 where  
     1=1  
     and MMASTERSCHEDULEDETAIL.ITEMID = MITEM.ITEMID 
     :replacefields
     and MITEM.MASTERPLANMETHOD = 0 
     and MITEM.MasterPlanMethod=0--MRP
     AND MMASTERSCHEDULEDETAIL.MASTERSCHEDULEID = :masterscheduleid  
";
                string[] FieldNames = { "masterscheduleid", "replacefields" };
                // The values pair with FieldNames by index; replacefields gets an empty string
                // here, so this statement has no extra item filter.
                Object[] FieldValues = { MasterScheduleId, "" };
                TmpHql = CommonFunctionFrameDAL.ChangedByNamedParam(TmpHql, FieldNames, FieldValues);
                return TmpHql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// To Update master schedule detail quantity based on condition
        /// </summary>
        /// <param name="ItemId"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="Level"></param>
        /// <param name="TypeOfRun"></param>
        /// <returns></returns>
        public string UpdateMasterScheduleDetailQuantityBasedCondition(int ItemId, DateTime FromDate, DateTime ToDate,
            int Level, int TypeOfRun)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string TmpHql = " ";
                string TmpReplaceField = "";

                // Same quantity copy as the master schedule version, narrowed to one item, one
                // LowestLevelInBOM level and detail rows whose DATEFROM and DATETO both lie inside
                // the given date range.
                TmpHql = @"Update  
     MMASTERSCHEDULEDETAIL  
 Set  
     MMASTERSCHEDULEDETAIL.PLANNEDQUANTITY = MMASTERSCHEDULEDETAIL.TOTALQUANTITY,  
     MMASTERSCHEDULEDETAIL.BALANCEQUANTITY = 0  
 from   
     MMASTERSCHEDULEDETAIL, MITEM  
 where  
     1=1  
     and MMASTERSCHEDULEDETAIL.ITEMID = MITEM.ITEMID 
     :replacefields
     and MITEM.MASTERPLANMETHOD = 0 
     and MITEM.MasterPlanMethod=0--MRP
     AND MMASTERSCHEDULEDETAIL.ITEMID = :itemid  
     and MITEM.LowestLevelInBOM =:levelcode  
     AND MMASTERSCHEDULEDETAIL.DATEFROM >= ':fromdate'  
     AND MMASTERSCHEDULEDETAIL.DATETO <= ':todate'  
";
                // Run type 0 adds the MRPPlanMethod = 0 condition at the :replacefields spot; any
                // other run type leaves that spot empty.
                if (TypeOfRun == 0)
                {
                    TmpReplaceField = "     and MITEM.MRPPlanMethod = 0 \r\n";
                }

                string[] FieldNames = { "itemid", "fromdate", "todate", "replacefields", "levelcode" };
                // Dates go in as yyyy/MM/dd text because the SQL wraps :fromdate and :todate in
                // quotes; for example FromDate 5 March 2024 becomes '2024/03/05'.
                Object[] FieldValues = { ItemId, FromDate.ToString("yyyy/MM/dd"), ToDate.ToString("yyyy/MM/dd"), TmpReplaceField, Level};
                TmpHql = CommonFunctionFrameDAL.ChangedByNamedParam(TmpHql, FieldNames, FieldValues);
                return TmpHql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// To Update master schedule detail quantity based on condition
        /// </summary>
        /// <param name="ItemIds"></param>
        /// <param name="MasterScheduleId"></param>
        /// <param name="Level"></param>
        /// <param name="TypeOfRun"></param>
        /// <returns></returns>
        public string UpdateMasterScheduleDetailQuantityBasedCondition(string ItemIds, int MasterScheduleId,
            int Level, int TypeOfRun)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string TmpReplaceField = "";
                // As in the item overload, run type 0 limits rows to items with MRPPlanMethod 0.
                if (TypeOfRun == 0)
                {
                    TmpReplaceField = "     and MITEM.MRPPlanMethod = 0 \r\n";
                }
                string TmpHql = " ";

                // Covers every detail row of one master schedule at one BOM level rather than a
                // single item and date range.
                TmpHql = @"Update  
     MMASTERSCHEDULEDETAIL  
 Set  
     MMASTERSCHEDULEDETAIL.PLANNEDQUANTITY = MMASTERSCHEDULEDETAIL.TOTALQUANTITY,  
     MMASTERSCHEDULEDETAIL.BALANCEQUANTITY = 0  
 from   
     MMASTERSCHEDULEDETAIL, MITEM  
 where  
     1=1  
     and MMASTERSCHEDULEDETAIL.ITEMID = MITEM.ITEMID 
     :replacefields
     and MITEM.MASTERPLANMETHOD = 0 
     and MITEM.LowestLevelInBOM =:levelcode  
     AND MMASTERSCHEDULEDETAIL.MASTERSCHEDULEID =:mastserscheduleid  ";

                // The name "mastserscheduleid" is spelled to match the :mastserscheduleid
                // placeholder in the statement above, so rename both together or the value will
                // not land.
                string[] FieldNames = { "mastserscheduleid", "replacefields", "levelcode" };
                Object[] FieldValues = { MasterScheduleId, TmpReplaceField, Level };
                TmpHql = CommonFunctionFrameDAL.ChangedByNamedParam(TmpHql, FieldNames, FieldValues);
                return TmpHql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// To Get MRP Run Plan
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<MRPRunDetailReportDTO> GetMRPRunDetails(int FirstNumber,
                        int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Two helpers: one builds and fills the query text, the other runs it as a page fetch
            // or a count.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                #region Variable
                // Report type defaults to 1 when the criteria carry no reporttype field, so a
                // missing type still needs period input.
                int TmpReportType = 1;
                String TmpPeriodId = "";
                String TmpReplaceFilter = "";
                int TmpMRPRunType = 1;
                string FromPeriodDate = "";
                string ToPeriodDate = "";
                string ouId = "";
                string TmpMRPRunId = "";
                #endregion
                #region PrePare Criteria
                {
                    // Both checks come before any indexing, since the loop below reads
                    // SectionCriteriaList[0] and would fail on an empty list.
                    if (CriteriaDTO == null)
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0077);
                    }
                    if (CriteriaDTO.SectionCriteriaList.Count == 0)
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0078);
                    }
                    // Field names are compared in lower case. A repeated scalar field such as
                    // reporttype keeps its last value, while repeated periodid or mrpruntype
                    // fields each append another "and" condition to the filter.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {

                        // Report Type
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
                        {
                            // A value that is not numeric throws here, and the catch block passes
                            // that exception on to the caller.
                            TmpReportType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        // OU name
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            ouId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        // MRP Run Id
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrprunid")
                        {
                            string TmpMRPRunIdValue = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            long TmpMRPRunIdNumber;
                            // Only a value that parses as a long is kept, rewritten in canonical
                            // form; for example " 42 " becomes "42" and "42a" becomes "", which
                            // later triggers the missing run id error.
                            TmpMRPRunId = (TmpMRPRunIdValue != null && long.TryParse(TmpMRPRunIdValue.Trim(), out TmpMRPRunIdNumber))
                                ? TmpMRPRunIdNumber.ToString()
                                : "";
                        }

                        // Period Id
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodid".ToLower())
                        {
                            // Non-numeric entries are dropped; for example "3, x,5" becomes "3,5",
                            // and if nothing survives no period filter is added.
                            TmpPeriodId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                            if (!string.IsNullOrEmpty(TmpPeriodId))
                            {
                                TmpReplaceFilter = TmpReplaceFilter + " and  period.Id in(" + ToNumericIdList(TmpPeriodId) + ")";
                            }
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrpruntype".ToLower())
                        {
                            TmpMRPRunType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // The run type is an int, so the appended text holds only a number;
                            // for example value 2 gives " and  mrprun.Type in(2)".
                            TmpReplaceFilter = TmpReplaceFilter + " and  mrprun.Type in(" + TmpMRPRunType + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            // The criteria carry epoch numbers that are turned into dates and
                            // written as yyyy/MM/dd text.
                            ToPeriodDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            FromPeriodDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                        }
                    }
                    // The period-based reports (types 0 and 1) need at least one of period id,
                    // from date or to date. Type 2 skips this check, and an unknown type passes it
                    // but is rejected once the HQL is chosen.
                    if (TmpReportType == 0 || TmpReportType == 1)
                    {
                        if (TmpPeriodId == "" && FromPeriodDate == "" && ToPeriodDate == "")
                        {
                            throw new NotFoundException(ExceptionMessages.UNID0183);
                        }
                    }
                    // The run id is checked after the period rule, so when both are missing the
                    // period error is reported first.
                    if (TmpMRPRunId == "")
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0187);
                    }
                }
                #endregion
                #region Hql

                string TmpHql = "";
                // Day Wise
                if (TmpReportType == 0)
                {
                    // Day-wise report: joins each master schedule detail to the period detail
                    // whose sub-period range contains its dates and sums the run detail figures
                    // per item and sub-period. The :replacefilter spot takes the period id and run
                    // type conditions built above.
                    TmpHql = @"Select  
  item.Id as ItemId,
  item.Code as ItemCode,
  item.Name as ItemName,
  uom.Id as PurchaseUOMId,
  uom.Code as PurchaseUOMCode,
  uom.Name as PurchaseUOMName,
  item.IsMakeOrBuy as IsMakeOrBuy,
  item.LowestLevelInBOM as LowestLevelInBOM,
  item.LeadTime as LeadTime,
  item.LotSize as LotSize,
  itemou.MaxLevel as MaxLevel,
  gbperioddetail.SubPeriodName as SubPeriodName,
  gbperioddetail.SubPeriodFromDate as Date,
  gbperioddetail.Id as SubPeriodId,
  sum(mrprundetail.TotalGrossRequirement) as TotalGrossRequirement,
  sum(mrprundetail.SOH) as SOH,
  sum(mrprundetail.ScheduledReceipts) as ScheduledReceipts,
  sum(mrprundetail.ProjectedSOH) as ProjectedSOH,
  sum(mrprundetail.Allocation) as Allocation,
  sum(mrprundetail.NetRequirement) as NetRequirement,
  sum(mrprundetail.PlannedOrderReceipts) as PlannedOrderReceipts,
  sum(mrprundetail.PlannedOrderReleases) as PlannedOrderReleases,
  sum(mrprundetail.WIP) as WIP
 from   
    MasterScheduleDetail masterscheduledetail,
    MasterSchedule  masterschedule,
    Item item, 
    UOM uom, 
    MAllocation allocation, 
    ItemCategory itemcategory,
    ItemSubCategory itemsubcategory,
    ItemBrand brand,
    Model model,
    ItemGroup group,
    MRPRunDetail mrprundetail,
    GBPeriod period,
    GBPeriodDetail gbperioddetail,
    MRPRun mrprun,
    ItemOU  itemou
 where 1=1 
    and masterscheduledetail.Item.Id = item.Id
    and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
    and masterscheduledetail.Id <> -1
    and item.PurchaseUOM.Id = uom.Id
    and masterscheduledetail.Allocation.Id = allocation.Id
    and itemcategory.Id=item.Category.Id
    and itemsubcategory.Id=item.SubCategory.Id
    and brand.Id=item.ItemBrand.Id
    and model.Id=item.Model.Id
    and group.Id=item.ItemGroup.Id    and item.Id=mrprundetail.PlanItem.Id    and  period.Id=gbperioddetail.GBPeriod.Id
    and mrprun.Id=mrprundetail.MRPRun.Id
    and mrprun.Id=:mrprunid
   :replacefilter
and itemou.Item.Id=item.Id
and itemou.OU.Id=:ouid
    and masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
    and masterscheduledetail.DateTo <=gbperioddetail.SubPeriodToDate
";
                }
                else if (TmpReportType == 1)
                {
                    // Reference-wise report: like the day-wise one but also carries the master
                    // schedule reference number and date, so rows split per reference within each
                    // sub-period.
                    TmpHql = @"Select  
  item.Id as ItemId,
  item.Code as ItemCode,
  item.Name as ItemName,
  uom.Id as PurchaseUOMId,
  uom.Code as PurchaseUOMCode,
  uom.Name as PurchaseUOMName,
  uom.Name as PurchaseUOMName,
  masterscheduledetail.ReferenceNumber as ReferenceNumber,
  masterscheduledetail.ReferenceDate as ReferenceDate,
  gbperioddetail.SubPeriodFromDate as Date,
  gbperioddetail.SubPeriodName as SubPeriodName,
  item.IsMakeOrBuy as IsMakeOrBuy,
  item.LowestLevelInBOM as LowestLevelInBOM,
  item.LeadTime as LeadTime,
  item.LotSize as LotSize,
  itemou.MaxLevel as MaxLevel,
  gbperioddetail.SubPeriodFromDate as Date,
  sum(mrprundetail.TotalGrossRequirement) as TotalGrossRequirement,
  sum(mrprundetail.SOH) as SOH,
  sum(mrprundetail.ScheduledReceipts) as ScheduledReceipts,
  sum(mrprundetail.ProjectedSOH) as ProjectedSOH,
  sum(mrprundetail.Allocation) as Allocation,
  sum(mrprundetail.NetRequirement) as NetRequirement,
  sum(mrprundetail.PlannedOrderReceipts) as PlannedOrderReceipts,
  sum(mrprundetail.PlannedOrderReleases) as PlannedOrderReleases,
  sum(mrprundetail.WIP) as WIP
 from   
    MasterScheduleDetail masterscheduledetail,
    MasterSchedule  masterschedule,
    Item item, 
    UOM uom, 
    MAllocation allocation, 
    ItemCategory itemcategory,
    ItemSubCategory itemsubcategory,
    ItemBrand brand,
    Model model,
    ItemGroup group,
    MRPRunDetail mrprundetail,
    GBPeriod period,
    GBPeriodDetail gbperioddetail
   ,MRPRun mrprun,
    ItemOU  itemou
 where 1=1 
    and masterscheduledetail.Item.Id = item.Id
    and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
    and masterscheduledetail.Id <> -1
    and mrprun.Id=mrprundetail.MRPRun.Id
    and item.PurchaseUOM.Id = uom.Id
    and masterscheduledetail.Allocation.Id = allocation.Id
    and itemcategory.Id=item.Category.Id
    and itemsubcategory.Id=item.SubCategory.Id
    and brand.Id=item.ItemBrand.Id
    and model.Id=item.Model.Id
    and group.Id=item.ItemGroup.Id    and item.Id=mrprundetail.PlanItem.Id    and  period.Id=gbperioddetail.GBPeriod.Id
and itemou.Item.Id=item.Id
    and mrprun.Id=:mrprunid
and itemou.OU.Id=:ouid
   :replacefilter
    and masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
    and masterscheduledetail.DateTo <=gbperioddetail.SubPeriodToDate
";
                }
                else if (TmpReportType == 2)
                {
                    // Summary report: has no period tables, so figures are summed per item and
                    // reference across the whole run, and IsMakeOrBuy 0 is shown as 'Make' and any
                    // other value as 'Buy'.
                    TmpHql = @"Select  
  item.Id as ItemId,
  item.Code as ItemCode,
  item.Name as ItemName,
  uom.Id as PurchaseUOMId,
  uom.Code as PurchaseUOMCode,
  uom.Name as PurchaseUOMName,
  uom.Name as PurchaseUOMName,
  masterscheduledetail.ReferenceNumber as ReferenceNumber,
  masterscheduledetail.ReferenceDate as ReferenceDate,
  item.LowestLevelInBOM as LowestLevelInBOM,
  item.IsMakeOrBuy as IsMakeOrBuy,
  item.LeadTime as LeadTime,
  item.LotSize as LotSize,
  itemou.MaxLevel as MaxLevel,
   (CASE WHEN item.IsMakeOrBuy = 0 THEN 'Make' 
       ELSE 'Buy' END) as Type,
  sum(mrprundetail.TotalGrossRequirement) as TotalGrossRequirement,
  sum(mrprundetail.SOH) as SOH,
  sum(mrprundetail.ScheduledReceipts) as ScheduledReceipts,
  sum(mrprundetail.ProjectedSOH) as ProjectedSOH,
  sum(mrprundetail.Allocation) as Allocation,
  sum(mrprundetail.NetRequirement) as NetRequirement,
  sum(mrprundetail.PlannedOrderReceipts) as PlannedOrderReceipts,
  sum(mrprundetail.PlannedOrderReleases) as PlannedOrderReleases,
  sum(mrprundetail.WIP) as WIP
 from   
    MasterScheduleDetail masterscheduledetail,
    MasterSchedule  masterschedule,
    Item item, 
    UOM uom, 
    MAllocation allocation, 
    ItemCategory itemcategory,
    ItemSubCategory itemsubcategory,
    ItemBrand brand,
    Model model,
    ItemGroup group,
    MRPRunDetail mrprundetail,
    MRPRun mrprun,
    ItemOU  itemou
 where 1=1 
    and masterscheduledetail.Item.Id = item.Id
    and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
    and mrprun.Id=mrprundetail.MRPRun.Id
    and masterscheduledetail.Id <> -1
    and item.PurchaseUOM.Id = uom.Id
and itemou.Item.Id=item.Id
and itemou.OU.Id=:ouid
    and masterscheduledetail.Allocation.Id = allocation.Id
    and itemcategory.Id=item.Category.Id
    and itemsubcategory.Id=item.SubCategory.Id
    and brand.Id=item.ItemBrand.Id
    and model.Id=item.Model.Id
    and group.Id=item.ItemGroup.Id    and mrprun.Id=:mrprunid
    and item.Id=mrprundetail.PlanItem.Id";
                }// invalid report type
                else
                {
                    // Any report type other than 0, 1 or 2 stops here, before any query text is
                    // filled in.
                    throw new MethodNotAllowedException(ExceptionMessages.UNID0152);
                }
                // apply user and login criteria
                TmpHql = ApplyGetMRPRunDetails(TmpHql, CriteriaDTO, LoginDTO);
                // ApplyGetMRPRunDetails runs twice, first with the request criteria and then with
                // the login user's own criteria. Both calls come before the group by text is
                // appended, so anything they add stays part of the where clause.
                TmpHql = ApplyGetMRPRunDetails(TmpHql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // when report type is 0
                if (TmpReportType == 0)
                {
                    // Each group by list matches the non-aggregated columns of its own select, so
                    // a column added to one of the selects above must also be added to the
                    // matching list here.
                    TmpHql = TmpHql + " group by \r\n";
                    TmpHql = TmpHql + "item.Id,item.Code,item.Name,uom.Id,uom.Code,uom.Name,gbperioddetail.SubPeriodName,gbperioddetail.Id,gbperioddetail.SubPeriodFromDate,item.IsMakeOrBuy,item.LowestLevelInBOM,item.LeadTime,item.LotSize,itemou.MaxLevel\r\n";
                }// report type is 1
                else if (TmpReportType == 1)
                {
                    TmpHql = TmpHql + " group by \r\n";
                    TmpHql = TmpHql + "item.Id,item.Code,item.Name,item.IsMakeOrBuy,item.LowestLevelInBOM,uom.Id,uom.Code,uom.Name,masterscheduledetail.ReferenceNumber,masterscheduledetail.ReferenceDate,gbperioddetail.SubPeriodName,gbperioddetail.Id,gbperioddetail.SubPeriodFromDate,item.LeadTime,item.LotSize,itemou.MaxLevel\r\n";
                }// report type is 2
                else if (TmpReportType == 2)
                {
                    TmpHql = TmpHql + " group by \r\n";
                    TmpHql = TmpHql + "item.Id,item.Code,item.Name,uom.Id,uom.Code,uom.Name,masterscheduledetail.ReferenceNumber,masterscheduledetail.ReferenceDate,item.LowestLevelInBOM,item.LeadTime,item.IsMakeOrBuy,item.LeadTime,item.LotSize,itemou.MaxLevel\r\n";
                }
                // Period reports sort by item code and then sub-period; the summary sorts deepest
                // BOM level first (LowestLevelInBOM descending) and then by item code.
                if (TmpReportType != 2)
                {
                    TmpHql = TmpHql + " order by \r\n";
                    TmpHql = TmpHql + "item.Code,gbperioddetail.Id\r\n";
                }
                else
                {
                    TmpHql = TmpHql + " order by \r\n";
                    TmpHql = TmpHql + "item.LowestLevelInBOM desc,item.Code\r\n";
                }
                // Names and values are paired by index. The OU value comes from LoginDTO.WorkOUId,
                // not from the ouid criterion read above, and replacefilter carries the period and
                // run type conditions.
                string[] FieldNames ={ "periodid", 
                    "ouid","periodfromdate","periodtodate","replacefilter","mrprunid"           
                };
                Object[] FieldValues ={TmpPeriodId, 
                    LoginDTO.WorkOUId,FromPeriodDate,ToPeriodDate,TmpReplaceFilter,TmpMRPRunId            
                };
                TmpHql = CommonFunctionFrameDAL.ChangedByNamedParam(TmpHql, FieldNames, FieldValues);
                #endregion
                // The same finished query serves both modes: a page bounded by FirstNumber and
                // MaxResult, or a count.
                if (Count == false)
                {
                    return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MRPRunDetailReportDTO>(TmpHql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    // In count mode the result is a one-element list whose only item carries the
                    // total in NumberOfRecords and no other row data.
                    List<MRPRunDetailReportDTO> list = new List<MRPRunDetailReportDTO>();
                    MRPRunDetailReportDTO listDto = new MRPRunDetailReportDTO();
                    int countvalue = GenericFrameDAL.TotalCount(TmpHql, LoginDTO, false);
                    listDto.NumberOfRecords = countvalue;
                    list.Add(listDto);
                    return list;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericFrameDAL = null;
            }
        }

        /// <summary>
        /// To keep only the numeric ids of a comma separated id list
        /// </summary>
        /// <param name="Ids"></param>
        /// <returns></returns>
        private static string ToNumericIdList(string Ids)
        {
            // Null or empty input comes back as it is, so callers test the result with
            // IsNullOrEmpty.
            if (string.IsNullOrEmpty(Ids))
            {
                return Ids;
            }
            List<string> TmpIds = new List<string>();
            // Each comma-separated piece is trimmed and kept only if it parses as a long, written
            // in canonical form; for example "007, 12,abc,-3" gives "7", "12" and "-3".
            foreach (string TmpId in Ids.Split(','))
            {
                long TmpValue;
                if (long.TryParse(TmpId.Trim(), out TmpValue))
                {
                    TmpIds.Add(TmpValue.ToString());
                }
            }
            // Joined back with commas and no spaces, so "007, 12,abc,-3" returns "7,12,-3" and
            // input with no numeric pieces returns an empty string. Running the result through
            // again gives the same text.
            return string.Join(",", TmpIds);
        }
    }
}
