/*
 * Exposes one select list of inspection areas, filtered by a CriteriaDTO and returned as a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.InspectionArea
{
    public interface IInspectionAreaBLL
    {
        string GetSelectListInspectionArea(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
