/*
 * ECR upkeep and reporting: save returning a string, delete returning a bool, a paged list, and
 * ECR, ECN and where-used reports.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ECR;

namespace Evrenia.MMBLL.ECRBLL
{
    public interface IECRBLL
    {
        string Save(ECRDTO ECRDTO, LoginDTO LoginDTO);
        bool Delete(int ECRId, LoginDTO LoginDTO);
        string GetSelectListECR(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);
        /// <summary>
        /// This report and GetECNReport take a paging window but no count flag, unlike the list and
        /// the where-used report.
        /// </summary>
        string GetECRReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetECNReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetWhereUsedECRECNReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
