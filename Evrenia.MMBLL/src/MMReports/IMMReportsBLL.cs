/*
 * MM reports are declared here: stock position and ledger, duty, pending, rate, register, work
 * order and several other reports, plus two status updates. Every method returns a string. Most
 * reports take a FirstNumber and MaxResult paging pair with CriteriaDTO and LoginDTO and end with
 * an optional bool that defaults to false. That bool is named Count in most of them.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MMReports
{
    public interface IMMReportsBLL
    {
        string GetStockPosition(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// The argument order differs from GetStockPosition: CriteriaDTO and LoginDTO come before
        /// FirstNumber and MaxResult. Positional calls therefore cannot be copied between the two
        /// unchanged.
        /// </summary>
        string GetStockPositionDetail(int Type,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,int FirstNumber, int MaxResult, bool Count = false);
        string GetStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// There is no paging and no criteria. The period start arrives as a string rather than a
        /// DateTime, so nothing in the signature fixes its format.
        /// </summary>
        string GetStockLedgerOpeningStock(int OUId, string PeriodFromDate, LoginDTO LoginDTO);
        string GetDutyAbstract(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetDutyDocumentLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetMMPendingRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetMMPendingRegisterWithoutSchedule(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetMMHeadPendingRegister(int FirstNumber,
         int MaxResult,
         CriteriaDTO CriteriaDTO,
         LoginDTO LoginDTO,
         bool Count = false);
        /// <summary>
        /// Like GetStockPositionDetail, this puts the paging pair after LoginDTO, while
        /// GetRateDifference on the next line puts it first.
        /// </summary>
        string GetRateComparison(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,int FirstNumber, int MaxResult, bool Count = false);
        string GetRateDifference(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Only criteria and login are taken, with no paging pair or count flag.
        /// </summary>
        string GetDocumentHistory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetWhereUsedRegister(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        string GetScheduleWisePending(int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        string GetItemWiseSummaryRegister(CriteriaDTO CriteriaDTO,
                LoginDTO LoginDTO);
        string GetMMHeadRegisterWithDetail(int Type,int FirstNumber,
        int MaxResult,
        CriteriaDTO CriteriaDTO,
        LoginDTO LoginDTO,
        bool Count = false);

        string GetMMHeadRegisterDetailWithSchedule(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetMMHeadWithDetailAndChargesRegister(int FirstNumber,
       int MaxResult,
       CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO,
       bool Count = false);

        /// <summary>
        /// The trailing flag here is spelled Iscount, so named arguments must use that spelling
        /// rather than Count.
        /// </summary>
        string GetLoadMMPendingInDelivery(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);


        string GetDrugSaleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetOBLARIOPrescriptionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetFittingStatusTrackReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// These two updates take only criteria and login and, like the reports, return a string
        /// rather than a bool.
        /// </summary>
        string UpdateFittingStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string UpdatePendingPOStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetMMHeadRegisterDetailWithProcessReport(int Type, int FirstNumber,
       int MaxResult,
       CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO,
       bool Count = false);

        /// <summary>
        /// There is a paging pair but no trailing count flag, unlike the pending and register
        /// reports around it.
        /// </summary>
        string StockAvaialbleForOpenSaleOrder(int FirstNumber,
      int MaxResult,
      CriteriaDTO CriteriaDTO,
      LoginDTO LoginDTO);
        string GetMMPendingStatusReport(int FirstNumber,
     int MaxResult,
     CriteriaDTO CriteriaDTO,
     LoginDTO LoginDTO,
     bool Count = false);

        /// <summary>
        /// These three reports add a leading BizTransactionClassId before Type and the usual
        /// paging, criteria, login and Count parameters.
        /// </summary>
        string GetMMRegisterPartyWiseSummaryReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetMMPendingRegisterListReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetMMRegisterItemWiseReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetWorkOrderStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetWorkOrderSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetWorkOrderListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetSalesRegisterChargesWithDimension(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetJPCWiseLotReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
