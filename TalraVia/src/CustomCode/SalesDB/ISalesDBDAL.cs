using TalraVia.DTO.SalesDB;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections.Generic;

namespace TalraVia.CustomCode.SalesDB
{
    /// <summary>
    /// Interface class for SalesDBDAL
    /// </summary>
    public interface ISalesDBDAL
    {
        /// <summary>
        /// Get GetSalesDetails List  
        /// </summary>
        /// <returns>List<SalesDetailDTO></returns>
        List<SalesDetailDTO> GetSalesDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Get OULevel Details List 
        /// </summary> 
        /// <returns>List<OULevelDTO></returns>
        List<OULevelDTO> GetOULevelDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// Returns a single SalesSummaryDTO rather than a list, unlike the other members of this
        /// interface.
        /// </summary>
        SalesSummaryDTO GetSalesDashboardDTO(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

    }
}
