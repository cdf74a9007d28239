/*
 * Starts MPS/MRP planning runs in the background and reports how they end. The two public methods
 * each pack their arguments into an MRPRunPorcessAsynchDTO, post a start event, and hand the DTO
 * to an AsyncFunc. They then return the MRP id at once, before any planning has run. The private
 * worker methods run on that background call: they call
 * MRPRunProcessFinalLastSpeedTunedWithoutDateLoop, write an event log row in its own session, send
 * mail, read the MRP header and post a summary event. On failure the workers log and mail the
 * error, then rethrow it. The LoginDTO carried in the DTO is shared with the caller and changed by
 * the workers.
 */
using System;
using System.Linq;
using TalraVia.DTO.MRPRun;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.MMBLL.MasterSchedule;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Poco.Event;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using AsyncFunc;

namespace Evrenia.MMBLL.MRPRun
{
    using MRP = TalraVia.Poco.MRP;

    public partial class MRPRunBLL : IMRPRunBLL
    {
        /// <summary>
        /// Call MRP Run Process Event
        /// </summary>
        public int MRPRunProcessAsyncCalling(int MRPId, DateTime FromDate, DateTime ToDate, int TypeofRun, int IncludeException, int IncludeSafetyStock, int IsPeggingRequired, int IsStockPostRequired, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            IMasterScheduleBLL objBll = new MasterScheduleBLL();
            LoggingDTO logDTO = new LoggingDTO();
            string CheckSql = "";
            // Opened only for the TypeofRun 1 check, so it stays null for other run types and the
            // finally block skips it.
            IGenericLazyLoadingFrameDAL GenericLASWithoutAccessKey = null;
            try
            {
                if (TypeofRun == 1)
                {
                    GenericLASWithoutAccessKey = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Copies the newest TMRPRUN row with TYPE 0 for this MRP into the session temp
                    // table #tempmps, so that table holds at most one row.
                    CheckSql = "select top(1) MRPRUNID,TYPE into #tempmps  from \r\n" +
                        "TMRPRUN \r\n" +
                        "where MRPID=:mrpid \r\n" +
                        "and TYPE=0 order by mrprunid desc\r\n";
                    // The id is written into the SQL text by string replacement rather than bound
                    // as a parameter.
                    CheckSql = CheckSql.Replace(":mrpid", MRPId.ToString());
                    GenericLASWithoutAccessKey.ExceuteQuery(CheckSql, LoginDTO);
                    // The count must run on the same session as the insert, because #tempmps
                    // exists only inside that session; TotalCountSqlSameSession is used for that
                    // reason.
                    CheckSql = "select count(*) from #tempmps where TYPE=0";
                    int MPSCount = GenericLASWithoutAccessKey.TotalCountSqlSameSession(CheckSql, LoginDTO);
                    // A count of 0 means no TYPE 0 run exists for this MRPId, so the MRP run is
                    // refused before any event is posted or any work starts.
                    if (MPSCount == 0)
                    {
                        throw new MethodNotAllowedException("Pl run MPS for the same period before running MRP..");
                    }
                    GenericLASWithoutAccessKey.Commit();
                }

                MRPRunPorcessAsynchDTO MRPRunPorcessAsynchDTO = new MRPRunPorcessAsynchDTO();
                MRPRunPorcessAsynchDTO.MRPId = MRPId;
                MRPRunPorcessAsynchDTO.FromDate = FromDate;
                MRPRunPorcessAsynchDTO.ToDate = ToDate;
                MRPRunPorcessAsynchDTO.LoginDTO = LoginDTO;
                MRPRunPorcessAsynchDTO.TypeofRun = TypeofRun;
                MRPRunPorcessAsynchDTO.IncludeException = IncludeException;
                MRPRunPorcessAsynchDTO.IncludeSafetyStock = IncludeSafetyStock;
                // Defaults to 0, which the workers report as "MRP PLANNING"; only TypeofRun 2
                // changes it below.
                MRPRunPorcessAsynchDTO.MasterPlanMethod = 0;
                MRPRunPorcessAsynchDTO.IsPeggingRequired = IsPeggingRequired;
                MRPRunPorcessAsynchDTO.IsStockPostRequired = IsStockPostRequired;
                // For TypeofRun 2 the master schedule is loaded first with item type argument 1.
                // The worker then sees TypeofRun 1 and MasterPlanMethod 1, so its summary shows
                // "MRP" and "MIN/MAX". A value of 2 therefore never reaches MRPRunProcessAsync.
                if (TypeofRun == 2)
                {
                    objBll.LoadMasterScheduleBasedonItemType(MRPId, 1, LoginDTO);
                    MRPRunPorcessAsynchDTO.TypeofRun = 1;
                    MRPRunPorcessAsynchDTO.MasterPlanMethod = 1;
                }
                // Posts the start event with the DTO as payload before the background run is
                // started, so it is posted even if the run later fails.
                Common.PostEventTrigger(MRPRunPorcessAsynchDTO, -1399999611, LoginDTO);
                AsyncFunc<MRPRunPorcessAsynchDTO, bool> AsyncMRPRunProcess = new AsyncFunc<MRPRunPorcessAsynchDTO, bool>(MRPRunProcessAsync);
                // The Completed handler must be attached before InvokeAsync so that the result of
                // the background call is delivered to getresulMRPRunProcess_Completed.
                AsyncMRPRunProcess.Completed += new AsyncFuncCompletedEventHandler<bool>(getresulMRPRunProcess_Completed);
                logDTO.Write("Calling MRP Run Process Event Asynchronously", FrameworkEnumDTO.LogLevel.Information);
                AsyncMRPRunProcess.InvokeAsync(MRPRunPorcessAsynchDTO);
                logDTO.Write("Called MRP Run Process event Asynchronously", FrameworkEnumDTO.LogLevel.Information);
                
                


                // Returned as soon as the background call is started; the result of the run
                // reaches only the Completed handler, the event log and the mail.
                return MRPId;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on both success and failure whenever the TypeofRun 1 check opened a
                // session, including after its Commit and after the MethodNotAllowedException.
                if (GenericLASWithoutAccessKey != null)
                {
                    GenericLASWithoutAccessKey.Rollback();
                }

                Common = null;
                objBll = null;
                logDTO = null;
            }
        }

        /// <summary>
        /// Same request set-up as MRPRunProcessAsyncCalling, but without the MPS check and without
        /// the TypeofRun 2 mapping. The background worker is CombinedMRPRunProcessAsync, which runs
        /// MPS and then MRP, so the TypeofRun passed in here is overwritten by that worker's loop.
        /// </summary>
        public int CombinedMRPRunProcessAsyncCalling(int MRPId, DateTime FromDate, DateTime ToDate, int TypeofRun, int IncludeException, int IncludeSafetyStock, int IsPeggingRequired, int IsStockPostRequired, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            LoggingDTO logDTO = new LoggingDTO();
            
            try
            {

                MRPRunPorcessAsynchDTO MRPRunPorcessAsynchDTO = new MRPRunPorcessAsynchDTO();
                MRPRunPorcessAsynchDTO.MRPId = MRPId;
                MRPRunPorcessAsynchDTO.FromDate = FromDate;
                MRPRunPorcessAsynchDTO.ToDate = ToDate;
                MRPRunPorcessAsynchDTO.LoginDTO = LoginDTO;
                MRPRunPorcessAsynchDTO.TypeofRun = TypeofRun;
                MRPRunPorcessAsynchDTO.IncludeException = IncludeException;
                MRPRunPorcessAsynchDTO.IncludeSafetyStock = IncludeSafetyStock;
                // Never changed on this path, so the combined summary always reports "MRP
                // PLANNING".
                MRPRunPorcessAsynchDTO.MasterPlanMethod = 0;
                MRPRunPorcessAsynchDTO.IsPeggingRequired = IsPeggingRequired;
                MRPRunPorcessAsynchDTO.IsStockPostRequired = IsStockPostRequired;

                // Uses the same start event id and payload type as the single-run path.
                Common.PostEventTrigger(MRPRunPorcessAsynchDTO, -1399999611, LoginDTO);
                AsyncFunc<MRPRunPorcessAsynchDTO, bool> AsyncMRPRunProcess = new AsyncFunc<MRPRunPorcessAsynchDTO, bool>(CombinedMRPRunProcessAsync);
                AsyncMRPRunProcess.Completed += new AsyncFuncCompletedEventHandler<bool>(getresulCombinedMRPRunProcess_Completed);
                logDTO.Write("Calling Combined MPS/MRP Run Process Event Asynchronously", FrameworkEnumDTO.LogLevel.Information);
                AsyncMRPRunProcess.InvokeAsync(MRPRunPorcessAsynchDTO);
                logDTO.Write("Called Combined MPS/MRP Process event Asynchronously", FrameworkEnumDTO.LogLevel.Information);
               
                // As in the single-run path, the id comes back before either planning pass has
                // run.
                return MRPId;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

                Common = null;
               
                logDTO = null;
            }
        }


        /// <summary>
        /// Background body for one planning run. The order matters: planning first, then the
        /// success log and mail, then the header read and summary event. An exception from any step
        /// skips the steps after it and goes to the failure path.
        /// </summary>
        private bool MRPRunProcessAsync( MRPRunPorcessAsynchDTO MRPRunPorcessAsynchDTO)
        {
            // Taken before planning starts so that the summary can report both a start and an end;
            // both are formatted to the day only.
            DateTime StartTime = DateTime.Now;
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLasNhibernateWithoutAccesskey = null;
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            try
            {

                // Every option is taken from the DTO, so the TypeofRun and MasterPlanMethod values
                // were already remapped by the calling method.
                MRPRunProcessFinalLastSpeedTunedWithoutDateLoop(MRPRunPorcessAsynchDTO.MRPId, MRPRunPorcessAsynchDTO.FromDate, MRPRunPorcessAsynchDTO.ToDate, MRPRunPorcessAsynchDTO.TypeofRun, MRPRunPorcessAsynchDTO.IncludeException, MRPRunPorcessAsynchDTO.IncludeSafetyStock, MRPRunPorcessAsynchDTO.MasterPlanMethod, MRPRunPorcessAsynchDTO.IsPeggingRequired, MRPRunPorcessAsynchDTO.IsStockPostRequired, MRPRunPorcessAsynchDTO.LoginDTO);

                LoginDTO LoginDTO = MRPRunPorcessAsynchDTO.LoginDTO;
                GenericLasNhibernateWithoutAccesskey = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The success row passes the user's WorkOUId, while the failure rows below pass -1
                // in that position.
                EventLogDTO eventLog = FillEventLog.FillEventLog("MRP Process Done..", "", -1, LoginDTO.UserId, "", "", "MRP Run Process Completed Successfully", LoginDTO.MachineIP, -1399999825, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                EventLog eventLogPOCO = Common.GenericConversionDToToPoco<EventLog>(eventLog);
                // SaveWithoutEvent then Commit keeps the success log row separate from the summary
                // event posted later, so the row stays saved even if a later step fails.
                GenericLasNhibernateWithoutAccesskey.SaveWithoutEvent(eventLogPOCO, LoginDTO);
                GenericLasNhibernateWithoutAccesskey.Commit();

                // The mail subject is chosen only by TypeofRun: 0 gives the MPS subject and any
                // other value gives the MRP subject.
                if (MRPRunPorcessAsynchDTO.TypeofRun == 0)
                {
                    Common.GenerateMail(MRPRunPorcessAsynchDTO.LoginDTO, "MPS Run Process Posting", -1399999825, null);
                }
                else
                {
                    Common.GenerateMail(MRPRunPorcessAsynchDTO.LoginDTO, "MRP Run Process Posting", -1399999825, null);
                }
                // Changes the shared LoginDTO itself, so the caller's object and every session
                // created after this point see IsValidationRequired set to 1.
                LoginDTO.IsValidationRequired = 1;
                // A fresh session is needed because the one above was committed; this session
                // reads the MRP header for its Code and Name.
                GenericLasNhibernateWithoutAccesskey = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // If no MRP with this id is returned, reading Code fails and the run is reported
                // as failed even though planning has already finished.
                MRP objMRP = GenericLasNhibernateWithoutAccesskey.Get<MRP>(MRPRunPorcessAsynchDTO.MRPId, LoginDTO);
                MRPRunEventPostDTO EventPostDTO = new MRPRunEventPostDTO();
                EventPostDTO.MRPCode = objMRP.Code;
                EventPostDTO.MRPName = objMRP.Name;
                GenericLasNhibernateWithoutAccesskey.Commit();
                // Each date uses the "dd-MMM-yyyy" pattern, giving a two-digit day, a month
                // abbreviation from the current culture and a four-digit year, with no time part.
                EventPostDTO.StartTime = StartTime.ToString("dd-MMM-yyyy");
                EventPostDTO.EndTime = DateTime.Now.ToString("dd-MMM-yyyy");
                EventPostDTO.FromDate = MRPRunPorcessAsynchDTO.FromDate.ToString("dd-MMM-yyyy");
                EventPostDTO.ToDate = MRPRunPorcessAsynchDTO.ToDate.ToString("dd-MMM-yyyy");
                if (MRPRunPorcessAsynchDTO.TypeofRun == 0)
                {
                    EventPostDTO.TypeofRun = "MPS";
                }
                else
                {
                    EventPostDTO.TypeofRun = "MRP";
                }
                // A flag of 0 is reported as "Yes" and any other value as "No"; the same mapping
                // is used for IncludeSafetyStock below.
                if (MRPRunPorcessAsynchDTO.IncludeException == 0)
                {
                    EventPostDTO.IncludeException = "Yes";
                }
                else
                {
                    EventPostDTO.IncludeException = "No";
                }
                if (MRPRunPorcessAsynchDTO.IncludeSafetyStock == 0)
                {
                    EventPostDTO.IncludeSafetyStock = "Yes";
                }
                else
                {
                    EventPostDTO.IncludeSafetyStock = "No";
                }
                // Values other than 0 and 1 fall through to "ROL"; the calling methods in this
                // class only set 0 or 1.
                if (MRPRunPorcessAsynchDTO.MasterPlanMethod == 0)
                {
                    EventPostDTO.MasterPlanMethod = "MRP PLANNING";
                }
                else if (MRPRunPorcessAsynchDTO.MasterPlanMethod == 1)
                {
                    EventPostDTO.MasterPlanMethod = "MIN/MAX";
                }
                else
                {
                    EventPostDTO.MasterPlanMethod = "ROL";
                }

                Common.PostEventTrigger(EventPostDTO, -1399999825, LoginDTO);
                return true;
            }
            catch (Exception ex)
            {
                // The failure path opens its own session, so the log row does not depend on the
                // state of any session used before the exception.
                LoginDTO LoginDTO = MRPRunPorcessAsynchDTO.LoginDTO;
                GenericLasNhibernateWithoutAccesskey = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO eventLog = new EventLogDTO();

                // Logs the inner exception's message when one exists, otherwise the outer message;
                // only one of the two is saved.
                if (ex.InnerException != null)
                {
                    eventLog = FillEventLog.FillEventLog("MRP Run Process Posting failed to complete due to " + ex.InnerException.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999825, -1, -1, -1, -1, -1, LoginDTO);
                }
                else
                {
                    eventLog = FillEventLog.FillEventLog("MRP Run Process Posting failed to complete due to " + ex.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999825, -1, -1, -1, -1, -1, LoginDTO);
                }
                EventLog eventLogPOCO = Common.GenericConversionDToToPoco<EventLog>(eventLog);

                GenericLasNhibernateWithoutAccesskey.SaveWithoutEvent(eventLogPOCO, LoginDTO);
                GenericLasNhibernateWithoutAccesskey.Commit();

                // Both mails pass the exception itself, unlike the success mails, which pass null.
                if (MRPRunPorcessAsynchDTO.TypeofRun == 0)
                {
                    Common.GenerateMail(MRPRunPorcessAsynchDTO.LoginDTO, "MPS Run Process Posting ", -1399999825, ex);
                }
                else
                {
                    Common.GenerateMail(MRPRunPorcessAsynchDTO.LoginDTO, "MRP Run Process Posting ", -1399999825, ex);
                }

                // Rethrown after logging and mailing, so the failure also reaches the AsyncFunc
                // that runs this method.
                throw ex;
            }
            finally
            {
                Common = null;
                GenericLasNhibernateWithoutAccesskey = null;
                FillEventLog = null;


            }
        }

        /// <summary>
        /// Background body for the combined run: MPS, then MRP, on the same DTO, followed by one
        /// summary event and one success log row. A failure in either pass stops the loop, so MRP
        /// never runs after a failed MPS pass.
        /// </summary>
        private bool CombinedMRPRunProcessAsync(MRPRunPorcessAsynchDTO MRPRunPorcessAsynchDTO)
        {
            DateTime StartTime = DateTime.Now;
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLasNhibernateWithoutAccesskey = null;
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            try
            {
                // Pass 0 is the MPS run and pass 1 the MRP run. Each pass writes its TypeofRun
                // into the shared DTO before planning, so the value left in the DTO always names
                // the last pass that started.
                for (int mrptypecount = 0; mrptypecount < 2; mrptypecount++)
                {
                    MRPRunPorcessAsynchDTO.TypeofRun = mrptypecount;
                    MRPRunProcessFinalLastSpeedTunedWithoutDateLoop(MRPRunPorcessAsynchDTO.MRPId, MRPRunPorcessAsynchDTO.FromDate, MRPRunPorcessAsynchDTO.ToDate, MRPRunPorcessAsynchDTO.TypeofRun, MRPRunPorcessAsynchDTO.IncludeException, MRPRunPorcessAsynchDTO.IncludeSafetyStock, MRPRunPorcessAsynchDTO.MasterPlanMethod, MRPRunPorcessAsynchDTO.IsPeggingRequired, MRPRunPorcessAsynchDTO.IsStockPostRequired, MRPRunPorcessAsynchDTO.LoginDTO);

                    // One mail is sent after each successful pass, so a full success sends two
                    // mails: MPS, then MRP.
                    if (MRPRunPorcessAsynchDTO.TypeofRun == 0)
                    {
                        Common.GenerateMail(MRPRunPorcessAsynchDTO.LoginDTO, "MPS Run Process Posting", -1399999825, null);
                    }
                    else
                    {
                        Common.GenerateMail(MRPRunPorcessAsynchDTO.LoginDTO, "MRP Run Process Posting", -1399999825, null);
                    }

                }
                LoginDTO LoginDTO = MRPRunPorcessAsynchDTO.LoginDTO;
                // The same shared LoginDTO change as in the single-run worker, made once after
                // both passes.
                LoginDTO.IsValidationRequired = 1;
                GenericLasNhibernateWithoutAccesskey = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                MRP objMRP = GenericLasNhibernateWithoutAccesskey.Get<MRP>(MRPRunPorcessAsynchDTO.MRPId, LoginDTO);
                MRPRunEventPostDTO EventPostDTO = new MRPRunEventPostDTO();
                EventPostDTO.MRPCode = objMRP.Code;
                EventPostDTO.MRPName = objMRP.Name;
                GenericLasNhibernateWithoutAccesskey.Commit();
                EventPostDTO.StartTime = StartTime.ToString("dd-MMM-yyyy");
                EventPostDTO.EndTime = DateTime.Now.ToString("dd-MMM-yyyy");
                EventPostDTO.FromDate = MRPRunPorcessAsynchDTO.FromDate.ToString("dd-MMM-yyyy");
                EventPostDTO.ToDate = MRPRunPorcessAsynchDTO.ToDate.ToString("dd-MMM-yyyy");
                // After the loop TypeofRun is 1, so this summary always reports "MRP".
                if (MRPRunPorcessAsynchDTO.TypeofRun == 0)
                {
                    EventPostDTO.TypeofRun = "MPS";
                }
                else
                {
                    EventPostDTO.TypeofRun = "MRP";
                }
                if (MRPRunPorcessAsynchDTO.IncludeException == 0)
                {
                    EventPostDTO.IncludeException = "Yes";
                }
                else
                {
                    EventPostDTO.IncludeException = "No";
                }
                if (MRPRunPorcessAsynchDTO.IncludeSafetyStock == 0)
                {
                    EventPostDTO.IncludeSafetyStock = "Yes";
                }
                else
                {
                    EventPostDTO.IncludeSafetyStock = "No";
                }
                if (MRPRunPorcessAsynchDTO.MasterPlanMethod == 0)
                {
                    EventPostDTO.MasterPlanMethod = "MRP PLANNING";
                }
                else if (MRPRunPorcessAsynchDTO.MasterPlanMethod == 1)
                {
                    EventPostDTO.MasterPlanMethod = "MIN/MAX";
                }
                else
                {
                    EventPostDTO.MasterPlanMethod = "ROL";
                }

                Common.PostEventTrigger(EventPostDTO, -1399999825, LoginDTO);

                // This reassignment re-reads the same object. A new session is opened because the
                // one used to read the MRP header was committed after the read.
                LoginDTO = MRPRunPorcessAsynchDTO.LoginDTO;
                GenericLasNhibernateWithoutAccesskey = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Unlike the single-run worker, the success log row here is written after the
                // summary event, so a failure while posting the event means no success row is
                // written.
                EventLogDTO eventLog = FillEventLog.FillEventLog("Combined MPS/MRP Process Done..", "", -1, LoginDTO.UserId, "", "", "Combined MPS/MRP  Run Process Completed Successfully", LoginDTO.MachineIP, -1399999825, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                EventLog eventLogPOCO = Common.GenericConversionDToToPoco<EventLog>(eventLog);
                GenericLasNhibernateWithoutAccesskey.SaveWithoutEvent(eventLogPOCO, LoginDTO);
                GenericLasNhibernateWithoutAccesskey.Commit();

                
                return true;
            }
            catch (Exception ex)
            {
                // As in the single-run worker, the failure path writes its log row in a new
                // session of its own.
                LoginDTO LoginDTO = MRPRunPorcessAsynchDTO.LoginDTO;
                GenericLasNhibernateWithoutAccesskey = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO eventLog = new EventLogDTO();

                if (ex.InnerException != null)
                {
                    eventLog = FillEventLog.FillEventLog("Combined MPS/MRP Process Posting failed to complete due to " + ex.InnerException.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999825, -1, -1, -1, -1, -1, LoginDTO);
                }
                else
                {
                    eventLog = FillEventLog.FillEventLog("Combined  MPS/MRP Run Process Posting failed to complete due to " + ex.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999825, -1, -1, -1, -1, -1, LoginDTO);
                }
                EventLog eventLogPOCO = Common.GenericConversionDToToPoco<EventLog>(eventLog);

                GenericLasNhibernateWithoutAccesskey.SaveWithoutEvent(eventLogPOCO, LoginDTO);
                GenericLasNhibernateWithoutAccesskey.Commit();

                // TypeofRun shows the pass that failed: if the MPS pass throws, it is still 0 and
                // the MPS subject is used; if the MRP pass or any later step throws, it is 1 and
                // the MRP subject is used.
                if (MRPRunPorcessAsynchDTO.TypeofRun == 0)
                {
                    Common.GenerateMail(MRPRunPorcessAsynchDTO.LoginDTO, "MPS Run Process Posting ", -1399999825, ex);
                }
                else
                {
                    Common.GenerateMail(MRPRunPorcessAsynchDTO.LoginDTO, "MRP Run Process Posting ", -1399999825, ex);
                }

                // Rethrown after logging and mailing, as in the single-run worker.
                throw ex;
            }
            finally
            {
                Common = null;
                GenericLasNhibernateWithoutAccesskey = null;
                FillEventLog = null;


            }
        }

    }
}
