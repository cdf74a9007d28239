/*
 * Reads and deletes master schedule detail lines, and builds the master schedule reports over
 * them. It uses HQL through NHibernate-backed framework DALs, and native SQL where physical tables
 * are queried by name. Most methods create their own DAL and helper objects, build query text, may
 * narrow it with an Apply* criteria mapper, substitute ":name" placeholders by name, and then run
 * a paged fetch or a count. The mappers run twice: request criteria first, then the user's
 * criteria on LoginDTO. Methods that open the lazy-loading DAL with LoginDTO end with Commit or,
 * on failure, Rollback. No field is shared, so every call stands alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MasterSchedule;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.MasterSchedule
{
    /// <summary>
    /// MasterScheduleDAL
    /// </summary>
    public class MasterScheduleDAL : IMasterScheduleDAL
    {
        /// <summary>
        /// GetMasterScheduleDetailList
        /// </summary>
        /// <param name="MasterScheduleId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<MasterScheduleDetailDTO> GetMasterScheduleDetailList(int MasterScheduleId, DateTime FromDate, DateTime ToDate, LoginDTO LoginDTO)
        {
            // The helper is created per call and used here both for placeholder substitution and
            // for turning the loaded entities into DTOs.
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            // Kept null until the lazy-loading DAL is built inside the try block, so the catch
            // block can tell whether there is anything to roll back.
            IGenericLazyLoadingFrameDAL genericDAL = null;
            try
            {
                // The DAL is bound to the caller's LoginDTO. If construction throws, genericDAL
                // stays null and the catch skips Rollback.
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The single space is discarded at once by the assignment below.
                string HqlGet = " ";
                // The date placeholders sit inside quotes, so ChangedByNamedParam must substitute
                // text into the literal. The dates are formatted "yyyy/MM/dd" to match that string
                // comparison. Matching is exact equality on both DateFrom and DateTo, not a range.
                HqlGet = @"Select  
                masterscheduledetail  
            from   
                MasterScheduleDetail masterscheduledetail
            where  
                1=1  
                and masterscheduledetail.MasterSchedule.Id= :masterscheduleid  
                and masterscheduledetail.DateFrom= ':fromdate'  
                and masterscheduledetail.DateTo= ':todate'   
";
                // Names and values pair by position, so both arrays must keep the same order:
                // "masterscheduleid" goes with MasterScheduleId, "fromdate" with the formatted
                // FromDate, and "todate" with the formatted ToDate.
                string[] strNamedParam = { "masterscheduleid", "fromdate", "todate" };
                // Both dates go in as text in the "yyyy/MM/dd" format, so any time of day on
                // FromDate or ToDate plays no part in the match.
                object[] strNamedValue = { MasterScheduleId, FromDate.ToString("yyyy/MM/dd"), ToDate.ToString("yyyy/MM/dd") };
                // The order-by is appended after the where clause. Every returned row shares the
                // one schedule id, so the effective order is by SlNo alone.
                HqlGet += @" order by 
";
                HqlGet += @"   masterscheduledetail.MasterSchedule.Id, masterscheduledetail.SlNo 
";
                // Substitution runs only once the whole text is built. All three placeholders sit
                // in the where clause, so the appended order-by text is left as it is.
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);
                // The query selects whole MasterScheduleDetail entities rather than projected
                // columns, so the result is a list of entity objects loaded through this DAL.
                IList<MasterScheduleDetail> dr = genericDAL.GetGenericCriteriaLoadQuery<MasterScheduleDetail>(HqlGet, LoginDTO);
                // Conversion runs before Commit, while the lazy-loading DAL built above is still
                // in use.
                List<MasterScheduleDetailDTO> lit = commonFunction.GenericConversionPocoListToDToList<MasterScheduleDetailDTO>(dr);
                // A commit follows even this read, so the lazy-loading session the DAL opened is
                // closed the same way on success as on failure.
                genericDAL.Commit();
                return lit;
            }
            catch (Exception Ex)
            {
                // Rollback runs only when the DAL exists, because a failure inside its constructor
                // leaves nothing to undo.
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                // The exception is rethrown after the rollback, so callers still see the failure.
                throw Ex;
            }
            finally
            {
                // Clearing the locals is all the finally block does; no separate close call is
                // made here.
                commonFunction = null;
                genericDAL = null;
            }
        }

        /// <summary>
        /// GetMasterScheduleDetailGrouping
        /// </summary>
        /// <param name="MasterScheduleId"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="TypeOfRun"></param>
        /// <param name="Level"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<MasterScheduleMRPDTO> GetMasterScheduleDetailGrouping(int MasterScheduleId, DateTime FromDate, DateTime ToDate, int TypeOfRun, int Level, LoginDTO LoginDTO)
        {
            // This reader uses the non-lazy DAL, built without LoginDTO, and never calls Commit or
            // Rollback. LoginDTO is passed only to the query call.
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                // HqlGet is replaced wholesale below. HqlFilter starts empty, so the
                // ":replacefields" slot is blanked out when no plan-method filter applies.
                string HqlGet = " ";
                string HqlFilter = "";
                // TypeOfRun 0 restricts the run to items with MRPPlanMethod 0. Any other value
                // leaves ":replacefields" empty and applies no plan-method filter.
                if (TypeOfRun == 0)
                {
                    // The text starts with "and" and ends with a newline, so it slots in between
                    // the MasterPlanMethod condition and the balance condition without running
                    // lines together.
                    HqlFilter = @"     and masterscheduledetail.Item.MRPPlanMethod = 0 
";
                }

                // This groups open demand (BalanceQuantity > 0) by item, SKU and due date for one
                // BOM level. The rows are ordered by date, so one level is planned at a time in
                // date sequence. DateFrom and DateTo bound the lines inclusively.
                HqlGet = @"Select        
                masterscheduledetail.Item.Id as ItemId,  
                masterscheduledetail.Item.Name as ItemName,  
                masterscheduledetail.Item.LotSize as LotSize,  
                masterscheduledetail.Item.LeadTime as LeadTime,  
                masterscheduledetail.Item.LowestLevelInBOM as LowLevelCode,  
                masterscheduledetail.Item.IsMakeOrBuy as MakeOrBuy,  
                masterscheduledetail.DateTo as DateTo,  
                SUM(masterscheduledetail.BalanceQuantity) as TotalQuantity,  
                masterscheduledetail.SKU.Id as SkuId,  
                masterscheduledetail.Item.BOMType as BomType  
            from   
                MasterScheduleDetail masterscheduledetail
            where  
                1=1  
                and masterscheduledetail.Item.MasterPlanMethod = 0      
                :replacefields    
                and masterscheduledetail.BalanceQuantity > 0  
                and masterscheduledetail.MasterSchedule.Id= :masterscheduleid  
                and masterscheduledetail.DateFrom >= ':fromdate'  
                and masterscheduledetail.DateTo <= ':todate'  
                and masterscheduledetail.Item.LowestLevelInBOM =:levelcode  
            Group By   
                masterscheduledetail.Item.Id, masterscheduledetail.Item.Name ,   
                masterscheduledetail.DateTo,    
                masterscheduledetail.Item.LotSize, masterscheduledetail.Item.LeadTime,  
                masterscheduledetail.Item.LowestLevelInBOM, masterscheduledetail.Item.IsMakeOrBuy, 
                masterscheduledetail.SKU.Id, masterscheduledetail.Item.BOMType   
            Order By   
                masterscheduledetail.DateTo asc, masterscheduledetail.Item.LowestLevelInBOM  
";
                // Five names are matched to five values by index. ":replacefields" takes the
                // filter text itself, and ":levelcode" takes the level number.
                string[] strNamedParam = { "masterscheduleid", "fromdate", "todate", "replacefields", "levelcode" };
                // Level must be the int low-level code. The caller normally loops from 0 up to the
                // value that GetMaxLowLevelCode returns.
                object[] strNamedValue = { MasterScheduleId, FromDate.ToString("yyyy/MM/dd"), ToDate.ToString("yyyy/MM/dd"), HqlFilter, Level };

                // Substitution has to follow the full build of HqlGet, since all five placeholders
                // live inside the one literal assigned above.
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);

                // Each row comes back under the select aliases, such as ItemId, LotSize and
                // TotalQuantity. Keep those aliases in step with the MasterScheduleMRPDTO
                // properties when editing the select list.
                return genericDAL.GetDistinctFieldsFromEachTableQuery<MasterScheduleMRPDTO>(HqlGet, LoginDTO);
            }
            catch (Exception Ex)
            {
                // No rollback is attempted here; the exception is rethrown to the caller as it is.
                throw Ex;
            }
            finally
            {
                genericDAL = null;
                commonFunction = null;
            }
        }

        /// <summary>
        /// GetMasterScheduleDetailGrouping
        /// </summary>
        /// <param name="MasterScheduleId"></param>
        /// <param name="Level"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<MasterScheduleMRPDTO> GetMasterScheduleDetailGrouping(int MasterScheduleId, int TypeOfRun, int Level, LoginDTO LoginDTO)
        {
            // Same grouping as the dated overload, but with no date window. All open lines of the
            // schedule at this level are grouped, whatever their DateFrom and DateTo.
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                string HqlGet = " ";
                string HqlFilter = "";
                // TypeOfRun follows the same rule as the dated overload: 0 adds the MRPPlanMethod
                // filter, and any other value adds nothing.
                if (TypeOfRun == 0)
                {
                    HqlFilter = @"     and masterscheduledetail.Item.MRPPlanMethod =0
";
                }

                // Example: two lines for one item, SKU and DateTo with balances 5 and 3 give a
                // single row with TotalQuantity 8. A third line with balance 0 is dropped by the
                // balance condition and adds nothing.
                HqlGet = @"Select  
                masterscheduledetail.Item.Id as ItemId,  
                masterscheduledetail.Item.Name as ItemName,  
                masterscheduledetail.Item.LotSize as LotSize,  
                masterscheduledetail.Item.LeadTime as LeadTime,  
                masterscheduledetail.Item.LowestLevelInBOM as LowLevelCode,  
                masterscheduledetail.Item.IsMakeOrBuy as MakeOrBuy,  
                masterscheduledetail.DateTo as DateTo,  
                SUM(masterscheduledetail.BalanceQuantity) as TotalQuantity,  
                masterscheduledetail.SKU.Id as SkuId , 
                masterscheduledetail.Item.BOMType as BomType  

            from   
                MasterScheduleDetail masterscheduledetail
            where  
                1=1  
                and masterscheduledetail.Item.MasterPlanMethod = 0                
                :replacefields    
                and masterscheduledetail.BalanceQuantity > 0 
                and masterscheduledetail.MasterSchedule.Id= :masterscheduleid  
                and masterscheduledetail.Item.LowestLevelInBOM =:levelcode  
            Group By   
                masterscheduledetail.Item.Id, masterscheduledetail.Item.Name ,   
                masterscheduledetail.DateTo,    
                masterscheduledetail.Item.LotSize, masterscheduledetail.Item.LeadTime, 
                masterscheduledetail.Item.LowestLevelInBOM, masterscheduledetail.Item.IsMakeOrBuy,
                masterscheduledetail.SKU.Id, masterscheduledetail.Item.BOMType   
            Order By   
                masterscheduledetail.DateTo asc,masterscheduledetail.Item.LowestLevelInBOM  
";
                // Only three placeholders appear here, because this query has no date conditions.
                // "fromdate" and "todate" belong only if the text gains matching placeholders.
                string[] strNamedParam = { "masterscheduleid", "replacefields", "levelcode" };
                object[] strNamedValue = { MasterScheduleId, HqlFilter, Level };
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);
                // Rows come back in DateTo order and then by level, as the Order By in the text
                // sets out.
                return genericDAL.GetDistinctFieldsFromEachTableQuery<MasterScheduleMRPDTO>(HqlGet, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericDAL = null;
                commonFunction = null;
            }
        }
        /// <summary>
        /// Returns a single row holding the highest LowestLevelInBOM across all items. It serves as
        /// the upper bound when walking BOM levels.
        /// </summary>
        public List<MasterScheduleMRPDTO> GetMaxLowLevelCode(LoginDTO LoginDTO)
        {
            // Only the non-lazy DAL is needed, since the query is a single aggregate with no
            // parameters.
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            try
            {
                string HqlGet = " ";
                // The maximum is taken over the whole Item table, not only over items on a
                // schedule, so the bound can exceed the levels present in any one schedule.
                HqlGet = @"Select  
                max(item.LowestLevelInBOM) as LowLevelCode  
            from   
                Item item 
            where  
                1=1   
";
                // The single aggregate row comes back inside a list, carried under its
                // LowLevelCode alias.
                return genericDAL.GetDistinctFieldsFromEachTableQuery<MasterScheduleMRPDTO>(HqlGet, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericDAL = null;
            }
        }
        /// <summary>
        /// This only builds the delete statement and returns it for the caller to run; nothing is
        /// executed here.
        /// </summary>
        public string DeleteMasterScheduleDetail(int MasterScheduleId)
        {
            // The try/catch only rethrows. Building the string from an int id involves no
            // conversion that can fail.
            try
            {
                // The statement names the physical table MMASTERSCHEDULEDETAIL, not the HQL
                // entity. For id 42 it ends with MASTERSCHEDULEID='42'.
                return "Delete From MMASTERSCHEDULEDETAIL where 1=1 and MASTERSCHEDULEID='" + MasterScheduleId + "'";
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Deletes the lines of one schedule that belong to one item and one SKU, records an event
        /// for it, and commits. It returns true on success and throws on any failure instead of
        /// returning false.
        /// </summary>
        public bool DeleteMasterScheduleDetails(int MasterScheduleId, int ItemId, int SKUId, LoginDTO LoginDTO)
        {
            // Null until it is built inside the try block, so the catch knows whether a rollback
            // is possible.
            IGenericLazyLoadingFrameDAL genericDAL = null;
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            try
            {
                // The lazy-loading DAL is tied to LoginDTO, the same object that supplies the user
                // id and machine address for the event record below.
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The ids are ints, so only numbers are concatenated into the SQL. Quoting them
                // relies on the database converting the string to a number.
                String HqlDelete = "DELETE FROM MMASTERSCHEDULEDETAIL WHERE MASTERSCHEDULEID='" + MasterScheduleId + "' AND ITEMID='" + ItemId + "' AND SKUID='" + SKUId + "'";
                // The event log is filled before the delete runs and passed along with it.
                // ExceuteUpdateQuery receives both, so the log travels with the statement.
                EventLogDTO EventLogDTO = FillEventLog.FillEventLog("Delete MasterScheduleDetail For MasterScheduleId>>" + MasterScheduleId + " and ItemId>>" + ItemId, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteMasterScheduleDetailEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                // The statement goes through ExceuteUpdateQuery rather than an HQL delete, because
                // its text names physical columns such as ITEMID and SKUID.
                genericDAL.ExceuteUpdateQuery(HqlDelete, LoginDTO, EventLogDTO);
                // The delete is committed only after ExceuteUpdateQuery returns. A throw from
                // either call goes to Rollback instead.
                genericDAL.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // Rollback is skipped when the DAL constructor itself failed, since nothing was
                // opened.
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                // Only references are cleared here; the outcome was settled by Commit or Rollback
                // above.
                genericDAL = null;
                FillEventLog = null;
            }
        }
        /// <summary>
        /// Removes every detail line of one schedule in one statement, records an event, and
        /// commits. Like the per-item variant, it returns true or throws.
        /// </summary>
        public bool DeleteDetails(int MasterScheduleId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericDAL = null;
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            try
            {
                // Built inside the try block for the same reason as in the per-item delete: a
                // constructor failure leaves genericDAL null and skips the rollback.
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // This removes every detail line of the schedule regardless of item, SKU or MRP
                // run.
                string HqlDelete = "DELETE FROM MMASTERSCHEDULEDETAIL WHERE MASTERSCHEDULEID='" + MasterScheduleId + "'";
                // The event message names only the schedule id, since no item is involved. The
                // event type is the same one used by the per-item delete.
                EventLogDTO EventLogDTO = FillEventLog.FillEventLog("Delete MasterScheduleDetail For MasterScheduleId>>" + MasterScheduleId, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteMasterScheduleDetailEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                // The steps run in the same order as the per-item delete: update, then commit,
                // with Rollback on any exception.
                genericDAL.ExceuteUpdateQuery(HqlDelete, LoginDTO, EventLogDTO);
                genericDAL.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                genericDAL = null;
                FillEventLog = null;
            }
        }
        /// <summary>
        /// Lists each distinct item and SKU pair used on one schedule with their ids, codes and
        /// names. Only those six fields of MasterScheduleDetailDTO are filled.
        /// </summary>
        public List<MasterScheduleDetailDTO> MasterScheduleDetailGet(int MasterScheduleId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                string HqlGet = "";
                // "distinct" collapses repeated lines. For example, a schedule with five lines
                // spread over two items, each in a single SKU, gives two rows.
                HqlGet = @"select distinct 
                masterscheduledetail.Item.Id as ItemId,masterscheduledetail.Item.Code as ItemCode, masterscheduledetail.Item.Name as ItemName,
                masterscheduledetail.SKU.Id as SKUId,masterscheduledetail.SKU.Code as SKUCode, masterscheduledetail.SKU.Name as SKUName 
            from 
                MasterScheduleDetail masterscheduledetail 
            where 1=1 
                and masterscheduledetail.MasterSchedule.Id= :masterscheduleid   
";
                string[] strNamedParam = { "masterscheduleid" };
                object[] strNamedValue = { MasterScheduleId };
                // The schedule id is the only placeholder, and it sits in the where clause.
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);
                // Nothing is committed or rolled back, since this uses the non-lazy DAL.
                return genericDAL.GetDistinctFieldsFromEachTableQuery<MasterScheduleDetailDTO>(HqlGet, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericDAL = null;
                commonFunction = null;
            }
        }
        /// <summary>
        /// Builds the pending report: open-balance lines of schedules that have an MRP record,
        /// narrowed by criteria and paged. When Count is true, it returns instead one DTO holding
        /// the row count.
        /// </summary>
        public List<MasterSchedulePendingAndRegisterDTO> GetMasterSchedulePending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                string PeriodToDate = "";
                string OUId = "";
                string HqlGet = "";
                // The pending report lists only lines with an open balance. This condition is
                // appended after the criteria filters.
                string TypeOfBalance = " and (masterscheduledetail.BalanceQuantity)>0";
                // A missing criteria object is rejected before any query text is built.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only SectionCriteriaList[0] is read. The report's own fields must be in the
                // first section, and any other sections reach the query only through
                // ApplyFilterForMasterScheduleReports.
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // Only the first section's attributes are scanned. If a field name appears twice,
                // the later entry overwrites the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Names are compared in lower case, so "PeriodToDate" and "periodtodate" both
                    // match. A null FieldName throws NullReferenceException at ToLower.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // FieldValue is taken as epoch time and formatted "yyyy/MM/dd". A
                        // non-numeric value throws at Convert.ToInt64.
                        PeriodToDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        // Convert.ToString keeps the value as text. An empty value counts as no OU
                        // criterion and falls back to WorkOUId below.
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                // The to-date is mandatory even though its value is not used in the query text
                // here.
                if (PeriodToDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0148);
                }

                // Without an "ouid" criterion the user's working OU is used. No ":ouid"
                // placeholder exists in this query, though, so the substitution leaves it
                // unchanged.
                if (OUId == "")
                {
                    OUId = Convert.ToString(LoginDTO.WorkOUId);
                }
                HqlGet = "";
                // Nine entities are joined through where conditions. The MRP join keeps only
                // schedules that have an MRP record in the same OU, and Id <> -1 drops the line
                // with id -1. SourceType 0 to 4 map to named types, so 5 or higher shows as
                // 'Others'.
                HqlGet = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id  as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,
            masterschedule.OU.Id as OUId,
            ou.Code as OUCode,
            ou.Name as OUName,
            masterscheduledetail.Party.Id as PartyId,
            party.Code as PartyCode,
            party.Name as PartyName,
            masterscheduledetail.Allocation.Id as AllocationId,
            allocation.Name as AllocationName,
            allocation.ShortName as AllocationShortName,
            item.IsMakeOrBuy as IsMakeOrBuy,
            item.LowestLevelInBOM as LowestLevelInBOM,
            (CASE WHEN masterscheduledetail.SourceType = 0 THEN 'Forecast' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 1 THEN 'SaleOrder' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 2 THEN 'InterCompanyRequirement' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 3 THEN 'MasterSchedule' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 4 THEN 'DirectEntry' 
                    ELSE 'Others' END END END END END) as Type,
                masterscheduledetail.ReferenceNumber as ReferenceNumber,
                masterscheduledetail.ReferenceDate as ReferenceDate,
            masterscheduledetail.Remarks as Remarks,
            masterscheduledetail.DateFrom as ScheduleDate,

            case when masterschedule.DemandType=0 then 'Dependent' else 'Independent' end as DemandType,

            (masterscheduledetail.TotalQuantity) as TotalQuantity,
            (masterscheduledetail.BalanceQuantity) as BalanceQuantity
            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                Party party,
                OrganizationUnit ou
                ,MRP mrp 
            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Party.Id=party.Id
                and masterschedule.OU.Id=ou.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and mrp.MasterSchedule.Id=masterschedule.Id 
                and mrp.OU.Id=masterschedule.OU.Id 
";
                // Request criteria are applied first, then the user's own criteria from LoginDTO.
                // Both are appended as extra and-conditions.
                HqlGet = ApplyFilterForMasterScheduleReports(HqlGet, CriteriaDTO, LoginDTO);
                // A null UserCriteriaDTO passes through unchanged, because the mapper acts only on
                // non-null criteria.
                HqlGet = ApplyFilterForMasterScheduleReports(HqlGet, LoginDTO.UserCriteriaDTO, LoginDTO);
                string[] strNamedParam = { "ouid" };
                object[] strNamedValue = { OUId };
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);
                // The balance condition must be appended before "order by", since it extends the
                // where clause.
                HqlGet += TypeOfBalance;
                // Rows sort by OU code, then by item code.
                HqlGet += @" order by 
";
                HqlGet += @"ou.Code,item.Code
";
                if (Count == false)
                {
                    // FirstNumber and MaxResult are handed to the DAL for paging; no slicing
                    // happens in this method.
                    return genericDAL.GetDistinctFieldsFromEachTableQuery<MasterSchedulePendingAndRegisterDTO>(HqlGet, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // The count path reuses the full query text, ordering included, and wraps the
                    // number in a one-element list so that both paths share a return type.
                    List<MasterSchedulePendingAndRegisterDTO> lit = new List<MasterSchedulePendingAndRegisterDTO>();
                    MasterSchedulePendingAndRegisterDTO dto = new MasterSchedulePendingAndRegisterDTO();
                    // TotalCount receives the HQL text, since this report is built in HQL.
                    int count = genericDAL.TotalCount(HqlGet, LoginDTO);
                    dto.NumberOfRecords = Convert.ToInt64(count);
                    lit.Add(dto);
                    return lit;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericDAL = null;
                commonFunction = null;
            }
        }
        /// <summary>
        /// Builds the register report in one of three layouts chosen by the "reporttype" criterion,
        /// over all lines of the selected schedules, closed ones included. The result is paged, or
        /// replaced by a count DTO when Count is true.
        /// </summary>
        public List<MasterSchedulePendingAndRegisterDTO> GetMasterScheduleRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string OUId = "";
                // ReportType defaults to 0, the line-detail layout, when no "reporttype" criterion
                // is given.
                int ReportType = 0;
                // MasterScheduleId and MRPRunId are gathered for the presence check below. The
                // filtering on them comes from the criteria mapper, which maps MasterScheduleId
                // and MrpRunId to query paths.
                string MasterScheduleId = "";
                string MRPRunId = "";
                string HqlGet = "";
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // Same scan rule as the pending report: only the first section is read, and a
                // later duplicate name wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        PeriodFromDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                    {
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "masterscheduleid")
                    {
                        MasterScheduleId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
                    {
                        // Convert.ToInt32 throws for non-numeric text, so a malformed "reporttype"
                        // fails the call before any query is built.
                        ReportType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrprunid")
                    {
                        MRPRunId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                // At least one of master schedule or MRP run must be chosen, so that the register
                // is not built over every schedule.
                if (MasterScheduleId == "" && MRPRunId == "")
                {
                    // The message is thrown as a NotFoundException, the same type used for missing
                    // criteria.
                    throw new NotFoundException("Please Select Master Schedule Or MRP From Filter");
                }
                HqlGet = "";
                // ReportType 0 gives line detail, 1 gives line detail per sub-period, and 2 gives
                // quantities summed per item and sub-period. Any other value leaves HqlGet empty.
                if (ReportType == 0)
                {
                    // Layout 0 has the same columns and joins as the pending report but no balance
                    // condition, so fully consumed lines also appear.
                    HqlGet = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id  as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,
            masterschedule.OU.Id as OUId,
            ou.Code as OUCode,
            ou.Name as OUName,
            masterscheduledetail.Party.Id as PartyId,
            party.Code as PartyCode,
            party.Name as PartyName,
            masterscheduledetail.Allocation.Id as AllocationId,
            allocation.Name as AllocationName,
            allocation.ShortName as AllocationShortName,
            item.IsMakeOrBuy as IsMakeOrBuy,
            item.LowestLevelInBOM as LowestLevelInBOM,
            (CASE WHEN masterscheduledetail.SourceType = 0 THEN 'Forecast' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 1 THEN 'SaleOrder' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 2 THEN 'InterCompanyRequirement' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 3 THEN 'MasterSchedule' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 4 THEN 'DirectEntry' 
                    ELSE 'Others' END END END END END) as Type,
                masterscheduledetail.ReferenceNumber as ReferenceNumber,
                masterscheduledetail.ReferenceDate as ReferenceDate,
            masterscheduledetail.Remarks as Remarks,
            masterscheduledetail.DateFrom as ScheduleDate,

            case when masterschedule.DemandType=0 then 'Dependent' else 'Independent' end as DemandType,

            (masterscheduledetail.TotalQuantity) as TotalQuantity,
            (masterscheduledetail.BalanceQuantity) as BalanceQuantity
            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                Party party,
                OrganizationUnit ou
                ,MRP mrp 
            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Party.Id=party.Id
                and masterschedule.OU.Id=ou.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and mrp.MasterSchedule.Id=masterschedule.Id 
                and mrp.OU.Id=masterschedule.OU.Id 
";
                }
                else if (ReportType == 1)
                {
                    // Layout 1 joins each line to every sub-period that wholly contains its
                    // DateFrom to DateTo span. With sub-periods of days 1–15 and 16–31, a line
                    // from day 10 to day 20 fits neither and is dropped. Nothing ties GBPeriod to
                    // the schedule, so all periods are candidates unless a PeriodType criterion
                    // narrows them. Quantity repeats TotalQuantity.
                    HqlGet = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id  as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,
            masterschedule.OU.Id as OUId,
            ou.Code as OUCode,
            ou.Name as OUName,
            masterscheduledetail.Party.Id as PartyId,
            party.Code as PartyCode,
            party.Name as PartyName,
                gbperioddetail.SubPeriodName as SubPeriodName,
            gbperioddetail.SubPeriodFromDate as Date,
            (CASE WHEN masterscheduledetail.SourceType = 0 THEN 'Forecast' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 1 THEN 'SaleOrder' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 2 THEN 'InterCompanyRequirement' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 3 THEN 'MasterSchedule' 
                    ELSE  CASE WHEN masterscheduledetail.SourceType = 4 THEN 'DirectEntry' 
                    ELSE 'Others' END END END END END) as Type,
                masterscheduledetail.ReferenceNumber as ReferenceNumber,
            masterscheduledetail.ReferenceDate as ReferenceDate,
            masterscheduledetail.Remarks as Remarks,
            masterscheduledetail.DateFrom as ScheduleDate,

            case when masterschedule.DemandType=0 then 'Dependent' else 'Independent' end as DemandType,

            (masterscheduledetail.TotalQuantity) as TotalQuantity,
            (masterscheduledetail.TotalQuantity) as Quantity,
            (masterscheduledetail.BalanceQuantity) as BalanceQuantity
            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                Party party,
                OrganizationUnit ou
                ,MRP mrp
                ,GBPeriod period,
                GBPeriodDetail gbperioddetail
            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Party.Id=party.Id
                and masterschedule.OU.Id=ou.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and  period.Id=gbperioddetail.GBPeriod.Id
                and masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
                and masterscheduledetail.DateTo<=gbperioddetail.SubPeriodToDate
                and mrp.MasterSchedule.Id=masterschedule.Id
                and mrp.OU.Id=masterschedule.OU.Id 
";
                }
                else if (ReportType == 2)
                {
                    // Layout 2 leaves out party, source and reference columns and sums per item,
                    // OU and sub-period. Lines of 10 and 5 in one sub-period give TotalQuantity 15
                    // and Quantity 15. The group-by is appended further down.
                    HqlGet = @"Select  
                item.Id as ItemId,
                item.Code as ItemCode,
                item.Name as ItemName,
                uom.Id  as PurchaseUOMId,
                uom.Code as PurchaseUOMCode,
                uom.Name as PurchaseUOMName,
                masterschedule.OU.Id as OUId,
                ou.Code as OUCode,
                ou.Name as OUName,
                gbperioddetail.SubPeriodName as SubPeriodName,
                gbperioddetail.SubPeriodFromDate as Date,
                SUM(masterscheduledetail.TotalQuantity) as TotalQuantity,
                SUM(masterscheduledetail.TotalQuantity) as Quantity,
                SUM(masterscheduledetail.BalanceQuantity) as BalanceQuantity
                from   
                    MasterScheduleDetail masterscheduledetail,
                    MasterSchedule  masterschedule,
                    Item item, 
                    UOM uom, 
                    MAllocation allocation, 
                    Party party,
                    OrganizationUnit ou
                    ,MRP mrp
                    ,GBPeriod period,
                    GBPeriodDetail gbperioddetail
                where 1=1 
                    and masterscheduledetail.Item.Id = item.Id
                    and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                    and masterscheduledetail.Party.Id=party.Id
                    and masterschedule.OU.Id=ou.Id
                    and masterscheduledetail.Id <> -1
                    and item.PurchaseUOM.Id = uom.Id
                    and masterscheduledetail.Allocation.Id = allocation.Id
                    and  period.Id=gbperioddetail.GBPeriod.Id
                    and masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
                    and masterscheduledetail.DateTo<=gbperioddetail.SubPeriodToDate
                    and mrp.MasterSchedule.Id=masterschedule.Id
                    and mrp.OU.Id=masterschedule.OU.Id 
";
                }
                // Request criteria go first and the user's criteria second, so both sets of
                // conditions end up in the where clause.
                HqlGet = ApplyFilterForMasterScheduleReports(HqlGet, CriteriaDTO, LoginDTO);
                HqlGet = ApplyFilterForMasterScheduleReports(HqlGet, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Neither ":ouid" nor ":reporttype" appears in the text built above, so this step
                // leaves all three layouts as they are.
                string[] strNamedParam = { "ouid", "reporttype" };
                object[] strNamedValue = { OUId, ReportType };
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);
                // Ordering depends on the layout: 0 sorts by OU and item, 1 also sorts by
                // sub-period start, and 2 sorts by sub-period start after grouping.
                if (ReportType == 0)
                {
                    HqlGet += @" order by 
";
                    HqlGet += @"ou.Code,item.Code
";
                }
                else if (ReportType == 1)
                {
                    HqlGet += @" order by 
";
                    HqlGet += @"ou.Code,item.Code,gbperioddetail.SubPeriodFromDate
";
                }
                else if (ReportType == 2)
                {
                    // For type 2 the group-by must list every non-aggregated select column. It
                    // also includes gbperioddetail.Id so that sub-periods sharing a name and start
                    // date stay separate.
                    HqlGet += @" group by 
";
                    HqlGet += @"item.Id,item.Code,item.Name,uom.Id,uom.Code,uom.Name,
";
                    HqlGet += @"masterschedule.OU.Id,ou.Code,ou.Name,
";
                    HqlGet += @"  gbperioddetail.SubPeriodName,gbperioddetail.SubPeriodFromDate,gbperioddetail.Id 
";
                    HqlGet += @" order by 
";
                    HqlGet += @"gbperioddetail.SubPeriodFromDate
";
                }
                if (Count == false)
                {
                    // The same paging hand-off as the pending report: FirstNumber and MaxResult go
                    // to the DAL.
                    return genericDAL.GetDistinctFieldsFromEachTableQuery<MasterSchedulePendingAndRegisterDTO>(HqlGet, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // FirstNumber, MaxResult and the built query text all go unused on this path.
                    List<MasterSchedulePendingAndRegisterDTO> lit = new List<MasterSchedulePendingAndRegisterDTO>();
                    MasterSchedulePendingAndRegisterDTO dto = new MasterSchedulePendingAndRegisterDTO();
                    // The register count path never queries the database, so NumberOfRecords is
                    // always 0 here.
                    int count = 0;
                    dto.NumberOfRecords = Convert.ToInt64(count);
                    lit.Add(dto);
                    return lit;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericDAL = null;
                commonFunction = null;
            }

        }
        /// <summary>
        /// Maps filter field names to HQL paths for the MRP requirement queries. The paths must use
        /// the aliases those queries declare, such as mrprundetail and period. A filter whose alias
        /// is absent from the target query makes the HQL invalid.
        /// </summary>
        public string ApplyFilterForMrpReports(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The helper is created per call; only ApplyCriteria is used from it.
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object returns Hql untouched, which lets callers pass
                // LoginDTO.UserCriteriaDTO without checking it first.
                if (CriteriaDTO != null)
                {
                    // Names on the left are matched against the criteria field names, and paths on
                    // the right use the requirement queries' aliases. For example, MrpRunId
                    // filters mrprundetail.MRPRun.Id, and OUId filters masterschedule.OU.Id.
                    string[,] fieldNames =
                {                       
                        {"Category", "item.Category.Id"},
                {"SubCategory", "item.SubCategory.Id"},
                {"ItmBrand", "item.ItemBrand.Id"},
                {"Model", "item.Model.Id"},
                {"ItemGroup", "item.ItemGroup.Id"},
                {"IsMakeOrBuy", "item.IsMakeOrBuy"},
                {"SourceType", "masterscheduledetail.SourceType"},
                {"Allocation", "allocation.Id"},
                {"LowLevelCode", "mrprundetail.LowLevelCode"},
                {"DemandType", "masterschedule.DemandType"},
                {"ItemId", "item.Id"},
                {"PeriodFromDate", " masterscheduledetail.DateFrom"},
                {"PeriodToDate", "masterscheduledetail.DateTo"},
                {"MasterScheduleId", "masterschedule.Id"},
                {"PeriodType", "period.PeriodType"},
                {"OUId", "masterschedule.OU.Id"},
                {"MrpRunId", "mrprundetail.MRPRun.Id"},
                {"MRPId", "mrp.Id"},

                    };
                    // ApplyCriteria receives the whole table together with LoginDTO, and its
                    // result replaces Hql.
                    Hql = commonFunction.ApplyCriteria(Hql, fieldNames, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonFunction = null;
            }
        }
        /// <summary>
        /// This is the mapping for the pending and register queries. Its MrpRunId and MRPId use
        /// different paths from the MRP mapping, so the two lists are not interchangeable.
        /// </summary>
        public string ApplyFilterForMasterScheduleReports(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                // As in the MRP mapper, null criteria leave the text unchanged.
                if (CriteriaDTO != null)
                {
                    // PeriodType maps to period.PeriodType. Of the queries using this mapper, only
                    // register layouts 1 and 2 declare the period alias. PartyId and AllocationId
                    // are mapped here but not in the MRP mapper.
                    string[,] fieldNames =
                {                       
                        {"Category", "item.Category.Id"},
                {"SubCategory", "item.SubCategory.Id"},
                {"ItmBrand", "item.ItemBrand.Id"},
                {"Model", "item.Model.Id"},
                {"ItemGroup", "item.ItemGroup.Id"},
                {"IsMakeOrBuy", "item.IsMakeOrBuy"},
                {"SourceType", "masterscheduledetail.SourceType"},
                {"Allocation", "allocation.Id"},
                {"LowLevelCode", "mrprundetail.LowLevelCode"},
                {"DemandType", "masterschedule.DemandType"},
                {"ItemId", "item.Id"},
                {"PeriodFromDate", " masterscheduledetail.DateFrom"},
                {"PeriodToDate", "masterscheduledetail.DateTo"},
                {"MasterScheduleId", "masterschedule.Id"},
                {"PeriodType", "period.PeriodType"},
                {"PartyId", "masterscheduledetail.Party.Id"},
                {"AllocationId", "masterscheduledetail.Allocation.Id"},
                {"MrpRunId", "masterscheduledetail.MRPRunId"},
                {"MRPId", "mrp.MRPId"},

                    };
                    // The extended text is returned to the caller, who then runs the placeholder
                    // substitution.
                    Hql = commonFunction.ApplyCriteria(Hql, fieldNames, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonFunction = null;
            }
        }
        /// <summary>
        /// For MRP Requirement Report 
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<MasterScheduleRequirementDTO> GetMasterScheduleRequirement(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // This method only reads; neither DAL object opens a transaction that needs Commit or
            // Rollback here.
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                // ReportType 0 and TypeOfQuantity 0 are the defaults, giving per-sub-period rows
                // summed by gross requirement.
                int ReportType = 0;
                string PeriodId = "";
                int TypeOfQuantity = 0;
                string TypeOfQuantityField = "";
                // HqlFilter gathers the period, OU and run-type conditions read from the criteria.
                // It later fills ":replacefilter" in the where clause.
                string HqlFilter = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string OUId = "";
                // This default only matters if a "mrpruntype" criterion is read; otherwise no
                // run-type filter is added.
                int MRPRunType = 1;
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // Every matching attribute appends to HqlFilter, so a repeated "ouid" or
                // "periodid" entry adds a second condition instead of replacing the first.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
                    {
                        ReportType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "typeofquantity")
                    {
                        TypeOfQuantity = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    // "periodid".ToLower() is already lower case, so this is a plain
                    // case-insensitive match like the others.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodid".ToLower())
                    {
                        PeriodId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // The period id is run through ToIdList before it is spliced into the
                        // filter, so only numeric ids reach the query text; with none, no filter.
                        if (ToIdList(PeriodId) != "")
                        {
                            HqlFilter += " and  period.Id in(" + ToIdList(PeriodId) + ")";
                        }
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        PeriodFromDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // Unlike the period branch, this one appends its condition even when ToIdList
                    // yields an empty list.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // The same ToIdList step applies here, so only numeric OU ids are spliced
                        // into the "in(...)" list.
                        HqlFilter += " and  masterschedule.OU.Id in(" + ToIdList(OUId) + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "mrpruntype".ToLower())
                    {
                        MRPRunType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // MRPRunType is already an int from Convert.ToInt32, so only a number is
                        // concatenated. With no "mrpruntype" criterion this filter is not added at
                        // all, and the default of 1 is never applied.
                        HqlFilter += " and  mrprun.Type in(" + MRPRunType + ")";
                    }
                }
                // Both period dates are required, although the where clause never uses either
                // value directly. Date filtering comes from the criteria list through
                // ApplyFilterForMrpReports.
                if (PeriodFromDate == "" || PeriodToDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0154);
                }
                string HqlGet = "";
                if (ReportType == 0)
                {
                    // Layout 0 gives one row per item and sub-period. mrprundetail joins the
                    // schedule line's item through PlanItem and links to the run, which links to
                    // the MRP of the line's schedule and OU. The quantity column and the filters
                    // are spliced in at ":replacefield" and ":replacefilter".
                    HqlGet = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,
            gbperioddetail.SubPeriodName as SubPeriodName,
            gbperioddetail.SubPeriodFromDate as Date,
            gbperioddetail.Id as SubPeriodId
            :replacefield
            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                MRPRunDetail mrprundetail,
                GBPeriod period,
                GBPeriodDetail gbperioddetail
                ,MRP mrp
                ,MRPRun mrprun



            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and item.Id=mrprundetail.PlanItem.Id 
                and  period.Id=gbperioddetail.GBPeriod.Id
                :replacefilter
                and masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
                and masterscheduledetail.DateTo<=gbperioddetail.SubPeriodToDate
                and mrp.MasterSchedule.Id=masterschedule.Id
                and mrp.OU.Id=masterschedule.OU.Id
                and mrprundetail.MRPRun.Id=mrprun.Id
                and mrp.Id=mrprun.MRP.Id 
";
                }
                else if (ReportType == 1)
                {
                    // Layout 1 adds ReferenceNumber and ReferenceDate, so rows split per reference
                    // within each item and sub-period.
                    HqlGet = @"Select  
            item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            uom.Id as PurchaseUOMId,
            uom.Code as PurchaseUOMCode,
            uom.Name as PurchaseUOMName,     
            masterscheduledetail.ReferenceNumber as ReferenceNumber,
            masterscheduledetail.ReferenceDate as ReferenceDate,
            gbperioddetail.SubPeriodName as SubPeriodName,
            gbperioddetail.SubPeriodFromDate as Date,
            gbperioddetail.Id as SubPeriodId

            :replacefield

            from   
                MasterScheduleDetail masterscheduledetail,
                MasterSchedule  masterschedule,
                Item item, 
                UOM uom, 
                MAllocation allocation, 
                MRPRunDetail mrprundetail,
                GBPeriod period,
                GBPeriodDetail gbperioddetail
                ,MRP mrp
                ,MRPRun mrprun

            where 1=1 
                and masterscheduledetail.Item.Id = item.Id
                and masterschedule.Id = masterscheduledetail.MasterSchedule.Id
                and masterscheduledetail.Id <> -1
                and item.PurchaseUOM.Id = uom.Id
                and masterscheduledetail.Allocation.Id = allocation.Id
                and item.Id=mrprundetail.PlanItem.Id 
            and  period.Id=gbperioddetail.GBPeriod.Id
                :replacefilter
                and  masterscheduledetail.DateFrom>=gbperioddetail.SubPeriodFromDate
                and  masterscheduledetail.DateTo <=gbperioddetail.SubPeriodToDate 
                and mrp.MasterSchedule.Id=masterschedule.Id
                and mrp.OU.Id=masterschedule.OU.Id
                and mrprundetail.MRPRun.Id=mrprun.Id
                and mrp.Id=mrprun.MRP.Id 
";
                }
                else
                {
                    // A ReportType other than 0 or 1 throws MethodNotAllowedException before any
                    // quantity or filter work.
                    throw new MethodNotAllowedException(ExceptionMessages.UNID0150);
                }
                // The chosen sum is injected into the select list through ":replacefield". Its
                // leading comma joins it to the preceding column, SubPeriodId.
                if (TypeOfQuantity == 0)
                {
                    // Example: TypeOfQuantity 1 puts ",Sum(mrprundetail.NetRequirement) as
                    // Quantity" after SubPeriodId, so each row gains a Quantity column.
                    TypeOfQuantityField = @",Sum(mrprundetail.TotalGrossRequirement) as Quantity ";
                }
                else if (TypeOfQuantity == 1)
                {
                    TypeOfQuantityField = @",Sum(mrprundetail.NetRequirement) as Quantity ";
                }
                else if (TypeOfQuantity == 2)
                {
                    TypeOfQuantityField = @",Sum(mrprundetail.PlannedOrderReleases) as Quantity ";
                }
                else
                {
                    // A TypeOfQuantity outside 0 to 2 is rejected here, before the filters or the
                    // group-by are appended.
                    throw new MethodNotAllowedException(ExceptionMessages.UNID0151);
                }

                // Filters are applied twice: first from the request criteria, then from the user's
                // own criteria held on LoginDTO. Each pass appends to the where clause, so both
                // sets must hold.
                HqlGet = ApplyFilterForMrpReports(HqlGet, CriteriaDTO, LoginDTO);
                HqlGet = ApplyFilterForMrpReports(HqlGet, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The group-by list must name every non-aggregated column in the matching select.
                // Report type 1 also selects ReferenceNumber and ReferenceDate, so both appear
                // here.
                if (ReportType == 0)
                {
                    // The criteria filters extend the where clause as text, so they must be
                    // appended before "group by" starts.
                    HqlGet += @" group by 
";
                    HqlGet += @"item.Id,item.Code,item.Name,uom.Id,uom.Code,uom.Name,gbperioddetail.SubPeriodName,gbperioddetail.Id,gbperioddetail.SubPeriodFromDate
";
                }
                else
                {
                    HqlGet += @" group by 
";
                    HqlGet += @"item.Id,item.Code,item.Name,uom.Id,uom.Code,uom.Name,masterscheduledetail.ReferenceNumber,masterscheduledetail.ReferenceDate,gbperioddetail.SubPeriodName,gbperioddetail.Id,gbperioddetail.SubPeriodFromDate
";
                }
                // The having clause mirrors the TypeOfQuantity choice so rows whose selected sum
                // is zero are dropped. TypeOfQuantity outside 0 to 2 already threw above, so one
                // branch always matches.
                HqlGet += @"having 
";
                if (TypeOfQuantity == 0)
                {
                    HqlGet += @"Sum(mrprundetail.TotalGrossRequirement) <> 0 ";
                }
                else if (TypeOfQuantity == 1)
                {
                    HqlGet += @"Sum(mrprundetail.NetRequirement) <>0 ";
                }
                else if (TypeOfQuantity == 2)
                {
                    HqlGet += @"Sum(mrprundetail.PlannedOrderReleases) <>0 ";
                }
                // Rows sort by item code, then by sub-period id.
                HqlGet += @" order by 
";
                HqlGet += @"item.Code,gbperioddetail.Id
";
                // "replacefield" and "replacefilter" must be substituted after
                // ApplyFilterForMrpReports and the group/having/order text are appended. The
                // placeholders sit inside the select list and the where clause, so substituting
                // earlier would change nothing. "periodid" and "reporttype" have no placeholder in
                // either query.
                string[] strNamedParam = { "periodid", "replacefield", "replacefilter", "reporttype" };
                // Values pair with names by index: PeriodId, then the quantity column, then the
                // filter text, then ReportType.
                object[] strNamedValue = { PeriodId, TypeOfQuantityField, HqlFilter, ReportType };
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);
                // As elsewhere, FirstNumber and MaxResult are passed through for paging.
                if (Count == false)
                {
                    return genericDAL.GetDistinctFieldsFromEachTableQuery<MasterScheduleRequirementDTO>(HqlGet, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<MasterScheduleRequirementDTO> lit = new List<MasterScheduleRequirementDTO>();
                    MasterScheduleRequirementDTO dto = new MasterScheduleRequirementDTO();
                    // TotalCount receives the grouped HQL, including the having and order-by text.
                    int count = genericDAL.TotalCount(HqlGet, LoginDTO);
                    dto.NumberOfRecords = Convert.ToInt64(count);
                    lit.Add(dto);
                    return lit;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericDAL = null;
                commonFunction = null;
            }
        }
        /// <summary>
        /// For Master Schedule List
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public IList<MasterScheduleDetail> GetMasterScheduleList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Loads whole MasterScheduleDetail entities, narrowed only by item and schedule
            // criteria, then commits. It returns the entities themselves, not DTOs.
            IGenericLazyLoadingFrameDAL genericDAL = null;
            try
            {
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string HqlGet = " ";
                // With no criteria, "1=1" alone remains, and every detail line of every schedule
                // is loaded.
                HqlGet = @"Select  
               masterscheduledetail  
           from   
               MasterScheduleDetail masterscheduledetail
           where  
               1=1   
";
                // Request criteria are applied first, then the user's criteria; a null set is
                // skipped by the mapper.
                HqlGet = ApplyGetMasterScheduleList(HqlGet, CriteriaDTO, LoginDTO);
                HqlGet = ApplyGetMasterScheduleList(HqlGet, LoginDTO.UserCriteriaDTO, LoginDTO);
                IList<MasterScheduleDetail> lit = genericDAL.GetGenericCriteriaLoadQuery<MasterScheduleDetail>(HqlGet, LoginDTO);
                // The commit follows the load, so a failed query goes to Rollback instead.
                genericDAL.Commit();
                return lit;
            }
            catch (Exception Ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                genericDAL = null;
            }
        }
        /// <summary>
        /// Only ItemId and MasterScheduleId are mapped, so other criteria fields do not affect the
        /// list query.
        /// </summary>
        public string ApplyGetMasterScheduleList(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Paths are HQL property paths under the masterscheduledetail alias, which is
                    // the only alias GetMasterScheduleList declares.
                    string[,] fieldNames =
                    {                       
                        {"ItemId", "masterscheduledetail.Item.Id"},
                        {"MasterScheduleId", "masterscheduledetail.MasterSchedule.Id"},
                    };
                    Hql = commonFunction.ApplyCriteria(Hql, fieldNames, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonFunction = null;
            }
        }
        /// <summary>
        /// GetMasterScheduleDetails
        /// </summary>
        /// <param name="MasterScheduleId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public List<MasterScheduleDetailsDTO> GetMasterScheduleDetails(int MasterScheduleId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericDAL = null;
            try
            {
                // Built inside the try block, so a constructor failure skips the rollback.
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string HqlGet = "";
                // This is native SQL run through ExceuteSelectQuery. The inner query sums balance
                // per item, SKU and source type, and only for lines with MRPRUNID = -1. The outer
                // query pivots those sums into one column per source type. Source type 7 is
                // counted both in WorkOrderDemandQuantity and in OtherQuantity. Source type 6
                // feeds SafetyQuantity and TotalQuantity but not OtherQuantity.
                HqlGet = @"select 
            a.ITEMID as ItemId,a.ITEMCODE as ItemCode,a.ITEMNAME as ItemName,a.SKUID as SKUId,a.SKUCODE as SKUCode,a.SKUNAME as SKUName,
            SUM(case when a.SOURCETYPE=0 then a.Balance else 0 end) ForeCastQuantity,
            SUM(case when a.SOURCETYPE=1 then a.Balance else 0 end) SaleOrderQuantity,
            SUM(case when a.SOURCETYPE=6 then a.Balance else 0 end) SafetyQuantity,
            SUM(case when a.SOURCETYPE=7 then a.Balance else 0 end) WorkOrderDemandQuantity,
            SUM(case when a.SOURCETYPE in(2,3,4,5,7) then a.Balance else 0 end) OtherQuantity,
            SUM(case when a.SOURCETYPE in(0,1,2,3,4,5,6,7) then a.Balance else 0 end) TotalQuantity

            from
            (select distinct 
            a.ITEMID,
            b.ITEMCODE,
            b.ITEMNAME, 
            a.SKUID, 
            c.SKUCODE,
            c.SKUNAME ,
            a.SOURCETYPE, 
            SUM(BALANCEQUANTITY)  Balance
            from MMASTERSCHEDULEDETAIL a, MITEM b, MSKU c
            where a.ITEMID=b.ITEMID 
            and a.SKUID =c.SKUID 
            and a.MASTERSCHEDULEID =:masterscheduleid 
            and a.MRPRUNID=-1  --added by jordan for redmine point 13658 
            group by a.ITEMID,b.ITEMCODE,
            b.ITEMNAME,a.SKUID,c.SKUCODE,
            c.SKUNAME , a.SOURCETYPE
            )a 
            group by a.ITEMID,a.ITEMCODE,a.ITEMNAME,a.SKUID,a.SKUCODE,a.SKUNAME 
            order by a.ITEMCODE  
";
                // Example: an item and SKU with balance 4 under source type 1 and 3 under type 7
                // give SaleOrderQuantity 4, WorkOrderDemandQuantity 3, OtherQuantity 3 and
                // TotalQuantity 7.
                string[] strNamedParam = { "masterscheduleid" };
                object[] strNamedValue = { MasterScheduleId };
                // The schedule id is the only placeholder, and it sits in the inner query's where
                // clause.
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);
                // The cast assumes ExceuteSelectQuery returns a List of this DTO; any other IList
                // type would throw an InvalidCastException.
                List<MasterScheduleDetailsDTO> lst = genericDAL.ExceuteSelectQuery<MasterScheduleDetailsDTO>(HqlGet, LoginDTO);
                // Even this read is committed, matching the other lazy-loading methods, with
                // Rollback on failure.
                genericDAL.Commit();
                return lst;
            }
            catch (Exception Ex)
            {
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                commonFunction = null;
                genericDAL = null;
            }
        }

        /// <summary>
        /// Builds a native SQL shortage report. Each schedule line carries the total open balance
        /// and the stock on hand for its item and SKU. When ShortageItem is 0, only lines whose
        /// stock is below that total are kept.
        /// </summary>
        public List<MasterScheduleShortageReportDTO> GetMasterScheduleShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // This report only reads. The query is native SQL, so results and counts go through
            // the SQL variants of the DAL calls.
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                int ReportType = 0;
                string HqlGet = "";
                // Both filter strings stay empty; they are only handed to the substitution step
                // below.
                string HqlFilter = "";
                string HqlReplaceFilter = "";
                string PeriodToDate = "";
                // A default of 1 means that without a "shortageitem" criterion every line is
                // returned, shortage or not.
                int ShortageItem = 1;
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // Same scan as the other reports: only the first section is read, and a later
                // duplicate name wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
                    {
                        ReportType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "shortageitem")
                    {
                        // Any value other than 0 leaves the shortage condition off.
                        ShortageItem = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                HqlGet = "";
                // TotalRequired comes from a subquery over every schedule's lines for the item and
                // SKU, with no schedule filter. Stock sums tstockposition quantity per item and
                // SKU. Both come in through left outer joins, so a line with no match keeps a null
                // total or stock. SourceType 0 to 4 show as FC, SO, ICR, MS and DE, and anything
                // else as O.
                HqlGet = @"select item.ITEMID                      AS ItemId,
                        item.ITEMCODE                    AS ItemCode,
                    item.ITEMNAME                    AS ItemName,
                        uom.UOMID                        AS UOMId,
                    uom.UOMCODE                      AS UOMCode,
                    uom.UOMNAME                      AS UOMName,
                    msd.PARTYID               AS PartyId,
                    party.PARTYCODE                 AS PartyCode,
                    party.PARTYNAME                 AS PartyName,
                    CASE
                        WHEN msd.SOURCETYPE = 0 THEN 'FC'
                        ELSE
                        CASE
                            WHEN msd.SOURCETYPE = 1 THEN 'SO'
                            ELSE
                            CASE
                                WHEN msd.SOURCETYPE = 2 THEN 'ICR'
                                ELSE
                                CASE
                                    WHEN msd.SOURCETYPE = 3 THEN 'MS'
                                    ELSE
                                    CASE
                                        WHEN msd.SOURCETYPE = 4 THEN 'DE'
                                        ELSE 'O'
                                    END
                                END
                            END
                        END
                    END                                AS Type,
                    msd.referencenumber           AS ReferenceNumber,
                    msd.referencedate             AS ReferenceDate,
                    msd.REMARKS               AS Remarks,
                    msd.DATEFROM              AS DateFrom,
                    CASE
                        WHEN ms.DEMANDTYPE = 0 THEN 'DP'
                        ELSE 'IDP'
                    END                                AS DemandType,
                    (msd.TOTALQUANTITY)    AS TotalQuantity,
                    (msd.BALANCEQUANTITY)  AS BalanceQuantity,
                    tot.TotalRequired as TotalRequired,
                    st.stock as Stock
		        from   MMASTERSCHEDULEDETAIL msd
				        left outer join  	
		        (select  
				        a.itemid,a.skuid,sum(balancequantity) TotalRequired
		        FROM 
				        MMASTERSCHEDULEDETAIL a ,
				        MMASTERSCHEDULE b  
		        WHERE 
				        a.MASTERSCHEDULEid=b.MASTERSCHEDULEid 
			        GROUP BY 
			        a.itemid,a.skuid ) tot on (msd.itemid=tot.itemid and msd.skuid=tot.skuid)
		        left outer join 
		        (select 
			        itemid,skuid,sum(quantity) stock 
			        from 
			        tstockposition 
			        where 
			        1=1
			        group by itemid,skuid) st on (msd.itemid=st.itemid and msd.skuid=st.skuid) ,
				        MMASTERSCHEDULE ms,
				        MITEM item,
				        MUOM uom,
				        MALLOCATION allocation,
				        MPARTY party,
				        MMRP mrp
		        where  1 = 1
				        AND msd.ITEMID = item.ITEMID
				        AND ms.MASTERSCHEDULEID = msd.MASTERSCHEDULEID
				        AND msd.PARTYID = party.PARTYID
				        AND msd.MASTERSCHEDULEDETAILID <> -1
				        AND item.PURCHASEUOMID = uom.UOMID
				        AND msd.ALLOCATIONID = allocation.ALLOCATIONID
				        AND mrp.MASTERSCHEDULEID = ms.MASTERSCHEDULEID
				        AND mrp.OUID = ms.OUID 
";
                // Criteria paths here are physical column names under the SQL aliases, not HQL
                // paths.
                HqlGet = ApplyMasterScheduleShortageReport(HqlGet, CriteriaDTO, LoginDTO);
                // Example of the later shortage condition: stock 40 against TotalRequired 50 keeps
                // the line, stock 60 drops it, and no stock row gives 0 < 50 and keeps it.
                HqlGet = ApplyMasterScheduleShortageReport(HqlGet, LoginDTO.UserCriteriaDTO, LoginDTO);

                // A null stock from the left join counts as zero, so items with no stock rows
                // are kept as short when this filter is on.
                if (ShortageItem == 0)
                {
                    // This condition is appended after both criteria passes, so it must start with
                    // "and" to extend the where clause.
                    HqlGet += @"and   COALESCE(st.stock,0)<tot.TotalRequired
";
                }

                // None of these placeholders appear in this query, so the substitution leaves the
                // text unchanged. PeriodToDate and ReportType are read but never used in the
                // query.
                string[] strNamedParam = { "replacefield", "replacefilter", "shortageitem" };
                object[] strNamedValue = { HqlFilter, HqlReplaceFilter, ShortageItem };
                HqlGet = commonFunction.ChangedByNamedParam(HqlGet, strNamedParam, strNamedValue);
                if (Count == false)
                {
                    // ExceuteSelectQuery runs the native SQL with FirstNumber and MaxResult for
                    // paging.
                    return genericDAL.ExceuteSelectQuery<MasterScheduleShortageReportDTO>(HqlGet, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // FirstNumber and MaxResult are not used when counting.
                    List<MasterScheduleShortageReportDTO> lit = new List<MasterScheduleShortageReportDTO>();
                    MasterScheduleShortageReportDTO dto = new MasterScheduleShortageReportDTO();
                    // This count uses TotalCountSql because the query is native SQL, not HQL, as
                    // in GetMasterScheduleListReport.
                    int count = genericDAL.TotalCountSql(HqlGet, LoginDTO);
                    dto.NumberOfRecords = Convert.ToInt64(count);
                    lit.Add(dto);
                    return lit;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericDAL = null;
                commonFunction = null;
            }

        }
        /// <summary>
        /// The column names here are physical table columns with the SQL aliases of the shortage
        /// query, not HQL property paths, so they must match that query's aliases.
        /// </summary>
        public string ApplyMasterScheduleShortageReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Example: an OUId criterion becomes a condition on ms.ouid, the OU of the
                    // schedule header rather than of the line.
                    string[,] fieldNames =
                {                       
                        {"Category", "item.categoryId"},
                {"SubCategory", "item.subcategoryId"},
                {"ItmBrand", "item.ItemBrandId"},
                {"Model", "item.modelId"},
                {"ItemGroup", "item.itemgroupid"},
                {"IsMakeOrBuy", "item.IsMakeOrBuy"},
                {"SourceType", "msd.SourceType"},
                {"Allocation", "allocation.Id"},
                {"LowLevelCode", "mrprundetail.LowLevelCode"},
                {"DemandType", "ms.DemandType"},
                {"ItemId", "item.itemId"},
                {"MasterScheduleId", "ms.MasterScheduleId"},
                {"OUId", "ms.ouid"},
                {"PeriodFromDate", "msd.DateFrom"},
                {"PeriodToDate", "msd.DateTo"},
                    };
                    // The extended SQL replaces Hql only when criteria were supplied.
                    Hql = commonFunction.ApplyCriteria(Hql, fieldNames, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonFunction = null;
            }
        }
        /// <summary>
        /// Lists master schedules with their OU codes and names through native SQL, paged. When
        /// Count is true, it returns instead one DTO holding the row count.
        /// </summary>
        public List<MasterScheduleListReportDTO> GetMasterScheduleListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            try
            {
                string HqlGet = "";
                // The where clause starts with the join condition instead of "1=1", and criteria
                // appended after it add to that condition.
                HqlGet = @"select 
          mastersch.MASTERSCHEDULEID as MasterScheduleId,
          mastersch.MASTERSCHEDULECODE as MasterScheduleCode,
          mastersch.MASTERSCHEDULENAME as MasterScheduleName,
          OU.OUID as OuId, 
          OU.ORGANIZATIONUNITCODE as OUCode, 
          OU.ORGANIZATIONUNITNAME as OUName
          from 
          MMASTERSCHEDULE mastersch,
          MORGANIZATIONUNIT OU 

          where 
           mastersch.OUID=OU.OUID 
";
                // Request criteria first, then the user's criteria; null sets pass through
                // unchanged.
                HqlGet = ApplyGetMasterScheduleListReport(HqlGet, CriteriaDTO, LoginDTO);
                HqlGet = ApplyGetMasterScheduleListReport(HqlGet, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (Count == false)
                {
                    // The cast requires ExceuteSelectQuery to return a concrete List of this DTO.
                    return genericDAL.ExceuteSelectQuery<MasterScheduleListReportDTO>(HqlGet, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // The count is wrapped in a one-element list so that both paths return the
                    // same type.
                    List<MasterScheduleListReportDTO> lit = new List<MasterScheduleListReportDTO>();
                    MasterScheduleListReportDTO dto = new MasterScheduleListReportDTO();
                    int count = genericDAL.TotalCountSql(HqlGet, LoginDTO);
                    dto.NumberOfRecords = Convert.ToInt64(count);
                    lit.Add(dto);
                    return lit;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genericDAL = null;
            }
        }
        /// <summary>
        /// Columns are physical names under the SQL aliases mastersch and OU, because
        /// GetMasterScheduleListReport runs native SQL.
        /// </summary>
        public string ApplyGetMasterScheduleListReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Only two filters apply. An OUId criterion narrows by MORGANIZATIONUNIT's
                    // OUID, which the join makes equal to the schedule's OUID.
                    string[,] fieldNames =
                {                       
                        {"MasterScheduleId", "mastersch.MASTERSCHEDULEID"},
                {"OUId", "OU.OUID"},
                    };
                    Hql = commonFunction.ApplyCriteria(Hql, fieldNames, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonFunction = null;
            }
        }

        /// <summary>
        /// Turns a comma-separated id string into a comma list of integers for an "in(...)" clause.
        /// Each part is trimmed of spaces and single quotes and kept only if it parses as a long,
        /// so "3, '7',x" becomes "3,7". A null or fully unparsable input yields an empty string,
        /// which leaves "in()" in the query.
        /// </summary>
        private static string ToIdList(string Values)
        {
            List<string> ids = new List<string>();
            // A null input becomes an empty string. Splitting "" yields one empty part, which
            // fails to parse, so the result is empty.
            foreach (string part in (Values ?? "").Split(','))
            {
                long id;
                // Trim removes surrounding spaces, then Trim('\'') strips single quotes. "-5"
                // parses and is kept; "1.5" does not parse and is dropped.
                if (long.TryParse(part.Trim().Trim('\''), out id))
                {
                    // The id is written back from the parsed number, so "007" becomes "7".
                    ids.Add(id.ToString());
                }
            }
            // Parts are joined by commas with no spaces, for example "3,7".
            return string.Join(",", ids);
        }
    }
}
