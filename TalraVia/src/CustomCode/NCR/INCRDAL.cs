/*
 * Declares the NCR data-access contract: a detail delete by NCRId, a document picklist, a report
 * with an optional Count flag, and a picklist taking FirstNumber and MaxResult without one.
 */
namespace TalraVia.CustomCode.NCR
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlClient;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.NCR;

    #endregion

    /// <summary>
    /// Inteface for NCR Master DAL.
    /// </summary>
    public interface INCRDAL
    {
        /// <summary>
        /// Deletes The NCRDetail
        /// </summary>
        /// <param name="NCRId">Returns NCRId.</param>
        string DeleteNCRDetail(int NCRId);

        /// <summary>
        /// Returns IList and takes no range arguments, so its size depends only on the criteria.
        /// </summary>
        IList<DoumentPicklistDTO> GetDocumentId(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<NCRReportDTO> GetNCRReportDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<NCRPicklistDTO> NcrPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
