/*
 * One cycle class list lookup by criteria and login, returned as a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.CycleClass
{
    public interface ICycleClassBLL
    {
        string GetSelectListCycleClass(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}
