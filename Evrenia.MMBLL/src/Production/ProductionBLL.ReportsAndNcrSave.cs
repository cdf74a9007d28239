/*
 * Serves production reports and a nonconformance save path, with each report method running one
 * ProductionDAL query and returning a string. In methods that take a Count flag, false sends the
 * paging and criteria values to the DAL and serializes the returned rows to JSON through
 * CommonFunctionFrameDAL. True calls the same DAL method with Count set and returns the first
 * row's NumberOfRecords as text. Most report methods wrap the query in a
 * GenericNhibernateLazyLoadingFrameDAL that is committed after the string is built and rolled back
 * when anything throws; the attendance report, the two indent select lists and the nesting
 * picklist open none. NCRSAVE packs NCR records and the login into an NCRAsynchDTO and hands it to
 * NcrAsynchProcess, which saves them one at a time through NCRBLL, while
 * getresultNcrSave_Completed logs the outcome of an AsyncFunc completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia;
using TalraVia.CustomCode.Production;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Indent;
using TalraVia.DTO.NestingPlan;
using TalraVia.DTO.NCR;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using AsyncFunc;

namespace Evrenia.MMBLL.Production
{
    public partial class ProductionBLL : IProductionBLL
    {
        /// <summary>
        ///  This is for showing Woek Order Issue Register report.
        /// </summary>
        /// <returns>All Woek Order Issue Register report data information </returns>
        public string WorkOrderIssueRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns the work order issue register in one of two forms: a JSON array of rows when
            // Count is false, or the total row count as a decimal string when Count is true. One
            // DAL method serves both forms, and its last argument picks which one it returns.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            // Declared null outside the try so the catch can tell whether the unit of work was
            // ever created; if its constructor throws, the variable stays null and Rollback is
            // skipped.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                // The unit of work is opened with the caller's LoginDTO before the query and
                // committed only after the result string exists, so a failure in the query or in
                // serialization leads to Rollback instead of Commit. The two false flags are
                // passed as given.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                // List mode: FirstNumber, MaxResult and the criteria go to the DAL untouched, and
                // whatever list comes back is serialized whole.
                if (Count == false)
                {
                    List<WorkOrderIssueRegisterDTO> NonMoving = IPDL.WorkOrderIssueRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(NonMoving);
                }
                else
                {
                    // In count mode the code relies on the DAL returning at least one row that
                    // carries the total in NumberOfRecords.
                    List<WorkOrderIssueRegisterDTO> NonMovingD = IPDL.WorkOrderIssueRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Only the first row is read; for example, a first row with NumberOfRecords
                    // 237 yields the string "237". An empty list makes the [0] index throw
                    // ArgumentOutOfRangeException, which ends in the rollback path below.
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                // Commit comes last inside the try, after both branches have produced Json, so a
                // committed call always returns a complete string.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                // After the rollback the exception propagates, so the caller gets either the full
                // result or an exception, never a partial string.
                throw e;
            }
            finally
            {
                // Clearing the locals only drops references; neither object is closed or disposed
                // at this point.
                CC_DAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Select list for nesting plan
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string NestingProductionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Returns the nesting production picklist as JSON. It has no Count mode and no paging
            // arguments, and it opens no unit of work, so there is nothing to commit or roll back.
            IProductionDAL UDL = new ProductionDAL();
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            try
            {
               // Filtering by CriteriaDTO is left entirely to the DAL; this layer passes the
               // criteria and login straight through and serializes the list it gets back.
               List<ProductionPicklistDTO> Response = UDL.NestingProductionPicklist( CriteriaDTO, LoginDTO);
               return CC_DAL.SerializeJson(Response);
            }
            catch (Exception ex)
            {
                // Failures from the DAL query or from serialization reach the caller as the same
                // exception object.
                throw ex;
            }
            finally
            {
                CC_DAL = null;
                UDL = null;
            }
        }

        /// <summary>
        ///  This is for showing Punch in and punch out report.
        /// </summary>
        /// <returns>All Punch in and punch out report data information </returns>
        public string PunchInPunchOut(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same two-mode flow as WorkOrderIssueRegister, but for punch-in and punch-out rows:
            // JSON list when Count is false, total count text when true, all inside a
            // commit-or-rollback unit of work.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                // Created inside the try, so a failing constructor is caught by the handler below,
                // which then finds the variable still null.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (Count == false)
                {
                    List<PunchInPunchOutDTO> NonMoving = IPDL.PunchInPunchOut(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(NonMoving);
                }
                else
                {
                    List<PunchInPunchOutDTO> NonMovingD = IPDL.PunchInPunchOut(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode reads the total from the first row only; any further rows
                    // returned by the DAL are ignored.
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    // Rollback runs before the rethrow, so the unit of work is ended on the
                    // failure path as well as on the success path.
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                CC_DAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        ///  This is for showing WIP Stock Report.
        /// </summary>
        /// <returns>All Indent WIP stock Report </returns>
        public string GetIndentWIPStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns the indent WIP stock report, either as a JSON list of
            // IndentWIPStockReportDTO rows or as a count string, inside a unit of work that is
            // committed on success and rolled back on failure.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (Count == false)
                {
                    List<IndentWIPStockReportDTO> NonMoving = IPDL.GetIndentWIPStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(NonMoving);
                }
                else
                {
                    // Count is always true on this branch, so this call differs from the list call
                    // above only in the DAL's last argument.
                    List<IndentWIPStockReportDTO> NonMovingD = IPDL.GetIndentWIPStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                CC_DAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        ///  This is for showing Attendance vs booking report.
        /// </summary>
        /// <returns>All Attendance vs booking data Report </returns>
        public string GetAttendanceVSBookingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Unlike the surrounding reports, this method opens no lazy-loading unit of work, so
            // there is no Commit after success and no Rollback on failure; the DAL call stands on
            // its own.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
           
            try
            {
                string Json = "";

               
                ProductionDAL IPDL = new ProductionDAL();
                if (Count == false)
                {
                    // Paging values reach the DAL unchanged in list mode, and the rows are
                    // serialized as AttendanceVsBookingDTO objects.
                    List<AttendanceVsBookingDTO> NonMoving = IPDL.GetAttendanceVSBookingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(NonMoving);
                }
                else
                {
                    List<AttendanceVsBookingDTO> NonMovingD = IPDL.GetAttendanceVSBookingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty count result throws at the [0] index and goes straight to the
                    // rethrow, because there is no rollback step here.
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
               
                return Json;
            }
            catch (Exception e)
            {
               
                throw e;
            }
            finally
            {
                CC_DAL = null;
                
            }
        }

        //To get select list from indent for indent report 
        public string GetIndentReportSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns indent rows for the indent report select list, as JSON or as a count string.
            // No unit of work is opened.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();

            try
            {
                string Json = "";


                ProductionDAL IPDL = new ProductionDAL();
                if (Count == false)
                {
                    // The list call passes the fixed values 1 and 50 instead of FirstNumber and
                    // MaxResult. For example, a caller sending FirstNumber 101 and MaxResult 25
                    // still sends 1 and 50 to the DAL in list mode.
                    List<IndentAndCombineIndentSelectListDTO> NonMoving = IPDL.GetIndentReportSelectList(1, 50, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(NonMoving);
                }
                else
                {
                    // The count call does forward the caller's FirstNumber and MaxResult, so the
                    // two modes send different paging values to the DAL.
                    List<IndentAndCombineIndentSelectListDTO> NonMovingD = IPDL.GetIndentReportSelectList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }

                return Json;
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                CC_DAL = null;

            }
        }

        //To get select list from indent for combined indent report 
        public string GetCombineIndentSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns rows for the combined indent report select list, using the same two-mode,
            // no-unit-of-work flow as GetIndentReportSelectList.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();

            try
            {
                string Json = "";


                ProductionDAL IPDL = new ProductionDAL();
                if (Count == false)
                {
                    // Fixed 1 and 50 here too; both select-list methods return
                    // IndentAndCombineIndentSelectListDTO rows and differ only in which DAL query
                    // they run.
                    List<IndentAndCombineIndentSelectListDTO> NonMoving = IPDL.GetCombineIndentSelectList(1, 50, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(NonMoving);
                }
                else
                {
                    // Count mode forwards the caller's paging values and reads the total from the
                    // first returned row.
                    List<IndentAndCombineIndentSelectListDTO> NonMovingD = IPDL.GetCombineIndentSelectList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }

                return Json;
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                CC_DAL = null;

            }
        }

        /// <summary>
        /// To get Rejection report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// 
        /// <returns></returns>
        public string GetRejectionReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Type and SubType are forwarded unchanged to the DAL in both modes; this layer
            // applies no validation or defaults to them.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                // !Count is the same test as Count == false in the methods above: the list branch
                // runs when the flag is false or omitted.
                if (!Count)
                {
                    List<RejectionReportDTO> RejectionReport = IPDL.GetRejectionReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(RejectionReport);
                }
                else
                {
                    List<RejectionReportDTO> NonMovingD = IPDL.GetRejectionReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The first row's NumberOfRecords becomes the returned string; an empty list
                    // throws and leads to rollback.
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                // Here the unit of work reference is cleared before the serializer; clearing order
                // has no effect because both are only local references.
                GenericNhibernateLazyLoadingFrameDAL = null;
                CC_DAL = null;
            }
        }

        /// <summary>
        /// To get Efficiency report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// 
        /// <returns></returns>
        public string GetEfficiencyReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns the efficiency report for the given Type and SubType, either as a JSON list
            // of EfficiencyReportDTO rows or as a count string, with commit on success and
            // rollback on failure.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (!Count)
                {
                    List <EfficiencyReportDTO> EffReport = IPDL.GetEfficiencyReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(EffReport);
                }
                else
                {
                    // Same DAL method as the list branch with Count passed as true, so the DAL
                    // decides from that flag whether to return rows or a total.
                    List<EfficiencyReportDTO> NonMovingD = IPDL.GetEfficiencyReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CC_DAL = null;
            }
        }
        /// <summary>
        /// To get Production Schedule variance report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// 
        /// <returns></returns>
        public string GetProductionScheduleVariance(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Variance rows come back as EfficiencyReportDTO, the same type GetEfficiencyReport
            // uses, so both methods serialize to the same JSON shape and differ only in the DAL
            // query run.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (!Count)
                {
                    List<EfficiencyReportDTO> EffReport = IPDL.GetProductionScheduleVariance(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(EffReport);
                }
                else
                {
                    // Count mode again relies on the first returned row carrying NumberOfRecords.
                    List<EfficiencyReportDTO> NonMovingD = IPDL.GetProductionScheduleVariance(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CC_DAL = null;
            }
        }

        /// <summary>
        /// To get work order summary report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// 
        /// <returns></returns>
        public string GetWorkOrderSummaryReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns the work order summary report for the given Type and SubType, with the same
            // JSON-or-count choice and commit-or-rollback handling as the other report methods.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (!Count)
                {
                    List<WorkOrderSummaryReportDTO> woReport = IPDL.GetWorkOrderSummaryReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(woReport);
                }
                else
                {
                    List<WorkOrderSummaryReportDTO> NonMovingD = IPDL.GetWorkOrderSummaryReport(Type, SubType, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The total is taken from row zero; for example, NumberOfRecords 0 returns
                    // "0", while a list with no rows throws instead.
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CC_DAL = null;
            }
        }

        /// <summary>
        /// Machine calibration report: takes a single Type and no SubType, and otherwise follows
        /// the same JSON-or-count flow inside a unit of work that is committed on success and
        /// rolled back on failure.
        /// </summary>
        public string GetMachineCalibrationReport(int Type,  int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (!Count)
                {
                    List<MachineCalibrationReportDTO> machinereport = IPDL.GetMachineCalibrationReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(machinereport);
                }
                else
                {
                    // Type is forwarded in both branches, so a count and a list requested with the
                    // same arguments cover the same filtered set as far as this layer is
                    // concerned.
                    List<MachineCalibrationReportDTO> NonMovingD = IPDL.GetMachineCalibrationReport(Type,  FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CC_DAL = null;
            }
        }

        /// <summary>
        /// To get work order plan summary report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// 
        /// <returns></returns>
        public string GetWorkOrderPlanSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns the work order plan summary with a single Type argument; rows reuse
            // WorkOrderSummaryReportDTO, so the JSON shape matches GetWorkOrderSummaryReport.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (!Count)
                {
                    List<WorkOrderSummaryReportDTO> woReport = IPDL.GetWorkOrderPlanSummaryReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(woReport);
                }
                else
                {
                    // Count mode returns the first row's NumberOfRecords as text and ignores any
                    // other rows.
                    List<WorkOrderSummaryReportDTO> NonMovingD = IPDL.GetWorkOrderPlanSummaryReport(Type,  FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CC_DAL = null;
            }
        }

        /// <summary>
        /// To get nesting plan report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// 
        /// <returns></returns>
        public string GetNestingPlanReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns the nesting plan report with paging and criteria only, with no Type or
            // SubType, as a JSON list or a count string inside a commit-or-rollback unit of work.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (!Count)
                {
                    List<NestingPlanReportDTO> woReport = IPDL.GetNestingPlanReport(  FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(woReport);
                }
                else
                {
                    // An empty list from the count query throws at the index and the unit of work
                    // is rolled back.
                    List<NestingPlanReportDTO> NonMovingD = IPDL.GetNestingPlanReport( FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CC_DAL = null;
            }
        }

        /// <summary>
        /// To get resource punch detail report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// 
        /// <returns></returns>
        public string GetResourcePunchDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Returns resource punch details as a JSON list of ResourcePunchDetailReportDTO rows
            // or as a count string, committed on success and rolled back on failure.
            ICommonFunctionFrameDAL CC_DAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Json = "";

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL IPDL = new ProductionDAL();
                if (!Count)
                {
                    List<ResourcePunchDetailReportDTO> punchReport = IPDL.GetResourcePunchDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Json = CC_DAL.SerializeJson(punchReport);
                }
                else
                {
                    // Count is always true on this branch, so the DAL receives the same paging and
                    // criteria as in list mode but returns a total in the first row.
                    List<ResourcePunchDetailReportDTO> NonMovingD = IPDL.GetResourcePunchDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Json = NonMovingD[0].NumberOfRecords.ToString();
                }
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return Json;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CC_DAL = null;
            }
        }

        /// <summary>
        /// Save records
        /// </summary>
        /// <param name="NCRDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>Saved Msg</returns>
        private Boolean NCRSAVE(List<NCRDTO> NCRDTOs, LoginDTO LoginDTO)
        {
            // Packs the NCR list and the login into one request object and runs NcrAsynchProcess
            // directly. All saves therefore finish before true is returned, and any save failure
            // propagates to the caller instead.
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                NCRAsynchDTO NCRAsynchDTO = new NCRAsynchDTO();
                // The caller's list is placed in the request without changes; each element later
                // reaches NCRBLL.Save.
                NCRAsynchDTO.NCRDTO = NCRDTOs;
                NCRAsynchDTO.LoginDTO = LoginDTO;
                // A direct call on the current thread: its return value is not checked, because it
                // either returns true or throws.
                NcrAsynchProcess(NCRAsynchDTO);
                // True means every record in the list went through NcrAsynchProcess without an
                // exception; an empty list also gives true.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Common method for Asynchronous call that process the business functionalities
        /// </summary>
        /// <param name="NCRAsynchDTO">Request Parameter as NCRAsynchDTO</param>
        /// <returns></returns>
        private Boolean NcrAsynchProcess(NCRAsynchDTO NCRAsynchDTO)
        {
            // Saves each NCR record in list order through a fresh NCRBLL instance and returns true
            // once all have been passed to Save.
            NCR.INCRBLL NCRBLL = new NCR.NCRBLL();
             try
            {
                 // A null NCRDTO list throws NullReferenceException on Count, while an empty list
                 // skips the loop and returns true without saving anything.
                 for (int i = 0; i < NCRAsynchDTO.NCRDTO.Count; i++)
                 {
                     // Each record is saved with the shared LoginDTO and null as the third
                     // argument. There is no per-item catch, so the first failing save stops the
                     // loop. For example, with three records where the second throws, the first
                     // has already been passed to Save and the third is never attempted; this
                     // method does nothing to undo earlier saves.
                     NCRBLL.Save(NCRAsynchDTO.NCRDTO[i], NCRAsynchDTO.LoginDTO,null);
                 }

               
                return true;
            }
            catch (Exception e)
            {
                // The failing record's exception propagates through NCRSAVE to its caller.
                throw e;
            }
            finally
            {
                NCRBLL = null;
            }
        }

        /// <summary>
        /// Common event for split the request
        /// </summary>
        /// <param name="sender">Request Parameter as sender</param>
        /// <param name="e">Response Parameter as AsyncFuncCompletedEventArgs</param>
        private void getresultNcrSave_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        { 
            // Handles completion of an AsyncFunc call that returns a bool and writes one log entry
            // describing how it ended.
            LoggingDTO LoggingDTO = new LoggingDTO();
             try
            {
                // Error is checked before Cancelled, so a result that has both set is logged only
                // as an error, with the exception message at Error level.
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error, null);
                }
                else if (e.Cancelled)
                {
                    // A cancelled run without an error is logged at Info level with a fixed
                    // message.
                    LoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Info, null);
                }
                else
                {

                    // Reached only when there is neither an error nor a cancellation; the bool
                    // result itself is not read.
                    LoggingDTO.Write("NCR Post Finsihed>>", FrameworkEnumDTO.LogLevel.Info, null);
                }

            }
            catch (Exception ex)
            {
                // If writing the log entry fails, the exception message is logged again at Info
                // level before the exception is rethrown to whoever raised the event.
                LoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Info, null);
                throw ex;
              
            }
            finally
            {
                 LoggingDTO = null;
            }
        }

      

    }
}
