/*
 * Runs stock ledger fresh posting and batch posting as background work and reports how each run
 * ended. StockBatchFreshPostingAsynchronousCalling packs its arguments into a
 * StockLedgerAsynchPostDTO, attaches a completion handler and starts an AsyncFunc. The worker then
 * runs ledger posting, stock position posting and, when asked, stock valuation, and afterwards
 * writes an event log entry, posts an event trigger and sends a mail. On failure, both worker
 * methods log a failure event, send an error mail through GenerateMail and rethrow. The completion
 * handlers only turn the result into log lines. GetStockLedgerSummary is a separate read path that
 * returns either JSON rows or a record count.
 */
using System.Collections.Generic;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;

using Evrenia.DevadminDAL.DTO.Base;


using TalraVia.CustomCode.Stock;
using TalraVia.DTO.Stock;
using System.ServiceModel;
using System.Timers;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.Poco;
using Evrenia.AdminDAL.Poco;
using AsyncFunc;
using LogLevel = Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel;

namespace Evrenia.MMBLL.Stock
{
    using Item = TalraVia.Poco.Item;
    public partial class StockLedgerBLL : IStockLedgerBLL
    {
       
        #region StockLedger

        #region stockLedgerFresh
        /// <summary>
        /// Runs a fresh posting with no item and no date range. On success it writes an information
        /// event in its own session, sends a success mail and returns true. On any exception it
        /// logs the failure and sends an error mail before rethrowing. The failure entry passes -1
        /// where the success entry passes the login's WorkOUId.
        /// </summary>
        private bool StockLedegrFreshPostingProcessAsync(LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // Zero item and dates are the same values that the batch report below labels as no
                // item and the open date range.
                StockLedegrFreshPosting(0, 0, 0, LoginDTO);
                // The session is opened only after posting, so the event log write is its own
                // unit, committed a few lines down.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Stock Leder posting done..", "", -1, LoginDTO.UserId, "", "", "Stock Leder Posting Completed Successfully", LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO); //To entry done into eventlog
                EventLog EventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(EventLog, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                GenerateMail(LoginDTO, "Stock Ledger Fresh Posting", (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information);
                return true;
            }
            catch (Exception Ex)
            {
                // A new session is opened here because the one in the try block is still null if
                // StockLedegrFreshPosting threw.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO EventLogDTO = new EventLogDTO();
                // The inner exception's message is preferred because it usually carries the
                // underlying cause. The outer message is used only when there is no inner
                // exception.
                if (Ex.InnerException != null)
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Stock Ledger Fresh Posting failed to complete due to " + Ex.InnerException.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, -1, -1, -1, -1, -1, LoginDTO);
                }
                else
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Stock Ledger Fresh Posting failed to complete due to " + Ex.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, -1, -1, -1, -1, -1, LoginDTO);
                }
                EventLog EventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(EventLog, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                // Passing the exception switches GenerateMail to its error body, which includes
                // the message and any inner exception.
                GenerateMail(LoginDTO, "Stock Ledger Fresh Posting", (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, Ex);
                // The exception is rethrown after logging, so the caller still sees the failure.
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }
        /// <summary>
        /// Chooses exactly one log line per finished run. An error is checked before cancellation,
        /// so a run that has both is logged as an error at BLLError level.
        /// </summary>
        private void getresultStockLedegrFreshPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, LogLevel.BLLError, null);
                }
                else if (e.Cancelled == true)
                {
                    LoggingDTO.Write("Process Cancelled", LogLevel.BLLInfo, null);
                }
                else
                {
                    LoggingDTO.Write("StockLedegrFreshPosting  Finsihed>>", LogLevel.BLLInfo, null);
                }
            }
            catch (Exception ex)
            {
                LoggingDTO.Write(ex.Message, LogLevel.BLLInfo, null);
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        /// <summary>
        /// Returns true as soon as the work is queued, not when posting finishes. The real outcome
        /// shows up only in the completion handler's log, the event log and the mail. The arguments
        /// are copied into one DTO because the AsyncFunc takes a single input.
        /// </summary>
        public bool StockBatchFreshPostingAsynchronousCalling(int ItemId,int IsStockValuation,long FromDate,long ToDate, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                AsyncFunc<StockLedgerAsynchPostDTO, bool> plus2 = new AsyncFunc<StockLedgerAsynchPostDTO, bool>(StockBatchFreshPostingProcessAsync);
                // The handler is attached before InvokeAsync, so it is in place before the
                // background work can complete.
                plus2.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultStockBatchFreshPosting_Completed);
                LoggingDTO.Write("Calling StockBatch Fresh Posting Event Asynchronously", LogLevel.BLLInfo, null);

                StockLedgerAsynchPostDTO StockLedgerAsynchPostDTO = new StockLedgerAsynchPostDTO();
                StockLedgerAsynchPostDTO.ItemId = ItemId;
                StockLedgerAsynchPostDTO.LoginDTO = LoginDTO;
                StockLedgerAsynchPostDTO.IsStockValuation = IsStockValuation;
                StockLedgerAsynchPostDTO.FromDate = FromDate;
                StockLedgerAsynchPostDTO.ToDate = ToDate;

                plus2.InvokeAsync(StockLedgerAsynchPostDTO);
                LoggingDTO.Write("Called StockBatch Fresh PostingEvent Asynchronously", LogLevel.BLLInfo, null);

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
        /// Carries out the batch steps in a fixed order: ledger posting, then stock position
        /// posting, then optional valuation, then the event log, the event trigger and the mail.
        /// Any exception skips the remaining steps and goes to the failure path.
        /// </summary>
        private bool StockBatchFreshPostingProcessAsync(StockLedgerAsynchPostDTO StockLedgerAsynchPostDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            // The start time is captured before any posting, so the StartTime reported later
            // covers the whole run, valuation included.
            DateTime DateTime = DateTime.Now;
            try
            {
                StockLedegrFreshPosting(StockLedgerAsynchPostDTO.ItemId, StockLedgerAsynchPostDTO.FromDate, StockLedgerAsynchPostDTO.ToDate, StockLedgerAsynchPostDTO.LoginDTO);

                // Runs after the ledger posting for the same item, so stock positions are built
                // from the freshly posted ledger.
                StockLedegrToStockPostitionPosting(StockLedgerAsynchPostDTO.ItemId, StockLedgerAsynchPostDTO.LoginDTO);
                // Valuation runs only when IsStockValuation is 0. Any other value skips it.
                if (StockLedgerAsynchPostDTO.IsStockValuation == 0)
                {
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(StockLedgerAsynchPostDTO.LoginDTO, true, false);
                    // Finds the earliest period start date, ignoring the period with id -1. The
                    // alias must match the StockLedgerDTO property so the row maps onto
                    // StockLedgerStockLedgerDate.
                    string StockLedgerStockLedgerDate = @"Select MIN(FROMDATE) as StockLedgerStockLedgerDate FROM MPERIOD where Periodid<>-1
";
                    IList<StockLedgerDTO> StockLedgerDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<StockLedgerDTO>(StockLedgerStockLedgerDate, StockLedgerAsynchPostDTO.LoginDTO, -1, -1, null);
                    GenericLazyLoadingFrameDAL.Commit();
                    // If the query returns no rows, valuation is skipped silently and the run
                    // continues to logging.
                    if (StockLedgerDTO.Count > 0)
                    {
                        StockValuation StockValuation = new StockValuation();

                        StockValuationAsynchDTO StockValuationAsynchDTO = new StockValuationAsynchDTO();
                        StockValuationFilterDTO StockValuationFilterDTO = new StockValuationFilterDTO();
                        // Valuation covers everything from the first period's start up to the
                        // service date, and IsMonthlyRun is 0 to mark it as a non-monthly run.
                        StockValuationFilterDTO.FromDate = StockLedgerDTO[0].StockLedgerStockLedgerDate;
                        StockValuationFilterDTO.ToDate = CommonFunctionFrameDAL.ServiceDate(StockLedgerAsynchPostDTO.LoginDTO);
                        StockValuationFilterDTO.IsMonthlyRun = 0;
                        StockValuationAsynchDTO.StockValuationFilterDTO = StockValuationFilterDTO;
                        StockValuationAsynchDTO.LoginDTO = StockLedgerAsynchPostDTO.LoginDTO;

                        StockValuation.StockValuationBLLAsynch(StockValuationAsynchDTO);
                    }
                }
                LoginDTO LoginDTO = StockLedgerAsynchPostDTO.LoginDTO;
                // The success event is written and committed in its own session, before the report
                // details are gathered.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Stock Batch Posting done..", "", -1, LoginDTO.UserId, "", "", "Stock Batch Posting Completed Successfully", LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO); //To entry done into eventlog
                EventLog EventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(EventLog, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();

                // This second session is used only for the Period and Item lookups, and it is
                // committed after both lookups.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                StockLedgerFreshPostingDTO StockLedgerFreshPostingDTO = new StockLedgerFreshPostingDTO();
                // The period name comes from the login's work period, not from the posting range.
                Period Period = GenericLazyLoadingFrameDAL.Get<Period>(LoginDTO.WorkPeriodId, LoginDTO,null);//Get Period Name
                // StartTime and EndTime use the "dd-MMM-yyyy HH:mm:ss" pattern. EndTime is taken
                // at this point, after posting and valuation have finished.
                StockLedgerFreshPostingDTO.StartTime = DateTime.ToString("dd-MMM-yyyy HH:mm:ss");
                StockLedgerFreshPostingDTO.EndTime = System.DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss");
                StockLedgerFreshPostingDTO.PeriodName = Period.Name;
                // A FromDate of 0 is reported as the fixed label "01-Jan-1899". Any other value is
                // an epoch number converted by FromEpoch and shown as "dd-MMM-yyyy".
                if (StockLedgerAsynchPostDTO.FromDate == 0)
                    StockLedgerFreshPostingDTO.FromDate = "01-Jan-1899";
                else
                {
                    DateTime SelectedFromDate = CommonFunctionFrameDAL.FromEpoch(StockLedgerAsynchPostDTO.FromDate);
                    StockLedgerFreshPostingDTO.FromDate = SelectedFromDate.ToString("dd-MMM-yyyy");
                }
                // A ToDate of 0 is reported as "31-Dec-9999". Otherwise it is converted the same
                // way as FromDate.
                if (StockLedgerAsynchPostDTO.ToDate == 0)
                    StockLedgerFreshPostingDTO.ToDate = "31-Dec-9999";
                else
                {
                    DateTime EndDate = CommonFunctionFrameDAL.FromEpoch(StockLedgerAsynchPostDTO.ToDate);
                    StockLedgerFreshPostingDTO.ToDate = EndDate.ToString("dd-MMM-yyyy"); ;
                }
                // An ItemId of 0 leaves ItemName unset in the trigger DTO, so no item lookup
                // happens.
                if (StockLedgerAsynchPostDTO.ItemId != 0)
                {
                    Item Item = GenericLazyLoadingFrameDAL.Get<Item>(StockLedgerAsynchPostDTO.ItemId, LoginDTO, null);//Get Item Name
                    StockLedgerFreshPostingDTO.ItemName = Item.Name;
                }
                GenericLazyLoadingFrameDAL.Commit();
                // Hands the run summary (period, dates, item, start and end time) to the event
                // trigger as an information event.
                CommonFunctionFrameDAL.PostEventTrigger(StockLedgerFreshPostingDTO, (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, LoginDTO, -1, -1, -1);

                GenerateMail(StockLedgerAsynchPostDTO.LoginDTO, "Stock Batch Posting", (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information);

                return true;
            }
            catch (Exception Ex)
            {

                // LoginDTO is read again from the DTO because the variable in the try block is out
                // of scope here. A fresh session is opened whichever step failed.
                LoginDTO LoginDTO = StockLedgerAsynchPostDTO.LoginDTO;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO EventLogDTO = new EventLogDTO();
                if (Ex.InnerException != null)
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Stock Batch Posting failed to complete due to " + Ex.InnerException.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, -1, -1, -1, -1, -1, LoginDTO);
                }
                else
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Stock Batch Posting failed to complete due to " + Ex.Message, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, -1, -1, -1, -1, -1, LoginDTO);
                }
                EventLog EventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(EventLog, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                // The exception goes into the mail body, and it is then rethrown so that AsyncFunc
                // reports it to getresultStockBatchFreshPosting_Completed as e.Error.
                GenerateMail(StockLedgerAsynchPostDTO.LoginDTO, "Stock Batch Posting", (int)Evrenia.FrameworkDAL.DTO.Enum.EventType.Information, Ex);
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }
        /// <summary>
        /// Follows the same error, cancelled, finished order as the fresh-posting handler, but
        /// writes the batch-specific finished message.
        /// </summary>
        private void getresultStockBatchFreshPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, LogLevel.BLLError, null);
                }
                else if (e.Cancelled == true)
                {
                    LoggingDTO.Write("Process Cancelled", LogLevel.BLLInfo, null);
                }
                else
                {
                    LoggingDTO.Write("StockBatchFreshPosting  Finsihed>>", LogLevel.BLLInfo, null);
                }
            }
            catch (Exception ex)
            {
                LoggingDTO.Write(ex.Message, LogLevel.BLLInfo, null);
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        #endregion
        /// <summary>
        /// Builds a plain-text body with CRLF line breaks and passes it to the common mail routine.
        /// For example, Subject "Stock Batch Posting" with no error gives "Hi", a line break, then
        /// "Stock Batch Posting Completed Sucessfully". With an error, the body holds the error
        /// message and, if present, the inner exception.
        /// </summary>
        private void GenerateMail(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error = null)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                string body = "";
                if (Error == null)
                {
                    body = "Hi" + "\r\n" + Subject + " Completed Sucessfully";
                }
                else
                {
                    body = "Hi" + "\r\n" + Subject + " error occured" + "\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";

                    if (Error.InnerException != null)
                    {
                        // ToString on the inner exception includes its type and stack trace, not
                        // only the message.
                        body += "Inner Exception: " + Error.InnerException?.ToString() + "\r\n\r\n\r\n";
                    }
                }




                // The subject and event type are passed through unchanged, and the fourth argument
                // is null.
                CommonFunctionFrameDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, body);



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
     /// Has two modes selected by Count. When Count is false, it returns the page of summary rows
     /// (FirstNumber, MaxResult) serialized to JSON. When Count is true, it returns the total count
     /// as a string.
     /// </summary>
     public string GetStockLedgerSummary(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IStockLedgerDAL IStockLedgerDAL = new StockLedgerDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
         
            try
            {
                string outputString= "";
                if (!Count)
                {
                    // The DAL is called without the Count argument here, so it falls back to that
                    // parameter's default.
                    List<StockLedgerSummaryReportDTO> StockLedgerSummaryReportDTO = IStockLedgerDAL.GetStockLedgerSummary(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                  
                    outputString = CommonFunctionFrameDAL.SerializeJson(StockLedgerSummaryReportDTO);
                }
                else
                {
                    List<StockLedgerSummaryReportDTO> StockLedgerSummaryReportDTO = IStockLedgerDAL.GetStockLedgerSummary(Type, FirstNumber,MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count is read from NumberOfRecords on the first row. An empty result
                    // list makes this index throw ArgumentOutOfRangeException, which the catch
                    // rethrows.
                    outputString = StockLedgerSummaryReportDTO[0].NumberOfRecords.ToString();
                }
                
                return outputString;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                IStockLedgerDAL = null;
                CommonFunctionFrameDAL = null;
              
            }
        }
        #endregion
    }
}
