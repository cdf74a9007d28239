/*
 * Exemption upkeep: a paged list with an optional IsCount flag, fetch by id, and save. All three
 * return strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Exemption;

namespace Evrenia.MMBLL.Exemption
{
    public interface IExemptionBLL
    {
        string GetSelectListExemption(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);//New
        string GetExemption(int ExemptionId, LoginDTO LoginDTO);//New
        string SaveExemption(ExemptionDTO ExemptionDTO, LoginDTO LoginDTO);//New
    }
}
