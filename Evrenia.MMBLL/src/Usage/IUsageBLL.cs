/*
 * Declares usage save, a paged select list with IsCount, fetch by UsageId, and detail load, export
 * and import, each returning a string.
 */
using TalraVia.DTO.Usage;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.ServiceModel;

namespace Evrenia.MMBLL.Usage
{
    public interface IUsageBLL
    {
        [OperationContract]
        string SaveUsage(UsageDTO UsageDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetSelectListUsage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        [OperationContract]
        string GetUsage(int UsageId, LoginDTO LoginDTO);

        /// <summary>
        /// The detail load, like the export below, takes paging and criteria but has no Count flag.
        /// </summary>
        [OperationContract]
        string GetLoadUsageDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string ExportUsageDetailToExcel(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Import takes a CmsId string plus a UsageDTO passed as TempUsageDTO, instead of criteria
        /// or paging.
        /// </summary>
        [OperationContract]
        string ImportUsageDetailToExcel(string CmsId, UsageDTO TempUsageDTO, LoginDTO LoginDTO);

    }
}
