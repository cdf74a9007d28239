using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using System.Collections.Generic;

namespace TalraVia.CustomCode.Stock
{
    /// <summary>
    /// Stock ledger reports. Most paged members share the (FirstNumber, MaxResult, CriteriaDTO,
    /// LoginDTO, Count) shape; Count defaults to false.
    /// </summary>
    public interface IStockLedgerDAL
    {
        List<StockLedgerAbstractReportDTO> GetStockLedgerAbstractDetailNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<StockLedgerSummaryLevel3DTO> GetStockLedgerLevel3(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<GodownStockReportDTO> GetGoDownStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


    }
}
