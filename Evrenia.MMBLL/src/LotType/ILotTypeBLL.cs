/*
 * Declares a single lookup that returns a lot-type select list as a string for the given criteria
 * and login.
 */
#region Using Directives
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
#endregion

namespace Evrenia.MMBLL.LotType
{
    public interface ILotTypeBLL
    {
        string GetSelectListLotType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
