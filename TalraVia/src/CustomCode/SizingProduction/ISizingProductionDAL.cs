/*
 * Sizing production data access. It covers a list for one WorkCenterId, a paged report with an
 * optional Count flag, batch and machine updates keyed by plain ids, and quantities for one
 * IndentDetailId. The two update methods return a string and take no LoginDTO, unlike the read
 * methods.
 */
using TalraVia.DTO.SizingProduction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections.Generic;

namespace TalraVia.CustomCode.SizingProduction
{
    /// <summary>
    /// Interface class for SizingProductionDAL
    /// </summary>
    public interface ISizingProductionDAL
    {
        /// <summary>
        /// Get SizingProductionDTO List on WorkCenterId
        /// </summary>
        /// <returns>List<SizingProductionDTO></returns>
        List<SizingProductionDTO> GetSizingProductionListOnWorkCenter(int WorkCenterId, LoginDTO LoginDTO);

        /// <summary>
        /// Get SizingProductionReport List  
        /// </summary>
        /// <returns>List<SizingProductionReportDTO></returns>
        List<SizingProductionReportDTO> SizingProductionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Same signatures as UpdateBatch and UpdateMachine on IWarpingProductionDAL.
        /// </summary>
        string UpdateBatch(int BeamLotId, int BeamId, string StickerNumber);
        string UpdateMachine(int MachineId);

        List<SizingProductionQuantityDTO> GetIndentQuantityForSizingProduction(int IndentDetailId, LoginDTO LoginDTO);
    }
}
