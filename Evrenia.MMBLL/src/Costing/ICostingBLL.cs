/*
 * Costing operations: running a costing, budget and MIS reports, purchase cost, costing and
 * cost-head-set lookups, and budget updating.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Costing;

namespace Evrenia.MMBLL.Costing
{
    public interface ICostingBLL
    {
        /// <summary>
        /// Steered entirely by int ids and codes, and returns only a bool.
        /// </summary>
        bool Costing(int ObjectId, int StandardCostingId, int CostAnalysisType, int CostingType, int OverwriteMethod, LoginDTO LoginDTO);
        /// <summary>
        /// Here CriteriaDTO comes before FirstNumber and MaxResult, which is the reverse of
        /// GetMISReport, so positional calls must follow this order.
        /// </summary>
        string GetBudgetReport(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, LoginDTO LoginDTO);
        string PurchaseCost(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string CostingSelectlist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string CostHeadSetSelectlist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string GetCostHeadSet(int CostHeadSetId, LoginDTO LoginDTO);//New
        string BudgetUpdating(CostingDTO CostingDTO, LoginDTO LoginDTO);//New
        string GetMISReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    }
}
