/*
 * A single select-list query for MprocessGroup is paged by FirstNumber and MaxResult and returns a
 * string. IsCount is false when omitted.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MProcessGroup
{
    public interface IMProcessGroupBLL
    {
        string GetSelectListMprocessGroup(int FirstNumber,int MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO, bool IsCount = false);
    }
}
