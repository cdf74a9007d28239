/*
 * Declares product-cost data access: a paged register report selected by an integer Type, and two
 * paged ProductCostDTO loads, one keyed by CostAnalysisId and one by criteria. The loads name
 * their start FromNumber rather than FirstNumber, and every method's Count flag defaults to false.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ProductCost;

namespace TalraVia.CustomCode.ProductCostDAL
{
    public interface IProductCostDAL
    {
        List<ProductCostRegisterReportDTO> GetProductCostRegisterReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<ProductCostDTO> GetProductCost(int CostAnalysisId, int FromNumber, int MaxResult, LoginDTO LoginDTO, bool Count = false);
        List<ProductCostDTO> LoadDataForProductCost(CriteriaDTO CriteriaDTO, int FromNumber, int MaxResult, LoginDTO LoginDTO, bool Count = false);
    }
}
