/*
 * Turns claim invoice detail rows into sales invoice documents, one per party, for the business
 * transaction type named in the request criteria. The criteria give the transaction type, billing
 * date and pay period name. The transaction type supplies store, currency, posting flag and two
 * charge definitions, which become document-level and line-level charge templates. Each claim row
 * becomes a detail line priced through the latest exchange rate. Rows grouped by party become
 * heads, and each head gets its matching lines, its line charges from the duty table add-on and
 * its summed totals before being saved. Saving sits between dropping and re-adding the TCLAIM
 * voucher foreign key, and the outcome is logged and mailed.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.MMHead;
using Evrenia.GenericBusinessLayer;
using TalraVia.CustomCode.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AddOnField;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.AdminDAL.Poco;
using TalraVia.Poco;
using Microsoft.CSharp.RuntimeBinder;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using TalraVia.DTO.TransactionType;
using Oracle.DataAccess.Client;
using TalraVia.DTO.DutyTable;
using System.IO.Compression;
using Evrenia.AdminDAL.DTO.Currency;

namespace Evrenia.MMBLL.MMHead
{
    using Charge = TalraVia.Poco.Charge;
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
        /// <summary>
        /// Reads its criteria and login from the async DTO and returns true once every head is
        /// saved and the success event is logged. Any exception, including an empty claim list,
        /// leads to a rollback, a failure log entry, a failure mail and a rethrow, so a caller sees
        /// either true or an exception.
        /// </summary>
        private bool GenerateSalesInvoiceClaimAsync(BillPassingAsyncDTO BillPassingAsyncDTO)
        {
            LoginDTO loginDTO = new LoginDTO();
            // Starts as null so the catch block rolls back only when a session was actually
            // opened. Later steps replace it with fresh sessions.
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            IMMHeadDAL iMMHeadDAL = new MMHeadDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            // Runs the raw ALTER TABLE statements outside the NHibernate sessions, both on the
            // success path and in the catch block.
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                IMMHeadDAL iMMHeadDAL1 = new MMHeadDAL();
                CriteriaDTO criteriaDTO = new CriteriaDTO();
                LoginDTO loginDTO1 = new LoginDTO();
                // After these assignments loginDTO and loginDTO1 refer to the same login object
                // from the request, and the rest of the method uses the two names interchangeably.
                criteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
                loginDTO1 = BillPassingAsyncDTO.LoginDTO;
                loginDTO = BillPassingAsyncDTO.LoginDTO;

                // -1 means "no transaction type given". The guard below keeps the first
                // biztransactiontypeid found, so later entries with that field name are ignored.
                int int32BizTransactionTypeid = -1;
                string StrPayPeriodName = "";
                // Stays at default(DateTime), 1 January of year 1, when no billingdate criterion
                // is present. It still becomes the head date, the reference dates and the cut-off
                // for the exchange-rate lookups.
                DateTime dateTime = new DateTime();
                if (criteriaDTO != null)
                {
                    // Scans every attribute of every section. Field names are lower-cased before
                    // comparing, so "BillingDate" and "billingdate" both match. For billingdate
                    // and payperiodname the last match wins, because each match overwrites the
                    // value.
                    for (int int32Index = 0; int32Index < criteriaDTO.SectionCriteriaList.Count; int32Index++)
                    {

                        for (int int32IndexAttributeCount = 0; int32IndexAttributeCount < criteriaDTO.SectionCriteriaList[int32Index].AttributesCriteriaList.Count; int32IndexAttributeCount++)
                        {
                            if (criteriaDTO.SectionCriteriaList[int32Index].AttributesCriteriaList[int32IndexAttributeCount].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                if (int32BizTransactionTypeid == -1)
                                {
                                    // Convert.ToInt32 throws FormatException on a non-numeric
                                    // value, which sends control to the catch block and logs a
                                    // failed generation.
                                    int32BizTransactionTypeid = Convert.ToInt32(criteriaDTO.SectionCriteriaList[int32Index].AttributesCriteriaList[int32IndexAttributeCount].FieldValue);
                                }
                            }
                            else if(criteriaDTO.SectionCriteriaList[int32Index].AttributesCriteriaList[int32IndexAttributeCount].FieldName.ToLower()== "billingdate")
                            {
                                 dateTime =Convert.ToDateTime( criteriaDTO.SectionCriteriaList[int32Index].AttributesCriteriaList[int32IndexAttributeCount].FieldValue);
                            }
                            else if (criteriaDTO.SectionCriteriaList[int32Index].AttributesCriteriaList[int32IndexAttributeCount].FieldName.ToLower() == "payperiodname")
                            {
                                StrPayPeriodName = Convert.ToString(criteriaDTO.SectionCriteriaList[int32Index].AttributesCriteriaList[int32IndexAttributeCount].FieldValue);
                            }

                        }
                    }
                }

                // These keep their -1 or 0 defaults when no transaction type row is found. With
                // OtherChargeId and AdditionalChargeId at -1, both charge template lists stay
                // empty.
                int StoreId = -1;
                int BIZTransactionTypeClassId = -1;
                int SelectionClassId = -1;
                int IsAccountPosting = -1;
                int SelectionType = 0;
                int CurrencyId = -1;
                int OtherChargeId = -1;
                int AdditionalChargeId = -1;
                List<MMChargesDTO> MMChargesArray = new List<MMChargesDTO>();
                List<MMChargesDTO> MMDetailChargesArray = new List<MMChargesDTO>();
                if (int32BizTransactionTypeid != -1)
                {
                    iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);

                    // Looks the transaction type up by Id. Only the first returned row is read,
                    // and an empty result leaves all the defaults above in place.
                    IList<BIZTransactionType> BIZTransactionTypeArray = iGenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("Id", int32BizTransactionTypeid, OperationType.Equal, loginDTO);
                    if (BIZTransactionTypeArray.Count > 0)
                    {
                        StoreId = BIZTransactionTypeArray[0].Store.Id;
                        IsAccountPosting = BIZTransactionTypeArray[0].AccountPostType;
                        SelectionClassId = BIZTransactionTypeArray[0].SelectionClass.Id;
                        SelectionType = BIZTransactionTypeArray[0].SelectionType;
                        CurrencyId = BIZTransactionTypeArray[0].Currency.Id;
                        BIZTransactionTypeClassId = BIZTransactionTypeArray[0].BIZTransactionTypeClassId;
                        OtherChargeId= BIZTransactionTypeArray[0].OtherCharge.Id;
                        AdditionalChargeId = BIZTransactionTypeArray[0].AdditionalCharge.Id;

                    }

                    // Copies each detail of the transaction type's other charge into
                    // MMChargesArray with every amount zeroed. Each head takes this list as its
                    // document-level charges, with OtherChargeId as MMHeadDocumentChargesId.
                    if (OtherChargeId != -1)
                    {
                        Charge OtherCharge = iGenericLazyLoadingFrameDAL.Get<Charge>( OtherChargeId, loginDTO);
                        if (OtherCharge.ChargeDetailArray.Count > 0)
                        {
                            int int32index = 1;
                            for (int int32Inner = 0; int32Inner < OtherCharge.ChargeDetailArray.Count; int32Inner++)
                            {
                                MMChargesDTO MMChargesDTO = new MMChargesDTO();
                                MMChargesDTO.ChargeDetailContraAccountId = OtherCharge.ChargeDetailArray[int32Inner].ContraAccount.Id;
                                MMChargesDTO.ChargeDetailFormulaId = OtherCharge.ChargeDetailArray[int32Inner].Formula.Id;
                                MMChargesDTO.ChargeDetailId = OtherCharge.ChargeDetailArray[int32Inner].Id;
                                MMChargesDTO.ChargeDetailPartyAccountId = OtherCharge.ChargeDetailArray[int32Inner].PartyAccount.Id;
                                MMChargesDTO.ContraAccountId = OtherCharge.ChargeDetailArray[int32Inner].ContraAccount.Id;
                                MMChargesDTO.CurrencyId = -1;
                                MMChargesDTO.FormulaId = OtherCharge.ChargeDetailArray[int32Inner].Formula.Id;
                                MMChargesDTO.PersonId = -1;
                                MMChargesDTO.ChargeDetailOperationType = OtherCharge.ChargeDetailArray[int32Inner].OperationType;
                                MMChargesDTO.MMChargesAmountPlus = 0;
                                MMChargesDTO.MMChargesAmountMinus = 0;
                                MMChargesDTO.MMChargesCalculatedOn = 0;
                                MMChargesDTO.MMChargesCalculatedValue = 0;
                                MMChargesDTO.MMChargesFCCalculatedValue = 0;
                                // SlNo is narrowed to Int16. A value outside the short range makes
                                // Convert.ToInt16 throw OverflowException.
                                MMChargesDTO.MMChargesSlNo = Convert.ToInt16(OtherCharge.ChargeDetailArray[int32Inner].SlNo);
                                int32index++;
                                MMChargesArray.Add(MMChargesDTO);
                            }
                        }
                    }
                    // Builds the line-level charge templates from the additional charge. Unlike
                    // the document-level list, these also carry formula name and expression,
                    // account types, merge flags and input field data.
                    // DetailChargesPostingForAsynchMM evaluates them for each detail line.
                    if (AdditionalChargeId != -1)
                    {
                        Charge AdditionalCharge = iGenericLazyLoadingFrameDAL.Get<Charge>(AdditionalChargeId, loginDTO);
                        if (AdditionalCharge.ChargeDetailArray.Count > 0)
                        {
                            int int32index = 1;
                            for (int int32Inner = 0; int32Inner < AdditionalCharge.ChargeDetailArray.Count; int32Inner++)
                            {
                                MMChargesDTO MMChargesDTO = new MMChargesDTO();
                                MMChargesDTO.ChargeDetailContraAccountId = AdditionalCharge.ChargeDetailArray[int32Inner].ContraAccount.Id;
                                MMChargesDTO.ChargeDetailFormulaId = AdditionalCharge.ChargeDetailArray[int32Inner].Formula.Id;
                                MMChargesDTO.ChargeDetailId = AdditionalCharge.ChargeDetailArray[int32Inner].Id;
                                MMChargesDTO.ChargeDetailPartyAccountId = AdditionalCharge.ChargeDetailArray[int32Inner].PartyAccount.Id;
                                MMChargesDTO.ContraAccountId = AdditionalCharge.ChargeDetailArray[int32Inner].ContraAccount.Id;
                                MMChargesDTO.CurrencyId = -1;
                                MMChargesDTO.FormulaId = AdditionalCharge.ChargeDetailArray[int32Inner].Formula.Id;
                                MMChargesDTO.FormulaName= AdditionalCharge.ChargeDetailArray[int32Inner].Formula.Name;
                                MMChargesDTO.FormulaExpression = AdditionalCharge.ChargeDetailArray[int32Inner].Formula.Expression;
                                MMChargesDTO.PersonId = -1;
                                MMChargesDTO.ChargeDetailOperationType = AdditionalCharge.ChargeDetailArray[int32Inner].OperationType;
                                MMChargesDTO.ChargeDetailContraAccountType = AdditionalCharge.ChargeDetailArray[int32Inner].ContraAccountType;
                                MMChargesDTO.ChargeDetailContraAccountMerge = AdditionalCharge.ChargeDetailArray[int32Inner].ContraAccountMerge;
                                MMChargesDTO.ChargeDetailPartyAccountType = AdditionalCharge.ChargeDetailArray[int32Inner].PartyAccountType;
                                MMChargesDTO.ChargeDetailPartyAccountMerge = AdditionalCharge.ChargeDetailArray[int32Inner].PartyAccountMerge;
                                MMChargesDTO.MMChargesAmountPlus = 0;
                                MMChargesDTO.MMChargesAmountMinus = 0;
                                MMChargesDTO.MMChargesCalculatedOn = 0;
                                MMChargesDTO.MMChargesCalculatedValue = 0;
                                MMChargesDTO.MMChargesFCCalculatedValue = 0;
                                MMChargesDTO.MMChargesSlNo = Convert.ToInt16(AdditionalCharge.ChargeDetailArray[int32Inner].SlNo);
                                MMChargesDTO.InputDataFieldType= AdditionalCharge.ChargeDetailArray[int32Inner].InputDataFieldType;
                                MMChargesDTO.GenChargeDetailInputId = AdditionalCharge.ChargeDetailArray[int32Inner].InputDataFieldId;
                                // For a charge whose input comes from a duty table field, the
                                // add-on field's FIELDNAME is looked up in MADDONFIELDS and stored
                                // as ChargeDetailInputName. If no row matches, the name is left
                                // unset.
                                if (AdditionalCharge.ChargeDetailArray[int32Inner].InputDataFieldType == "DutyTable" && AdditionalCharge.ChargeDetailArray[int32Inner].InputDataFieldId != -1)
                                {
                                    string StrQuery = "SELECT FIELDNAME AS AddOnFieldFieldName" +
                                   "  FROM MADDONFIELDS WHERE ADDONFIELDID=" + AdditionalCharge.ChargeDetailArray[int32Inner].InputDataFieldId;
                                    List<AddOnFieldDTO> AddOnFieldDTOList = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<AddOnFieldDTO>(StrQuery, loginDTO, -1, -1);
                                    if (AddOnFieldDTOList.Count > 0)
                                    {
                                        MMChargesDTO.ChargeDetailInputName = AddOnFieldDTOList[0].AddOnFieldFieldName;
                                    }
                                }
                                int32index++;
                                MMDetailChargesArray.Add(MMChargesDTO);
                            }
                        }
                    }
                }





                List<MMHeadDTO> MMHeadDTOList = new List<MMHeadDTO>();
                List<MMHeadDTO> MMHeadDTOListFinal = new List<MMHeadDTO>();
                List<MMHeadDTO> MMHeadDTOListFinalNew = new List<MMHeadDTO>();
                List<MMDetailDTO> MMDetailDTOList = new List<MMDetailDTO>();
                List<ProformaInvoiceDTO> ProformaInvoiceDTOListNew = new List<ProformaInvoiceDTO>();
                // Fetches the claim invoice rows with the same criteria that were parsed above. An
                // empty result throws NotFoundException, which the outer catch logs as a failed
                // generation before rethrowing.
                IList<ProformaInvoiceDTO> ProformaInvoiceDTOList = iMMHeadDAL1.GetClaimInvoiceDetails(criteriaDTO, loginDTO);
                if (ProformaInvoiceDTOList.Count == 0)
                {
                    throw new NotFoundException("No Details Found..");
                }
                int Sno = 1;
                // Builds one detail line per claim row. Quantity goes into all four quantity
                // fields and rate into all three rate fields. The row's PartyId is stored as
                // DocumentPartyId, which is later the only link between lines and their head.
                for (int index = 0; index < ProformaInvoiceDTOList.Count; index++)
                {
                    MMDetailDTO MMDetailDTO = new MMDetailDTO();
                    MMDetailDTO.MMDetailSlNo = Convert.ToInt16(ProformaInvoiceDTOList[index].SlNo);
                    MMDetailDTO.ItemId = ProformaInvoiceDTOList[index].ItemId;
                    MMDetailDTO.ItemCode = ProformaInvoiceDTOList[index].ItemCode;
                    MMDetailDTO.ItemName = ProformaInvoiceDTOList[index].ItemName;
                    // The line currency is taken from the transaction type, not from the claim
                    // row.
                    MMDetailDTO.TransactionCurrencyId = CurrencyId;
                    MMDetailDTO.SKUId = ProformaInvoiceDTOList[index].SKUId;
                    MMDetailDTO.DocumentPartyId = ProformaInvoiceDTOList[index].PartyId;
                    MMDetailDTO.MonthlyAttendanceId = ProformaInvoiceDTOList[index].MonthlyAttendanceIds;
                    MMDetailDTO.MMDetailProductDescription = ProformaInvoiceDTOList[index].ItemName;
                    MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(ProformaInvoiceDTOList[index].Quantity);
                    MMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(ProformaInvoiceDTOList[index].Quantity);
                    MMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(ProformaInvoiceDTOList[index].Quantity);
                    MMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(ProformaInvoiceDTOList[index].Quantity);
                    MMDetailDTO.TransactionRateUOMId = ProformaInvoiceDTOList[index].StockUOMId;
                    MMDetailDTO.TransactionUOMId = ProformaInvoiceDTOList[index].StockUOMId;
                    MMDetailDTO.MMDetailRate = Convert.ToDouble(ProformaInvoiceDTOList[index].Rate);
                    MMDetailDTO.MMDetailRateFC = Convert.ToDouble(ProformaInvoiceDTOList[index].Rate);
                    MMDetailDTO.MMDetailTransactionRate = Convert.ToDouble(ProformaInvoiceDTOList[index].Rate);
                    MMDetailDTO.MMDetailTransactionCurrencyConversion = Convert.ToDouble(1);
                    MMDetailDTO.ServiceRuleId = ProformaInvoiceDTOList[index].ServiceRuleId;
                    // Picks the most recent CONVERSIONRATE dated on or before the billing date for
                    // the transaction type's currency, using descending date order and the first
                    // row. The query text does not depend on the row, so every line gets the same
                    // rate. It stays 1 when no rate exists.
                    string StrLogTxt1 = "SELECT exc.CONVERSIONRATE as TempExchangeConversionRate" +
                 " FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.CURRENCYID =" + CurrencyId +
                 " AND exc.EXCHANGEDATE <= '" + dateTime.ToString("yyyy/MM/dd") + "' " +
                 " order by exc.EXCHANGEDATE desc ";
                    List<ExchangeDTO> ExchangeDTOList = iGenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<ExchangeDTO>(StrLogTxt1, loginDTO, -1, -1, true);
                    if (ExchangeDTOList.Count > 0)
                    {
                        MMDetailDTO.MMDetailTransactionCurrencyConversion = Convert.ToDouble(ExchangeDTOList[0].TempExchangeConversionRate);
                    }
                    MMDetailDTO.MMDetailRateConversion = 1;
                    MMDetailDTO.MMDetailDetailChargesId = AdditionalChargeId;
                    // Basic value is quantity × rate × conversion, rounded to 2 places. For
                    // example, 10 × 25.5 × 1.2 gives 306.00, while the FC value stays 10 × 25.5 =
                    // 255 and is not rounded. Net and gross start equal to basic and are
                    // recomputed after charges are posted.
                    MMDetailDTO.MMDetailItemBasicValue = MMDetailDTO.MMDetailGoodQuantity * MMDetailDTO.MMDetailRate * MMDetailDTO.MMDetailTransactionCurrencyConversion;
                    MMDetailDTO.MMDetailItemBasicValue = Math.Round(MMDetailDTO.MMDetailItemBasicValue, 2);
                    MMDetailDTO.MMDetailItemBasicValueFC = MMDetailDTO.MMDetailGoodQuantity * MMDetailDTO.MMDetailRate;
                    MMDetailDTO.MMDetailItemNetValue = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemNetValueFC = MMDetailDTO.MMDetailItemBasicValueFC;
                    MMDetailDTO.MMDetailItemGrossValue = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemGrossValueFC = MMDetailDTO.MMDetailItemBasicValueFC;
                    MMDetailDTO.MMDetailRemarks = "";
                    MMDetailDTO.AccountId = ProformaInvoiceDTOList[index].AccountId;
                    MMDetailDTO.MMDetailDetailChargesId = AdditionalChargeId;
                    MMDetailDTO.DocumentBillToAddressId = -1;
                    MMDetailDTO.DocumentShipToAddressId = -1;
                    MMDetailDTOList.Add(MMDetailDTO);
                    Sno++;
                }
                // Commits the session used for the lookups. The same instance keeps serving the
                // per-party queries and charge posting below, and a new session is opened before
                // saving.
                iGenericLazyLoadingFrameDAL.Commit();

                // Keeps the first claim row of each distinct PartyId, giving one head per party.
                // Head-level fields such as currency, branch, ClaimIDs and duty type come only
                // from that first row. For example, rows for parties 7, 7 and 9 give two heads,
                // and party 7's head uses the first of its rows.
                ProformaInvoiceDTOListNew = ProformaInvoiceDTOList.GroupBy(cus => new { cus.PartyId }).Select(grp => grp.First()).ToList();
                for (int index = 0; index < ProformaInvoiceDTOListNew.Count; index++)
                {
                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    MMHeadDTO.MMHeadDate = dateTime;
                    MMHeadDTO.MMHeadNumber = "";
                    MMHeadDTO.CurrencyId = ProformaInvoiceDTOListNew[index].CurrencyId;
                    // Sets the head conversion from the latest rate of the row's own currency,
                    // with a default of 1. The totals loop below replaces it with the detail
                    // line's conversion.
                    string StrLogTxt = "SELECT exc.CONVERSIONRATE as TempExchangeConversionRate" +
                   " FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.CURRENCYID =" + ProformaInvoiceDTOListNew[index].CurrencyId +
                   " AND exc.EXCHANGEDATE <= '" + dateTime.ToString("yyyy/MM/dd") + "' " +
                   " order by exc.EXCHANGEDATE desc ";
                    List<ExchangeDTO> ExchangeDTOList = iGenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<ExchangeDTO>(StrLogTxt, loginDTO, -1, -1, true);
                    MMHeadDTO.MMHeadCurrencyConversion = Convert.ToDouble(1);
                    if (ExchangeDTOList.Count > 0)
                    {
                        MMHeadDTO.MMHeadCurrencyConversion = Convert.ToDouble(ExchangeDTOList[0].TempExchangeConversionRate);
                    }
                    MMHeadDTO.MMHeadReferenceNumber = StrPayPeriodName;
                    MMHeadDTO.MMHeadReferenceDate = dateTime;
                    MMHeadDTO.MMHeadPartyReferenceNumber = "";
                    MMHeadDTO.ClaimIds = ProformaInvoiceDTOListNew[index].ClaimIDs;
                    MMHeadDTO.MMHeadPartyReferenceDate = dateTime;
                    MMHeadDTO.PartyId = ProformaInvoiceDTOListNew[index].PartyId;
                    MMHeadDTO.PartyBranchId = ProformaInvoiceDTOListNew[index].PartyBranchId;
                    MMHeadDTO.DutyTransactionTypeId = ProformaInvoiceDTOListNew[index].DutyTransactionTypeId;
                    MMHeadDTO.TaxTransactionTypeId= ProformaInvoiceDTOListNew[index].DutyTransactionTypeId;
                    MMHeadDTO.InchargeId = loginDTO.UserId;
                    MMHeadDTO.BulkImport = true;
                    MMHeadDTOList.Add(MMHeadDTO);
                }

                // Completes each head in turn: attach the document charges, collect its lines,
                // resolve the duty table add-on for its party, post line charges, then sum the
                // totals.
                for (int int32PartyIndex = 0; int32PartyIndex < MMHeadDTOList.Count; int32PartyIndex++)
                {
                    // Becomes the list's head object as soon as a line with the same party is
                    // found. Heads and lines come from the same claim rows, so each head matches
                    // at least the line of the row it was built from.
                    MMHeadDTO MMHeadDTOTemp = new MMHeadDTO();
                    List<MMDetailDTO> MMDetailDTOListTemp = new List<MMDetailDTO>();
                    if (MMChargesArray.Count > 0)
                    {
                        // Every head receives the same MMChargesArray list instance, not a
                        // separate copy.
                        MMHeadDTOList[int32PartyIndex].MMChargesArray = MMChargesArray;
                        MMHeadDTOList[int32PartyIndex].MMHeadDocumentChargesId = OtherChargeId;
                    }
                    decimal MMDetailGoodQuantity = 0;
                    decimal MMDetailItemBasicValue = 0;
                    decimal MMDetailItemBasicValueFC = 0;
                    decimal MMHeadTotalNetValue = 0;
                    decimal MMHeadTotalNetValueFC = 0;
                    decimal MMHeadTotalItemGrossValue = 0;
                    decimal MMHeadTotalItemGrossValueFC = 0;
                    decimal MMHeadTotalItemAmountPlus = 0;
                    decimal MMHeadTotalItemAmountMinus = 0;
                    for (int int32DetailIndex = 0; int32DetailIndex < MMDetailDTOList.Count; int32DetailIndex++)
                    {
                        if (MMHeadDTOList[int32PartyIndex].PartyId == MMDetailDTOList[int32DetailIndex].DocumentPartyId)
                        {
                            MMDetailDTOListTemp.Add(MMDetailDTOList[int32DetailIndex]);
                            MMHeadDTOTemp = MMHeadDTOList[int32PartyIndex];
                        }
                    }
                    MMHeadDTOTemp.MMDetailArray = MMDetailDTOListTemp;
                    DutyTableDetailAddOn dutyTableDetailAddOn = new DutyTableDetailAddOn();
                    dynamic ExecutionXmlAsObj = null;
                    // Finds the duty transaction type for this party through its OU account, party
                    // tax type and tax type detail, filtered by the working OU, the transaction
                    // type class and the party. The placeholders are filled by plain text
                    // replacement, and only the first result is used.
                    string StrTransactionType = "SELECT \r\n              f.TRANSACTIONTYPEID as Id\r\n        FROM   mpartyaccountou a,\r\n               mparty b,\r\n               MPARTYTAXTYPE c,\r\n               MPARTYTAXTYPEDETAIL d,mpartyBRANCH e, MTRANSACTIONTYPE f\r\n        WHERE  A.partyid = b.partyid\r\n               AND A.taxtypeid = c.PARTYTAXTYPEID\r\n               AND c.PARTYTAXTYPEID = d.PARTYTAXTYPEID and a.partybranchid=e.partybranchid and d.DUTYTRANSACTIONTYPEID=f.TRANSACTIONTYPEID\r\n               AND a.ouid =:ouid\r\n               AND d.BIZTRANSACTIONCLASSID = :biztransactionclassid\r\n               and b.PARTYID =:partyid\r\n";
                    StrTransactionType = StrTransactionType.Replace(":ouid", loginDTO1.WorkOUId.ToString());
                    StrTransactionType = StrTransactionType.Replace(":biztransactionclassid", BIZTransactionTypeClassId.ToString());
                    StrTransactionType = StrTransactionType.Replace(":partyid", MMHeadDTOTemp.PartyId.ToString());
                    List<TransactionTypePicklistDTO> _DutyTableDetailDTOList = iGenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<TransactionTypePicklistDTO>(StrTransactionType, loginDTO1, -1, -1, true);
                    if (_DutyTableDetailDTOList.Count > 0)
                    {
                        // The Replace call must match the template text exactly. It swaps the
                        // add-on id condition for a filter on the duty table detail's transaction
                        // type; if the text differs, the original condition stays in the query.
                        string StrSQL = @"Select
                distinct dtl
            from  
                DutyTableDetailAddOn dutytabledetailaddon,DutyTableDetail dtl
            where  
                1=1@  and dutytabledetailaddon.Id =:dutytabledetailid and dtl.Id=dutytabledetailaddon.Id 
";
                        StrSQL = StrSQL.Replace("and dutytabledetailaddon.Id =:dutytabledetailid", " and dtl.TransactionType.Id=" + _DutyTableDetailDTOList[0].Id);
                        IList<DutyTableDetail> DetailRecords = iGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<DutyTableDetail>(StrSQL, loginDTO1);
                        if (DetailRecords.Count > 0)
                        {
                            // Round-trips the first add-on of the first duty table detail through
                            // JSON to get a separate DutyTableDetailAddOn. Its GetAddon text is
                            // then parsed into the dynamic object given to charge posting. When no
                            // duty type or detail is found, ExecutionXmlAsObj stays null.
                            var Str = commonFunctionFrameDAL.SerializeJosn(DetailRecords[0].DutyTableDetailAddOn[0]);
                            Str = commonFunctionFrameDAL.SerializeJosn(DetailRecords[0].DutyTableDetailAddOn[0]);
                            DutyTableDetailAddOn dutyTableDetailAddOnTemp = new DutyTableDetailAddOn();
                            dutyTableDetailAddOnTemp = commonFunctionFrameDAL.JsonDeserializerString<DutyTableDetailAddOn>(Str);
                            dutyTableDetailAddOnTemp.FeAddon = dutyTableDetailAddOnTemp.GetAddon;
                            dutyTableDetailAddOn = dutyTableDetailAddOnTemp;
                            ExecutionXmlAsObj = commonFunctionFrameDAL.JsonDeserializerString(dutyTableDetailAddOn.FeAddon, typeof(object));
                        }
                    }
                    IMMHeadLib iMMHeadLib = new MMHeadLib();

                    // Line charges are computed only when the transaction type has an additional
                    // charge. Each line's MMChargesArray is replaced by the result of evaluating
                    // the shared templates against that line and the add-on object.
                    for (int int32DetailIndex = 0; int32DetailIndex < MMHeadDTOTemp.MMDetailArray.Count; int32DetailIndex++)
                    {
                        if (AdditionalChargeId != -1)
                        {
                            MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMChargesArray = iMMHeadLib.DetailChargesPostingForAsynchMM(MMHeadDTOTemp.MMDetailArray[int32DetailIndex], MMDetailChargesArray, ExecutionXmlAsObj, loginDTO1, iGenericLazyLoadingFrameDAL);
                        }
                    }
                    // Per line, the plus and minus charge amounts are summed. Gross = basic + plus
                    // − minus, and net = gross + MMDetailItemMotherPlus − MMDetailItemMotherMinus,
                    // which this method never sets. Both FC values divide by the line conversion.
                    // For example, basic 306, plus 30 and minus 6 give gross 330, or 275 in FC at
                    // 1.2.
                    for (int int32DetailIndex = 0; int32DetailIndex < MMHeadDTOTemp.MMDetailArray.Count; int32DetailIndex++)
                    {
                        // Head totals are accumulated in decimal and converted back to double when
                        // assigned. A conversion of zero gives an infinite FC value, and
                        // Convert.ToDecimal then throws OverflowException.
                        MMDetailGoodQuantity = MMDetailGoodQuantity + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailGoodQuantity);
                        MMDetailItemBasicValue = MMDetailItemBasicValue + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemBasicValue);
                        MMDetailItemBasicValueFC = MMDetailItemBasicValueFC + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemBasicValueFC);
                        // Head conversion and currency end up as those of the last line. The
                        // currency is then reset to the transaction type's currency below.
                        MMHeadDTOTemp.MMHeadCurrencyConversion = MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailTransactionCurrencyConversion;
                        MMHeadDTOTemp.CurrencyId = MMHeadDTOTemp.MMDetailArray[int32DetailIndex].TransactionCurrencyId;
                        decimal MMDetailCharges = 0;
                        decimal MMDetailChargesMinus = 0;
                        for (int int32ChargesIndex = 0; int32ChargesIndex < MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMChargesArray.Count; int32ChargesIndex++)
                        {
                            MMDetailCharges = MMDetailCharges + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMChargesArray[int32ChargesIndex].MMChargesAmountPlus);
                            MMDetailChargesMinus = MMDetailChargesMinus + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMChargesArray[int32ChargesIndex].MMChargesAmountMinus);
                        }
                        MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemPlus = Convert.ToDouble(MMDetailCharges);
                        MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemMinus = Convert.ToDouble(MMDetailChargesMinus);
                        MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemGrossValue = MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemBasicValue + MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemPlus - MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemMinus;
                        MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemGrossValueFC = MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemGrossValue / MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailTransactionCurrencyConversion;
                        MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemNetValue = MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemGrossValue + MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemMotherPlus - MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemMotherMinus;
                        MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemNetValueFC = MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemNetValue / MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailTransactionCurrencyConversion;
                        MMHeadTotalNetValue = MMHeadTotalNetValue + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemNetValue);
                        MMHeadTotalNetValueFC = MMHeadTotalNetValueFC + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemNetValueFC);
                        MMHeadTotalItemGrossValue = MMHeadTotalItemGrossValue + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemGrossValue);
                        MMHeadTotalItemGrossValueFC = MMHeadTotalItemGrossValueFC + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemGrossValueFC);
                        MMHeadTotalItemAmountPlus = MMHeadTotalItemAmountPlus + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemPlus);
                        MMHeadTotalItemAmountMinus = MMHeadTotalItemAmountMinus + Convert.ToDecimal(MMHeadDTOTemp.MMDetailArray[int32DetailIndex].MMDetailItemMinus);
                    }
                    MMHeadDTOTemp.MMHeadTotalItemAmountPlus = Convert.ToDouble(MMHeadTotalItemAmountPlus);
                    MMHeadDTOTemp.MMHeadTotalItemAmountMinus = Convert.ToDouble(MMHeadTotalItemAmountMinus);
                    MMHeadDTOTemp.MMHeadTotalQuantity = Convert.ToDouble(MMDetailGoodQuantity);
                    MMHeadDTOTemp.MMHeadTotalItemBasicValue = Convert.ToDouble(MMDetailItemBasicValue);
                    MMHeadDTOTemp.MMHeadTotalItemBasicValueFC = Convert.ToDouble(MMDetailItemBasicValueFC);
                    MMHeadDTOTemp.MMHeadTotalItemGrossValue = Convert.ToDouble(MMHeadTotalItemGrossValue);
                    MMHeadDTOTemp.MMHeadTotalItemGrossValueFC = Convert.ToDouble(MMHeadTotalItemGrossValueFC);
                    MMHeadDTOTemp.MMHeadTotalNetValue = Convert.ToDouble(MMHeadTotalNetValue);
                    MMHeadDTOTemp.MMHeadTotalNetValueFC = Convert.ToDouble(MMHeadTotalNetValueFC);
                    MMHeadDTOTemp.BizTransactionTypeId = int32BizTransactionTypeid;
                    MMHeadDTOTemp.OUId = loginDTO1.WorkOUId;
                    MMHeadDTOTemp.MMHeadPeriodId = loginDTO1.WorkPeriodId;
                    MMHeadDTOTemp.MMHeadStatus = 1;
                    MMHeadDTOTemp.MMHeadVersion = 1;
                    MMHeadDTOTemp.StoreId = StoreId;
                    MMHeadDTOTemp.ShipToPartyId = MMHeadDTOTemp.PartyId;
                    MMHeadDTOTemp.ShipToPartyBranchId = MMHeadDTOTemp.PartyBranchId;
                    MMHeadDTOTemp.FromStoreId = StoreId;
                    MMHeadDTOTemp.CurrencyId = CurrencyId;
                    // IsAccountPosting is still -1 when no transaction type row was found, and
                    // Convert.ToByte(-1) throws OverflowException.
                    MMHeadDTOTemp.IsAccountPosting = Convert.ToByte(IsAccountPosting);
                    // Only heads with a real party are queued for saving. A head whose PartyId is
                    // -1 is dropped along with its lines.
                    if (MMHeadDTOTemp.PartyId != -1)
                    {
                        MMHeadDTOListFinal.Add(MMHeadDTOTemp);
                    }
                }
                // Drops the voucher foreign key on TCLAIM before the heads are saved. It is
                // re-added after the commit, and also in the catch block. An error from the drop,
                // such as the constraint already being absent, is caught and ignored.
                try
                {
                    ApplicationConnection.Executequery("ALTER TABLE TCLAIM DROP CONSTRAINT FKTCLAIM_VOUCHERID", loginDTO);
                }
                catch(Exception Ex)
                  {
                }
               
                // Opens the session shared by all Save calls. It is committed once after the loop,
                // and the count and index are passed so Save knows its place in the batch.
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);
                if (MMHeadDTOListFinal.Count != 0)
                {
                    for (int int32Index = 0; int32Index < MMHeadDTOListFinal.Count; int32Index++)
                    {
                        MMHeadDTO MMHeadDTO;
                        // The head goes through GenericConversionPocoToDToFast, and the result,
                        // not the list entry, is what Save receives.
                        MMHeadDTO = commonFunctionFrameDAL.GenericConversionPocoToDToFast<MMHeadDTO>(MMHeadDTOListFinal[int32Index]);

                        Save(MMHeadDTO, loginDTO, iGenericLazyLoadingFrameDAL, false, MMHeadDTOListFinal.Count, int32Index);



                    }
                }
                iGenericLazyLoadingFrameDAL.Commit();
                try
                {
                    // Restores the foreign key after the saves are committed. An error here is
                    // caught and ignored, so the method still goes on to log success.
                    ApplicationConnection.Executequery("ALTER TABLE TCLAIM ADD CONSTRAINT FKTCLAIM_VOUCHERID FOREIGN KEY(VOUCHERID) REFERENCES TVOUCHER(VOUCHERID)", loginDTO);
                }
                catch (Exception Ex)
                {
                  
                }

              

                // Uses a fresh session for the success event log and commits it separately before
                // sending the mail.
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);
                EventLogDTO eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generated Successfully..", "", -1, loginDTO.UserId, "", "", "Invoice Generated Successfully", loginDTO.MachineIP, (int)SystemDefinedMessages.Invoice_Generated, -1, -1, -1, -1, loginDTO.WorkOUId, loginDTO);
                EventLog eventLog = commonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(eventLogDTO);
                iGenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(eventLog, loginDTO);
                iGenericLazyLoadingFrameDAL.Commit();
                commonFunctionFrameDAL.GenerateMail(loginDTO, "Invoice Generated>>", (int)SystemDefinedMessages.Invoice_Generated);
                return true;

            }
            catch (Exception Ex)
            {
                // Rolls back whichever session was current when the exception was thrown: the
                // lookup session, the save session or the success-log session.
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                try
                {
                    // Re-adds the foreign key in case the failure came after the drop. When the
                    // constraint is already in place, the statement fails and the error is
                    // ignored.
                    ApplicationConnection.Executequery("ALTER TABLE TCLAIM ADD CONSTRAINT FKTCLAIM_VOUCHERID FOREIGN KEY(VOUCHERID) REFERENCES TVOUCHER(VOUCHERID)", loginDTO);
                }
                catch (Exception)
                {
                }
                // Writes the failure log through a new session, so the entry does not depend on
                // the one just rolled back.
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);
                EventLogDTO eventLogDTO = new EventLogDTO();

                // Uses the inner exception's message when one exists, since it usually carries the
                // database or mapping error behind a wrapper.
                if (Ex.InnerException != null)
                {
                    eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generation failed to complete  due to " + Ex.InnerException.Message, "", -1, loginDTO.UserId, "", "", "Invoice Generation failed to complete", loginDTO.MachineIP, (int)SystemDefinedMessages.Invoice_Generated, -1, -1, -1, -1, loginDTO.WorkOUId, loginDTO);
                }
                else
                {
                    eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generation failed to complete  due to " + Ex.Message, "", -1, loginDTO.UserId, "", "", "Invoice Generation failed to complete", loginDTO.MachineIP, (int)SystemDefinedMessages.Invoice_Generated, -1, -1, -1, -1, loginDTO.WorkOUId, loginDTO);
                }
                EventLog eventLog = commonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(eventLogDTO);
                iGenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(eventLog, loginDTO);
                iGenericLazyLoadingFrameDAL.Commit();
                // Sends the failure mail with the exception attached, then rethrows so the caller
                // also sees the failure.
                GenerateMailGenerateSalesInvoiceTimeSheet(loginDTO, "Invoice Generation failed to complete failed to complete", (int)SystemDefinedMessages.Invoice_Generated, Ex);
                throw Ex;
            }
            finally
            {
                // Runs on both the success and failure paths and only clears the local references.
                // It does not commit or roll back anything.
                loginDTO = null;
                iGenericLazyLoadingFrameDAL = null;
                iMMHeadDAL = null;
                commonFunctionFrameDAL = null;
                iFillFrameDLLEventLogDTO = null;
                ApplicationConnection = null;
            }
        }
    }
}
