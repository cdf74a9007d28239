/*
 * Declares three MRP action queries that all take FirstNumber, MaxResult, CriteriaDTO, LoginDTO
 * and an optional Count. GetMRPRUNWITHAction and GETMRPRunWithActionNew have identical signatures
 * and both return MRPRunWithActionReportDTO lists.
 */
namespace TalraVia.CustomCode.MRPRun
{
    using System.Collections.Generic;

    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.MRPRun;

    public interface IMRPActionDAL
    {
        List<MRPActionDetailReportDTO> GetMRPActionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<MRPRunWithActionReportDTO> GetMRPRUNWITHAction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<MRPRunWithActionReportDTO> GETMRPRunWithActionNew(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
