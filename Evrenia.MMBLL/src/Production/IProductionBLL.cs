/*
 * Declares the WCF service contract for the production area. It covers saving and deleting
 * production entries and work orders, work-order status updates, picklists and a long run of
 * report queries. Every member carries [OperationContract], so each is exposed as a service
 * operation, and each takes a LoginDTO alongside its other inputs. Most members return a string;
 * SaveProductionWorkOrder, DeleteProduction and UpdateTpostedIndentDetailSlno return bool. Four
 * members also take an IGenericLazyLoadingFrameDAL: three as an optional last parameter defaulting
 * to null, and ProductionAutoCloseSameSession as a required one.
 */
using System;
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Linq.Expressions;
using Oracle.DataAccess.Client;
using TalraVia.DTO.Production;
using System.Collections.Generic;
using Evrenia.MMBLL.Rate;
using TalraVia.DTO.Indent;
using Evrenia.MMBLL.Indent;
using TalraVia.DTO.Stock;
using TalraVia.CustomCode;
using Evrenia.MMBLL.Stock;
using Evrenia.MMBLL.QualityParameter;

namespace Evrenia.MMBLL.Production
{
    /// <summary>
    /// [ServiceContract] makes the interface a WCF contract, and WCF takes operation names from
    /// method names by default. No two members may share a name unless an OperationContract Name
    /// sets them apart, so every method here needs a distinct name.
    /// </summary>
    [ServiceContract]
    public interface IProductionBLL
    {
        /// <summary>
        /// SameTransaction defaults to null. C# fills in default values at the caller's compile
        /// time, so the default only helps callers built against this interface. Clients working
        /// from service metadata must pass every argument themselves.
        /// </summary>
        [OperationContract]
        string SaveProduction(ProductionDTO ProductionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// Same shape as SaveProduction, but it takes a ProductionImportDTO, and its optional DAL
        /// parameter is named SameSession rather than SameTransaction.
        /// </summary>
        [OperationContract]
        string SaveProductionDuringImport(ProductionImportDTO ProductionImportDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameSession = null);

        /// <summary>
        /// This member and the three picklists below take only a CriteriaDTO and the LoginDTO, with
        /// no numeric arguments.
        /// </summary>
        [OperationContract]
        string GetSelectListProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string OperationPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string ProcessPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string ResourceTypePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Reads a single production entry by its int id and returns it as a string.
        /// </summary>
        [OperationContract]
        string GetProduction(int ProductionId, LoginDTO LoginDTO);

        /// <summary>
        /// Takes a whole list of ProductionDTO and returns bool. Callers get only success or
        /// failure rather than the string that SaveProduction returns.
        /// </summary>
        [OperationContract]
        bool SaveProductionWorkOrder(List<ProductionDTO> ProductionDTOs, LoginDTO LoginDTO);

        [OperationContract]
        string ResourceAssignedWorkOrder(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string IndentPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string WorkOrderResourcePending(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Handles a single WorkOrderStatusDTO; ListUpdateWOStatus further down takes a list of
        /// them.
        /// </summary>
        [OperationContract]
        string UpdateWOStatus(WorkOrderStatusDTO WorkOrderStatusDTO, LoginDTO LoginDTO);

        [OperationContract]
        string AvailabilityChecking(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Takes FirstNumber and MaxResult but has no trailing Count flag, unlike most report
        /// members below.
        /// </summary>
        [OperationContract]
        string GetCalendarDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// C# requires optional parameters to follow all required ones, so Count, defaulting to
        /// false, always ends the list. Here an int Type also sits between the criteria and the
        /// LoginDTO.
        /// </summary>
        [OperationContract]
        string WorkOrderRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, int Type, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Deletes by int id and returns bool.
        /// </summary>
        [OperationContract]
        bool DeleteProduction(int ProductionId, LoginDTO LoginDTO);

        [OperationContract]
        string StoppageRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetResourceUtilizationRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWOResourcewiseUsageSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Five int parameters in a row: Type, SubType, FirstNumber, MaxResult and PeriodType.
        /// Swapped arguments still compile, so callers must keep this exact order.
        /// </summary>
        [OperationContract]
        string GetResourceTypeUtilizationReport(int Type, int SubType, int FirstNumber, int MaxResult, int PeriodType, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes a Type but no FirstNumber, MaxResult or Count, unlike the report members around
        /// it.
        /// </summary>
        [OperationContract]
        string GetPendingProduction(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string WorkOrderActualCost(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string WorkOrderMaterialConsumption(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string WorkOrderResourceCost(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string WorkOrderMaterialCost(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string WorkOrderPendingIssue(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string WorkOrderIssueRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string NestingProductionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string PunchInPunchOut(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetIndentWIPStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetAttendanceVSBookingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// List form of UpdateWOStatus. It takes a list of WorkOrderStatusDTO and, like the single
        /// form, returns a string.
        /// </summary>
        [OperationContract]
        string ListUpdateWOStatus(List<WorkOrderStatusDTO> WorkOrderStatusDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetCombineIndentSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetIndentReportSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// This member and the three below share one shape: Type and SubType come before
        /// FirstNumber and MaxResult. Four leading ints let a reordered call compile unnoticed.
        /// </summary>
        [OperationContract]
        string GetEfficiencyReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetRejectionReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWorkOrderSummaryReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetProductionScheduleVariance(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Carries a Type but no SubType, unlike the four members above.
        /// </summary>
        [OperationContract]
        string GetMachineCalibrationReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWorkOrderPlanSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetNestingPlanReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetResourcePunchDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetOEEReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Same signature shape as SaveProduction, including the optional SameTransaction
        /// defaulting to null.
        /// </summary>
        [OperationContract]
        string SaveProductionOperation(ProductionDTO ProductionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        [OperationContract]
        string GetItemWiseProductionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string PicklistProductionOperation(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetProductionDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetRouting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string RejectionReworkReasonRegisterSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetStoreProductionRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Here the IGenericLazyLoadingFrameDAL is required and comes before the LoginDTO. In
        /// SaveProduction, SaveProductionDuringImport and SaveProductionOperation it is optional
        /// and comes last, so positional calls differ between them.
        /// </summary>
        [OperationContract]
        string ProductionAutoCloseSameSession(ProductionAutoCloseDTO ProductionAutoCloseDTO, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO);

        [OperationContract]
        string GetStoreProductionWithCostAndMRPReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetCostOfItemForTheDayReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetProductionWithBatchVarianceReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWOProductionWithQualtityParameters(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWOProductLevel(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetProductionLOTCOnsumptionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes FirstNumber and MaxResult but no Count flag.
        /// </summary>
        [OperationContract]
        string GetInspectionPendingFromProduction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Keyed by a single int IndentDetailId rather than a CriteriaDTO.
        /// </summary>
        [OperationContract]
        string GetWorkOrderPendingBasedonIndentDetail(int IndentDetailId, LoginDTO LoginDTO);

        [OperationContract]
        string GetDailyProductionEfficiencyReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetStockLedgerProductionReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWOClosingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWOIssuedStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// One of the three bool-returning members. It takes two ints, IndentDetailId and SlNo,
        /// whose order the compiler cannot check.
        /// </summary>
        [OperationContract]
        bool UpdateTpostedIndentDetailSlno(int IndentDetailId, int SlNo, LoginDTO LoginDTO);

        [OperationContract]
        string GetPPMReportSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetSupplierRejectionStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetInhouseWithAssemblyPPMReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetItemWiseWOStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWorkOrderForProcessBasedSave(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string GetProductionStockPlanningReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetProductionStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetProductionSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetProductionListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetWOPlanStockTransferReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Keyed by a single int ProcessGroupId rather than a CriteriaDTO.
        /// </summary>
        [OperationContract]
        string GetWorkOrderForProcessBasedonProcessGroup(int ProcessGroupId, LoginDTO LoginDTO);

        /// <summary>
        /// The only member taking nothing but the LoginDTO.
        /// </summary>
        [OperationContract]
        string ProductionCustomizedPost(LoginDTO LoginDTO);
    }
}
