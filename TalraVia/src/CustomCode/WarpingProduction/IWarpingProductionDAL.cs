/*
 * Declares warping production data access: two methods return UPDATE statement text for a batch
 * and a machine counter, others read remaining indent quantity, work-center lists and reports, and
 * ApplyDateAndId adds criteria to query text.
 */
using System.Collections.Generic;
using TalraVia.DTO.WarpingProduction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.WarpingProduction
{
   public interface IWarpingProductionDAL
    {
       string UpdateBatch(int BeamLotId, int BeamId,string StickerNumber);
       string UpdateMachine(int MachineId);
       List<DTO.Indent.IndentDetailDTO> GetIndentQuantityForWarpProduction(int IndentDetailId, LoginDTO LoginDTO);
       List<WarpingProductionDTO> GetWarpingProductionListOnWorkCenter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
       string ApplyDateAndId(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
       List<WarpingProductionReportDTO> WarpingProductionReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
       /// <summary>
       /// With Count true the implementation returns one item carrying only the total row count
       /// instead of a page of rows.
       /// </summary>
       List<WarpingBeamStockReportDTO> WarpingBeamStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
