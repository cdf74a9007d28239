/*
 * One select-list query for MaterialGroup takes criteria and login and returns a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MaterialGroup
{
    public interface IMaterialGroupBLL
    {
        string GetSelectListMaterialGroup(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
