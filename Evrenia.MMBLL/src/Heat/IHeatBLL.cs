/*
 * Declares heat record operations: save, fetch and delete by HeatId, a paged select list whose
 * IsCount flag defaults to false, and a criteria-filtered picklist. SaveHeat returns a string
 * rather than an id.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Heat;

namespace Evrenia.MMBLL.Heat
{
    public interface IHeatBLL
    {
        string SaveHeat(HeatDTO HeatDTO, LoginDTO LoginDTO);
        string GetSelectListHeat(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);
        string GetHeat(int HeatId, LoginDTO LoginDTO);
        bool DeleteHeat(int HeatId, LoginDTO LoginDTO);
        string HeatLaddelPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
