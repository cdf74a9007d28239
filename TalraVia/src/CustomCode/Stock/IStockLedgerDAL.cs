/*
 * Stock ledger reporting contract. Most report methods share one shape: FirstNumber and MaxResult
 * for paging, a CriteriaDTO for filters, the caller's LoginDTO, and a Count flag that defaults to
 * false. Some put one or two int selectors ahead of these. The exceptions are the ledger delete,
 * the opening-stock lookup, the posted-cost query and the non-transacted batch posting, which take
 * plain ids, dates or criteria without paging.
 */
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using System.Collections.Generic;

namespace TalraVia.CustomCode.Stock
{
    public interface IStockLedgerDAL
    {
        /// <summary>
        /// Deletion is keyed by business transaction type, object type and object id together. It
        /// takes no LoginDTO and reports its outcome as a string, not a bool.
        /// </summary>
        string DeleteStockLedgerDetails(int BizTransactionTypeId, int ObjectTypeId, int ObjectId);
        List<StockLedgerReportDTO> GetStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Opening-stock lookup for one OUId, with the period start passed as a string rather than
        /// a DateTime. It has no paging and no CriteriaDTO.
        /// </summary>
        List<StockLedgerReportDTO> GetStockLedgerOpeningStock(int OUId, string PeriodFromDate, LoginDTO LoginDTO);
        /// <summary>
        /// Type is an int selector placed before the paging arguments. The same pattern appears in
        /// the level 2, level 3, abstract, follow-up, LOT mandrel, lot-and-pack, LOT-and-item and
        /// dimension-wise methods.
        /// </summary>
        List<StockLedgerSummaryReportDTO> GetStockLedgerSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns Poco ProductCost entities rather than a DTO, which is why this file imports
        /// TalraVia.Poco.
        /// </summary>
        IList<ProductCost> GetPostedCost(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// These three return IList rather than List, so callers can rely only on IList members.
        /// </summary>
        IList<StockValuationDTO> GetStockValuation(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        IList<ABCReportDTO> GetABCStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        IList<AllocationWiseStockLedgerAbstractDTO> GetAllocationWiseStockLedgerAbstract(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<ItemStockLedgerReportDTO> GetItemStockLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<StockLedgerAbstractReportDTO> GetStockLedgerAbstractDetailNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<StockLedgerSummaryLevel3DTO> GetStockLedgerLevel3(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<StockLedgerSummaryLevel2DTO> GetStockLedgerLevel2(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<StockLedgerPeriodicReportDTO> GetStockLedgerAbstractPeriodic(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<PhysicalVsActualStockDTO> GetPhysicalvsActualStock(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<FollowupAndBinnumberWiseDTO> GetFollowupAndBINNumberWiseStock(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<GodownStockReportDTO> GetGoDownStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes two selectors, ReportType and PeriodType, both before FirstNumber. It is the only
        /// method in this contract with more than one.
        /// </summary>
        List<DayWiseItemStockLedgerDTO> GetDayWiseItemStockLedger(int ReportType, int PeriodType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<LOTMandrelReportDTO> GetLOTMandrelReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns bool and takes an OuId and a NoOfDays count instead of a CriteriaDTO. It is the
        /// only posting operation in this contract.
        /// </summary>
        bool BatchPostingForNonTransactedItem(int OuId, int NoOfDays, LoginDTO LoginDTO);
        List<StockLedgerWithLotandPackDTO> GetStockLedgerWithLotandPack(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<BatchWiseStockLedgerReportDTO> GetBatchWiseStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<LotWisePhysicalVsActualDTO> GetLotWisePhysicalVsActual(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<LOTAndItemWiseLotBasedSummaryDTO> GetLOTAndItemWiseLotBasedSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<LotBreakUpCostReportDTO> GetLotBreakUpCostReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<LotAndStockMismatchReportDTO> GetLotAndStockMismatchReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<StockWithLoosePackReportDTO> GetStockWithLoosePackReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<PutAwayPendingPutAwayDTO> GetPutAwayAndPendingPutAway(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<PhysicalStockWithLotAndPackDTO> GetPhysicalStockWithLotPack(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// The last of the Type-selected reports, with the full paged shape and Count defaulting to
        /// false.
        /// </summary>
        List<DimensionWiseStockSummaryDTO> GetDimensionWiseStockSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


    }
}
