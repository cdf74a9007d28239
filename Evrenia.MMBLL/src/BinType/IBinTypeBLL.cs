/*
 * One paged bin-type lookup that takes a window, criteria and login, with an optional IsCount flag
 * that defaults to false.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.BinType
{
    public interface IBinTypeBLL
    {
        string GetSelectListBinType(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);//New
    }
}
