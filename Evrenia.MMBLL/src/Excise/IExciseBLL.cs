/*
 * Excise operations: a paged list with an optional IsCount flag, saving an excise record with an
 * int result, and reading register details by id.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Excise;

namespace Evrenia.MMBLL.Excise
{
    public interface IExciseBLL
    {
        string GetSelectListExcise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);//New
        int SaveExcise(ExciseDTO ExciseDTO, LoginDTO LoginDTO);//New
        string GetExciseRegisterDetails(int ExciseRegisterId, LoginDTO LoginDTO);
    }
}
