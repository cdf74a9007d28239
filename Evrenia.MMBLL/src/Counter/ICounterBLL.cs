/*
 * Two counter list lookups, both taking criteria and login and returning strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Counter
{
    public interface ICounterBLL
    {
        string GetSelectListCounter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string CounterSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
