/*
 * Warping production contract. It covers an unpaged report and a work-center list filtered by
 * CriteriaDTO, a paged beam stock report, batch and machine updates by id, and quantities for one
 * IndentDetailId returned as IndentDetailDTO from the Indent namespace.
 */
using TalraVia.DTO.WarpingProduction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections.Generic;
using System.Net.WebSockets;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.WarpingProduction
{
    /// <summary>
    /// Interface class for WarpingProductionDAL
    /// </summary>
    public interface IWarpingProductionDAL
    {
        /// <summary>
        /// Get WarpingProductionReport List  
        /// </summary>
        /// <returns>List<WarpingProductionReportDTO></returns>
        List<WarpingProductionReportDTO> WarpingProductionReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Get WarpingProductionDTO List on WorkCenterId
        /// </summary>
        /// <returns>List<WarpingProductionDTO></returns>
        List<WarpingProductionDTO> GetWarpingProductionListOnWorkCenter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Count has no default here, so every caller must pass it. This differs from the paged
        /// reports in the stock contracts.
        /// </summary>
        List<WarpingBeamStockReportDTO> WarpingBeamStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count);

        string UpdateBatch(int BeamLotId,int BeamId, string StickerNumber);
        string UpdateMachine(int MachineId);

        List<IndentDetailDTO> GetIndentQuantityForWarpProduction(int IndentDetailId, LoginDTO LoginDTO);
    }
}
