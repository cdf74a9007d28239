using System.Collections.Generic;
using TalraVia.DTO.MMHead;
using Login = Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco.Reporting;
using TalraVia.DTO.MMReports;
using TalraVia.Poco;

namespace TalraVia.CustomCode.MMReports
{
    using Criteria = Evrenia.FrameworkDAL.DTO.Criteria;
    /// <summary>
    /// Report contract for material-management data; most methods take a paging window
    /// (FirstNumber, MaxResult), a filter in CriteriaDTO and the caller's LoginDTO, and return
    /// either a list of report rows or a string.
    /// </summary>
    public interface IMMReportsDAL
    {
        /// <summary>
        /// Method to get MMDocument 
        /// </summary>
        string GetMMDocument(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false, bool IsWithAnex = false);
        /// <summary>
        /// Returns a string rather than typed rows, so callers depend on its text format; changing
        /// the shape of that text changes every consumer.
        /// </summary>
        string GetMMHeadRegister(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Type is passed through as a plain int, so any value the implementation does not handle
        /// is not rejected by this signature.
        /// </summary>
        List<HeadWithDetailRegisterDTO> GetMMHeadRegisterWithDetail(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool IsDocument = false, bool Count = false);

        /// <summary>
        /// Get Register With Detail And Schedule
        /// </summary>
        List<MMHeadWithDetailRegisterWithScheduleDTO> GetMMHeadRegisterDetailWithSchedule(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool IsDocument = false, bool Count = false);

        /// <summary>
        /// Head rows come back with detail and charges together; MakeHeadAndDetailChargeInOne takes
        /// this same list type to merge the charges into one list.
        /// </summary>
        List<MMHeadWithDetailAndChargesDTO> GetMMHeadWithDetailAndChargesRegister(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// IsDocument and Count default to false, so callers that omit them get the non-document,
        /// non-count form.
        /// </summary>
        string GetIndentDocument(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool IsDocument = false, bool Count = false);

        /// <summary>
        /// Unlike GetIndentDocument, this returns typed IndentReport rows and takes no paging
        /// arguments.
        /// </summary>
        IList<IndentReport> GetIndentDocumentWithoutSerialization(Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool IsDocument = false);

        /// <summary>
        /// These two take no paging or Count arguments, so the result is not windowed by
        /// FirstNumber and MaxResult.
        /// </summary>
        string GetIndentHeadRegister(Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);
        /// <summary>
        /// Same inputs as GetIndentHeadRegister; only the detail level of the returned string
        /// differs by name.
        /// </summary>
        string GetIndentWithDetailRegister(Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);

        /// <summary>
        /// Method to get Material Management Pending Register
        /// </summary>
        List<MMPendingRegisterValueReportDTO> GetMMPendingRegister(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Method to get Material Management Pending Register Without Schedule
        /// </summary>
        List<MMPendingRegisterReportQueryWithOutScheduleDTO> GetMMPendingRegisterWithoutSchedule(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);


        /// <summary>
        /// Method to get Material Management Head Pending Register
        /// </summary>
        List<MMHeadPendingRegisterReportQueryDTO> GetMMHeadPendingRegister(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Method to get Rate Comparison Register
        /// </summary>
        List<RateComparisonDTO> GetRateComparison(int Type, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false);

        /// <summary>
        /// Method to get Rate Difference
        /// </summary>
        List<RateDifferenceDTO> GetRateDifference(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Method to get Material Management Document History
        /// </summary>
        List<DocumentHistoryDTO> GetDocumentHistory(Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);


        /// <summary>
        /// Combines paging with the IsDocument and Count switches, both off by default.
        /// </summary>
        List<DocumentWhereUsedDTO> GetWhereUsedRegister(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool IsDocument = false, bool Count = false);


        /// <summary>
        /// Paged and countable, but takes no Type selector, unlike the other pending registers.
        /// </summary>
        List<ScheduleWisePendingDTO> GetScheduleWisePending(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// No paging: the whole summary for the criteria comes back in one list.
        /// </summary>
        List<ItemWiseSummaryRegisterDTO> GetItemWiseSummaryRegister(Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);

        /// <summary>
        /// Make Charge In 1 List for Invoice
        /// </summary>
        string MakeHeadAndDetailChargeInOne(List<MMHeadWithDetailAndChargesDTO> Object, Login.LoginDTO LoginDTO);

        /// <summary>
        /// Add CopyName List By CopyName ,CopyType OR By List Of CopyType By Default List AS "OriginalCopy", "CompanyCopy","BankCopy","SupplierCopy"
        /// </summary>
        List<object> AddCopyDetails(List<MMHeadReport> target, List<DocCopyNameTypeDTO> DocCopyNameTypeDTOs, int IsOriginal, Login.LoginDTO LoginDTO);

        /// <summary>
        /// Get data Into List From default List AS "OriginalCopy", "CompanyCopy","BankCopy","SupplierCopy"
        /// </summary>
        List<object> DefaultAddCopyDetails(List<MMHeadReport> target, Login.LoginDTO LoginDTO);
        /// <summary>
        /// The count flag is spelled Iscount here, so callers passing it by name must use that
        /// spelling rather than Count.
        /// </summary>
        List<LoadPendingInDeliveryDTO> GetLoadMMPendingInDelivery(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Iscount = false);


        /// <summary>
        /// Get document data not from LINQ
        /// </summary>
        string GetNewIndentDocument(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool IsDocument = false, bool Count = false);


        /// <summary>
        /// Get Report on selection of Sales Register
        /// For Drug Details in sales register
        /// </summary>
        List<DrugSalesDTO> GetDrugSaleReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);


        /// <summary>
        /// Get Report on selection of Specialty Optical Sales Register
        /// </summary>
        List<ERPGLASSPRESCRIPTIONREPORTDTO> GetOBLARIOPrescriptionReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Get Report for Fitting Status Track
        /// </summary>
        List<FittingStatusTrackDTO> GetFittingStatusTrackReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Update Fitting Status of Sales Prescription
        /// </summary>
        string UpdateFittingStatus(Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);

        /// <summary>
        /// Update Pending PO Status of Material Receipt Note.
        /// </summary>
        string UpdatePendingPOStatus(Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);

        /// <summary>
        /// Get Lens Invoice With Annexure Printing Report
        /// </summary>
        string GetInvoiceWithAnnexurePrintingReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO);


        /// <summary>
        /// Same return type as GetMMHeadRegisterWithDetail, so either can feed a consumer of
        /// HeadWithDetailRegisterDTO rows.
        /// </summary>
        List<HeadWithDetailRegisterDTO> GetMMHeadRegisterDetailWithProcessReport(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool IsDocument = false, bool Count = false);

        /// <summary>
        /// Same return type as the three methods below, so they can share one row consumer.
        /// </summary>
        List<MMPendingStatusReportDTO> GetMMPendingStatusReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// BizTransactionClassId comes before Type in this group; keep that order when adding
        /// overloads so positional calls stay correct.
        /// </summary>
        List<MMPendingStatusReportDTO> GetMMRegisterPartyWiseSummaryReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Same parameter order as GetMMRegisterPartyWiseSummaryReport.
        /// </summary>
        List<MMPendingStatusReportDTO> GetMMPendingRegisterListReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Same parameter order as GetMMRegisterPartyWiseSummaryReport.
        /// </summary>
        List<MMPendingStatusReportDTO> GetMMRegisterItemWiseReport(int BizTransactionClassId, int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// The three work-order methods share one row type; only the summary variant takes a Type
        /// selector.
        /// </summary>
        List<WorkOrderStatusReportDTO> GetWorkOrderStatusReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Type sits before the paging pair, as in the other Type-taking methods.
        /// </summary>
        List<WorkOrderStatusReportDTO> GetWorkOrderSummaryReport(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes the same arguments as GetWorkOrderStatusReport.
        /// </summary>
        List<WorkOrderStatusReportDTO> GetWorkOrderListReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Paged and countable in the same shape as the other register methods.
        /// </summary>
        List<SalesRegisterChargesWithDimensionDTO> GetSalesRegisterChargesWithDimension(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// To get report from MV instead of query.
        /// </summary>
        List<HeadWithDetailRegisterDTO> GetRegisterDetailNewUsingMV_MMRegister(int Type, int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool IsDocument = false, bool Count = false);

        /// <summary>
        /// JPC WISE LOT REPORT
        /// </summary>
        List<JPCWiseLotReportDTO> GetJPCWiseLotReport(int FirstNumber, int MaxResult, Criteria.CriteriaDTO CriteriaDTO, Login.LoginDTO LoginDTO, bool Count = false);
    }
}
