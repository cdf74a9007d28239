/*
 * Duty and tax reporting and conversion: as-such and excise credit reports, registers, commission
 * and differential duty reports, GST detail queries, conversion of GB4, sales, purchase, advance
 * and note data to GST, a GST list, and raw data export. The paged reports share a FirstNumber,
 * MaxResult, criteria and login shape, with an optional Count flag that defaults to false, and
 * several also take a leading int type. Reports return strings, while the five ToGST conversions
 * return bools.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.DutyTax
{
    public interface IDutyTaxBLL
    {
        /// <summary>
        /// Unlike the paged reports, this takes no window and no Count flag, only criteria and
        /// login.
        /// </summary>
        string GetAsSuchDocumentAnnexure(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        /// <summary>
        /// The parameter is lower-case type here and in GetDetailsOfAsSuch and GetCenvatRegister,
        /// but Type in GetDutyItemLevel and the GST detail calls, and named arguments must match
        /// each casing.
        /// </summary>
        string GetExciseDutyCreditAvailable(int type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetExciseDutyCreditAvailableItemLevel(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetDetailsOfAsSuch(int type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetAsSuchAvailedDocumentWise(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetDutyItemLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetAsSuchStockTotalComparison(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetRG23DReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetCenvatRegister(int type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetRg1RegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetARE3RegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetRG23ExciseReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetCommissionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetDifferentialDutyTaxReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string GetGSTDetailsNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetGSTItemDetailsNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Each ToGST call takes only criteria and login and returns a bool.
        /// </summary>
        bool GB4ToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        bool SalesToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        bool PurchaseToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        bool AdvanceToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        bool NoteToGST(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GSTSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        /// <summary>
        /// Like GSTSelectList, this takes no paging window, only criteria and login.
        /// </summary>
        string PrepareRawDataExport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
