/*
 * Turns cached charge definitions and exchange rates into charge rows for a document header and
 * its detail lines, and groups detail rows into voucher instruments.
 * DefineCacheForonlyOneTransaction must run first: it fills the two instance lists with the
 * charges linked to the transaction types named in a table, and with every exchange rate.
 * AssignHeaderCharges and AssignDetailCharges only read those lists and throw when a charge id is
 * not in them. GenerateMailError builds a plain-text error mail, and FormVoucherInstruemntDTONew
 * sums instrument amounts per instrument account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Data.Sql;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using NHibernate;
using System.Runtime.Serialization.Json;
using Omu.ValueInjecter;

using NHibernate.Cfg;

using Newtonsoft.Json;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Login;

using Evrenia.AdminDAL.DTO.Period;
using Evrenia.AdminDAL.Poco;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.DTO.Currency;


using Evrenia.AccountsDAL.DTO.Voucher;

using TalraVia.DTO.MMHead;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using TalraVia.DTO.Charge;


using TalraVia.DTO.Item;


using Evrenia.AdminDAL.DTO.Currency;
using System.Data.Common;
using Evrenia.AdminDAL.DTO.Calendar;

using AdminBLL = Evrenia.AdminBLL;
using FrameworkBLL = Evrenia.FrameworkBLL;
using MMDAL = TalraVia;
using AdminDAL = Evrenia.AdminDAL;
using FrameworkDAL = Evrenia.FrameworkDAL;

namespace Evrenia.MMBLL.MMHead
{
    public partial class OBLARIOClinicalDataToMMHead
    {
        /// <summary>
        /// Charge definitions keyed by ChargeId, replaced as a whole by each
        /// DefineCacheForonlyOneTransaction call and searched by both Assign methods; if the cache
        /// was never loaded, every lookup finds nothing and the Assign methods throw.
        /// </summary>
        private List<ChargeDTO> ChargeDTOs = new List<ChargeDTO>();
        /// <summary>
        /// Every exchange rate row, newest ExchangeDate first; the Assign methods rely on that
        /// order to take the latest rate on or before the document date.
        /// </summary>
        private List<ExchangeDTO> ExchangeDTOs = new List<ExchangeDTO>();

        /// <summary>
        /// Returns the same MMHeadDTO instance it was given, with MMChargesArray replaced only when
        /// HeaderChargeId is not -1; with -1 the array is left as it was.
        /// </summary>
        private MMHeadDTO AssignHeaderCharges(int HeaderChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId,  IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                // These defaults stay in force when the head has no party branch (-1): rows get
                // currency -1 and a conversion rate of 1.
                int CurrencyId = -1;
                double CurrencyConversion = 1;
                int BaseCurrencyId = -1;

              
                BaseCurrencyId = OuCurrencyId;

                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    // Matches rates from the organisation unit currency to the party branch
                    // currency dated on or before the head date; because ExchangeDTOs is sorted
                    // newest first, index 0 is the latest applicable rate. Example: rates dated
                    // day 1 and day 10 with a head on day 15 both match, and the day 10 rate is
                    // used.
                    var ExchangeDTO = ExchangeDTOs.FindAll(DTO11 =>
                                        DTO11.BaseCurrencyId == BaseCurrencyId &&
                                       DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);

                    // When no rate matches, the conversion rate stays 1 rather than failing.
                    if (ExchangeDTO.Count > 0)
                    {
                        CurrencyConversion = Convert.ToDouble(ExchangeDTO[0].TempExchangeConversionRate);
                    }

                }

                if (HeaderChargeId != -1)
                {
                    // AssignChargesForHeader 
                    List<MMChargesDTO> MMHeadChargesDTOs = new List<MMChargesDTO>();

                    // Several cached entries with the same id are possible in principle, but only
                    // the first one is used.
                    var ChargeDTO = ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == HeaderChargeId);
                    if (ChargeDTO.Count == 0)
                    {
                        // Reached when the charge was not linked to any transaction type loaded by
                        // DefineCacheForonlyOneTransaction, or when the cache was not loaded at
                        // all.
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + HeaderChargeId.ToString());
                    }

                    var ChargeDetailDTOs = ChargeDTO[0];
                    // Sorts the cached charge's detail list in place, so the cached ChargeDTO
                    // itself changes and later callers see it sorted; the rows below come out in
                    // serial-number order.
                    ChargeDetailDTOs.ChargeDetailArray = ChargeDetailDTOs.ChargeDetailArray.OrderBy(d => d.ChargeDetailSlNo).ToList();
                    for (int i = 0; i < ChargeDetailDTOs.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO MMHeadChargesDTO = new MMChargesDTO();

                        // New rows carry id 0, document 0 and detail -1, and all amount fields
                        // start at zero; this method fills none of them.
                        MMHeadChargesDTO.MMChargesId = 0;
                        MMHeadChargesDTO.DocumentId = 0;
                        MMHeadChargesDTO.DocumentDetailId = -1;
                        // The serial number is narrowed to short, so it must fit in a short to be
                        // carried over unchanged.
                        MMHeadChargesDTO.MMChargesSlNo = (short)ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailSlNo;
                        MMHeadChargesDTO.FormulaId = ChargeDetailDTOs.ChargeDetailArray[i].FormulaId;
                        MMHeadChargesDTO.MMChargesInputValue = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailDefaultInputValue;
                        MMHeadChargesDTO.MMChargesInputType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailInputValueType;
                        MMHeadChargesDTO.MMChargesCalculatedOn = 0.0;
                        MMHeadChargesDTO.MMChargesCalculatedValue = 0.0;
                        MMHeadChargesDTO.MMChargesAmountPlus = 0.0;
                        MMHeadChargesDTO.MMChargesAmountMinus = 0.0;
                        MMHeadChargesDTO.ChargeDetailId = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailId;
                        MMHeadChargesDTO.ChargeDetailOperationType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailOperationType;
                        // The same formula id is written to both FormulaId and
                        // ChargeDetailFormulaId.
                        MMHeadChargesDTO.ChargeDetailFormulaId = ChargeDetailDTOs.ChargeDetailArray[i].FormulaId;
                        MMHeadChargesDTO.FormulaName = ChargeDetailDTOs.ChargeDetailArray[i].FormulaName;
                        MMHeadChargesDTO.FormulaExpression = ChargeDetailDTOs.ChargeDetailArray[i].FormulaExpression;
                        MMHeadChargesDTO.MMChargesFCCalculatedValue = 0.0;
                        // Every row of the charge gets the one currency and rate worked out above.
                        MMHeadChargesDTO.CurrencyId = CurrencyId;
                        MMHeadChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        MMHeadChargesDTO.PartyAccountId = ChargeDetailDTOs.ChargeDetailArray[i].PartyAccountId;
                        MMHeadChargesDTO.ContraAccountId = ChargeDetailDTOs.ChargeDetailArray[i].ContraAccountId;
                        MMHeadChargesDTO.MMChargesReason = "";
                        MMHeadChargesDTO.MMChargesRemarks = "1";
                        MMHeadChargesDTO.PersonId = -1;
                        MMHeadChargesDTO.ChargeDetailIncludeInRealisation = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailIncludeInRealisation;
                        MMHeadChargesDTO.ChargeDetailIncludeInCost = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailIncludeInCost;
                        MMHeadChargesDTO.ChargeDetailPartyAccountType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        MMHeadChargesDTO.ChargeDetailContraAccountType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailContraAccountType;

                        MMHeadChargesDTOs.Add(MMHeadChargesDTO);
                    }

                    // Replaces any existing header charges; a charge with no detail lines yields
                    // an empty list here.
                    MMHeadDTO.MMChargesArray = MMHeadChargesDTOs;
                }



                return MMHeadDTO;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Same steps as AssignHeaderCharges, but the rows go to the given MMDetailDTO, which is
        /// returned; MMHeadDTO supplies only PartyBranchId and MMHeadDate. It also copies two
        /// input-field values, and it sorts the rows it builds instead of sorting the cached
        /// charge's detail list.
        /// </summary>
        private MMDetailDTO AssignDetailCharges(int DetailChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId,
            MMDetailDTO MMDetailDTO, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                int CurrencyId = -1;
                double CurrencyConversion = 1;
                int BaseCurrencyId = -1;
               
            
                BaseCurrencyId = OuCurrencyId;

                // With no party branch, currency stays -1 and the rate stays 1.
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId =PartyBranchCurrencyId;
                    // Same latest-rate-on-or-before-date lookup as for the header; the first match
                    // wins because the list is newest first.
                    var ExchangeDTO = ExchangeDTOs.FindAll(DTO11 =>
                                        DTO11.BaseCurrencyId == BaseCurrencyId &&
                                       DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);

                    if (ExchangeDTO.Count > 0)
                    {
                        CurrencyConversion = Convert.ToDouble(ExchangeDTO[0].TempExchangeConversionRate);
                    }

                }

                if (DetailChargeId != -1)
                {

                    // Missing charge ids throw below, just as for header charges.
                    var ChargeDTO = ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == DetailChargeId);
                    if (ChargeDTO.Count == 0)
                    {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + DetailChargeId.ToString());
                    }

                    var ChargeDetailDTOs = ChargeDTO[0];
                    List<MMChargesDTO> MMDetailChargesDTOs = new List<MMChargesDTO>();
                    // Walks the cached details in their stored order and leaves the cached list
                    // unchanged; ordering is applied to the built rows afterwards.
                    for (int i = 0; i < ChargeDetailDTOs.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO MMDetailChargesDTO = new MMChargesDTO();

                        MMDetailChargesDTO.MMChargesId = 0;
                        MMDetailChargesDTO.DocumentId = 0;
                        MMDetailChargesDTO.DocumentDetailId = -1;
                        MMDetailChargesDTO.MMChargesSlNo = (short)ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailSlNo;
                        MMDetailChargesDTO.FormulaId = ChargeDetailDTOs.ChargeDetailArray[i].FormulaId;
                        MMDetailChargesDTO.MMChargesInputValue = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailDefaultInputValue;
                        MMDetailChargesDTO.MMChargesInputType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailInputValueType;
                        MMDetailChargesDTO.MMChargesCalculatedOn = 0.0;
                        MMDetailChargesDTO.MMChargesCalculatedValue = 0.0;
                        MMDetailChargesDTO.MMChargesAmountPlus = 0.0;
                        MMDetailChargesDTO.MMChargesAmountMinus = 0.0;
                        MMDetailChargesDTO.ChargeDetailId = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailId;
                        MMDetailChargesDTO.ChargeDetailOperationType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailOperationType;
                        MMDetailChargesDTO.ChargeDetailFormulaId = ChargeDetailDTOs.ChargeDetailArray[i].FormulaId;
                        MMDetailChargesDTO.FormulaName = ChargeDetailDTOs.ChargeDetailArray[i].FormulaName;
                        MMDetailChargesDTO.FormulaExpression = ChargeDetailDTOs.ChargeDetailArray[i].FormulaExpression;
                        MMDetailChargesDTO.MMChargesFCCalculatedValue = 0.0;
                        MMDetailChargesDTO.CurrencyId = CurrencyId;
                        MMDetailChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        MMDetailChargesDTO.PartyAccountId = ChargeDetailDTOs.ChargeDetailArray[i].PartyAccountId;
                        MMDetailChargesDTO.ContraAccountId = ChargeDetailDTOs.ChargeDetailArray[i].ContraAccountId;
                        MMDetailChargesDTO.MMChargesReason = "";
                        MMDetailChargesDTO.MMChargesRemarks = "1";
                        MMDetailChargesDTO.PersonId = -1;
                        MMDetailChargesDTO.ChargeDetailIncludeInRealisation = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailIncludeInRealisation;
                        MMDetailChargesDTO.ChargeDetailIncludeInCost = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailIncludeInCost;
                        MMDetailChargesDTO.ChargeDetailPartyAccountType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        MMDetailChargesDTO.ChargeDetailContraAccountType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailContraAccountType;
                        // Detail rows also carry the input data field type and its id, which
                        // header rows do not set.
                        MMDetailChargesDTO.InputDataFieldType = ChargeDetailDTOs.ChargeDetailArray[i].ChargeDetailInputDataFieldType;
                        MMDetailChargesDTO.FormualBasedFormulaId = ChargeDetailDTOs.ChargeDetailArray[i].InputDataFieldId;
                        MMDetailChargesDTOs.Add(MMDetailChargesDTO);



                    }

                    MMDetailDTO.MMChargesArray = MMDetailChargesDTOs;
                    // OrderBy is stable, so rows with equal serial numbers keep the order of the
                    // charge's detail list.
                    MMDetailDTO.MMChargesArray = MMDetailDTO.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                }

                return MMDetailDTO;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }


        /// <summary>
        /// Fills ChargeDTOs and ExchangeDTOs for one run: reads the transaction types whose ids
        /// occur in the given table's BIZTYPEID column, loads the other and additional charges of
        /// those types, and loads all exchange rates.
        /// </summary>
        private void DefineCacheForonlyOneTransaction(LoginDTO LoginDTO, string TableName,IGenericLazyLoadingFrameDAL GenericLazy)
        {
            CommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                // TableName is pasted into the SQL text, so it may hold only letters, digits,
                // underscore, dot, dollar and hash; null, empty or any other text throws
                // ArgumentException. Example: "SCHEMA.TMP_DATA" passes, while "TMP DATA" fails on
                // the space.
                if (TableName == null || !Regex.IsMatch(TableName, @"^[A-Za-z0-9_.$#]+$"))
                {
                    throw new ArgumentException("Invalid table name", "TableName");
                }

                // BizTranstionType
                string SelectQueryForBIZTransaction = "select distinct a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId," +
                                                      "a.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode,a.OUID as OrganizationUnitId," +
                                                      "a.PERIODID as PeriodId,a.OTHERCHARGEID as OtherChargeId,a.ADDITIONALCHARGEID as AdditionalChargeId," +
                                                      "a.IsBatchCreationPossible as TempIsBatchCreationPossible,a.StockPostType as TempStockPostType,"+
                                                      "a.ISMOVEMENTTYPE as TempIsMovementType, b.INPUTPOSTTYPE as TempClassInputPostType," +
                                                      "b.OUTPUTPOSTTYPE as TempClassOutputPostType, b.STOCKPOSTTYPE as TempClassStockPostType," +
                                                      "a.ACCOUNTPOSTTYPE as TempAccpostType,b.fromaddress as TempFromAddress,b.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId "+
                                                      " from MBIZTRANSACTIONTYPE a,MBIZTRANSACTIONCLASS b " +
                                                      " where 1=1 and a.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID and a.BIZTRANSACTIONTYPEID in(select distinct BIZTYPEID from " + TableName + ")";
                List<BIZTransactionTypeDTO> BizTransactionTypeDTO = null;
                // Each row joins a transaction type to its class and carries the type's other and
                // additional charge ids.
                BizTransactionTypeDTO = GenericLazy.ExceuteSelectQuery<BIZTransactionTypeDTO>(SelectQueryForBIZTransaction, LoginDTO);

                string DALWhereClause = "";
                // The list starts with -1, so the IN clause below is never empty, even when no
                // transaction type is found.
                string my_Dimension = "-1";
                for (int i = 0; i < BizTransactionTypeDTO.Count; i++)
                {
                    // DALWhereClause is never assigned, so this test does not de-duplicate ids;
                    // two types with other charge 5 and additional charges 7 and 7 give
                    // "-1,5,5,7,7", and the repeats do not change the IN result.
                    if (!DALWhereClause.Contains(Convert.ToString(BizTransactionTypeDTO[i].OtherChargeId)))
                    {
                        my_Dimension = my_Dimension + "," + BizTransactionTypeDTO[i].OtherChargeId.ToString();
                    }
                }

                for (int i = 0; i < BizTransactionTypeDTO.Count; i++)
                {
                    if (!DALWhereClause.Contains(Convert.ToString(BizTransactionTypeDTO[i].AdditionalChargeId)))
                    {
                        my_Dimension = my_Dimension + "," + BizTransactionTypeDTO[i].AdditionalChargeId.ToString();
                    }
                }
                // Entity query on Charge; the -1 entry is kept in the list along with the
                // collected ids.
                string ChargeQuery = "Select charge  from Charge charge where 1=1  and charge.Id in(" + my_Dimension + ")";

                var Charges = GenericLazy.GetGenericCriteriaLoadQuery<MMDAL.Poco.Charge>(ChargeQuery, LoginDTO);

                // Starts a new list, so charges cached by an earlier call are dropped.
                ChargeDTOs = new List<ChargeDTO>();
                for (int i = 0; i < Charges.Count; i++)
                {
                    // Each loaded Charge entity is copied into a ChargeDTO by the shared
                    // conversion helper.
                    ChargeDTO DTO = CommonDAL.GenericConversionPocoToDToFast<ChargeDTO>(Charges[i]);
                    ChargeDTOs.Add(DTO);
                }

                // No filter on currency or date: every rate is loaded, and the descending date
                // order is what the Assign methods depend on.
                string ExchangeSelectQuery = @"select 
             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate 
             from 
             MEXCHANGE exchange 
              order by exchange.ExchangeDate desc 
";
                ExchangeDTOs = GenericLazy.ExceuteSelectQuery<ExchangeDTO>(ExchangeSelectQuery, LoginDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonDAL = null;
            }


        }

        /// <summary>
        /// Builds a plain-text body and passes it, with the subject, event type, path and file
        /// name, to CommonFunctionFrameDAL.GenerateMail; the fourth argument is passed as null.
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            CommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                string Body = "";
                // With an exception, the body names the subject and the message, and adds the full
                // inner exception text when there is one.
                if (Error != null)
                {
                    Body = "Hi\r\n" + Subject + " error occured\r\n\r\n" + "Error Message: " + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                        Body += "Inner Exception: " + Error.InnerException.ToString() + "\r\n\r\n\r\n";
                }
                else
                {
                    // Without an exception, only a generic validation-failure line is sent.
                    Body = "Hi\r\n" + "Validation Failed" + "\r\n";
                }

                CommonDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, Body, Path, FileName);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonDAL = null;

            }
        }

        /// <summary>
        /// Builds one voucher instrument per distinct INSTRUMENTACCOUNTID, summing INSTRUMENTAMOUNT
        /// over that account's rows and keeping only positive totals. Example: account 10 with
        /// amounts 100 and 50 gives one instrument of 150, while account 20 with 30 and -30 totals
        /// 0 and is left out.
        /// </summary>
        private List<VoucherInstrumentDTO> FormVoucherInstruemntDTONew(List<OBLARIOClinicalDetailDTO> OBLARIOClinicalDetailDTOs,DateTime DocumentDate,int CurrencyId)
        {
            List<VoucherInstrumentDTO> voucherinstrumentlist = new List<VoucherInstrumentDTO>();
            try
            {
                // Groups keep the order in which each account first appears, and the first row of
                // each group supplies the InstrumentId and AccountId.
                var UniqueInstrument = OBLARIOClinicalDetailDTOs.GroupBy(Current => new
                {
                   Current.INSTRUMENTACCOUNTID
                }).Select(EmployeeRecords => EmployeeRecords.First()).AsEnumerable().ToList();

                for (int i = 0; i < UniqueInstrument.Count; i++)
                {
                    double TotalAmount = 0;
                    // Each group is found again by scanning the whole input list, so the work
                    // grows with groups times rows.
                    var OBLARIOClinicalDetailDTOsList = OBLARIOClinicalDetailDTOs.FindAll(DTO11 =>
                                                       DTO11.INSTRUMENTACCOUNTID == UniqueInstrument[i].INSTRUMENTACCOUNTID);
                    for (int j = 0; j < OBLARIOClinicalDetailDTOsList.Count; j++)
                    {
                        TotalAmount += Convert.ToDouble(OBLARIOClinicalDetailDTOsList[j].INSTRUMENTAMOUNT);
                    }

                    VoucherInstrumentDTO voucherinstrumentDTO = new VoucherInstrumentDTO();

                    // Every instrument gets serial 1, and every date field is set to the document
                    // date.
                    voucherinstrumentDTO.VoucherInstrumentSlno = 1;
                    voucherinstrumentDTO.InstrumentId = UniqueInstrument[i].INSTRUMENTID;
                    voucherinstrumentDTO.VoucherInstrumentNumber = "";
                    voucherinstrumentDTO.VoucherInstrumentDate = DocumentDate;
                    voucherinstrumentDTO.VoucherInstrumentDepositDate = DocumentDate;
                    voucherinstrumentDTO.VoucherInstrumentRealisedDate = DocumentDate;
                    voucherinstrumentDTO.VoucherInstrumentBouncedDate = DocumentDate;
                    voucherinstrumentDTO.VoucherInstrumentCancelDate = DocumentDate;
                    voucherinstrumentDTO.VoucherInstrumentAmount = TotalAmount;
                    // The foreign-currency amount is the same total as the amount, with no
                    // conversion applied.
                    voucherinstrumentDTO.VoucherInstrumentFCAmount = TotalAmount;
                    voucherinstrumentDTO.CurrencyId = CurrencyId;
                    voucherinstrumentDTO.VoucherInstrumentDrawnOnBank = "";
                    voucherinstrumentDTO.VoucherInstrumentDrawnOnBranch = "";
                    voucherinstrumentDTO.VoucherInstrumentParticulars = "";
                    voucherinstrumentDTO.AccountId = UniqueInstrument[i].INSTRUMENTACCOUNTID;
                    if(TotalAmount>0)
                    {
                        voucherinstrumentlist.Add(voucherinstrumentDTO);
                    }

                }
                
                return voucherinstrumentlist;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                // Setting the local to null runs after the return value is taken, so the caller
                // still receives the built list.
                voucherinstrumentlist = null;
            }
        }
    }
}
