/*
 * Contract for building a work center select list from filter criteria, returned as a string.
 */
using TalraVia.DTO.WorkCenter;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.WorkCenter
{
    public interface IWorkCenterBLL
    {
        string GetSelectListWorkCenter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
