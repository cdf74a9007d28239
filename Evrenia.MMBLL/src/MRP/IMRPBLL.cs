/*
 * One select-list query for MRP takes criteria and login and returns a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MRP;

namespace Evrenia.MMBLL.MRP
{
    public interface IMRPBLL
    {
        string GetSelectListMRP(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
