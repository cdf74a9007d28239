/*
 * Declares cost operations: two bool-returning triggers keyed by CostAnalysisId, a list save, a
 * delete by ProductCostId, a method taking only a LoginDTO, and several paged reports. The paged
 * methods take an offset and a page size. GetProductCost and LoadDataForProductCost name the
 * offset FromNumber instead of FirstNumber and place it differently among their parameters.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ProductCost;

namespace Evrenia.MMBLL.ProductCost
{
    public interface IProductCostBLL
    {
        #region Cost Analysis Posting Async Call

        bool ProductCostPostgAsyncCalling(int CostAnalysisId, LoginDTO LoginDTO);

        #endregion

        #region Product Cost Report
        /// <summary>
        /// Unlike the other paged methods here, it has no Count flag.
        /// </summary>
        string ProductCostReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #endregion

        #region Production Material Usage Cost Report

        string GetProductionMaterialUsageCostReport(
            int FirstNumber,
            int MaxResult,
            CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO,
            bool Count = false);

        #endregion

        #region Product Cost Register Report
        /// <summary>
        /// Type precedes the paging arguments, as in
        /// PCostHeaderNormalNestingDetailAndSummaryReport.
        /// </summary>
        string GetProductCostRegisterReport(
            int Type,
            int FirstNumber,
            int MaxResult,
            CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO,
            bool Count = false);
        #endregion

        #region Product Cost Custom List
        string GetProductCost(
            int CostAnalysisId,
            int FromNumber,
            int MaxResult,
            LoginDTO LoginDTO,
            bool Count = false);
        #endregion

        #region Custom Method

        bool SaveProductCost(
            List<ProductCostDTO> ProductCostDTOs,
            LoginDTO LoginDTO);

        /// <summary>
        /// Returns a string, while SaveProductCost returns a bool.
        /// </summary>
        string DeleteProductCost(int ProductCostId,
        LoginDTO LoginDTO);

        /// <summary>
        /// CriteriaDTO comes first here, before FromNumber and MaxResult, whereas the report
        /// methods put the criteria after the paging arguments.
        /// </summary>
        string LoadDataForProductCost(
        CriteriaDTO CriteriaDTO,
        int FromNumber, int MaxResult,
        LoginDTO LoginDTO,
        bool Count = false);

        #endregion

        #region Cost Posting Async Call

        /// <summary>
        /// Takes an OUId in addition to CostAnalysisId, which ProductCostPostgAsyncCalling does
        /// not.
        /// </summary>
        bool CostPostingAsyncCalling(int CostAnalysisId, int OUId, LoginDTO LoginDTO);

        #endregion

        #region Reports

        string PCostHeaderNormalNestingDetailAndSummaryReport(
            int Type, int FirstNumber, int MaxResult,
            CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,
            bool Count = false);

        #endregion

        #region Avaerage Cost Scheduler Basis
        bool AverageProductCostSchedulerBasis(LoginDTO LoginDTO);
        #endregion

        #region Item Cost Sheet Report
        string GetItemCostSheetReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion
    }
}
