/*
 * Declares the duty and tax reporting contract: duty abstract, document and item level reports,
 * excise duty credit and as-such registers, RG23D, Cenvat, RG1, ARE3, RG23 excise, commission,
 * differential duty, and GST returns and details. Most members take FirstNumber and MaxResult with
 * criteria and a login and return typed DTO lists, and several also take a Type selector first.
 * GetTaxInvoice and the GSTR1, GSTR1 HTML, GSTR3B and GST ledger reports return a string instead.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.DutyTariff;

namespace TalraVia.CustomCode.DutyTax
{
    public interface IDutyTaxDAL
    {
        /// <summary>
        /// Type, FirstNumber and MaxResult come before the criteria. Count defaults to false, so
        /// callers that leave it off pass false. The next three duty reports share this shape.
        /// </summary>
        List<DutyAbstractReportDTO> GetDutyAbstract(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<DutyDocumentLevelReportDTO> GetDutyDocumentLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<DutyDocumentItemLevelReportDTO> GetDutyItemDocumentLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<DutyItemLevelReportDTO> GetDutyItemLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Takes no paging pair and no Count flag, unlike the excise credit members around it.
        /// </summary>
        List<AsSuchDocumentAnnexureDTO> GetAsSuchDocumentAnnexure(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Spells its selector in lower case as type, as GetDetailsOfAsSuch does; the item-level
        /// variant below drops the selector but keeps paging and Count.
        /// </summary>
        List<ExciseDutyCreditAvailableDTO> GetExciseDutyCreditAvailable(int type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<ExciseDutyCreditAvailableItemDTO> GetExciseDutyCreditAvailableItemLevel(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<AsSuchAvailedAvailableDTO> GetDetailsOfAsSuch(int type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        
        List<AsSuchAvailedDocumentDTO> GetAsSuchAvailedDocumentWise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Returns a string and takes no paging arguments.
        /// </summary>
        string GetTaxInvoice(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<BookingReportDTO> GetBooking(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<AsSuchStockTotalComparisonDTO> GetAsSuchStockTotalComparison(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<RG23DReportDTO> GetRG23DReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<CenvatRegisterDTO> GetCenvatRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<Rg1RegisterReportDTO> GetRg1RegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<ARE3RegisterReportDTO> GetARE3RegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<RG23ExciseReportDTO> GetRG23ExciseReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<CommissionReportDTO> GetCommissionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<TaxDifferentialDutyReportDTO> GetDifferentialDutyTaxReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes the paging pair but no Count flag and returns a string; the HTML variant,
        /// GetGSTR3BReport and GetGSTLedgerReport have the same shape.
        /// </summary>
        string GetGSTR1Report(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetGSTR1HTMLReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// The return type is written fully qualified from TalraVia.DTO.GST, a namespace this file
        /// does not import.
        /// </summary>
        List<TalraVia.DTO.GST.GSTDTONew> GSTSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetGSTR3BReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetGSTLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Both GST details members have identical parameters and return types and differ only in
        /// name.
        /// </summary>
        List<GSTDetailsReportDTO> GetGSTDetailsNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<GSTDetailsReportDTO> GetGSTItemDetailsNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
