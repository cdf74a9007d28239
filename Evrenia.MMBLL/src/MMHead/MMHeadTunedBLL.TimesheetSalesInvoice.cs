/*
 * Builds and saves sales invoices from service attendance rows for one pay period, with one
 * invoice per party, as a single background job. Filter values come from the criteria. The
 * business transaction type supplies the store, currency, module and two charge templates. Every
 * attendance row then becomes an invoice line valued in the work OU's base currency. Lines are
 * grouped under one header per party, line and header charges are computed through MMHeadLib,
 * totals are summed and each header is passed to Save. Database work runs in successive units of
 * work on fresh lazy-loading DAL objects, each committed before the next opens; the outcome is
 * written to the event log and mailed, and any failure is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.AccountsDAL.DTO.PartyOU;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AddOnField;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Project;
using Evrenia.FrameworkDAL.DTO.Module;
using Evrenia.FrameworkDAL.Poco.Event;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.DutyTable;
using TalraVia.DTO.MMHead;
using BIZTransactionType = Evrenia.AdminDAL.Poco.BIZTransactionType;
using OrganizationUnit = Evrenia.AdminDAL.Poco.OrganizationUnit;
using Charge = TalraVia.Poco.Charge;
using DutyTable = TalraVia.Poco.DutyTable;
using PartyBranch = Evrenia.AccountsDAL.Poco.PartyBranch;
using PayPeriod = Evrenia.PayrollDAL.Poco.PayPeriod;

namespace Evrenia.MMBLL.MMHead
{
    using Charge = TalraVia.Poco.Charge;
    using DutyTable = TalraVia.Poco.DutyTable;
    public partial class MMHeadTunedBLL
    {
        /// <summary>
        /// Returns true only after every invoice is saved and the success event is logged. Any
        /// failure is logged, mailed and rethrown, so a caller never receives false. The DTO
        /// carries both the criteria filters and the login, whose work OU, period, user and machine
        /// IP stamp the invoices and the log entries.
        /// </summary>
        public bool GenerateSalesInvoiceTimeSheetAsync(BillPassingAsyncDTO BillPassingAsyncDTO)
        {
            // Declared outside the try so the catch and finally blocks can use it; inside the try
            // it is replaced by the caller's login from the DTO.
            LoginDTO LoginDTO = new LoginDTO();
            IMMHeadDAL iMMHeadDAL = null;
            IGenericLazyLoadingFrameDAL genericDAL = null;
            IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                iMMHeadDAL = new MMHeadDAL();
                CriteriaDTO criteriaDTO = new CriteriaDTO();
                LoginDTO loginDTO = new LoginDTO();
                // Criteria and login are taken straight from the DTO, which replaces the empty
                // objects created just above.
                criteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
                loginDTO = BillPassingAsyncDTO.LoginDTO;
                LoginDTO = BillPassingAsyncDTO.LoginDTO;
                int BIZTransactionTypeId = -1;
                DateTime BillingDate = new DateTime();
                string PayPeriodName = "";
                string PartyRefNo = "";
                string Remarks = "";
                // Field names are lowered before comparing, so matching ignores case. Every
                // attribute of every section is scanned. A missing field keeps its default: -1 for
                // the transaction type, DateTime.MinValue for the billing date, and an empty
                // string for the text fields.
                if (criteriaDTO != null)
                {
                    for (int i = 0; i < criteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                // The -1 guard keeps the first transaction type id found, so ids
                                // in later sections are ignored. The other fields have no guard,
                                // so their last match overwrites earlier ones.
                                if (BIZTransactionTypeId == -1)
                                {
                                    BIZTransactionTypeId = Convert.ToInt32(criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            else if (criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "billingdate")
                            {
                                // The billing date becomes every header's date and the cut-off for
                                // the exchange rate lookups below.
                                BillingDate = Convert.ToDateTime(criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "payperiodname")
                            {
                                PayPeriodName = Convert.ToString(criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "partyrefno")
                            {
                                PartyRefNo = Convert.ToString(criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "remarks")
                            {
                                Remarks = Convert.ToString(criteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                // Here -1 means "not configured". Later steps compare against -1 to skip loading
                // or posting charges, and a few of these values are copied onto every header
                // unchanged.
                int StoreId = -1;
                int TransactionTypeClassId = -1;
                int AccountPostType = -1;
                int SelectionClassId = -1;
                int SelectionType = 0;
                int CurrencyId = -1;
                int DocumentCharegesId = -1;
                int BIZTransactionTypeModuleId = -1;
                int ModuleId = -1;
                // documentCharges becomes the header-level charge list of each invoice.
                // AdditionalCharges is passed to the charge posting of every line.
                List<MMChargesDTO> documentCharges = new List<MMChargesDTO>();
                List<MMChargesDTO> AdditionalCharges = new List<MMChargesDTO>();

                // The first unit of work only reads the work OU to get its currency. Every line's
                // exchange lookup converts into this base currency.
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);
                int BaseCurrencyId = -1;
                OrganizationUnit organizationUnit = genericDAL.Get<OrganizationUnit>(BillPassingAsyncDTO.LoginDTO.WorkOUId, BillPassingAsyncDTO.LoginDTO);
                BaseCurrencyId = organizationUnit.Currency.Id;
                genericDAL.Commit();

                // Without a transaction type, no store, currency, module or charge settings are
                // loaded. Those values keep -1 and both charge lists stay empty.
                if (BIZTransactionTypeId != -1)
                {
                    genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // The query filters on the primary key, so only the first row is read. An
                    // empty result leaves every setting at its -1 default.
                    IList<BIZTransactionType> BusinessTransactionType = genericDAL.GetCondition<BIZTransactionType>("Id", BIZTransactionTypeId, OperationType.eq, loginDTO, 0, 0);
                    if (BusinessTransactionType.Count != 0)
                    {
                        StoreId = BusinessTransactionType[0].Store.Id;
                        AccountPostType = BusinessTransactionType[0].AccountPostType;
                        SelectionClassId = BusinessTransactionType[0].SelectionClass.Id;
                        SelectionType = BusinessTransactionType[0].SelectionType;
                        CurrencyId = BusinessTransactionType[0].Currency.Id;
                        // The OtherCharge id feeds the header-level document charges.
                        // BIZTransactionTypeModuleId receives the AdditionalCharge id and is used
                        // from here on as the line charge template id.
                        DocumentCharegesId = BusinessTransactionType[0].OtherCharge.Id;
                        BIZTransactionTypeModuleId = BusinessTransactionType[0].AdditionalCharge.Id;
                        TransactionTypeClassId = BusinessTransactionType[0].BIZTransactionTypeClassId;
                        string Query = "";
                        // The module of the transaction type's class decides further down whether
                        // each header gets the party's purchase terms or sales terms.
                        Query = "SELECT MODULEID as ModuleId "
                       + " FROM MBIZTRANSACTIONCLASS"
                       + " WHERE BIZTRANSACTIONCLASSID=" + BusinessTransactionType[0].BIZTransactionTypeClassId.ToString();
                        List<ModuleDTO> ModuleDTOList = genericDAL.ExceuteSelectQueryNew<ModuleDTO>(Query, LoginDTO);
                        // ModuleId stays -1 when the class has no row, and then no terms are
                        // copied onto the headers.
                        if (ModuleDTOList.Count > 0)
                        {
                            ModuleId = ModuleDTOList[0].ModuleId;
                        }
                    }
                    // Each detail of the document charge template becomes an MMChargesDTO.
                    // Accounts, formula, account types, merge flags and serial number are copied.
                    // Currency and person are set to -1, and every amount starts at zero.
                    if (DocumentCharegesId != -1)
                    {
                        Charge ChargeDTOList = genericDAL.Get<Charge>(DocumentCharegesId, LoginDTO);
                        {
                            if (ChargeDTOList.ChargeDetailArray.Count > 0)
                            {
                                int i = 1;
                                for (int j = 0; j < ChargeDTOList.ChargeDetailArray.Count; j++)
                                {
                                    MMChargesDTO MMChargesDTO = new MMChargesDTO();
                                    MMChargesDTO.ChargeDetailContraAccountId = ChargeDTOList.ChargeDetailArray[j].ContraAccount.Id;
                                    MMChargesDTO.ChargeDetailFormulaId = ChargeDTOList.ChargeDetailArray[j].Formula.Id;
                                    MMChargesDTO.ChargeDetailId = ChargeDTOList.ChargeDetailArray[j].Id;
                                    MMChargesDTO.ChargeDetailPartyAccountId = ChargeDTOList.ChargeDetailArray[j].PartyAccount.Id;
                                    MMChargesDTO.ContraAccountId = ChargeDTOList.ChargeDetailArray[j].ContraAccount.Id;
                                    MMChargesDTO.CurrencyId = -1;
                                    MMChargesDTO.FormulaId = ChargeDTOList.ChargeDetailArray[j].Formula.Id;
                                    MMChargesDTO.FormulaName = ChargeDTOList.ChargeDetailArray[j].Formula.Name;
                                    MMChargesDTO.FormulaExpression = ChargeDTOList.ChargeDetailArray[j].Formula.Expression;
                                    MMChargesDTO.PersonId = -1;
                                    MMChargesDTO.ChargeDetailOperationType = ChargeDTOList.ChargeDetailArray[j].OperationType;
                                    MMChargesDTO.ChargeDetailContraAccountType = ChargeDTOList.ChargeDetailArray[j].ContraAccountType;
                                    MMChargesDTO.ChargeDetailContraAccountMerge = ChargeDTOList.ChargeDetailArray[j].ContraAccountMerge;
                                    MMChargesDTO.ChargeDetailPartyAccountType = ChargeDTOList.ChargeDetailArray[j].PartyAccountType;
                                    MMChargesDTO.ChargeDetailPartyAccountMerge = ChargeDTOList.ChargeDetailArray[j].PartyAccountMerge;
                                    MMChargesDTO.MMChargesAmountPlus = 0;
                                    MMChargesDTO.MMChargesAmountMinus = 0;
                                    MMChargesDTO.MMChargesCalculatedOn = 0;
                                    MMChargesDTO.MMChargesCalculatedValue = 0;
                                    MMChargesDTO.MMChargesFCCalculatedValue = 0;
                                    // Convert.ToInt16 throws OverflowException for a serial number
                                    // outside -32768..32767. That exception ends the whole run
                                    // through the catch block.
                                    MMChargesDTO.MMChargesSlNo = Convert.ToInt16(ChargeDTOList.ChargeDetailArray[j].SlNo);
                                    MMChargesDTO.InputDataFieldType = ChargeDTOList.ChargeDetailArray[j].InputDataFieldType;
                                    MMChargesDTO.GenChargeDetailInputId = ChargeDTOList.ChargeDetailArray[j].InputDataFieldId;
                                    // For details fed from a duty table or a party branch with an
                                    // input field id set, the add-on field's name is looked up.
                                    // Only the first returned row is used. Otherwise
                                    // ChargeDetailInputName is not set.
                                    if ((ChargeDTOList.ChargeDetailArray[j].InputDataFieldType == "DutyTable" || ChargeDTOList.ChargeDetailArray[j].InputDataFieldType == "PartyBranch") && ChargeDTOList.ChargeDetailArray[j].InputDataFieldId != -1)
                                    {
                                        string Query = "";
                                        Query = "SELECT FIELDNAME AS AddOnFieldFieldName "
                                        + " FROM MADDONFIELDS "
                                        + "WHERE ADDONFIELDID=" + ChargeDTOList.ChargeDetailArray[j].InputDataFieldId.ToString();
                                        List<AddOnFieldDTO> GenAddOnFieldDTOList = genericDAL.ExceuteSelectQuery<AddOnFieldDTO>(Query, LoginDTO);
                                        if (GenAddOnFieldDTOList.Count != 0)
                                        {
                                            MMChargesDTO.ChargeDetailInputName = GenAddOnFieldDTOList[0].AddOnFieldFieldName;
                                        }
                                    }
                                    i++;
                                    documentCharges.Add(MMChargesDTO);
                                }
                            }
                        }
                    }
                    // The line charge template is mapped field for field in the same way. The
                    // difference is that only DutyTable inputs get their add-on field name
                    // resolved; PartyBranch inputs do not.
                    if (BIZTransactionTypeModuleId != -1)
                    {
                        Charge ChargeDTOList = genericDAL.Get<Charge>(BIZTransactionTypeModuleId, LoginDTO);
                        {
                            if (ChargeDTOList.ChargeDetailArray.Count > 0)
                            {
                                int i = 1;
                                for (int j = 0; j < ChargeDTOList.ChargeDetailArray.Count; j++)
                                {
                                    MMChargesDTO MMChargesDTO = new MMChargesDTO();
                                    MMChargesDTO.ChargeDetailContraAccountId = ChargeDTOList.ChargeDetailArray[j].ContraAccount.Id;
                                    MMChargesDTO.ChargeDetailFormulaId = ChargeDTOList.ChargeDetailArray[j].Formula.Id;
                                    MMChargesDTO.ChargeDetailId = ChargeDTOList.ChargeDetailArray[j].Id;
                                    MMChargesDTO.ChargeDetailPartyAccountId = ChargeDTOList.ChargeDetailArray[j].PartyAccount.Id;
                                    MMChargesDTO.ContraAccountId = ChargeDTOList.ChargeDetailArray[j].ContraAccount.Id;
                                    MMChargesDTO.CurrencyId = -1;
                                    MMChargesDTO.FormulaId = ChargeDTOList.ChargeDetailArray[j].Formula.Id;
                                    MMChargesDTO.FormulaName = ChargeDTOList.ChargeDetailArray[j].Formula.Name;
                                    MMChargesDTO.FormulaExpression = ChargeDTOList.ChargeDetailArray[j].Formula.Expression;
                                    MMChargesDTO.PersonId = -1;
                                    MMChargesDTO.ChargeDetailOperationType = ChargeDTOList.ChargeDetailArray[j].OperationType;
                                    MMChargesDTO.ChargeDetailContraAccountType = ChargeDTOList.ChargeDetailArray[j].ContraAccountType;
                                    MMChargesDTO.ChargeDetailContraAccountMerge = ChargeDTOList.ChargeDetailArray[j].ContraAccountMerge;
                                    MMChargesDTO.ChargeDetailPartyAccountType = ChargeDTOList.ChargeDetailArray[j].PartyAccountType;
                                    MMChargesDTO.ChargeDetailPartyAccountMerge = ChargeDTOList.ChargeDetailArray[j].PartyAccountMerge;
                                    MMChargesDTO.MMChargesAmountPlus = 0;
                                    MMChargesDTO.MMChargesAmountMinus = 0;
                                    MMChargesDTO.MMChargesCalculatedOn = 0;
                                    MMChargesDTO.MMChargesCalculatedValue = 0;
                                    MMChargesDTO.MMChargesFCCalculatedValue = 0;
                                    MMChargesDTO.MMChargesSlNo = Convert.ToInt16(ChargeDTOList.ChargeDetailArray[j].SlNo);
                                    MMChargesDTO.InputDataFieldType = ChargeDTOList.ChargeDetailArray[j].InputDataFieldType;
                                    MMChargesDTO.GenChargeDetailInputId = ChargeDTOList.ChargeDetailArray[j].InputDataFieldId;
                                    if (ChargeDTOList.ChargeDetailArray[j].InputDataFieldType == "DutyTable" && ChargeDTOList.ChargeDetailArray[j].InputDataFieldId != -1)
                                    {
                                        string Query = "";
                                        Query = "SELECT FIELDNAME AS AddOnFieldFieldName "
                                        + " FROM MADDONFIELDS "
                                        + "WHERE ADDONFIELDID=" + ChargeDTOList.ChargeDetailArray[j].InputDataFieldId.ToString();
                                        List<AddOnFieldDTO> GenAddOnFieldDTOList = genericDAL.ExceuteSelectQuery<AddOnFieldDTO>(Query, LoginDTO);
                                        if (GenAddOnFieldDTOList.Count != 0)
                                        {
                                            MMChargesDTO.ChargeDetailInputName = GenAddOnFieldDTOList[0].AddOnFieldFieldName;
                                        }
                                    }
                                    i++;
                                    AdditionalCharges.Add(MMChargesDTO);
                                }
                            }
                        }
                    }
                }

                List<MMHeadDTO> MMHeadDTOList = new List<MMHeadDTO>();
                List<MMHeadDTO> prepareDTOList = new List<MMHeadDTO>();
                List<MMHeadDTO> inventoryInvoiceList = new List<MMHeadDTO>();
                List<MMDetailDTO> mmDetailDTO = new List<MMDetailDTO>();
                List<ProformaInvoiceDTO> DeliveryChallanDTOList = new List<ProformaInvoiceDTO>();
                // The source rows come from the MMHead DAL using the same criteria. With no rows
                // the run stops with NotFoundException, which the catch block logs and mails
                // before rethrowing.
                IList<ProformaInvoiceDTO> temp = iMMHeadDAL.GetServiceAttendanceInvoiceDetails(criteriaDTO, loginDTO);
                if (temp.Count == 0)
                {
                    throw new NotFoundException("No Details Found..");
                }
                // Unlike the other filters, the pay period id is read from the first section only.
                // When it is absent, -1 is passed to the pay period lookup.
                int PayPeriodId = -1;
                if (criteriaDTO != null)
                {
                    for (int j = 0; j < criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; j++)
                    {
                        if (criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "payperiodid")
                        {
                            PayPeriodId = Convert.ToInt32(criteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }
                PayPeriod payPeriod = genericDAL.Get<PayPeriod>(PayPeriodId, LoginDTO);
                // The period bounds are formatted as dd-MMM-yyyy text here. When each header's
                // effective dates are set, they are parsed back with Convert.ToDateTime under the
                // current culture.
                string FromDate = payPeriod.FromDate.ToString("dd-MMM-yyyy");
                string ToDate = payPeriod.ToDate.ToString("dd-MMM-yyyy");
                int i1 = 1;
                // Each source row becomes one invoice line. The quantity fills the good, actual
                // and transaction quantity fields alike, and the stock UOM serves as both
                // transaction and rate UOM, so no unit conversion takes place.
                for (int j = 0; j < temp.Count; j++)
                {
                    MMDetailDTO MMDetailDTO = new MMDetailDTO();
                    MMDetailDTO.MMDetailSlNo = Convert.ToInt16(temp[j].SlNo);
                    MMDetailDTO.ItemId = temp[j].ItemId;
                    MMDetailDTO.ItemCode = temp[j].ItemCode;
                    MMDetailDTO.ItemName = temp[j].ItemName;
                    MMDetailDTO.TransactionCurrencyId = temp[j].CurrencyId;
                    MMDetailDTO.SKUId = temp[j].SKUId;
                    MMDetailDTO.DocumentPartyId = temp[j].PartyId;
                    // The monthly attendance ids and the record type are carried on the line and
                    // link it to the attendance it bills.
                    MMDetailDTO.MonthlyAttendanceId = temp[j].MonthlyAttendanceIds;
                    MMDetailDTO.ServiceRecordType = temp[j].RecordType;
                    MMDetailDTO.MMDetailProductDescription = temp[j].ItemName;
                    MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(temp[j].Quantity);
                    MMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(temp[j].Quantity);
                    MMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(temp[j].Quantity);
                    MMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(temp[j].Quantity);
                    MMDetailDTO.TransactionRateUOMId = temp[j].StockUOMId;
                    MMDetailDTO.TransactionUOMId = temp[j].StockUOMId;

                    MMDetailDTO.MMDetailRate = Convert.ToDouble(temp[j].Rate);
                    MMDetailDTO.MMDetailRateFC = Convert.ToDouble(temp[j].Rate);
                    MMDetailDTO.MMDetailTransactionRate = Convert.ToDouble(temp[j].Rate);
                    // The conversion defaults to 1. It is replaced by the newest rate from the
                    // row's currency to the base currency dated on or before the billing date; the
                    // query sorts by date descending and the first row wins.
                    MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                    MMDetailDTO.ServiceRuleId = temp[j].ServiceRuleId;
                    string Query = "";
                    Query = "SELECT exc.CONVERSIONRATE as TempExchangeConversionRate "
                          + "FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.CURRENCYID =" + temp[j].CurrencyId.ToString()
                          + " AND exc.BASECURRENCYID =" + BaseCurrencyId.ToString()
                          + "  AND exc.EXCHANGEDATE <= '" + (BillingDate).ToString("yyyy/MM/dd") + "'"
                          + "  order by exc.EXCHANGEDATE desc ";
                    List<ExchangeDTO> ChargeDetailExchangeDTO = genericDAL.ExceuteSelectQueryNew<ExchangeDTO>(Query, LoginDTO);
                    if (ChargeDetailExchangeDTO.Count > 0)
                    {
                        MMDetailDTO.MMDetailTransactionCurrencyConversion = Convert.ToDouble(ChargeDetailExchangeDTO[0].TempExchangeConversionRate);
                    }
                    MMDetailDTO.MMDetailRateConversion = 1;
                    MMDetailDTO.MMDetailDetailChargesId = BIZTransactionTypeModuleId;
                    // Base value = quantity x rate x conversion, rounded to 2 places; the FC value
                    // is quantity x rate, unrounded. For example, quantity 3, rate 100.5 and
                    // conversion 1.2 give a base value of 361.8 and an FC value of 301.5. Net and
                    // gross start equal to basic and are recomputed after line charges are posted.
                    MMDetailDTO.MMDetailItemBasicValue = (MMDetailDTO.MMDetailGoodQuantity) * (Convert.ToDouble(MMDetailDTO.MMDetailRate)) * MMDetailDTO.MMDetailTransactionCurrencyConversion;
                    MMDetailDTO.MMDetailItemBasicValue = Math.Round(MMDetailDTO.MMDetailItemBasicValue, 2);
                    MMDetailDTO.MMDetailItemBasicValueFC = (MMDetailDTO.MMDetailGoodQuantity) * (Convert.ToDouble(MMDetailDTO.MMDetailRate));
                    MMDetailDTO.MMDetailItemNetValue = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemNetValueFC = MMDetailDTO.MMDetailItemBasicValueFC;
                    MMDetailDTO.MMDetailItemGrossValue = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemGrossValueFC = MMDetailDTO.MMDetailItemBasicValueFC;
                    MMDetailDTO.MMDetailRemarks = "";
                    MMDetailDTO.AccountId = temp[j].AccountId;
                    MMDetailDTO.MMDetailDetailChargesId = BIZTransactionTypeModuleId;
                    MMDetailDTO.DocumentBillToAddressId = -1;
                    MMDetailDTO.DocumentShipToAddressId = -1;
                    mmDetailDTO.Add(MMDetailDTO);
                    i1++;
                }
                // Closes the unit of work that read the transaction type, charges, pay period and
                // line exchange rates. The headers are built on a new one.
                genericDAL.Commit();
                // Keeps the first source row of each party. That row alone supplies the header's
                // currency, branch, GST table, duty table detail and duty transaction type. If one
                // party's rows differ in these fields, the header carries the first row's values.
                DeliveryChallanDTOList = (from p in temp
                                          group p by p.PartyId into DChallan
                                          select DChallan.FirstOrDefault()).ToList();
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // One header is built per party. Its number is left empty, and its date, reference
                // date and party reference date all take the billing date.
                for (int j = 0; j < DeliveryChallanDTOList.Count; j++)
                {
                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    MMHeadDTO.MMHeadDate = BillingDate;
                    MMHeadDTO.MMHeadNumber = "";
                    MMHeadDTO.CurrencyId = DeliveryChallanDTOList[j].CurrencyId;
                    string Query = "";
                    // This rate query filters on currency and date only; unlike the line query, it
                    // has no base currency condition. The newest row wins, else 1. The loop over
                    // lines later overwrites this value.
                    Query = "SELECT exc.CONVERSIONRATE as TempExchangeConversionRate "
                          + "FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.CURRENCYID =" + DeliveryChallanDTOList[j].CurrencyId.ToString()
                          + " AND exc.EXCHANGEDATE <= '" + (BillingDate).ToString("yyyy/MM/dd") + "'"
                          + "  order by exc.EXCHANGEDATE desc ";
                    List<ExchangeDTO> ChargeDetailExchangeDTO = genericDAL.ExceuteSelectQueryNew<ExchangeDTO>(Query, LoginDTO);
                    MMHeadDTO.MMHeadCurrencyConversion = 1;
                    if (ChargeDetailExchangeDTO.Count > 0)
                    {
                        MMHeadDTO.MMHeadCurrencyConversion = Convert.ToDouble(ChargeDetailExchangeDTO[0].TempExchangeConversionRate);
                    }
                    MMHeadDTO.MMHeadReferenceDate = BillingDate;
                    MMHeadDTO.MMHeadPartyReferenceDate = BillingDate;
                    MMHeadDTO.PartyId = DeliveryChallanDTOList[j].PartyId;
                    MMHeadDTO.PartyBranchId = DeliveryChallanDTOList[j].PartyBranchId;
                    MMHeadDTO.TempGSTTableId = DeliveryChallanDTOList[j].GSTTableId;
                    MMHeadDTO.TempDutyTableDetailId = DeliveryChallanDTOList[j].DutyTableDetailId;
                    MMHeadDTO.DutyTransactionTypeId = DeliveryChallanDTOList[j].DutyTransactionTypeId;
                    MMHeadDTO.TaxTransactionTypeId = DeliveryChallanDTOList[j].DutyTransactionTypeId;

                    // Terms come from the party's account record for the login's work OU. For the
                    // first two module ids compared below, the purchase terms set and payment term
                    // are copied; for the third, the sales ones. Any other module id, or no party
                    // row, leaves both unset.
                    Query = "select PURCHASETERMSSETID as PurchaseTermsSetId,SALESTERMSSETID as SalesTermsSetId,"
                   + "PURCHASEPAYMENTTERMID as PurchasePaymentTermId,"
                   + "SALESPAYMENTTERMID as SalesPaymentTermId "
                   + "from MPARTYACCOUNTOU "
                   + "where PARTYID=" + MMHeadDTO.PartyId.ToString()
                   + " and OUID=" + LoginDTO.WorkOUId.ToString();
                    List<PartyOUDTO> PartyOUList = genericDAL.ExceuteSelectQueryNew<PartyOUDTO>(Query, LoginDTO);
                    if (PartyOUList.Count > 0)
                    {
                        if (ModuleId == -1899999995 || ModuleId == -1899999989)
                        {
                            MMHeadDTO.TermsSetId = PartyOUList[0].PurchaseTermsSetId;
                            MMHeadDTO.PaymentTermId = PartyOUList[0].PurchasePaymentTermId;
                        }
                        if (ModuleId == -1899999994)
                        {
                            MMHeadDTO.TermsSetId = PartyOUList[0].SalesTermsSetId;
                            MMHeadDTO.PaymentTermId = PartyOUList[0].SalesPaymentTermId;
                        }
                    }
                    // The login user becomes the person in charge, and the pay period name becomes
                    // the reference number. PartyRefNo and Remarks from the criteria apply to
                    // every header alike.
                    MMHeadDTO.InchargeId = LoginDTO.UserId;
                    MMHeadDTO.MMHeadReferenceNumber = PayPeriodName;
                    MMHeadDTO.MMHeadPartyReferenceNumber = PartyRefNo;
                    MMHeadDTO.MMHeadRemarks = Remarks;
                    MMHeadDTO.BulkImport = true;
                    MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = TransactionTypeClassId;
                    MMHeadDTOList.Add(MMHeadDTO);
                }
                // The second pass over the headers attaches lines, charges and totals.
                // documentCharges is a single list object assigned to every header, so all headers
                // start with the same MMChargesDTO instances.
                for (int j = 0; j < MMHeadDTOList.Count; j++)
                {
                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    List<MMDetailDTO> tempMMDetailDTO = new List<MMDetailDTO>();
                    if (documentCharges.Count > 0)
                    {
                        MMHeadDTOList[j].MMChargesArray = documentCharges;
                        MMHeadDTOList[j].MMHeadDocumentChargesId = DocumentCharegesId;
                    }
                    decimal TempMMDetailGoodQuantity = 0;
                    decimal TempMMDetailItemBasicValue = 0;
                    decimal TempMMDetailItemBasicValueFC = 0;
                    decimal TempMMDetailItemNetValue = 0;
                    decimal TempMMDetailItemNetValueFC = 0;
                    decimal TempMMDetailItemGrossValue = 0;
                    decimal TempMMDetailItemGrossValueFC = 0;
                    decimal TempMMDetailItemPlus = 0;
                    decimal TempMMDetailItemMinus = 0;

                    // Lines whose party matches the header are collected. MMHeadDTO is repointed
                    // at the header element itself, so the edits below change the list entry.
                    // Headers and lines come from the same source rows, so every header matches at
                    // least one line.
                    for (int j1 = 0; j1 < mmDetailDTO.Count; j1++)
                    {
                        if (MMHeadDTOList[j].PartyId == mmDetailDTO[j1].DocumentPartyId)
                        {
                            tempMMDetailDTO.Add(mmDetailDTO[j1]);
                            MMHeadDTO = MMHeadDTOList[j];
                        }
                    }
                    MMHeadDTO.MMDetailArray = tempMMDetailDTO;
                    dynamic jsonFE = null;

                    // Loads the duty table named by the header's GST table id and also converts it
                    // to a DTO. For the detail whose id equals the header's duty table detail id,
                    // each add-on's JSON is copied from the entity and deserialized. Indexes j1
                    // and i2 address the DTO and the entity arrays alike. jsonFE keeps the last
                    // add-on's object, or null if nothing matches, and is passed to every line's
                    // charge posting.
                    DutyTable dbObj = genericDAL.Get<DutyTable>(MMHeadDTO.TempGSTTableId, LoginDTO);
                    DutyTableDTO dutyTableDTO = iCommonFunctionFrameDAL.GenericConversionPocoToDTo<DutyTableDTO>(dbObj);
                    for (int j1 = 0; j1 < dutyTableDTO.DutyTableDetailArray.Count; j1++)
                    {
                        if (dutyTableDTO.DutyTableDetailArray[j1].DutyTableDetailId == MMHeadDTO.TempDutyTableDetailId)
                        {
                            for (int i2 = 0; i2 < dutyTableDTO.DutyTableDetailArray[j1].DutyTableDetailAddOn.Count; i2++)
                            {
                                dutyTableDTO.DutyTableDetailArray[j1].DutyTableDetailAddOn[i2].FeAddon = dbObj.DutyTableDetailArray[j1].DutyTableDetailAddOn[i2].GetAddon;
                                jsonFE = iCommonFunctionFrameDAL.JsonDeserializerString(dutyTableDTO.DutyTableDetailArray[j1].DutyTableDetailAddOn[i2].FeAddon, typeof(object));
                            }
                        }
                    }
                    IMMHeadLib iIMMHeadLib = new MMHeadLib();
                    // Line charges are posted only when the transaction type has a line charge
                    // template. The call returns the line's charge array, computed from the line,
                    // AdditionalCharges and the duty add-on JSON.
                    for (int j1 = 0; j1 < MMHeadDTO.MMDetailArray.Count; j1++)
                    {
                        if (BIZTransactionTypeModuleId != -1)
                        {
                            MMHeadDTO.MMDetailArray[j1].MMChargesArray = iIMMHeadLib.DetailChargesPostingForAsynchMM(MMHeadDTO.MMDetailArray[j1], AdditionalCharges, jsonFE, LoginDTO, genericDAL);
                        }
                    }
                    // Per-line totals: plus and minus are sums of the charges' plus and minus
                    // amounts. Only charges whose ChargeDetailIncludeInCost is 0 affect cost;
                    // operation type 0 adds the calculated value and type 1 subtracts it. The
                    // header's conversion and currency take each line's values in turn, so the
                    // last line's conversion stays on the header.
                    for (int j1 = 0; j1 < MMHeadDTO.MMDetailArray.Count; j1++)
                    {
                        TempMMDetailGoodQuantity = TempMMDetailGoodQuantity + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailGoodQuantity);
                        TempMMDetailItemBasicValue = TempMMDetailItemBasicValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemBasicValue);
                        TempMMDetailItemBasicValueFC = TempMMDetailItemBasicValueFC + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemBasicValueFC);
                        MMHeadDTO.MMHeadCurrencyConversion = MMHeadDTO.MMDetailArray[j1].MMDetailTransactionCurrencyConversion;
                        MMHeadDTO.CurrencyId = MMHeadDTO.MMDetailArray[j1].TransactionCurrencyId;
                        decimal TempVechicle1MMDetailItemPlus = 0;
                        decimal TempVechicle1MMDetailItemMinus = 0;
                        decimal TotalCostItemIncluded = 0;
                        decimal TotalCostItemExcluded = 0;

                        for (int i2 = 0; i2 < MMHeadDTO.MMDetailArray[j1].MMChargesArray.Count; i2++)
                        {
                            TempVechicle1MMDetailItemPlus = TempVechicle1MMDetailItemPlus + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMChargesArray[i2].MMChargesAmountPlus);
                            TempVechicle1MMDetailItemMinus = TempVechicle1MMDetailItemMinus + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMChargesArray[i2].MMChargesAmountMinus);

                            if (MMHeadDTO.MMDetailArray[j1].MMChargesArray[i2].ChargeDetailIncludeInCost == 0)
                                if (MMHeadDTO.MMDetailArray[j1].MMChargesArray[i2].ChargeDetailOperationType == 0)
                                    TotalCostItemIncluded += Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMChargesArray[i2].MMChargesCalculatedValue);
                            if (MMHeadDTO.MMDetailArray[j1].MMChargesArray[i2].ChargeDetailIncludeInCost == 0)
                                if (MMHeadDTO.MMDetailArray[j1].MMChargesArray[i2].ChargeDetailOperationType == 1)
                                    TotalCostItemExcluded += Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMChargesArray[i2].MMChargesCalculatedValue);

                        }
                        MMHeadDTO.MMDetailArray[j1].MMDetailItemPlus = Convert.ToDouble(TempVechicle1MMDetailItemPlus);
                        MMHeadDTO.MMDetailArray[j1].MMDetailItemMinus = Convert.ToDouble(TempVechicle1MMDetailItemMinus);
                        // Gross = basic + plus - minus, and net = gross + mother plus - mother
                        // minus. For example, basic 361.8 with plus 20 and minus 5 gives gross
                        // 376.8; with no mother amounts, net is also 376.8. The FC gross and FC
                        // net copy these base-currency values, not the FC basic value.
                        MMHeadDTO.MMDetailArray[j1].MMDetailItemGrossValue = (MMHeadDTO.MMDetailArray[j1].MMDetailItemBasicValue) + (MMHeadDTO.MMDetailArray[j1].MMDetailItemPlus)
                                                                             - (MMHeadDTO.MMDetailArray[j1].MMDetailItemMinus);
                        MMHeadDTO.MMDetailArray[j1].MMDetailItemGrossValueFC = MMHeadDTO.MMDetailArray[j1].MMDetailItemGrossValue;
                        MMHeadDTO.MMDetailArray[j1].MMDetailItemNetValue = (MMHeadDTO.MMDetailArray[j1].MMDetailItemGrossValue) + (MMHeadDTO.MMDetailArray[j1].MMDetailItemMotherPlus)
                                                                            - (MMHeadDTO.MMDetailArray[j1].MMDetailItemMotherMinus);
                        MMHeadDTO.MMDetailArray[j1].MMDetailItemNetValueFC = MMHeadDTO.MMDetailArray[j1].MMDetailItemNetValue;

                        // Net cost per unit = basic value / quantity in decimal, so a zero
                        // quantity throws DivideByZeroException and ends the run through the catch
                        // block. Cost value = basic + included cost - excluded cost; for example,
                        // 361.8 + 10 - 4 = 367.8.
                        decimal tempNetCost = (Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemBasicValue) / Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailGoodQuantity));
                        MMHeadDTO.MMDetailArray[j1].MMDetailItemNetCost = Convert.ToDouble(tempNetCost);
                        decimal temp1 = (Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemBasicValue) + TotalCostItemIncluded - TotalCostItemExcluded);
                        MMHeadDTO.MMDetailArray[j1].MMDetailItemCostValue = Convert.ToDouble(temp1);
                        // Header totals accumulate in decimal and are converted back to double
                        // once, after the loop.
                        TempMMDetailItemNetValue = TempMMDetailItemNetValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemNetValue);
                        TempMMDetailItemNetValueFC = TempMMDetailItemNetValueFC + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemNetValueFC);
                        TempMMDetailItemGrossValue = TempMMDetailItemGrossValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemGrossValue);
                        TempMMDetailItemGrossValueFC = TempMMDetailItemGrossValueFC + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemGrossValueFC);
                        TempMMDetailItemPlus = TempMMDetailItemPlus + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemPlus);
                        TempMMDetailItemMinus = TempMMDetailItemMinus + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j1].MMDetailItemMinus);
                    }

                    MMHeadDTO.MMHeadTotalItemAmountPlus = Convert.ToDouble(TempMMDetailItemPlus);
                    MMHeadDTO.MMHeadTotalItemAmountMinus = Convert.ToDouble(TempMMDetailItemMinus);
                    MMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(TempMMDetailGoodQuantity);
                    MMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(TempMMDetailItemBasicValue);
                    MMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(TempMMDetailItemBasicValueFC);
                    MMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(TempMMDetailItemGrossValue);
                    MMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(TempMMDetailItemGrossValueFC);
                    MMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(TempMMDetailItemNetValue);
                    MMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(TempMMDetailItemNetValueFC);
                    // Each header gets the transaction type, the login's work OU and period, and
                    // status and version 1. Ship-to party and branch mirror the billed party and
                    // branch.
                    MMHeadDTO.BizTransactionTypeId = BIZTransactionTypeId;
                    MMHeadDTO.OUId = LoginDTO.WorkOUId;
                    MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                    MMHeadDTO.MMHeadStatus = 1;
                    MMHeadDTO.MMHeadVersion = 1;
                    MMHeadDTO.StoreId = StoreId;
                    MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                    MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                    // The party branch's default address is used as both the bill-to and the
                    // ship-to address.
                    PartyBranch partybranch = genericDAL.Get<PartyBranch>(MMHeadDTO.PartyBranchId, LoginDTO);
                    MMHeadDTO.ShipToAddressId = partybranch.DefaultAddress.Id;
                    MMHeadDTO.BillToAddressId = partybranch.DefaultAddress.Id;
                    MMHeadDTO.FromStoreId = StoreId;
                    // Currency now comes from the transaction type and replaces the line currency
                    // set in the loop above. With no transaction type it is -1.
                    MMHeadDTO.CurrencyId = CurrencyId;
                    // Convert.ToByte throws OverflowException for values outside 0..255. A
                    // transaction type with an account post type in that range is therefore
                    // required, and the -1 default fails here.
                    MMHeadDTO.IsAccountPosting = Convert.ToByte(AccountPostType);
                    // The effective period is the pay period's range, parsed back from the text
                    // produced earlier.
                    MMHeadDTO.MMHeadEffectiveFrom = Convert.ToDateTime(FromDate);
                    MMHeadDTO.MMHeadEffectiveTo = Convert.ToDateTime(ToDate);

                    // Header charges are computed only when a document charge template exists. The
                    // call returns the header object that MMHeadDTO now refers to.
                    if (DocumentCharegesId != -1)
                    {
                        MMHeadDTO = iIMMHeadLib.AssignValueToChargeHeaderForAsync(MMHeadDTO, LoginDTO, genericDAL);
                    }
                    // Only headers with a party id other than -1 go on to be saved.
                    if (MMHeadDTO.PartyId != -1)
                    {
                        inventoryInvoiceList.Add(MMHeadDTO);
                    }
                }
                // Closes the header-building unit of work. Saving runs in a new DAL, so a failure
                // while saving rolls back only that unit; earlier units are already committed.
                genericDAL.Commit();
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (inventoryInvoiceList.Count != 0)
                {
                    for (int j = 0; j < inventoryInvoiceList.Count; j++)
                    {
                        MMHeadDTO MMHeadDTO = new MMHeadDTO();
                        // Each header is converted into a fresh MMHeadDTO before Save. Save also
                        // receives the batch size and the header's index within the batch.
                        MMHeadDTO = iCommonFunctionFrameDAL.GenericConversionPocoToDToFast<MMHeadDTO>(inventoryInvoiceList[j]);
                        Save(MMHeadDTO, LoginDTO, genericDAL, false, inventoryInvoiceList.Count, j);
                    }
                }

                // All saves are committed together. The success event is then written and
                // committed in a unit of work of its own, and the success mail goes out last.
                genericDAL.Commit();
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO tempEventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generated Successfully..", "", -1, LoginDTO.UserId,
                       "", "", "Invoice Generated Successfully", LoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                EventLog tempEventLog = iCommonFunctionFrameDAL.GenericConversionDToToPoco<FrameworkDAL.Poco.Event.EventLog>(tempEventLogDTO);
                genericDAL.SaveWithoutEvent<EventLog>(tempEventLog, LoginDTO);
                genericDAL.Commit();
                iCommonFunctionFrameDAL.GenerateMail(LoginDTO, "Invoice Generated>>", -1399999705, null, "", "", "");
                return true;
            }
            catch (Exception Ex)
            {
                // Rolls back whichever unit of work was open when the error occurred; units
                // already committed stay in place. A new DAL is then opened only to record the
                // failure.
                if (genericDAL != null)
                {
                    genericDAL.Rollback();
                }
                genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO tempEventLogDTO1 = new EventLogDTO();
                // When an inner exception exists, its message goes into the log text instead of
                // the outer exception's message.
                if (Ex.InnerException != null)
                {
                    tempEventLogDTO1 = iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generation failed to complete  due to " + Ex.InnerException.Message, "", -1, LoginDTO.UserId,
                                          "", "", "Invoice Generation failed to complete", LoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                }
                else
                {
                    tempEventLogDTO1 = iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generation failed to complete  due to " + Ex.Message, "", -1, LoginDTO.UserId,
                                               "", "", "Invoice Generation failed to complete", LoginDTO.MachineIP, -1399999705, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                }
                EventLog tempEventLog1 = iCommonFunctionFrameDAL.GenericConversionDToToPoco<FrameworkDAL.Poco.Event.EventLog>(tempEventLogDTO1);
                genericDAL.SaveWithoutEvent<EventLog>(tempEventLog1, LoginDTO);
                genericDAL.Commit();
                // After the failure event is committed, a mail carrying the exception is sent, and
                // the same exception object is rethrown to the caller.
                GenerateMailGenerateSalesInvoiceTimeSheet(LoginDTO, "Invoice Generation failed to complete failed to complete", -1399999705, Ex);
                throw Ex;
            }
            finally
            {
                // Runs on every exit path, success or failure, and clears the method's DAL and
                // helper references.
                LoginDTO = null;
                genericDAL = null;
                MMHeadDAL = null;
                iCommonFunctionFrameDAL = null;
                iFillFrameDLLEventLogDTO = null;
            }
        }
    }
}
