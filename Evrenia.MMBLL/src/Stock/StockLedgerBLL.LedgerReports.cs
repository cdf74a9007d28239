/*
 * A business-layer front for stock-ledger reports that hands every request to IStockLedgerDAL and
 * turns its answer into a string. Each report method builds a new StockLedgerDAL and
 * CommonFunctionFrameDAL on every call, so calls share no state and need no set-up order. With
 * Count false, a report method gets one page of typed rows for the paging values and criteria and
 * serializes the list to JSON. With Count true, it makes the same call with Count set and returns
 * the first row's NumberOfRecords as text. BatchPostingForNonTransactedItem is the one method that
 * performs an action instead of reading a report.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Stock;
using TalraVia.CustomCode.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Collections;
using Evrenia.DevadminDAL.DTO.Base;

namespace Evrenia.MMBLL.Stock
{
    public partial class StockLedgerBLL : IStockLedgerBLL
    {
        /// <summary>
        /// Returns either a JSON page of StockValuationDTO rows or the total row count as a string.
        /// FirstNumber and MaxResult go to the DAL unchanged, so this method does not decide how
        /// pages are bounded. For example, if the DAL's count result has NumberOfRecords 237 in its
        /// first row, the method returns "237".
        /// </summary>
        public string GetStockValuation(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are created per call and never kept on the class, so no two calls work
            // through the same instances.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
            try
            {
                string Result = "";
                if (!Count)
                {
                    // Page path: the DAL call leaves Count at its default, and the list it returns
                    // is serialized as it is, including when it holds no rows.
                    IList<StockValuationDTO> SD = StockLedgerDAL.GetStockValuation(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(SD);
                }
                else
                {
                    // Count path: only element 0 is read. The DAL must return at least one row
                    // here; an empty list raises ArgumentOutOfRangeException, and a null list
                    // raises NullReferenceException.
                    IList<StockValuationDTO> SD = StockLedgerDAL.GetStockValuation(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = SD[0].NumberOfRecords.ToString();
                }

                return Result;

            }
            catch (Exception ex)
            {
                // The exception is rethrown without being wrapped or logged, so callers get the
                // same exception type the DAL or serializer raised.
                throw ex;
            }
            finally
            {
                // The finally block runs after Result has been computed. It only clears local
                // references, so it has no effect on what is returned.
                CommonFunctionFrameDAL = null;
                StockLedgerDAL = null;
            }
        }

        /// <summary>
        /// Same page-or-count contract as GetStockValuation, using ABCReportDTO rows. Criteria and
        /// login are passed to the DAL as they are, so any filtering happens there.
        /// </summary>
        public string GetABCStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    IList<ABCReportDTO> ACBList = StockLedgerDAL.GetABCStockLedgerReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ACBList);
                }
                else
                {
                    // The count comes from the first row's NumberOfRecords. Other rows in the list
                    // are ignored, so the DAL must put the total on row 0.
                    IList<ABCReportDTO> ACBList = StockLedgerDAL.GetABCStockLedgerReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ACBList[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;

            }
        }
        /// <summary>
        /// Page-or-count pair for AllocationWiseStockLedgerAbstractDTO rows. A caller must pass the
        /// same criteria to both modes if the total is meant to match the pages.
        /// </summary>
        public string GetAllocationWiseStockLedgerAbstract(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    IList<AllocationWiseStockLedgerAbstractDTO> ACBList = StockLedgerDAL.GetAllocationWiseStockLedgerAbstract(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ACBList);
                }
                else
                {
                    // As in the other count branches, an empty result list makes the index throw
                    // instead of producing "0".
                    IList<AllocationWiseStockLedgerAbstractDTO> ACBList = StockLedgerDAL.GetAllocationWiseStockLedgerAbstract(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ACBList[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// The DAL returns a concrete List&lt;ItemStockLedgerReportDTO&gt; here, not an IList, but
        /// serialization and counting work the same way as in the methods above.
        /// </summary>
        public string GetItemStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<ItemStockLedgerReportDTO> ILIST = StockLedgerDAL.GetItemStockLedger(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<ItemStockLedgerReportDTO> ILIST = StockLedgerDAL.GetItemStockLedger(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The total is read from the first item-ledger row, so at least one row must
                    // come back in count mode.
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Type is passed to the DAL first in both branches. This method does not interpret it; its
        /// meaning lives entirely in the DAL.
        /// </summary>
        public string GetStockLedgerAbstractDetailNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List< StockLedgerAbstractReportDTO> ILIST = StockLedgerDAL.GetStockLedgerAbstractDetailNew(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    // The count call sends the same Type as the page call would. Changing Type
                    // between the two calls can give a total that does not match the pages.
                    List<StockLedgerAbstractReportDTO> ILIST = StockLedgerDAL.GetStockLedgerAbstractDetailNew(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Page-or-count wrapper for StockLedgerSummaryLevel3DTO rows. Type, paging, criteria and
        /// login pass straight through to the DAL.
        /// </summary>
        public string GetStockLedgerLevel3(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<StockLedgerSummaryLevel3DTO> ILIST = StockLedgerDAL.GetStockLedgerLevel3(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<StockLedgerSummaryLevel3DTO> ILIST = StockLedgerDAL.GetStockLedgerLevel3(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Returns the first Level3 row's NumberOfRecords as text, for example "12"
                    // when that field is 12.
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Same contract as GetStockLedgerLevel3, but with StockLedgerSummaryLevel2DTO rows. The
        /// two methods differ only in which DAL method and row type they use.
        /// </summary>
        public string GetStockLedgerLevel2(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<StockLedgerSummaryLevel2DTO> ILIST = StockLedgerDAL.GetStockLedgerLevel2(Type,FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<StockLedgerSummaryLevel2DTO> ILIST = StockLedgerDAL.GetStockLedgerLevel2(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Periodic abstract report. Unlike the Level2 and Level3 methods it takes no Type, so
        /// criteria and paging alone choose the rows.
        /// </summary>
        public string GetStockLedgerAbstractPeriodic(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<StockLedgerPeriodicReportDTO> ILIST = StockLedgerDAL.GetStockLedgerAbstractPeriodic(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<StockLedgerPeriodicReportDTO> ILIST = StockLedgerDAL.GetStockLedgerAbstractPeriodic(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Page-or-count wrapper for PhysicalVsActualStockDTO rows. Comparing the values inside
        /// those rows is left to the DAL or to the caller.
        /// </summary>
        public string GetPhysicalvsActualStock(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<PhysicalVsActualStockDTO> ILIST = StockLedgerDAL.GetPhysicalvsActualStock(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<PhysicalVsActualStockDTO> ILIST = StockLedgerDAL.GetPhysicalvsActualStock(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty result list makes this index throw instead of returning a zero
                    // count.
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;

            }
        }
        /// <summary>
        /// Type is passed through to the DAL in both branches. In count mode, the first row's
        /// NumberOfRecords becomes the returned string.
        /// </summary>
        public string GetFollowupAndBINNumberWiseStock(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<FollowupAndBinnumberWiseDTO> ILIST = StockLedgerDAL.GetFollowupAndBINNumberWiseStock(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<FollowupAndBinnumberWiseDTO> ILIST = StockLedgerDAL.GetFollowupAndBINNumberWiseStock(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;

            }
        }

        /// <summary>
        /// Godown stock report with no Type. The JSON array holds the GodownStockReportDTO rows
        /// exactly as the DAL returned them.
        /// </summary>
        public string GetGoDownStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<GodownStockReportDTO> ILIST = StockLedgerDAL.GetGoDownStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<GodownStockReportDTO> ILIST = StockLedgerDAL.GetGoDownStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Page-or-count wrapper for LOTMandrelReportDTO rows. Type is forwarded to the DAL
        /// unchanged and never inspected here.
        /// </summary>
        public string GetLOTMandrelReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<LOTMandrelReportDTO> ILIST = StockLedgerDAL.GetLOTMandrelReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<LOTMandrelReportDTO> ILIST = StockLedgerDAL.GetLOTMandrelReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Takes two selectors, ReportType and PeriodType, and forwards both to the DAL only in
        /// page mode. The two helpers are created in the reverse order from the other methods,
        /// which makes no difference because neither depends on the other.
        /// </summary>
        public string GetDayWiseItemStockLedger(int ReportType, int PeriodType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Result = "";
                if (!Count)
                {
                    // All six arguments go to the DAL in the order shown. The DAL call here has no
                    // Count argument.
                    List<DayWiseItemStockLedgerDTO> _DayWiseItemStockLedger = StockLedgerDAL.GetDayWiseItemStockLedger(ReportType,PeriodType,FirstNumber, MaxResult,CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(_DayWiseItemStockLedger);
                }
                else
                {
                    // In count mode no query runs, so any count request returns "0" whatever the
                    // criteria, and the DAL is never contacted.
                    Result = "0";
                }


                return Result;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                StockLedgerDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Page-or-count wrapper for StockLedgerWithLotandPackDTO rows. Type, paging and criteria
        /// are forwarded in the same order in both branches.
        /// </summary>
        public string GetStockLedgerWithLotandPack(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

            try
            {
                string Result = "";
                if (!Count)
                {
                    List<StockLedgerWithLotandPackDTO> ILIST = StockLedgerDAL.GetStockLedgerWithLotandPack(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CommonFunctionFrameDAL.SerializeJson(ILIST);
                }
                else
                {
                    List<StockLedgerWithLotandPackDTO> ILIST = StockLedgerDAL.GetStockLedgerWithLotandPack(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the other count branches, the total is the first row's NumberOfRecords
                    // rendered with ToString.
                    Result = ILIST[0].NumberOfRecords.ToString();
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
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Runs the DAL's batch posting for the given OuId and NoOfDays and returns a bool. This
        /// method does not check or change either number.
        /// </summary>
        public bool BatchPostingForNonTransactedItem(int OuId, int NoOfDays, LoginDTO LoginDTO)
        {
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
            try
            {
                // Result holds the DAL's return value but is not read afterwards. The method
                // returns true whenever the DAL call finishes without throwing, and a thrown
                // exception reaches the caller through the catch below.
                bool Result = StockLedgerDAL.BatchPostingForNonTransactedItem(OuId, NoOfDays, LoginDTO);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Only the local DAL reference is cleared here. There is no serializer helper to
                // clear because this method never creates one.
                StockLedgerDAL = null;
            }
        }
    }
}
