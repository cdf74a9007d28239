/*
 * Builds the charge lines of a material-movement head DTO from charge templates, in two ways.
 * FormingMMHeaderAndDetailCharge turns a header charge into document-level lines (DocumentDetailId
 * -1). It turns a detail charge into a separate list for each entry of MMDetailArray, and seeds an
 * input value from a duty table where a template line asks for one.
 * FormingMMHeaderAndDetailChargeforBDC needs those lists to exist already, and overwrites their
 * SGST, CGST and IGST values with the ones saved on an earlier document, matching lines by formula
 * code. Both methods first resolve the party branch currency and a conversion rate, and both
 * return the DTO as processed by a helper of the class.
 */
using Oracle.DataAccess.Client;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkBLL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.AddOnField;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco.AddOnField;
using Evrenia.GenericBusinessLayer;
using TalraVia.CustomCode;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;

namespace Evrenia.MMBLL.MMHead
{
    using Charge = TalraVia.Poco.Charge;
    public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary>
        /// Creates fresh charge lines on the given DTO and returns it after AssignChargeInputValue
        /// has processed it. A HeaderChargeId or DetailChargeId of -1 skips that part and leaves
        /// the matching arrays as they were. GenericDal defaults to null but is dereferenced in the
        /// first step, so callers must pass one.
        /// </summary>
        public MMHeadDTO FormingMMHeaderAndDetailCharge(MMHeadDTO MMHeadDTO, int HeaderChargeId, int DetailChargeId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The work organisation unit's currency is the base currency of the conversion
                // rate lookup below.
                OrganizationUnit organizationUnit = GenericDal.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO);
                int partybranchcurrencyId = -1;
                // When PartyBranchId is -1, or no rate row is found, this stays 1 and
                // partybranchcurrencyId stays -1, and every line built below carries those values.
                double Exchange = 1;
                int OuCuurency = organizationUnit.Currency.Id;

                if (MMHeadDTO.PartyBranchId != -1)
                {

                    // The branch's currency becomes the target currency of the rate and the
                    // CurrencyId of every charge line.
                    PartyBranch partyBranch = GenericDal.Get<PartyBranch>(MMHeadDTO.PartyBranchId, LoginDTO);
                    partybranchcurrencyId = partyBranch.Currency.Id;
                    //Exchange
                    string ExchangeQuery = @"select 
            exchange.ConversionRate as ConversionRate 
            from 
            Exchange exchange 
            where exchange.BaseCurrency.Id=:basecurrencyid
            and exchange.Currency.Id=:currencyid
            and exchange.ExchangeDate<=':docdate' order by exchange.ExchangeDate desc 
";
                    // The query picks rates from the OU currency to the branch currency dated on
                    // or before the document date, newest first. Only the first row is used: with
                    // rows of 82.0 and 83.0 dated before the document and 84.0 dated after it, the
                    // later of the first two, 83.0, is taken.
                    string[] ExchangeColoumns = { "basecurrencyid", "currencyid", "docdate" };
                    // Values pair by position with the names in ExchangeColoumns. The date is
                    // written as day, abbreviated month and four-digit year, and the query
                    // compares it inside quotes.
                    object[] ExchangeValue = { OuCuurency,
                                       partybranchcurrencyId,
                                    string.Format("{0:dd-MMM-yyyy}", MMHeadDTO.MMHeadDate) };
                    ExchangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ExchangeQuery, ExchangeColoumns, ExchangeValue);
                    // An empty result keeps the default rate of 1.
                    var ExchangeList = GenericDal.GetDistinctFieldsFromEachTableQuery<Exchange>(ExchangeQuery, 1, LoginDTO);
                    if (ExchangeList.Count > 0)
                    {
                        Exchange = ExchangeList[0].ConversionRate;
                    }

                }


                //For Header Charge********************************************

                if (HeaderChargeId != -1)
                {
                    // Header lines are rebuilt from scratch, and this list replaces MMChargesArray
                    // wholesale at the end, so any lines already on the DTO are discarded.
                    List<MMChargesDTO> MMChargesDTOList = new List<MMChargesDTO>();

                    Charge charge1 = GenericDal.Get<Charge>(HeaderChargeId, LoginDTO);
                    // One output line per line of the header charge template, in template order,
                    // so index i of the result matches index i of ChargeDetailArray.
                    for (int i = 0; i < charge1.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO MMChargesDTO = new MMChargesDTO();
                        // Zero ids and a DocumentDetailId of -1 mark a new, unsaved,
                        // document-level line. The BDC method reads saved header charges back
                        // through the same -1 detail id.
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (short)charge1.ChargeDetailArray[i].SlNo;
                        MMChargesDTO.FormulaId = charge1.ChargeDetailArray[i].Formula.Id;
                        MMChargesDTO.FormulaCode = charge1.ChargeDetailArray[i].Formula.Code;
                        // Every amount starts at zero. Only template data (formula, input type,
                        // operation type, accounts) and the currency pair are copied in.
                        MMChargesDTO.MMChargesInputValue = 0.00;
                        MMChargesDTO.MMChargesInputType = charge1.ChargeDetailArray[i].InputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0.0;
                        MMChargesDTO.MMChargesCalculatedValue = 0.0;
                        MMChargesDTO.MMChargesAmountPlus = 0.0;
                        MMChargesDTO.MMChargesAmountMinus = 0.0;
                        MMChargesDTO.ChargeDetailId = charge1.ChargeDetailArray[i].Id;
                        MMChargesDTO.ChargeDetailOperationType = charge1.ChargeDetailArray[i].OperationType;
                        MMChargesDTO.ChargeDetailFormulaId = charge1.ChargeDetailArray[i].Formula.Id;
                        MMChargesDTO.FormulaName = charge1.ChargeDetailArray[i].Formula.Name;
                        MMChargesDTO.FormulaExpression = charge1.ChargeDetailArray[i].Formula.Expression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        // Every line shares the branch currency and the rate found above, so
                        // header and detail lines agree on conversion.
                        MMChargesDTO.CurrencyId = partybranchcurrencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = Exchange;
                        MMChargesDTO.PartyAccountId = charge1.ChargeDetailArray[i].PartyAccount.Id;
                        MMChargesDTO.ContraAccountId = charge1.ChargeDetailArray[i].ContraAccount.Id;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;
                        MMChargesDTO.ContraAccountId = charge1.ChargeDetailArray[i].ContraAccount.Id;
                        MMChargesDTO.PartyAccountId = charge1.ChargeDetailArray[i].PartyAccount.Id;
                        MMChargesDTOList.Add(MMChargesDTO);

                    }

                    MMHeadDTO.MMChargesArray = MMChargesDTOList;
                }


                // Detail charges are built for each detail line with its own list, because the
                // duty-table input depends on that line's item.
                if (DetailChargeId != -1)
                {
                    // Loaded once and reused for every detail line.
                    Charge charge1 = GenericDal.Get<Charge>(DetailChargeId, LoginDTO);

                    // With an empty MMDetailArray the charge is fetched, but no lines are
                    // produced.
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        List<MMChargesDTO> MMChargesDTOList = new List<MMChargesDTO>();
                        for (int j = 0; j < charge1.ChargeDetailArray.Count; j++)
                        {
                            // Input value for this template line. It stays 0 unless the duty-table
                            // lookup below returns a row.
                            double dutytableamount = 0;


                            // A lookup runs only for template lines whose input field type is
                            // "dutytable", compared case-insensitively. The line must also name an
                            // add-on field, that is, InputDataFieldId is not -1.
                            if (charge1.ChargeDetailArray[j].InputDataFieldType.ToLower() == "dutytable")
                            {
                                if (charge1.ChargeDetailArray[j].InputDataFieldId != -1)
                                {
                                    // The add-on field's FieldName is the column read from the
                                    // duty table detail add-on table.
                                    AddOnField moaddonfield = GenericDal.Get<AddOnField>(charge1.ChargeDetailArray[j].InputDataFieldId, LoginDTO);

                                    string query = @"Select  d.:fields
                   from 

                   MITEMOU a ,MDUTYTABLE b , MDUTYTABLEDETAIL c,MDUTYTABLEDETAILADDON d
                   where b.DUTYTABLEID=c.DUTYTABLEID
                   and c.DUTYTABLEDETAILID=d.DUTYTABLEDETAILID
                   and a.GSTTABLEID=b.DUTYTABLEID
                   and a.ITEMID=:itemid
                   and a.OUID=:ouid
                   and c.TRANSACTIONTYPEID=:transactiontypeid
";
                                    // The fields placeholder takes a column name, not a value, so
                                    // the select list changes with the template line. The other
                                    // three placeholders narrow the rows to the item's duty table
                                    // for this OU and for the DTO's duty transaction type.
                                    string[] columns = { "fields", "itemid", "ouid", "transactiontypeid" };
                                    object[] values = { moaddonfield.FieldName, MMHeadDTO.MMDetailArray[i].ItemId, LoginDTO.WorkOUId,
                                    MMHeadDTO.DutyTransactionTypeId};
                                    query = CommonFunctionFrameDAL.ChangedByNamedParam(query, columns, values);
                                    // Only the first returned value is used, converted to double.
                                    // With no rows the input stays 0.
                                    var list = GenericDal.ExceuteSelectQuery(query, LoginDTO, -1, -1);
                                    if (list.Count > 0)
                                    {
                                        dutytableamount = Convert.ToDouble(list[0]);
                                    }
                                }
                            }


                            MMChargesDTO MMChargesDTO = new MMChargesDTO();
                            MMChargesDTO.MMChargesId = 0;
                            MMChargesDTO.DocumentId = 0;
                            MMChargesDTO.DocumentDetailId = -1;
                            MMChargesDTO.MMChargesSlNo = (short)charge1.ChargeDetailArray[j].SlNo;
                            MMChargesDTO.FormulaId = charge1.ChargeDetailArray[j].Formula.Id;
                            MMChargesDTO.FormulaCode = charge1.ChargeDetailArray[j].Formula.Code;
                            // Carries the duty-table amount found above, or 0.
                            MMChargesDTO.MMChargesInputValue = dutytableamount;
                            MMChargesDTO.MMChargesInputType = charge1.ChargeDetailArray[j].InputValueType;
                            MMChargesDTO.MMChargesCalculatedOn = 0.00;
                            MMChargesDTO.MMChargesCalculatedValue = 0.0;
                            MMChargesDTO.MMChargesAmountPlus = 0.0;
                            MMChargesDTO.MMChargesAmountMinus = 0.0;
                            MMChargesDTO.ChargeDetailId = charge1.ChargeDetailArray[j].Id;
                            MMChargesDTO.ChargeDetailOperationType = charge1.ChargeDetailArray[j].OperationType;
                            MMChargesDTO.ChargeDetailFormulaId = charge1.ChargeDetailArray[j].Formula.Id;
                            MMChargesDTO.FormulaName = charge1.ChargeDetailArray[j].Formula.Name;
                            MMChargesDTO.FormulaExpression = charge1.ChargeDetailArray[j].Formula.Expression;
                            MMChargesDTO.MMChargesFCCalculatedValue = 0;
                            MMChargesDTO.CurrencyId = partybranchcurrencyId;
                            MMChargesDTO.MMChargesCurrencyConversion = Exchange;
                            MMChargesDTO.PartyAccountId = charge1.ChargeDetailArray[j].PartyAccount.Id;
                            MMChargesDTO.ContraAccountId = charge1.ChargeDetailArray[j].ContraAccount.Id;
                            MMChargesDTO.MMChargesReason = "";
                            MMChargesDTO.MMChargesRemarks = "1";
                            MMChargesDTO.PersonId = -1;
                            // Unlike header lines, detail lines also record the input field type
                            // and its field id, the latter stored in FormualBasedFormulaId.
                            MMChargesDTO.InputDataFieldType = charge1.ChargeDetailArray[j].InputDataFieldType;
                            MMChargesDTO.FormualBasedFormulaId = charge1.ChargeDetailArray[j].InputDataFieldId;
                            MMChargesDTO.ContraAccountId = charge1.ChargeDetailArray[j].ContraAccount.Id;
                            MMChargesDTO.PartyAccountId = charge1.ChargeDetailArray[j].PartyAccount.Id;
                            MMChargesDTOList.Add(MMChargesDTO);

                        }

                        MMHeadDTO.MMDetailArray[i].MMChargesArray = MMChargesDTOList;
                        // Sorting by serial number makes each line's charge order follow SlNo
                        // rather than template order. OrderBy is stable, so lines with equal SlNo
                        // keep template order.
                        MMHeadDTO.MMDetailArray[i].MMChargesArray = MMHeadDTO.MMDetailArray[i].MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                    }

                }
                // Runs after both parts, so it sees the complete set of header and detail lines.
                MMHeadDTO = AssignChargeInputValue(MMHeadDTO, LoginDTO, GenericDal);
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }





        /// <summary>
        /// Re-forms charges for a new document from a saved one (OldDocumentId). MMChargesArray and
        /// each detail's MMChargesArray must already hold lines, for example from
        /// FormingMMHeaderAndDetailCharge, because they are indexed here, not created. Only input
        /// value, input type, calculated value and the plus and minus amounts are overwritten;
        /// every other field stays as built.
        /// </summary>
        public MMHeadDTO FormingMMHeaderAndDetailChargeforBDC(MMHeadDTO MMHeadDTO, int OldDocumentId, int OldMMDetailItemId, int HeaderChargeId, int DetailChargeId, string mmheadinvoicedetailids, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Currency and rate are resolved in the same way as in
                // FormingMMHeaderAndDetailCharge.
                OrganizationUnit organizationUnit = GenericDal.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO);
                int partybranchcurrencyId = -1;
                double Exchange = 1;
                int OuCuurency = organizationUnit.Currency.Id;

                if (MMHeadDTO.PartyBranchId != -1)
                {

                    PartyBranch partyBranch = GenericDal.Get<PartyBranch>(MMHeadDTO.PartyBranchId, LoginDTO);
                    partybranchcurrencyId = partyBranch.Currency.Id;

                    string ExchangeQuery = @"select 
            exchange.ConversionRate as ConversionRate 
            from 
            Exchange exchange 
            where exchange.BaseCurrency.Id=:basecurrencyid
            and exchange.Currency.Id=:currencyid
            and exchange.ExchangeDate<=':docdate' order by exchange.ExchangeDate desc 
";
                    string[] ExchangeColoumns = { "basecurrencyid", "currencyid", "docdate" };
                    object[] ExchangeValue = { OuCuurency,
                                       partybranchcurrencyId,
                                    string.Format("{0:dd-MMM-yyyy}", MMHeadDTO.MMHeadDate) };
                    ExchangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ExchangeQuery, ExchangeColoumns, ExchangeValue);
                    var ExchangeList = GenericDal.GetDistinctFieldsFromEachTableQuery<Exchange>(ExchangeQuery, 1, LoginDTO);
                    if (ExchangeList.Count > 0)
                    {
                        Exchange = ExchangeList[0].ConversionRate;
                    }


                }

                // Reads the old document's saved charge lines together with their formula name,
                // code and expression and the item of the detail row they belong to. The same
                // select list, with a different filter, is used again for detail lines further
                // down.
                string _Query = @"select
            mmcharges.SLNO as MMChargesSlNo,
            mmcharges.FORMULAID as FormulaId,
            mmcharges.INPUTVALUE as MMChargesInputValue,
            mmcharges.INPUTTYPE as MMChargesInputType,
            mmcharges.CALCULATEDON as MMChargesCalculatedOn,
            mmcharges.CALCULATEDVALUE as MMChargesCalculatedValue,
            mmcharges.AMOUNTPLUS as MMChargesAmountPlus,
            mmcharges.AMOUNTMINUS as MMChargesAmountMinus,
            mmcharges.CHARGEDETAILID as ChargeDetailId,
            mmcharges.FORMULAID as ChargeDetailFormulaId,
            formula.FORMULANAME as FormulaName,
            formula.FORMULACODE as FormulaCode,
            formula.EXPRESSION as FormulaExpression,
            mmcharges.FCCALCULATEDVALUE as MMChargesFCCalculatedValue,
            mmcharges.CURRENCYID as CurrencyId,
            mmcharges.CURRENCYCONVERSION as MMChargesCurrencyConversion,
            mmcharges.PARTYACCOUNTID as PartyAccountId,
            mmcharges.CONTRAACCOUNTID as ContraAccountId,
            mmcharges.REASON as MMChargesReason,
            mmcharges.REMARKS as MMChargesRemarks,
            mmcharges.PERSONID as PersonId,
            mmcharges.CONTRAACCOUNTID as ContraAccountId,
            mmcharges.PARTYACCOUNTID as PartyAccountId,
            mmdetail.ItemId as ItemId
            from 
            TMMCHARGES mmcharges,
            MFORMULA formula,
            TMMDETAIL mmdetail
            where
            mmcharges.DOCUMENTID=:olddocumentid
            and formula.FORMULAID=mmcharges.FORMULAID
            and mmdetail.documentdetailid=mmcharges.documentdetailid
";
                string[] _Columns = { "olddocumentid" };
                object[] _Values = { OldDocumentId };
                // The DOCUMENTDETAILID=-1 filter keeps only document-level charges, matching the
                // -1 given to new header lines.
                _Query = _Query + " and mmcharges.DOCUMENTDETAILID=-1";
                _Query = CommonFunctionFrameDAL.ChangedByNamedParam(_Query, _Columns, _Values);
                var templatechargelistForHeader = GenericDal.ExceuteSelectQuery<MMChargesDTOBDC>(_Query, LoginDTO, -1, -1);


                // Saved header rows are used only when a header charge is given. With no saved
                // rows, nothing changes.
                if (HeaderChargeId != -1)
                {
                    Charge charge1 = GenericDal.Get<Charge>(HeaderChargeId, LoginDTO);

                    if (templatechargelistForHeader.Count > 0)
                    {
                        for (int i = 0; i < templatechargelistForHeader.Count; i++)
                        {


                            // j walks the DTO's header lines and uses the same index into the
                            // header charge's template lines. This relies on the two being
                            // aligned, as they are when the lines were built from that same
                            // charge.
                            for (int j = 0; j < MMHeadDTO.MMChargesArray.Count; j++)
                            {
                                // && binds tighter than ||, so the test is three pairs: the
                                // template line's formula code and the saved row's code must both
                                // contain SGST, or both CGST, or both IGST, compared
                                // case-sensitively. Every saved row is tried against every line,
                                // so when two saved rows carry the same tag, the later row's
                                // values win.
                                if (charge1.ChargeDetailArray[j].Formula.Code.IndexOf("SGST") != -1 && templatechargelistForHeader[i].FormulaCode.IndexOf("SGST") != -1 ||
                                    charge1.ChargeDetailArray[j].Formula.Code.IndexOf("CGST") != -1 && templatechargelistForHeader[i].FormulaCode.IndexOf("CGST") != -1 ||
                                    charge1.ChargeDetailArray[j].Formula.Code.IndexOf("IGST") != -1 && templatechargelistForHeader[i].FormulaCode.IndexOf("IGST") != -1)
                                {
                                    // Saved values are converted explicitly, and the input type is
                                    // narrowed to a byte.
                                    MMHeadDTO.MMChargesArray[j].MMChargesInputValue = Convert.ToDouble(templatechargelistForHeader[i].MMChargesInputValue);
                                    MMHeadDTO.MMChargesArray[j].MMChargesInputType = Convert.ToByte(templatechargelistForHeader[i].MMChargesInputType);
                                    MMHeadDTO.MMChargesArray[j].MMChargesCalculatedValue = Convert.ToDouble(templatechargelistForHeader[i].MMChargesCalculatedValue);
                                    MMHeadDTO.MMChargesArray[j].MMChargesAmountPlus = Convert.ToDouble(templatechargelistForHeader[i].MMChargesAmountPlus);
                                    MMHeadDTO.MMChargesArray[j].MMChargesAmountMinus = Convert.ToDouble(templatechargelistForHeader[i].MMChargesAmountMinus);
                                }
                            }

                        }
                    }

                }


                if (DetailChargeId != -1)
                {
                    Charge charge1 = GenericDal.Get<Charge>(DetailChargeId, LoginDTO);
                    // Comma-separated ids of the old document's detail rows. Empty pieces, such as
                    // the trailing one in "12,15,", are skipped, while a non-numeric piece makes
                    // Convert.ToInt64 throw.
                    string[] arrval = mmheadinvoicedetailids.Split(',');
                    foreach (var item in arrval)
                    {
                        if (item != "")
                        {

                            string _Query1 = @"select
             mmcharges.SLNO as MMChargesSlNo,
             mmcharges.FORMULAID as FormulaId,
             mmcharges.INPUTVALUE as MMChargesInputValue,
             mmcharges.INPUTTYPE as MMChargesInputType,
             mmcharges.CALCULATEDON as MMChargesCalculatedOn,
             mmcharges.CALCULATEDVALUE as MMChargesCalculatedValue,
             mmcharges.AMOUNTPLUS as MMChargesAmountPlus,
             mmcharges.AMOUNTMINUS as MMChargesAmountMinus,
             mmcharges.CHARGEDETAILID as ChargeDetailId,
             mmcharges.FORMULAID as ChargeDetailFormulaId,
             formula.FORMULANAME as FormulaName,
             formula.FORMULACODE as FormulaCode,
             formula.EXPRESSION as FormulaExpression,
             mmcharges.FCCALCULATEDVALUE as MMChargesFCCalculatedValue,
             mmcharges.CURRENCYID as CurrencyId,
             mmcharges.CURRENCYCONVERSION as MMChargesCurrencyConversion,
             mmcharges.PARTYACCOUNTID as PartyAccountId,
             mmcharges.CONTRAACCOUNTID as ContraAccountId,
             mmcharges.REASON as MMChargesReason,
             mmcharges.REMARKS as MMChargesRemarks,
             mmcharges.PERSONID as PersonId,
             mmcharges.CONTRAACCOUNTID as ContraAccountId,
             mmcharges.PARTYACCOUNTID as PartyAccountId,
             mmdetail.ItemId as ItemId
             from 
             TMMCHARGES mmcharges,
             MFORMULA formula,
             TMMDETAIL mmdetail
             where          
              formula.FORMULAID=mmcharges.FORMULAID
             and mmdetail.documentdetailid=mmcharges.documentdetailid
             and mmdetail.documentdetailid=:olddocumentdetailid  
";
                            // Only olddocumentdetailid appears in this query text, so the fetched
                            // rows are the charges of one old detail row.
                            string[] _Columns1 = { "olddocumentid", "olddocumentdetailid" };
                            object[] _Values1 = { OldDocumentId, Convert.ToInt64(item) };

                            // The <>-1 filter excludes document-level charges, and rows come back
                            // ordered by detail id.
                            _Query1 = _Query1 + " and mmcharges.DOCUMENTDETAILID<>-1 order by mmdetail.DOCUMENTDETAILID";
                            _Query1 = CommonFunctionFrameDAL.ChangedByNamedParam(_Query1, _Columns1, _Values1);
                            var templatechargelistForDetail = GenericDal.ExceuteSelectQuery<MMChargesDTOBDC>(_Query1, LoginDTO, -1, -1);

                            // For each id, every new detail line and each of its charge lines is
                            // checked. A fetched row whose ItemId equals the line's item starts
                            // the copy scan.
                            for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                            {
                                for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; j++)
                                {
                                    for (int k = 0; k < templatechargelistForDetail.Count; k++)
                                    {
                                        if (templatechargelistForDetail[k].ItemId == MMHeadDTO.MMDetailArray[i].ItemId)
                                        {
                                            // The inner loop scans all fetched rows, not only row
                                            // k, so once any row matches the item, every row of
                                            // that old detail row is a candidate. The scan runs
                                            // once for each matching k and reapplies the same
                                            // copies.
                                            for (int l = 0; l < templatechargelistForDetail.Count; l++)
                                            {
                                                // A saved code of sgsto, cgsto or igsto maps to the
                                                // same code ending in i instead of o. Any other code
                                                // leaves the target empty.
                                                string sgstformulacode = "";
                                                if (templatechargelistForDetail[l].FormulaCode.ToLower() == "sgsto")
                                                {
                                                    sgstformulacode = "sgsti";
                                                }

                                                if (templatechargelistForDetail[l].FormulaCode.ToLower() == "cgsto")
                                                {
                                                    sgstformulacode = "cgsti";
                                                }

                                                if (templatechargelistForDetail[l].FormulaCode.ToLower() == "igsto")
                                                {
                                                    sgstformulacode = "igsti";
                                                }
                                                // Copies when the new line's code, lowercased,
                                                // equals the mapped code and its original code
                                                // contains SGST, CGST or IGST. For example, a saved
                                                // SGSTO row fills a new SGSTI line. An empty mapping
                                                // never copies, because a code that lowercases to an
                                                // empty string cannot contain those tags.
                                                if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].FormulaCode.ToLower() == sgstformulacode && (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].FormulaCode.Contains("SGST") || MMHeadDTO.MMDetailArray[i].MMChargesArray[j].FormulaCode.Contains("CGST") || MMHeadDTO.MMDetailArray[i].MMChargesArray[j].FormulaCode.Contains("IGST")))
                                                {
                                                    MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesInputValue = Convert.ToDouble(templatechargelistForDetail[l].MMChargesInputValue);
                                                    MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesInputType = Convert.ToByte(templatechargelistForDetail[l].MMChargesInputType);
                                                    MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue = Convert.ToDouble(templatechargelistForDetail[l].MMChargesCalculatedValue);
                                                    MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesAmountPlus = Convert.ToDouble(templatechargelistForDetail[l].MMChargesAmountPlus);
                                                    MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesAmountMinus = Convert.ToDouble(templatechargelistForDetail[l].MMChargesAmountMinus);
                                                }
                                            }

                                        }
                                    }
                                }





                            }
                        }
                    }

                }
                // Runs after all copies, so it works on the overwritten values, and its result is
                // what the method returns.
                MMHeadDTO = AssignValueToCharge(MMHeadDTO, LoginDTO, GenericDal);

                string jsonobj = CommonFunctionFrameDAL.SerializeJosn(MMHeadDTO);

                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

    }
}
