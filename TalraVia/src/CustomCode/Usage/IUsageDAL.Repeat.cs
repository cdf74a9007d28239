/*
 * Usage detail queries: a paged list with an optional Count flag, and a paged export variant.
 */
using TalraVia.DTO.Usage;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections.Generic;

namespace TalraVia.CustomCode.Usage
{
    /// <summary>
    /// Interface class for UsageDAL
    /// </summary>
    public interface IUsageDAL
    {
        /// <summary>
        /// Get LoadUsageDetail List  
        /// </summary>
        /// <returns>List<LoadUsageDetailDTO></returns>
        List<LoadUsageDetailDTO> GetLoadUsageDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// The export form takes the same paging and criteria arguments as the list. It has no
        /// Count parameter and returns LoadUsageExportDetailDTO rows.
        /// </summary>
        List<LoadUsageExportDetailDTO> GetLoadUsageExportDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
