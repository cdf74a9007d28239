/*
 * Count upkeep: list by criteria, save of an MCountDTO returning an int, and delete by id
 * returning a bool.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Count;

namespace Evrenia.MMBLL.Count
{
    public interface ICountBLL
    {
        string GetSelectListCount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        int Save(MCountDTO CountDTO, LoginDTO LoginDTO);//New
        bool Delete(int CountId, LoginDTO LoginDTO);//New
    }
}
