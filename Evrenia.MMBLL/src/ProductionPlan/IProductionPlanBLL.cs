/*
 * Declares the WCF contract for production plans. It covers saving, deleting and listing plans,
 * plus queries on indents, batch commitment, machine hours and party totals. Each member is an
 * [OperationContract] and takes a LoginDTO.
 */
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Linq.Expressions;
using Oracle.DataAccess.Client;
using System.Collections.Generic;
using TalraVia.DTO.ProductionPlan;

namespace Evrenia.MMBLL.ProductionPlan
{
    [ServiceContract]
    public interface IProductionPlanBLL
    {
        /// <summary>
        /// Save returns an int for a single plan, while ProductionPlanSave at the end takes a list
        /// and returns bool.
        /// </summary>
        [OperationContract]
        int Save(ProductionPlanDTO ProductionPlanDTO, LoginDTO LoginDTO);

        [OperationContract]
        bool Delete(int ProductionPlanId, LoginDTO LoginDTO);

        [OperationContract]
        string GetSelectListProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetApprovedNonApprovedIndentsForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Takes two int ids, ProcessId and WorkCenterId, back to back. The compiler cannot catch
        /// them swapped.
        /// </summary>
        [OperationContract]
        string GetBatchCommitmentReport(int ProcessId, int WorkCenterId, LoginDTO LoginDTO);

        [OperationContract]
        string GetTotalHoursBasedOnMachine(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// A second delete keyed by the same int id as Delete. Both return bool.
        /// </summary>
        [OperationContract]
        bool DeleteProductionPlanWithAllocation(int ProductionPlanId, LoginDTO LoginDTO);

        /// <summary>
        /// The optional flag here is named IsCount, defaulting to false, where the production
        /// contract uses Count.
        /// </summary>
        [OperationContract]
        string GetSelectListPlanDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);

        [OperationContract]
        string GetTotalQtyBasedOnParty(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        bool ProductionPlanSave(List<ProductionPlanDTO> ProductionPlanDTO, LoginDTO LoginDTO);
    }
}
