/*
 * Declares the contract for the register and report layer. Almost every operation takes a
 * CriteriaDTO and the caller's LoginDTO and returns its result as a string. Most also take a
 * FirstNumber and MaxResult pair and an optional Count flag that defaults to false, so callers
 * that leave it out get the non-count form. Many add an integer Type, and a few a SubType, to pick
 * one variant of a report. The interface fixes no format for the returned string, so callers must
 * read it by the convention of the class that implements it.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Register
{
    public interface IRegisterBLL
    {
        /// <summary>
        /// Takes both a Type and a SubType selector, as do GetStatusRegisterReport and
        /// GetSalesComparisonReport. Which combinations are accepted is left to the implementation.
        /// </summary>
        string OrderPendingStatus(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string MarginSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string MarginDetailReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Unlike MarginSummaryReport and MarginDetailReport, this has no Count parameter, so its
        /// shape is fixed at five arguments.
        /// </summary>
        string MarginDetailReportPeriod(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// Takes neither a Type nor a Count flag, only the paging window, criteria and login.
        /// </summary>
        string GetDocumentLevelChargesRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetMarginSummaryLevel3(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetIndentStatusRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetItemLevelChargesRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetStatusRegisterReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetSubContractSettlementWithInspectionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetPrePostLevelStatusReportWithCharges(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetDyeingSettlementReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetMMAnalysisReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetProcessingSettlement(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Type picks the report variant, in the same way as the other Type-taking members; the
        /// values are defined by the implementation.
        /// </summary>
        string GetMaterialTrackingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetPartyWiseTrackingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetBelowROLReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetMappedBatchDetailsRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetBatchHistoryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetSalesComparisonReport(int Type, int SubType, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetSalesCollectionReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetRegisterDetailsAndPayment(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetLRPending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetAnyLevelStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetServiceRuleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetReservationReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Member names are case-sensitive in C#, so the uppercase GET prefix here and on the next
        /// three members must be matched exactly by implementers and callers.
        /// </summary>
        string GETPendingPOSOBasedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GETPurchaseStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        
        string GETSalesWithCustomerDetailsReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        
        string GETOUWiseGSTReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        
        /// <summary>
        /// One of only two members here without FirstNumber, MaxResult or Count, so there is no
        /// paging window to pass. The other is GetOUWiseMonthlyGSTDashboard.
        /// </summary>
        string GetPrescriptionLocationPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetOUWiseMonthlyGSTDashboard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetTrackingSystemForeCast(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

		string GetTargetSalesAnalysisReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetSalesCommissionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

		/// <summary>
		/// Follows the common shape of a paging window, criteria, login and an optional Count flag,
		/// with no Type selector.
		/// </summary>
		string GETCostingWithMMRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetDocumentTraceability(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Has the same parameter list as GetDocumentTraceability above it.
        /// </summary>
        string GetSalesVSActualReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

    }
}
