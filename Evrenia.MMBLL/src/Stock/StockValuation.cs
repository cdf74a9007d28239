/*
 * Recomputes posted stock costs on stock ledger and transaction detail rows, either for a whole
 * date range or for the items of one material-movement document. The range path checks day and
 * month lock tables, then starts a background job. That job clears earlier costing-type-3
 * analyses, creates one analysis per day or month, passes each to
 * ProductCostBLL.ProductCostAsynch, and finally logs an event and raises a post event. The
 * document path splits the document's lines into average-cost and last-cost groups, builds SQL
 * filters from their item and SKU pairs, and runs day-by-day and month-by-month averaging through
 * temporary tables before copying results into TMMDETAIL. A synchronous variant does the same work
 * inside the caller's session and also refreshes TSTOCKPOSITION. SQL is built as text:
 * placeholders are filled by ChangedByNamedParam or string.Replace, and some values are
 * concatenated directly.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Logging;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.ProductCost;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.CostingDAL.Poco;
using Evrenia.MMBLL.ProductCost;
using AsyncFunc;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.Stock
{
    /// <summary>
    /// Has no fields, so each method creates its own DAL sessions and helpers. Methods share state
    /// only through the DTOs passed between them, chiefly the LoginDTO, whose WorkOUId the range
    /// entry point may overwrite before the background job reads it.
    /// </summary>
    public class StockValuation : IStockValuation
    {

        #region StockValuation
        /// <summary>
        /// Description: This function is for StockValuation
        /// </summary>
        /// <param name="StockValuationFilterDTO"></param>To choose Filter Criteria
        /// <param name="LoginDTO"></param>To Get Current User Details
        /// <returns></returns>To Return boolean 
        public bool StockValuationBLL(StockValuationFilterDTO StockValuationFilterDTO, LoginDTO LoginDTO)
        {
            // Validates the request and refuses to start if any day or month in the range is
            // locked. It then hands StockValuationBLLAsynch to AsyncFunc and returns true without
            // reading the job's result. Errors thrown here, lock violations included, roll back
            // the session and propagate. The job's own outcome goes to
            // getresultStockValuation_Completed.
            IGenericLazyLoadingFrameDAL Generic = null;
            // CommonFunction supplies the named-parameter substitution for the lock queries;
            // Logging writes the two informational lines around the background launch.
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            LoggingDTO Logging = new LoggingDTO();
            try
            {
                #region BLL To DAL
                // A null filter is rejected before any session exists, so the catch block finds
                // Generic still null and skips the rollback.
                if (StockValuationFilterDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0142);
                }
                // An OUID of -1 keeps the user's current working unit. Any other value overwrites
                // WorkOUId on the caller's own LoginDTO object, which both the lock queries and
                // the background job then use.
                if (StockValuationFilterDTO.OUID != -1)
                {
                    LoginDTO.WorkOUId = StockValuationFilterDTO.OUID;
                }


                // One session serves every lock query. It is rolled back in the catch block if a
                // check throws, and committed once all checks pass.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                var fromdate = StockValuationFilterDTO.FromDate;
                var todate = DateTime.Now;
                // A ToDate in year 9999 marks an open end and is replaced by the current time. Any
                // other ToDate is used as given, so the range always ends at a concrete moment.
                if (StockValuationFilterDTO.ToDate.Year == 9999)
                {
                    todate = DateTime.Now;
                }
                else
                {
                    todate = StockValuationFilterDTO.ToDate;
                }


                #region Monthly Lock Check
                // A flag value of 0 selects the check. The same convention holds for IsDailyRun
                // below and for the run gates in the background job.
                if (StockValuationFilterDTO.IsMonthlyRun == 0)
                {
                    // Counts the calendar months the range touches, inclusive of both ends:
                    // November to February of the next year gives (1 × 12) + 2 − 11 + 1 = 4. If
                    // ToDate is earlier than FromDate, the count can drop to zero or below and the
                    // loop does not run.
                    var Monthcount = ((todate.Year - fromdate.Year) * 12) + todate.Month - fromdate.Month + 1;

                    // The anchor is day 1 of FromDate's month. Each pass derives its month as
                    // anchor.AddMonths(i) rather than by repeated addition, and reads only the
                    // year and month.
                    var iterationmonthdate = new DateTime(fromdate.Year, fromdate.Month, 1);
                    var sqlqueryMonth = "";
                    for (int i = 0; i < Monthcount; i++)
                    {

                        sqlqueryMonth = "";

                        // The lock date tested is the last calendar day of each month, which
                        // DaysInMonth supplies; for example, 29 for February of a leap year.
                        var iterationmonth = iterationmonthdate.AddMonths(i);
                        var monthenddaycount = DateTime.DaysInMonth(iterationmonth.Year, iterationmonth.Month);
                        var monthend = new DateTime(iterationmonth.Year, iterationmonth.Month, monthenddaycount);


                        #region MonthLock

                        // Counts lock rows whose month-close date equals this month end. It covers
                        // transaction types of the working unit and period with STOCKPOSTTYPE 0
                        // whose lock setting names a month lock. The date placeholder sits inside
                        // quotes, so it is compared as a dd-MMM-yyyy string literal.
                        sqlqueryMonth = @"SELECT Count(a.BIZTRANSACTIONTYPEID)
        FROM   MBIZTRANSACTIONTYPE a,
               MLOCKSETTING b,
               TDAYLOCK lock
        WHERE  a.BIZTRANSACTIONCLASSID = b.BIZTRANSACTIONCLASSID
               AND a.OUID = b.OUID
               and a.OUID=lock.OUID
               and a.PERIODID=lock.PERIODID
               AND ( b.MONTHLOCKID <> -1 )
               AND b.MONTHLOCKID = lock.LOCKID
               AND ( lock.CLOSEMONTHDATE = ':todate' )
               AND a.STOCKPOSTTYPE = 0
               AND a.OUID = :ouid
               AND a.PERIODID = :periodid 
";
                        #region FormattingQuery

                        // Keys pair with valuearray by position, so the two arrays must stay the
                        // same length and in the same order.
                        var keysarray = new string[] { "todate", "ouid", "periodid" };

                        // The month end goes in as text already formatted dd-MMM-yyyy to fit the
                        // quoted placeholder. The OU and period ids go in as numbers from the
                        // login.
                        var valuearray = new object[] {
                            string.Format("{0:dd-MMM-yyyy}",monthend),
                            LoginDTO.WorkOUId,
                            LoginDTO.WorkPeriodId
                        };
                        #endregion

                        sqlqueryMonth = CommonFunction.ChangedByNamedParam(sqlqueryMonth, keysarray, valuearray);

                        // On Oracle the lowercase alias lock is renamed to locks. string.Replace
                        // is ordinal and case-sensitive, so uppercase names such as TDAYLOCK and
                        // MONTHLOCKID are untouched, while every lowercase 'lock', including each
                        // 'lock.' prefix, becomes 'locks'.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            sqlqueryMonth = sqlqueryMonth.Replace("lock", "locks");
                        }


                        // Any positive count stops the whole request with the month named in the
                        // message, and later months are not checked. A zero count moves on to the
                        // next month.
                        int count = Generic.TotalCountSql(sqlqueryMonth, LoginDTO, true);

                        // The month is formatted MMM-yyyy with the current culture's month
                        // abbreviation, so the wording of the error depends on the server culture.
                        string msg = monthend.ToString("MMM-yyyy");


                        if (count > 0)
                        {
                            throw new MethodNotAllowedException("Stock valuation is not possible to proceed since month " + msg + " is locked");

                        }

                        #endregion


                    }
                }
                #endregion



                #region Daily Lock Check
                // Runs one lock query per calendar day when IsDailyRun is 0. This check is
                // independent of the month check, so both can run for the same request.
                if (StockValuationFilterDTO.IsDailyRun == 0)
                {
                    // Days truncates the span to whole days before one is added. From day 1 at
                    // midnight to day 3 at 14:00 the span is 2 days 14 hours, so days 1, 2 and 3
                    // are checked. From day 1 at 15:00 to day 3 at 10:00 the span is 1 day 19
                    // hours, so only days 1 and 2 are checked.
                    var timespan = todate.Subtract(fromdate);
                    var daycount = timespan.Days + 1;
                    var sqlquery = "";


                    for (int i = 0; i < daycount; i++)
                    {


                        sqlquery = "";

                        // AddDays keeps FromDate's time of day, but the formatted value used in
                        // the query keeps only the date.
                        var firstdate = fromdate.AddDays(i);

                        var _todate = firstdate;


                        #region DailyLockCheck

                        // Same shape as the month query, but it tests the daily lock column LOCKID
                        // and compares CLOSEDATE with this single day.
                        sqlquery = @"SELECT Count(a.BIZTRANSACTIONTYPEID) 
     FROM   MBIZTRANSACTIONTYPE a, 
            MLOCKSETTING b, 
            TDAYLOCK lock 
     WHERE  a.BIZTRANSACTIONCLASSID = b.BIZTRANSACTIONCLASSID 
            AND a.OUID = b.OUID 
            and a.OUID=lock.OUID 
            and a.PERIODID=lock.PERIODID 
            AND ( b.LOCKID <> -1 ) 
            AND b.LOCKID = lock.LOCKID 
            AND ( lock.CLOSEDATE = ':todate' ) 
            AND a.STOCKPOSTTYPE = 0 
            AND a.OUID = :ouid 
            AND a.PERIODID = :periodid
";
                        #region FormattingQuery

                        var keysarray = new string[] { "todate", "ouid", "periodid" };

                        // The day is passed as dd-MMM-yyyy text, so a lock matches only if its
                        // close date is exactly this day.
                        var valuearray = new object[] {
                            string.Format("{0:dd-MMM-yyyy}",_todate),
                            LoginDTO.WorkOUId,
                            LoginDTO.WorkPeriodId
                        };



                        #endregion

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);

                        // Same case-sensitive alias rename as in the month check.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            sqlquery = sqlquery.Replace("lock", "locks");
                        }

                        // A positive count aborts with the locked day named in dd-MMM-yyyy form.
                        // Days after it are not checked.
                        int count = Generic.TotalCountSql(sqlquery, LoginDTO, true);

                        string msg = _todate.ToString("dd-MMM-yyyy");


                        if (count > 0)
                        {
                            throw new MethodNotAllowedException("Stock valuation is not possible to proceed since day " + msg + " is locked");

                        }
                        #endregion
                    }

                }
                #endregion


                // The lock checks only read, so this commit just ends the check session's
                // transaction before the background job opens sessions of its own.
                Generic.Commit();

                // The filter and the very same LoginDTO object are bundled into one DTO, because
                // the background delegate takes a single argument.
                var StockValuationAsynchDTO = new StockValuationAsynchDTO();
                StockValuationAsynchDTO.StockValuationFilterDTO = StockValuationFilterDTO;
                StockValuationAsynchDTO.LoginDTO = LoginDTO;

                // Wraps StockValuationBLLAsynch in AsyncFunc and subscribes the completion logger
                // before InvokeAsync is called. It then starts the job without reading its return
                // value.
                var function = new AsyncFunc<StockValuationAsynchDTO, bool>(StockValuationBLLAsynch);
                function.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultStockValuation_Completed);
                Logging.Write("Calling Stock Valuation Event Asynchronously", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                function.InvokeAsync(StockValuationAsynchDTO);
                Logging.Write("Called Stock Valuation Event Asynchronously", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);

                // True reports that the checks passed and the job was handed to InvokeAsync, not
                // that the valuation succeeded.
                return true;
                #endregion
            }
            catch (Exception exc)
            {
                // Generic is still null only if the failure came before the session was created,
                // as with the null-filter check.
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw exc;
            }
            finally
            {
                Generic = null;
                CommonFunction = null;
                Logging = null;
            }
        }


        /// <summary>
        /// Background body of a range valuation. It clears earlier temporary analyses, then for
        /// each day and/or month creates a costing-type-3 CostAnalysis and passes it to
        /// ProductCostBLL.ProductCostAsynch. Afterwards it records a success event and raises a
        /// post event. On failure it rolls back, writes a failure event through a fresh session,
        /// sends a mail, and rethrows.
        /// </summary>
        public bool StockValuationBLLAsynch(StockValuationAsynchDTO StockValuationAsynchDTO)
        {
            LoginDTO CurrentUser = new LoginDTO();
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Generic = null;
            // fw fills the event-log DTO for both the success record and the failure record.
            FillFrameDLLEventLogDTO fw = new FillFrameDLLEventLogDTO();

            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();

            // A single ProductCostBLL instance serves every day and month analysis in the run, one
            // after another.
            ProductCostBLL pb = new ProductCostBLL();
            // Captured before any work so the post event can report when the job started as well
            // as when it ended.
            var starttime = DateTime.Now;
            try
            {

                CurrentUser = new LoginDTO();
                var StockValuationFilterDTO = StockValuationAsynchDTO.StockValuationFilterDTO;
                var FilterLoginDTO = StockValuationAsynchDTO.LoginDTO;

                // CurrentUser refers to the same LoginDTO as FilterLoginDTO. It is held in a
                // variable declared outside the try, so the catch block can still open a session
                // and log with it.
                CurrentUser = StockValuationAsynchDTO.LoginDTO;
                var fromdate = StockValuationFilterDTO.FromDate;
                var todate = DateTime.Now;
                // isdailyrun holds IsMonthlyRun and ismonthlyrun holds IsDailyRun. The gates below
                // test these locals, so the day loop runs when IsDailyRun is 0 and the month loop
                // runs when IsMonthlyRun is 0.
                var isdailyrun = StockValuationFilterDTO.IsMonthlyRun;
                var ismonthlyrun = StockValuationFilterDTO.IsDailyRun;

                // Same open-end rule as StockValuationBLL: a year-9999 ToDate becomes the current
                // time.
                if (StockValuationFilterDTO.ToDate.Year == 9999)
                {
                    todate = DateTime.Now;
                }
                else
                {
                    todate = StockValuationFilterDTO.ToDate;
                }


                // Same inclusive month count and truncated day count as the lock checks, computed
                // once here for both loops.
                var Monthcount = ((todate.Year - fromdate.Year) * 12) + todate.Month - fromdate.Month + 1;

                var iterationmonthdate = new DateTime(fromdate.Year, fromdate.Month, 1);

                var timespan = todate.Subtract(fromdate);
                var daycount = timespan.Days + 1;


                // This first session carries only the cleanup of earlier temporary analyses.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(FilterLoginDTO, false, false);

                // Removes product-cost rows that belong to costing-type-3 analyses before removing
                // the analyses themselves. The order matters because the first statement finds its
                // rows through the very analyses the second statement deletes.
                var sqldelete = @"delete from  MPRODUCTCOST where COSTANALYSISID in(select COSTANALYSISID from MCOSTANALYSIS where COSTINGTYPE=3)
";

                Generic.ExceuteQuery(sqldelete, FilterLoginDTO);

                sqldelete = @"delete  from MCOSTANALYSIS where COSTINGTYPE=3
";

                Generic.ExceuteQuery(sqldelete, FilterLoginDTO);

                // The cleanup is committed on its own, so old temporary analyses stay deleted even
                // if a later step fails and rolls back.
                Generic.Commit();

                #region Daily Run
                // Daily pass, gated by the value read from IsDailyRun: one analysis per calendar
                // day from FromDate, each covering a single day.
                if (ismonthlyrun == 0)
                {
                    for (int i = 0; i < daycount; i++)
                    {

                        var prodpostdto = new ProductCostPostDTO();

                        // Each day is FromDate plus i days, and both ends of its analysis are set
                        // to that same day.
                        var firstdate = fromdate.AddDays(i);

                        var _fromdate = firstdate;
                        var _todate = firstdate;


                        #region Product Costing


                        // The day is written as dd-MMM-yyyy text here and parsed back when the
                        // analysis period is set.
                        var stringfrom = string.Format("{0:dd-MMM-yyyy}", _fromdate);
                        var stringto = string.Format("{0:dd-MMM-yyyy}", _todate);

                        // The j loop runs once with j = 0, so IncludeStock below is set to 0.
                        for (int j = 0; j < 1; j++)//StockNO
                        {
                            // A new session per analysis lets each one be committed on its own
                            // before it is costed.
                            Generic = new GenericNhibernateLazyLoadingFrameDAL(FilterLoginDTO, false, false);

                            CostAnalysis newcostanalysis = new CostAnalysis();
                            // Reserves one number from the COSTANALYSIS sequence as the new Id. If
                            // the code already exists, the Id of the existing row replaces it
                            // below.
                            AutoNumberDTO = Generic.GetNumber(1, "COSTANALYSIS", FilterLoginDTO);
                            newcostanalysis.Id = AutoNumberDTO.StartNumber;
                            // The code carries the month abbreviation, year, day and loop index.
                            // The third day of the run, when it falls on the 17th, gives 'Temp-' +
                            // abbreviation + '-' + year + '-17-2'. ToString("MMM") uses the
                            // current culture.
                            newcostanalysis.Code = "Temp-" + _fromdate.ToString("MMM") + "-" + _fromdate.ToString("yyyy") + "-" + _fromdate.Day.ToString() + "-" + i.ToString();
                            newcostanalysis.Name = newcostanalysis.Code;


                            // Type 3 is the costing type the cleanup at the start of the next run
                            // deletes, so these analyses last only until that run.
                            newcostanalysis.CostingType = 3;
                            // Parsing the formatted text back drops the time of day, so the period
                            // runs from midnight to midnight of the same day. The parse uses the
                            // current culture, the same culture that wrote the text.
                            newcostanalysis.PeriodFrom = Convert.ToDateTime(stringfrom);
                            newcostanalysis.PeriodTo = Convert.ToDateTime(stringto);
                            // The fixed settings from BasicRateType through SourceType are
                            // identical for daily and monthly analyses. Only the code, the period
                            // and the DTO's CostingType differ between the two passes.
                            newcostanalysis.BasicRateType = 1;
                            newcostanalysis.MaterialCostType = 1;
                            newcostanalysis.ProcessCostType = 1;
                            newcostanalysis.ResourceCostType = 1;
                            newcostanalysis.IsCostpostToStock = 0;
                            newcostanalysis.SortOrder = 9999;
                            newcostanalysis.Version = 1;
                            newcostanalysis.Status = 1;
                            newcostanalysis.CreatedById = FilterLoginDTO.UserId;
                            // The created and modified stamps both take the service date from
                            // CommonFunction, which is read once for each.
                            newcostanalysis.CreatedOn = CommonFunction.ServiceDate(FilterLoginDTO);
                            newcostanalysis.ModifiedById = FilterLoginDTO.UserId;
                            newcostanalysis.ModifiedOn = CommonFunction.ServiceDate(FilterLoginDTO);
                            newcostanalysis.SourceType = 5;
                            // Looking up the code first keeps one analysis per code. On a match,
                            // the existing Id is used and the new object is never saved.
                            IList<CostAnalysis> sqlgetnewnumber1 = Generic.GetCondition<CostAnalysis>("Code", newcostanalysis.Code, CommonCriteria.OperationType.Equal, FilterLoginDTO);

                            if (sqlgetnewnumber1.Count == 0)
                            {
                                Generic.SaveWithoutEvent<CostAnalysis>(newcostanalysis, FilterLoginDTO);
                            }
                            else
                            {
                                newcostanalysis.Id = sqlgetnewnumber1[0].Id;
                            }

                            // The analysis is committed before ProductCostAsynch is called, so it
                            // is already stored when that call receives only its Id.
                            Generic.Commit();


                            // Daily analyses are posted with CostingType 1. The request's item and
                            // store filters and the IsStockValuation flag travel with each call.
                            prodpostdto.CostAnalysisId = newcostanalysis.Id;
                            prodpostdto.CostingType = 1;
                            prodpostdto.LoginDTO = FilterLoginDTO;
                            prodpostdto.IsStockValuation = true;
                            if (j == 0)
                            {
                                prodpostdto.IncludeStock = 0;
                            }
                            else
                            {
                                prodpostdto.IncludeStock = 1;
                            }
                            prodpostdto.ItemId = StockValuationFilterDTO.ItemId;
                            prodpostdto.StoreId = StockValuationFilterDTO.StoreId;



                            // Each analysis is handed to ProductCostBLL in turn, in day order,
                            // before the next day's analysis is created.
                            pb.ProductCostAsynch(prodpostdto);

                        }
                        #endregion


                    }
                }
                #endregion


                #region Monthly Run
                // Monthly pass, gated by the value read from IsMonthlyRun. It creates one analysis
                // per calendar month the range touches, covering the whole month even where the
                // request starts or ends mid-month.
                if (isdailyrun == 0)
                {

                    for (int i = 0; i < Monthcount; i++)
                    {

                        var prodpostdto = new ProductCostPostDTO();

                        // iterationmonth walks forward from FromDate's month. monthstart and
                        // monthend bound the full month, for example the 1st to the 30th for a
                        // 30-day month.
                        var iterationmonth = iterationmonthdate.AddMonths(i);
                        var monthstart = new DateTime(iterationmonth.Year, iterationmonth.Month, 1);
                        var monthenddaycount = DateTime.DaysInMonth(iterationmonth.Year, iterationmonth.Month);
                        var monthend = new DateTime(iterationmonth.Year, iterationmonth.Month, monthenddaycount);


                        #region Product Costing

                        var _fromdate = monthstart;
                        var _todate = monthend;


                        // Both strings are parsed back into the analysis period, which then spans
                        // midnight of the month's first day to midnight of its last day.
                        var stringfrom = string.Format("{0:dd-MMM-yyyy}", _fromdate);
                        var stringto = string.Format("{0:dd-MMM-yyyy}", _todate);



                        // As in the daily pass, j runs once and IncludeStock is 0.
                        for (int j = 0; j < 1; j++)//StockNO
                        {
                            Generic = new GenericNhibernateLazyLoadingFrameDAL(FilterLoginDTO, false, false);
                            CostAnalysis newcostanalysis = new CostAnalysis();
                            AutoNumberDTO = Generic.GetNumber(1, "COSTANALYSIS", FilterLoginDTO);
                            newcostanalysis.Id = AutoNumberDTO.StartNumber;
                            // Monthly codes append the month index and j with no separator between
                            // them. The third month (index 2) gives 'Temp-' + abbreviation + '-' +
                            // year + '-20'. There is no day part, unlike daily codes.
                            newcostanalysis.Code = "Temp-" + _fromdate.ToString("MMM") + "-" + _fromdate.ToString("yyyy") + "-" + i.ToString() + j.ToString();
                            newcostanalysis.Name = newcostanalysis.Code;


                            newcostanalysis.CostingType = 3;
                            newcostanalysis.PeriodFrom = Convert.ToDateTime(stringfrom);
                            newcostanalysis.PeriodTo = Convert.ToDateTime(stringto);
                            newcostanalysis.BasicRateType = 1;
                            newcostanalysis.MaterialCostType = 1;
                            newcostanalysis.ProcessCostType = 1;
                            newcostanalysis.ResourceCostType = 1;
                            newcostanalysis.IsCostpostToStock = 0;
                            newcostanalysis.SortOrder = 9999;
                            newcostanalysis.Version = 1;
                            newcostanalysis.Status = 1;
                            newcostanalysis.CreatedById = FilterLoginDTO.UserId;
                            newcostanalysis.CreatedOn = CommonFunction.ServiceDate(FilterLoginDTO);
                            newcostanalysis.ModifiedById = FilterLoginDTO.UserId;
                            newcostanalysis.ModifiedOn = CommonFunction.ServiceDate(FilterLoginDTO);
                            newcostanalysis.SourceType = 5;
                            IList<CostAnalysis> sqlgetnewnumber = Generic.GetCondition<CostAnalysis>("Code", newcostanalysis.Code, CommonCriteria.OperationType.Equal, FilterLoginDTO);
                            if (sqlgetnewnumber.Count == 0)
                            {
                                Generic.SaveWithoutEvent<CostAnalysis>(newcostanalysis, FilterLoginDTO);
                            }
                            else
                            {
                                newcostanalysis.Id = sqlgetnewnumber[0].Id;
                            }

                            // Committed before costing for the same reason as the daily analyses.
                            Generic.Commit();

                            prodpostdto.CostAnalysisId = newcostanalysis.Id;
                            // Monthly analyses are posted with CostingType 0, against 1 for daily
                            // ones.
                            prodpostdto.CostingType = 0;
                            prodpostdto.LoginDTO = FilterLoginDTO;
                            prodpostdto.IsStockValuation = true;
                            if (j == 0)
                            {
                                prodpostdto.IncludeStock = 0;
                            }
                            else
                            {
                                prodpostdto.IncludeStock = 1;
                            }

                            prodpostdto.ItemId = StockValuationFilterDTO.ItemId;
                            prodpostdto.StoreId = StockValuationFilterDTO.StoreId;

                            // Months are costed in order after all daily analyses, when both
                            // passes are selected.
                            pb.ProductCostAsynch(prodpostdto);
                        }
                        #endregion


                    }
                }
                #endregion


                // A fresh session records the success event once every analysis has been handed
                // off. Its event type number is the same one used for the failure event and the
                // post trigger.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(FilterLoginDTO, false, false);

                // The success record takes the login's user, machine IP and working unit; the
                // other numeric slots are -1.
                var eventLogDto = fw.FillEventLog("Stock Valuation Completed Successfully..", "", -1, FilterLoginDTO.UserId, "", "", "Stock Valuation Completed Successfully", FilterLoginDTO.MachineIP, -1399999807, -1, -1, -1, -1, FilterLoginDTO.WorkOUId, FilterLoginDTO);//ouid 
                // The filled DTO is converted to the EventLog persistence class and saved without
                // raising events.
                var eventLogPoco = CommonFunction.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(eventLogDto);
                Generic.SaveWithoutEvent<FrameworkDAL.Poco.Event.EventLog>(eventLogPoco, FilterLoginDTO);
                Generic.Commit();


                var PostDTO = new StockValuationPostDTO();
                // Both times are formatted as text for the post event. The request dates are
                // reported as received, so an open-ended ToDate shows its year-9999 value, not the
                // time actually used.
                PostDTO.StartTime = starttime.ToString("dd-MMM-yyyy HH:mm:ssss");
                PostDTO.EndTime = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ssss");
                PostDTO.FromDate = StockValuationAsynchDTO.StockValuationFilterDTO.FromDate.ToString("dd-MMM-yyyy");
                PostDTO.ToDate = StockValuationAsynchDTO.StockValuationFilterDTO.ToDate.ToString("dd-MMM-yyyy");

                // If both flags are 0, the second test wins and Type reads 'Daily' even though
                // both passes ran. If neither flag is 0, Type is not assigned here.
                if (StockValuationAsynchDTO.StockValuationFilterDTO.IsMonthlyRun == 0)
                {
                    PostDTO.Type = "Monthly";
                }
                if (StockValuationAsynchDTO.StockValuationFilterDTO.IsDailyRun == 0)
                {
                    PostDTO.Type = "Daily";
                }

                // Raises the post event with this summary under the same event type number as the
                // event log.
                CommonFunction.PostEventTrigger(PostDTO, -1399999807, FilterLoginDTO, -1, -1, -1);
                return true;
            }
            catch (Exception exc)
            {
                // Rolls back only the session assigned last. The cleanup and every analysis
                // already committed stay in place.
                if (Generic != null)
                {
                    Generic.Rollback();
                }


                #region Exception
                #region GenericMail

                // The failure path opens its own session so that the error event can still be
                // committed after the rollback.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(CurrentUser, false, false);

                var eventLogDto = new EventLogDTO();
                // The inner exception's message is used when there is one, otherwise the outer
                // message.
                if (exc.InnerException != null)
                {
                    eventLogDto = fw.FillEventLog("Stock Valuation failed to complete  due to " + exc.InnerException.Message, "", -1, CurrentUser.UserId, "", "", "Product Costing Completed Successfully", CurrentUser.MachineIP, -1399999807, -1, -1, -1, -1, CurrentUser.WorkOUId, CurrentUser);//ouid
                }
                else
                {
                    eventLogDto = fw.FillEventLog("Stock Valuation failed to complete  due to " + exc.Message, "", -1, CurrentUser.UserId, "", "", "Product Costing Completed Successfully", CurrentUser.MachineIP, -1399999807, -1, -1, -1, -1, CurrentUser.WorkOUId, CurrentUser);//ouid
                }
                var eventLogPoco = CommonFunction.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(eventLogDto);
                Generic.SaveWithoutEvent<FrameworkDAL.Poco.Event.EventLog>(eventLogPoco, CurrentUser);
                Generic.Commit();

                // Mails the failure with the server name, database name and server IP from the
                // request's LoginDTO. GenerateMail adds the exception details to the body.
                GenerateMail(CurrentUser, "Stock Valuation failed to complete for Server Name>>" + StockValuationAsynchDTO.LoginDTO.ServerName + " Database >>" + StockValuationAsynchDTO.LoginDTO.DatabaseName + " Server IP>>" + StockValuationAsynchDTO.LoginDTO.ServerIP, -1399999807, exc);
                #endregion

                // Rethrowing ends the background call with the exception instead of a false
                // result. The completion handler reads the error through e.Error.
                throw exc;
                #endregion
            }
            finally
            {
                CurrentUser = null;
                CommonFunction = null;
                Generic = null;
                fw = null;
                AutoNumberDTO = null;
                pb = null;
            }
        }

        /// <summary>
        /// Completion callback for the range job. It logs the error message, a cancellation, or
        /// success, with an error taking precedence over cancellation.
        /// </summary>
        private void getresultStockValuation_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {

            LoggingDTO logging = new LoggingDTO();
            try
            {



                if (e.Error != null)
                {
                    logging.Write(e.Error.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    logging.Write("Process Cancelled", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                }
                else
                {
                    logging.Write("Stock Valuation  Finsihed>>", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                }

            }
            catch (Exception exc)
            {
                // A failure while logging is itself logged at Info level and rethrown from the
                // callback.
                logging.Write(exc.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                throw exc;

            }
            finally
            {

                logging = null;

            }
        }


        /// <summary>
        /// Starts StockValuationAsynch for one document through AsyncFunc and returns true without
        /// reading the job's result.
        /// </summary>
        public bool StkValuationDuringTransactionAsynch(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            LoggingDTO Logging = new LoggingDTO();
            try
            {
                // The document and login are packed into one DTO because the async wrapper passes
                // a single value to its delegate.
                StockValuationDuringTransactionDTO StockValuationDuringTransactionDTO = new StockValuationDuringTransactionDTO();
                StockValuationDuringTransactionDTO.MMHeadDTO = MMHeadDTO;
                StockValuationDuringTransactionDTO.LoginDTO = LoginDTO;
                var function = new AsyncFunc<StockValuationDuringTransactionDTO, bool>(StockValuationAsynch);
                // The job's outcome is logged by getresulStkValuationDuring_Completed.
                function.Completed += new AsyncFuncCompletedEventHandler<bool>(getresulStkValuationDuring_Completed);
                Logging.Write("CallingStockValuationDuring Transaction Event Asynchronously", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                function.InvokeAsync(StockValuationDuringTransactionDTO);
                // True only confirms that InvokeAsync was called. The valuation outcome is
                // reported through the completion handler.
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                Logging = null;
            }
        }

        /// <summary>
        /// Adapter that unpacks the single DTO the async wrapper supplies into the two parameters
        /// of StockValautionDuringTranasaction.
        /// </summary>
        private bool StockValuationAsynch(StockValuationDuringTransactionDTO StockValuationDuringTransactionDTO)
        {
            try
            {
                return StockValautionDuringTranasaction(StockValuationDuringTransactionDTO.MMHeadDTO, StockValuationDuringTransactionDTO.LoginDTO);

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Same precedence as getresultStockValuation_Completed (error, then cancellation, then
        /// success), with different success text.
        /// </summary>
        private void getresulStkValuationDuring_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {

            LoggingDTO logging = new LoggingDTO();
            try
            {



                if (e.Error != null)
                {
                    logging.Write(e.Error.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    logging.Write("Process Cancelled", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                }
                else
                {
                    logging.Write("Stock Valuation Post Finsihed>>", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                }

            }
            catch (Exception exc)
            {
                logging.Write(exc.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.Info);
                throw exc;

            }
            finally
            {

                logging = null;

            }
        }


        /// <summary>
        /// Revalues a document's items from the document date up to now for the login's working
        /// unit, delegating the work to UpdateTransactionAndStockLedgerNew. It returns true without
        /// reading that method's result.
        /// </summary>
        public bool StockValautionDuringTranasaction(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            try
            {
                // Only FromDate, ToDate and OUID are set because
                // UpdateTransactionAndStockLedgerNew reads only those fields; IsMonthlyRun and
                // IsDailyRun play no part in it.
                var StockValuationFilterDTO = new StockValuationFilterDTO();
                StockValuationFilterDTO.FromDate = MMHeadDTO.MMHeadDate;
                StockValuationFilterDTO.ToDate = DateTime.Now;
                StockValuationFilterDTO.OUID = LoginDTO.WorkOUId;
                UpdateTransactionAndStockLedgerNew(StockValuationFilterDTO, MMHeadDTO, LoginDTO);


                return true;
            }
            catch (Exception exc)
            {

                throw exc;
            }
        }


        /// <summary>
        /// Ledger revaluation for a document's items. It normalises quantity- and value-adjustment
        /// rows, then, for each month of the range, applies a weighted average per item and SKU to
        /// value-affecting rows. Make items are overridden with monthly product cost, the average
        /// is copied to TMMDETAIL, and the quantity-adjustment reset runs again at the end. Each
        /// statement commits in its own session.
        /// </summary>
        private bool UpdateTransactionAndStockLedger(StockValuationFilterDTO StockValuationFilterDTO, MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            try
            {

                // innerquery starts as '-1', so the IN list for lines without a SKU always has an
                // entry, growing like '-1,101,102' as lines are added.
                string innerquery = "-1";
                string outerquery = "";
                string outerquery2 = "";


                if (StockValuationFilterDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0142);
                }


                // conditionalitem collects every line's item id behind a leading -1, giving an IN
                // list that still parses when the document has no lines.
                string conditionalitem = "-1";

                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    conditionalitem += "," + MMHeadDTO.MMDetailArray[i].ItemId.ToString();
                    // Lines with SKUId -1 are matched by item id. Lines with a SKU are matched by
                    // SKU id through an extra OR clause, which is added once, on the first such
                    // line.
                    if (MMHeadDTO.MMDetailArray[i].SKUId == -1)
                    {
                        innerquery += "," + MMHeadDTO.MMDetailArray[i].ItemId.ToString();
                    }
                    else
                    {
                        if (outerquery2 == "")
                        {
                            outerquery2 = @"or
  (TSTOCKLEDGER.skuid in(:skuids))
";
                        }
                        outerquery += "," + MMHeadDTO.MMDetailArray[i].SKUId.ToString();
                    }
                }

                // outerquery was built with a leading comma, which Substring(1) removes: ',7,9'
                // becomes '7,9'.
                if (outerquery != "")
                {
                    outerquery = (outerquery).Substring(1, (outerquery).Length - 1);
                }



                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Resets quantity-adjustment rows for these items: values become 0, quantities
                // become positive, and rows whose quantity was negative are marked STOCKPOSTTYPE
                // 1. SQL Server evaluates every SET expression against the row as it was before
                // the update, so the CASE still sees the original negative quantity.
                string sqlquery = @"update   
             TSTOCKLEDGER  
             SET  
                POSTEDCOST=0,POSTEDVALUE=0,    
                GoodQuantity=abs(GoodQuantity),ACTUALQUANTITY=abs(ACTUALQUANTITY),Stockposttype=case when   GoodQuantity<0 then 1 else  TSTOCKLEDGER.Stockposttype end   
             From  
             MBIZTRANSACTIONTYPE a         
                where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
                and  a.BIZTRANSACTIONCLASSID=-1799999914 --STOCK QTY ADJUSTMENT
";
                // The verbatim SQL ends with a line break after its trailing '--' comment, so the
                // appended item filter lands on a new line and is not commented out.
                sqlquery += " and itemid in(" + conditionalitem + ")";
                Generic.ExceuteQuery(sqlquery, LoginDTO);
                Generic.Commit();

                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Value-adjustment rows get zero quantity and take their value from the absolute
                // RATE. By the same before-update reading, a negative RATE marks the row
                // STOCKPOSTTYPE 1.
                sqlquery = @"update   
            TSTOCKLEDGER  
            SET  
            GOODQUANTITY=0,ACTUALQUANTITY=0,    
             POSTEDVALUE=abs(RATE),POSTEDCOST=abs(POSTEDCOST),  Stockposttype=case when   RATE<0  then 1 else TSTOCKLEDGER.Stockposttype end   
            From  
             MBIZTRANSACTIONTYPE a         
             where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
            and  a.BIZTRANSACTIONCLASSID=-1799999909 --VALUE ADJUSTMENT 
";
                sqlquery += " and itemid in(" + conditionalitem + ")";
                Generic.ExceuteQuery(sqlquery, LoginDTO);
                Generic.Commit();



                // Three spellings of the same item filter, one for each table alias used by the
                // queries below.
                var iternalreplace = "and stkledger.ItemId in(" + conditionalitem + ")";
                var externalreplace = "and a.ItemId in(" + conditionalitem + ")";
                var resetpostedvaluereplace = "and TSTOCKLEDGER.ItemId in(" + conditionalitem + ")";

                #region Monthly

                var fromdate = StockValuationFilterDTO.FromDate;
                var todate = DateTime.Now;
                if (StockValuationFilterDTO.ToDate.Year == 9999)
                {
                    todate = DateTime.Now;
                }
                else
                {
                    todate = StockValuationFilterDTO.ToDate;
                }


                // Same inclusive month count as the range path. Each month is revalued on its own,
                // from its first day to its last.
                var Monthcount = ((todate.Year - fromdate.Year) * 12) + todate.Month - fromdate.Month + 1;

                var iterationmonthdate = new DateTime(fromdate.Year, fromdate.Month, 1);


                // Each month uses fresh sessions and commits after each of its three statements,
                // so months already processed keep their new costs if a later month fails.
                for (int i = 0; i < Monthcount; i++)
                {
                    var iterationmonth = iterationmonthdate.AddMonths(i);
                    var monthstart = new DateTime(iterationmonth.Year, iterationmonth.Month, 1);
                    var monthenddaycount = DateTime.DaysInMonth(iterationmonth.Year, iterationmonth.Month);
                    var monthend = new DateTime(iterationmonth.Year, iterationmonth.Month, monthenddaycount);


                    var _fromdate = string.Format("{0:dd-MMM-yyyy}", monthstart);
                    var _todate = string.Format("{0:dd-MMM-yyyy}", monthend);
                    Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    // Weighted average per item and SKU: signed POSTEDVALUE over signed
                    // GOODQUANTITY, with receipts (STOCKPOSTTYPE 0) positive and issues negative,
                    // a zero divisor replaced by 1, rounded to 4 places. Receipts of 10 for 100
                    // and 5 for 80 plus an issue of 3 for 30 give 150 / 12 = 12.5. Inputs are this
                    // month's non-value-affecting receipts plus all earlier rows; the result goes
                    // to this month's value-affecting rows.
                    sqlquery = @" update  
               TSTOCKLEDGER  
                set 
               TSTOCKLEDGER.POSTEDCOST =    cost.WtavgCost,  
               TSTOCKLEDGER.POSTEDVALUE =    cost.WtavgCost*  TSTOCKLEDGER.GOODQUANTITY 
                From 
                ( 
				Select 
                stkledger.itemid,stkledger.Skuid, 
             round (SUM( 
                case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE  
                         else  stkledger.POSTEDVALUE*-1  end) /  
             case when  
             SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.GOODQuanTitY  else  stkledger.GOODQuanTitY*-1  end  ) =0 then 1 else  
             SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.GOODQuanTitY  else  stkledger.GOODQuanTitY*-1  end  ) end ,4 ) WtavgCost   
              from  
                 TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass   
              where  

                 stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID  and 
                 biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID      

                and stkledger.OUID =:ouid  
                   :replacefields 
                 and ( 


                  (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and   stkledger.stockposttype in (0) and   bizclass.STOCKVALUEAFFECTING = 0 ) 
                   or 
                  (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and   bizclass.STOCKVALUEAFFECTING in (0,1)) 
               )  
             group by 
                   stkledger.itemid,stkledger.Skuid   ) Cost,MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class 
               where 1=1  

                 
            and ( 
			 (TSTOCKLEDGER.ItemId in(:itemidwithoutskuids) and (TSTOCKLEDGER.SKUID =-1)) 
			  :otherrepalce
	         ) 	

                 and TSTOCKLEDGER.STOCKLEDGERDATE between ':fromdate' and ':todate'      
                 and TSTOCKLEDGER.itemid=cost.itemid    
                 and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID  
                 and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID  
                 and TSTOCKLEDGER.ouid=:ouid  
                 and class.STOCKVALUEAFFECTING=1 
                 and  TSTOCKLEDGER.skuid=cost.skuid 
";

                    var keysarray = new string[] { "ouid", "fromdate", "todate", "replacefields", "itemidwithoutskuids", "skuids", "otherrepalce" };


                    // innerquery fills the list of SKU-less items, outerquery the SKU list, and
                    // outerquery2 the optional OR clause that uses that list.
                    var valuearray = new object[] {StockValuationFilterDTO.OUID,
                                   _fromdate,
                                   _todate,
                                   iternalreplace,
                                   innerquery,
                                   outerquery,
                                   outerquery2
                        };

                    sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);

                    // The clause inserted for otherrepalce carries its own :skuids placeholder,
                    // and 'skuids' comes before 'otherrepalce' in the keys. If substitution
                    // follows key order, this second pass over the expanded text is what gives
                    // that placeholder its value.
                    sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                    Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                    Generic.Commit();

                    Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Make items (ISMAKEORBUY 0) then take the month's MPRODUCTCOST type-0 total
                    // cost instead of the average, overwriting what the previous statement wrote
                    // to those rows. The order of the two updates decides which value survives.
                    sqlquery = @" UPDATE TSTOCKLEDGER  
            SET    POSTEDCOST = prodcost.TOTALCOST,  
                   POSTEDVALUE = prodcost.TOTALCOST * ( TSTOCKLEDGER.GOODQUANTITY )  
            FROM   (SELECT Itemid,  
                           Skuid,  
                           COSTANALYSISID,  
                           TOTALCOST,  
                           FROMDATE,  
                           TODATE  
                    FROM   MPRODUCTCOST  
                    WHERE  1 = 1  
                           AND OUID = :ouid  
                           AND Type = 0  
                           AND FROMDATE >= ':fromdate'  
                           AND TODATE = ':todate')prodcost,  
                   MBIZTRANSACTIONTYPE biztype,  
                   MBIZTRANSACTIONCLASS class,  
                   MITEM item  
            WHERE  TSTOCKLEDGER.STOCKLEDGERDATE >= ':fromdate'  
                   AND TSTOCKLEDGER.STOCKLEDGERDATE <= ':todate'  
                   AND prodcost.ITEMID = TSTOCKLEDGER.ITEMID  
                   AND prodcost.SKUID = TSTOCKLEDGER.SKUID  
                   AND TSTOCKLEDGER.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID  
                   AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID  
                   AND item.ITEMID = TSTOCKLEDGER.ITEMID  
                   AND item.ISMAKEORBUY = 0--Make  
                   AND  TSTOCKLEDGER.OUID= :ouid   
                   :replacefields
                   AND class.STOCKVALUEAFFECTING = 1
";



                    // This statement needs only four keys, and its item filter uses the
                    // TSTOCKLEDGER alias form.
                    keysarray = new string[] { "ouid", "fromdate", "todate", "replacefields" };


                    valuearray = new object[] {StockValuationFilterDTO.OUID,
                                   _fromdate,
                                   _todate,
                                   resetpostedvaluereplace,
                        };

                    sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                    Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                    Generic.Commit();



                    Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Copies the weighted average onto TMMDETAIL.itempostedcost for lines of
                    // documents dated in the month whose line is an issue or whose class is
                    // value-affecting. The average here skips rows with zero quantity and counts
                    // only types with STOCKPOSTTYPE 0.
                    sqlquery = @" update  
        tmmdetail  
         set 
        tmmdetail.itempostedcost =    cost.WtavgCost  
         From 
        tmmdetail a , ( 
         Select 
           stkledger.itemid,stkledger.Skuid, 
        
        round (SUM(
           case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE 
                    else  stkledger.POSTEDVALUE*-1  end) / 

        case when  
        SUM(  case when stkledger.STOCKPOSTTYPE=0 then stkledger.GOODQuanTitY  else  stkledger.GOODQuanTitY*-1  end  ) =0 then 1 else  
        SUM( case when stkledger.STOCKPOSTTYPE=0 then stkledger.GOODQuanTitY  else  stkledger.GOODQuanTitY*-1  end ) end ,4 ) WtavgCost   
         from  
            TSTOCKLEDGER stkledger, mbiztransactiontype c, mbiztransactionclass d   
         where 1=1 
            and stkledger.BIZTRANSACTIONTYPEID  = c.BIZTRANSACTIONTYPEID   
            and c.BIZTRANSACTIONCLASSID =  d.BIZTRANSACTIONCLASSID 	 
           and  stkledger.goodquantity <> 0  
           and  stkledger.ouid =:ouid  
         and c.STOCKPOSTTYPE in(0) 
              :replacefields
           and ( 
             (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and   d.stockposttype in (0)  and  d.STOCKVALUEAFFECTING = 0 ) 
              or 
             (stkledger.STOCKLEDGERDATE < ':fromdate' and   d.stockposttype in (0,1) and  d.STOCKVALUEAFFECTING in (0,1)) 

          )  
        group by
          	stkledger.itemid,stkledger.Skuid  ) Cost,
            tmmhead b , mbiztransactiontype c, mbiztransactionclass d    
        where 
            a.documentid =b.documentid and 
            b.documentDate between ':fromdate' and ':todate' and 
            b.BIZTRANSACTIONTYPEID  = c.BIZTRANSACTIONTYPEID  and 
            c.BIZTRANSACTIONCLASSID =  d.BIZTRANSACTIONCLASSID and	             
         (
         a.stockposttype in (1)  or 
         d.STOCKVALUEAFFECTING = 1
         ) 

              :externalreplace
           and b.Ouid =:ouid
          and a.itemid=cost.itemid and  
            a.skuid=cost.skuid
";



                    // The detail update needs both filter spellings: stkledger inside the subquery
                    // and the detail alias a outside it.
                    keysarray = new string[] { "ouid", "fromdate", "todate", "replacefields", "externalreplace" };


                    valuearray = new object[] {StockValuationFilterDTO.OUID,
                                   _fromdate,
                                   _todate,
                                   iternalreplace,
                                   externalreplace,
                        };

                    sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);

                    Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                    Generic.Commit();
                }
                #endregion



                // The quantity-adjustment reset runs again after the monthly passes, so the method
                // ends with those rows zero-valued and positive whatever the passes wrote.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                sqlquery = @"update   
             TSTOCKLEDGER  
             SET  
                POSTEDCOST=0,POSTEDVALUE=0,    
                GoodQuantity=abs(GoodQuantity),ACTUALQUANTITY=abs(ACTUALQUANTITY),Stockposttype=case when   GoodQuantity<0 then 1 else  TSTOCKLEDGER.Stockposttype end   
             From  
             MBIZTRANSACTIONTYPE a         
                where a.BIZTRANSACTIONTYPEID=TSTOCKLEDGER.BIZTRANSACTIONTYPEID 
                and  a.BIZTRANSACTIONCLASSID=-1799999914 --STOCK QTY ADJUSTMENT
";
                sqlquery += " and itemid in(" + conditionalitem + ")";
                Generic.ExceuteQuery(sqlquery, LoginDTO);
                Generic.Commit();




                return true;
            }
            catch (Exception exc)
            {
                if (Generic != null)
                { Generic.Rollback(); }
                throw exc;
            }
            finally
            {
                Generic = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Revalues one document's items. Lines whose item has STOCKVALUATIONTYPE 0 are
        /// average-cost items and are revalued day by day from the document date to today, but only
        /// on this document's ledger rows. All other lines are last-cost items and are revalued
        /// month by month across the filter range, on every ledger row of those items. Each step
        /// builds temporary tables, updates TSTOCKLEDGER, copies the results to TMMDETAIL, and
        /// commits per day or month.
        /// </summary>
        private bool UpdateTransactionAndStockLedgerNew(StockValuationFilterDTO StockValuationFilterDTO, MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // The two lists hold detail lines rather than ids, so each line's own SKU can go into
            // the filters.
            List<MMDetailDTO> averagecostitem = new List<MMDetailDTO>();
            List<MMDetailDTO> lastitemcost = new List<MMDetailDTO>();

            try
            {

                // These strings are reused: first for the average-cost filter, then, once
                // outerquery is cleared, for the last-cost filter.
                string innerquery = "";
                string outerquery = "";


                if (StockValuationFilterDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0142);
                }

                // Comma-joins the lines' item ids with no trailing comma, for example '5,8,5'. A
                // repeated item stays repeated, which the IN list accepts.
                string itemids = "";
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    if (i == MMHeadDTO.MMDetailArray.Count - 1)
                        itemids = itemids + MMHeadDTO.MMDetailArray[i].ItemId.ToString();
                    else
                        itemids = itemids + MMHeadDTO.MMDetailArray[i].ItemId.ToString() + ",";
                }
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // :itemids is replaced directly with the raw id list through string.Replace, not
                // through ChangedByNamedParam.
                string itemsql = @"select ItemId as ItemId from MITEM where STOCKVALUATIONTYPE=0 and ITEMID in(:itemids)";//getting itemids that has avg costing
                itemsql = itemsql.Replace(":itemids", itemids);
                IList<ItemDTO> recipe = Generic.ExceuteSelectQuery<ItemDTO>(itemsql, LoginDTO);
                // isstock defaults to 1 when the unit has no setting row. A value of 0 keeps
                // averages per store in the queries below; any other value pools all stores under
                // store -1.
                int isstock = 1;
                // This query takes its OUID from the document, while the valuation queries use the
                // filter's OUID, which comes from the login's working unit.
                IList stock = Generic.ExceuteSelectQuery("SELECT ISSTOREWISEVALUATION FROM MOULEVELSETTING WHERE OUID=" + MMHeadDTO.OUId, LoginDTO);
                if (stock.Count > 0)
                {
                    isstock = Convert.ToInt32(stock[0]);
                }
                // The lookups are committed before any update begins, and every later step opens
                // its own session.
                Generic.Commit();

                // A line joins the average list once for each matching row in recipe. Lines with
                // no match, and every line when recipe is empty, go to the last-cost list.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    if (recipe.Count != 0)
                    {
                        bool isaveragecost = false;
                        for (int j = 0; j < recipe.Count; j++)
                        {
                            if (MMHeadDTO.MMDetailArray[i].ItemId == recipe[j].ItemId)
                            {
                                averagecostitem.Add(MMHeadDTO.MMDetailArray[i]);
                                isaveragecost = true;
                            }

                        }
                        if (!isaveragecost)
                            lastitemcost.Add(MMHeadDTO.MMDetailArray[i]);//getting itemids with Last Cost
                    }
                    else
                        lastitemcost.Add(MMHeadDTO.MMDetailArray[i]);//getting itemids with Last Cost


                }
                // With no average-cost lines, the whole day-by-day pass is skipped.
                if (averagecostitem.Count > 0)
                {
                    for (int i = 0; i < averagecostitem.Count; i++)//avg cost items builder
                    {
                        if (i < averagecostitem.Count - 1)
                        {
                            // Builds an OR chain of (item, SKU) pairs, each followed by ' or' and
                            // a line break except the last, for example '(stkledger.ItemId=5 and
                            // stkledger.skuid=-1) or' then '(stkledger.ItemId=8 and
                            // stkledger.skuid=3)'.
                            outerquery = outerquery + "(stkledger.ItemId=" + averagecostitem[i].ItemId.ToString() + " and stkledger.skuid=" + averagecostitem[i].SKUId.ToString() + ") or" +
"\r\n";
                        }
                        else
                        {
                            outerquery = outerquery + "(stkledger.ItemId=" + averagecostitem[i].ItemId.ToString() + " and stkledger.skuid=" + averagecostitem[i].SKUId.ToString() + ")";

                        }
                    }


                    // The chain is wrapped in parentheses behind 'and', so its ORs cannot widen
                    // the surrounding WHERE conditions.
                    innerquery = " and (" + outerquery + ")";//getting item with average cost


                    // Convert.ToInt32 rounds TotalDays to the nearest whole number, with halves
                    // going to even, before one is added. A document 2.6 days old gives 3 + 1 = 4
                    // passes: the document day and the three days after it.
                    int days = Convert.ToInt32((DateTime.Now - MMHeadDTO.MMHeadDate).TotalDays) + 1;
                    for (int i = 0; i < days; i++)
                    {

                        var firstdate = MMHeadDTO.MMHeadDate.AddDays(i);


                        // From and to are the same day, so each pass covers exactly one calendar
                        // day.
                        var _fromdate = string.Format("{0:dd-MMM-yyyy}", firstdate);
                        var _todate = string.Format("{0:dd-MMM-yyyy}", firstdate);


                        #region Daily Average Stock Valuation

                        // Each day gets a fresh session, committed after the ledger update and
                        // again after the detail copy.
                        Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Average per item, SKU and, when valuation is store-wise, store, in both
                        // the base amount and the GC amount (POSTEDVALUE × GCCURRENCYCONVERSION),
                        // divided by signed ACTUALQUANTITY with a zero divisor replaced by 1.
                        // Inputs are this day's qualifying receipts plus every row dated before
                        // the day. HAVING drops groups whose rounded average is 0, so those items
                        // keep their current cost.
                        string sqlquery = @"Select 
                 stkledger.itemid,stkledger.Skuid, case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,
              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE 
                          else  stkledger.POSTEDVALUE*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCost,  

              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION 
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCostGC  



              into #stocktmpavgduringtransaction  
               from 
                  TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass 
               where 
                  stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID 
                 and  biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID   
                 :replacefields 
                 and stkledger.OUID =:ouid  
               -- and   ( 

              --            ( 
              --             stkledger.OBJECTTYPEID=-1899997952 and stkledger.OBJECTID<:documentid AND stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' 
              --            ) 
               --         or 
               --          (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1)) 
               --     ) 

                      and   ( 

                               (     
                                      (                      
		                              (
			                             (
				                               (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0)
				                             or(bizclass.BIZTRANSACTIONCLASSID =-1799999913 and  stkledger.stockposttype in (0))--stock transfer class with IN stock
			                             )
	                                     and  (bizclass.BIZTRANSACTIONCLASSID not IN (-1399999943,-1399999942,-1399999941))---Except SubConMIN,SubMinIns,SubConIns
		                                )
                                                and  ( bizclass.BIZTRANSACTIONCLASSID not in(  -1799999914,-1799999909,-1399999911))  --Qty Adj ,Value Adjustment,Production 
                                        ) 
                                   AND stkledger.STOCKLEDGERDATE between ':fromdate'   and ':todate' 
                               )
                        or 
                             (stkledger.STOCKLEDGERDATE < ':todate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1)) 
                          )

              group by 
                   stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end
                    --Changed by Alex on 13 Dec 2015 as per suggestion given by Sam..Since having will have avgcost<>0
            having   
              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE 
                          else  stkledger.POSTEDVALUE*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) <>0
";

                        // documentid is read only by the second statement; isstorewisevaluation is
                        // the integer read from the unit settings.
                        var keysarray = new string[] { "ouid", "fromdate", "todate", "replacefields", "documentid", "isstorewisevaluation" };

                        var valuearray = new object[] {StockValuationFilterDTO.OUID,
                                   _fromdate,
                                   _todate,
                                   innerquery,
                                   MMHeadDTO.MMHeadId,
                                   isstock
                        };

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);

                        // SELECT INTO creates #stocktmpavgduringtransaction in this session for
                        // the next two statements to read.
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Picks this document's ledger rows for the day that are value-affecting,
                        // belong to the listed subcontracting classes, or are STOCKPOSTTYPE 1 rows
                        // of one listed class, and pairs each with its group's averages. When
                        // valuation is not store-wise, the CASE compares sub.storeid with itself,
                        // so any store matches.
                        sqlquery = @"select  
            tstockledger.STOCKLEDGERid,sub.avgcost,sub.avgcostGC  into #stocktmpavgduringtransaction2 
         from   
           TSTOCKLEDGER , 
           #stocktmpavgduringtransaction sub,      
            MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS bizclass 
           where 1=1 
             and sub.itemid=TSTOCKLEDGER.itemid 
             and sub.Skuid  =TSTOCKLEDGER.Skuid 
             and sub.storeid =case when :isstorewisevaluation=0 then  TSTOCKLEDGER.STOREID else sub.storeid end
             and  TSTOCKLEDGER.OUID=:ouid 
             and TSTOCKLEDGER.stockledgerdate between ':fromdate' and ':todate' 
             and biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID 
             and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
             and TSTOCKLEDGER.OBJECTTYPEID=-1899997952 and TSTOCKLEDGER.OBJECTID=:documentid 
             and ( 
                 bizclass.STOCKVALUEAFFECTING in (1)  
                     or  
                 (bizclass.BIZTRANSACTIONCLASSID=-1399999911 and TSTOCKLEDGER.STOCKPOSTTYPE = 1)  
                     or  
                  (bizclass.BIZTRANSACTIONCLASSID  IN (-1399999943,-1399999942,-1399999941))  --Inluded SubConMIN,SubMinIns,SubConIns  Since this classes are costaffecting but even tough we want materail cost to update  
          )
";

                        // The second statement reuses the same keys and values; only the
                        // placeholders present in its text are affected.
                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Writes the averages onto those rows: POSTEDVALUE = AvgCost ×
                        // ACTUALQUANTITY and MATERIALCOST = AvgCost − PROCESSCOST − CHARGESCOST +
                        // REVENUE. With AvgCost 12.5, process 2, charges 1 and revenue 0, material
                        // cost becomes 9.5. The self-assignments leave those three columns as they
                        // were.
                        sqlquery = @" update 
         TSTOCKLEDGER 
        set TSTOCKLEDGER.POSTEDCOST=sub.AvgCost, 
            TSTOCKLEDGER.POSTEDVALUE=sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY 

            ,TSTOCKLEDGER.MATERIALCOST=(sub.AvgCost-TSTOCKLEDGER.PROCESSCOST-TSTOCKLEDGER.CHARGESCOST+TSTOCKLEDGER.REVENUE), 
            TSTOCKLEDGER.PROCESSCOST=TSTOCKLEDGER.PROCESSCOST, 
            TSTOCKLEDGER.CHARGESCOST=TSTOCKLEDGER.CHARGESCOST, 
            TSTOCKLEDGER.REVENUE=TSTOCKLEDGER.REVENUE, 

            TSTOCKLEDGER.POSTEDCOSTGC=sub.AvgCostGC, 
            TSTOCKLEDGER.POSTEDVALUEGC=sub.AvgCostGC*TSTOCKLEDGER.ACTUALQUANTITY 

          from   
          TSTOCKLEDGER ,  #stocktmpavgduringtransaction2 sub 
        where  
          tstockledger.STOCKLEDGERID = sub.STOCKLEDGERID
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                        // One commit covers the temporary tables and the ledger update for the
                        // day.
                        Generic.Commit();


                        Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Copies cost fields from this day's value-affecting ledger rows of the
                        // document object type to the matching TMMDETAIL lines, by document and
                        // detail id. ITEMCOSTVALUE is recomputed from the detail line's own
                        // ACTUALQUANTITY.
                        sqlquery = @"UPDATE TMMDETAIL   
              SET    ITEMPOSTEDCOST = stkledger.POSTEDCOST,   
                     ITEMCOSTVALUE = stkledger.POSTEDCOST * TMMDETAIL.ACTUALQUANTITY   
                     ,MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST,CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE,     

                    ITEMBASICVALUEGC =  stkledger.POSTEDCOSTGC,     
                    ITEMCOSTVALUEGC =   stkledger.POSTEDVALUEGC     

              FROM   (SELECT   
                      POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,POSTEDCOSTGC,POSTEDVALUEGC   
                      FROM     
                        TSTOCKLEDGER stkledger,   
                        MBIZTRANSACTIONTYPE biztype,   
                        MBIZTRANSACTIONCLASS class    
                      WHERE  1 = 1   
                       and  stkledger.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID   
                              AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID   
                          AND class.STOCKVALUEAFFECTING = 1   
                             AND OBJECTTypeID = -1899997952
                             AND OBJECTDETAILTYPEID = -1899997854 
                             AND stkledger.OUID = :ouid   
                             AND stkledger.STOCKLEDGERDATE >= ':fromdate'   
                             AND stkledger.STOCKLEDGERDATE <= ':todate'   
                             :replacefields  
                         )stkledger   
              WHERE  1 = 1   

                     AND stkledger.OBJECTID = TMMDETAIL.DOCUMENTID   
                     AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                        Generic.Commit();
                        #endregion
                    }
                }//if(averagecostitem.Count>0)


                // outerquery is cleared so the last-cost filter starts empty instead of extending
                // the average-cost chain.
                outerquery = "";

                if (lastitemcost.Count > 0)
                {
                    for (int i = 0; i < lastitemcost.Count; i++)//last cost items builder
                    {
                        if (i < lastitemcost.Count - 1)
                        {
                            outerquery = outerquery + "(stkledger.ItemId=" + lastitemcost[i].ItemId.ToString() + " and stkledger.skuid=" + lastitemcost[i].SKUId.ToString() + ") or" +
"\r\n";
                        }
                        else
                        {
                            outerquery = outerquery + "(stkledger.ItemId=" + lastitemcost[i].ItemId.ToString() + " and stkledger.skuid=" + lastitemcost[i].SKUId.ToString() + ")";

                        }
                    }


                    // Same parenthesised 'and (...)' wrapping as the average-cost filter.
                    innerquery = " and (" + outerquery + ")";//getting item with last cost

                    #region Monthly

                    // The month range comes from the filter. The year-9999 branch applies only
                    // when ToDate carries that year.
                    var fromdate = StockValuationFilterDTO.FromDate;
                    var todate = DateTime.Now;
                    if (StockValuationFilterDTO.ToDate.Year == 9999)
                    {
                        todate = DateTime.Now;
                    }
                    else
                    {
                        todate = StockValuationFilterDTO.ToDate;
                    }


                    // Same inclusive month count as elsewhere; each month is revalued from its
                    // first day to its last.
                    var Monthcount = ((todate.Year - fromdate.Year) * 12) + todate.Month - fromdate.Month + 1;

                    var iterationmonthdate = new DateTime(fromdate.Year, fromdate.Month, 1);


                    for (int i = 0; i < Monthcount; i++)
                    {
                        var iterationmonth = iterationmonthdate.AddMonths(i);
                        var monthstart = new DateTime(iterationmonth.Year, iterationmonth.Month, 1);
                        var monthenddaycount = DateTime.DaysInMonth(iterationmonth.Year, iterationmonth.Month);
                        var monthend = new DateTime(iterationmonth.Year, iterationmonth.Month, monthenddaycount);


                        var _fromdate = string.Format("{0:dd-MMM-yyyy}", monthstart);
                        var _todate = string.Format("{0:dd-MMM-yyyy}", monthend);



                        #region Monthly Average Stock Valuation

                        // Each month gets a fresh session, committed after the ledger update and
                        // again after the detail copy.
                        Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Monthly variant. It joins MITEM to keep items with STOCKVALUATIONTYPE 0
                        // or 3, takes this month's receipts from non-value-affecting classes other
                        // than the two adjustment classes, adds all rows dated before the month
                        // start, and averages per item, SKU and optional store as the daily query
                        // does.
                        string sqlquery = @"Select
                 stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCost, 

              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCostGC  



              into #stocktmpavgduringtransaction 
               from
                  TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass,mitem item
               where
                  stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID
               and stkledger.ITEMID=item.ITEMID
	           and item.STOCKVALUATIONTYPE in(0,3)
                 and  biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID  
                 :replacefields 
                 and stkledger.OUID =:ouid            
              
                and   (      

                          (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and
                              (             
                                 (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0) and  ( bizclass.BIZTRANSACTIONCLASSID not in(  -1799999914,-1799999909))
                              )
                          )
                        or
                         (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1))
                    )

              group by
                   stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end
             --Changed by Alex on 13 Dec 2015 as per suggestion given by Sam..Since having will have avgcost<>0
              having  
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) <>0
";

                        // No documentid here: the monthly pass is not limited to the document's
                        // own rows.
                        var keysarray = new string[] { "ouid", "fromdate", "todate", "replacefields", "isstorewisevaluation" };


                        var valuearray = new object[] {StockValuationFilterDTO.OUID,
                                   _fromdate,
                                   _todate,
                                   innerquery,
                                   isstock
                        };

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);

                        // The SELECT INTO builds the month's averages for the two statements that
                        // follow.
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Unlike the daily step, this selects every ledger row of these items in
                        // the month, not just this document's rows, and applies the same class
                        // conditions and store matching.
                        sqlquery = @"select 
            tstockledger.STOCKLEDGERid,sub.avgcost,sub.avgcostGC  into #stocktmpavgduringtransaction2
         from  
           TSTOCKLEDGER ,
           #stocktmpavgduringtransaction sub,     
            MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS bizclass
           where 1=1
             and sub.itemid=TSTOCKLEDGER.itemid
             and sub.Skuid  =TSTOCKLEDGER.Skuid
             and sub.storeid=case when :isstorewisevaluation=0 then TSTOCKLEDGER.storeid else sub.storeid end
             and  TSTOCKLEDGER.OUID=:ouid
             and TSTOCKLEDGER.stockledgerdate between ':fromdate' and ':todate'
             and biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
             and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
             and (
                 bizclass.STOCKVALUEAFFECTING in (1)  
                     or 
                 (bizclass.BIZTRANSACTIONCLASSID=-1399999911 and TSTOCKLEDGER.STOCKPOSTTYPE = 1) 
                     or 
                  (bizclass.BIZTRANSACTIONCLASSID  IN (-1399999943,-1399999942,-1399999941))
          )
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // The guard skips averages that are not positive and rows whose value
                        // would exceed 99999999999999.9999; those rows keep their earlier cost.
                        sqlquery = @" update 
         TSTOCKLEDGER 
        set TSTOCKLEDGER.POSTEDCOST=sub.AvgCost, 
            TSTOCKLEDGER.POSTEDVALUE=sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY 

            ,TSTOCKLEDGER.MATERIALCOST=(sub.AvgCost-TSTOCKLEDGER.PROCESSCOST-TSTOCKLEDGER.CHARGESCOST+TSTOCKLEDGER.REVENUE), 
            TSTOCKLEDGER.PROCESSCOST=TSTOCKLEDGER.PROCESSCOST, 
            TSTOCKLEDGER.CHARGESCOST=TSTOCKLEDGER.CHARGESCOST, 
            TSTOCKLEDGER.REVENUE=TSTOCKLEDGER.REVENUE, 

            TSTOCKLEDGER.POSTEDCOSTGC=sub.AvgCostGC, 
            TSTOCKLEDGER.POSTEDVALUEGC=sub.AvgCostGC*TSTOCKLEDGER.ACTUALQUANTITY 

          from   
          TSTOCKLEDGER ,  #stocktmpavgduringtransaction2 sub 
        where  
          tstockledger.STOCKLEDGERID = sub.STOCKLEDGERID AND (sub.AvgCost>0 AND sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY<=99999999999999.9999)
";
                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                        // Commits the month's ledger update before the detail copy opens its own
                        // session.
                        Generic.Commit();
                        #endregion



                        #region Monthly Item Cost Posting on Trandetail
                        Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Same detail copy as the daily step, spanning the whole month instead of
                        // one day.
                        sqlquery = @"UPDATE TMMDETAIL   
              SET    ITEMPOSTEDCOST = stkledger.POSTEDCOST,   
                     ITEMCOSTVALUE = stkledger.POSTEDCOST * TMMDETAIL.ACTUALQUANTITY   
                     ,MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST,CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE,     

                    ITEMBASICVALUEGC =  stkledger.POSTEDCOSTGC,     
                    ITEMCOSTVALUEGC =   stkledger.POSTEDVALUEGC     

              FROM   (SELECT   
                      POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,POSTEDCOSTGC,POSTEDVALUEGC   
                      FROM     
                        TSTOCKLEDGER stkledger,   
                        MBIZTRANSACTIONTYPE biztype,   
                        MBIZTRANSACTIONCLASS class    
                      WHERE  1 = 1   
                       and  stkledger.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID   
                              AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID   
                          AND class.STOCKVALUEAFFECTING = 1   
                             AND OBJECTTypeID = -1899997952
                             AND OBJECTDETAILTYPEID = -1899997854 
                             AND stkledger.OUID = :ouid   
                             AND stkledger.STOCKLEDGERDATE >= ':fromdate'   
                             AND stkledger.STOCKLEDGERDATE <= ':todate'   
                             :replacefields  
                         )stkledger   
              WHERE  1 = 1   

                     AND stkledger.OBJECTID = TMMDETAIL.DOCUMENTID   
                     AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                        Generic.Commit();
                        #endregion
                    }
                    #endregion
                }//if (lastitemcost.Count > 0)

                return true;
            }
            catch (Exception exc)
            {
                if (Generic != null)
                {
                    // Rolls back only the session open at the time of failure. Days and months
                    // already committed keep their new costs.
                    Generic.Rollback();
                }
                throw exc;
            }
            finally
            {
                Generic = null;
                CommonFunction = null;
            }
        }
        #endregion


        #region TransactionValuation

        /// <summary>
        /// Description: This function is for StockValuation
        /// </summary>
        /// <param name="MMHeadDTO"></param>To choose the Transaction
        /// <param name="LoginDTO"></param>To Get Current User Details
        /// <param name="Generic"></param>To use the Current Session
        /// <returns></returns>To Return boolean 
        public bool StkValuationDuringTransactionSynchronous(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic)
        {
            // Synchronous form of UpdateTransactionAndStockLedgerNew that runs every statement in
            // the caller's session and neither commits nor rolls back, so the caller owns the
            // transaction. Average-cost items are those with STOCKVALUATIONTYPE 0 and last-cost
            // items those with type 3; other items are not revalued. It also copies stock-transfer
            // costs between stores under store-wise valuation and refreshes TSTOCKPOSITION for the
            // document.
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            List<MMDetailDTO> averagecostitem = new List<MMDetailDTO>();
            List<MMDetailDTO> lastitemcost = new List<MMDetailDTO>();
            StockValuationFilterDTO StockValuationFilterDTO = new StockValuationFilterDTO();
            int isstock = 1;
            try
            {
                // The setting is read through the caller's session. With no row, isstock stays 1,
                // which pools averages across stores.
                string query = "SELECT ISSTOREWISEVALUATION FROM MOULEVELSETTING WHERE OUID=" + MMHeadDTO.OUId;

                IList stock = Generic.ExceuteSelectQuery(query, LoginDTO);

                if (stock.Count > 0)
                {
                    isstock = Convert.ToInt32(stock[0]);
                }

                // The filter is built here: from the document date to now, for the login's working
                // unit.
                StockValuationFilterDTO.FromDate = MMHeadDTO.MMHeadDate;
                StockValuationFilterDTO.ToDate = DateTime.Now;
                StockValuationFilterDTO.OUID = LoginDTO.WorkOUId;

                string innerquery = "";
                string outerquery = "";
                string sqlquery = "";


                if (StockValuationFilterDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0142);
                }

                // Same comma-joined id list as the asynchronous method, for example '5,8,5'.
                string itemids = "";
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    if (i == MMHeadDTO.MMDetailArray.Count - 1)
                        itemids = itemids + MMHeadDTO.MMDetailArray[i].ItemId.ToString();
                    else
                        itemids = itemids + MMHeadDTO.MMDetailArray[i].ItemId.ToString() + ",";
                }

                string itemsql = @"select ItemId as ItemId from MITEM where STOCKVALUATIONTYPE=0 and ITEMID in(:itemids)";//getting itemids that has avg costing
                itemsql = itemsql.Replace(":itemids", itemids);
                // ExceuteSelectQuerySameSession keeps these lookups in the caller's session rather
                // than opening a new one.
                IList<ItemDTO> avgcostitems = Generic.ExceuteSelectQuerySameSession<ItemDTO>(itemsql, LoginDTO);

                itemsql = @"select ItemId as ItemId from MITEM where STOCKVALUATIONTYPE=3 and ITEMID in(:itemids)";//getting itemids that has last costing
                itemsql = itemsql.Replace(":itemids", itemids);
                IList<ItemDTO> lastcostitems = Generic.ExceuteSelectQuerySameSession<ItemDTO>(itemsql, LoginDTO);
                // A line is added once for each matching lookup row. A line whose item has neither
                // type 0 nor type 3 ends up in neither list.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    for (int j = 0; j < avgcostitems.Count; j++)
                    {
                        if (MMHeadDTO.MMDetailArray[i].ItemId == avgcostitems[j].ItemId)
                        {
                            averagecostitem.Add(MMHeadDTO.MMDetailArray[i]);
                        }
                    }
                }
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    for (int j = 0; j < lastcostitems.Count; j++)
                    {
                        if (MMHeadDTO.MMDetailArray[i].ItemId == lastcostitems[j].ItemId)
                        {
                            lastitemcost.Add(MMHeadDTO.MMDetailArray[i]);
                        }
                    }
                }
                // Builds the same OR chain of (item, SKU) pairs as the asynchronous method.
                if (averagecostitem.Count > 0)
                {
                    for (int i = 0; i < averagecostitem.Count; i++)//avg cost items builder
                    {
                        if (i < averagecostitem.Count - 1)
                        {
                            outerquery = outerquery + "(stkledger.ItemId=" + averagecostitem[i].ItemId.ToString() + " and stkledger.skuid=" + averagecostitem[i].SKUId.ToString() + ") or" +
"\r\n";
                        }
                        else
                        {
                            outerquery = outerquery + "(stkledger.ItemId=" + averagecostitem[i].ItemId.ToString() + " and stkledger.skuid=" + averagecostitem[i].SKUId.ToString() + ")";

                        }
                    }


                    innerquery = " and (" + outerquery + ")";//getting item with average cost


                    // Same day count as the asynchronous method, written as rounded TotalDays with
                    // an inclusive bound: 2.6 days rounds to 3, giving passes for i = 0 to 3.
                    int days = Convert.ToInt32((DateTime.Now - MMHeadDTO.MMHeadDate).TotalDays);
                    for (int i = 0; i <= days; i++)
                    {

                        var firstdate = MMHeadDTO.MMHeadDate.AddDays(i);

                        var _fromdate = string.Format("{0:dd-MMM-yyyy}", firstdate);
                        var _todate = string.Format("{0:dd-MMM-yyyy}", firstdate);

                        #region Daily Average Stock Valuation

                        // Same daily average query as the asynchronous method; it runs in the
                        // caller's session.
                        sqlquery = @"Select 
                 stkledger.itemid,stkledger.Skuid, case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,
              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE 
                          else  stkledger.POSTEDVALUE*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCost,  

              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION 
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCostGC  



              into #stocktmpavgduringtransaction  
               from 
                  TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass 
               where 
                  stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID 
                 and  biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID   
                 :replacefields 
                 and stkledger.OUID =:ouid  
               -- and   ( 

              --            ( 
              --             stkledger.OBJECTTYPEID=-1899997952 and stkledger.OBJECTID<:documentid AND stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' 
              --            ) 
               --         or 
               --          (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1)) 
               --     ) 

                      and   ( 

                               (     
                                      (                      
		                              (
			                             (
				                               (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0)
				                             or(bizclass.BIZTRANSACTIONCLASSID =-1799999913 and  stkledger.stockposttype in (0))--stock transfer class with IN stock
			                             )
	                                     and  (bizclass.BIZTRANSACTIONCLASSID not IN (-1399999943,-1399999942,-1399999941))---Except SubConMIN,SubMinIns,SubConIns
		                                )
                                                and  ( bizclass.BIZTRANSACTIONCLASSID not in(  -1799999914,-1799999909,-1399999911))  --Qty Adj ,Value Adjustment,Production 
                                        ) 
                                   AND stkledger.STOCKLEDGERDATE between ':fromdate'   and ':todate' 
                               )
                        or 
                             (stkledger.STOCKLEDGERDATE < ':todate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1)) 
                          )

              group by 
                   stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end
                    --Changed by Alex on 13 Dec 2015 as per suggestion given by Sam..Since having will have avgcost<>0
            having   
              round (SUM( 
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE 
                          else  stkledger.POSTEDVALUE*-1  end) / 
              case when 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else 
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) <>0
";

                        var keysarray = new string[] { "ouid", "fromdate", "todate", "replacefields", "documentid", "var", "isstorewisevaluation" };

                        var valuearray = new object[] {StockValuationFilterDTO.OUID,
                                   _fromdate,
                                   _todate,
                                   innerquery,
                                   MMHeadDTO.MMHeadId,
                                   i,
                        isstock
                        };

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);

                        // There are no commits between steps, so every day's changes build up in
                        // the caller's single transaction.
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Same selection of this document's rows for the day as the asynchronous
                        // method.
                        sqlquery = @"select  
            tstockledger.STOCKLEDGERid,sub.avgcost,sub.avgcostGC  into #stocktmpavgduringtransaction2 
         from   
           TSTOCKLEDGER , 
           #stocktmpavgduringtransaction sub,      
            MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS bizclass 
           where 1=1 
             and sub.itemid=TSTOCKLEDGER.itemid 
             and sub.Skuid  =TSTOCKLEDGER.Skuid 
             and sub.storeid =case when :isstorewisevaluation=0 then  TSTOCKLEDGER.STOREID else sub.storeid end
             and  TSTOCKLEDGER.OUID=:ouid 
             and TSTOCKLEDGER.stockledgerdate between ':fromdate' and ':todate' 
             and biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID 
             and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
             and TSTOCKLEDGER.OBJECTTYPEID=-1899997952 and TSTOCKLEDGER.OBJECTID=:documentid 
             and ( 
                 bizclass.STOCKVALUEAFFECTING in (1)  
                     or  
                 (bizclass.BIZTRANSACTIONCLASSID=-1399999911 and TSTOCKLEDGER.STOCKPOSTTYPE = 1)  
                     or  
                  (bizclass.BIZTRANSACTIONCLASSID  IN (-1399999943,-1399999942,-1399999941))  --Inluded SubConMIN,SubMinIns,SubConIns  Since this classes are costaffecting but even tough we want materail cost to update  
          )
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Same write of averages, GC amounts and material cost as the asynchronous
                        // method.
                        sqlquery = @" update 
         TSTOCKLEDGER 
        set TSTOCKLEDGER.POSTEDCOST=sub.AvgCost, 
            TSTOCKLEDGER.POSTEDVALUE=sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY 

            ,TSTOCKLEDGER.MATERIALCOST=(sub.AvgCost-TSTOCKLEDGER.PROCESSCOST-TSTOCKLEDGER.CHARGESCOST+TSTOCKLEDGER.REVENUE), 
            TSTOCKLEDGER.PROCESSCOST=TSTOCKLEDGER.PROCESSCOST, 
            TSTOCKLEDGER.CHARGESCOST=TSTOCKLEDGER.CHARGESCOST, 
            TSTOCKLEDGER.REVENUE=TSTOCKLEDGER.REVENUE, 

            TSTOCKLEDGER.POSTEDCOSTGC=sub.AvgCostGC, 
            TSTOCKLEDGER.POSTEDVALUEGC=sub.AvgCostGC*TSTOCKLEDGER.ACTUALQUANTITY 

          from   
          TSTOCKLEDGER ,  #stocktmpavgduringtransaction2 sub 
        where  
          tstockledger.STOCKLEDGERID = sub.STOCKLEDGERID
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);


                        // Copies the day's costs to TMMDETAIL within the same session, immediately
                        // after the ledger update.
                        sqlquery = @"UPDATE TMMDETAIL   
              SET    ITEMPOSTEDCOST = stkledger.POSTEDCOST,   
                     ITEMCOSTVALUE = stkledger.POSTEDCOST * TMMDETAIL.ACTUALQUANTITY   
                     ,MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST,CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE,     

                    ITEMBASICVALUEGC =  stkledger.POSTEDCOSTGC,     
                    ITEMCOSTVALUEGC =   stkledger.POSTEDVALUEGC     

              FROM   (SELECT   
                      POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,POSTEDCOSTGC,POSTEDVALUEGC   
                      FROM     
                        TSTOCKLEDGER stkledger,   
                        MBIZTRANSACTIONTYPE biztype,   
                        MBIZTRANSACTIONCLASS class    
                      WHERE  1 = 1   
                       and  stkledger.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID   
                              AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID   
                          AND class.STOCKVALUEAFFECTING = 1   
                             AND OBJECTTypeID = -1899997952
                             AND OBJECTDETAILTYPEID = -1899997854 
                             AND stkledger.OUID = :ouid   
                             AND stkledger.STOCKLEDGERDATE >= ':fromdate'   
                             AND stkledger.STOCKLEDGERDATE <= ':todate'   
                             :replacefields  
                         )stkledger   
              WHERE  1 = 1   

                     AND stkledger.OBJECTID = TMMDETAIL.DOCUMENTID   
                     AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Both temporary tables are dropped at the end of every pass so the next
                        // pass's SELECT INTO can create them again, since SELECT INTO fails when
                        // the target table already exists in the session. A failed drop is
                        // swallowed and does not stop the valuation.
                        try
                        {
                            sqlquery = @"DROP TABLE #stocktmpavgduringtransaction ";
                            Generic.ExceuteQuery(sqlquery, LoginDTO);
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            sqlquery = @"DROP TABLE #stocktmpavgduringtransaction2";
                            Generic.ExceuteQuery(sqlquery, LoginDTO);
                        }
                        catch (Exception)
                        {
                        }

                        #endregion
                    }
                }

                // Cleared so the last-cost chain starts empty.
                outerquery = "";

                if (lastitemcost.Count > 0)
                {
                    for (int i = 0; i < lastitemcost.Count; i++)//last cost items builder
                    {
                        if (i < lastitemcost.Count - 1)
                        {
                            outerquery = outerquery + "(stkledger.ItemId=" + lastitemcost[i].ItemId.ToString() + " and stkledger.skuid=" + lastitemcost[i].SKUId.ToString() + ") or" +
"\r\n";
                        }
                        else
                        {
                            outerquery = outerquery + "(stkledger.ItemId=" + lastitemcost[i].ItemId.ToString() + " and stkledger.skuid=" + lastitemcost[i].SKUId.ToString() + ")";

                        }
                    }


                    innerquery = " and (" + outerquery + ")";//getting item with last cost

                    #region Monthly

                    var fromdate = StockValuationFilterDTO.FromDate;
                    var todate = DateTime.Now;
                    if (StockValuationFilterDTO.ToDate.Year == 9999)
                    {
                        todate = DateTime.Now;
                    }
                    else
                    {
                        todate = StockValuationFilterDTO.ToDate;
                    }


                    // Same inclusive month count as the asynchronous method, over the filter range
                    // built above.
                    var Monthcount = ((todate.Year - fromdate.Year) * 12) + todate.Month - fromdate.Month + 1;

                    var iterationmonthdate = new DateTime(fromdate.Year, fromdate.Month, 1);


                    for (int i = 0; i < Monthcount; i++)
                    {
                        var iterationmonth = iterationmonthdate.AddMonths(i);
                        var monthstart = new DateTime(iterationmonth.Year, iterationmonth.Month, 1);
                        var monthenddaycount = DateTime.DaysInMonth(iterationmonth.Year, iterationmonth.Month);
                        var monthend = new DateTime(iterationmonth.Year, iterationmonth.Month, monthenddaycount);


                        var _fromdate = string.Format("{0:dd-MMM-yyyy}", monthstart);
                        var _todate = string.Format("{0:dd-MMM-yyyy}", monthend);



                        #region Monthly Average Stock Valuation

                        // Same monthly average query as the asynchronous method, restricted to
                        // items of type 0 or 3.
                        sqlquery = @"Select
                 stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end as StoreId,
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCost, 

              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION
                          else  stkledger.POSTEDVALUE*stkledger.GCCURRENCYCONVERSION*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) AvgCostGC  



              into #stocktmpavgduringtransaction 
               from
                  TSTOCKLEDGER stkledger , mbiztransactiontype biztype, mbiztransactionclass bizclass,mitem item
               where
                  stkledger.BIZTRANSACTIONTYPEID  = biztype.BIZTRANSACTIONTYPEID
               and stkledger.ITEMID=item.ITEMID
	           and item.STOCKVALUATIONTYPE in(0,3)
                 and  biztype.BIZTRANSACTIONCLASSID =  bizclass.BIZTRANSACTIONCLASSID  
                 :replacefields 
                 and stkledger.OUID =:ouid            
              
                and   (      

                          (stkledger.STOCKLEDGERDATE between ':fromdate' and ':todate' and
                              (             
                                 (stkledger.stockposttype in (0)  and   bizclass.STOCKVALUEAFFECTING = 0) and  ( bizclass.BIZTRANSACTIONCLASSID not in(  -1799999914,-1799999909))
                              )
                          )
                        or
                         (stkledger.STOCKLEDGERDATE < ':fromdate' and  stkledger.stockposttype in (0,1) and bizclass.STOCKVALUEAFFECTING in (0,1))
                    )

              group by
                   stkledger.itemid,stkledger.Skuid,case when :isstorewisevaluation=0 then stkledger.storeid else -1 end
             --Changed by Alex on 13 Dec 2015 as per suggestion given by Sam..Since having will have avgcost<>0
              having  
              round (SUM(
                 case when stkledger.STOCKPOSTTYPE=0 then stkledger.POSTEDVALUE
                          else  stkledger.POSTEDVALUE*-1  end) /
              case when
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) =0 then 1 else
              SUM(case when stkledger.STOCKPOSTTYPE=0 then stkledger.ACTUALQUANTITY  else  stkledger.ACTUALQUANTITY*-1  end  ) end ,4 ) <>0
";

                        var keysarray = new string[] { "ouid", "fromdate", "todate", "replacefields", "var", "isstorewisevaluation" };


                        var valuearray = new object[] {StockValuationFilterDTO.OUID,
                                   _fromdate,
                                   _todate,
                                   innerquery,
                                   i,
                        isstock
                        };

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);

                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Selects every ledger row of these items in the month, as in the
                        // asynchronous method.
                        sqlquery = @"select 
            tstockledger.STOCKLEDGERid,sub.avgcost,sub.avgcostGC  into #stocktmpavgduringtransaction2
         from  
           TSTOCKLEDGER ,
           #stocktmpavgduringtransaction sub,     
            MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS bizclass
           where 1=1
             and sub.itemid=TSTOCKLEDGER.itemid
             and sub.Skuid  =TSTOCKLEDGER.Skuid
             and sub.storeid=case when :isstorewisevaluation=0 then TSTOCKLEDGER.storeid else sub.storeid end
             and  TSTOCKLEDGER.OUID=:ouid
             and TSTOCKLEDGER.stockledgerdate between ':fromdate' and ':todate'
             and biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
             and TSTOCKLEDGER.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
             and (
                 bizclass.STOCKVALUEAFFECTING in (1)  
                     or 
                 (bizclass.BIZTRANSACTIONCLASSID=-1399999911 and TSTOCKLEDGER.STOCKPOSTTYPE = 1) 
                     or 
                  (bizclass.BIZTRANSACTIONCLASSID  IN (-1399999943,-1399999942,-1399999941))
          )
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Same positive-average and value-cap guard as the asynchronous method.
                        sqlquery = @" update 
         TSTOCKLEDGER 
        set TSTOCKLEDGER.POSTEDCOST=sub.AvgCost, 
            TSTOCKLEDGER.POSTEDVALUE=sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY 

            ,TSTOCKLEDGER.MATERIALCOST=(sub.AvgCost-TSTOCKLEDGER.PROCESSCOST-TSTOCKLEDGER.CHARGESCOST+TSTOCKLEDGER.REVENUE), 
            TSTOCKLEDGER.PROCESSCOST=TSTOCKLEDGER.PROCESSCOST, 
            TSTOCKLEDGER.CHARGESCOST=TSTOCKLEDGER.CHARGESCOST, 
            TSTOCKLEDGER.REVENUE=TSTOCKLEDGER.REVENUE, 

            TSTOCKLEDGER.POSTEDCOSTGC=sub.AvgCostGC, 
            TSTOCKLEDGER.POSTEDVALUEGC=sub.AvgCostGC*TSTOCKLEDGER.ACTUALQUANTITY 

          from   
          TSTOCKLEDGER ,  #stocktmpavgduringtransaction2 sub 
        where  
          tstockledger.STOCKLEDGERID = sub.STOCKLEDGERID AND (sub.AvgCost>0 AND sub.AvgCost*TSTOCKLEDGER.ACTUALQUANTITY<=99999999999999.9999)
";
                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                        #endregion



                        #region Monthly Item Cost Posting on Trandetail
                        // Copies the month's costs to TMMDETAIL in the caller's session.
                        sqlquery = @"UPDATE TMMDETAIL   
              SET    ITEMPOSTEDCOST = stkledger.POSTEDCOST,   
                     ITEMCOSTVALUE = stkledger.POSTEDCOST * TMMDETAIL.ACTUALQUANTITY   
                     ,MATERIALCOST=stkledger.MATERIALCOST, PROCESSCOST=stkledger.PROCESSCOST,CHARGESCOST=stkledger.CHARGESCOST, REVENUE=stkledger.REVENUE,     

                    ITEMBASICVALUEGC =  stkledger.POSTEDCOSTGC,     
                    ITEMCOSTVALUEGC =   stkledger.POSTEDVALUEGC     

              FROM   (SELECT   
                      POSTEDCOST, OBJECTID, OBJECTDETAILID,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,POSTEDCOSTGC,POSTEDVALUEGC   
                      FROM     
                        TSTOCKLEDGER stkledger,   
                        MBIZTRANSACTIONTYPE biztype,   
                        MBIZTRANSACTIONCLASS class    
                      WHERE  1 = 1   
                       and  stkledger.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID   
                              AND biztype.BIZTRANSACTIONCLASSID = class.BIZTRANSACTIONCLASSID   
                          AND class.STOCKVALUEAFFECTING = 1   
                             AND OBJECTTypeID = -1899997952
                             AND OBJECTDETAILTYPEID = -1899997854 
                             AND stkledger.OUID = :ouid   
                             AND stkledger.STOCKLEDGERDATE >= ':fromdate'   
                             AND stkledger.STOCKLEDGERDATE <= ':todate'   
                             :replacefields  
                         )stkledger   
              WHERE  1 = 1   

                     AND stkledger.OBJECTID = TMMDETAIL.DOCUMENTID   
                     AND stkledger.OBJECTDETAILID = TMMDETAIL.DOCUMENTDETAILID
";

                        sqlquery = CommonFunction.ChangedByNamedParam(sqlquery, keysarray, valuearray);
                        Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                        // Same per-pass drop of the temporary tables as the daily loop, so the
                        // next month can create them again.
                        try
                        {
                            sqlquery = @"DROP TABLE #stocktmpavgduringtransaction ";
                            Generic.ExceuteQuery(sqlquery, LoginDTO);
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            sqlquery = @"DROP TABLE #stocktmpavgduringtransaction2";
                            Generic.ExceuteQuery(sqlquery, LoginDTO);
                        }
                        catch (Exception)
                        {
                        }

                        #endregion
                    }
                    #endregion
                }//if (lastitemcost.Count > 0)

                // Under store-wise valuation, this document's stock-transfer rows at the
                // destination store take the posted cost of the matching item and SKU row at the
                // source store, so the receiving side carries the issuing side's cost.
                if (isstock == 0)
                {
                    sqlquery = @"UPDATE TSTOCKLEDGER
        SET    TSTOCKLEDGER.POSTEDCOST = SUB.AVGCOST,
               TSTOCKLEDGER.POSTEDVALUE = SUB.AVGCOST* TSTOCKLEDGER.ACTUALQUANTITY
               ,
               TSTOCKLEDGER.MATERIALCOST = (
               SUB.AVGCOST - TSTOCKLEDGER.PROCESSCOST -
               TSTOCKLEDGER.CHARGESCOST + TSTOCKLEDGER.REVENUE),
               TSTOCKLEDGER.PROCESSCOST = TSTOCKLEDGER.PROCESSCOST,
               TSTOCKLEDGER.CHARGESCOST = TSTOCKLEDGER.CHARGESCOST,
               TSTOCKLEDGER.REVENUE = TSTOCKLEDGER.REVENUE,
               TSTOCKLEDGER.POSTEDCOSTGC = SUB.AVGCOSTGC,
               TSTOCKLEDGER.POSTEDVALUEGC = SUB.AVGCOSTGC * TSTOCKLEDGER.ACTUALQUANTITY
        FROM   (SELECT A.ITEMID,
                       A.SKUID,
                       A.POSTEDCOST AS AVGCOST,
                       A.POSTEDCOSTGC AS AVGCOSTGC
                FROM   TSTOCKLEDGER A,
                       TMMHEAD B,
                       MBIZTRANSACTIONTYPE C
                WHERE A.OBJECTID = B.DOCUMENTID
                       AND A.OBJECTTYPEID = -1899997952--MMHead Entity
                       AND A.BIZTRANSACTIONTYPEID = C.BIZTRANSACTIONTYPEID
                       AND C.BIZTRANSACTIONCLASSID = -1799999913--Stock Transfer
                       AND A.STOREID = B.FROMSTOREID
                       AND B.DOCUMENTID = :documentid) SUB,
               MBIZTRANSACTIONTYPE BIZTYPE,
               TMMHEAD HEAD
        WHERE  1 = 1
               AND TSTOCKLEDGER.OBJECTID = HEAD.DOCUMENTID
               AND TSTOCKLEDGER.OBJECTTYPEID = -1899997952--MMHead Entity
               AND HEAD.DOCUMENTID = :documentid
               AND TSTOCKLEDGER.BIZTRANSACTIONTYPEID = BIZTYPE.BIZTRANSACTIONTYPEID
               AND BIZTYPE.BIZTRANSACTIONCLASSID = -1799999913--Stock Transfer
               AND TSTOCKLEDGER.STOREID = HEAD.TOSTOREID
               AND TSTOCKLEDGER.ITEMID = SUB.ITEMID
               AND TSTOCKLEDGER.SKUID = SUB.SKUID
";
                    // Only :documentid appears in this statement, and it is filled by
                    // string.Replace with the document id.
                    sqlquery = sqlquery.Replace(":documentid", MMHeadDTO.MMHeadId.ToString());

                    Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);

                }
                // Sets AVERAGECOST and AVERAGEVALUE in TSTOCKPOSITION from this document's ledger
                // rows with the same unit, item and SKU. When not store-wise, the CASE compares
                // TSTOCKLEDGER.STOREID with itself, so a ledger row from any store qualifies.
                sqlquery = @"UPDATE TSTOCKPOSITION
                SET    AVERAGECOST = TSTOCKLEDGER.POSTEDCOST,
                       AVERAGEVALUE= TSTOCKPOSITION.QUANTITY* TSTOCKLEDGER.POSTEDCOST
                FROM   TSTOCKLEDGER
                WHERE  1 = 1
                       AND TSTOCKLEDGER.OUID = TSTOCKPOSITION.OUID
                       AND TSTOCKLEDGER.ITEMID = TSTOCKPOSITION.ITEMID
                       AND TSTOCKLEDGER.SKUID = TSTOCKPOSITION.SKUID 
                       AND TSTOCKLEDGER.STOREID = CASE
                                                    WHEN :isstorewisevaluation = 0 THEN TSTOCKPOSITION.STOREID
                                                    ELSE TSTOCKLEDGER.STOREID
                                                  END    
                       AND TSTOCKLEDGER.OBJECTTYPEID = -1899997952
                       AND TSTOCKLEDGER.OBJECTID = :documentid";
                // Both placeholders are filled by string.Replace; isstock goes in as its integer
                // text.
                sqlquery = sqlquery.Replace(":isstorewisevaluation", isstock.ToString());
                sqlquery = sqlquery.Replace(":documentid", MMHeadDTO.MMHeadId.ToString());

                Generic.ExceuteUpdateQuery(sqlquery, LoginDTO);
                return true;
            }
            catch (Exception exc)
            {

                // No rollback here: the session belongs to the caller, who decides what happens to
                // the transaction.
                throw exc;
            }
            finally
            {
                CommonFunction = null;
                averagecostitem = null;
                lastitemcost = null;
                StockValuationFilterDTO = null;
            }
        }


        #endregion


        #region Email and Logging

        /// <summary>
        /// Builds a plain-text mail body, with success wording when Error is null and otherwise the
        /// message plus any inner exception. It passes the subject, event type and body to
        /// CommonFunctionFrameDAL.GenerateMail.
        /// </summary>
        private void GenerateMail(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error = null)
        {


            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();


            try
            {
                string mailbody = "";
                if (Error == null)
                {
                    mailbody = "Hi\r\n" + Subject + " Completed Sucessfully";
                }
                else
                {
                    mailbody = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " +
Error.Message + "\r\n\r\n";

                    if (Error.InnerException != null)
                    {
                        // Concatenating the exception object inserts its ToString text, which
                        // carries its type, message and stack trace, not just the message.
                        mailbody += "Inner Exception: " + Error.InnerException + "\r\n\r\n\r\n";
                    }
                }

                CommonFunction.GenerateMail(LoginDTO, Subject, EventTypeId, null, mailbody, "", "");

            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                CommonFunction = null;
            }
        }
        #endregion

        /// <summary>
        /// Description: This function is for StockValuation marshalling
        /// </summary>
        /// <param name="CriteriaDTO"></param>To choose Filter Criteria
        /// <param name="LoginDTO"></param>To Get Current User Details
        /// <returns></returns>To Return boolean 
        public bool StockValuationCriteriaBLL(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            // Turns generic criteria into a StockValuationFilterDTO and runs StockValuationBLL
            // with it.
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                #region BLL To DAL
                StockValuationFilterDTO StockValuationFilterDTO = new StockValuationFilterDTO();
                // Defaults are IsMonthlyRun 0 and IsDailyRun 1. Because 0 selects a run, only the
                // monthly lock check and the monthly pass run unless the criteria say otherwise.
                StockValuationFilterDTO.IsMonthlyRun = 0;
                StockValuationFilterDTO.IsDailyRun = 1;
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {

                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        // Field names are matched case-insensitively through ToLower. If a field
                        // appears more than once, its last occurrence wins.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                        {
                            StockValuationFilterDTO.OUID = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                        }
                        else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                        {
                            // The period dates arrive as epoch numbers converted by FromEpoch. A
                            // period end in year 9999 makes the run end at the current time.
                            StockValuationFilterDTO.FromDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                        }
                        else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                        {
                            StockValuationFilterDTO.ToDate = CommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ismonthlyrun")
                        {
                            StockValuationFilterDTO.IsMonthlyRun = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "isdailyrun")
                        {
                            StockValuationFilterDTO.IsDailyRun = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                        }
                    }
                }

                // Returns whatever StockValuationBLL returns: true once the background job has
                // been handed off, or an exception from validation or a lock.
                return StockValuationBLL(StockValuationFilterDTO, LoginDTO);

                #endregion
            }
            catch (Exception exc)
            {

                throw exc;
            }
            finally
            {
                CommonFunction = null;

            }
        }
    }
}
