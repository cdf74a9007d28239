/*
 * Pending-document reports are declared here: a pending schedule query that takes only criteria
 * and login, and two reports paged by FirstNumber and MaxResult. All three return a string and
 * take no count flag.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MMReports
{
    public interface IPendingDocumentBLL
    {
        string GetPendingSchedule(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetPendingSalesAnalysis(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetPendingAllocationSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
