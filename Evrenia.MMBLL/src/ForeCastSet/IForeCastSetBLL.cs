/*
 * Exposes one select list of forecast sets, filtered by a CriteriaDTO and returned as a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.ForeCastSet
{
    public interface IForeCastSetBLL
    {
        string GetSelectListForeCastSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
