/*
 * Declares the data-access contract for indents, procurement, work orders, plan sheets and their
 * reports. Every member except DeleteIndentDetails takes a LoginDTO. The paged reports pass
 * FirstNumber, MaxResult, CriteriaDTO and LoginDTO in that order, and several end with an optional
 * Count flag that defaults to false. The three work-order settlement members share
 * WorkOrderSettlementDTO, and the update returns an int. The interface itself fixes no order in
 * which members must be called.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Indent;
using System.Collections.Generic;
using TalraVia.DTO.Fabric;
using TalraVia.DTO.Routing;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.Indent
{

  public interface IIndentDAL
  {
    /// <summary>
    /// The only member without a LoginDTO; it takes just the id and returns a string.
    /// </summary>
    string DeleteIndentDetails(int IndentId);
    List<IndentDetailDTO> GetTotalProcured(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<FabricPicklistDTO> GetSelectListForFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<IndentMaterialDTO> GetIndentForProcessGroup(LoginDTO LoginDTO);
    List<IndentPicklistDTO> GetSelectListForProcurement(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<IndentMaterialDTO> GetProcessGroupForDyeIndent(int ProcessGroupId, LoginDTO LoginDTO);
    List<IndentDetailDTO> GetIndentInHouseForProcessGroup(LoginDTO LoginDTO);
    List<IndentMaterialDTO> GetProcurementForWorkPlan(int IndentId, LoginDTO LoginDTO);
    List<WhereUsedDTO> GetProcurementCheckCases(int IndentId, LoginDTO LoginDTO);
    List<IndentDTO> GetProductionPlanIndentAndIndentGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<IndentDetailDTO> GetIndentDetailFromMaterialForProductionPlanSKUWise(int IndentId, LoginDTO LoginDTO);
    List<IndentReportQueryDTO> GetIndentReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<IndentReportQueryDTO> GetDyerIndentReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<IndentResourceDTO> GetIndentResource(int IndentDetailId, LoginDTO LoginDTO);
    /// <summary>
    /// Returns a bool and is keyed by IndentDetailId, the same id GetIndentResource takes, whereas
    /// DeleteIndentDetails returns a string.
    /// </summary>
    bool DeleteIndentResourceDetails(int IndentDetailId, LoginDTO LoginDTO);
    List<RoutingIndentDTO> GetRoutingIndent(int RoutingId, LoginDTO LoginDTO);
    List<WorkOrderGeneratedDTO> GeneratedWorkOrder(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    /// <summary>
    /// Takes a leading Type plus the FirstNumber/MaxResult pair but, unlike the neighbouring
    /// reports, has no optional Count flag, so callers always supply all five arguments.
    /// </summary>
    List<WorkOrderShortageDTO> WorkOrderShortage(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    /// <summary>
    /// Callers that omit Count get false. C# compiles optional defaults into each call site, so
    /// changing this default reaches callers only after they are recompiled; the same holds for
    /// every Count parameter here.
    /// </summary>
    List<MultiProcessReortDTO> MultiProcessReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    List<MultiProcessPicklistDTO> MultiProcessPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    /// <summary>
    /// Paged by FirstNumber and MaxResult but with no Count flag; the next member instead looks
    /// indents up by a string Number rather than criteria.
    /// </summary>
    List<IndentPicklistDTO> AmendmentPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<IndentPicklistDTO> GetIndentBasedOnCriteria(string Number, LoginDTO LoginDTO);

    /// <summary>
    /// Work Order Report - Shortage (Workorder Requirement Vs Issue Vs Balance)
    /// </summary>
    List<WorkOrderSettlementDTO> GetWorkOrderSettlement(int WorkOrderId, LoginDTO LoginDTO);

    /// <summary>
    /// Work Order Report - Shortage (WorkOrder Settlement Updating)
    /// </summary>
    int UpdateWorkOrderSettlement(int WorkOrderId, LoginDTO LoginDTO);

    /// <summary>
    /// Work Order Report - Shortage (WorkOrder ShortClosed )
    /// </summary>
    List<WorkOrderSettlementDTO> WorkOrderShortClose(int WorkOrderId, LoginDTO LoginDTO);
    /// <summary>
    /// Shares WorkOrderShortageNewReportDTO with GetIndentBasedShortage, so a change to that DTO
    /// alters the results of both reports.
    /// </summary>
    List<WorkOrderShortageNewReportDTO> GetWorkOrderShortageNewReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    /// <summary>
    /// Work Order Generation - Auto Routing Date And Time Arrangement
    /// </summary>
    List<AutoRoutingDTO> GetAutoRoutingDateTime(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<TempIndentDTO> WorkCenterWiseLoad(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    List<ProjectWiseShortageDTO> GetProjectWiseShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    List<LimitWorkorderGenerationDTO> SettingLimitForWorkorderGeneration(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<MultiProcessPicklistDTO> MultiProcessNewPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<WorkOrderShortageNewReportDTO> GetIndentBasedShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    /// <summary>
    /// Returns ProductionDetailDTO items from the Production DTO namespace for a single IndentId.
    /// </summary>
    List<ProductionDetailDTO> CalculatePrevProcessTime(int IndentId, LoginDTO LoginDTO);
    /// <summary>
    /// Takes a Type selector alongside criteria. Its header counterpart returns IList rather than
    /// List, so implementations of that member may return any IList.
    /// </summary>
    List<IndentDTO> WorkOrderAmendementLoad(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

    /// <summary>
    /// Workorder amendment report Header  For Poduction Planning 
    /// </summary>
    IList<IndentForAmendmentHeaderDTO> WorkOrderAmendementHeaderLoad(int IndentId, LoginDTO LoginDTO);

    /// <summary>
    /// Summary of workorder amendement is stored as text in sp format
    /// and it can be printed when workorder is printed
    /// </summary>
    List<WorkOrderGenerationSOPrintReport> GetWorkOrderGenerationSOPrintReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    /// <summary>
    /// GetPlanSheet, GetPlanSheetView and GetWorkOrderNoForMM take the FirstNumber/MaxResult pair
    /// with no Count flag.
    /// </summary>
    List<IndentPlanSheetDTO> GetPlanSheet(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<IndentPlanSheetViewDTO> GetPlanSheetView(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    /// <summary>
    /// Takes the whole batch of plan-sheet update DTOs in one call and reports the outcome as a
    /// string, not as a count or bool.
    /// </summary>
    string UpdatePlanSheetMMOrIndent(List<IndentPlanSheetUpdateDTO> IndentPlanSheetUpdateDTOs, LoginDTO LoginDTO);
    List<WorkOrderLoadDocumentDTO> GetWorkOrderNoForMM(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    List<PostedIndentDetailReportDTO> GetPostedIndentDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    List<ResourceScheduleReportDTO> GetResourceScheduleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    List<CombindIndentWiseWOWithSCDetailReportDTO> GetCombindIndentWiseWOWithSCDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    /// <summary>
    /// Returns a single string instead of a DTO list, yet keeps the Type, FirstNumber, MaxResult,
    /// criteria, login and Count parameters of the list-returning reports.
    /// </summary>
    string GetCombineIndentWiseReportDashBoard(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    /// <summary>
    /// Used select the indentreferencenumber for reference number.
    /// </summary>
    List<IndentRefNumberPicklistDTO> GetSelectListIndentReferenceNumber(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
  }

}
