/*
 * One diecut list lookup by criteria and login, returned as a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Diecut
{
    public interface IDiecutBLL
    {
        string GetSelectListDiecut(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}
