/*
 * Declares the stock ledger business contract: save, delete and posting operations that return
 * bool, and many report queries that return string. The saves and the delete can take an
 * IGenericLazyLoadingFrameDAL from the caller, so the work runs on the caller's data-access
 * instance. Most report methods share one shape: FirstNumber and MaxResult, a CriteriaDTO, the
 * LoginDTO, and a Count flag defaulting to false. Members marked OperationContract form the
 * WCF-facing surface. The unmarked ones are reached only through direct calls on an
 * implementation.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Login;
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Stock
{
    /// <summary>
    /// The two StockLedgerSave overloads differ by a leading BizTransactionTypeId. A call with only
    /// a list and a LoginDTO binds to the first, where omitted arguments become StockTag 0,
    /// StockPostType 2, WipPosting 1, IssueType 2 and GenericDal null. The second overload requires
    /// GenericDal and defaults IsUpdate to false.
    /// </summary>
    public interface IStockLedgerBLL
    {
        /// <summary>
        /// Save StockLedgerDTO
        /// </summary>
        /// <param name="StockLedgerDTOs">IList<StockLedgerDTO></param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>bool</returns>
        [OperationContract]
        bool StockLedgerSave(List<StockLedgerDTO> StockLedgerDTOs, LoginDTO LoginDTO, int StockTag = 0, int StockPostType = 2, int WipPosting = 1, int IssueType = 2, IGenericLazyLoadingFrameDAL GenericDal = null);

        /// <summary>
        /// save StockLedger with TypeId
        /// </summary>
        /// <param name="BizTransactionTypeId"></param>
        /// <param name="StockLedgerDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        bool StockLedgerSave(int BizTransactionTypeId, List<StockLedgerDTO> StockLedgerDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, bool IsUpdate = false);

        /// <summary>
        /// Identifies what to remove by transaction type, object type and object id rather than by
        /// DTOs. It has no OperationContract attribute, so it is invoked directly with a
        /// caller-supplied GenericDal.
        /// </summary>
        bool StockDelete(int BizTransactionTypeId, int ObjectTypeId, int ObjectId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
       
        /// <summary>
        /// Takes nothing but the LoginDTO, so which ledger entries get posted is decided by the
        /// implementation from the session alone. Neither this method nor the next carries
        /// OperationContract.
        /// </summary>
        bool StockLedegrToStockPostitionPostingAsynchronousCalling(LoginDTO LoginDTO);
        bool StockLedegrFreshPostingAsynchronousCalling(LoginDTO LoginDTO);
        /// <summary>
        /// Scopes the batch repost by one ItemId and a FromDate to ToDate range passed as long
        /// values. IsStockValuation is an int rather than a bool, so callers pass a number.
        /// </summary>
        bool StockBatchFreshPostingAsynchronousCalling(int ItemId, int IsStockValuation, long FromDate, long ToDate, LoginDTO LoginDTO);

        /// <summary>
        /// Type precedes FirstNumber and MaxResult here and in the other Type-taking reports. The
        /// result comes back as a single string rather than typed DTOs, so callers must parse it
        /// themselves.
        /// </summary>
        [OperationContract]
        string GetStockLedgerSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count=false);

        /// <summary>
        /// Takes item rows as ItemListForStockDTO, the same type that IStockLib.ItemListForStock
        /// returns, so a list produced there can be passed straight in.
        /// </summary>
        [OperationContract]
        bool StockLedgerAndPositionSave(int BizTransactionTypeId, List<TalraVia.DTO.Item.ItemListForStockDTO> ItemListForStockDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);

        [OperationContract]
        string GetStockValuation(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetABCStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetAllocationWiseStockLedgerAbstract(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetItemStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetStockLedgerAbstractDetailNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetStockLedgerLevel3(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetStockLedgerLevel2(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetStockLedgerAbstractPeriodic(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetPhysicalvsActualStock(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetFollowupAndBINNumberWiseStock(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetGoDownStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes two selectors, ReportType and PeriodType, ahead of the paging arguments, instead
        /// of the single Type used by the other reports.
        /// </summary>
        [OperationContract]
        string GetDayWiseItemStockLedger(int ReportType, int PeriodType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Has no CriteriaDTO: its scope is one OuId plus a NoOfDays count. It is not marked
        /// OperationContract.
        /// </summary>
        bool BatchPostingForNonTransactedItem(int OuId, int NoOfDays, LoginDTO LoginDTO);

        [OperationContract]
        string GetLOTMandrelReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetStockLedgerWithLotandPack(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Performs posting work yet returns a string, and takes no paging arguments, only criteria
        /// and login.
        /// </summary>
        [OperationContract]
        string DayWiseStockBatchPosting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetBatchWiseStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        [OperationContract]
        string GetLotWisePhysicalVsActual(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Not paged: all input comes through the criteria and the login.
        /// </summary>
        [OperationContract]
        string GetSalesOrderForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        [OperationContract]
        string GetLOTAndItemWiseLotBasedSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        [OperationContract]
        string GetLotBreakUpCostReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        [OperationContract]
        string GetLotAndStockMismatchReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetStockWithLoosePackReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        [OperationContract]
        string GetPutAwayAndPendingPutAway(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes a list of PhysicalStockUpdateDTO and reports its outcome as a string, rather than
        /// the bool the ledger save methods return.
        /// </summary>
        [OperationContract]
        string PhysicalStockUpdate(List<TalraVia.DTO.Stock.PhysicalStockUpdateDTO> PhysicalStockUpdateDTOs, LoginDTO LoginDTO);
        [OperationContract]
        string GetPhysicalStockWithLotPack(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Lacks OperationContract, unlike the other paged reports in this interface.
        /// </summary>
        string GetDimensionWiseStockSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
