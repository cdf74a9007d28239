/*
 * Declares standard operations: save, get and delete all return strings, as does a paged selection
 * list.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Standard;

namespace Evrenia.MMBLL.Standard
{
    public interface IStandardBLL
    {
        string SaveStandard(StandardDTO StandardDTO, LoginDTO LoginDTO);
        string GetStandard(int StandardId, LoginDTO LoginDTO);
        /// <summary>
        /// Returns a string rather than a bool, so callers must read its text to learn the outcome.
        /// </summary>
        string DeleteStandard(int StandardId, LoginDTO LoginDTO);

        string GetSelectListStandard(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO);
    }
}
