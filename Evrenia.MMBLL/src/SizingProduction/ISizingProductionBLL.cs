/*
 * Declares sizing-production operations. Save takes a SizingProductionDTO and returns an int. The
 * lookups by indent-detail id or work-center id return strings, as do the list and the report.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.SizingProduction;

namespace Evrenia.MMBLL.SizingProduction
{
    public interface ISizingProductionBLL
    {
        int Save(SizingProductionDTO SizingProductionDTO, LoginDTO LoginDTO);

        string GetSelectListSizingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetIndentQuantityForSizingProduction(int IndentDetailId, LoginDTO LoginDTO);

        string GetSizingProductionListOnWorkCenter(int WorkCenterId, LoginDTO LoginDTO);
        /// <summary>
        /// The only member here with FirstNumber, MaxResult and the optional Count flag.
        /// </summary>
        string SizingProductionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
