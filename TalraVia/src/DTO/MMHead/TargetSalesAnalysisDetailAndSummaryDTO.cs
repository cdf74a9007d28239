/*
 * Bundles two lists of TargetSalesAnalysisDTO rows, one for detail and one for summary, under a
 * ReportPaginationDTO base. Both lists are null until assigned, so readers must check them before
 * iterating.
 */
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class TargetSalesAnalysisDetailAndSummaryDTO : ReportPaginationDTO
    {
        List<TargetSalesAnalysisDTO> targetsalesanalysisdetaildtos;
        List<TargetSalesAnalysisDTO> targetsalesanalysissummarydtos;
        public List<TargetSalesAnalysisDTO> TargetSalesAnalysisDetailDTOs { get => targetsalesanalysisdetaildtos; set => targetsalesanalysisdetaildtos = value; }
        public List<TargetSalesAnalysisDTO> TargetSalesAnalysisSummaryDTOs { get => targetsalesanalysissummarydtos; set => targetsalesanalysissummarydtos = value; }
    }
}
