/*
 * Declares the data-access contract for production work. It covers one delete by id, picklists for
 * processes, operations, resource types and indents, a few status and closing updates, and a long
 * run of report and register queries. Most members take a CriteriaDTO and a LoginDTO and return a
 * typed list of DTOs. Many reports also take FirstNumber and MaxResult ints and end with an
 * optional Count flag that defaults to false. The interface holds no state and sets no order of
 * calls, and what the ints, criteria and flags mean is left to the implementing class.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using Omu.ValueInjecter;
using Microsoft.Extensions.ObjectPool;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;


namespace TalraVia.CustomCode.Production
{
    /// <summary>
    /// Every member is implicitly public, and an implementing class must supply each one with
    /// matching parameter and return types or it will not compile. Count is optional in the
    /// interface, so a call made through an IProductionDAL reference that omits it passes false. C#
    /// takes optional values from the static type at the call site, so this holds whatever default
    /// the implementing method declares.
    /// </summary>
    public interface IProductionDAL
    {

        /// <summary>
        /// This is the only member here that takes no LoginDTO, so no login details reach the
        /// implementation through this signature. The outcome comes back as a string rather than a
        /// bool, so callers must treat it as text, and the interface fixes no format for it.
        /// </summary>
        string DeleteProduction(int ProductionId);


        /// <summary>
        /// ProcessPicklist and DistinctProcessPicklist take the same two arguments and return the
        /// same ProcessPicklistDTO list. Any difference between them lies in the implementing
        /// class, and callers cannot tell the two apart by type.
        /// </summary>
        List<TalraVia.DTO.Process.ProcessPicklistDTO> ProcessPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// OperationPicklistDTO comes from the framework's Project namespace and
        /// ResourceTypePicklistDTO from the costing library. Changes to those external DTOs
        /// therefore change what this contract returns.
        /// </summary>
        List<Evrenia.FrameworkDAL.DTO.Project.OperationPicklistDTO> OperationPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<Evrenia.CostingDAL.DTO.ResourceType.ResourceTypePicklistDTO> ResourceTypePicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// WorkOrderResourceAssigned and WorkOrderResourcePending take identical arguments but
        /// return different Indent DTO types, so their results cannot go through the same typed
        /// handling.
        /// </summary>
        List<TalraVia.DTO.Indent.WorkOrderResourceAssignedDTO> WorkOrderResourceAssigned(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<TalraVia.DTO.Indent.IndentPicklistDTO> IndentPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// IndentPicklistRework has exactly the signature and return type of IndentPicklist, so the
        /// compiler will not catch one being called in place of the other.
        /// </summary>
        List<TalraVia.DTO.Indent.IndentPicklistDTO> IndentPicklistRework(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<TalraVia.DTO.Indent.WorkOrderResourcePendingDTO> WorkOrderResourcePending(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// Takes the whole WorkOrderStatusDTO rather than separate ids and reports the outcome as a
        /// string, not as a flag.
        /// </summary>
        string UpdateIndentDetail(TalraVia.DTO.Indent.WorkOrderStatusDTO WorkOrderStatusDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// Returns AvailabiltyResourceDTO items, not the WorkOrderResourceAssignedDTO that
        /// WorkOrderResourceAssigned returns, so the two results do not share a shape.
        /// </summary>
        List<TalraVia.DTO.Indent.AvailabiltyResourceDTO> GetAssignedResourceList(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// Takes FirstNumber and MaxResult but has no Count flag, so there is no optional trailing
        /// argument here.
        /// </summary>
        List<Evrenia.AdminDAL.DTO.Calendar.CalendarDetailDTO> GetCalendarDetail(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// Type sits between CriteriaDTO and LoginDTO here, while other typed reports put Type
        /// first. FirstNumber, MaxResult and Type are all int, so a positional call copied from
        /// another member can shift values without a compile error. Named arguments avoid that.
        /// </summary>
        List<TalraVia.DTO.Indent.WorkOrderRegisterDTO> WorkOrderRegister(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, int Type, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// The caller must pass its own IGenericLazyLoadingFrameDAL instance, because the signature
        /// gives that parameter no default. IndentDetailId and Status are both int, so a call that
        /// swaps them still compiles.
        /// </summary>
        bool UpdateProductionStatus(int IndentDetailId, int Status, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        List<TalraVia.DTO.Production.StoppageRegisterDTO> StoppageRegister(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Has the same parameter list as GetProductionSummaryReport further down but returns a
        /// string instead of typed items. Callers get text that they must interpret themselves
        /// rather than DTO properties.
        /// </summary>
        string ProductionSummaryRegister(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.ResourceUtilizationRegisterDTO> GetResourceUtilizationRegister(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WOResourcewiseUsageSummaryDTO> GetWOResourcewiseUsageSummary(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Five int parameters appear here: Type, SubType, FirstNumber, MaxResult and PeriodType,
        /// with PeriodType placed after MaxResult rather than beside Type. A positional call that
        /// orders them differently still compiles, so check each argument against this order.
        /// </summary>
        List<TalraVia.DTO.Production.ResourceTypeUtilizationDTO> GetResourceTypeUtilizationReport(int Type, int SubType, int FirstNumber, int MaxResult, int PeriodType, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.ProductionMaterialUsageCost> GetProductionMaterialUsageCostReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes a leading Type but has no FirstNumber, MaxResult or Count argument for the caller
        /// to pass.
        /// </summary>
        List<TalraVia.DTO.Production.ProductionEntryDTO> GetPendingProductionList(int Type, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// WorkOrderActualCost, WorkOrderResourceCost and WorkOrderMaterialCost have identical
        /// parameter lists and all return WOActualCostReportDTO lists. Code that handles the result
        /// can be shared across them, but the compiler will not flag a call to the wrong one.
        /// </summary>
        List<TalraVia.DTO.Production.WOActualCostReportDTO> WorkOrderActualCost(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WorkOrderMaterialConsumptionDTO> WorkOrderMaterialConsumption(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WOActualCostReportDTO> WorkOrderResourceCost(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WOActualCostReportDTO> WorkOrderMaterialCost(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WorkOrderPendingIssueDTO> WorkOrderPendingIssue(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WorkOrderIssueRegisterDTO> WorkOrderIssueRegister(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.ProductionPicklistDTO> NestingProductionPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<TalraVia.DTO.Production.PunchInPunchOutDTO> PunchInPunchOut(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.IndentWIPStockReportDTO> GetIndentWIPStockReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.AttendanceVsBookingDTO> GetAttendanceVSBookingReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// GetCombineIndentSelectList and GetIndentReportSelectList share both their signature and
        /// their return type, IndentAndCombineIndentSelectListDTO. Either result can pass through
        /// the same handling code.
        /// </summary>
        List<TalraVia.DTO.Indent.IndentAndCombineIndentSelectListDTO> GetCombineIndentSelectList(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Indent.IndentAndCombineIndentSelectListDTO> GetIndentReportSelectList(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// GetProductionScheduleVariance further down takes the same parameters and returns the
        /// same EfficiencyReportDTO list, so both feed one result shape.
        /// </summary>
        List<TalraVia.DTO.Indent.EfficiencyReportDTO> GetEfficiencyReport(int Type, int SubType, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.RejectionReportDTO> GetRejectionReport(int Type, int SubType, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// GetWorkOrderPlanSummaryReport further down reuses WorkOrderSummaryReportDTO but drops
        /// SubType, so its argument list is one int shorter than this one.
        /// </summary>
        List<TalraVia.DTO.Production.WorkOrderSummaryReportDTO> GetWorkOrderSummaryReport(int Type, int SubType, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Indent.EfficiencyReportDTO> GetProductionScheduleVariance(int Type, int SubType, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes Type but no SubType, unlike the efficiency, rejection and work order summary
        /// reports above.
        /// </summary>
        List<TalraVia.DTO.Production.MachineCalibrationReportDTO> GetMachineCalibrationReport(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WorkOrderSummaryReportDTO> GetWorkOrderPlanSummaryReport(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// This is the only member that takes its DTO from the NestingPlan namespace.
        /// </summary>
        List<TalraVia.DTO.NestingPlan.NestingPlanReportDTO> GetNestingPlanReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.ResourcePunchDetailReportDTO> GetResourcePunchDetail(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.OEEReportDTO> GetOEEReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.ItemWiseProductionSummaryDTO> GetItemWiseProductionSummary(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// This is not the same as OperationPicklist above. That member returns the framework's
        /// Project.OperationPicklistDTO, while this one returns
        /// Production.ProductionOperationPicklistDTO, so the results are not interchangeable.
        /// </summary>
        List<TalraVia.DTO.Production.ProductionOperationPicklistDTO> GetOperationPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<TalraVia.DTO.Production.ProductionDTO> GetProductionDetails(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<TalraVia.DTO.Process.ProcessPicklistDTO> DistinctProcessPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<TalraVia.DTO.Routing.RoutingDTO> GetRouting(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// Identifies the work order through CriteriaDTO rather than an id argument and reports the
        /// outcome as a bool.
        /// </summary>
        bool CloseWorkOrder(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<TalraVia.DTO.Production.RejectionReworkReasonDTO> RejectionReworkReasonRegisterSummary(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.StoreProductionRegisterDTO> GetStoreProductionRegisterReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns IndentPicklistDismantlingDTO, a different type from IndentPicklist's, so code
        /// written for the indent picklist cannot take this result unchanged.
        /// </summary>
        List<TalraVia.DTO.Indent.IndentPicklistDismantlingDTO> DismantlingIndentPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        List<TalraVia.DTO.Production.StoreProductionWithCostAndMRPDTO> GetStoreProductionWithCostAndMRPReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.CostOfItemForTheDayReportDTO> GetCostOfItemForTheDayReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.ProductionWithBatchVarianceDTO> GetProductionWithBatchVarianceReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WOProductionWithQualityParameterDTO> GetWOProductionWithQualtityParameters(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WOProductLevelDTO> GetWOProductLevel(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns IList rather than List, so callers see only the interface members. Code that
        /// needs List-only methods such as AddRange must copy the result first.
        /// </summary>
        IList<TalraVia.DTO.Production.ProductionWithLotDetailsDTO> GetProductionLOTCOnsumptionDetails(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes FirstNumber and MaxResult but no Count flag.
        /// </summary>
        List<TalraVia.DTO.Production.ProductionInspectionDTO> GetInspectionPendingFromProduction(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// GetDailyProductionEfficiencyReport, GetStockLedgerProductionReport and
        /// GetPPMReportSummary each put a single Type int before FirstNumber and MaxResult.
        /// </summary>
        List<TalraVia.DTO.Production.DailyProductionEfficiencyReportDTO> GetDailyProductionEfficiencyReport(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.StockLedgerProductionReportDTO> GetStockLedgerProductionReport(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WOClosingReportDTO> GetWOClosingReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WOIssuedStatusReportDTD> GetWOIssuedStatusReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.PPMReportSummaryDTO> GetPPMReportSummary(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.SupplierRejectionStatusReportDTD> GetSupplierRejectionStatusReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.ItemWiseWOStatusReportDTO> GetItemWiseWOStatusReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.ProductionPlanningReportDTO> GetProductionStockPlanningReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns a string and has no Count flag, so unlike most reports here the result is not a
        /// typed DTO list.
        /// </summary>
        string GetAllocationWiseBOMProductionReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);
        /// <summary>
        /// GetProductionStatusReport, GetProductionSummaryReport and GetProductionListReport return
        /// IEnumerable, which promises only enumeration. A caller that needs a count, index access
        /// or more than one pass should copy the result to a list first.
        /// </summary>
        IEnumerable<TalraVia.DTO.Production.ProductionStatusReportDTO> GetProductionStatusReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        IEnumerable<TalraVia.DTO.Production.ProductionSummaryReportDTO> GetProductionSummaryReport(int Type, int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        IEnumerable<TalraVia.DTO.Production.ProductionListReportDTO> GetProductionListReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        List<TalraVia.DTO.Production.WOPlanStockTransferReportDTO> GetWOPlanStockTransferReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes only a ProcessGroupId besides the login and has no CriteriaDTO. It returns the
        /// same IndentPicklistDTO list as IndentPicklist.
        /// </summary>
        List<TalraVia.DTO.Indent.IndentPicklistDTO> GetWorkOrderForProcessBasedonProcessGroup(int ProcessGroupId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO);      
    }
}
