/*
 * Builds indent records from MRP actions, schedules job end times on a work center's daily shift,
 * fills and prunes indent resource lines before save, checks whether material was issued against
 * an indent, and returns paged indent picklists as JSON. FormIndent can reuse a data-access object
 * from its caller. Every other public method opens its own GenericNhibernateLazyLoadingFrameDAL,
 * commits or closes it on success, and rolls it back or closes it on failure before rethrowing.
 * The picklist methods build raw SQL, pass it through a private helper that applies CriteriaDTO
 * filters via CommonFunctionFrameDAL.ApplyCriteria, fill in placeholders, and run it with paging.
 * The class has no fields, so calls share no state beyond the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using System.ServiceModel;
using Microsoft.SqlServer.Server;
using TalraVia.DTO.Item;
using TalraVia.DTO.MRPRun;
using TalraVia.DTO.Routing;
using TalraVia.CustomCode.Production;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.MMBLL.Item;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.WorkCenter;
using Evrenia.MMBLL.MRPRun;
using Evrenia.MMBLL.BillOfResource;


namespace Evrenia.MMBLL.Indent
{
    /// <summary>
    /// Holds no fields, so every method works only on its arguments and the sessions it opens, and
    /// one instance can serve any number of calls.
    /// </summary>
    public class IndentLib : IIndentLib
    {
        /// <summary>
        /// Turns one MRP action into a new unsaved indent (IndentId 0) with exactly one detail line
        /// and one material line, both for the action's planned item and SKU. Only the business
        /// transaction type lookup touches the database. Everything else is copied from the action
        /// and from the login's work OU and period. A caller-supplied GenericDal is used as is and
        /// left open, while one created here is closed right after that lookup.
        /// </summary>
        public IndentDTO FormIndent(MRPActionDTO MRPActionDTO, LoginDTO LoginDTO,
              IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            
            try
            {

                TalraVia.Poco.Indent IndentPoco = new TalraVia.Poco.Indent();
                IndentDTO IndentDTO = new IndentDTO();

                IndentDTO.IndentId = 0;
                IndentDTO.BizTransactionTypeId = MRPActionDTO.ReleaseBizTransactionTypeId;

                // Records whether the session belongs to this method, so it is closed here only
                // when created here and the caller's session stays open for the caller's later
                // work.
                bool OwnDal = GenericDal == null;
                if (OwnDal)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                }
                // Looks up the transaction type named by the action's release type; its class id
                // is the only value taken from it.
                Evrenia.AdminDAL.Poco.BIZTransactionType BIZTransactionType = GenericDal.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(MRPActionDTO.ReleaseBizTransactionTypeId, LoginDTO);
                if (OwnDal)
                {
                    GenericDal.CloseConnection();
                }
                IndentDTO.BizTransactionTypeBIZTransactionTypeClassId = BIZTransactionType.BIZTransactionTypeClassId;

                IndentDTO.OUId = LoginDTO.WorkOUId;
                IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                IndentDTO.IndentIndentDate = MRPActionDTO.MRPActionPlannedStartDate;
                // Number and reference stay empty strings here; nothing in this method assigns
                // them.
                IndentDTO.IndentIndentNumber = "";
                IndentDTO.IndentReferenceNumber = "";
                IndentDTO.IndentReferenceDate = MRPActionDTO.MRPActionPlannedStartDate;
                IndentDTO.PartyBranchId = MRPActionDTO.PartyBranchId;
                IndentDTO.IndentExpectedFirstDeliveryDate = MRPActionDTO.MRPActionPlannedStartDate;
                // Completion is the planned start plus the action's lead time in days, so a start
                // on the 10th with LeadTime 5 gives the 15th. Indent date, reference date and
                // first delivery all share the planned start.
                IndentDTO.IndentExpectedCompletionDate = MRPActionDTO.MRPActionPlannedStartDate.AddDays(MRPActionDTO.LeadTime);
                IndentDTO.IndentNature = 1;


                // Both serial numbers start at 1 because the indent carries exactly one detail and
                // that detail exactly one material.
                IndentDetailDTO IndentDetailDTO = new IndentDetailDTO();
                IndentDetailDTO.IndentDetailSlNo = 1;
                IndentDetailDTO.ItemId = MRPActionDTO.PlanItemId;
                IndentDetailDTO.SKUId = MRPActionDTO.PlanSKUId;
                IndentDetailDTO.IndentDetailPlannedQuantity = MRPActionDTO.MRPActionImplementedQuantity;

                IndentMaterialDTO IndentMaterialDTO = new IndentMaterialDTO();
                IndentMaterialDTO.IndentMaterialSlNo = 1;
                IndentMaterialDTO.ItemId = MRPActionDTO.PlanItemId;
                IndentMaterialDTO.SKUId = MRPActionDTO.PlanSKUId;
                // Required quantity keeps the planned amount while total, net and final all take
                // the implemented amount, so a planned 100 released as 80 gives required 100 and
                // 80 for the other three.
                IndentMaterialDTO.IndentMaterialRequiredQuantity = MRPActionDTO.MRPActionPlannedQuantity;
                IndentMaterialDTO.IndentMaterialTotalQuantity = MRPActionDTO.MRPActionImplementedQuantity;
                IndentMaterialDTO.IndentMaterialNetQuantity = MRPActionDTO.MRPActionImplementedQuantity;
                IndentMaterialDTO.IndentMaterialFinalQuantity = MRPActionDTO.MRPActionImplementedQuantity;

                // Add is called on arrays this method never creates, so the DTO constructors must
                // supply them.
                IndentDetailDTO.IndentMaterialArray.Add(IndentMaterialDTO);
                IndentDTO.IndentDetailArray.Add(IndentDetailDTO);

                return IndentDTO;


            }
            catch (Exception)
            {
                // Rolls back whichever session GenericDal holds at this point, which is the
                // caller's own when one was passed in, so a failure here also rolls back the
                // caller's session.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw;
            }
        }

        /// <summary>
        /// Finds when a job of TotalDuration minutes ends on a work center that runs WorkingMinutes
        /// each day from its StartTime, both counted in minutes from midnight of StartDate. Day 0
        /// uses the minutes from job start to closing, and each later day uses a full shift. The
        /// job ends on the day the balance runs out, and the result is shifted back by
        /// LoginDTO.DatabaseOffset minutes.
        /// </summary>
        public DateTime CalcDate(int WorkCenterId, DateTime StartDate, double StartTime, int TotalDuration, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericDataLazyLoadingDALFactory = null;
            try
            {
                GenericDataLazyLoadingDALFactory = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                TalraVia.Poco.WorkCenter wk = GenericDataLazyLoadingDALFactory.Get<TalraVia.Poco.WorkCenter>(WorkCenterId, LoginDTO);
                // Both work center values are minutes, so StartTime 480 opens at 08:00 and
                // WorkingMinutes 540 closes at 17:00.
                int StartWkCenterTime = Convert.ToInt32(wk.StartTime);
                int WorkingMinutes = Convert.ToInt32(wk.WorkingMinutes);

                DateTime WorkCenterStartTime = StartDate.AddMinutes(StartWkCenterTime);

                // StartTime is also minutes from midnight of StartDate, so 600 means 10:00 that
                // day.
                DateTime StartJobTime = StartDate.AddMinutes(StartTime);

                DateTime endTime = WorkCenterStartTime.AddMinutes(WorkingMinutes);

                // Caps the loop at the whole shifts in the duration plus three, which leaves room
                // for day 0 and a partial last day; 1000 / 540 = 1 gives four passes.
                // WorkingMinutes must be non-zero: zero throws DivideByZeroException here, and the
                // catch closes the session and rethrows.
                int TotalDay = TotalDuration / WorkingMinutes;
                TotalDay = TotalDay + 3;
                int balanceMinute = 0;
                DateTime FinalTime = DateTime.Now;
                for (int i = 0; i < TotalDay; i++)
                {
                    if (i == 0)
                    {

                        // When the job starts at or after closing time, nothing is spent on day 0
                        // and the whole duration carries over to the following days.
                        if (endTime >= StartJobTime)
                        {
                            // Worked example: a start at 10:00 with closing at 17:00 gives 420
                            // minutes on day 0, so a 1000-minute job leaves a balance of 580 for
                            // later days.
                            TimeSpan timeSpan = endTime - StartJobTime;
                            int WorkedMinute = (int)timeSpan.TotalMinutes;
                            balanceMinute = TotalDuration - WorkedMinute;

                            // A job that fits before closing ends at start plus its duration, so
                            // 300 minutes from 10:00 ends at 15:00.
                            if (balanceMinute <= 0)
                            {
                                FinalTime = StartJobTime.AddMinutes(TotalDuration);
                                GenericDataLazyLoadingDALFactory.CloseConnection();

                                // Every return path subtracts DatabaseOffset minutes the same way
                                // before handing the time back.
                                FinalTime = FinalTime.AddMinutes(-1 * LoginDTO.DatabaseOffset);
                                return FinalTime;
                            }
                        }
                        else
                        {
                            balanceMinute = TotalDuration;
                        }

                    }
                    else
                    {

                        // A balance of at least one shift uses up day i entirely; continuing the
                        // example, 580 minus 540 leaves 40, and the running end is 17:00 on day 1.
                        if (balanceMinute >= WorkingMinutes)
                        {

                            balanceMinute = balanceMinute - WorkingMinutes;
                            FinalTime = WorkCenterStartTime.AddDays(i).AddMinutes(WorkingMinutes);

                            // An exact fit ends at closing of that day rather than moving on to
                            // the next day's opening.
                            if (balanceMinute == 0)
                            {
                                GenericDataLazyLoadingDALFactory.CloseConnection();

                                FinalTime = FinalTime.AddMinutes(-1 * LoginDTO.DatabaseOffset);
                                return FinalTime;
                            }
                        }
                        else
                        {
                            // A partial balance ends that many minutes after day i's opening, so
                            // the remaining 40 minutes finish at 08:40 on day 2.
                            FinalTime = WorkCenterStartTime.AddDays(i).AddMinutes(balanceMinute);
                            GenericDataLazyLoadingDALFactory.CloseConnection();

                            FinalTime = FinalTime.AddMinutes(-1 * LoginDTO.DatabaseOffset);
                            return FinalTime;
                        }

                    }
                }

                // Reached only when no pass returned. With a positive WorkingMinutes and a
                // non-negative TotalDuration, the day count prevents this. FinalTime then holds
                // DateTime.Now or the last full-shift end.
                GenericDataLazyLoadingDALFactory.CloseConnection();

                FinalTime = FinalTime.AddMinutes(-1 * LoginDTO.DatabaseOffset);
                return FinalTime;
            }
            catch (Exception ex)
            {
                // The session is created inside try, so it is still null if its construction
                // threw; only a created session is closed.
                if (GenericDataLazyLoadingDALFactory != null)
                {
                    GenericDataLazyLoadingDALFactory.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                GenericDataLazyLoadingDALFactory = null;
            }
        }

        /// <summary>
        /// Fills in missing resource lines on each indent through MRPActionBLL, then assigns
        /// resource dates along the routing of the first indent's first item and commits. Finally
        /// it drops placeholder resource lines whose four ids are all -1. Indents may be replaced
        /// by new objects, so callers must use the returned list rather than their own references.
        /// </summary>
        public List<IndentDTO> AssignIndentResoucreDuringSave(List<IndentDTO> IndentDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDataLazyLoadingDALFactory = null;
            IBillOfResourceBLL BillOfResourceBLLFactory = new BillOfResourceBLL();
            ICommonFunctionFrameDAL ComonFunctionFrameDALFactory = new CommonFunctionFrameDAL();
            IProductionDAL IProductionDALFactory = new ProductionDAL();
            IMRPActionBLL MRPActionBLLFactory = new MRPActionBLL();
            try
            {

                GenericDataLazyLoadingDALFactory = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                for (int IndentDTOIndex = 0; IndentDTOIndex < IndentDTOs.Count; IndentDTOIndex++)
                {
                    for (int IndentDetailDTOIndex = 0; IndentDetailDTOIndex < IndentDTOs[IndentDTOIndex].IndentDetailArray.Count; IndentDetailDTOIndex++)
                    {
                        // A detail needs resources when its array is null or empty. The whole
                        // indent is then handed over and replaced, and the inner loop re-reads the
                        // detail count from the replacement. With several empty details, the call
                        // repeats for each detail still empty after the earlier calls.
                        if (IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray == null || IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray.Count == 0)
                        {
                            // Shares this method's session, which is committed once after dating.
                            IndentDTOs[IndentDTOIndex] = MRPActionBLLFactory.AssignIndentResoucreDuringSave(IndentDTOs[IndentDTOIndex], LoginDTO, GenericDataLazyLoadingDALFactory);
                        }
                    }

                }
                // Routing and dating rest on the first indent's first detail only; an empty list
                // or an indent without details skips them and goes straight to the commit.
                if (IndentDTOs.Count > 0)
                {
                    if (IndentDTOs[0].IndentDetailArray.Count > 0)
                    {
                        // Reads the routing id of that item and uses row 0, so the query must
                        // return a row or indexing throws and the catch rolls back.
                        IList<ItemDTO> lstroutingId = GenericDataLazyLoadingDALFactory.ExceuteSelectQuery<ItemDTO>("select ROUTINGID as RoutingId from MITEM where ITEMID=" + IndentDTOs[0].IndentDetailArray[0].ItemId.ToString(), LoginDTO);

                        // Dating starts from MrpActionDate when it is not the empty string, and
                        // otherwise from the first indent's own indent date.
                        if (IndentDTOs[0].MrpActionDate != "")
                        {
                            IndentDTOs = MRPActionBLLFactory.AssignResourceDate(IndentDTOs, lstroutingId[0].RoutingId, Convert.ToDateTime(IndentDTOs[0].MrpActionDate), LoginDTO);
                        }
                        else
                        {
                            IndentDTOs = MRPActionBLLFactory.AssignResourceDate(IndentDTOs, lstroutingId[0].RoutingId, Convert.ToDateTime(IndentDTOs[0].IndentIndentDate.ToString("dd-MMM-yyyyy")), LoginDTO);
                        }
                    }
                }
                // Commits before pruning; the pruning below only rebuilds in-memory lists on the
                // DTOs.
                GenericDataLazyLoadingDALFactory.Commit();

                for (int IndentDTOIndex = 0; IndentDTOIndex < IndentDTOs.Count; IndentDTOIndex++)
                {
                    for (int IndentDetailDTOIndex = 0; IndentDetailDTOIndex < IndentDTOs[IndentDTOIndex].IndentDetailArray.Count; IndentDetailDTOIndex++)
                    {
                        if (IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray != null)
                        {
                            List<IndentResourceDTO> NewIndentResourceDTOs = new List<IndentResourceDTO>();

                            for (int IndentResourceDTOIndex = 0; IndentResourceDTOIndex < IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray.Count; IndentResourceDTOIndex++)
                            {
                                // A line is dropped only when BillofResourceId, ResourceTypeId,
                                // MachineId and EmployeeId are all -1; any single real id keeps
                                // it, so -1, -1, 7, -1 survives.
                                if (IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray[IndentResourceDTOIndex].BillofResourceId == -1 && IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray[IndentResourceDTOIndex].ResourceTypeId == -1 && IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray[IndentResourceDTOIndex].MachineId == -1 && IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray[IndentResourceDTOIndex].EmployeeId == -1)
                                {

                                }
                                else
                                {
                                    NewIndentResourceDTOs.Add(IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray[IndentResourceDTOIndex]);
                                }
                            }
                            // Replaces the list as a whole, so a null array stays null while a
                            // non-null one ends up holding only the kept lines, possibly none.
                            IndentDTOs[IndentDTOIndex].IndentDetailArray[IndentDetailDTOIndex].IndentResourceArray = NewIndentResourceDTOs;
                        }
                    }

                }


                return IndentDTOs;
            }
            catch (Exception ex)
            {
                if (GenericDataLazyLoadingDALFactory != null)
                {
                    GenericDataLazyLoadingDALFactory.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericDataLazyLoadingDALFactory = null;
                BillOfResourceBLLFactory = null;
                ComonFunctionFrameDALFactory = null;
                IProductionDALFactory = null;
                MRPActionBLLFactory = null;
            }
        }

        #region "Issue Status"
        /// <summary>
        /// Checks whether material was already issued against the indent and blocks closing its
        /// work order if so. Returns the empty string when closing may go ahead and throws
        /// MethodNotAllowedException otherwise. The session is committed on both normal paths and
        /// rolled back on failure.
        /// </summary>
        public string IssueQuantityforWorkorder(int IndentId, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericDataLazyLoadingDALFactory=null;
            string qry = "";
            List<WorkOrderShortageNewReportDTO> WorkOrderShortagList = null;
            try
            {
                GenericDataLazyLoadingDALFactory = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // For each input material line (Type 0, TYPEOFDATA 0), issued quantity is the
                // absolute value of the summed final quantity less the still-pending allocation.
                // Final 10 with pending 4 gives 6, and with no pending row the whole 10 counts as
                // issued. Each row also carries the largest transfer stock post type of the
                // indent's transaction type.
                qry = @"select 
            c.ITEMID as ItemId,
            d.ITEMCODE as ItemCode,
            d.ITEMNAME as ItemName,
            e.SKUID as SKUId,
            e.SKUCODE as SKUCode,
            e.SKUNAME as SKUName,
            CASE WHEN d.ISMAKEORBUY=0 then 'MAKE' else 'BUY' end as ISMakeOrBuy, 
            abs(case when max(vv.pendingquantity) is null then sum(c.finalquantity) else sum(c.finalquantity)-max(vv.pendingquantity) end ) AS IssuedQuantity ,
            MAX(biztype.transferstockposttype) as TransferStockpostType
            from
            TINDENT A 
            left outer join TINDENTDETAIL B on(  A.INDENTID=B.INDENTID)
            left outer join TINDENTMATERIAL C on(B.INDENTDETAILID=C.INDENTDETAILID)
 
            left outer join
            (select  
                d.ITEMID, d.skuid,SUM(a.pendingquantity) as pendingquantity ,b.ouid
            from  
                VpendingAllocationDetail a, TINDENT b ,TINDENTDETAIL c,TINDENTMATERIAL d
            where 
                1=1
                and a.objectheaderid=b.INDENTID
                and b.INDENTID=c.INDENTID
                and c.INDENTDETAILID=d.INDENTDETAILID
                and a.objectid=d.INDENTMATERIALID
                and a.objecttypeid=  -1899997494
                and b.STATUS in (0,1)
                and  d.TYPEOFDATA=0
                and b.expectedfirstdeliverydate >='1900-01-01'
                and b.expectedfirstdeliverydate <='9999-12-31'
                and b.indentid in (:indentid)
                --and  c.AllocationId in(-1)
            group by
                d.ITEMID,b.ouid,d.SKUID )vv  on (vv.ITEMID=C.ITEMID AND vv.SKUID=C.SKUID and vv.ouid=a.ouid),

            MITEM d,MSKU e,MUOM f, MBIZTRANSACTIONTYPE biztype
            where
                1=1
                and b.releasestatus not in(4,5,7)
                AND C.TYPEOFDATA=0
                and c.Type=0--input
                AND c.ITEMID=d.ITEMID
                AND c.SKUID=e.SKUID
                AND c.UOMID=f.UOMID
                and A.STATUS in (0,1)
   
                AND d.ItemOrTemplate=0  
                and A.INDENTID IN(:indentid) 
                and a.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
            --  and b.allocationid IN(-1) 
            group by c.ITEMID ,d.ITEMCODE ,d.ITEMNAME ,e.SKUID ,e.SKUCODE ,e.SKUNAME ,d.ISMAKEORBUY,f.UOMID ,f.UOMCODE ,f.UOMNAME 
";
                // Both :indentid placeholders are filled by plain text replacement with the
                // integer id, so the query runs with no bound parameters.
                qry = qry.Replace(":indentid", IndentId.ToString());

                WorkOrderShortagList = GenericDataLazyLoadingDALFactory.ExceuteSelectQuery<WorkOrderShortageNewReportDTO>(qry, LoginDTO);

                // No input material lines means nothing can have been issued, so closing is
                // allowed.
                if (WorkOrderShortagList.Count == 0)
                {
                    GenericDataLazyLoadingDALFactory.Commit();
                    return "";
                }

                // The decision rests on row 0's post type only; types 2 and 3 skip the issued
                // check and allow closing.
                if (WorkOrderShortagList[0].TransferStockpostType == 2 || WorkOrderShortagList[0].TransferStockpostType == 3)
                {


                }
                else
                {
                    // Any line with a positive issued quantity blocks closing, so the 6 from the
                    // example throws, while lines at zero pass.
                    List<WorkOrderShortageNewReportDTO> newlist = WorkOrderShortagList.FindAll(delegate (WorkOrderShortageNewReportDTO DTO)
                    { return DTO.IssuedQuantity > 0; });

                    if (newlist.Count > 0)
                    {
                        throw new MethodNotAllowedException("Issue is made so work order can not be closed..");
                    }
                }

                // Reached when nothing was issued or the post type skipped the check; the session,
                // used here only for the select, is committed before returning.
                GenericDataLazyLoadingDALFactory.Commit();


                return "";
            }
            catch (Exception ex)
            {
                if (GenericDataLazyLoadingDALFactory != null)
                {
                    GenericDataLazyLoadingDALFactory.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericDataLazyLoadingDALFactory = null;
                qry = "";
                WorkOrderShortagList = null;
            }
        }
        #endregion


        /// <summary>
        /// Returns as JSON one page of combine indents in the login's work OU whose posted detail
        /// has release status 3 or 6 and planned quantity above produced. Each row pairs the
        /// combine indent id with that indent's number. DISTINCT keeps one row per pair even when
        /// several posted details match.
        /// </summary>
        public string GetCombineIndentPickList(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO)
        {
            string qry = "";
            ICommonFunctionFrameDAL CommonFunctionFrameDALFactory = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDataLazyLoadingDALFactory = null;
            IList<IndentPicklistDTO> IndentPickList = new List<IndentPicklistDTO>();
            
            string json = "";
            try
            {

                GenericDataLazyLoadingDALFactory = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                qry = @"SELECT DISTINCT a.combineindentid as CombineIndentId, c.INDENTNUMBER as IndentNumber
                  FROM   TPOSTEDINDENTDETAIL a,
                          TINDENT c
                  WHERE  1 = 1     
                  AND a.RELEASESTATUS IN ( 3, 6 )
                  AND(a.planned - a.Produced ) > 0
                  AND a.combineindentid = c.INDENTID  
                  and c.OUID= :ouid 
";


                
                // Criteria are applied while the :ouid placeholder is still in the text, and the
                // OU id is written in afterwards; a null CriteriaDTO leaves the query as written.
                qry = ApplyCombineIndentPicklist(qry, CriteriaDTO, LoginDTO);
                qry = qry.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                
                // FirstNumber and MaxResult are handed to the DAL as paging arguments, apart from
                // the SQL text.
                IndentPickList = GenericDataLazyLoadingDALFactory.ExceuteSelectQuery<IndentPicklistDTO>(qry, LoginDTO, FirstNumber, MaxResult);
                json = CommonFunctionFrameDALFactory.SerializeJosn(IndentPickList);

                GenericDataLazyLoadingDALFactory.Commit();


                return json;
            }
            catch (Exception ex)
            {

                if (GenericDataLazyLoadingDALFactory != null)
                {
                    GenericDataLazyLoadingDALFactory.Rollback();
                }
                throw ex;
            }
            finally
            {
                qry = "";
                CommonFunctionFrameDALFactory = null;
                GenericDataLazyLoadingDALFactory = null;
                IndentPickList = null;
                json = "";

            }
        }

        /// <summary>
        /// Applies search criteria to the combine indent picklist query, passing one pair that ties
        /// the criteria field Number to the column c.INDENTNUMBER. Without criteria the SQL comes
        /// back unchanged.
        /// </summary>
        private string ApplyCombineIndentPicklist(string Sql,
       Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDALFactory = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] NotToApplyColumnSearch = { {"Number","c.INDENTNUMBER"} };
                    Sql = CommonFunctionFrameDALFactory.ApplyCriteria(Sql, NotToApplyColumnSearch, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDALFactory = null;
            }
        }

        /// <summary>
        /// Returns a JSON page of subcontract indents (nature 2) for one combine indent. Type 0
        /// lists the indents to move from. Any other Type lists the targets, which also needs a
        /// from-indent id and runs three statements on one session through temporary tables.
        /// Criteria are mandatory and must carry combineindentid.
        /// </summary>
        public string GetMinMaxSubContractPickList(int Type,int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO)
        {
            string qry = "";
            ICommonFunctionFrameDAL CommonFunctionFrameDALFactory = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDataLazyLoadingDALFactory = null;
            IList<IndentPicklistDTO> IndentPickList = new List<IndentPicklistDTO>();
            string json = "";
            int combineindentid = -1;
            int FromIndentId = -1;

            try
            {
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names match regardless of case, and if a name appears more
                            // than once the last value wins; a value that is not an integer makes
                            // Convert.ToInt32 throw.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "combineindentid")
                            {
                                combineindentid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fromindentid")
                            {
                                FromIndentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                        }
                    }

                }
                else
                {
                    throw new MethodNotAllowedException("Criteria must be given for filter..");

                }
                // -1 is the not-found marker, so an explicit combineindentid of -1 is rejected
                // just like a missing one.
                if (combineindentid == -1)
                {
                    throw new MethodNotAllowedException("CombineIndentId must be given for filter..");
                }

                // The session opens only after validation, so a rejected request throws before
                // touching the database and the catch has nothing to roll back.
                GenericDataLazyLoadingDALFactory = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                if (Type == 0)
                {
                    // A posted detail qualifies when it still has quantity available to work, is
                    // the combine indent's own row, or has a number matching '%_1'. In that LIKE
                    // pattern the underscore matches any one character, so any number of two or
                    // more characters ending in 1 matches.
                    qry = @"SELECT a.COMBINEINDENTID  as CombineIndentId,
                a.INDENTID as Id,
                a.INDENTNUMBER as IndentNumber
            FROM TPOSTEDINDENTDETAIL a,
               TINDENT b
            WHERE  1 = 1
                AND a.INDENTID = b.INDENTID
                AND b.NATURE IN( 2 ) and (a.AVAILABLETOWORK>0 or a.COMBINEINDENTID=b.INDENTID or a.INDENTNUMBER like'%_1') 
";
                    qry = ApplySubContractFromIndentPicklist(qry, CriteriaDTO, LoginDTO);

                    IndentPickList = GenericDataLazyLoadingDALFactory.ExceuteSelectQuery<IndentPicklistDTO>(qry, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // Targets are listed relative to a starting indent, so a missing fromindentid
                    // throws before any SQL runs.
                    if (FromIndentId == -1)
                    {
                        throw new MethodNotAllowedException("From Indent to be passed for filter..");
                    }
                    // Step one copies nature-2 posted details into the session temp table #temp,
                    // numbering them from 1 within each combine indent and nature as SLNO.
                    qry = @"SELECT a.COMBINEINDENTID,
                    a.INDENTID,
                    a.INDENTNUMBER,
                    a.ROUTINGDETAILSLNO,
                    ROW_NUMBER() over (partition by a.CombineIndentId,b.Nature order by a.CombineIndentId) SLNO
            INTO   #temp
            FROM TPOSTEDINDENTDETAIL a,
                    TINDENT b
            WHERE  1 = 1          
            AND a.INDENTID = b.INDENTID
            AND b.NATURE IN( 2 ) 
";
                    qry = ApplySubContractToIndentPicklist(qry, CriteriaDTO, LoginDTO);
                    // Appended after the criteria, so only indents with ids from FromIndentId
                    // upward are numbered.
                    qry = qry + " and a.IndentId>=" + FromIndentId.ToString();
                    // #temp exists only in this session, so the next two statements must run on
                    // the same one; the final read therefore uses ExceuteSelectQuerySameSession.
                    GenericDataLazyLoadingDALFactory.ExceuteQuery(qry, LoginDTO);
                    // Step two joins each row to the row of the same combine indent whose routing
                    // step is one lower, storing that step as PREVROUTINGDETAILSLNO, or 0 when
                    // there is none.
                    qry = @"SELECT a.COMBINEINDENTID,
			        a.IndentId,
			        a.IndentNumber,
			        a.ROUTINGDETAILSLNO,
			        a.slno,
			        Isnull(MAX(b.ROUTINGDETAILSLNO), 0) AS PREVROUTINGDETAILSLNO
	        INTO   #temp1
			    from #temp a
			        LEFT OUTER JOIN #temp b
				    ON(a.COMBINEINDENTID = b.COMBINEINDENTID
					        AND a.ROUTINGDETAILSLNO-1  = b.ROUTINGDETAILSLNO )
	        WHERE  1 = 1
	        GROUP BY a.COMBINEINDENTID,
				        a.IndentId,
				        a.IndentNumber,
				        a.ROUTINGDETAILSLNO,
				        a.slno 
";
                    GenericDataLazyLoadingDALFactory.ExceuteQuery(qry, LoginDTO);
                    // Step three keeps a row when its step directly follows a step present in
                    // #temp, or when it is numbered first. For steps 1, 2 and 4, it keeps 1 (1 -
                    // 0) and 2 (2 - 1), but keeps 4 only if its SLNO is 1, since 4 - 0 is not 1.
                    qry = @"SELECT
                    COMBINEINDENTID as CombineIndentId,
                    IndentId as Id,
                    IndentNumber as IndentNumber
            FROM   #temp1
            WHERE  1 = 1
            AND(ROUTINGDETAILSLNO - PREVROUTINGDETAILSLNO = 1
                  OR SLNO = 1) order by IndentId asc  
";

                    // Paging applies only to this final read, not to the temp-table steps.
                    IndentPickList = GenericDataLazyLoadingDALFactory.ExceuteSelectQuerySameSession<IndentPicklistDTO>(qry, LoginDTO, FirstNumber, MaxResult);
                }

                json = CommonFunctionFrameDALFactory.SerializeJosn(IndentPickList);

                GenericDataLazyLoadingDALFactory.Commit();


                return json;
            }
            catch (Exception ex)
            {

                if (GenericDataLazyLoadingDALFactory != null)
                {
                    GenericDataLazyLoadingDALFactory.Rollback();
                }
                throw ex;
            }
            finally
            {
                qry = "";
                CommonFunctionFrameDALFactory = null;
                GenericDataLazyLoadingDALFactory = null;
                IndentPickList = null;
                json = "";

            }
        }

        /// <summary>
        /// Applies search criteria to the from-side subcontract query, passing pairs that tie
        /// CombineIndentId to a.COMBINEINDENTID and IndentNumber to a.INDENTNUMBER; null criteria
        /// leave the SQL unchanged.
        /// </summary>
        private string ApplySubContractFromIndentPicklist(string Sql,
       Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDALFactory = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] NotToApplyColumnSearch = { {"CombineIndentId","a.COMBINEINDENTID"},
                                                         {"IndentNumber","a.INDENTNUMBER"}};
                    Sql = CommonFunctionFrameDALFactory.ApplyCriteria(Sql, NotToApplyColumnSearch, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDALFactory = null;
            }
        }

        /// <summary>
        /// Does the same for the target-side query with the same two pairs, which fit because that
        /// query also aliases TPOSTEDINDENTDETAIL as a.
        /// </summary>
        private string ApplySubContractToIndentPicklist(string Sql,
       Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDALFactory = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] NotToApplyColumnSearch = { {"CombineIndentId","a.COMBINEINDENTID"},
                                                        {"IndentNumber","a.INDENTNUMBER"}};
                    Sql = CommonFunctionFrameDALFactory.ApplyCriteria(Sql, NotToApplyColumnSearch, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDALFactory = null;
            }
        }

    }

}
