/*
 * Exposes two select-list queries, one for forecasts and one for forecast versions, each filtered
 * by a CriteriaDTO and returned as a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.ForeCast
{
    public interface IForeCastBLL
    {
        string GetSelectListForeCast(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetSelectListForeCastVersion(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
