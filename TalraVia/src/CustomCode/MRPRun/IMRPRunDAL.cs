/*
 * Declares the data-access contract for MRP run work. It covers reading opening stock and BOM
 * explosion rows, deleting run details, updating master schedule detail quantities, reading
 * workbench data, and a range of report queries. Several members are overloaded, and return types
 * mix typed lists, IList, bool and strings.
 */
namespace TalraVia.CustomCode.MRPRun
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.MRPRun;
    using Evrenia.FrameworkDAL.DTO.Report;
    using TalraVia.DTO.Stock;
    using TalraVia.DTO.BOM;

    #endregion
    public interface IMRPRunDAL
    {
        List<StockLedgerDTO> GetOpeningStockForMRPProcess(string ItemIds, DateTime FromDate,LoginDTO LoginDTO);

        List<BOMMRPDTO> GetBOMExplosionDetails(string ItemIds, LoginDTO LoginDTO);
        /// <summary>
        /// Overload resolution picks this version for an int id with a double quantity and the
        /// other for a string of ids. An int argument will not bind to the string overload.
        /// </summary>
        List<BOMMRPDTO> GetBOMExplosionDetails(int ItemId, double PlanOrderReleaseQuantity, LoginDTO LoginDTO);

        /// <summary>
        /// Takes only the run id, with no LoginDTO, and reports its outcome as a string.
        /// </summary>
        string DeleteMRPRunDetails(int MRPRunId);

        List<WorkBenchDTO> GetWorkBenchDetail(int MasterScheduleId, int MRPId, int Type, int ItemWise, int OuId, CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, LoginDTO LoginDTO);

        /// <summary>
        /// String and string are the same System.String type, so these methods return the same kind
        /// of value as the other string members.
        /// </summary>
        String UpdateMasterScheduleDetailQuantity(int MasterScheduleId);

        String UpdateMasterScheduleDetailQuantityBasedCondition(int ItemId, DateTime FromDate, DateTime ToDate, int Level,int TypeOfRun);
        /// <summary>
        /// Overloads the version above: this one takes a string of ids plus a MasterScheduleId
        /// instead of a single ItemId with a date range. Both keep Level and TypeOfRun.
        /// </summary>
        String UpdateMasterScheduleDetailQuantityBasedCondition(string ItemIds,int MasterScheduleId, int Level, int TypeOfRun);

        List<MRPRunDetailReportDTO> GetMRPRunDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Returns IList rather than List, so implementations may hand back any IList and callers
        /// should not assume List-only members.
        /// </summary>
        IList<MrpRunShortageReportDTO> GetShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<MRPRunDetailReportDTO> GetMRPWorkingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        IList<MrpRunShortageReportDTO> GetStageWiseShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetPurchaseScheduleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes a ReportCallingDTO instead of criteria and range arguments, and yields only a
        /// bool.
        /// </summary>
        bool GetPurchaseScheduleReportGenerationPartyWise(ReportCallingDTO ReportCallingDTO, LoginDTO LoginDTO);

        string GetMRPRunBeforeRunning(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetMRPScheduleReceiptDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        string GetPlanningDetailSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        IList<MrpRunShortageReportDTO> GetMRPWorkSheet(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<PurchaseRequirementCalculationReportDTO> GetPurchaseRequirementCalculationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
