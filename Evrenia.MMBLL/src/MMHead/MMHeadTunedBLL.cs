/*
 * Builds sale and purchase documents (an MMHeadDTO with its MMDetailDTO lines) in bulk from rows
 * returned by one of six DAL queries, picked by a number in the request's criteria. The criteria
 * give the transaction type, bill date, reference, remarks, document id and process number. The
 * transaction type supplies store, class, currency and two charge templates. Rows become detail
 * lines with exchange-converted values and a price-list discount, and are grouped into heads by
 * party or by sales-order document. Line charges and totals are then computed and every head is
 * saved under one commit. A success event and a mail follow; on failure the work is rolled back, a
 * failure event and mail are written, and the exception is rethrown.
 */
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.MMHead;
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;


using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using System.Linq.Expressions;
using System.Collections;

using Evrenia.FrameworkDAL.DTO.Criteria;
using CustomCode = Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;

using System.Data.Common;
using System.Data;
using TalraVia.DTO.DutyTable;
using System.Data.SqlClient;
using System.Net.Mail;
using TalraVia.DTO.TransactionType;
using Evrenia.AccountsDAL.DTO.PartyOU;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.DTO.Currency;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
        /// <summary>
        /// Returns true only after every head is saved and committed and the success event and mail
        /// are done. Every failure ends in a rethrow, so false is never returned. The DAL instance
        /// in IGenericLazyLoadingFrameDAL is replaced several times, so whichever instance is
        /// current when an exception occurs is the one the catch rolls back.
        /// </summary>
        public bool GenerateProformaInvoiceAsync(BillPassingAsyncDTO BillPassingAsyncDTO)
        {

            // Declared outside the try so the catch and finally can use it. It is replaced with
            // the request's login inside the try, so an exception before that point is logged with
            // this blank login.
            LoginDTO LoginDTO = new LoginDTO();
            // Starts null so the catch can tell whether any DAL was opened. It is first created
            // only when a biztransactiontypeid criterion is found, yet the lookups after the query
            // step call it in every case, so that criterion must be present.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Only cleared in the finally; the queries go through the IMMHeadDAL instance created
            // at the start of the try.
            IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IMMHeadDAL IMMHeadDAL;

            try
            {

                IMMHeadDAL = new MMHeadDAL();
                CriteriaDTO CriteriaDTO = new CriteriaDTO();
                LoginDTO LoginDTO1 = new LoginDTO();

                // A value of -1 marks "not found in the criteria" for the ids. IntProCessTypeId
                // defaults to 0, so a request without an isproformaorsalesinvoice attribute takes
                // the proforma query.
                int IntTransactionTypeId = -1;
                int IntDocumentNoId = -1;
                int IntProCessTypeId = 0;
                // Without a billingdate attribute this stays at the DateTime default (year 1).
                // That date then feeds every exchange-rate lookup and all head dates.
                DateTime DateTimeBillDate = new DateTime();
                String StringReferenceNo = "";
                String StringRemarks = "";
                int IntStoreId = -1;
                int IntTransactionTypeClassId = -1;
                int IntSelectionClassId = -1;
                int IntSelectionCodeType = 0;
                int IntTransactionCurrencyId = -1;
                int IntInternalCurrencyId = -1;
                List<MMChargesDTO> MMChargesDTOHeadArray = new List<MMChargesDTO>();
                List<MMChargesDTO> MMChargesDTODetailArray = new List<MMChargesDTO>();

                // Criteria and login both come from the request object; later DAL calls receive
                // this same CriteriaDTO, so the queries see every attribute, not only the ones
                // read below.
                CriteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
                LoginDTO1 = BillPassingAsyncDTO.LoginDTO;
                LoginDTO = BillPassingAsyncDTO.LoginDTO;
                if (CriteriaDTO != null)
                {
                    // Scans every attribute of every section, comparing lower-cased field names so
                    // matching ignores case. For biztransactiontypeid and documentid the -1 guard
                    // keeps the first occurrence. For the other names the last one wins, so two
                    // billingdate attributes leave the second date.
                    for (int SecCount = 0; SecCount < CriteriaDTO.SectionCriteriaList.Count; SecCount++)
                    {
                        for (int AttribCount = 0; AttribCount < CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList.Count; AttribCount++)
                        {
                            // A null FieldName raises NullReferenceException from ToLower, which
                            // sends the run to the catch.
                            if (CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldName.ToLower() == "biztransactiontypeid")
                            {

                                if (IntTransactionTypeId == -1)
                                {
                                    // Convert.ToInt32 turns a null value into 0 and throws
                                    // FormatException on non-numeric text.
                                    IntTransactionTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldName.ToLower() == "billingdate")
                            {
                                // Convert.ToDateTime parses with the current culture; a null value
                                // gives the DateTime default.
                                DateTimeBillDate = Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldValue);

                            }
                            else if (CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldName.ToLower() == "isproformaorsalesinvoice")
                            {
                                // Selects the query and the grouping below: 0 to 5 each map to one
                                // DAL call, and any other value yields no rows.
                                IntProCessTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldValue);

                            }
                            else if (CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldName.ToLower() == "referenceno")
                            {
                                StringReferenceNo = Convert.ToString(CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldValue);

                            }
                            else if (CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldName.ToLower() == "remarks")
                            {
                                StringRemarks = Convert.ToString(CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldValue);

                            }
                            else if (CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldName.ToLower() == "documentid")
                            {
                                if (IntDocumentNoId == -1)
                                {
                                    // Read once; it feeds the process-3 source-document lookup,
                                    // the line allotment link and the process-4 PO document id.
                                    IntDocumentNoId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SecCount].AttributesCriteriaList[AttribCount].FieldValue);

                                }
                            }



                        }
                    }
                }


                // These stay -1 when the transaction type row is missing. In that case both charge
                // branches are skipped, and the account post type later fails the byte conversion.
                int IntAccountPostType = -1;
                int IntDocumentAdditionalChargeId = -1;
                int IntDocumentOtherChargeId = -1;
                MMChargesDTODetailArray = new List<MMChargesDTO>();
                MMChargesDTOHeadArray = new List<MMChargesDTO>();
                if (IntTransactionTypeId != -1)
                {

                    // The DAL used for all reads in the build phase; the two false flags are
                    // passed as they stand.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    var QueryResult = IGenericLazyLoadingFrameDAL.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", IntTransactionTypeId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                    // The working OU's currency is the base currency for every exchange lookup
                    // below. Rates are read from that currency to each row's currency.
                    var QueryResult3 = IGenericLazyLoadingFrameDAL.Get<Evrenia.AdminDAL.Poco.OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO);
                    IntInternalCurrencyId = QueryResult3.Currency.Id;
                    // Only the first returned row is used. With no row, store, class, selection
                    // and both charge ids keep their -1 or 0 defaults.
                    if (QueryResult.Count != 0)
                    {
                        IntStoreId = QueryResult[0].Store.Id;
                        IntAccountPostType = QueryResult[0].AccountPostType;
                        IntTransactionTypeClassId = QueryResult[0].BIZTransactionTypeClassId;
                        IntSelectionClassId = QueryResult[0].SelectionClass.Id;
                        IntSelectionCodeType = QueryResult[0].SelectionType;
                        IntTransactionCurrencyId = QueryResult[0].Currency.Id;
                        // OtherCharge feeds the head-level charge template attached to every head.
                        // AdditionalCharge feeds the line-level template handed to
                        // DetailChargesPostingForAsynchMM for each line.
                        IntDocumentOtherChargeId = QueryResult[0].OtherCharge.Id;
                        IntDocumentAdditionalChargeId = QueryResult[0].AdditionalCharge.Id;

                    }
                    if (IntDocumentOtherChargeId != -1)
                    {
                        var QueryResult2 = IGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Charge>(IntDocumentOtherChargeId, LoginDTO);

                        // Each charge detail becomes a template entry with all amounts zeroed and
                        // currency and person at -1; its serial number is copied from the charge
                        // detail itself.
                        if (QueryResult2.ChargeDetailArray.Count > 0)
                        {
                            int IntChargeSlNo = 1;



                            for (int Count = 0; Count < QueryResult2.ChargeDetailArray.Count; Count++)
                            {

                                MMChargesDTO TempDTO = new MMChargesDTO();
                                TempDTO.ChargeDetailContraAccountId = QueryResult2.ChargeDetailArray[Count].ContraAccount.Id;
                                TempDTO.ChargeDetailFormulaId = QueryResult2.ChargeDetailArray[Count].Formula.Id;
                                TempDTO.ChargeDetailId = QueryResult2.ChargeDetailArray[Count].Id;
                                TempDTO.ChargeDetailPartyAccountId = QueryResult2.ChargeDetailArray[Count].PartyAccount.Id;
                                // Unlike the line-level template, head entries also carry
                                // PartyAccountId, and they omit the formula name, expression,
                                // operation type and merge flags.
                                TempDTO.PartyAccountId = QueryResult2.ChargeDetailArray[Count].PartyAccount.Id;
                                TempDTO.ContraAccountId = QueryResult2.ChargeDetailArray[Count].ContraAccount.Id;
                                TempDTO.CurrencyId = -1;
                                TempDTO.FormulaId = QueryResult2.ChargeDetailArray[Count].Formula.Id;
                                TempDTO.PersonId = -1;
                                TempDTO.MMChargesAmountPlus = 0;
                                TempDTO.MMChargesAmountMinus = 0;
                                TempDTO.MMChargesCalculatedOn = 0;
                                TempDTO.MMChargesCalculatedValue = 0;
                                TempDTO.MMChargesFCCalculatedValue = 0;
                                // Convert.ToInt16 throws OverflowException for a serial number
                                // beyond the Int16 range.
                                TempDTO.MMChargesSlNo = Convert.ToInt16(QueryResult2.ChargeDetailArray[Count].SlNo);

                                IntChargeSlNo = IntChargeSlNo + 1;
                                MMChargesDTOHeadArray.Add(TempDTO);
                            }
                        }
                    }

                    if (IntDocumentAdditionalChargeId != -1)
                    {
                        // The line-level template carries the formula name and expression plus the
                        // operation, account-type and merge settings, so each entry holds all the
                        // charge-detail values DetailChargesPostingForAsynchMM is given.
                        var QueryResult2 = IGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Charge>(IntDocumentAdditionalChargeId, LoginDTO);

                        if (QueryResult2.ChargeDetailArray.Count > 0)
                        {
                            int IntChargeSlNo = 1;
                            for (int Count = 0; Count < QueryResult2.ChargeDetailArray.Count; Count++)
                            {
                                MMChargesDTO TempDTO = new MMChargesDTO();
                                TempDTO.ChargeDetailContraAccountId = QueryResult2.ChargeDetailArray[Count].ContraAccount.Id;
                                TempDTO.ChargeDetailFormulaId = QueryResult2.ChargeDetailArray[Count].Formula.Id;
                                TempDTO.ChargeDetailId = QueryResult2.ChargeDetailArray[Count].Id;
                                TempDTO.ChargeDetailPartyAccountId = QueryResult2.ChargeDetailArray[Count].PartyAccount.Id;
                                TempDTO.ContraAccountId = QueryResult2.ChargeDetailArray[Count].ContraAccount.Id;
                                TempDTO.CurrencyId = -1;
                                TempDTO.FormulaId = QueryResult2.ChargeDetailArray[Count].Formula.Id;
                                TempDTO.FormulaName = QueryResult2.ChargeDetailArray[Count].Formula.Name;
                                TempDTO.FormulaExpression = QueryResult2.ChargeDetailArray[Count].Formula.Expression;
                                TempDTO.PersonId = -1;
                                TempDTO.ChargeDetailOperationType = QueryResult2.ChargeDetailArray[Count].OperationType;
                                TempDTO.ChargeDetailContraAccountType = QueryResult2.ChargeDetailArray[Count].ContraAccountType;
                                TempDTO.ChargeDetailContraAccountMerge = QueryResult2.ChargeDetailArray[Count].ContraAccountMerge;
                                TempDTO.ChargeDetailPartyAccountType = QueryResult2.ChargeDetailArray[Count].PartyAccountType;
                                TempDTO.ChargeDetailPartyAccountMerge = QueryResult2.ChargeDetailArray[Count].PartyAccountMerge;
                                TempDTO.MMChargesAmountPlus = 0;
                                TempDTO.MMChargesAmountMinus = 0;
                                TempDTO.MMChargesCalculatedOn = 0;
                                TempDTO.MMChargesCalculatedValue = 0;
                                TempDTO.MMChargesFCCalculatedValue = 0;
                                TempDTO.MMChargesSlNo = Convert.ToInt16(QueryResult2.ChargeDetailArray[Count].SlNo);


                                // Copies the charge detail's input field type and id so each
                                // template entry records what input the charge refers to.
                                TempDTO.InputDataFieldType = QueryResult2.ChargeDetailArray[Count].InputDataFieldType;
                                TempDTO.GenChargeDetailInputId = QueryResult2.ChargeDetailArray[Count].InputDataFieldId;
                                // The type comparison is case-sensitive. Only a "DutyTable" input
                                // with a real field id gets a name; others leave
                                // ChargeDetailInputName unset.
                                if ((QueryResult2.ChargeDetailArray[Count].InputDataFieldType == "DutyTable") && (QueryResult2.ChargeDetailArray[Count].InputDataFieldId != -1))
                                {
                                    string StringQuery = "SELECT FIELDNAME AS AddOnFieldFieldName  FROM MADDONFIELDS WHERE ADDONFIELDID=" + QueryResult2.ChargeDetailArray[Count].InputDataFieldId.ToString();
                                    var QueryResult4 = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<Evrenia.FrameworkDAL.DTO.AddOnField.AddOnFieldDTO>(StringQuery, LoginDTO);

                                    // With no matching add-on field row the input name stays unset
                                    // and the entry is still added.
                                    if (QueryResult4.Count != 0)
                                    {
                                        TempDTO.ChargeDetailInputName = QueryResult4[0].AddOnFieldFieldName;
                                    }

                                }




                                IntChargeSlNo = IntChargeSlNo + 1;
                                MMChargesDTODetailArray.Add(TempDTO);
                            }
                        }
                    }

                }
                // MMHeadDTOList holds one head per group; MMHeadDTOList2 collects the heads that
                // will actually be saved.
                List<MMHeadDTO> MMHeadDTOList = new List<MMHeadDTO>();
                List<MMHeadDTO> MMHeadDTOList2 = new List<MMHeadDTO>();
                List<MMHeadDTO> MMHeadDTOList3 = new List<MMHeadDTO>();


                List<MMDetailDTO> MMDetailDTOList = new List<MMDetailDTO>();
                List<ProformaInvoiceDTO> ProformaInvoiceDTOList = new List<ProformaInvoiceDTO>();
                IList<ProformaInvoiceDTO> ProformaInvoiceDTOIlist = new List<ProformaInvoiceDTO>();
                // Process numbers map to queries as follows: 0 proforma, 1 sales invoice, 2 sales
                // order to invoice, 3 PR to PO, 4 SO to PO, 5 expiry to return. Every query
                // receives the full criteria and login.
                if (IntProCessTypeId == 0)
                {
                    ProformaInvoiceDTOIlist = IMMHeadDAL.GetProformaInvoiceDetails(CriteriaDTO, LoginDTO);
                }
                else if (IntProCessTypeId == 1)
                {
                    ProformaInvoiceDTOIlist = IMMHeadDAL.GetSalesInvoiceGenerationDetails(CriteriaDTO, LoginDTO);
                }
                else if (IntProCessTypeId == 2)
                {
                    ProformaInvoiceDTOIlist = IMMHeadDAL.GetSalesOrderSalesInvoiceGenerationDetails(CriteriaDTO, LoginDTO);
                }
                else if (IntProCessTypeId == 3)
                {
                    ProformaInvoiceDTOIlist = IMMHeadDAL.PrToPoProcedureDetails(CriteriaDTO, LoginDTO);
                }
                else if (IntProCessTypeId == 4)
                {
                    ProformaInvoiceDTOIlist = IMMHeadDAL.SOToPoProcedureDetails(CriteriaDTO, LoginDTO);
                }
                else if (IntProCessTypeId == 5)
                {
                    ProformaInvoiceDTOIlist = IMMHeadDAL.ExpiryToReturnDetail(CriteriaDTO, LoginDTO);
                }
                // An unmapped process number, such as 7, leaves the list empty and ends here. The
                // exception then goes through the catch, which logs a failure event, sends the
                // failure mail and rethrows it.
                if (ProformaInvoiceDTOIlist.Count == 0)
                {
                    throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("No Details Found..");
                }

                // Line serial numbers run across all rows here; each head's lines are renumbered
                // from 1 just before saving.
                int IntSlNo = 1;
                int IntTransectionTypeId = -1;
                int IntAllotedTransactionTypeClassId = -1;
                // For process 3 the source document's transaction type and class are read by the
                // criteria document id. Every line uses them as its allotment link, and they stay
                // -1 if the document is not found.
                if (IntProCessTypeId == 3)
                {


                    string StringQuery2 = "select bizt.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,bizt.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId from TMMHEAD mmh,MBIZTRANSACTIONTYPE bizt where mmh.BIZTRANSACTIONTYPEID=bizt.BIZTRANSACTIONTYPEID and mmh.DOCUMENTID=" + IntDocumentNoId.ToString();
                    var QueryResult3 = IGenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<BIZTransactionTypeDTO>(StringQuery2, LoginDTO);

                    if (QueryResult3.Count > 0)
                    {
                        IntTransectionTypeId = QueryResult3[0].BIZTransactionTypeId;
                        IntAllotedTransactionTypeClassId = QueryResult3[0].BIZTransactionTypeClassId;
                    }

                }
                // Each returned row becomes exactly one detail line, in the order the query
                // returned them.
                for (int Count = 0; Count < ProformaInvoiceDTOIlist.Count; Count++)
                {
                    MMDetailDTO MMDetailDTO = new MMDetailDTO();
                    MMDetailDTO.MMDetailSlNo = Convert.ToInt16(IntSlNo);
                    MMDetailDTO.ItemId = ProformaInvoiceDTOIlist[Count].ItemId;
                    MMDetailDTO.ItemCode = ProformaInvoiceDTOIlist[Count].ItemCode;
                    MMDetailDTO.ItemName = ProformaInvoiceDTOIlist[Count].ItemName;
                    MMDetailDTO.TransactionCurrencyId = ProformaInvoiceDTOIlist[Count].CurrencyId;
                    // Overwritten on every row, so after the loop it holds the last row's
                    // currency. Heads for processes 2 to 5 take that value. For example, a USD row
                    // followed by an EUR row gives those heads EUR.
                    IntTransactionCurrencyId = MMDetailDTO.TransactionCurrencyId;
                    MMDetailDTO.SKUId = ProformaInvoiceDTOIlist[Count].SKUId;
                    MMDetailDTO.TempSoDocumentId = ProformaInvoiceDTOIlist[Count].SoDocumentId;
                    MMDetailDTO.DocumentPartyId = ProformaInvoiceDTOIlist[Count].PartyId;
                    MMDetailDTO.MMDetailProductDescription = ProformaInvoiceDTOIlist[Count].ProductDescription;
                    // The row quantity fills good, actual, transaction-actual and transaction
                    // quantity alike, and both UOM fields take the stock UOM, so no unit
                    // conversion is applied.
                    MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Quantity);
                    MMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Quantity);
                    MMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Quantity);
                    MMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Quantity);
                    MMDetailDTO.TransactionRateUOMId = ProformaInvoiceDTOIlist[Count].StockUOMId;
                    MMDetailDTO.TransactionUOMId = ProformaInvoiceDTOIlist[Count].StockUOMId;
                    MMDetailDTO.MMDetailRate = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Rate);
                    MMDetailDTO.MMDetailRateFC = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Rate);
                    MMDetailDTO.MMDetailTransactionRate = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Rate);
                    // Defaults the conversion to 1, so when no exchange row exists the converted
                    // rate equals the source rate.
                    MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;

                    MMDetailDTO.GSTTableId = ProformaInvoiceDTOIlist[Count].GSTTableId;
                    MMDetailDTO.DutyTableDetailId = ProformaInvoiceDTOIlist[Count].DutyTableDetailId;

                    // Takes the most recent rate dated on or before the bill date between the base
                    // currency and the row's currency. Descending date order puts that rate first,
                    // and only the first row is read.
                    string StringQuery2 = "SELECT exc.CONVERSIONRATE as TempExchangeConversionRate FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.BASECURRENCYID=" + IntInternalCurrencyId.ToString() + " AND exc.CURRENCYID =" + ProformaInvoiceDTOIlist[Count].CurrencyId.ToString() + " AND exc.EXCHANGEDATE <= '" + DateTimeBillDate.ToString("yyyy/MM/dd") + "'  order by exc.EXCHANGEDATE desc ";
                    var QueryResult3 = IGenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<ExchangeDTO>(StringQuery2, LoginDTO);

                    if (QueryResult3.Count > 0)
                    {
                        MMDetailDTO.MMDetailTransactionCurrencyConversion = Convert.ToDouble(QueryResult3[0].TempExchangeConversionRate);
                    }



                    //FXConversion
                    MMDetailDTO.MMDetailRate = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Rate) * MMDetailDTO.MMDetailTransactionCurrencyConversion;
                    // Rounded to two places with .NET's default banker's rounding. For example, a
                    // rate of 12.5 at a conversion of 83.1234 gives 1039.0425, which rounds to
                    // 1039.04.
                    MMDetailDTO.MMDetailRate = Math.Round(MMDetailDTO.MMDetailRate, 2);
                    MMDetailDTO.MMDetailRateConversion = 1;
                    MMDetailDTO.MMDetailDetailChargesId = IntDocumentAdditionalChargeId;
                    if (IntProCessTypeId == 3)
                    {
                        // For process 3 each line is linked back to the source document row. The
                        // header object is the criteria document id, and the object and document
                        // detail are the row's DocumentDetailId. Type and class come from the
                        // lookup above, and the two fixed type ids are passed as they stand.
                        MMDetailDTO.AllotedHeaderTypeId = -1899997952;
                        MMDetailDTO.AllotedObjectTypeId = -1899997854;
                        MMDetailDTO.AllotedBizTransactionTypeId = IntTransectionTypeId;
                        MMDetailDTO.AllotedHeaderObjectId = IntDocumentNoId;
                        MMDetailDTO.AllotedObjectId = ProformaInvoiceDTOIlist[Count].DocumentDetailId;
                        MMDetailDTO.AllotedDocumentDetailId = ProformaInvoiceDTOIlist[Count].DocumentDetailId;
                        MMDetailDTO.AllotedBizTransactionClassId = IntAllotedTransactionTypeClassId;
                        // Convert.ToByte accepts only 0 to 255, so the transaction type's
                        // selection type must fall in that range.
                        MMDetailDTO.AllotedForProcessOrDespatch = Convert.ToByte(IntSelectionCodeType);
                        MMDetailDTO.MMDetailMRPRate = Convert.ToDouble(ProformaInvoiceDTOIlist[Count].MRPRate);

                    }
                    // Built from the unrounded rate and rounded only once at the end, so it can
                    // differ from quantity times the rounded MMDetailRate. For example, quantity 3
                    // at 12.5 × 83.1234 gives 3117.1275, which rounds to 3117.13, while 3 ×
                    // 1039.04 is 3117.12.
                    MMDetailDTO.MMDetailItemBasicValue = MMDetailDTO.MMDetailGoodQuantity * Convert.ToDouble(ProformaInvoiceDTOIlist[Count].Rate) * MMDetailDTO.MMDetailTransactionCurrencyConversion;


                    MMDetailDTO.MMDetailItemBasicValue = Math.Round(MMDetailDTO.MMDetailItemBasicValue, 2);
                    // The FC, net and gross fields start equal to the converted basic value. Net
                    // and gross are recomputed once the line charges are known.
                    MMDetailDTO.MMDetailItemBasicValueFC = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemNetValue = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemNetValueFC = MMDetailDTO.MMDetailItemBasicValueFC;
                    MMDetailDTO.MMDetailItemGrossValue = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemGrossValueFC = MMDetailDTO.MMDetailItemBasicValueFC;
                    MMDetailDTO.MMDetailRemarks = ProformaInvoiceDTOIlist[Count].LineRemarks;
                    MMDetailDTO.AccountId = ProformaInvoiceDTOIlist[Count].AccountId;
                    MMDetailDTO.MMDetailDetailChargesId = IntDocumentAdditionalChargeId;
                    MMDetailDTO.DocumentBillToAddressId = -1;
                    MMDetailDTO.DocumentShipToAddressId = -1;


                    decimal ItemCost = -1;
                    // Decimal division gives the unit net cost. A zero quantity raises
                    // DivideByZeroException, which aborts the whole run through the catch.
                    ItemCost = Convert.ToDecimal(MMDetailDTO.MMDetailItemBasicValue) / Convert.ToDecimal(MMDetailDTO.MMDetailGoodQuantity);
                    MMDetailDTO.MMDetailItemNetCost = Convert.ToDouble(ItemCost);
                    // Reads the discount from the price list of this item and SKU that is valid on
                    // the document date. The latest-modified list comes first, and only the first
                    // value is used.
                    string queryOnDetail = @"SELECT discountpercent
        FROM   mpricelistdetail a,
               mpricelist b
        WHERE  a.pricelistid=b.pricelistid
        AND    b.itemid= :itemid
        AND b.skuid= :skuid
        AND b.effectivefrom<=':documentdate'
        AND b.effectiveto>=':documentdate'  order by b.MODIFIEDON DESC  
";
                    // String.Replace swaps every occurrence, so both :documentdate markers take
                    // the same value. That value is today's date, not the bill date.
                    queryOnDetail = queryOnDetail.Replace(":itemid", MMDetailDTO.ItemId.ToString());
                    queryOnDetail = queryOnDetail.Replace(":skuid", MMDetailDTO.SKUId.ToString());
                    queryOnDetail = queryOnDetail.Replace(":documentdate", System.DateTime.Now.ToString("dd-MMM-yyyy"));

                    var result = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery(queryOnDetail, LoginDTO, 1, 1);
                    // Check if the query returned any results
                    if (result.Count > 0)
                    {

                        // With no valid price list the line's discount percentage keeps its
                        // default.
                        MMDetailDTO.MMDetailDiscountPercentage = Convert.ToDouble(result[0]);

                    }
                    MMDetailDTOList.Add(MMDetailDTO);
                    IntSlNo = IntSlNo + 1;

                }

                // Every process except 2 groups rows by party and keeps the first row of each
                // group as the head's source. Head fields such as currency, branch and duty ids
                // therefore come from that first row only.
                if (IntProCessTypeId == 0 || IntProCessTypeId == 1 || IntProCessTypeId == 3 || IntProCessTypeId == 4 || IntProCessTypeId == 5)
                {

                    ProformaInvoiceDTOList = ProformaInvoiceDTOIlist.GroupBy(Current => new { PartyId = Current.PartyId })
                           .Select(PartyId => PartyId.First()).ToList();

                }

                // Process 2 groups by sales-order document instead. For rows (P1, SO10), (P1,
                // SO11) and (P2, SO12), process 0 yields two heads and process 2 yields three.
                if (IntProCessTypeId == 2)
                {

                    ProformaInvoiceDTOList = ProformaInvoiceDTOIlist.GroupBy(Current => new { SoDocumentId = Current.SoDocumentId })
                           .Select(SoDocumentId=> SoDocumentId.First()).ToList();

                }
                // One head is built per group, in the order the groups first appear in the rows.
                for (int Count = 0; Count < ProformaInvoiceDTOList.Count; Count++)
                {
                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    // Head, reference and party reference dates all take the bill date from the
                    // criteria; the head number is left blank.
                    MMHeadDTO.MMHeadDate = DateTimeBillDate;
                    MMHeadDTO.MMHeadNumber = "";

                    MMHeadDTO.CurrencyId = ProformaInvoiceDTOList[Count].CurrencyId;
                    MMHeadDTO.MMHeadCurrencyConversion = 1;
                    MMHeadDTO.MMHeadReferenceNumber = "";
                    MMHeadDTO.MMHeadReferenceDate = DateTimeBillDate;
                    MMHeadDTO.MMHeadPartyReferenceNumber = "";
                    // Only process 2 takes the party reference from the row; process 4 later
                    // replaces it with the criteria reference number.
                    if (IntProCessTypeId == 2)
                    {

                        MMHeadDTO.MMHeadPartyReferenceNumber = ProformaInvoiceDTOList[Count].PartyReferenceNo;
                    }

                    MMHeadDTO.MMHeadPartyReferenceDate = DateTimeBillDate;
                    MMHeadDTO.PartyId = ProformaInvoiceDTOList[Count].PartyId;
                    MMHeadDTO.PartyBranchId = ProformaInvoiceDTOList[Count].PartyBranchId;

                    MMHeadDTO.TempSoDocumentId = ProformaInvoiceDTOList[Count].SoDocumentId;
                    MMHeadDTO.TmpDocumentDetailIds = ProformaInvoiceDTOList[Count].DocumentDetailIds;
                    MMHeadDTO.DutyTransactionTypeId = ProformaInvoiceDTOList[Count].DutyTransactionTypeId;
                    MMHeadDTO.TaxTransactionTypeId = ProformaInvoiceDTOList[Count].DutyTransactionTypeId;
                    MMHeadDTO.TempDutyTableDetailId = ProformaInvoiceDTOList[Count].DutyTableDetailId;
                    MMHeadDTO.TempGSTTableId = ProformaInvoiceDTOList[Count].GSTTableId;
                    // The logged-in user is in charge by default; process 4 replaces this with the
                    // row's InChargeId.
                    MMHeadDTO.InchargeId = LoginDTO.UserId;





                    MMHeadDTO.BulkImport = false;
                    // Process 4 takes contact and open-party details from the head's first row. It
                    // also overwrites the shared StringRemarks, so each process-4 head's remarks
                    // come from its own row rather than the criteria.
                    if (IntProCessTypeId == 4)
                    {

                        MMHeadDTO.PODocumentIdForSO = IntDocumentNoId;


                        MMHeadDTO.ContactId = ProformaInvoiceDTOList[Count].ContactId;
                        MMHeadDTO.MMHeadOpenGSTNo = ProformaInvoiceDTOList[Count].OpenGSTNo;
                        MMHeadDTO.MMHeadOpenMail = ProformaInvoiceDTOList[Count].OpenMail;
                        MMHeadDTO.MMHeadOpenName = ProformaInvoiceDTOList[Count].OpenName;
                        MMHeadDTO.MMHeadOpenPhone = ProformaInvoiceDTOList[Count].OpenPhone;
                        MMHeadDTO.InchargeId = ProformaInvoiceDTOList[Count].InChargeId;
                        StringRemarks = ProformaInvoiceDTOList[Count].Remarks;

                    }
                    // Processes 1, 2 and 3 read sales terms and payment term from the party's
                    // record for the working OU. If no record exists, both keep their defaults.
                    if ((IntProCessTypeId == 1) || (IntProCessTypeId == 2) || (IntProCessTypeId == 3))
                    {
                        string StringQuery3 = "select SALESTERMSSETID as SalesTermsSetId,SALESPAYMENTTERMID as SalesPaymentTermId from MPARTYACCOUNTOU where PARTYID=" + MMHeadDTO.PartyId.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString();
                        var QueryResult3 = IGenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<PartyOUDTO>(StringQuery3, LoginDTO);

                        if (QueryResult3.Count > 0)
                        {
                            MMHeadDTO.PaymentTermId = QueryResult3[0].SalesPaymentTermId;
                            MMHeadDTO.TermsSetId = QueryResult3[0].SalesTermsSetId;


                        }
                    }




                    // For processes 2 to 5 the head takes the criteria reference and remarks and
                    // the last line's currency, then the newest exchange rate for that currency on
                    // or before the bill date. Processes 0 and 1 keep the first row's currency at
                    // conversion 1.
                    if ((IntProCessTypeId == 2) || (IntProCessTypeId == 3) || (IntProCessTypeId == 4) || (IntProCessTypeId == 5))
                    {
                        MMHeadDTO.MMHeadReferenceNumber = StringReferenceNo;
                        if (IntProCessTypeId == 4)
                        {
                            MMHeadDTO.MMHeadPartyReferenceNumber = StringReferenceNo;
                        }
                        MMHeadDTO.MMHeadRemarks = StringRemarks;
                        MMHeadDTO.MMHeadCurrencyConversion = 1;
                        MMHeadDTO.CurrencyId = IntTransactionCurrencyId;

                        string StringQuery4 = "SELECT exc.CONVERSIONRATE as TempExchangeConversionRate FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.BASECURRENCYID=" + IntInternalCurrencyId.ToString() + " AND exc.CURRENCYID =" + IntTransactionCurrencyId.ToString() + " AND exc.EXCHANGEDATE <= '" + DateTimeBillDate.ToString("yyyy/MM/dd") + "'  order by exc.EXCHANGEDATE desc ";
                        var QueryResult4 = IGenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<ExchangeDTO>(StringQuery4, LoginDTO);

                        if (QueryResult4.Count > 0)
                        {
                            MMHeadDTO.MMHeadCurrencyConversion = Convert.ToDouble(QueryResult4[0].TempExchangeConversionRate);

                        }


                    }
                    // For process 3 the row's payment term replaces the one read from the party
                    // record above.
                    if (IntProCessTypeId == 3)
                    {
                        MMHeadDTO.PaymentTermId = ProformaInvoiceDTOList[Count].PaymentTermId;

                    }

                    MMHeadDTOList.Add(MMHeadDTO);
                }


                // Pairs each grouped head with its lines and finishes it with charges and totals.
                // Only heads with a party other than -1 are queued for saving.
                for (int Count = 0; Count < MMHeadDTOList.Count; Count++)
                {
                    MMHeadDTO MMHeadDTOHeader = new MMHeadDTO();
                    List<MMDetailDTO> MMDetailDTOList1 = new List<MMDetailDTO>();
                    // The same template list instance is assigned to every head, so a change
                    // through one head is seen by all of them.
                    if (MMChargesDTOHeadArray.Count > 0)
                    {
                        MMHeadDTOList[Count].MMChargesArray = MMChargesDTOHeadArray;
                        MMHeadDTOList[Count].MMHeadDocumentChargesId = IntDocumentOtherChargeId;
                    }

                    // Totals are summed in decimal and converted back to double once per head, so
                    // the double rounding drift of many additions is avoided.
                    decimal TempMMHeadQuantity = 0;
                    decimal TempMMHeadItemBasicValue = 0;
                    decimal TempMMHeadItemBasicValueFC = 0;
                    decimal TempMMHeadItemNetValue = 0;
                    decimal TempMMHeadItemNetValueFC = 0;
                    decimal TempMMHeadItemGrossValue = 0;
                    decimal TempMMHeadItemGrossValueFC = 0;
                    decimal TempMMHeadItemValuePlusSum = 0;
                    decimal TempMMHeadItemValueMinusSum = 0;
                    // The matching key follows the grouping: party for every process except 2, and
                    // sales-order document for 2. Every line is scanned for every head, so a
                    // party's lines land under that party's head in row order.
                    for (int Count2 = 0; Count2 < MMDetailDTOList.Count; Count2++)
                    {
                        if (IntProCessTypeId == 0 || IntProCessTypeId == 1 || IntProCessTypeId == 3 || IntProCessTypeId == 4 || IntProCessTypeId == 5)
                        {

                            if (MMHeadDTOList[Count].PartyId == MMDetailDTOList[Count2].DocumentPartyId)
                            {
                                MMDetailDTOList1.Add(MMDetailDTOList[Count2]);
                                // Only set on a match; a head with no matching line leaves
                                // MMHeadDTOHeader as the freshly created DTO instead of the
                                // grouped head.
                                MMHeadDTOHeader = MMHeadDTOList[Count];
                            }
                        }
                        else if (IntProCessTypeId == 2)
                        {


                            if (MMHeadDTOList[Count].TempSoDocumentId == MMDetailDTOList[Count2].TempSoDocumentId)
                            {
                                MMDetailDTOList1.Add(MMDetailDTOList[Count2]);
                                MMHeadDTOHeader = MMHeadDTOList[Count];
                            }
                        }
                    }
                    MMHeadDTOHeader.MMDetailArray = MMDetailDTOList1;
                    // Holds the duty-table add-on JSON parsed into a plain object and handed to
                    // each line's charge posting; it stays null when no add-on is found.
                    dynamic DeserializeObjectHeader=null;
                    // Processes 0 and 1 find the party's duty transaction type through its tax
                    // type for this OU and transaction class. The first duty-table detail with
                    // that transaction type then supplies the add-on.
                    if (IntProCessTypeId == 0 || IntProCessTypeId == 1)
                    {
                        TalraVia.Poco.DutyTableDetailAddOn DutyTableAddonPOCO = new TalraVia.Poco.DutyTableDetailAddOn();
                        string StringQuery1 = @"SELECT 
              f.TRANSACTIONTYPEID as Id
        FROM   mpartyaccountou a,
               mparty b,
               MPARTYTAXTYPE c,
               MPARTYTAXTYPEDETAIL d,mpartyBRANCH e, MTRANSACTIONTYPE f
        WHERE  A.partyid = b.partyid
               AND A.taxtypeid = c.PARTYTAXTYPEID
               AND c.PARTYTAXTYPEID = d.PARTYTAXTYPEID and a.partybranchid=e.partybranchid and d.DUTYTRANSACTIONTYPEID=f.TRANSACTIONTYPEID
               AND a.ouid =:ouid
               AND d.BIZTRANSACTIONCLASSID = :biztransactionclassid
               and b.PARTYID =:partyid
";

                        StringQuery1 = StringQuery1.Replace(":ouid",LoginDTO.WorkOUId.ToString() ?? "");
                        StringQuery1 = StringQuery1.Replace(":biztransactionclassid", IntTransactionTypeClassId.ToString() ?? "");
                        StringQuery1 = StringQuery1.Replace(":partyid", MMHeadDTOHeader.PartyId.ToString() ?? "");

                        var Result = IGenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<TransactionTypePicklistDTO>(StringQuery1, LoginDTO);
                        if (Result.Count > 0)
                        {
                            string StringQuery2 = @"Select
                distinct dtl
            from  
                DutyTableDetailAddOn dutytabledetailaddon,DutyTableDetail dtl
            where  
                1=1@  and dutytabledetailaddon.Id =:dutytabledetailid and dtl.Id=dutytabledetailaddon.Id 
";
                            // The placeholder condition is replaced by a filter on the detail's
                            // transaction type, using the first transaction type found above.
                            StringQuery2 = StringQuery2.Replace(@"and dutytabledetailaddon.Id =:dutytabledetailid", 
                                @" and dtl.TransactionType.Id="+Result[0].Id.ToString());
                              

                            var Result2 = IGenericLazyLoadingFrameDAL
                                .GetGenericCriteriaLoadQuery<TalraVia.Poco.DutyTableDetail>(StringQuery2, LoginDTO);
                            if (Result2.Count > 0)
                            {
                            
                                // Indexes [0] assume the first detail has at least one add-on; an
                                // empty list throws ArgumentOutOfRangeException.
                                string SerializeObjectHeader =CommonFunctionFrameDAL.SerializeJosn(Result2[0].DutyTableDetailAddOn[0]);
                               
                                SerializeObjectHeader = CommonFunctionFrameDAL.SerializeJosn(Result2[0].DutyTableDetailAddOn[0]);

                               
                                var DutyTableDetailAddOnPOCO = CommonFunctionFrameDAL.JsonDeserializerString<TalraVia.Poco.DutyTableDetailAddOn>(SerializeObjectHeader);


                                // The round-tripped POCO's GetAddon value is copied into FeAddon,
                                // which is then parsed into the object passed to charge posting.
                                DutyTableDetailAddOnPOCO.FeAddon = DutyTableDetailAddOnPOCO.GetAddon;

                                DutyTableAddonPOCO = DutyTableDetailAddOnPOCO;
                                DeserializeObjectHeader = CommonFunctionFrameDAL.JsonDeserializerString(DutyTableAddonPOCO.FeAddon, typeof(object));
                            }
                        }
                    }
                    else
                    {
                        // Other processes load the duty table named by the head's first row and
                        // take the detail matching its duty-table detail id. Each add-on of that
                        // detail overwrites the parsed object, so the last add-on wins.
                        var DutyTablePOCO = IGenericLazyLoadingFrameDAL
                       .Get<TalraVia.Poco.DutyTable>(MMHeadDTOHeader.TempGSTTableId, LoginDTO);

                        DutyTableDTO DutyTableDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<DutyTableDTO>(DutyTablePOCO);

                        for (int DetailLoop = 0; DetailLoop < DutyTableDTO.DutyTableDetailArray.Count; DetailLoop++)
                        {
                            if (DutyTableDTO.DutyTableDetailArray[DetailLoop].DutyTableDetailId == MMHeadDTOHeader.TempDutyTableDetailId)
                            {

                                for (int DutyDetailAddon = 0; DutyDetailAddon < DutyTableDTO.DutyTableDetailArray[DetailLoop].DutyTableDetailAddOn.Count; DutyDetailAddon++)
                                {


                                    // FeAddon is copied by index from the POCO, so the DTO
                                    // conversion must keep the POCO's detail and add-on order.
                                    DutyTableDTO.DutyTableDetailArray[DetailLoop].DutyTableDetailAddOn[DutyDetailAddon].FeAddon = DutyTablePOCO.DutyTableDetailArray[DetailLoop].DutyTableDetailAddOn[DutyDetailAddon].GetAddon;
                                    DeserializeObjectHeader = CommonFunctionFrameDAL.JsonDeserializerString(DutyTableDTO.DutyTableDetailArray[DetailLoop].DutyTableDetailAddOn[DutyDetailAddon].FeAddon, typeof(object));

                                }
                            }

                        }
                    }
                    IMMHeadLib IMMHeadLib = new MMHeadLib();
                    // Line charges are posted only when the transaction type has an additional
                    // charge; otherwise each line keeps its existing charge array.
                    for (int Count2 = 0; Count2 < MMHeadDTOHeader.MMDetailArray.Count; Count2++)
                    {
                        if (IntDocumentAdditionalChargeId != -1)
                        {
                            // Process 2 re-reads the add-on for each line from that line's own GST
                            // table and duty detail. A line whose table has no matching detail
                            // reuses the object from the previous line or from the head.
                            if (IntProCessTypeId == 2)
                            {
                                var DutyTablePOCO = IGenericLazyLoadingFrameDAL
                  .Get<TalraVia.Poco.DutyTable>(MMHeadDTOHeader.MMDetailArray[Count2].GSTTableId, LoginDTO);

                                DutyTableDTO DutyTableDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<DutyTableDTO>(DutyTablePOCO);

                                for (int DetailLoop = 0; DetailLoop < DutyTableDTO.DutyTableDetailArray.Count; DetailLoop++)
                                {
                                    if (DutyTableDTO.DutyTableDetailArray[DetailLoop].DutyTableDetailId == MMHeadDTOHeader.MMDetailArray[Count2].DutyTableDetailId)
                                    {

                                        for (int DutyDetailAddon = 0; DutyDetailAddon < DutyTableDTO.DutyTableDetailArray[DetailLoop].DutyTableDetailAddOn.Count; DutyDetailAddon++)
                                        {


                                            DutyTableDTO.DutyTableDetailArray[DetailLoop].DutyTableDetailAddOn[DutyDetailAddon].FeAddon = DutyTablePOCO.DutyTableDetailArray[DetailLoop].DutyTableDetailAddOn[DutyDetailAddon].GetAddon;
                                            DeserializeObjectHeader= CommonFunctionFrameDAL.JsonDeserializerString(DutyTableDTO.DutyTableDetailArray[DetailLoop].DutyTableDetailAddOn[DutyDetailAddon].FeAddon, typeof(object));

                                        }
                                    }

                                }

                                MMHeadDTOHeader.MMDetailArray[Count2].MMChargesArray = IMMHeadLib.DetailChargesPostingForAsynchMM(MMHeadDTOHeader.MMDetailArray[Count2], MMChargesDTODetailArray,
                                    DeserializeObjectHeader, LoginDTO, IGenericLazyLoadingFrameDAL);
                            }


                            else
                            {
                                // Every process except 2 reuses the head-level add-on object for
                                // every line.
                                MMHeadDTOHeader.MMDetailArray[Count2].MMChargesArray = IMMHeadLib.DetailChargesPostingForAsynchMM(MMHeadDTOHeader.MMDetailArray[Count2], MMChargesDTODetailArray,
                                    DeserializeObjectHeader, LoginDTO, IGenericLazyLoadingFrameDAL);
                            }
                        }

                    }
                    // For each line, plus and minus are the sums of its charge amounts, gross is
                    // basic plus plus minus minus, and net adds the mother plus and subtracts the
                    // mother minus. For example, basic 3117.13 with charges of +150 and −20 gives
                    // gross 3247.13, and net 3247.13 when both mother values are 0.
                    for (int Count2 = 0; Count2 < MMHeadDTOHeader.MMDetailArray.Count; Count2++)
                    {
                        TempMMHeadQuantity = TempMMHeadQuantity + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailGoodQuantity);
                        TempMMHeadItemBasicValue = TempMMHeadItemBasicValue + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemBasicValue);
                        TempMMHeadItemBasicValueFC = TempMMHeadItemBasicValueFC + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemBasicValueFC);
                        decimal TempMMDetailItemValuePlusSum = 0;
                        decimal TempMMDetailItemValueMinusSum = 0;

                        for (int Count3 = 0; Count3 < MMHeadDTOHeader.MMDetailArray[Count2].MMChargesArray.Count; Count3++)
                        {
                            TempMMDetailItemValuePlusSum = TempMMDetailItemValuePlusSum + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMChargesArray[Count3].MMChargesAmountPlus);
                            TempMMDetailItemValueMinusSum = TempMMDetailItemValueMinusSum + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMChargesArray[Count3].MMChargesAmountMinus);
                        }
                        MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemPlus = Convert.ToDouble(TempMMDetailItemValuePlusSum);
                        MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemMinus = Convert.ToDouble(TempMMDetailItemValueMinusSum);
                        MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemGrossValue = MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemBasicValue + MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemPlus - MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemMinus;
                        // GrossValueFC takes the gross value computed on the line above, charges
                        // included.
                        MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemGrossValueFC = MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemGrossValue;
                        MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemNetValue = MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemGrossValue + MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemMotherPlus - MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemMotherMinus;
                        MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemNetValueFC = MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemNetValue;

                        // Net, gross and the plus/minus sums use the values just recomputed for
                        // this line, so head totals include the charges.
                        TempMMHeadItemNetValue = TempMMHeadItemNetValue + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemNetValue);
                        TempMMHeadItemNetValueFC = TempMMHeadItemNetValueFC + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemNetValueFC);
                        TempMMHeadItemGrossValue = TempMMHeadItemGrossValue + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemGrossValue);
                        TempMMHeadItemGrossValueFC = TempMMHeadItemGrossValueFC + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemGrossValueFC);
                        TempMMHeadItemValuePlusSum = TempMMHeadItemValuePlusSum + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemPlus);
                        TempMMHeadItemValueMinusSum = TempMMHeadItemValueMinusSum + Convert.ToDecimal(MMHeadDTOHeader.MMDetailArray[Count2].MMDetailItemMinus);
                    }
                    // Head totals come from the decimal sums above. The head's charge array is
                    // attached here, but none of its amounts enter these totals.
                    MMHeadDTOHeader.MMHeadTotalItemAmountPlus = Convert.ToDouble(TempMMHeadItemValuePlusSum);
                    MMHeadDTOHeader.MMHeadTotalItemAmountMinus = Convert.ToDouble(TempMMHeadItemValueMinusSum);
                    MMHeadDTOHeader.MMHeadTotalQuantity = Convert.ToDouble(TempMMHeadQuantity);
                    MMHeadDTOHeader.MMHeadTotalItemBasicValue = Convert.ToDouble(TempMMHeadItemBasicValue);
                    MMHeadDTOHeader.MMHeadTotalItemBasicValueFC = Convert.ToDouble(TempMMHeadItemBasicValueFC);
                    MMHeadDTOHeader.MMHeadTotalItemGrossValue = Convert.ToDouble(TempMMHeadItemGrossValue);
                    MMHeadDTOHeader.MMHeadTotalItemGrossValueFC = Convert.ToDouble(TempMMHeadItemGrossValueFC);
                    MMHeadDTOHeader.MMHeadTotalNetValue = Convert.ToDouble(TempMMHeadItemNetValue);
                    MMHeadDTOHeader.MMHeadTotalNetValueFC = Convert.ToDouble(TempMMHeadItemNetValueFC);
                    // Transaction type, class, store and account posting come from the transaction
                    // type looked up at the start. OU and period come from the login. Ship-to
                    // repeats the bill-to party and branch.
                    MMHeadDTOHeader.BizTransactionTypeId = IntTransactionTypeId;
                    MMHeadDTOHeader.OUId = LoginDTO.WorkOUId;
                    MMHeadDTOHeader.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                    MMHeadDTOHeader.MMHeadStatus = 1;
                    MMHeadDTOHeader.MMHeadVersion = 1;
                    MMHeadDTOHeader.StoreId = IntStoreId;
                    MMHeadDTOHeader.ShipToPartyId = MMHeadDTOHeader.PartyId;
                    MMHeadDTOHeader.ShipToPartyBranchId = MMHeadDTOHeader.PartyBranchId;
                    MMHeadDTOHeader.FromStoreId = IntStoreId;
                    MMHeadDTOHeader.BizTransactionTypeBIZTransactionTypeClassId = IntTransactionTypeClassId;
                    // Convert.ToByte accepts 0 to 255; the -1 left when no transaction type row
                    // was found raises OverflowException, which ends the run through the catch.
                    MMHeadDTOHeader.IsAccountPosting = Convert.ToByte(IntAccountPostType);
                    // A head whose party is -1 is built but never saved.
                    if (MMHeadDTOHeader.PartyId != -1)
                    {
                        MMHeadDTOList2.Add(MMHeadDTOHeader);
                    }

                }


                // A fresh DAL is used for the save phase. All saves share it and one Commit
                // follows the loop, so the heads are committed together and a failure in any one
                // rolls back all of them.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (MMHeadDTOList2.Count != 0)
                {
                    for (int Count = 0; Count < MMHeadDTOList2.Count; Count++)
                    {
                        int DetailSlNo = 1;
                        // Renumbers each head's lines from 1, replacing the run-wide serial
                        // numbers assigned while building them.
                        for (int Count2 = 0; Count2 < MMHeadDTOList2[Count].MMDetailArray.Count; Count2++)
                        {
                            MMHeadDTOList2[Count].MMDetailArray[Count2].MMDetailSlNo = Convert.ToInt16(DetailSlNo);
                            DetailSlNo = DetailSlNo + 1;
                        }
                        // Save receives a converted copy of the head plus the total head count and
                        // this head's index.
                        var MMDTO = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<MMHeadDTO>(MMHeadDTOList2[Count]);
                       var  StringResult = Save(MMDTO, LoginDTO, IGenericLazyLoadingFrameDAL, false, MMHeadDTOList2.Count, Count);


                        // A result counts as a failure only when it contains both "ValidationBody"
                        // and the literal marker. In that case its ValidationBody text is thrown
                        // as MethodNotAllowedException; any other result is ignored.
                        if (StringResult.Contains("ValidationBody"))
                        {

                            if (StringResult.Contains(@"@#$"))
                            {
                                SuccessDTO SucessDTO = CommonFunctionFrameDAL.JsonDeserializerString<SuccessDTO>(StringResult);
                                throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException(SucessDTO.ValidationBody);
                            }



                        }
                    }
                }

                // Commits all saved heads at once; nothing is committed before this point.
                IGenericLazyLoadingFrameDAL.Commit();


                // The success event is written through another fresh DAL and committed separately,
                // after the documents are already committed.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                Evrenia.FrameworkDAL.DTO.Event.EventLogDTO eventLogDTO =
                   FillFrameDLLEventLogDTO.FillEventLog("Invoice Generated Successfully..", "",
                   -1, LoginDTO.UserId, "", "",
                   "Invoice Generated Successfully", LoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                Evrenia.FrameworkDAL.Poco.Event.EventLog EventLog =
                    CommonFunctionFrameDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(eventLogDTO);
                IGenericLazyLoadingFrameDAL.SaveWithoutEvent(EventLog, LoginDTO);
                IGenericLazyLoadingFrameDAL.Commit();

                // Runs after both commits, so an exception here reaches the catch with the
                // documents already saved. The failure is still logged and rethrown.
                CommonFunctionFrameDAL.GenerateMail(LoginDTO, "Document Generated>>", -1399999705, null, "", "", "");
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back whichever DAL instance is current: the read-phase one, the save-phase
                // one, or the one used for the success event.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // A separate DAL is used so the failure event commits on its own after the
                // rollback.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                Evrenia.FrameworkDAL.DTO.Event.EventLogDTO eventLogDTO = new Evrenia.FrameworkDAL.DTO.Event.EventLogDTO();
                // The inner exception's message is preferred when present; otherwise the
                // exception's own message goes into the event text.
                if (ex.InnerException != null)
                {
                    eventLogDTO =
                FillFrameDLLEventLogDTO.FillEventLog("Document Generation failed to complete  due to " + ex.InnerException.Message, "",
                -1, LoginDTO.UserId, "", "",
                "Invoice Generation failed to complete", LoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                }
                else
                {
                    eventLogDTO =
                FillFrameDLLEventLogDTO.FillEventLog("Document Generation failed to complete  due to " + ex.Message, "",
                -1, LoginDTO.UserId, "", "",
                "Invoice Generation failed to complete", LoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                }
                Evrenia.FrameworkDAL.Poco.Event.EventLog EventLog =
                    CommonFunctionFrameDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(eventLogDTO);
                IGenericLazyLoadingFrameDAL.SaveWithoutEvent(EventLog, LoginDTO);
                IGenericLazyLoadingFrameDAL.Commit();

                // Uses this class's own GenerateMail with the exception, unlike the success path's
                // CommonFunctionFrameDAL call.
                GenerateMail(LoginDTO, "Document Generation failed to complete failed to complete", -1399999705, ex);
                // Rethrown after logging and mail so the caller still sees the failure.
                throw ex;
            }
            finally
            {
                // Runs on both paths and only drops the local references.
                LoginDTO = null;
                IGenericLazyLoadingFrameDAL = null;
                MMHeadDAL = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }
    }
}
