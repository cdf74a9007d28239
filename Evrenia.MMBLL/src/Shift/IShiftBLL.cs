/*
 * Declares one operation that returns the shift selection list as a string for the given criteria
 * and login.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Shift
{
    public interface IShiftBLL
    {
        string GetSelectListShift(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
