/*
 * Exposes one paged gate entry register query that takes an integer Type selector, paging bounds,
 * a CriteriaDTO and a Count flag that defaults to false.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.GateEntryRegister
{
    public interface IGateEntryRegisterReportBLL
    {
        string GetGateEntryRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
