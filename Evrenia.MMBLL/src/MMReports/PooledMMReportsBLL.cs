using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.Pooling;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MMReports
{
    /// <summary>
    /// Facade that hands every report call to one MMReportsBLL instance, taken from a static pool
    /// that all instances of this class share.
    /// </summary>
    public class PooledMMReportsBLL : IDisposable, IMMReportsBLL
    {
        /// <summary>
        /// Size limit that Dispose checks before it returns an instance to the pool.
        /// </summary>
        private static int _PoolMaxSize = 2;
        /// <summary>
        /// This value only sets the queue's starting capacity. A Queue grows past it, so the limit
        /// is kept only by the check in Dispose.
        /// </summary>
        private static readonly Queue PoolMMReportsBLL = new Queue(_PoolMaxSize);
        /// <summary>
        /// The engine every method below forwards to. It is fixed for the lifetime of this object.
        /// </summary>
        MMReportsBLL MMReportsBLL;
        /// <summary>
        /// --Constructor
        /// </summary>
        public PooledMMReportsBLL()
        {
            // Asks the helper for an engine out of the shared queue. A null result is handled
            // below.
            ObjectInstance<MMReportsBLL> ObjMMReportsBLL = new ObjectInstance<MMReportsBLL>();
            lock (PoolMMReportsBLL.SyncRoot)
                MMReportsBLL = ObjMMReportsBLL.GetInstance(PoolMMReportsBLL);

            // Nothing came back from the pool, so a new engine is built for this caller.
            if (MMReportsBLL == null)
            {
                MMReportsBLL = new MMReportsBLL();
                // The new engine goes to the queue only when this object is disposed.
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Return the instance to the pool
        /// </summary>
        public void Dispose()
        {
            // Only Count is compared with the limit. The engine held here is returned only when
            // the queue is at or below the limit.
            lock (PoolMMReportsBLL.SyncRoot)
            {
            if (PoolMMReportsBLL.Count > _PoolMaxSize)
            {
                // Count drops on every Dequeue while i rises, so the loop stops early. With 5
                // queued: i=2 takes it to 4, i=3 takes it to 3, then 4 < 3 fails, leaving 3.
                for (int i = _PoolMaxSize; i < PoolMMReportsBLL.Count; i++)
                {
                    PoolMMReportsBLL.Dequeue();
                }
            }
            else
            {
                // At or below the limit, the engine held by this object goes back to the queue for
                // the next constructor call.
                PoolMMReportsBLL.Enqueue(MMReportsBLL);
            }
            }

        }
        #endregion

        /// <summary>
        /// Method to get Stock Position
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetStockPosition(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Every forwarding method passes its arguments through in the same order. Count is
            // left as given, so the flag's meaning is decided by the engine.
            return MMReportsBLL.GetStockPosition(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to Get Stock position Detail
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetStockPositionDetail(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            // Criteria and login come before the paging values here, unlike most methods in this
            // class. Callers must keep that order.
            return MMReportsBLL.GetStockPositionDetail(Type, CriteriaDTO, LoginDTO, FirstNumber, MaxResult, Count);
        }
        /// <summary>
        /// Method to GetStockLedger
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument. The paging values come first.
            return MMReportsBLL.GetStockLedger(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to get Stock Ledger Opening Stock
        /// </summary>
        /// <param name="OUId"></param>
        /// <param name="PeriodFromDate"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetStockLedgerOpeningStock(int OUId, string PeriodFromDate, LoginDTO LoginDTO)
        {
            // Takes no criteria and no paging values. The period start is passed as a string,
            // exactly as received.
            return MMReportsBLL.GetStockLedgerOpeningStock(OUId, PeriodFromDate, LoginDTO);
        }
        /// <summary>
        /// Method to GetDutyAbstract
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetDutyAbstract(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Type is passed through so the engine can choose the layout. This class never reads
            // it.
            return MMReportsBLL.GetDutyAbstract(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetDutyDocumentLevel
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetDutyDocumentLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same signature as the duty abstract call, but it goes to the document-level method.
            return MMReportsBLL.GetDutyDocumentLevel(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetMMPendingRegister
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMPendingRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Schedule-based pending register. The method below has the same parameters but goes
            // to a different engine method.
            return MMReportsBLL.GetMMPendingRegister(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        public string GetMMPendingRegisterWithoutSchedule(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same parameters as the pending register above, sent to the engine's variant that has
            // no schedule.
            return MMReportsBLL.GetMMPendingRegisterWithoutSchedule(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetMMHeadPendingRegister
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMHeadPendingRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument, unlike the other pending registers.
            return MMReportsBLL.GetMMHeadPendingRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetRateComparison
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetRateComparison(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            // Criteria and login come before the paging values, as in GetStockPositionDetail.
            return MMReportsBLL.GetRateComparison(Type, CriteriaDTO, LoginDTO, FirstNumber, MaxResult, Count);
        }
        /// <summary>
        /// Method to GetRateDifference
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetRateDifference(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Uses the usual order: Type, paging, criteria, login, Count.
            return MMReportsBLL.GetRateDifference(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetDocumentHistory
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetDocumentHistory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Takes no paging values and no Count flag. The engine decides how many rows come
            // back.
            return MMReportsBLL.GetDocumentHistory(CriteriaDTO, LoginDTO);
        }
        /// <summary>
        ///  Method to GetWhereUsedRegister
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetWhereUsedRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetWhereUsedRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to get GetScheduleWisePending
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetScheduleWisePending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetScheduleWisePending(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetItemWiseSummaryRegister
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetItemWiseSummaryRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Takes no paging values and no Count flag.
            return MMReportsBLL.GetItemWiseSummaryRegister(CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Method to Get GetMMHeadRegisterWithDetail
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMHeadRegisterWithDetail(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes Type first, like the other register-with-detail calls below.
            return MMReportsBLL.GetMMHeadRegisterWithDetail(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetMMHeadRegisterDetailWithSchedule
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMHeadRegisterDetailWithSchedule(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same shape as the call above, but it goes to the schedule variant.
            return MMReportsBLL.GetMMHeadRegisterDetailWithSchedule(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetMMHeadWithDetailAndChargesRegister
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMHeadWithDetailAndChargesRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument, unlike the two register-with-detail calls above.
            return MMReportsBLL.GetMMHeadWithDetailAndChargesRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetLoadMMPendingInDelivery
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Iscount"></param>
        /// <returns></returns>
        public string GetLoadMMPendingInDelivery(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            // The flag is named Iscount here. It fills the same position as Count in the other
            // methods.
            return MMReportsBLL.GetLoadMMPendingInDelivery(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Iscount);
        }
        /// <summary>
        /// Method to GetDrugSaleReport
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetDrugSaleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetDrugSaleReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>
        /// Method to get GetOBLARIOPrescriptionReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetOBLARIOPrescriptionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetOBLARIOPrescriptionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>
        /// Method to GetFittingStatusTrackReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetFittingStatusTrackReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetFittingStatusTrackReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to UpdateFittingStatus
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string UpdateFittingStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // An update goes through the same pooled engine as the reports, so it shares that
            // instance with report calls.
            return MMReportsBLL.UpdateFittingStatus(CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Method to GetMMHeadRegisterDetailWithProcessReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMHeadRegisterDetailWithProcessReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes Type first, like the other register-with-detail calls.
            return MMReportsBLL.GetMMHeadRegisterDetailWithProcessReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to UpdatePendingPOStatus
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string UpdatePendingPOStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // An update that is also routed through the pooled reporting engine.
            return MMReportsBLL.UpdatePendingPOStatus(CriteriaDTO, LoginDTO);
        }
        /// <summary>
        /// Method to StockAvaialbleForOpenSaleOrder
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string StockAvaialbleForOpenSaleOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Has no Count flag, so this call can only return rows.
            return MMReportsBLL.StockAvaialbleForOpenSaleOrder(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Method to GetMMPendingStatusReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMPendingStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetMMPendingStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetMMRegisterPartyWiseSummaryReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMRegisterPartyWiseSummaryReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // BizTransactionClassId comes before Type, as in the next two methods.
            return MMReportsBLL.GetMMRegisterPartyWiseSummaryReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>
        /// Method to GetMMPendingRegisterListReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMPendingRegisterListReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same argument order as the party-wise summary: class id, Type, paging, criteria,
            // login, Count.
            return MMReportsBLL.GetMMPendingRegisterListReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>
        /// Method to GetMMRegisterItemWiseReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetMMRegisterItemWiseReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same argument order as the two methods above.
            return MMReportsBLL.GetMMRegisterItemWiseReport(BizTransactionClassId, Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

        /// <summary>
        /// Method to GetWorkOrderStatusReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetWorkOrderStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetWorkOrderStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// GetWorkOrderSummaryReport
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetWorkOrderSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The only work-order call that takes Type.
            return MMReportsBLL.GetWorkOrderSummaryReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// GetWorkOrderListReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetWorkOrderListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetWorkOrderListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetSalesRegisterChargesWithDimension
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetSalesRegisterChargesWithDimension(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetSalesRegisterChargesWithDimension(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }
        /// <summary>
        /// Method to GetJPCWiseLotReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetJPCWiseLotReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Takes no Type argument.
            return MMReportsBLL.GetJPCWiseLotReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
        }

    }
}
