/*
 * Declares ECR data access. There are six string-returning deletes, one keyed by a drill-down id
 * and the rest by an ECR id, and three reports for ECR, ECN and where-used rows that take
 * FirstNumber and MaxResult.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.ECR;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.ECR
{
    public interface IECRDAL
    {
     
        string DeleteECRDetail(int DrillDownId, LoginDTO LoginDTO);
        string DeleteECRItem(int ECRId, LoginDTO LoginDTO);
        string DeleteECRImpact(int ECRId, LoginDTO LoginDTO);
        string DeleteECRStock(int ECRId, LoginDTO LoginDTO);
        string DeleteECRDetailforECR(int ECRId, LoginDTO LoginDTO);
        string DeleteECR(int ECRId, LoginDTO LoginDTO);
        List<ECRECNReportDTO> GetECRReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<ECRECNReportDTO> GetECNReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Only this report takes the optional Count flag; the ECR and ECN reports share
        /// ECRECNReportDTO.
        /// </summary>
        List<WhereUsedECRECNReportDTO> GetWhereUsedECRECNReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
