/*
 * Declares the indent and work order business-layer contract. It covers saving, deleting and
 * fetching indents, managing resources and materials, and splitting, amending, settling and
 * closing work orders. It also covers shortage, plan sheet, scheduling and dashboard reports. Most
 * report members take FirstNumber and MaxResult for paging, a CriteriaDTO filter and a Count flag
 * that defaults to false, and return strings. Several write members accept an
 * IGenericLazyLoadingFrameDAL, which is null when the caller omits it.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Indent
{
    public interface IIndentBLL
    {
        /// <summary>
        /// Returns an int and takes a byte Froms argument next to the DTO. GenericDal defaults to
        /// null.
        /// </summary>
        int Save(IndentDTO IndentDTO, LoginDTO LoginDTO, byte Froms, IGenericLazyLoadingFrameDAL GenericDal = null);
        bool Delete(int IndentId, LoginDTO LoginDTO);
        string GetSelectListIndent(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);
        string GetTotalProcured(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetSelectListForFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetIndentForProcessGroup(LoginDTO LoginDTO);
        string GetSelectListForProcurement(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetProcessGroupForDyeIndent(int ProcessGroupId, LoginDTO LoginDTO);
        string GetIndentInHouseForProcessGroup(LoginDTO LoginDTO);
        string GetProcurementForWorkPlan(int IndentId, LoginDTO LoginDTO);
        string Get(int IndentId, LoginDTO LoginDTO);
        string GetProductionPlanIndentAndIndentGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetIndentDetailFromMaterialForProductionPlanSKUWise(int IndentId, LoginDTO LoginDTO);
        /// <summary>
        /// Unlike most queries here, this returns a typed List of IndentReportDTO rather than a
        /// string. GetDyerIndentReport has the same shape.
        /// </summary>
        System.Collections.Generic.List<IndentReportDTO> GetIndentReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        System.Collections.Generic.List<IndentReportDTO> GetDyerIndentReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Saves a batch of resource rows in one call and reports a bool, with GenericDal
        /// defaulting to null. The members that follow read or delete by a single resource id or by
        /// an indent detail id.
        /// </summary>
        bool SaveIndentResource(System.Collections.Generic.List<IndentResourceDTO> IndentResourceDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);
        string GetIndentResource(int IndentDetailId, LoginDTO LoginDTO);
        bool DeleteIndentResource(int IndentResourceId, LoginDTO LoginDTO);
        bool DeleteIndentResourceDetails(int IndentDetailId, LoginDTO LoginDTO);
        string SplitWorkOrder(SplitIndentDTO SplitIndentDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Saves a list of indents in one call. IsBulk defaults to false and GenericDal to null
        /// when omitted.
        /// </summary>
        string SaveWorkOrder(System.Collections.Generic.List<IndentDTO> IndentDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null, bool IsBulk = false);
        string GetRoutingIndent(int RoutingId, LoginDTO LoginDTO);
        string GeneratedWorkOrder(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetIndentResourceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Takes an integer Type selector and paging bounds. Unlike most reports here, it has no
        /// Count flag.
        /// </summary>
        string WorkOrderShortage(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string ResourceActivity(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string MultiProcessReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string MultiProcessPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Saves one amended indent. AmendmentSelectList lists amendments,
        /// SaveMultipleAmendmentIndent saves several at once, and the two WorkOrderAmendement load
        /// members fetch by Type plus criteria or by IndentId.
        /// </summary>
        string AmendmentWorkOrderSave(IndentDTO IndentDTO, LoginDTO LoginDTO);
        string AmendmentSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// WorkOrderSettlement and ShortCloseWorkOrder take a WorkOrderId and return strings.
        /// CloseWorkOrder instead takes an IndentId and returns a bool.
        /// </summary>
        string WorkOrderSettlement(int WorkOrderId, LoginDTO LoginDTO);
        string ShortCloseWorkOrder(int WorkOrderId, LoginDTO LoginDTO);
        string GetWorkOrderShortageNewReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetAutoRoutingDateTime(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string WorkCenterWiseLoad(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        bool CloseWorkOrder(int IndentId, LoginDTO LoginDTO);
        string GetProjectWiseShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string SettingLimitForWorkorderGeneration(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string MultiProcessNewPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetIndentBasedShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string CalculatePrevProcessTime(int IndentId, LoginDTO LoginDTO);
        bool DeleteIndentMaterial(int IndentMaterialId, LoginDTO LoginDTO);
        string GetResourceForMachineWisePlan(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetResourceForResourceIdleTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string WorkOrderAmendementLoad(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string WorkOrderAmendementHeaderLoad(int IndentId, LoginDTO LoginDTO);
        string SaveMultipleAmendmentIndent(System.Collections.Generic.List<IndentDTO> IndentDTOs, LoginDTO LoginDTO);
        string GetWorkOrderGenerationSOPrintReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// GetPlanSheet names its first paging parameter FromNumber rather than FirstNumber and has
        /// no Count flag. GetPlanSheetView reads the sheet, and UpdatePlanSheetMMOrIndent writes a
        /// list of update DTOs.
        /// </summary>
        string GetPlanSheet(int FromNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetPlanSheetView(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string UpdatePlanSheetMMOrIndent(System.Collections.Generic.List<IndentPlanSheetUpdateDTO> IndentPlanSheetUpdateDTOs, LoginDTO LoginDTO);
        string GetWorkOrderNoForMM(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetWorkorderLoadForMMCopy(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetPostedIndentDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetResourceScheduleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetCombindIndentWiseWOWithSCDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Puts an integer Type selector ahead of the usual paging, criteria and Count parameters.
        /// </summary>
        string GetCombineIndentWiseReportDashBoard(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetSelectListIndentReferenceNumber(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetWorkOrderGrouping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string InsertNestingAndDetailFromDumpNesting(int IndentId, LoginDTO LoginDTO);
    }
}
