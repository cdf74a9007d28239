/*
 * Serves amendment, settlement, short-close, shortage-report, load and picklist requests for work
 * orders and indents. Each request is handed to IndentDAL, and the returned DTO list is turned
 * into a JSON string through CommonFunctionFrameDAL. The paged report methods share one pattern:
 * with Count false they return a serialized page bounded by FirstNumber and MaxResult, and with
 * Count true they return only the record total read from the first row. The write operations
 * (CloseWorkOrder, DeleteIndentMaterial, SaveMultipleAmendmentIndent) instead open a
 * GenericNhibernateLazyLoadingFrameDAL for the caller's LoginDTO, do their work on it, commit once
 * at the end and roll back if anything throws. The methods here build their own DAL objects on
 * each call and keep no state between calls.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using Evrenia;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Indent;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Production;
using TalraVia.DTO.Store;
using TalraVia.Poco;

#endregion

namespace Evrenia.MMBLL.Indent
{
    public partial class IndentBLL : IIndentBLL
    {
        #region IIndentBLL Members

        /// <summary>
        /// Returns the amendment picklist page as JSON; FirstNumber and MaxResult are passed
        /// unchanged to AmendmentPicklist, so the paging rules are set there.
        /// </summary>
        public string AmendmentSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
               
                   List<IndentPicklistDTO> IndentPicklistDTOs = IndentDAL.AmendmentPicklist(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                   return CommonFunctionFrameDAL.SerializeJson(IndentPicklistDTOs);
                           
            }
            catch (Exception Ex)
            {
                // Exceptions are passed on to the caller; nothing is logged or translated here.
                throw Ex;
            }
            finally
            {
                // Clearing the locals in finally does not change the returned string, which is
                // already evaluated when return runs.
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }

        }

        /// <summary>
        /// Reads the settlement rows for one work order by id and serializes the whole list; this
        /// method opens no session or transaction of its own.
        /// </summary>
        public string WorkOrderSettlement(int WorkOrderId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();

            try
            {
                List<WorkOrderSettlementDTO> WorkOrderSettlementDTO = IndentDAL.GetWorkOrderSettlement(WorkOrderId, LoginDTO);

                return CommonFunctionFrameDAL.SerializeJson(WorkOrderSettlementDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// Delegates to WorkOrderShortClose and returns its rows in the same WorkOrderSettlementDTO
        /// shape as WorkOrderSettlement, so callers can parse both replies alike.
        /// </summary>
        public string ShortCloseWorkOrder(int WorkOrderId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();

            try
            {
                List<WorkOrderSettlementDTO> WorkOrderSettlementDTO = IndentDAL.WorkOrderShortClose(WorkOrderId, LoginDTO);

                return CommonFunctionFrameDAL.SerializeJson(WorkOrderSettlementDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// Serves two kinds of call from one method: a data request when Count is false and a total
        /// request when Count is true.
        /// </summary>
        public string GetWorkOrderShortageNewReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
                string Result = "";
                // Count false: the DAL is told not to count, and the page of rows is serialized as
                // JSON.
                if (!Count)
                {
                    List<WorkOrderShortageNewReportDTO> WorkOrderShortageNewReportDTO = IndentDAL.GetWorkOrderShortageNewReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionFrameDAL.SerializeJson(WorkOrderShortageNewReportDTO);
                }
                else
                {
                    // Count true: only NumberOfRecords of the first returned row is used, so a
                    // total of 250 comes back as the plain string "250" rather than JSON. This
                    // requires the DAL to return at least one row in count mode.
                    List<WorkOrderShortageNewReportDTO> WorkOrderShortageNewReportDTO = IndentDAL.GetWorkOrderShortageNewReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = WorkOrderShortageNewReportDTO[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// Uses the same Count switch as GetWorkOrderShortageNewReport, but the rows are
        /// ProjectWiseShortageDTO. The local is named WorkOrderShortageNewReportDTO while holding
        /// that other type.
        /// </summary>
        public string GetProjectWiseShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
                string Result = "";
                if (!Count)
                {
                    List<ProjectWiseShortageDTO> WorkOrderShortageNewReportDTO = IndentDAL.GetProjectWiseShortage(FirstNumber, MaxResult,CriteriaDTO,LoginDTO, false);
                    Result = CommonFunctionFrameDAL.SerializeJson(WorkOrderShortageNewReportDTO);
                }
                else
                {
                    List<ProjectWiseShortageDTO> WorkOrderShortageNewReportDTO = IndentDAL.GetProjectWiseShortage(FirstNumber, MaxResult,CriteriaDTO,LoginDTO, Count);
                    // The total is read from the first row, so count mode expects a non-empty
                    // list.
                    Result = WorkOrderShortageNewReportDTO[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// Uses the same row type as the work-order shortage report, WorkOrderShortageNewReportDTO,
        /// so both replies share one JSON shape; only the DAL query differs.
        /// </summary>
        public string GetIndentBasedShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
                string Result = "";
                if (!Count)
                {
                    List<WorkOrderShortageNewReportDTO> WorkOrderShortageNewReportDTO = IndentDAL.GetIndentBasedShortage(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionFrameDAL.SerializeJson(WorkOrderShortageNewReportDTO);
                }
                else
                {
                    List<WorkOrderShortageNewReportDTO> WorkOrderShortageNewReportDTO = IndentDAL.GetIndentBasedShortage(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = WorkOrderShortageNewReportDTO[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// Returns paged print data for work order generation, using the same Count switch;
        /// WorkOrderGenerationSOPrintReport is both the row type and the local's name.
        /// </summary>
        public string GetWorkOrderGenerationSOPrintReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
                string Result = "";
                if (!Count)
                {
                    List<WorkOrderGenerationSOPrintReport> WorkOrderGenerationSOPrintReport = IndentDAL.GetWorkOrderGenerationSOPrintReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionFrameDAL.SerializeJson(WorkOrderGenerationSOPrintReport);
                }
                else
                {
                    List<WorkOrderGenerationSOPrintReport> WorkOrderGenerationSOPrintReport = IndentDAL.GetWorkOrderGenerationSOPrintReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the other reports, count mode returns the first row's NumberOfRecords
                    // as text.
                    Result = WorkOrderGenerationSOPrintReport[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }

        /// <summary>
        /// This method is not paged: every AutoRoutingDTO the DAL returns for the criteria is
        /// serialized in one reply.
        /// </summary>
        public string GetAutoRoutingDateTime(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
           ICommonFunctionFrameDAL CommonFunctionFrameDAL=new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL=new IndentDAL();
            try
            {
                List<TalraVia.DTO.Routing.AutoRoutingDTO> AutoRoutingDTO = IndentDAL.GetAutoRoutingDateTime(CriteriaDTO,
                    LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson(AutoRoutingDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }
        /// <summary>
        /// Work center load reuses TempIndentDTO as its row type; count mode reads NumberOfRecords
        /// from the first row, as the other reports do.
        /// </summary>
        public string WorkCenterWiseLoad(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
              ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL IndentDAL = new IndentDAL();
            try
            {
                string Result = "";
                if (!Count)
                {
                    List<TempIndentDTO> WorkCenterWiseLoadDTO = IndentDAL.WorkCenterWiseLoad(FirstNumber, MaxResult,CriteriaDTO,LoginDTO, false);
                    Result = CommonFunctionFrameDAL.SerializeJson(WorkCenterWiseLoadDTO);
                }
                else
                {
                    List<TempIndentDTO> WorkCenterWiseLoadDTO = IndentDAL.WorkCenterWiseLoad(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = WorkCenterWiseLoadDTO[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IndentDAL = null;
            }
        }
        /// <summary>
        /// Sets RELEASESTATUS to 5 on the detail lines of a work order and of every work order
        /// combined with it, and returns true once the change is committed.
        /// </summary>
        public bool CloseWorkOrder(int IndentId, LoginDTO LoginDTO)
        {
             // Declared null before the try so the catch can tell whether the session was created
             // before the failure.
             IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string SQLQuery = "";
            

                if (IndentId != -1)
                {
                    //for closing the Individual work order
                    SQLQuery = @"update
                TINDENTDETAIL
            set  
                RELEASESTATUS=5 
            from
                TINDENT a,TINDENT  b
            where  a.COMBINEINDENTID=b.COMBINEINDENTID
                and b.INDENTID=TINDENTDETAIL.INDENTID
                and a.INDENTID=:indentid 
";
                    // The join matches indent a, the one passed in, to every indent b with the
                    // same COMBINEINDENTID, then updates the TINDENTDETAIL rows of each b. For
                    // example, if indents 10 and 11 are combined, passing 10 updates the details
                    // of both.
                    string[] ColumnNameArr = { "indentid" };
                    object[] Values = { IndentId };
                    // The :indentid placeholder and its value go through ChangedByNamedParam,
                    // which returns the query string that is then executed.
                    SQLQuery = CommonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, ColumnNameArr, Values);

                }
                
                // The update runs on the session opened above and stays uncommitted until Commit,
                // so a failure here reaches the catch and is rolled back.
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SQLQuery, LoginDTO,null);

                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // The null check covers a failure inside the GenericNhibernateLazyLoadingFrameDAL
                // constructor, when there is no session to roll back.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the rows selected by the criteria as JSON; the local is named ExecutedIndentDTO
        /// but holds LimitWorkorderGenerationDTO rows.
        /// </summary>
        public string SettingLimitForWorkorderGeneration(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentDAL IndentDAL = new IndentDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL=new CommonFunctionFrameDAL();
            try
            {
                List<LimitWorkorderGenerationDTO> ExecutedIndentDTO =
                    IndentDAL.SettingLimitForWorkorderGeneration(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson(ExecutedIndentDTO);

            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {

                IndentDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }



        /// <summary>
        /// Builds the multi-process picklist from the criteria alone, with no paging arguments, and
        /// serializes every row returned.
        /// </summary>
        public string MultiProcessNewPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentDAL IndentDAL = new IndentDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<MultiProcessPicklistDTO> ExecutedIndentDTO =
                    IndentDAL.MultiProcessNewPicklist(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson(ExecutedIndentDTO);

            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {

                IndentDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Serializes the ProductionDetailDTO rows that CalculatePrevProcessTime produces for one
        /// indent; the calculation itself happens in that DAL call.
        /// </summary>
        public string CalculatePrevProcessTime(int IndentId, LoginDTO LoginDTO)
        {
            IIndentDAL IndentDAL = new IndentDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<ProductionDetailDTO> ProductionDetailDTOs =
                    IndentDAL.CalculatePrevProcessTime(IndentId, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson(ProductionDetailDTOs);

            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {

                IndentDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Deletes one IndentMaterial row by id in its own session and commits at once, so the
        /// delete cannot be grouped with other changes in a single transaction.
        /// </summary>
        public bool DeleteIndentMaterial(int IndentMaterialId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                GenericLazyLoadingFrameDAL.Delete<IndentMaterial>(IndentMaterialId, LoginDTO, null);
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // If Delete or Commit throws, the delete is rolled back before the exception is
                // rethrown.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Type is passed straight to WorkOrderAmendementLoad together with the criteria; its
        /// allowed values are decided by that DAL method and are not checked here.
        /// </summary>
        public string WorkOrderAmendementLoad(int Type, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IIndentDAL IIndentDAL = new IndentDAL();
            List<IndentDTO> lstIndentDTO = null;
            string JsonString = "";
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                lstIndentDTO = IIndentDAL.WorkOrderAmendementLoad(Type, CriteriaDTO, LoginDTO);
                // Serialized with SerializeJosn, the same helper that
                // WorkOrderAmendementHeaderLoad uses, rather than the SerializeJson used by the
                // methods above.
                JsonString = ICommonFunctionFrameDAL.SerializeJosn(lstIndentDTO);

                return JsonString;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                IIndentDAL = null;
                lstIndentDTO = null;
                JsonString = null;
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Loads the amendment header rows for one indent as an IList and returns them as JSON.
        /// </summary>
        public string WorkOrderAmendementHeaderLoad(int IndentId, LoginDTO LoginDTO)
        {

            IIndentDAL IIndentDAL = new IndentDAL();
            IList<IndentForAmendmentHeaderDTO> IndentDTO = null;
            string JsonString = "";
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                IndentDTO = IIndentDAL.WorkOrderAmendementHeaderLoad(IndentId, LoginDTO);
                JsonString = ICommonFunctionFrameDAL.SerializeJosn(IndentDTO);
                return JsonString;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                IIndentDAL = null;
                IndentDTO = null;
                JsonString = null;
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Saves every amended indent in the list inside one session and commits once, so the batch
        /// is all-or-nothing. If the third of five saves throws, the first two are rolled back as
        /// well.
        /// </summary>
        public string SaveMultipleAmendmentIndent(List<IndentDTO> IndentDTOs, LoginDTO LoginDTO)
        {
            string ReturnWorkOrderNo = "";
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                for (int i = 0; i < IndentDTOs.Count; i++)
                {
                    // Each save receives the shared GenericLazyLoadingFrameDAL instead of opening
                    // its own, and its returned work order number is appended after a CRLF.
                    // Numbers A and B therefore give "\r\nA\r\nB", a string that starts with a
                    // line break.
                    ReturnWorkOrderNo += "\r\n" + AmendmentWorkOrderSaveSameSession(IndentDTOs[i], LoginDTO, GenericLazyLoadingFrameDAL);
                }
                // An empty list skips the loop, commits without changes and returns an empty
                // string.
                GenericLazyLoadingFrameDAL.Commit();
                return ReturnWorkOrderNo;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw Ex;
            }
            finally
            {
                // Resetting the local here does not affect the string already being returned.
                ReturnWorkOrderNo = null;
            }
        }


        #endregion

    }

}
