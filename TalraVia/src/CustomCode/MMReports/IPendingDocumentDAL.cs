/*
 * Declares pending-document reports; every method takes a CriteriaDTO and a LoginDTO and returns a
 * typed list of report rows.
 */
using System.Collections.Generic;
using Login = Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MMReports;

namespace TalraVia.CustomCode.MMReports
{
    using Criteria = Evrenia.FrameworkDAL.DTO.Criteria;
    public interface IPendingDocumentDAL
    {
        /// <summary>
        /// Unlike the two methods below, this one takes no FirstNumber or MaxResult arguments.
        /// </summary>
        List<PendingScheduleReportDTO> GetPendingSchedule(Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);

        List<PendingAnalysisDTO> GetPendingSalesAnalysis(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);

        List<PendingAllocationSummaryReportDTO> GetPendingAllocationSummaryReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);
    }
}
