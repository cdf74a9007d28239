/*
 * Declares the data-access contract for a large set of register and report queries. Most of them
 * share one parameter shape: a FirstNumber and MaxResult pair, a CriteriaDTO, a LoginDTO and an
 * optional trailing bool flag. Some also take a Type, or a Type and SubType, in front of that
 * shape. Results come back as typed DTO lists, as a single DTO, or as a plain string the caller
 * must interpret. The interface imposes no call order and holds no state, so each method stands
 * alone except where one method's output type is another's input.
 */
namespace TalraVia.CustomCode.MMReports
{
    using System.Collections.Generic;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.Inspection;
    using TalraVia.DTO.MMHead;
    using TalraVia.DTO.Indent;
    using TalraVia.DTO.OrderPendingStatus;
    using TalraVia.DTO.Margin;
    using TalraVia.DTO.Costing;
    using TalraVia.DTO.MMReports;

    public interface IRegisterDAL
    {
        /// <summary>
        /// Returns the same element type that MakeChargeInOne accepts, so its result can be passed
        /// straight there; unlike most methods here it has no trailing Count flag.
        /// </summary>
        List<DocumentLevelChargesReportDTO> GetDocumentLevelChargesRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Count is optional and defaults to false. C# takes that default from the static type at
        /// each call site, so a call made through this interface gets false even if an implementing
        /// class declares another default. Changing it here reaches callers only when they are
        /// recompiled.
        /// </summary>
        List<MarginSummaryLevel3DTO> GetMarginSummaryLevel3(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes an already fetched list plus LoginDTO instead of criteria and range arguments, and
        /// hands back a string rather than a list.
        /// </summary>
        string MakeChargeInOne(List<DocumentLevelChargesReportDTO> Object, LoginDTO LoginDTO);

        /// <summary>
        /// Shares its return type with GetAnyLevelStatusReport, so both can feed the same consumer
        /// of IndentStatusRegisterReportDTO rows.
        /// </summary>
        List<IndentStatusRegisterReportDTO> GetIndentStatusRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<ItemLevelChargesReportDTO> GetItemLevelChargesRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        
        /// <summary>
        /// Takes both Type and SubType ahead of the common shape; GetSalesComparisonReport is the
        /// only other method here with that pair.
        /// </summary>
        List<OrderPendingStatusDTO> GetStatusRegisterReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// This method, GetPrePostLevelStatusReportWithCharges and GetProcessingSettlement all
        /// return SubContractSettlementWithInspectionReportDTO lists with identical parameters, so
        /// only the name tells a caller which query runs.
        /// </summary>
        List<SubContractSettlementWithInspectionReportDTO> GetSubContractSettlementWithInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<SubContractSettlementWithInspectionReportDTO> GetPrePostLevelStatusReportWithCharges(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<DyeingSettlementReportDTO> GetDyeingSettlementReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<MMPeriodicAnalysisReportDTO> GetMMAnalysisReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count=false);
        List<SubContractSettlementWithInspectionReportDTO> GetProcessingSettlement(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<MaterialTrackingReportDTO> GetMaterialTrackingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<PartyWiseTrackingReportDTO> GetPartyWiseTrackingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<BelowROLReportDTO> GetBelowROLReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Returns a string rather than a typed list and has no Count flag, so any structure in the
        /// result is left to the caller to interpret.
        /// </summary>
        string GetSalesAbstractDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<MappedBatchDetailsRegisterDTO> GetMappedBatchDetailsRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<BatchHistoryRegisterDTO> GetBatchHistoryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<SalesComparisonReportDTO> GetSalesComparisonReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetForwardTraceabilityReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        
        string GetStatisticsReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetBackwardTraceabilityReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<SalesCollectionReportDTO> GetSalesCollectionReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<RegisterWithPaymentDetailsDTO> GetRegisterDetailsAndPayment(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// The flag is named Iscount here, not Count. A caller passing it by name must use that
        /// exact spelling; positional calls are unaffected.
        /// </summary>
        List<LRPendingDTO> GetLRPending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);

        List<IndentStatusRegisterReportDTO> GetAnyLevelStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<ServiceRuleReportDTO> GetServiceRuleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);

        List<ReservationReportDTO> GetReservationReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);

        /// <summary>
        /// Member names are case-sensitive, so implementers must keep the GET prefix exactly as
        /// written here for the method to satisfy the interface.
        /// </summary>
        List<PendingPOBASEDSOREPORT> GETPendingPOSOBasedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);

        List<PurchaseStatusReportDTO> GETPurchaseStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);

        List<SalesWithCustomerDetailsReportDTO> GETSalesWithCustomerDetailsReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);

        List<OUWiseGSTReportDTO> GETOUWiseGSTReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);

        /// <summary>
        /// Returns a string even though it carries a Count flag, so a count request also comes back
        /// as text.
        /// </summary>
        string GetRegisterWithContactReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetPrescriptionWithRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes no FirstNumber or MaxResult, so the amount returned is bounded only by the
        /// CriteriaDTO filter and the implementation.
        /// </summary>
        List<PrescriptionLocationPicklistDTO> GetPrescriptionLocationPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetPendingAllocationEntityBasedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// This method and the summary variant below it take only criteria and login, with no range
        /// or Count arguments.
        /// </summary>
        List<OUWiseGSTDetailDTO> GetOUWiseGSTDetailReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        List<OUWiseGSTSummaryDTO> GetOUWiseGSTSummaryReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Returns a single OUWiseGSTReportDTO, whereas GETOUWiseGSTReport returns a list of the
        /// same type.
        /// </summary>
        OUWiseGSTReportDTO GetOUWiseMonthlyGSTDashboard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<TrackingSystemForeCastDTO> GetTrackingSystemForeCast(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<TargetSalesAnalysisDTO> GetTargetSalesAnalysisReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetDCRReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<SalesCommissionReportDTO> GetSalesCommissionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetCustomerOrderStatus(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<CostingWithMMRegisterStatusReport> GETCostingWithMMRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<DocumentTraceabilityDTO> GetDocumentTraceability(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Uses the Iscount spelling for its flag, like GetLRPending and the other Iscount methods.
        /// </summary>
        List<SalesVsActualReportDTO> GetSalesVSActualReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false);
    }
}
