/*
 * Loads, for a batch of printable documents, each kind of child row (charges, GST summaries,
 * contacts, prescriptions, mails, parameters, lots, packs, bins and more) with one SQL query per
 * kind, and builds the criteria maps the head and register queries are filtered with. Every query
 * text carries a :documentids marker that GetStreamLinedDocumentRows replaces with the id list
 * passed through ToSafeIdList before running it on the data-access object it is given. Each GetX
 * loader wraps the same query in GetDocumentRows, which creates its own data-access object and
 * closes it in a finally block. The summary and parameter loaders attach their rows to heads or
 * lines by id; all other loaders return a flat list for the caller to split.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MMReports;

namespace TalraVia.CustomCode.MMReports
{
    /// <summary>
    /// Child loaders of the printable document (charges, tax summaries, party-branch add-ons,
    /// contacts, prescriptions, mails, and the line-level blocks) and the criteria helpers of the
    /// document and register queries. Each loader takes a comma-joined id list and returns the
    /// rows of all those documents in one query; the caller matches them to heads or lines. The
    /// StreamLined form runs on the caller's data-access object, the plain form opens its own.
    /// </summary>
    public partial class MMReportsDAL : IMMReportsDAL
    {
        #region Row loaders

        /// <summary>
        /// Runs a child query with its :documentids marker replaced by the checked id list, on the
        /// given data-access object. An empty id list gives an empty result without a query.
        /// </summary>
        private List<T> GetStreamLinedDocumentRows<T>(string Sql, string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // IsNullOrWhiteSpace catches null, "" and blank strings alike, so no query is built or
            // run and ToSafeIdList is never called for them.
            if (string.IsNullOrWhiteSpace(DocumentIds))
            {
                // A new list on each call, never null, so callers can match against it or add to
                // it without a null check.
                return new List<T>();
            }
            // Replace swaps every occurrence of the marker; each query text here holds it once,
            // inside an "in (...)" clause, so a list such as "12,15" gives "in (12,15)".
            return GenericDal.ExceuteSelectQuery<T>(Sql.Replace(":documentids", ToSafeIdList(DocumentIds)), LoginDTO, -1, -1, null);
        }

        /// <summary>
        /// As GetStreamLinedDocumentRows, on a data-access object of its own that is closed after.
        /// </summary>
        private List<T> GetDocumentRows<T>(string Sql, string DocumentIds, LoginDTO LoginDTO)
        {
            // Each plain loader call gets a data-access object of its own, so calling several of
            // them runs each query on a separate object rather than a shared one.
            IGenericLazyLoadingFrameDAL GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                // The empty-list check sits in the called method, so a blank id list still creates
                // this object and closes it, but runs no query.
                return GetStreamLinedDocumentRows<T>(Sql, DocumentIds, LoginDTO, GenericDal);
            }
            catch (Exception)
            {
                // The bare throw rethrows the same exception with its stack trace; the finally
                // block below still runs first.
                throw;
            }
            finally
            {
                // Runs on return and on exception alike, so the object is closed whatever the
                // query does.
                GenericDal.CloseConnection();
            }
        }
        #endregion

        #region Head children

        /// <summary>
        /// The inner joins on MCHARGEDETAIL and MFORMULA drop any charge row whose charge detail or
        /// formula is missing, while the left joins on MACCOUNT keep rows with no party or contra
        /// account and leave those code and name columns null. Sorting by document, detail and
        /// serial number keeps each line's charges together in entry order.
        /// </summary>
        const string MMChargesSql = @"select a.MMCHARGESID as MMChargesId, a.DOCUMENTID as DocumentId, a.DOCUMENTDETAILID as DocumentDetailId,
 a.SLNO as MMChargesSlNo, a.FORMULAID as FormulaId, f.FORMULACODE as FormulaCode, f.FORMULANAME as FormulaName,
 f.FORMULAEXPRESSION as FormulaExpression, f.PRINTINGNAME as FormulaPrintingName,
 a.INPUTVALUE as MMChargesInputValue, a.CALCULATEDON as MMChargesCalculatedOn, a.CALCULATEDVALUE as MMChargesCalculatedValue,
 a.AMOUNTPLUS as MMChargesAmountPlus, a.AMOUNTMINUS as MMChargesAmountMinus, a.FCCALCULATEDVALUE as MMChargesFCCalculatedValue,
 a.CHARGEDETAILID as ChargeDetailId, c.CHARGEID as ChargeDetailChargeId, c.SLNO as ChargeDetailSlNo,
 c.CHARGENATURE as ChargeDetailChargeNature, c.PRINTREQUIRED as ChargeDetailPrintRequired,
 a.PARTYACCOUNTID as PartyAccountId, pa.ACCOUNTCODE as PartyAccountCode, pa.ACCOUNTNAME as PartyAccountName,
 a.CONTRAACCOUNTID as ContraAccountId, ca.ACCOUNTCODE as ContraAccountCode, ca.ACCOUNTNAME as ContraAccountName,
 a.REMARKS as MMChargesRemarks
 from TMMCHARGES a
 inner join MCHARGEDETAIL c on (a.CHARGEDETAILID = c.CHARGEDETAILID)
 inner join MFORMULA f on (a.FORMULAID = f.FORMULAID)
 left outer join MACCOUNT pa on (a.PARTYACCOUNTID = pa.ACCOUNTID)
 left outer join MACCOUNT ca on (a.CONTRAACCOUNTID = ca.ACCOUNTID)
 where a.DOCUMENTID in (:documentids)
 order by a.DOCUMENTID, a.DOCUMENTDETAILID, a.SLNO";

        /// <summary>
        /// Charge lines of the documents, head-level (detail id -1 or -2) and line-level alike,
        /// with their formula, charge-detail and account names.
        /// </summary>
        private List<MMDocumentChargesDTO> GetStreamLinedNewDocumentMMCharges(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Returns one flat list for all documents; the caller splits it by DocumentId and
            // DocumentDetailId, so head-level and line-level charges both arrive here.
            return GetStreamLinedDocumentRows<MMDocumentChargesDTO>(MMChargesSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedNewDocumentMMCharges, on its own data-access object.</summary>
        private List<MMDocumentChargesDTO> GetNewDocumentMMCharges(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentChargesDTO>(MMChargesSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// GST charge totals of the documents' lines from TMMCHARGESPIVOT, grouped by the given
        /// key columns (the tariff of the item, or the GST table and rate).
        /// </summary>
        private static string TaxSummarySql(string KeyColumns, string GroupColumns)
        {
            // KeyColumns goes into the select list and GroupColumns into the group by, so every
            // non-aggregated column of KeyColumns must also be in GroupColumns or the query fails.
            // Values are summed over the group while each input rate is taken as its max, so lines
            // with one rate give that rate; e.g. two lines of CGST 9 with values 45 and 27 give
            // CGSTCalculatedValue 72 and CGSTInputValue 9. The inner joins to TMMDETAIL and MITEM
            // drop pivot rows without a line or item, and a line with no tariff or table falls
            // into a group with null key columns.
            return @"select a.DOCUMENTID as DocumentId, " + KeyColumns + @",
 CAST(sum(a.AVAL) as Double PRECISION) as AssesableValue,
 CAST(sum(a.CGSTVALUE) as Double PRECISION) as CGSTCalculatedValue, CAST(max(a.CGSTINPUT) as Double PRECISION) as CGSTInputValue,
 CAST(sum(a.SGSTVALUE) as Double PRECISION) as SGSTCalculatedValue, CAST(max(a.SGSTINPUT) as Double PRECISION) as SGSTInputValue,
 CAST(sum(a.IGSTVALUE) as Double PRECISION) as IGSTCalculatedValue, CAST(max(a.IGSTINPUT) as Double PRECISION) as IGSTInputValue,
 CAST(sum(a.CESSGSTVALUE) as Double PRECISION) as CESSGSTCalculatedValue, CAST(max(a.CESSGSTINPUT) as Double PRECISION) as CESSGSTTinputValue,
 CAST(sum(a.UGSTVALUE) as Double PRECISION) as UGSTCalculatedValue, CAST(max(a.UGSTINPUT) as Double PRECISION) as UGSTInputValue,
 CAST(sum(a.FREIGHTAMTVALUE) as Double PRECISION) as FREIGHTAMTCalculatedValue, CAST(sum(a.PANDFAMTVALUE) as Double PRECISION) as PANDFAMTCalculatedValue,
 CAST(sum(a.GSTTAXVALVALUE) as Double PRECISION) as GSTTAXVALCalculatedValue, CAST(sum(a.INSURANCEVALUE) as Double PRECISION) as INSURANCECalculatedValue
 from TMMCHARGESPIVOT a
 inner join TMMDETAIL mmdetail on (a.DOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID)
 inner join MITEM item on (mmdetail.ITEMID = item.ITEMID)
 left outer join MDUTYTARIFF solvofen on (item.DUTYTARIFFID = solvofen.DUTYTARIFFID)
 left outer join MGSTTABLE gsttable on (mmdetail.GSTTABLEID = gsttable.GSTTABLEID)
 where a.DOCUMENTID in (:documentids)
 group by a.DOCUMENTID, " + GroupColumns;
        }

        /// <summary>
        /// Built once when the class is first used; groups by tariff code and name, so lines of all
        /// items sharing a tariff give one row per document.
        /// </summary>
        static readonly string SOLVOFENSummarySql = TaxSummarySql(
            "solvofen.DUTYTARIFFCODE as ItemGSTTariffCode, solvofen.DUTYTARIFFNAME as ItemGSTTariffName",
            "solvofen.DUTYTARIFFCODE, solvofen.DUTYTARIFFNAME");

        /// <summary>
        /// GSTPercentage is the largest IGST+CGST+SGST input rate of the group, e.g. CGST 9, SGST
        /// 9, IGST 0 gives 18; being an aggregate, it is left out of the group-by columns.
        /// </summary>
        static readonly string TAXSummarySql = TaxSummarySql(
            "gsttable.GSTTABLEID as ItemGSTTableId, gsttable.GSTTABLECODE as ItemGSTTableCode, gsttable.GSTTABLENAME as ItemGSTTableName, CAST(max(a.IGSTINPUT + a.CGSTINPUT + a.SGSTINPUT) as Double PRECISION) as GSTPercentage",
            "gsttable.GSTTABLEID, gsttable.GSTTABLECODE, gsttable.GSTTABLENAME");

        /// <summary>
        /// Tax totals per SOLVOFEN (duty tariff of the item) put on each head as SOLVOFENSummaryDTO.
        /// </summary>
        private List<MMDocumentHeadDTO> GetStreamLinedSOLVOFENSummary(string DocumentIds, List<MMDocumentHeadDTO> MMDocumentHeadDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Runs one query for all documents on the caller's object, then splits the rows per
            // head below.
            List<SOLVOFENSummaryDTO> Rows = GetStreamLinedDocumentRows<SOLVOFENSummaryDTO>(SOLVOFENSummarySql, DocumentIds, LoginDTO, GenericDal);
            // Changes the heads in the given list and hands back that same list. FindAll gives
            // each head a new list, empty when it has no rows, so after this call the field is
            // never null; matching is by DocumentId against MMHeadId, scanning all rows for each
            // head.
            MMDocumentHeadDTOs.ForEach(Head => Head.SOLVOFENSummaryDTO = Rows.FindAll(Row => Row.DocumentId == Head.MMHeadId));
            return MMDocumentHeadDTOs;
        }

        /// <summary>As GetStreamLinedSOLVOFENSummary, on its own data-access object.</summary>
        private List<MMDocumentHeadDTO> GetSOLVOFENSummary(string DocumentIds, List<MMDocumentHeadDTO> MMDocumentHeadDTOs, LoginDTO LoginDTO)
        {
            // Same matching as the StreamLined form, with the rows loaded on a data-access object
            // opened and closed inside GetDocumentRows.
            List<SOLVOFENSummaryDTO> Rows = GetDocumentRows<SOLVOFENSummaryDTO>(SOLVOFENSummarySql, DocumentIds, LoginDTO);
            MMDocumentHeadDTOs.ForEach(Head => Head.SOLVOFENSummaryDTO = Rows.FindAll(Row => Row.DocumentId == Head.MMHeadId));
            return MMDocumentHeadDTOs;
        }

        /// <summary>
        /// Tax totals per GST table and rate put on each head as TAXSummaryDTO.
        /// </summary>
        private List<MMDocumentHeadDTO> GetStreamLinedTAXSummary(string DocumentIds, List<MMDocumentHeadDTO> MMDocumentHeadDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Same single query and per-head split as the tariff summary, but grouped by GST table
            // and rate.
            List<TAXSummaryDTO> Rows = GetStreamLinedDocumentRows<TAXSummaryDTO>(TAXSummarySql, DocumentIds, LoginDTO, GenericDal);
            // Each head gets its own FindAll list, empty when none of its lines has a GST table
            // row.
            MMDocumentHeadDTOs.ForEach(Head => Head.TAXSummaryDTO = Rows.FindAll(Row => Row.DocumentId == Head.MMHeadId));
            return MMDocumentHeadDTOs;
        }

        /// <summary>As GetStreamLinedTAXSummary, on its own data-access object.</summary>
        private List<MMDocumentHeadDTO> GetTAXSummary(string DocumentIds, List<MMDocumentHeadDTO> MMDocumentHeadDTOs, LoginDTO LoginDTO)
        {
            // Loads on a data-access object of its own, then attaches rows exactly as the
            // StreamLined form does.
            List<TAXSummaryDTO> Rows = GetDocumentRows<TAXSummaryDTO>(TAXSummarySql, DocumentIds, LoginDTO);
            MMDocumentHeadDTOs.ForEach(Head => Head.TAXSummaryDTO = Rows.FindAll(Row => Row.DocumentId == Head.MMHeadId));
            return MMDocumentHeadDTOs;
        }

        /// <summary>
        /// The :documentids marker here is filled with party-branch ids, not document ids; the
        /// inner join to MADDONFIELDS drops values whose field definition is missing, and a branch
        /// gives one row per add-on field.
        /// </summary>
        const string PartyBranchAddonSql = @"select a.PARTYBRANCHID as PartyBranchId, f.FIELDCODE as FieldCode, a.FIELDVALUE as FieldValue
 from MPARTYBRANCHADDON a inner join MADDONFIELDS f on (a.ADDONFIELDID = f.ADDONFIELDID)
 where a.PARTYBRANCHID in (:documentids)";

        /// <summary>
        /// Add-on field values of the party branches (the id list here holds party-branch ids).
        /// </summary>
        private List<MMDocumentPartyBranchAddonDTO> GetStreamLinedMMDocumentPartyBranchAddonDTO(string PartyBranchIds, List<MMDocumentHeadDTO> MMDocumentHeadDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Rows are keyed by PartyBranchId only, so the caller matches them to heads through
            // each head's party branch.
            return GetStreamLinedDocumentRows<MMDocumentPartyBranchAddonDTO>(PartyBranchAddonSql, PartyBranchIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedMMDocumentPartyBranchAddonDTO, on its own data-access object.</summary>
        private List<MMDocumentPartyBranchAddonDTO> GetMMDocumentPartyBranchAddonDTO(string PartyBranchIds, List<MMDocumentHeadDTO> MMDocumentHeadDTOs, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentPartyBranchAddonDTO>(PartyBranchAddonSql, PartyBranchIds, LoginDTO);
        }

        /// <summary>
        /// The inner join matches contacts whose OBJECTID equals the head's party branch, so a
        /// branch with three contacts gives three rows for that document and a branch with none
        /// gives no row at all.
        /// </summary>
        const string PartyBranchContactSql = @"select mmhead.DOCUMENTID as DocumentId, mmhead.PARTYBRANCHID as PartyBranchId,
 contact.NAME as PartyBranchContactName, contact.FIRSTNAME as PartyBranchContactFirstName, contact.MIDDLENAME as PartyBranchContactMiddleName,
 contact.LASTNAME as PartyBranchContactLastName, contact.SALUTATION as PartyBranchContactSalutation, contact.PHONENO as PartyBranchContactPhone,
 contact.MOBILENO as PartyBranchContactMobile, contact.DESIGNATION as PartyBranchContactDesignation, contact.MAILID as PartyBranchContactMailId
 from TMMHEAD mmhead inner join MCONTACT contact on (contact.OBJECTID = mmhead.PARTYBRANCHID)
 where mmhead.DOCUMENTID in (:documentids)";

        /// <summary>Contacts of the party branch of each document.</summary>
        private List<MMDocumentPartyBranchContactDTO> GetStreamLinedNewDocumentPartyBranchContact(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Flat list; a document can appear once per contact of its branch or not at all.
            return GetStreamLinedDocumentRows<MMDocumentPartyBranchContactDTO>(PartyBranchContactSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedNewDocumentPartyBranchContact, on its own data-access object.</summary>
        private List<MMDocumentPartyBranchContactDTO> GetNewDocumentPartyBranchContact(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentPartyBranchContactDTO>(PartyBranchContactSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Prescriptions whose document has no TMMHEAD row are dropped by the inner join; the
        /// contact, party, branch, creating user and doctor are left joins, so a prescription
        /// without any of them is kept with those columns null.
        /// </summary>
        const string GlassPrescriptionSql = @"select p.DOCUMENTID as DocumentId, p.RDVSPH as RDVSPH, p.RDVCY as RDVCY, p.RDVAXIS as RDVAXIS, p.RDVVA as RDVVA,
 p.LDVSPH as LDVSPH, p.LDVCY as LDVCY, p.LDVAXIS as LDVAXIS, p.LDVVA as LDVVA, p.RNVSPH as RNVSPH, p.RNVVA as RNVVA, p.LNVSPH as LNVSPH, p.LNVVA as LNVVA,
 p.RGLASSTYPE as RGLASSTYPE, p.LGLASSTYPE as LGLASSTYPE, contact.NAME as ContactName, contact.FIRSTNAME as ContactFirstName,
 contact.LASTNAME as ContactLastName, contact.DOB as ContactDOB, contact.MAILID as ContactMail, contact.MOBILENO as ContactMobile,
 contact.SEX as ContactSex, mmhead.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName,
 mmhead.PARTYBRANCHID as PartyBranchId, partybranch.PARTYBRANCHCODE as PartyBranchCode, partybranch.PARTYBRANCHNAME as PartyBranchName,
 cby.USERNAME as CreatedByName, p.CREATEDON as CreatedOn, doctor.EMPLOYEECODE as DoctorCode, doctor.EMPLOYEENAME as DoctorName
 from TERPGLASSPRESCRIPTION p
 inner join TMMHEAD mmhead on (p.DOCUMENTID = mmhead.DOCUMENTID)
 left outer join MCONTACT contact on (mmhead.CONTACTID = contact.CONTACTID)
 left outer join MPARTY party on (mmhead.PARTYID = party.PARTYID)
 left outer join MPARTYBRANCH partybranch on (mmhead.PARTYBRANCHID = partybranch.PARTYBRANCHID)
 left outer join MUSER cby on (p.CREATEDBYID = cby.USERID)
 left outer join MEMPLOYEE doctor on (p.DOCTORID = doctor.EMPLOYEEID)
 where p.DOCUMENTID in (:documentids)";

        /// <summary>Eye-glass prescriptions recorded on the documents, with patient and doctor.</summary>
        private List<ERPGlassPrescriptionMMDocuemntDTO> GetStreamLinedERPGlassPrescriptionMMDocuemnt(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Flat list keyed by DocumentId; a document with several prescriptions gives several
            // rows.
            return GetStreamLinedDocumentRows<ERPGlassPrescriptionMMDocuemntDTO>(GlassPrescriptionSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedERPGlassPrescriptionMMDocuemnt, on its own data-access object.</summary>
        private List<ERPGlassPrescriptionMMDocuemntDTO> GetERPGlassPrescriptionMMDocuemnt(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<ERPGlassPrescriptionMMDocuemntDTO>(GlassPrescriptionSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Mail addresses each document was sent to, joined with commas into one MailList per
        /// document.
        /// </summary>
        private List<MMDocumentMailsDTO> GetDocumentMails(string DocumentIds, LoginDTO LoginDTO)
        {
            // Groups TMAILLOG rows by OBJECTID, read here as the document id, and string_agg with
            // distinct collapses repeated addresses, so mails to a, b and a again give one row
            // whose MailList holds a and b once each, comma-joined, in no fixed order. Documents
            // never mailed give no row.
            return GetDocumentRows<MMDocumentMailsDTO>(@"select m.OBJECTID as DocumentId, string_agg(distinct m.MAILTO, ',') as MailList
 from TMAILLOG m where m.OBJECTID in (:documentids) group by m.OBJECTID", DocumentIds, LoginDTO);
        }
        #endregion

        #region Line children

        /// <summary>
        /// The four inner joins drop parameter rows whose parameter, line or item is missing.
        /// Ordering by line, sample number and serial number keeps each line's parameters grouped
        /// by sample in entry order.
        /// </summary>
        const string ParameterDetailSql = @"select d.ITEMID as ItemId, i.ITEMCODE as ItemCode, i.ITEMNAME as ItemName, a.DOCUMENTID as DocumentId,
 a.DOCUMENTDETAILID as DocumentDetailId, a.SAMPLENUMBER as SampleNumber, a.SLNO as SlNo, a.PARAMETERID as ParameterId,
 c.PARAMETERCODE as ParameterCode, c.PARAMETERNAME as ParameterName, a.ACTUAL as Actual, a.INPUTID as InputId,
 a.STANDARD as Standard, a.MINIMUM as Minimum, a.MAXIMUM as Maximum, a.REMARKS as Remarks, a.STANDARDTEXT as StandardText,
 a.ACTUALTEXT as ActualText, a.SUPPLIERINSPECTIONREPORT as SupplierInspectionReport, a.SUPPLIERTESTCERTIFICATENO as SupplierTestCertificateNo,
 a.CHEMICALANALYSISREPORTNO as ChemicalAnalysisReportNo, a.TOLLERANCEPLUSPERCENT as TollerancePlusPercent, a.TOLLERANCEMINUSPERCENT as TolleranceMinusPercent
 from TMMPARAMETER a
 inner join MPARAMETER c on (a.PARAMETERID = c.PARAMETERID)
 inner join TMMDETAIL d on (a.DOCUMENTDETAILID = d.DOCUMENTDETAILID)
 inner join MITEM i on (d.ITEMID = i.ITEMID)
 where a.DOCUMENTID in (:documentids)
 order by a.DOCUMENTDETAILID, a.SAMPLENUMBER, a.SLNO";

        /// <summary>
        /// Puts the quality parameters recorded on each line into its DocumentParameterArray and
        /// returns the lines.
        /// </summary>
        private List<MMDocumentDetailDTO> GetStreamLinedTMMParameterDetail(string DocumentIds, List<MMDocumentHeadDTO> MMDocumentHeadDTOs, List<MMDocumentDetailDTO> MMDocumentDetailDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // One query for all documents on the caller's object; the rows are split per line
            // below.
            List<MMDocumentParameterDTO> Rows = GetStreamLinedDocumentRows<MMDocumentParameterDTO>(ParameterDetailSql, DocumentIds, LoginDTO, GenericDal);
            // Matches on DocumentDetailId against MMDetailId; FindAll keeps the query's sample and
            // serial order within each line, and a line without parameters gets an empty list, not
            // null. The lines are changed in place and the same list is returned.
            MMDocumentDetailDTOs.ForEach(Detail => Detail.DocumentParameterArray = Rows.FindAll(Row => Row.DocumentDetailId == Detail.MMDetailId));
            return MMDocumentDetailDTOs;
        }

        /// <summary>As GetStreamLinedTMMParameterDetail, on its own data-access object.</summary>
        private List<MMDocumentDetailDTO> GetTMMParameterDetail(string DocumentIds, List<MMDocumentHeadDTO> MMDocumentHeadDTOs, List<MMDocumentDetailDTO> MMDocumentDetailDTOs, LoginDTO LoginDTO)
        {
            // Loads on a data-access object of its own and splits per line exactly as the
            // StreamLined form does.
            List<MMDocumentParameterDTO> Rows = GetDocumentRows<MMDocumentParameterDTO>(ParameterDetailSql, DocumentIds, LoginDTO);
            MMDocumentDetailDTOs.ForEach(Detail => Detail.DocumentParameterArray = Rows.FindAll(Row => Row.DocumentDetailId == Detail.MMDetailId));
            return MMDocumentDetailDTOs;
        }

        /// <summary>
        /// TMMDETAILPROCESS is filtered through its line's DOCUMENTID in the TMMDETAIL join, so
        /// only processes whose line exists are returned. MPROCESS is joined twice, as pr for the
        /// process and sp for the sub-process, and the pay and receive accounts come from the main
        /// process.
        /// </summary>
        const string DetailProcessSql = @"select a.MMDETAILPROCESSID as MMDetailProcessId, a.DOCUMENTDETAILID as DocumentDetailId, a.SLNO as MMDetailProcessSlNo,
 a.PROCESSID as ProcessId, pr.PROCESSCODE as ProcessCode, pr.PROCESSNAME as ProcessName, a.PROCESSTYPEID as ProcessTypeId,
 pt.PROCESSTYPECODE as ProcessTypeCode, pt.PROCESSTYPENAME as ProcessTypeName, a.SUBPROCESSID as SubProcessId,
 sp.PROCESSCODE as SubProcessCode, sp.PROCESSNAME as SubProcessName, a.RATE as MMDetailProcessRate,
 pr.PAYACCOUNTID as PayAccountId, pa.ACCOUNTNAME as PayAccountName, pr.RECEIVEACCOUNTID as ReceiveAccountId, ra.ACCOUNTNAME as ReceiveAccountName
 from TMMDETAILPROCESS a
 inner join TMMDETAIL d on (a.DOCUMENTDETAILID = d.DOCUMENTDETAILID)
 inner join MPROCESS pr on (a.PROCESSID = pr.PROCESSID)
 left outer join MPROCESSTYPE pt on (a.PROCESSTYPEID = pt.PROCESSTYPEID)
 left outer join MPROCESS sp on (a.SUBPROCESSID = sp.PROCESSID)
 left outer join MACCOUNT pa on (pr.PAYACCOUNTID = pa.ACCOUNTID)
 left outer join MACCOUNT ra on (pr.RECEIVEACCOUNTID = ra.ACCOUNTID)
 where d.DOCUMENTID in (:documentids)
 order by a.DOCUMENTDETAILID, a.SLNO";

        /// <summary>Processes recorded on the documents' lines.</summary>
        private List<MMDocumentProcessDTO> GetStreamLinedMMDetailProcess(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            return GetStreamLinedDocumentRows<MMDocumentProcessDTO>(DetailProcessSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedMMDetailProcess, on its own data-access object.</summary>
        private List<MMDocumentProcessDTO> GetMMDetailProcess(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentProcessDTO>(DetailProcessSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// SCHEDULEDATE is selected twice, so MMScheduleScheduleDate and MMScheduleDate always hold
        /// the same value. The left joins keep schedules without a party branch, with the branch
        /// and party columns null; the party is reached through the branch.
        /// </summary>
        const string DetailScheduleSql = @"select a.MMSCHEDULEID as MMScheduleId, a.DOCUMENTID as DocumentId, a.DOCUMENTDETAILID as DocumentDetailId,
 a.SLNO as MMScheduleSlNo, pb.PARTYID as PartyId, party.PARTYCODE as PartyCode, party.PARTYNAME as PartyName,
 a.PARTYBRANCHID as PartyBranchId, pb.PARTYBRANCHCODE as PartyBranchCode, pb.PARTYBRANCHNAME as PartyBranchName,
 pb.PARTYBRANCHSHORTNAME as PartyBranchShortName, a.SCHEDULEDATE as MMScheduleScheduleDate, a.SCHEDULEDATE as MMScheduleDate,
 a.SCHEDULEQUANTITY as MMScheduleScheduleQuantity, a.GOODQUANTITY as MMScheduleGoodQuantity, a.REJECTEDQUANTITY as MMScheduleRejectedQuantity,
 a.REWORKQUANTITY as MMScheduleReworkQuantity, a.OTHERQUANTITY as MMScheduleOtherQuantity, a.REMARKS as MMScheduleRemarks
 from TMMSCHEDULE a
 left outer join MPARTYBRANCH pb on (a.PARTYBRANCHID = pb.PARTYBRANCHID)
 left outer join MPARTY party on (pb.PARTYID = party.PARTYID)
 where a.DOCUMENTID in (:documentids)
 order by a.DOCUMENTDETAILID, a.SLNO";

        /// <summary>Delivery schedules of the documents' lines.</summary>
        private List<MMDocumentScheduleDTO> GetStreamLinedMMDetailSchedule(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            return GetStreamLinedDocumentRows<MMDocumentScheduleDTO>(DetailScheduleSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedMMDetailSchedule, on its own data-access object.</summary>
        private List<MMDocumentScheduleDTO> GetMMDetailSchedule(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentScheduleDTO>(DetailScheduleSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Filtered by OBJECTHEADERID, which holds document ids here, while OBJECTID holds the line
        /// id. The inner joins drop allocations whose cost category or cost centre is missing, and
        /// the order keeps each line's allocations grouped by category serial, then allocation
        /// serial.
        /// </summary>
        const string CostCenterAllocationSql = @"select a.COSTCENTERALLOCATIONID as CostCenterAllocationId, a.OBJECTHEADERTYPEID as ObjectHeaderTypeId,
 a.OBJECTHEADERID as CostCenterAllocationObjectHeaderId, a.OBJECTTYPEID as ObjectTypeId, a.OBJECTID as CostCenterAllocationObjectId,
 a.COSTCATEGORYSLNO as CostCenterAllocationCostCategorySlno, a.COSTCATEGORYID as CostCategoryId, d.COSTCATEGORYCODE as CostCategoryCode,
 d.COSTCATEGORYNAME as CostCategoryName, a.SLNO as CostCenterAllocationSlno, a.COSTCENTERID as CostCenterId, e.COSTCENTERCODE as CostCenterCode,
 e.COSTCENTERNAME as CostCenterName, a.ALLOCATEDQUANTITY as CostCenterAllocationAllocatedQuantity
 from TCOSTCENTERALLOCATION a
 inner join MCOSTCATEGORY d on (a.COSTCATEGORYID = d.COSTCATEGORYID)
 inner join MCOSTCENTER e on (a.COSTCENTERID = e.COSTCENTERID)
 where a.OBJECTHEADERID in (:documentids)
 order by a.OBJECTID, a.COSTCATEGORYSLNO, a.SLNO";

        /// <summary>Cost-centre allocations of the documents' lines (object id is the line id).</summary>
        private List<MMDocumentCostCenterAllocationDTO> GetStreamLinedMMDetailCostCenterAllocation(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            return GetStreamLinedDocumentRows<MMDocumentCostCenterAllocationDTO>(CostCenterAllocationSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedMMDetailCostCenterAllocation, on its own data-access object.</summary>
        private List<MMDocumentCostCenterAllocationDTO> GetMMDetailCostCenterAllocation(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentCostCenterAllocationDTO>(CostCenterAllocationSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Distinct gives one row per document, line and lot number, however many times that lot is
        /// booked on the line.
        /// </summary>
        const string LotDetailSql = @"select distinct a.OBJECTHEADERID as DocumentId, a.OBJECTID as DocumentDetailId, b.LOTNUMBER as LotNumber
 from TLOTDETAIL a inner join TLOT b on (a.LOTID = b.LOTID)
 where a.OBJECTHEADERID in (:documentids)";

        /// <summary>Lot numbers booked against the documents' lines.</summary>
        private List<MMDocumentLotDetailDTO> GetStreamLinedMMLotDetail(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            return GetStreamLinedDocumentRows<MMDocumentLotDetailDTO>(LotDetailSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedMMLotDetail, on its own data-access object.</summary>
        private List<MMDocumentLotDetailDTO> GetMMLotDetail(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentLotDetailDTO>(LotDetailSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Rows of the same lot on the same line are summed into one, e.g. bookings of 5 and 3 give
        /// Quantity 8. max(REMARKS) keeps the single largest remark of the group, not all of them.
        /// </summary>
        const string LotDetailWithQtySql = @"select a.OBJECTHEADERID as DocumentId, a.OBJECTID as DocumentDetailId, a.LOTID as LotId, b.LOTNUMBER as LotNumber,
 b.LOTDATE as LotDate, b.EXPIRYDATE as LotExpiryDate, sum(a.QUANTITY) as Quantity, max(a.REMARKS) as Remarks
 from TLOTDETAIL a inner join TLOT b on (a.LOTID = b.LOTID)
 where a.OBJECTHEADERID in (:documentids)
 group by a.OBJECTHEADERID, a.OBJECTID, a.LOTID, b.LOTNUMBER, b.LOTDATE, b.EXPIRYDATE";

        /// <summary>Lots of the documents' lines with the quantity booked to each.</summary>
        private List<MMDocumentLotDetailWithQtyDTO> GetStreamLinedMMLotDetailWithQty(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            return GetStreamLinedDocumentRows<MMDocumentLotDetailWithQtyDTO>(LotDetailWithQtySql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedMMLotDetailWithQty, on its own data-access object.</summary>
        private List<MMDocumentLotDetailWithQtyDTO> GetMMLotDetailWithQty(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentLotDetailWithQtyDTO>(LotDetailWithQtySql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Quality parameters of the documents' lines from TMMPARAMETER; LotCondition picks those
        /// recorded against a lot, a pack number, or both.
        /// </summary>
        private static string ParameterSql(string LotCondition)
        {
            // LotCondition is appended right after the where clause, so it must begin with "and".
            // Quantity is the line's GOODQUANTITY, repeated on every parameter row of that line,
            // and the parameter set comes from the item, not the line; the left joins keep
            // parameters without a unit, set or lot.
            return @"select a.DOCUMENTID as DocumentId, a.DOCUMENTDETAILID as DocumentDetailId, ps.QUALITYPARAMETERSETID as QualityParameterSetId,
 ps.PARAMETERSETCODE as ParameterSetCode, ps.PARAMETERSETNAME as ParameterSetName, a.PARAMETERID as ParameterId, c.PARAMETERCODE as ParameterCode,
 c.PARAMETERNAME as ParameterName, c.UOMID as UOMId, u.UOMCODE as UOMCode, u.UOMNAME as UOMName, a.STANDARD as Standard, a.STANDARDTEXT as StandardText,
 a.ACTUAL as Actual, a.MINIMUM as Minimum, a.MAXIMUM as Maximum, a.TOLLERANCEPLUSPERCENT as TollerancePlusPercent,
 a.TOLLERANCEMINUSPERCENT as TolleranceMinusPercent, i.ITEMCODE as ItemCode, i.ITEMNAME as ItemName, d.GOODQUANTITY as Quantity,
 lot.LOTNUMBER as LotNumber, a.SLNO as SlNo
 from TMMPARAMETER a
 inner join MPARAMETER c on (a.PARAMETERID = c.PARAMETERID)
 inner join TMMDETAIL d on (a.DOCUMENTDETAILID = d.DOCUMENTDETAILID)
 inner join MITEM i on (d.ITEMID = i.ITEMID)
 left outer join MUOM u on (c.UOMID = u.UOMID)
 left outer join MQUALITYPARAMETERSET ps on (i.QUALITYPARAMETERSETID = ps.QUALITYPARAMETERSETID)
 left outer join TLOT lot on (a.LOTID = lot.LOTID)
 where a.DOCUMENTID in (:documentids) " + LotCondition + @"
 order by a.DOCUMENTDETAILID, a.SLNO";
        }

        /// <summary>
        /// In SQL a null LOTID fails "&gt; 0", so rows without a lot, as well as zero or negative
        /// ids, are left out.
        /// </summary>
        static readonly string LotParameterSql = ParameterSql("and a.LOTID > 0");
        /// <summary>
        /// Same rule on PACKNUMBERID; a parameter row with both a lot and a pack number appears in
        /// both queries.
        /// </summary>
        static readonly string PackingParameterSql = ParameterSql("and a.PACKNUMBERID > 0");

        /// <summary>Quality parameters recorded against the lots of the documents' lines.</summary>
        private List<MMDocumentLotInProductionParameterDTO> GetStreamLinedMMLOTBasedProdctionParameter(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Flat list ordered by line and serial number; the caller matches rows by
            // DocumentDetailId.
            return GetStreamLinedDocumentRows<MMDocumentLotInProductionParameterDTO>(LotParameterSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedMMLOTBasedProdctionParameter, on its own data-access object.</summary>
        private List<MMDocumentLotInProductionParameterDTO> GetMMLOTBasedProdctionParameter(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentLotInProductionParameterDTO>(LotParameterSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Quality parameters recorded against the pack numbers of the documents' lines, one row
        /// per parameter (the caller adds the lot numbers).
        /// </summary>
        private List<ProductionPackingParameterDTO> GetStreamLinedProductionPackingParameter(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // The LotNumber column comes from the row's own LOTID, so it is null for rows with no
            // lot; the caller fills it from the pack-lot query.
            return GetStreamLinedDocumentRows<ProductionPackingParameterDTO>(PackingParameterSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedProductionPackingParameter, on its own data-access object.</summary>
        private List<ProductionPackingParameterDTO> GetProductionPackingParameter(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<ProductionPackingParameterDTO>(PackingParameterSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Distinct gives one row per document, line and lot number, however many pack numbers of
        /// that line share the lot.
        /// </summary>
        const string PackingLotNumberSql = @"select distinct pn.OBJECTHEADERID as DocumentId, pn.OBJECTID as DocumentDetailId, lot.LOTNUMBER as LotNumber
 from TPACKNUMBER pn inner join TLOT lot on (pn.LOTID = lot.LOTID)
 where pn.OBJECTHEADERID in (:documentids)";

        /// <summary>Lot numbers of the pack numbers made on the documents' lines.</summary>
        private List<MMDocumentLotDetailDTO> GetStreamLinedProductionPackingParameterLotNumber(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            return GetStreamLinedDocumentRows<MMDocumentLotDetailDTO>(PackingLotNumberSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedProductionPackingParameterLotNumber, on its own data-access object.</summary>
        private List<MMDocumentLotDetailDTO> GetProductionPackingParameterLotNumber(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentLotDetailDTO>(PackingLotNumberSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Starts from TPACKNUMBER and inner-joins TMMPARAMETER on the pack number, so packs with
        /// no parameter rows give nothing. Quantity and lot are the pack's own, not the line's, and
        /// ordering by line then parameter serial keeps each line's rows together.
        /// </summary>
        const string MMPackingParameterSql = @"select pn.OBJECTHEADERID as DocumentId, pn.OBJECTID as DocumentDetailId, a.PARAMETERID as ParameterId,
 c.PARAMETERCODE as ParameterCode, c.PARAMETERNAME as ParameterName, c.UOMID as UOMId, u.UOMCODE as UOMCode, u.UOMNAME as UOMName,
 a.STANDARD as Standard, a.STANDARDTEXT as StandardText, a.ACTUAL as Actual, a.MINIMUM as Minimum, a.MAXIMUM as Maximum,
 i.ITEMCODE as ItemCode, i.ITEMNAME as ItemName, pn.QUANTITY as Quantity, lot.LOTNUMBER as LotNumber, a.SLNO as SlNo
 from TPACKNUMBER pn
 inner join TMMPARAMETER a on (a.PACKNUMBERID = pn.PACKNUMBERID)
 inner join MPARAMETER c on (a.PARAMETERID = c.PARAMETERID)
 inner join MITEM i on (pn.ITEMID = i.ITEMID)
 left outer join MUOM u on (c.UOMID = u.UOMID)
 left outer join TLOT lot on (pn.LOTID = lot.LOTID)
 where pn.OBJECTHEADERID in (:documentids)
 order by pn.OBJECTID, a.SLNO";

        /// <summary>Parameters of the pack numbers packed on the documents' lines.</summary>
        private List<ProductionPackingParameterDTO> GetStreamLinedMMPackingParameter(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Returns the same row type as the production packing query, so both can be handled by
            // the same caller code.
            return GetStreamLinedDocumentRows<ProductionPackingParameterDTO>(MMPackingParameterSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedMMPackingParameter, on its own data-access object.</summary>
        private List<ProductionPackingParameterDTO> GetMMPackingParameter(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<ProductionPackingParameterDTO>(MMPackingParameterSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// All joins are inner, so a line without a pack set gives no rows, and a line whose pack
        /// set has three details gives three rows ordered by detail serial.
        /// </summary>
        const string PackSetDetailSql = @"select d.DOCUMENTID as DocumentId, d.DOCUMENTDETAILID as DocumentDetailId, d.ITEMID as ItemId, i.ITEMCODE as ItemCode,
 i.ITEMNAME as ItemName, ps.PACKSETID as PackSetId, ps.PACKSETCODE as PackSetCode, ps.PACKSETNAME as PackSetName, psd.SLNO as SlNo,
 psd.PACKID as PackId, p.PACKCODE as PackCode, p.PACKNAME as PackName, psd.CONVERSIONTYPE as ConversionType, psd.CONVERSIONFACTOR as ConversionFactor
 from TMMDETAIL d
 inner join MITEM i on (d.ITEMID = i.ITEMID)
 inner join MPACKSET ps on (d.PACKSETID = ps.PACKSETID)
 inner join MPACKSETDETAIL psd on (ps.PACKSETID = psd.PACKSETID)
 inner join MPACK p on (psd.PACKID = p.PACKID)
 where d.DOCUMENTID in (:documentids)
 order by d.DOCUMENTDETAILID, psd.SLNO";

        /// <summary>Pack-set conversions of the pack sets used on the documents' lines.</summary>
        private List<MMDocumentDetailPackSetDetailDTO> GetStreamLinedPackSetDetails(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Flat list; each row repeats the item and pack set of its line beside one conversion
            // of that set.
            return GetStreamLinedDocumentRows<MMDocumentDetailPackSetDetailDTO>(PackSetDetailSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedPackSetDetails, on its own data-access object.</summary>
        private List<MMDocumentDetailPackSetDetailDTO> GetPackSetDetails(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentDetailPackSetDetailDTO>(PackSetDetailSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// The :documentids marker here takes item ids; features come back ordered by item then
        /// serial number.
        /// </summary>
        const string ItemFeatureSql = @"select itemfeature.ITEMFEATUREID as ItemFeatureId, itemfeature.ITEMID as ItemId, itemfeature.SLNO as ItemFeatureSlno,
 itemfeature.FEATUREDESCRIPTION as ItemFeatureFeatureDescription
 from MITEMFEATURE itemfeature where itemfeature.ITEMID in (:documentids)
 order by itemfeature.ITEMID, itemfeature.SLNO";

        /// <summary>Features of the items (the id list here holds item ids).</summary>
        private List<MMDocumentItemFeatureDTO> GetStreamLinedItemFeature(string ItemIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // The caller builds the item id list from the lines and matches the rows back by
            // ItemId.
            return GetStreamLinedDocumentRows<MMDocumentItemFeatureDTO>(ItemFeatureSql, ItemIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedItemFeature, on its own data-access object.</summary>
        private List<MMDocumentItemFeatureDTO> GetItemFeature(string ItemIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentItemFeatureDTO>(ItemFeatureSql, ItemIds, LoginDTO);
        }

        /// <summary>
        /// Ledger rows are filtered by OBJECTHEADERID and tied to their line through OBJECTID. The
        /// inner joins drop rows whose line, item or bin is missing, the left joins keep rows with
        /// no SKU, lot, pack, pack number or unit, and the unit comes from the item.
        /// </summary>
        const string BinLedgerSql = @"select d.DOCUMENTID as DocumentId, d.DOCUMENTDETAILID as DocumentDetailId, d.SLNO as SlNo, i.ITEMCODE as ItemCode,
 i.ITEMNAME as ItemName, sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName, lot.LOTNUMBER as LotNumber, pk.PACKCODE as PackCode,
 pk.PACKNAME as PackName, pn.PACKNUMBER as PackNumber, b.SLNO as BinSlNo, bin.BINNUMBER as BinNumber, b.QUANTITY as Quantity,
 b.GOODQUANTITY as GoodQuantity, b.REJECTEDQUANTITY as RejectedQuantity, b.REWORKQUANTITY as ReworkQuantity, b.OTHERQUANTITY as OtherQuantity,
 u.UOMCODE as UOMCode, u.UOMNAME as UOMName
 from TBINLEDGER b
 inner join TMMDETAIL d on (b.OBJECTID = d.DOCUMENTDETAILID)
 inner join MITEM i on (d.ITEMID = i.ITEMID)
 inner join MBIN bin on (b.BINID = bin.BINID)
 left outer join MSKU sku on (d.SKUID = sku.SKUID)
 left outer join TLOT lot on (b.LOTID = lot.LOTID)
 left outer join MPACK pk on (b.PACKID = pk.PACKID)
 left outer join TPACKNUMBER pn on (b.PACKNUMBERID = pn.PACKNUMBERID)
 left outer join MUOM u on (i.UOMID = u.UOMID)
 where b.OBJECTHEADERID in (:documentids)
 order by d.DOCUMENTDETAILID, b.SLNO";

        /// <summary>Bin movements booked for the documents' lines.</summary>
        private List<MMDocumentDetailBinLedgerDTO> GetStreamLinedBinLedger(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Flat list ordered by line and bin serial, matched to lines by DocumentDetailId.
            return GetStreamLinedDocumentRows<MMDocumentDetailBinLedgerDTO>(BinLedgerSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedBinLedger, on its own data-access object.</summary>
        private List<MMDocumentDetailBinLedgerDTO> GetBinLedger(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMDocumentDetailBinLedgerDTO>(BinLedgerSql, DocumentIds, LoginDTO);
        }

        /// <summary>
        /// Each pack row carries its head's transaction type, number and date; packs whose head or
        /// item is missing are dropped by the inner joins, and the SKU, lot and bin are optional.
        /// </summary>
        const string ItemPackDetailSql = @"select pn.SLNO as SlNo, mmhead.DOCUMENTID as DocumentId, pn.OBJECTID as DocumentDetailId,
 mmhead.BIZTRANSACTIONTYPEID as BIZTransactionTypeId, mmhead.DOCUMENTNUMBER as DocumentNumber, mmhead.DOCUMENTDATE as DocumentDate,
 pn.PACKNUMBER as Packnumber, lot.LOTNUMBER as LotNumber, bin.BINNUMBER as BINNumber, i.ITEMCODE as ItemCode, i.ITEMNAME as ItemName,
 sku.SKUCODE as SKUCode, sku.SKUNAME as SKUName, pn.QUANTITY as Quantity, pn.REMARKS as Remarks
 from TPACKNUMBER pn
 inner join TMMHEAD mmhead on (pn.OBJECTHEADERID = mmhead.DOCUMENTID)
 inner join MITEM i on (pn.ITEMID = i.ITEMID)
 left outer join MSKU sku on (pn.SKUID = sku.SKUID)
 left outer join TLOT lot on (pn.LOTID = lot.LOTID)
 left outer join MBIN bin on (pn.BINID = bin.BINID)
 where pn.OBJECTHEADERID in (:documentids)
 order by pn.OBJECTID, pn.SLNO";

        /// <summary>Pack numbers made or moved on the documents' lines.</summary>
        private List<MMItemPackDetailDTO> GetStreamLinedItemPackDetail(string DocumentIds, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, ICommonFunctionFrameDAL CommonFunctionFrameDAL)
        {
            // Flat list ordered by line and pack serial; the caller groups it by DocumentDetailId.
            return GetStreamLinedDocumentRows<MMItemPackDetailDTO>(ItemPackDetailSql, DocumentIds, LoginDTO, GenericDal);
        }

        /// <summary>As GetStreamLinedItemPackDetail, on its own data-access object.</summary>
        private List<MMItemPackDetailDTO> GetItemPackDetail(string DocumentIds, LoginDTO LoginDTO)
        {
            return GetDocumentRows<MMItemPackDetailDTO>(ItemPackDetailSql, DocumentIds, LoginDTO);
        }
        #endregion

        #region Criteria

        /// <summary>
        /// Criteria field to column of the document-print head query (aliases mmhead,
        /// biztransactiontype), as {field, type, column} for ExceuteSelectQueryParameter.
        /// </summary>
        static readonly string[,] MMDocumentColumns = {
            {"DocumentId", "int", "mmhead.DOCUMENTID"},
            {"FromDocumentId", "int", "mmhead.DOCUMENTID"},
            {"ToDocumentId", "int", "mmhead.DOCUMENTID"},
            {"DocumentNumber", "string", "mmhead.DOCUMENTNUMBER"},
            {"FromDocumentNumber", "string", "mmhead.DOCUMENTNUMBER"},
            {"ToDocumentNumber", "string", "mmhead.DOCUMENTNUMBER"},
            {"PeriodFromDate", "date", "mmhead.DOCUMENTDATE"},
            {"PeriodToDate", "date", "mmhead.DOCUMENTDATE"},
            {"BIZTransactionTypeId", "int", "mmhead.BIZTRANSACTIONTYPEID"},
            {"BIZTransactionClassId", "int", "biztransactiontype.BIZTRANSACTIONCLASSID"},
            {"OUId", "int", "mmhead.OUID"},
            {"PartyId", "int", "mmhead.PARTYID"},
            {"PartyBranchId", "int", "mmhead.PARTYBRANCHID"},
            {"StoreId", "int", "mmhead.STOREID"},
            {"Status", "int", "mmhead.STATUS"},
        };

        /// <summary>
        /// The criteria map of the document-print head query. The query text is taken so the map
        /// can skip fields whose alias the query does not have.
        /// </summary>
        private string[,] ApplyNewMMDocumentNew(string Query, LoginDTO LoginDTO)
        {
            // A case-insensitive search for the alias anywhere in the query text; any occurrence,
            // even inside a longer word, counts as present.
            bool HasBizType = Query.IndexOf("biztransactiontype", StringComparison.OrdinalIgnoreCase) >= 0;
            // Keeps every row unless its column starts with "biztransactiontype." and the query
            // lacks that alias, which here drops only BIZTransactionClassId; a 15-row map becomes
            // 14 rows for a query without the join.
            List<int> Rows = Enumerable.Range(0, MMDocumentColumns.GetLength(0)).Where(r => HasBizType || !MMDocumentColumns[r, 2].StartsWith("biztransactiontype.")).ToList();
            // A rectangular array cannot be filtered in place, so the kept rows are copied one
            // cell at a time into a new array of the kept size.
            string[,] Columns = new string[Rows.Count, 3];
            for (int i = 0; i < Rows.Count; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    Columns[i, j] = MMDocumentColumns[Rows[i], j];
                }
            }
            return Columns;
        }

        /// <summary>
        /// As ApplyNewMMDocumentNew, for the print of one document (FromDocumentId equal to
        /// ToDocumentId, the caller turns FromDocumentId into an equality): only the id and the
        /// OU narrow the query, so the single document is found by its key.
        /// </summary>
        private string[,] ApplyNewMMDocumentNewForSameDocumentTuned(string Query, LoginDTO LoginDTO)
        {
            // A fixed three-row map, so criteria such as dates, party or status have no column
            // here and are not turned into conditions by it.
            return new string[,] {
                {"FromDocumentId", "int", "mmhead.DOCUMENTID"},
                {"DocumentId", "int", "mmhead.DOCUMENTID"},
                {"OUId", "int", "mmhead.OUID"},
            };
        }

        /// <summary>
        /// Applies the document criteria to the bill-summary query, whose head alias is A and
        /// transaction-type alias biztype.
        /// </summary>
        private string ApplyNewMMDocumentForBillSummary(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new CommonFunctionFrameDAL is made on each call; this map has two columns, field
            // and column, with no type column.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string[,] Columns = {
                {"DocumentId", "A.DOCUMENTID"},
                {"FromDocumentId", "A.DOCUMENTID"},
                {"ToDocumentId", "A.DOCUMENTID"},
                {"FromDocumentNumber", "A.DOCUMENTNUMBER"},
                {"ToDocumentNumber", "A.DOCUMENTNUMBER"},
                {"PeriodFromDate", "A.DOCUMENTDATE"},
                {"PeriodToDate", "A.DOCUMENTDATE"},
                {"BIZTransactionTypeId", "A.BIZTRANSACTIONTYPEID"},
                {"BIZTransactionClassId", "biztype.BIZTRANSACTIONCLASSID"},
                {"OUId", "A.OUID"},
                {"PartyId", "A.PARTYID"},
            };
            // Returns the SQL text with the criteria applied; BIZTransactionClassId maps to the
            // biztype alias, so the query must join it under that name.
            return CommonFunctionFrameDAL.ApplyCriteria(Sql, Columns, CriteriaDTO, LoginDTO);
        }

        /// <summary>
        /// Applies to the head-with-detail register the criteria that its own filter block does not
        /// read: document number and id, party branch, currency, item category, reference and the
        /// creating user (aliases mmhead, mmdetail).
        /// </summary>
        private string ApplyMMHeadRegisterWithDetailRegister(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new CommonFunctionFrameDAL per call, as in the bill-summary form.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // LotId maps to mmdetail.LOTID, so the register query must have a line alias named
            // mmdetail; all other fields map to mmhead columns.
            string[,] Columns = {
                {"DocumentId", "mmhead.DOCUMENTID"},
                {"DocumentNumber", "mmhead.DOCUMENTNUMBER"},
                {"FromDocumentNumber", "mmhead.DOCUMENTNUMBER"},
                {"ToDocumentNumber", "mmhead.DOCUMENTNUMBER"},
                {"ReferenceNumber", "mmhead.REFERENCENUMBER"},
                {"PartyBranchId", "mmhead.PARTYBRANCHID"},
                {"CurrencyId", "mmhead.CURRENCYID"},
                {"CreatedById", "mmhead.CREATEDBYID"},
                {"LotId", "mmdetail.LOTID"},
            };
            // Returns the SQL with the mapped criteria applied through ApplyCriteria.
            return CommonFunctionFrameDAL.ApplyCriteria(Sql, Columns, CriteriaDTO, LoginDTO);
        }
        #endregion
    }
}
