/*
 * Declares the data-access contract for production plans: a delete by plan id, indent and plan
 * picklists, and three detail queries that all return ProductionPlanDetailDTO lists. The aliases
 * ProductionViewModel, PlantWorkCenterViewModel, MMViewModel and SalesViewModel all name
 * TalraVia.DTO. As a result, ProductionViewModel.ProductionPlan.X resolves to
 * TalraVia.DTO.ProductionPlan.X.
 */
using System.Collections.Generic;
using FrameworkViewModel = Evrenia.FrameworkDAL.DTO;
using ProductionViewModel = TalraVia.DTO;
using PlantWorkCenterViewModel = TalraVia.DTO;
using AccountsViewModel = Evrenia.AccountsDAL.DTO;
using CostingViewModel = Evrenia.CostingDAL.DTO;
using MMViewModel = TalraVia.DTO;
using SalesViewModel = TalraVia.DTO;
using TalraVia.Poco;
using Omu.ValueInjecter;

namespace TalraVia.CustomCode.ProductionPlan
{
    public interface IProductionPlanDAL
    {
        /// <summary>
        /// Takes no LoginDTO and returns the outcome as a string rather than a flag.
        /// </summary>
        string DeleteProductionPlanDetails(int ProductionPlanId);
        List<ProductionViewModel.ProductionPlan.ProductionPlanIndentDTO> GetApprovedNonApprovedIndentsForProductionPlan(FrameworkViewModel.Criteria.CriteriaDTO CriteriaDTO, FrameworkViewModel.Login.LoginDTO LoginDTO);
        List<ProductionViewModel.ProductionPlan.ProductionPlanPicklistDTO> GetSelectListProductionPlan(FrameworkViewModel.Criteria.CriteriaDTO CriteriaDTO, FrameworkViewModel.Login.LoginDTO LoginDTO);
        /// <summary>
        /// Takes ProcessId and WorkCenterId in place of a CriteriaDTO. Both are int, so a call that
        /// swaps them still compiles.
        /// </summary>
        List<ProductionViewModel.ProductionPlan.ProductionPlanDetailDTO> GetBatchAllocationReport(int ProcessId, int WorkCenterId, FrameworkViewModel.Login.LoginDTO LoginDTO);
        List<ProductionViewModel.ProductionPlan.ProductionPlanDetailDTO> GetTotalHoursBasedOnMachine(FrameworkViewModel.Criteria.CriteriaDTO CriteriaDTO, FrameworkViewModel.Login.LoginDTO LoginDTO);
        List<ProductionViewModel.ProductionPlan.ProductionPlanDetailDTO> GetTotalQtyBasedOnParty(FrameworkViewModel.Criteria.CriteriaDTO CriteriaDTO, FrameworkViewModel.Login.LoginDTO LoginDTO);

    }
}
