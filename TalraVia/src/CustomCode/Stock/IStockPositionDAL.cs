/*
 * Stock position contract covering the reading and updating of position records, plus many paged
 * reports. GetStockPosition is overloaded. One form takes and returns StockPositionDTO, and the
 * other is a paged report with a Type selector. The record-level get and update accept an optional
 * IGenericLazyLoadingFrameDAL that defaults to null.
 */
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.Stock
{
    public interface IStockPositionDAL
    {
        List<StockPositionDTO> GetStockPosition(StockPositionDTO StockPositionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null);
        /// <summary>
        /// Returns bool rather than a string and accepts the same optional GenericLazy as the
        /// record-level get above.
        /// </summary>
        bool UpdateStockPosition(StockPositionDTO StockPositionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null);
        List<StockPositionDTO> GetStockPositionQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<StockPositionReportDTO> GetStockPosition(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Method to Get Stock Position Detail Report
        /// </summary>
        List<StockPositionDetailReportDTO> GetStockPositionDetail(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false);

        /// <summary>
        /// Unpaged lookup by a single ItemId. It returns StockPositionDTO rows rather than a report
        /// DTO.
        /// </summary>
        List<StockPositionDTO> GetStockPositionItemWhereUsed(int ItemId, LoginDTO LoginDTO);
        IList<NonMovingReportDTO> GetNonMovingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<LotWiseStockReportDTO> GetLotWiseStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns a string instead of a DTO list. Like GetStockPositionDetail and
        /// GetStockVendorReport, it places FirstNumber and MaxResult after LoginDTO rather than
        /// before the CriteriaDTO.
        /// </summary>
        string GetDaySaleInventoryTrend(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false);
        List<DaySalesInventoryReportDTO> GetDaySalesInventoryPosition(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<MonthWiseStockLedgerReportDTO> GetMonthWiseStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<BatchWiseRegisterReportDTO> GetBatchWiseRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<LineWiseLotStockReportDTO> GetLineWiseLotStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Argument order differs from the neighbouring reports: Type, CriteriaDTO and LoginDTO
        /// come first, and paging comes last.
        /// </summary>
        List<StockPositionVendorReportDTO> GetStockVendorReport(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false);
        List<OverallStockItemViewReportDTO> GetOverallStockViewReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<LocationandNonLocationStockDTO> GetLocationandNONLocationStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
