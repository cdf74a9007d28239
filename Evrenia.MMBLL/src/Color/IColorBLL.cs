/*
 * A single colour list lookup by criteria and login, returned as a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Color
{
    public interface IColorBLL
    {
        string GetSelectListColor(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}
