using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.Stock
{
    /// <summary>
    /// Stock position reads, update and reports. Several members put the paging arguments after
    /// LoginDTO instead of before CriteriaDTO.
    /// </summary>
    public interface IStockPositionDAL
    {
        /// <summary>
        /// Paging order matches GetStockPositionDetail, with FirstNumber and MaxResult after
        /// LoginDTO.
        /// </summary>
        List<StockPositionVendorReportDTO> GetStockVendorReport(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false);

    }
}
