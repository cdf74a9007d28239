/*
 * Serves stock, duty, register and work order reports to a caller as strings. Most public methods
 * create a DAL object and a common-function helper, ask the DAL for either one page of report rows
 * or a total count, and return the rows as JSON or the count as text. The class declares no
 * fields, so calls share no state and can be made in any order. StockAvaialbleForOpenSaleOrder
 * does its own work instead: it builds SQL text, runs a temp-table statement and a paged select on
 * one session, and pivots stock per store into dictionaries, using ApplyReadyToDispatchReport to
 * add the criteria filters.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TalraVia.DTO.Stock;
using TalraVia.DTO.Store;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.MMReports;
using TalraVia.DTO.MMReports;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.DutyTax;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.CustomCode.Stock;


namespace Evrenia.MMBLL.MMReports
{
    /// <summary>
    /// Declares no fields, so an instance carries nothing from one call to the next. The same
    /// instance can be reused for any sequence of report calls, since every method builds and drops
    /// its own DAL objects.
    /// </summary>
    public class MMReportsBLL : IMMReportsBLL
    {

        #region From MMReport BLL

        /// <summary>
        /// This is the pattern shared by the report methods. With Count false, the page of rows is
        /// returned as JSON. With Count true, the total record count is returned as a string, read
        /// from the first row of the list the DAL returns.
        /// </summary>
        public string GetStockPosition(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The DAL and the JSON helper are created fresh for this call and held only in locals,
            // so no other call ever sees them. Most methods below repeat this pattern.
            IStockPositionDAL StockPositionDAL = new StockPositionDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                // In row mode FirstNumber and MaxResult go to the DAL untouched. This class never
                // slices the list itself, so the page returned is exactly the list the DAL gives
                // back.
                if (Count == false)
                {
                   // Passing the literal false keeps the DAL in row mode. The count branch makes
                   // the same call with Count, which is true there, so the two calls differ only
                   // in that last argument.
                   List<StockPositionReportDTO>   BankTaskList = StockPositionDAL.GetStockPosition(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson(BankTaskList);
                }
                else
                {
                   // The count path reads element 0, so the DAL must return at least one row
                   // carrying the total even when nothing matches. An empty list throws here.
                   List<StockPositionReportDTO>   BankTaskList = StockPositionDAL.GetStockPosition(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Only the first row is read. If the DAL reports a total of 250 on that row,
                    // the method returns the string "250", and any further rows are ignored.
                    Result = BankTaskList[0].NumberOfReocrds.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                // An error from the DAL call, the serializer or the index read leaves through here
                // as the same exception object, and the finally block still runs.
                throw Ex;
            }
            finally
            {
                // These assignments run on both the return path and the rethrow path. They only
                // drop the local references and call no Dispose or Close.
                StockPositionDAL = null;
                CommonFunctionDAL = null;
            }
        }
        #endregion

        /// <summary>
        /// Here CriteriaDTO and LoginDTO come before FirstNumber and MaxResult, the reverse of
        /// GetStockPosition. Passing arguments by position in the other method's order does not
        /// compile, because the types differ. The DAL call below keeps this same order.
        /// </summary>
        public string GetStockPositionDetail(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            IStockPositionDAL StockPositionDAL = new StockPositionDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {

                    List<StockPositionDetailReportDTO> StockPositionDetailReportDTO = StockPositionDAL.GetStockPositionDetail(Type, CriteriaDTO, LoginDTO, FirstNumber, MaxResult, false);
                    // The type argument is written out here, while GetStockPosition leaves it to
                    // inference from its list variable. Both serialize a List of the report DTO.
                    Result = CommonFunctionDAL.SerializeJson<List<StockPositionDetailReportDTO>>(StockPositionDetailReportDTO);

                }
                else
                {
                    List<StockPositionDetailReportDTO> StockPositionDetailReportDTO = StockPositionDAL.GetStockPositionDetail(Type, CriteriaDTO, LoginDTO, FirstNumber, MaxResult, Count);
                    // The detail report's total sits on NumberOfReocrds of the first row. A DAL
                    // answer with no rows makes this read throw ArgumentOutOfRangeException rather
                    // than return "0".
                    Result = StockPositionDetailReportDTO[0].NumberOfReocrds.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                StockPositionDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// There is no Type parameter here. The page bounds lead the list, and the DAL receives
        /// them in that order, followed by criteria, login and the count flag.
        /// </summary>
        public string GetStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,bool Count = false)
        {
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    // An empty page gets no special handling: the empty list goes to SerializeJson
                    // as it is.
                    List<StockLedgerReportDTO> StockLedgerReportDTO = StockLedgerDAL.GetStockLedger(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<StockLedgerReportDTO>>(StockLedgerReportDTO);

                }
                else
                {
                    List<StockLedgerReportDTO> StockLedgerReportDTO = StockLedgerDAL.GetStockLedger(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The cast to ReportPaginationDTO reads NumberOfRecords from the base type.
                    // Other methods read the differently spelled NumberOfReocrds on the report DTO
                    // itself, and the two must not be swapped.
                    Result = StockLedgerReportDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                StockLedgerDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// This method has no paging or count mode. It returns the opening-stock rows for one OU,
        /// as of PeriodFromDate, as JSON.
        /// </summary>
        public string GetStockLedgerOpeningStock(int OUId, string PeriodFromDate, LoginDTO LoginDTO)
        {
            // PeriodFromDate arrives as text and is passed on unparsed, so its format is whatever
            // the DAL accepts. OUId is likewise forwarded without checks.
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<StockLedgerReportDTO> StockLedgerReportDTO = StockLedgerDAL.GetStockLedgerOpeningStock(OUId, PeriodFromDate, LoginDTO);
                // The string is returned from inside the try, so the finally block still clears
                // both locals after the JSON has been produced.
                return CommonFunctionDAL.SerializeJson<List<StockLedgerReportDTO>>(StockLedgerReportDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                StockLedgerDAL = null;
                CommonFunctionDAL = null;
            }
        }

        #region Duty Abstract Register BLL

        /// <summary>
        /// Type is the first argument and goes to DutyTaxDAL untouched. This method gives it no
        /// meaning of its own.
        /// </summary>
        public string GetDutyAbstract(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The two duty methods use DutyTaxDAL rather than MMReportsDAL, so their queries live
            // in a different DAL class from the register reports further down.
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {

                    List<DutyAbstractReportDTO> DutyAbstractReportDTO = DutyTaxDAL.GetDutyAbstract(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<DutyAbstractReportDTO>>(DutyAbstractReportDTO);

                }
                else
                {
                    List<DutyAbstractReportDTO> DutyAbstractReportDTO = DutyTaxDAL.GetDutyAbstract(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The abstract report reads its total from NumberOfReocrds, while
                    // GetDutyDocumentLevel below reads NumberOfRecords from its own DTO.
                    Result = DutyAbstractReportDTO[0].NumberOfReocrds.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Same argument order as GetDutyAbstract, with Type ahead of the page bounds. Only the DAL
        /// method and the DTO differ.
        /// </summary>
        public string GetDutyDocumentLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IDutyTaxDAL DutyTaxDAL = new DutyTaxDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {

                    List<DutyDocumentLevelReportDTO> DutyDocumentLevelReportDTO = DutyTaxDAL.GetDutyDocumentLevel(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<DutyDocumentLevelReportDTO>>(DutyDocumentLevelReportDTO);

                }
                else
                {
                    List<DutyDocumentLevelReportDTO> DutyDocumentLevelReportDTO = DutyTaxDAL.GetDutyDocumentLevel(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // If the DAL puts 1200 on the first row's NumberOfRecords, the result is the
                    // string "1200".
                    Result = DutyDocumentLevelReportDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                DutyTaxDAL = null;
                CommonFunctionDAL = null;
            }
        }
        #endregion

        #region MMHead Register Reports BLL
        /// <summary>
        /// Result is declared outside the try here, unlike in the methods above. The outcome is the
        /// same, because every path either returns a value or throws.
        /// </summary>
        public string GetMMPendingRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {

                if (Count == false)
                {
                    // Row mode serializes MMPendingRegisterValueReportDTO items.
                    // GetMMPendingRegisterWithoutSchedule below takes the same arguments but calls
                    // a different DAL method with a different DTO.
                    List<MMPendingRegisterValueReportDTO> MMHeadReports = MMReportsDAL.GetMMPendingRegister(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<MMPendingRegisterValueReportDTO>>(MMHeadReports);

                }
                else
                {
                    List<MMPendingRegisterValueReportDTO> MMHeadReports = MMReportsDAL.GetMMPendingRegister(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = MMHeadReports[0].NumberOfRecords.ToString();
                }

                return Result;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// Argument order and the row/count switch match GetMMPendingRegister exactly, so a caller
        /// can switch between the two reports without changing how it builds the arguments.
        /// </summary>
        public string GetMMPendingRegisterWithoutSchedule(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {

                if (Count == false)
                {
                    List<MMPendingRegisterReportQueryWithOutScheduleDTO> MMHeadReports = MMReportsDAL.GetMMPendingRegisterWithoutSchedule(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<MMPendingRegisterReportQueryWithOutScheduleDTO>>(MMHeadReports);

                }
                else
                {
                    List<MMPendingRegisterReportQueryWithOutScheduleDTO> MMHeadReports = MMReportsDAL.GetMMPendingRegisterWithoutSchedule(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = MMHeadReports[0].NumberOfRecords.ToString();
                }

                return Result;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// This pending register takes no Type, so the DAL call starts with the page bounds.
        /// Everything else follows the switch used by the two methods above.
        /// </summary>
        public string GetMMHeadPendingRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {

                if (Count == false)
                {
                    List<MMHeadPendingRegisterReportQueryDTO> MMHeadReports = MMReportsDAL.GetMMHeadPendingRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<MMHeadPendingRegisterReportQueryDTO>>(MMHeadReports);

                }
                else
                {
                    List<MMHeadPendingRegisterReportQueryDTO> MMHeadReports = MMReportsDAL.GetMMHeadPendingRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = MMHeadReports[0].NumberOfRecords.ToString();
                }

                return Result;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// As in GetStockPositionDetail, criteria and login come before the page bounds, and the
        /// DAL call uses the same order. GetRateDifference below puts the page bounds first.
        /// </summary>
        public string GetRateComparison(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {

                    List<RateComparisonDTO> RateComparisonReportDTO = MMReportsDAL.GetRateComparison(Type, CriteriaDTO, LoginDTO, FirstNumber, MaxResult, false);
                    Result = CommonFunctionDAL.SerializeJson<List<RateComparisonDTO>>(RateComparisonReportDTO);

                }
                else
                {
                    List<RateComparisonDTO> RateComparisonReportDTO = MMReportsDAL.GetRateComparison(Type, CriteriaDTO, LoginDTO, FirstNumber, MaxResult, Count);
                    // The comparison total comes from NumberOfReocrds on the first
                    // RateComparisonDTO.
                    Result = RateComparisonReportDTO[0].NumberOfReocrds.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Rate difference takes the page bounds before the criteria, the reverse of
        /// GetRateComparison just above, and reads its count from NumberOfRecords.
        /// </summary>
        public string GetRateDifference(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    List<RateDifferenceDTO> RateDifferenceReportDTO = MMReportsDAL.GetRateDifference(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<RateDifferenceDTO>>(RateDifferenceReportDTO);

                }
                else
                {
                    // Passing true here is the same as passing Count, since this branch runs only
                    // when Count is true.
                    List<RateDifferenceDTO> RateDifferenceReportDTO = MMReportsDAL.GetRateDifference(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true);
                    Result = RateDifferenceReportDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// There is no paging and no count mode. The DAL returns every history row for the
        /// criteria, and all of them go into one string, whose size grows with the number of
        /// matching rows.
        /// </summary>
        public string GetDocumentHistory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<DocumentHistoryDTO> DocumentHistoryReportDTO = MMReportsDAL.GetDocumentHistory(CriteriaDTO, LoginDTO);
                return CommonFunctionDAL.SerializeJson<List<DocumentHistoryDTO>>(DocumentHistoryReportDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// The page bounds come first, and no Type is taken.
        /// </summary>
        public string GetWhereUsedRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";


                if (Count == false)
                {
                    // The fifth argument is always false from this class. Only the last flag
                    // switches between rows and count.
                    List<DocumentWhereUsedDTO> DocumentWhereUsedDTO = MMReportsDAL.GetWhereUsedRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false, false);
                    Result = CommonFunctionDAL.SerializeJson<List<DocumentWhereUsedDTO>>(DocumentWhereUsedDTO);

                }
                else
                {
                    List<DocumentWhereUsedDTO> DocumentWhereUsedDTO = MMReportsDAL.GetWhereUsedRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false, Count);
                    // The where-used total is read from NumberOfReocrds on the first
                    // DocumentWhereUsedDTO. An empty list in count mode makes this line throw.
                    Result = DocumentWhereUsedDTO[0].NumberOfReocrds.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Schedule-wise pending takes no Type and reads its total from NumberOfRecords. Otherwise
        /// it is the same row/count switch as above.
        /// </summary>
        public string GetScheduleWisePending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    List<ScheduleWisePendingDTO> ScheduleWisePendingDTO = MMReportsDAL.GetScheduleWisePending(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<ScheduleWisePendingDTO>>(ScheduleWisePendingDTO);

                }
                else
                {
                    List<ScheduleWisePendingDTO> ScheduleWisePendingDTO = MMReportsDAL.GetScheduleWisePending(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ScheduleWisePendingDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Like GetDocumentHistory, this returns every matching row in one string, with no page
        /// bounds and no count mode.
        /// </summary>
        public string GetItemWiseSummaryRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<ItemWiseSummaryRegisterDTO> ItemWiseSummaryRegisterDTO = MMReportsDAL.GetItemWiseSummaryRegister(CriteriaDTO, LoginDTO);
                return CommonFunctionDAL.SerializeJson<List<ItemWiseSummaryRegisterDTO>>(ItemWiseSummaryRegisterDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// LoginDTO is read for ModeOfOperation in both modes, so a null LoginDTO throws
        /// NullReferenceException before any DAL call.
        /// </summary>
        public string GetMMHeadRegisterWithDetail(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    // A ModeOfOperation of 0 reads from the MV_MMRegister path, and any other
                    // value uses the direct register query. Both return the same DTO shape.
                    if (LoginDTO.ModeOfOperation == 0)
                    {
                        // Row mode passes two trailing flags, both false. The count branch below
                        // sets the first of them from Count and keeps the second false.
                        List<HeadWithDetailRegisterDTO> HeadWithDetailRegisterDTO = MMReportsDAL.GetRegisterDetailNewUsingMV_MMRegister(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false, false);
                        Result = CommonFunctionDAL.SerializeJson<List<HeadWithDetailRegisterDTO>>(HeadWithDetailRegisterDTO);
                    }
                    else
                    {
                        List<HeadWithDetailRegisterDTO> HeadWithDetailRegisterDTO = MMReportsDAL.GetMMHeadRegisterWithDetail(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false, false);
                        Result = CommonFunctionDAL.SerializeJson<List<HeadWithDetailRegisterDTO>>(HeadWithDetailRegisterDTO);
                    }

                }
                else
                {
                    // The count call is still made, but its result is not read. This count mode
                    // always returns "1".
                    if (LoginDTO.ModeOfOperation == 0)
                    {
                        List<HeadWithDetailRegisterDTO> HeadWithDetailRegisterDTO = MMReportsDAL.GetRegisterDetailNewUsingMV_MMRegister(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, false);
                        Result = "1";
                    }
                    else
                    {
                        List<HeadWithDetailRegisterDTO> HeadWithDetailRegisterDTO = MMReportsDAL.GetMMHeadRegisterWithDetail(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count, false);
                        Result = "1";
                    }
                }
                // Result here is either the serialized rows or the constant "1". No other value
                // leaves this method.
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        public string GetMMHeadRegisterDetailWithSchedule(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    // Both trailing flags are false for rows. This report has a single DAL method
                    // and no ModeOfOperation switch.
                    List<MMHeadWithDetailRegisterWithScheduleDTO> MMHeadWithDetailRegisterWithScheduleDTO = MMReportsDAL.GetMMHeadRegisterDetailWithSchedule(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false, false);
                    Result = CommonFunctionDAL.SerializeJson<List<MMHeadWithDetailRegisterWithScheduleDTO>>(MMHeadWithDetailRegisterWithScheduleDTO);

                }
                else
                {
                    // Here the count flag is the last argument and the one before it is false.
                    // Argument order differs between these DAL methods, so check the signature
                    // before editing.
                    List<MMHeadWithDetailRegisterWithScheduleDTO> MMHeadWithDetailRegisterWithScheduleDTO = MMReportsDAL.GetMMHeadRegisterDetailWithSchedule(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false, Count);
                    // The total comes from NumberOfReocrds on the first
                    // MMHeadWithDetailRegisterWithScheduleDTO. Unlike GetMMHeadRegisterWithDetail,
                    // this count mode returns the figure the DAL supplies.
                    Result = MMHeadWithDetailRegisterWithScheduleDTO[0].NumberOfReocrds.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// The charges criterion is read before the Count check. A null CriteriaDTO, an empty
        /// SectionCriteriaList or a null FieldName in the first section therefore throws even when
        /// only a count is wanted.
        /// </summary>
        public string GetMMHeadWithDetailAndChargesRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // PartyWise defaults to 1, so the rows are serialized as-is unless a "charges"
                // field explicitly sets 0. Only the first section is searched, and the last match
                // wins.
                int PartyWise = 1;
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Only FieldName is lowered, so "Charges" and "CHARGES" both match. For
                    // example, FieldValue "0" sets PartyWise to 0 and takes the merge path, while
                    // "2" sets it to 2, which acts like 1 because only zero is tested below.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "charges")
                    {
                        // A value that is not an integer throws here, before any query runs.
                        PartyWise = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                string Result = "";
                if (Count == false)
                {
                    // The same DAL query feeds both output shapes. PartyWise only decides how the
                    // fetched rows become the returned string.
                    List<MMHeadWithDetailAndChargesDTO> MMHeadWithDetailAndChargesDTO = MMReportsDAL.GetMMHeadWithDetailAndChargesRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    if (PartyWise != 0)
                    {
                        Result = CommonFunctionDAL.SerializeJson<List<MMHeadWithDetailAndChargesDTO>>(MMHeadWithDetailAndChargesDTO);
                    }
                    else
                    {
                        // With a charges value of 0, head and detail charges are merged into one
                        // JSON result by MakeHeadAndDetailChargeInOne instead of being serialized
                        // directly.
                        Result = MMReportsDAL.MakeHeadAndDetailChargeInOne(MMHeadWithDetailAndChargesDTO, LoginDTO);
                    }
                                        
                    return Result;
                }
                else
                {
                    // Count mode ignores PartyWise: the charges criterion is parsed above but does
                    // not change the total, which comes from NumberOfRecords of the first row.
                    List<MMHeadWithDetailAndChargesDTO> MMHeadWithDetailAndChargesDTO = MMReportsDAL.GetMMHeadWithDetailAndChargesRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = MMHeadWithDetailAndChargesDTO[0].NumberOfRecords.ToString();
                    return Result;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }


        /// <summary>
        /// The count flag is named Iscount here rather than Count, so a caller passing it as a
        /// named argument must use this spelling.
        /// </summary>
        public string GetLoadMMPendingInDelivery(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Iscount == false)
                {
                    List<LoadPendingInDeliveryDTO> LoadPendingInDelivery = MMReportsDAL.GetLoadMMPendingInDelivery(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<LoadPendingInDeliveryDTO>>(LoadPendingInDelivery);

                }
                else
                {
                    // Passing true is the same as passing Iscount, which is true in this branch.
                    List<LoadPendingInDeliveryDTO> LoadPendingInDelivery = MMReportsDAL.GetLoadMMPendingInDelivery(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true);
                    // The count comes from the Count property of the first row, not from
                    // NumberOfRecords as in the other reports.
                    Result = LoadPendingInDelivery[0].Count.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Drug sales follow the plain pattern: page bounds first, no Type, and the total from
        /// NumberOfRecords.
        /// </summary>
        public string GetDrugSaleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    List<DrugSalesDTO> DrugSalesDTO = MMReportsDAL.GetDrugSaleReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<DrugSalesDTO>>(DrugSalesDTO);

                }
                else
                {
                    List<DrugSalesDTO> DrugSalesDTO = MMReportsDAL.GetDrugSaleReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = DrugSalesDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Same pattern as GetDrugSaleReport, but the rows are ERPGLASSPRESCRIPTIONREPORTDTO. The
        /// count branch's local reuses the name DrugSalesDTO, which changes nothing about what is
        /// read.
        /// </summary>
        public string GetOBLARIOPrescriptionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    List<ERPGLASSPRESCRIPTIONREPORTDTO> ERPGLASSPRESCRIPTIONREPORTDTO = MMReportsDAL.GetOBLARIOPrescriptionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<ERPGLASSPRESCRIPTIONREPORTDTO>>(ERPGLASSPRESCRIPTIONREPORTDTO);

                }
                else
                {
                    List<ERPGLASSPRESCRIPTIONREPORTDTO> DrugSalesDTO = MMReportsDAL.GetOBLARIOPrescriptionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = DrugSalesDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Page bounds come first and no Type is taken. The total comes from NumberOfRecords on the
        /// first FittingStatusTrackDTO.
        /// </summary>
        public string GetFittingStatusTrackReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    List<FittingStatusTrackDTO> FittingStatusTrackDTO = MMReportsDAL.GetFittingStatusTrackReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<FittingStatusTrackDTO>>(FittingStatusTrackDTO);

                }
                else
                {
                    List<FittingStatusTrackDTO> FittingStatusTrackDTO = MMReportsDAL.GetFittingStatusTrackReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = FittingStatusTrackDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Returns the fixed message "Detail Updated." whatever the DAL returns. Failures reach the
        /// caller only as exceptions.
        /// </summary>
        public string UpdateFittingStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // CriteriaDTO and LoginDTO are passed to the DAL unchanged. Nothing is validated in
            // this method before the call.
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = MMReportsDAL.UpdateFittingStatus(CriteriaDTO, LoginDTO);

                // This line is reached only when the DAL call returned without throwing, so a
                // caller can treat this text as the success signal.
                return "Detail Updated.";
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Same contract as UpdateFittingStatus: a fixed message on success, an exception
        /// otherwise.
        /// </summary>
        public string UpdatePendingPOStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Mirrors UpdateFittingStatus except for the DAL method it calls. Its arguments also
            // go through unchanged.
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = MMReportsDAL.UpdatePendingPOStatus(CriteriaDTO, LoginDTO);

                return "Detail Updated.";
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Serializes the same HeadWithDetailRegisterDTO as GetMMHeadRegisterWithDetail, but has no
        /// ModeOfOperation switch. Its count mode returns NumberOfReocrds from the first row
        /// instead of the constant "1".
        /// </summary>
        public string GetMMHeadRegisterDetailWithProcessReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    List<HeadWithDetailRegisterDTO> HeadWithDetailRegisterDTO = MMReportsDAL.GetMMHeadRegisterDetailWithProcessReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false, false);
                    Result = CommonFunctionDAL.SerializeJson<List<HeadWithDetailRegisterDTO>>(HeadWithDetailRegisterDTO);
                }
                else
                {
                    // Here the count flag is the second trailing argument, as in
                    // GetMMHeadRegisterDetailWithSchedule and unlike GetMMHeadRegisterWithDetail.
                    List<HeadWithDetailRegisterDTO> HeadWithDetailRegisterDTO = MMReportsDAL.GetMMHeadRegisterDetailWithProcessReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false, Count);
                    Result = HeadWithDetailRegisterDTO[0].NumberOfReocrds.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        #endregion

        /// <summary>
        /// Builds the report as a pivot. Fixed columns come first, then one column per store
        /// holding that store's stock for the row's item and SKU. The result is a list of
        /// dictionaries rather than a DTO because the store columns are only known at run time.
        /// </summary>
        public string StockAvaialbleForOpenSaleOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Hql is reused for three statements in turn: the store list query, the #tempbom build
            // and the main report select.
            string Hql = "";
            // Declared outside the try so that the catch and finally blocks can reach it.
            IGenericLazyLoadingFrameDAL LazyLoadingDAL = null;
            // Starts as an empty list and is replaced by the query result. The pivot columns and
            // the row mapping both read this one list.
            IList<StoreDTO> storelist = new List<StoreDTO>();
            // Collects the per-store SUM columns as SQL text. It stays empty when no store is
            // found, which the splice step later checks.
            string StoreColumn = "";
            // Created before the try, so it exists even if an early step throws. It is used for
            // the named-parameter step and for the final serialization.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // Both stay "" unless a matching criterion turns up in some section.
                string FromNumber = "";
                string ToNumber = "";
                // -1 means no stock filter. Only the values 0 and 1 read from the "availablestock"
                // criterion add a filter below.
                int AvailableStock = -1;
                // A null CriteriaDTO skips the scan and leaves AvailableStock at -1. A non-null
                // one must have at least one section, or indexing [0] throws.
                if (CriteriaDTO != null)
                {
                    // Only the first section is searched for "availablestock". If the field
                    // appears twice, the last value wins. A value that is not an integer makes
                    // Convert.ToInt32 throw.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        // FieldName is lowered before the comparison, so "AvailableStock" in any
                        // casing matches. A null FieldName throws NullReferenceException.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "availablestock".ToLower())
                        {
                            AvailableStock = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                // The same LazyLoadingDAL instance runs every query in this method, so #tempbom
                // below stays visible to the final select. It is committed at the end, or rolled
                // back in the catch.
                LazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Store order here fixes the order of the pivot columns. The row mapping further
                // down relies on that order through storelist[h - 10].
                Hql = "SELECT STOREID as StoreId, STORENAME as StoreName FROM MSTORE WHERE STOREID<>-1";
                // The filter drops the store with STOREID -1, so no pivot column is built for it.
                // No ORDER BY is given, so the column order is the order in which the database
                // returns the stores.
                storelist = LazyLoadingDAL.ExceuteSelectQuery<StoreDTO>(Hql, LoginDTO);
                // Each store becomes one SUM(CASE ...) column named after the store. Only the last
                // entry has no trailing comma, so the list can be spliced in as-is. For stores 5
                // and 7 this gives "Sum(... =5 ...) AS [A],\r\n Sum(... =7 ...) AS [B]".
                for (int i = 0; i < storelist.Count; i++)
                {
                    // The last store is found by index so its column gets no trailing comma. With
                    // a single store, only this branch runs.
                    if (storelist.Count - 1 == i)
                    {
                        // A "]" inside a store name is doubled so the bracketed T-SQL alias stays
                        // one identifier, e.g. "A]B" becomes [A]]B]. A null name becomes the empty
                        // alias [].
                        StoreColumn += " Sum(CASE \r\n" +
                                          "WHEN stk.storeid =" + storelist[i].StoreId + " THEN stk.quantity\r\n" +
                                         "ELSE 0\r\n" +
                          " END)       AS  [" + (storelist[i].StoreName ?? "").Replace("]", "]]") + "]\r\n";
                    }
                    else
                    {
                        // Every other store ends with "],\r\n", and that comma separates it from
                        // the next SUM column.
                        StoreColumn += " Sum(CASE \r\n" +
                                          "WHEN stk.storeid =" + storelist[i].StoreId + " THEN stk.quantity\r\n" +
                                         "ELSE 0\r\n" +
                          " END)       AS  [" + (storelist[i].StoreName ?? "").Replace("]", "]]") + "],\r\n";
                    }

                }

                // Collects the level-0 BOM components of template items whose BOM is valid today
                // into the session temp table #tempbom. The main query joins this table to map a
                // template item to its component items.
                Hql = "select\r\n" +
                "b.bomid as BOMId,\r\n" +
                "b.PRODUCTIONITEMID as ProductionItemId,\r\n" +
                "bd.ITEMID as BOMItemId,\r\n" +
                "bd.SKUID  as BOMKSUID\r\n" +
                "into #tempbom\r\n" +
                "from\r\n" +
                "MBOM b,MBOMDETAIL bd, MITEM i\r\n" +
                "where 1=1\r\n" +
                "and b.BOMID =bd.BOMID\r\n" +
                "and b.PRODUCTIONITEMID = i.ITEMID\r\n" +
                "and i.ITEMORTEMPLATE = 1\r\n" +
                "and b.FROMDATE <= getdate()\r\n" +
                "and b.TODATE >= getdate()\r\n" +
                "and bd.bomlevel= 0";
                // This has to run before the main select, which joins #tempbom. A local temp table
                // is seen only by the connection that created it.
                LazyLoadingDAL.ExceuteQuery(Hql, LoginDTO);

                // For a plain item (ITEMORTEMPLATE = 0) the row shows that item and its own stock.
                // For a template item it shows each BOM component and the component's stock. One
                // order line can therefore expand to several rows.
                Hql = " select b.slno,\r\n" +
          "          a.documentnumber,\r\n" +
          "          a.documentdate, \r\n" +
          "          f.partycode, \r\n" +
          "          f.partyname, \r\n" +
          "         -- e.itemcode,\r\n" +
          "         -- e.itemname, \r\n" +
          "  --case when e.ITEMORTEMPLATE=0 then e.ItemId else   bomitem.ItemId end ChildItemId,\r\n" +
          "\r\n" +
          " case when e.ITEMORTEMPLATE=0 then e.itemCode else   bomitem.itemcode end itemCode,\r\n" +
          "   case when e.ITEMORTEMPLATE=0 then e.ItemName else   bomitem.ItemName end ItemName,\r\n" +
          "          case when g.pendingquantity =0 then null else g.pendingquantity end as pendingquantity,\r\n" +
          "          d.scheduledate,\r\n" +
          "          d.goodquantity SchQty\r\n" +
          "          :replacestockquery\r\n" +
          "\r\n" +
          "        from tmmhead a,\r\n" +
          "               tmmdetail b\r\n" +
          "               left outer join Mitem e on (b.ItemId = e.itemid)\r\n" +
          "               left outer join #tempbom bom on (bom.ProductionItemId=b.itemid)\r\n" +
          "               left outer join mitem  bomitem on (bom.BOMItemId=bomitem.itemid)\r\n" +
          "               left outer JOIN tstockposition stk\r\n" +
          "                    ON(case when e.ITEMORTEMPLATE=0 then     b.itemid else bom.BOMItemId end  = stk.itemid\r\n" +
          "                         AND case when e.ITEMORTEMPLATE=0 then     b.skuid else bom.BOMKSUID end = stk.skuid)\r\n" +
          "               left outer join tmmschedule d\r\n" +
          "                            ON(b.documentdetailid = d.documentdetailid),\r\n" +
          "               mbiztransactiontype c,\r\n" +
          "              \r\n" +
          "               mparty f,\r\n" +
          "               mpartybranch mp,\r\n" +
          "               tpendingallocation g, MITEMALIAS ma,maddress mad\r\n" +
          "        WHERE  1 = 1\r\n" +
          "               AND a.documentid = b.documentid\r\n" +
          "               AND a.biztransactiontypeid = c.biztransactiontypeid\r\n" +
          "               AND c.biztransactionclassid = -1799999905\r\n" +
          "             --  AND d.documentdetailid = d.documentdetailid\r\n" +
          "              -- AND b.itemid = e.itemid\r\n" +
          "               AND a.partyid = f.partyid\r\n" +
          "               and a.partybranchid= mp.partybranchid\r\n" +
          "               and mp.defaultaddressid= mad.addressid\r\n" +
          "               AND a.documentid = g.objectheaderid\r\n" +
          "               AND b.documentdetailid = g.objectid\r\n" +
          "               and b.ITEMALIASID= ma.ITEMALIASID\r\n" +
          "               AND g.objectheadertypeid = -1899997952\r\n" +
          "               AND g.objecttypeid = -1899997854\r\n" +
          "            and g.pendingquantity<>0";
                // Criteria are applied twice: first the report's own criteria, then the user's
                // standing criteria from LoginDTO. Both must refer to the aliases listed in
                // ApplyReadyToDispatchReport.
                Hql = ApplyReadyToDispatchReport(Hql, CriteriaDTO, LoginDTO);
                // The user's standing criteria are applied after the report's own. A null
                // UserCriteriaDTO leaves the text as it is, because ApplyReadyToDispatchReport
                // skips null criteria, but LoginDTO itself must not be null here.
                Hql = ApplyReadyToDispatchReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // 0 keeps rows where stock exceeds the pending quantity. 1 keeps rows where stock
                // is below it. An equal quantity matches neither filter.
                if (AvailableStock == 0)
                {
                    // The stock filter is appended after both criteria passes, so it stays inside
                    // the WHERE clause, ahead of the GROUP BY added later.
                    Hql = Hql + "and  stk.quantity>g.pendingquantity\r\n";
                }
                else if (AvailableStock == 1)
                {

                    Hql = Hql + " and stk.quantity<g.pendingquantity\r\n";
                }
                else
                {
                    // Any other value, including the default -1, leaves the query with no stock
                    // filter. The coalescing only guards against a null string.
                    Hql = Hql ?? "";
                }

                // The name "availablestock" and its parsed value, -1 when no criterion was given,
                // go to ChangedByNamedParam as parallel arrays, so their positions must stay
                // aligned.
                string[] strParam = new string[] { "availablestock" };
                object[] objParam = new object[] { AvailableStock };
                Hql = CommonFunctionDAL.ChangedByNamedParam(Hql, strParam, objParam);
                // The leading comma is added only when at least one store exists. With no stores
                // the select ends at SchQty and has only the ten fixed columns.
                if (StoreColumn != "")
                {
                    StoreColumn = "," + StoreColumn;
                }
                // This must happen after ChangedByNamedParam, so the marker is replaced by SQL
                // text and is not treated as a named parameter.
                Hql = Hql.Replace(":replacestockquery", StoreColumn);
                // FromNumber and ToNumber are gathered from every section under either spelling of
                // the field name. They do not change the query text built here.
                if (CriteriaDTO != null)
                {
                    // Every section is scanned here, not only the first, and a later match
                    // overwrites an earlier one. Convert.ToString turns a null FieldValue into "".
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fromdocumentnumber".ToLower() || CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fromnumber".ToLower())
                            {
                                FromNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "todocumentnumber".ToLower() || CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "tonumber".ToLower())
                            {
                                ToNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                // Every non-aggregated select expression must appear in the group by, or SQL
                // Server rejects the query. If a fixed column is added above, add it here as well.
                Hql += " group by  b.SLNO,a.DOCUMENTNUMBER,a.DOCUMENTDATE,f.PARTYCODE,f.PARTYNAME,e.ITEMCODE,e.ITEMNAME ,g.pendingquantity,d.SCHEDULEDATE,d.GOODQUANTITY\r\n" +
               "   ,case when e.ITEMORTEMPLATE=0 then e.ItemId else   bomitem.ItemId end , case when e.ITEMORTEMPLATE=0 then e.ItemCOde else   bomitem.itemcode end , case when e.ITEMORTEMPLATE=0 then e.ItemName else   bomitem.ItemName end \r\n";

                // Runs on the same session so #tempbom is still there. FirstNumber and MaxResult
                // page the grouped rows.
                IList test = LazyLoadingDAL.ExceuteSelectQuerySameSession(Hql, LoginDTO, FirstNumber, MaxResult);
                // Rows are added in the order the paged query returned them. No sorting happens
                // here.
                List<Dictionary<string, object>> Mycollection = new List<Dictionary<string, object>>();
                // h is the column position within the row. Positions 0 to 9 are the fixed columns
                // in select order, and position 10 onward maps to storelist by index.
                int h = 0;
                // Each result row is cast to object[]. This assumes the select returns several
                // columns per row, which the ten fixed columns provide.
                foreach (object objarr in test)
                {
                    Dictionary<string, object> ind = new Dictionary<string, object>();

                    object[] objarr2 = (object[])objarr;
                    // h restarts for every row and advances in both branches, so it always equals
                    // i and the two counters move together.
                    h = 0;
                    for (int i = 0; i < objarr2.Length; i++)
                    {
                        // Null cells still get their key, so every row carries the same set of
                        // keys. A null SlNo becomes 1, a null schedule or store quantity becomes
                        // "0", and other null columns become "".
                        if (objarr2[i] == null)
                        {
                            if (h == 0)
                            {
                                // A null SlNo is stored as the number 1, while a non-null one is
                                // stored as text, so the JSON type of SlNo differs between the two
                                // cases.
                                ind.Add("SlNo", 1);
                            }
                            else if (h == 1)
                            {
                                ind.Add("DocumentNumber", "");
                            }
                            else if (h == 2)
                            {
                                ind.Add("DocumentDate", "");
                            }
                            else if (h == 3)
                            {
                                ind.Add("PartyCode", "");
                            }
                            else if (h == 4)
                            {
                                ind.Add("PartyName", "");
                            }
                            else if (h == 5)
                            {
                                ind.Add("ItemCode", "");
                            }
                            else if (h == 6)
                            {
                                ind.Add("ItemName", "");
                            }
                            else if (h == 7)
                            {
                                ind.Add("PendingQuantity", "");
                            }
                            else if (h == 8)
                            {
                                ind.Add("ScheduleDate", "");
                            }
                            else if (h == 9)
                            {
                                ind.Add("ScheduleQuantity", "0");
                            }
                            else if (h >= 10 && h - 10 < storelist.Count)
                            {
                                // Dictionary.Add throws if two stores share a name, because the
                                // name is the key. Two nulls also clash.
                                ind.Add(storelist[h - 10].StoreName, "0");
                            }
                            h += 1;
                        }
                        else
                        {
                            if (h == 0)
                            {
                                // Example with stores A and B: the row [3, "SO1", date, "P1",
                                // "Party", "I1", "Item", 5, null, 10, 7, null] becomes SlNo "3",
                                // DocumentNumber "SO1", PendingQuantity "5", ScheduleDate "",
                                // ScheduleQuantity "10", A "7" and B "0".
                                ind.Add("SlNo", objarr2[i].ToString());
                            }
                            else if (h == 1)
                            {
                                ind.Add("DocumentNumber", objarr2[i].ToString());
                            }
                            else if (h == 2)
                            {
                                ind.Add("DocumentDate", objarr2[i].ToString());
                            }
                            else if (h == 3)
                            {
                                ind.Add("PartyCode", objarr2[i].ToString());
                            }
                            else if (h == 4)
                            {
                                ind.Add("PartyName", objarr2[i].ToString());
                            }
                            else if (h == 5)
                            {
                                ind.Add("ItemCode", objarr2[i].ToString());
                            }
                            else if (h == 6)
                            {
                                ind.Add("ItemName", objarr2[i].ToString());
                            }
                            else if (h == 7)
                            {
                                // A pending quantity of exactly "0" is shown blank, matching the
                                // SQL that turns 0 into null. A decimal rendered as "0.00" does
                                // not match and is kept.
                                if (objarr2[i].ToString() == "0")
                                {
                                    ind.Add("PendingQuantity", "");
                                }
                                else
                                {
                                    ind.Add("PendingQuantity", objarr2[i].ToString());
                                }
                            }
                            else if (h == 8)
                            {
                                // If the value arrives as a DateTime, ToString formats it with the
                                // server's current culture rather than a fixed format.
                                ind.Add("ScheduleDate", objarr2[i].ToString());
                            }
                            else if (h == 9)
                            {
                                ind.Add("ScheduleQuantity", objarr2[i].ToString());
                            }
                            else if (h >= 10 && h - 10 < storelist.Count)
                            {
                                // A column beyond the known stores is skipped, but h still
                                // advances.
                                ind.Add(storelist[h - 10].StoreName, objarr2[i].ToString());
                            }
                            h += 1;
                        }
                    }
                    Mycollection.Add(ind);
                }
                // SerializeJosn, not the generic SerializeJson used elsewhere, turns the list of
                // dictionaries into the returned string.
                string Final = CommonFunctionDAL.SerializeJosn(Mycollection);
                // Commits only after the rows are fully built. Any failure before this point goes
                // to the rollback in the catch.
                LazyLoadingDAL.Commit();
                // The commit has already happened by this point, so the caller receives the JSON
                // only after the session's work has been committed.
                return Final;
            }
            catch (Exception Ex)
            {
                // LazyLoadingDAL is still null if the criteria parsing fails before it is created,
                // so this check avoids a second exception.
                if (LazyLoadingDAL != null)
                {
                    LazyLoadingDAL.Rollback();
                }
                // After the rollback, the same exception object is rethrown to the caller.
                throw Ex;
            }
            finally
            {
                // Resets the locals whether the method returned or threw. LazyLoadingDAL is only
                // set to null here, not disposed.
                Hql = "";
                LazyLoadingDAL = null;
                storelist = null;
                StoreColumn = "";
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Maps criteria field names to the aliases used in the ready-to-dispatch query, such as a
        /// = head, b = detail, c = transaction type, e = item, stk = stock, ma = item alias and mad
        /// = party address. Renaming an alias in the query means updating it here. A null
        /// CriteriaDTO returns the query unchanged.
        /// </summary>
        public string ApplyReadyToDispatchReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A helper is created per call. StockAvaialbleForOpenSaleOrder calls this method twice
            // per report, once for each criteria object, so two helpers are created there.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both target a.DocumentDate, one as the lower
                    // bound and one as the upper. How the bounds are applied is left to
                    // ApplyCriteria.
                    string[,] SectionFieldNameArray = new string[,]
                {
                {"OUId","a.ouid"},
                {"BIZTransactionClassId","c.BIZTransactionClassId"},
                {"BIZTransactionSubClassId","c.BIZTransactionSubClassId"},
                {"BIZTransactionId","c.BIZTransactionId"},
                {"BIZTransactionTypeId", "a.biztransactiontypeid"},
                {"PeriodFromDate","a.DocumentDate"},
                {"PeriodToDate", "a.DocumentDate"},
                {"PartyId", "a.PartyId"},
                {"PartyBranchId", "a.PartyBranchId"},
                {"ItemId","b.ItemId"},
                {"SKUId","b.SKUId"},
                {"StoreId","stk.StoreId"},
                {"DepartmentId","a.DepartmentId"},
                {"InchargeId","a.InchargeId"},
                {"Status","a.Status"},
                {"FromDocumentNumber","a.DocumentNumber"},
                {"ToDocumentNumber","a.DocumentNumber"},
                {"CategoryId","e.CategoryId"},
                {"SubCategoryId","e.SubCategoryId"},
                {"ItemAliasId","b.ItemAliasId"},
                {"ItemAliasGroupId","ma.ALIASITEMGROUPID"},
                {"CityId","mad.CityId"},
                {"RegionId","mad.STANDARDREGIONID"},
                {"StateId","mad.StateId"},
                {"PartyAgentId","a.PartyAgentId"}

                };
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, SectionFieldNameArray, CriteriaDTO, LoginDTO);

                }

                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        #region MM Pending Status For font-end (sales order status)
        /// <summary>
        /// Page bounds come first and no Type is taken. Both branches pass Count itself to the DAL,
        /// and the total comes from NumberOfRecords.
        /// </summary>
        public string GetMMPendingStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    // Passing Count is the same as false in this branch. The row and count calls
                    // differ only by that flag.
                    List<MMPendingStatusReportDTO> MMReportReturnWithJournalResultDTO = MMReportsDAL.GetMMPendingStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = CommonFunctionDAL.SerializeJson<List<MMPendingStatusReportDTO>>(MMReportReturnWithJournalResultDTO);

                }
                else
                {
                    List<MMPendingStatusReportDTO> MMReportReturnWithJournalResultDTO = MMReportsDAL.GetMMPendingStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = MMReportReturnWithJournalResultDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }
        #endregion

        #region For New MM Reports

        /// <summary>
        /// BizTransactionClassId and Type are passed straight to the DAL. Rows are deserialized
        /// into MMPendingStatusReportDTO, as in the two methods that follow.
        /// </summary>
        public string GetMMRegisterPartyWiseSummaryReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {
                if (Count == false)
                {
                    List<MMPendingStatusReportDTO> DailyCashRegisterandGrandResultDTO = MMReportsDAL.GetMMRegisterPartyWiseSummaryReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<MMPendingStatusReportDTO>>(DailyCashRegisterandGrandResultDTO);
                }
                else
                {
                    // Count mode forwards the same class id and Type as row mode, so the total is
                    // asked for on the same report variant as the rows.
                    List<MMPendingStatusReportDTO> DailyCashRegisterandGrandResultDTO = MMReportsDAL.GetMMRegisterPartyWiseSummaryReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = DailyCashRegisterandGrandResultDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Same flow and argument order as GetMMRegisterPartyWiseSummaryReport. Only the DAL method
        /// differs, and the rows use the same MMPendingStatusReportDTO.
        /// </summary>
        public string GetMMPendingRegisterListReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {
                if (Count == false)
                {
                    List<MMPendingStatusReportDTO> DailyCashRegisterandGrandResultDTO = MMReportsDAL.GetMMPendingRegisterListReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<MMPendingStatusReportDTO>>(DailyCashRegisterandGrandResultDTO);
                }
                else
                {
                    List<MMPendingStatusReportDTO> DailyCashRegisterandGrandResultDTO = MMReportsDAL.GetMMPendingRegisterListReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = DailyCashRegisterandGrandResultDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// The item-wise variant of the same pattern. BizTransactionClassId and Type still lead the
        /// argument list, ahead of the page bounds.
        /// </summary>
        public string GetMMRegisterItemWiseReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {
                if (Count == false)
                {
                    List<MMPendingStatusReportDTO> DailyCashRegisterandGrandResultDTO = MMReportsDAL.GetMMRegisterItemWiseReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<MMPendingStatusReportDTO>>(DailyCashRegisterandGrandResultDTO);
                }
                else
                {
                    List<MMPendingStatusReportDTO> DailyCashRegisterandGrandResultDTO = MMReportsDAL.GetMMRegisterItemWiseReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = DailyCashRegisterandGrandResultDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Work order status takes no Type, unlike GetWorkOrderSummaryReport below, though all
        /// three work order methods share WorkOrderStatusReportDTO.
        /// </summary>
        public string GetWorkOrderStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    // In this branch Count is always false, so the call returns rows.
                    List<WorkOrderStatusReportDTO> WorkOrderStatusReportDTO = MMReportsDAL.GetWorkOrderStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = CommonFunctionDAL.SerializeJson<List<WorkOrderStatusReportDTO>>(WorkOrderStatusReportDTO);

                }
                else
                {
                    List<WorkOrderStatusReportDTO> WorkOrderStatusReportDTO = MMReportsDAL.GetWorkOrderStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = WorkOrderStatusReportDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// Type is the only extra input compared with the status and list reports. It goes to the
        /// DAL ahead of the page bounds.
        /// </summary>
        public string GetWorkOrderSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            string Result = "";
            try
            {
                if (Count == false)
                {
                    List<WorkOrderStatusReportDTO> WorkOrderStatusReportDTO = MMReportsDAL.GetWorkOrderSummaryReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonFunctionDAL.SerializeJson<List<WorkOrderStatusReportDTO>>(WorkOrderStatusReportDTO);
                }
                else
                {
                    List<WorkOrderStatusReportDTO> WorkOrderStatusReportDTO = MMReportsDAL.GetWorkOrderSummaryReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = WorkOrderStatusReportDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Count is passed in both branches, so the two DAL calls differ only in the value that
        /// flag carries.
        /// </summary>
        public string GetWorkOrderListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {
                    List<WorkOrderStatusReportDTO> WorkOrderStatusReportDTO = MMReportsDAL.GetWorkOrderListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = CommonFunctionDAL.SerializeJson<List<WorkOrderStatusReportDTO>>(WorkOrderStatusReportDTO);

                }
                else
                {
                    List<WorkOrderStatusReportDTO> WorkOrderStatusReportDTO = MMReportsDAL.GetWorkOrderListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = WorkOrderStatusReportDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// Rows and totals come from one DAL method. The count branch reads NumberOfRecords from
        /// the first SalesRegisterChargesWithDimensionDTO.
        /// </summary>
        public string GetSalesRegisterChargesWithDimension(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {

                    List<SalesRegisterChargesWithDimensionDTO> SalesRegisterChargesWithDimensionDTO = MMReportsDAL.GetSalesRegisterChargesWithDimension(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = CommonFunctionDAL.SerializeJson<List<SalesRegisterChargesWithDimensionDTO>>(SalesRegisterChargesWithDimensionDTO);

                }
                else
                {
                    List<SalesRegisterChargesWithDimensionDTO> SalesRegisterChargesWithDimensionDTO = MMReportsDAL.GetSalesRegisterChargesWithDimension(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = SalesRegisterChargesWithDimensionDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Same shape as GetSalesRegisterChargesWithDimension: page bounds first, Count forwarded
        /// in both branches, and the total from NumberOfRecords.
        /// </summary>
        public string GetJPCWiseLotReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMMReportsDAL MMReportsDAL = new MMReportsDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (Count == false)
                {

                    List<JPCWiseLotReportDTO> JPCWiseLotReportDTO = MMReportsDAL.GetJPCWiseLotReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = CommonFunctionDAL.SerializeJson<List<JPCWiseLotReportDTO>>(JPCWiseLotReportDTO);

                }
                else
                {
                    List<JPCWiseLotReportDTO> JPCWiseLotReportDTO = MMReportsDAL.GetJPCWiseLotReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = JPCWiseLotReportDTO[0].NumberOfRecords.ToString();
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                MMReportsDAL = null;
                CommonFunctionDAL = null;
            }
        }
        #endregion
    }
}
