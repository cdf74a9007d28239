/*
 * One defect list lookup by criteria and login, returned as a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Defect
{
    public interface IDefectBLL
    {
        string GetSelectListDefect(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}
