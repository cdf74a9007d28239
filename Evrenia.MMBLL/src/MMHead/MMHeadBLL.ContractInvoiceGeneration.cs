/*
 * Builds and saves invoice documents from contract rows for one billing run, driven by the
 * criteria and login carried in a single request object. The criteria pick the transaction type,
 * the billing date and the period text; the transaction type then supplies the store, currency,
 * selection class, posting type and a header charge template. Each contract row loaded for the
 * criteria becomes one detail line whose charges are evaluated from formulas. Details are grouped
 * into heads: one head per party branch for separate-bill rows, and one head per row otherwise.
 * Heads are totalled, given an accounting voucher when the posting type asks for one, committed,
 * saved one by one, and the outcome is logged and mailed. On failure the work is rolled back, the
 * failure is logged and mailed, and the exception is rethrown.
 */
using System;
using System.Data;
using System.Linq.Expressions;

using Evrenia.FrameworkDAL;
using Evrenia.FrameworkBLL;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

using TalraVia.CustomCode.MMHead;
using TalraVia.Poco;
using TalraVia.DTO.MMHead;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using TalraVia.CustomCode.Item;
using TalraVia.DTO.Item;


using Evrenia.FrameworkDAL.CustomCode;
using AsyncFunc;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsDAL.Poco;


using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.AdminDAL.Poco;
using System.Collections.Generic;


using System.Linq;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {

        /// <summary>
        /// Runs the whole generation for one request and returns true once the heads have been
        /// processed, logged and mailed. It never returns false, because any failure is rethrown
        /// after logging. Lookups go through one lazy-loading DAL, which is created only when a
        /// transaction type id is found. That DAL is committed before saving and rolled back on
        /// failure, while event logs always go through a fresh DAL.
        /// </summary>
        private bool GenerateInvoiceAsync(TalraVia.DTO.MMHead.BillPassingAsyncDTO BillPassingAsyncDTO)
        {
            // Declared outside the try so the catch block can still log against a login; if
            // reading the request fails, this empty LoginDTO is what the failure log uses.
            LoginDTO loginDTO2 = new LoginDTO();
            // Stays null when no transaction type id is found in the criteria; the commit and
            // rollback steps check for null before using it.
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            IMMHeadDAL iMMHeadDAL = new MMHeadDAL();
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL =
                new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IMMHeadLib iMMHeadLib = new MMHeadLib();
            try
            {
                IItemDAL iItemDAL = new ItemDAL();
                CriteriaDTO CriteriaDTO = new CriteriaDTO();
                LoginDTO LoginDTO = new LoginDTO();
                // The objects created just above are replaced at once by the request's own
                // criteria and login, so LoginDTO and loginDTO2 refer to the same login object.
                CriteriaDTO = BillPassingAsyncDTO.CriteriaDTO;
                LoginDTO = BillPassingAsyncDTO.LoginDTO;
                loginDTO2 = BillPassingAsyncDTO.LoginDTO;
                // -1 marks "no transaction type found"; BillingDate stays at DateTime's default of
                // year 1 if no billingdate criterion is given.
                int BizTransactionTypeId = -1;
                string PeriodFromDate = "";
                string PeriodToDate = "";
                DateTime BillingDate = new DateTime();

                // Field names are matched case-insensitively through ToLower, so "BillingDate" and
                // "billingdate" hit the same branch.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                // Only the first biztransactiontypeid value is taken; later
                                // duplicates are ignored because the id is no longer -1.
                                if (BizTransactionTypeId == -1)
                                {
                                    // A non-numeric value makes Convert.ToInt32 throw, which sends
                                    // control to the catch block, where it is logged and rethrown.
                                    BizTransactionTypeId =
                                        Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i]
                                                                                   .
                                                                                       AttributesCriteriaList[j]
                                                                                   .
                                                                                       FieldValue);
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "billingdate")
                            {
                                // For the date and the two period fields the last matching
                                // criterion wins, because each match overwrites the earlier value.
                                BillingDate =
                                    Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[i]
                                                                 .
                                                                     AttributesCriteriaList[j]
                                                                 .
                                                                     FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "periodfromdate")
                            {
                                // The period values are kept as raw text and used only in the head
                                // remarks; they are never parsed.
                                PeriodFromDate =
                                    Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                                                .
                                                                    AttributesCriteriaList[j]
                                                                .
                                                                    FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "periodtodate")
                            {
                                PeriodToDate =
                                    Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                                               .
                                                                   AttributesCriteriaList[j]
                                                               .
                                                                   FieldValue);
                            }
                        }
                    }
                }

                // These keep their -1 or 0 defaults when the type lookup finds no row. A
                // StoreProductType of -1 skips voucher building, and a chargeHeaderId of -1 skips
                // the header charge template.
                int MMBillingStoreId = -1;
                int StoreProductType = -1;
                int SKUSelectionClassId = -1;
                int BillingType = 0;
                int CurrencyId = -1;
                int chargeHeaderId = -1;



                // Holds the header charge template; the same list instance is later assigned to
                // every head.
                List<MMChargesDTO> ListMMChargesDTO = new List<MMChargesDTO>();
                if (BizTransactionTypeId != -1)
                {
                    // The DAL is opened only when a transaction type id was given, so every later
                    // step that needs it sits behind a condition that implies this lookup ran.
                    iGenericLazyLoadingFrameDAL =
                      new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    IList<BIZTransactionType> ListBIZTransactionType =
                     iGenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("Id", BizTransactionTypeId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0,
                      0, null);
                    // Only the first matching row is used; with no row, the ids above keep their
                    // defaults.
                    if (ListBIZTransactionType.Count != 0)
                    {
                        MMBillingStoreId = ListBIZTransactionType[0].Store.Id;
                        StoreProductType = ListBIZTransactionType[0].AccountPostType;
                        SKUSelectionClassId = ListBIZTransactionType[0].SelectionClass.Id;
                        BillingType = ListBIZTransactionType[0].SelectionType;
                        CurrencyId = ListBIZTransactionType[0].Currency.Id;
                        chargeHeaderId = ListBIZTransactionType[0].OtherCharge.Id;
                    }
                    if (chargeHeaderId != -1)
                    {
                        // Loads the charge template named by the transaction type and turns each
                        // of its detail rows into one header charge entry.
                        TalraVia.Poco.Charge chargePoco1 =
                            iGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Charge>(chargeHeaderId, LoginDTO, null);

                        if (chargePoco1.ChargeDetailArray.Count > 0)
                        {
                            int i = 1;
                            for (int j = 0; j < chargePoco1.ChargeDetailArray.Count; j++)
                            {
                                // Each template row is copied with its accounts, formula and merge
                                // settings, while every amount starts at zero and CurrencyId and
                                // PersonId start at -1.
                                MMChargesDTO newMMChargesDTO = new MMChargesDTO();
                                newMMChargesDTO.ChargeDetailContraAccountId =
                                    chargePoco1.ChargeDetailArray[j].ContraAccount.Id;
                                newMMChargesDTO.ChargeDetailFormulaId =
                                    chargePoco1.ChargeDetailArray[j].Formula.Id;
                                newMMChargesDTO.ChargeDetailId = chargePoco1.ChargeDetailArray[j].Id;
                                newMMChargesDTO.ChargeDetailPartyAccountId =
                                    chargePoco1.ChargeDetailArray[j].PartyAccount.Id;
                                newMMChargesDTO.ContraAccountId =
                                    chargePoco1.ChargeDetailArray[j].ContraAccount.Id;
                                newMMChargesDTO.CurrencyId = -1;
                                newMMChargesDTO.FormulaId = chargePoco1.ChargeDetailArray[j].Formula.Id;
                                newMMChargesDTO.FormulaName = chargePoco1.ChargeDetailArray[j].Formula.Name;
                                newMMChargesDTO.FormulaExpression = chargePoco1.ChargeDetailArray[j].Formula.Expression;
                                newMMChargesDTO.PersonId = -1;
                                newMMChargesDTO.ChargeDetailOperationType =
                                    chargePoco1.ChargeDetailArray[j].OperationType;
                                newMMChargesDTO.ChargeDetailContraAccountType =
                                    chargePoco1.ChargeDetailArray[j].ContraAccountType;
                                newMMChargesDTO.ChargeDetailContraAccountMerge =
                                    chargePoco1.ChargeDetailArray[j].ContraAccountMerge;
                                newMMChargesDTO.ChargeDetailPartyAccountType =
                                    chargePoco1.ChargeDetailArray[j].PartyAccountType;
                                newMMChargesDTO.ChargeDetailPartyAccountMerge =
                                    chargePoco1.ChargeDetailArray[j].PartyAccountMerge;
                                newMMChargesDTO.MMChargesAmountPlus = 0;
                                newMMChargesDTO.MMChargesAmountMinus = 0;
                                newMMChargesDTO.MMChargesCalculatedOn = 0;
                                newMMChargesDTO.MMChargesCalculatedValue = 0;
                                newMMChargesDTO.MMChargesFCCalculatedValue = 0;
                                // Convert.ToInt16 throws an OverflowException for a serial number
                                // outside the 16-bit range, which aborts the whole run through the
                                // catch block.
                                newMMChargesDTO.MMChargesSlNo = Convert.ToInt16(chargePoco1.ChargeDetailArray[j].SlNo);
                                newMMChargesDTO.InputDataFieldType = chargePoco1.ChargeDetailArray[j].InputDataFieldType;

                                newMMChargesDTO.GenChargeDetailInputId =
                                    chargePoco1.ChargeDetailArray[j].InputDataFieldId;

                                // The input field name is looked up only for DutyTable or
                                // PartyBranch inputs that have a field id; other input types leave
                                // ChargeDetailInputName unset.
                                if ((chargePoco1.ChargeDetailArray[j].InputDataFieldType == "DutyTable" ||
                                     chargePoco1.ChargeDetailArray[j].InputDataFieldType == "PartyBranch") &&
                                    chargePoco1.ChargeDetailArray[j].InputDataFieldId != -1)
                                {
                                    // The numeric field id is appended straight into the SQL text,
                                    // and the query returns the add-on field's name under the
                                    // alias that AddOnFieldDTO maps.
                                    string GetAddOnPOSQuery =
                                        "SELECT FIELDNAME AS AddOnFieldFieldName " +
                                        " FROM MADDONFIELDS WHERE ADDONFIELDID=" +
                                        chargePoco1.ChargeDetailArray[j].InputDataFieldId;


                                    List<FrameworkDAL.DTO.AddOnField.AddOnFieldDTO>
                                        ListAddOnFieldDTO =
                                            
                                            iGenericLazyLoadingFrameDAL.ExceuteSelectQuery
                                                <Evrenia.FrameworkDAL.DTO.AddOnField.AddOnFieldDTO>(
                                                    GetAddOnPOSQuery, LoginDTO, -1, -1, null);

                                    // With no matching add-on field, the input name simply stays
                                    // unset.
                                    if (ListAddOnFieldDTO.Count != 0)
                                    {
                                        newMMChargesDTO.ChargeDetailInputName =
                                            ListAddOnFieldDTO[0].AddOnFieldFieldName;
                                    }
                                }

                                i = i + 1;
                                ListMMChargesDTO.Add(newMMChargesDTO);

                            }
                        }
                    }
                }
                List<MMHeadDTO> ListMMHeadDTO = new List<MMHeadDTO>();
                List<MMHeadDTO> ListMMHeadDTOFinal = new List<MMHeadDTO>();
                List<MMHeadDTO> ListMMHeadDTOFinalwithVoucherDTO = new List<MMHeadDTO>();
                List<MMDetailDTO> ListMMDetailDTO =
                   new List<MMDetailDTO>();


                List<ContractTempDTO> GroupPartBranchContract =
                  new List<ContractTempDTO>();
                // Loads the contract rows selected by the same criteria; an empty result throws
                // NotFoundException, which is logged, mailed and rethrown like any other failure.
                IList<ContractTempDTO> IListContractTempDTO = iItemDAL.LoadMMHeadForInvoice(CriteriaDTO, LoginDTO);
                if (IListContractTempDTO.Count == 0)
                {
                    throw new NotFoundException("No Contract Details Found..");
                }

                // Builds exactly one detail per contract row in the same order, so
                // ListMMDetailDTO[k] always comes from IListContractTempDTO[k]; the head
                // assignment below relies on this index alignment.
                for (int i = 0; i < IListContractTempDTO.Count; i++)
                {
                    MMDetailDTO PartyDetailDTO =
                        new MMDetailDTO();

                    PartyDetailDTO.MMDetailApplicableFrom =
                        IListContractTempDTO[i].ApplicableFrom;
                    PartyDetailDTO.MMDetailApplicableTo = IListContractTempDTO[i].ApplicableTo;
                    // Processed-till is the last day of the billing month. For example, a billing
                    // date on the 10th of a 30-day month gives the 30th of that month.
                    PartyDetailDTO.MMDetailProcessedTill =
                        new DateTime(BillingDate.Year, BillingDate.Month, DateTime.DaysInMonth(BillingDate.Year, BillingDate.Month));
                    PartyDetailDTO.MMDetailBillingType = IListContractTempDTO[i].BillingType;
                    PartyDetailDTO.MMDetailFrequency = IListContractTempDTO[i].Frequency;
                    PartyDetailDTO.MMDetailPriceType = IListContractTempDTO[i].PriceType;
                    PartyDetailDTO.MMDetailPrePostType = IListContractTempDTO[i].PrePostType;
                    PartyDetailDTO.MMDetailPartialPeriod = IListContractTempDTO[i].PartialPeriod;
                    PartyDetailDTO.MMDetailSlNo = IListContractTempDTO[i].SlNo;
                    PartyDetailDTO.ItemId = IListContractTempDTO[i].ItemId;
                    PartyDetailDTO.ItemCode = IListContractTempDTO[i].ItemCode;
                    PartyDetailDTO.ItemName = IListContractTempDTO[i].ItemName;

                    PartyDetailDTO.TransactionCurrencyId = CurrencyId;
                    PartyDetailDTO.SKUId = IListContractTempDTO[i].SkuId;
                    PartyDetailDTO.DocumentPartyId = IListContractTempDTO[i].PartyId;
                    PartyDetailDTO.DocumentPartyBranchId = IListContractTempDTO[i].PartyBranchId;
                    PartyDetailDTO.MMDetailProductDescription = IListContractTempDTO[i].ProductDescription;
                    // The same row quantity fills the good, actual, transaction actual and
                    // transaction quantity fields.
                    PartyDetailDTO.MMDetailGoodQuantity =
                        Convert.ToDouble(IListContractTempDTO[i].TransactionQuantity);
                    PartyDetailDTO.MMDetailActualQuantity =
                        Convert.ToDouble(IListContractTempDTO[i].TransactionQuantity);
                    PartyDetailDTO.MMDetailTransactionActualQuantity =
                        Convert.ToDouble(IListContractTempDTO[i].TransactionQuantity);
                    PartyDetailDTO.MMDetailTransactionQuantity =
                        Convert.ToDouble(IListContractTempDTO[i].TransactionQuantity);

                    PartyDetailDTO.TransactionRateUOMId = IListContractTempDTO[i].TransactionUOMId;
                    PartyDetailDTO.TransactionUOMId = IListContractTempDTO[i].TransactionUOMId;
                    PartyDetailDTO.MMDetailRate = Convert.ToDouble(IListContractTempDTO[i].Rate);
                    PartyDetailDTO.MMDetailRateFC = Convert.ToDouble(IListContractTempDTO[i].FCRate);
                    PartyDetailDTO.MMDetailTransactionRate = Convert.ToDouble(IListContractTempDTO[i].Rate);
                    // The transaction currency conversion is fixed at 1 here, and the head
                    // conversion is likewise set to 1 later.
                    PartyDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                    PartyDetailDTO.MMDetailRateConversion =
                        Convert.ToDouble(IListContractTempDTO[i].RateConversion);
                    // Convert.ToByte throws for a conversion type outside 0 to 255.
                    PartyDetailDTO.MMDetailRateConversionType =
                        Convert.ToByte(IListContractTempDTO[i].RateConversionType);
                    PartyDetailDTO.MMDetailDetailChargesId =
                        IListContractTempDTO[i].DetailChargesId;

                    // Both fixed type ids are set as literals on every detail, independent of the
                    // row.
                    PartyDetailDTO.AllotedHeaderTypeId = -1899997952;
                    PartyDetailDTO.AllotedObjectTypeId = -1899997854;

                    PartyDetailDTO.AllotedBizTransactionTypeId = IListContractTempDTO[i].BizTypeId;
                    PartyDetailDTO.AllotedHeaderObjectId = IListContractTempDTO[i].DocumentId;
                    PartyDetailDTO.AllotedObjectId = IListContractTempDTO[i].DocumentDetailId;
                    PartyDetailDTO.AllotedDocumentDetailId = IListContractTempDTO[i].DocumentDetailId;
                    // The allotment class and process-or-despatch flag come from the transaction
                    // type; BillingType is 0 when the lookup found nothing.
                    PartyDetailDTO.AllotedBizTransactionClassId = SKUSelectionClassId;
                    PartyDetailDTO.AllotedForProcessOrDespatch = Convert.ToByte(BillingType);

                    // Detail charges are loaded only when the row has both a charges id and a
                    // document detail id; otherwise MMChargesArray keeps whatever the new
                    // MMDetailDTO starts with.
                    if (IListContractTempDTO[i].DetailChargesId != -1)
                    {
                        if (IListContractTempDTO[i].DocumentDetailId != -1)
                        {
                            List<MMChargesDTO> ListMMChargesDTO1 =
                              iMMHeadDAL.GetMMCharges(IListContractTempDTO[i].DocumentDetailId, LoginDTO,
                                                      null);
                            for (int j = 0; j < ListMMChargesDTO1.Count; j++)
                            {
                                // Each charge's formula is made concrete in list order, so a
                                // formula that refers to an earlier charge sees the value just
                                // computed in this pass, while a reference to a later charge sees
                                // that charge's value as loaded.
                                string ExpressConvert = ListMMChargesDTO1[j].FormulaExpression;

                                // Doubled braces are collapsed first so the placeholders below
                                // match; for example "{{Freight_Calc}}*2" becomes
                                // "{Freight_Calc}*2".
                                ExpressConvert = ExpressConvert.Replace("{{", "{");
                                ExpressConvert = ExpressConvert.Replace("}}", "}");

                                // Every charge's input, calculated and FC placeholders are
                                // replaced by that charge's current values as text. For example,
                                // with Freight calculated at 18, "{Freight_Calc}*2" becomes
                                // "18*2".
                                for (int l = 0; l < ListMMChargesDTO1.Count; l++)
                                {
                                    string ColumnNameString = "{" + ListMMChargesDTO1[l].
                                        FormulaName + "_Input}";

                                    ExpressConvert = ExpressConvert.Replace(ColumnNameString,
                                                                            ListMMChargesDTO1[l].MMChargesInputValue.ToString() ?? "");
                                    ExpressConvert = ExpressConvert.Replace("{" + ListMMChargesDTO1[l].
                                        FormulaName + "_Calc}", ListMMChargesDTO1[l].MMChargesCalculatedValue.ToString() ?? "");
                                    ExpressConvert = ExpressConvert.Replace("{" + ListMMChargesDTO1[l].
                                        FormulaName + "_CalcFC}", ListMMChargesDTO1[l].MMChargesCalculatedValue.ToString() ?? "");
                                }

                                // The expression evaluator also receives the row's quantity, rate
                                // and value. For a quantity of 4 and a rate of 25, Value is 100.
                                ExpressionDTO exp = new ExpressionDTO();

                                exp.Quantity = Convert.ToDouble(IListContractTempDTO[i].TransactionQuantity);
                                exp.Rate = Convert.ToDouble(IListContractTempDTO[i].Rate);
                                exp.Value = Convert.ToDouble(IListContractTempDTO[i].TransactionQuantity) * Convert.ToDouble(IListContractTempDTO[i].Rate);

                                // The evaluator's result is converted to double and drives the
                                // plus or minus amounts below.
                                double Evalu = Convert.ToDouble(iCommonFunctionFrameDAL.EvaluateExpression(exp, ExpressConvert));

                                // Operation type 0 books the result as a plus amount and 1 as a
                                // minus amount; any other type leaves the charge's amounts as
                                // loaded.
                                if (ListMMChargesDTO1[j].ChargeDetailOperationType == 0)
                                {
                                    ListMMChargesDTO1[j].MMChargesCalculatedValue = Evalu;
                                    ListMMChargesDTO1[j].MMChargesAmountPlus = Evalu;
                                    ListMMChargesDTO1[j].MMChargesAmountMinus = 0;
                                    ListMMChargesDTO1[j].MMChargesFCCalculatedValue = Evalu;
                                }
                                else if (ListMMChargesDTO1[j].ChargeDetailOperationType == 1)
                                {
                                    ListMMChargesDTO1[j].MMChargesCalculatedValue = Evalu;
                                    ListMMChargesDTO1[j].MMChargesAmountMinus = Evalu;
                                    ListMMChargesDTO1[j].MMChargesAmountPlus = 0;
                                    ListMMChargesDTO1[j].MMChargesFCCalculatedValue = Evalu;
                                }
                            }
                            // The evaluated charges become the detail's charge list and are summed
                            // into plus and minus when the head is totalled.
                            PartyDetailDTO.MMChargesArray = ListMMChargesDTO1;
                        }
                    }
                    // Basic value is good quantity times rate, for example 4 × 25 = 100. Gross,
                    // net and their FC copies start equal to it, and gross and net are recomputed
                    // during head totalling.
                    PartyDetailDTO.MMDetailItemBasicValue = PartyDetailDTO.MMDetailGoodQuantity * PartyDetailDTO.MMDetailRate;
                    PartyDetailDTO.MMDetailItemBasicValueFC = PartyDetailDTO.MMDetailItemBasicValue;
                    PartyDetailDTO.MMDetailItemNetValue = PartyDetailDTO.MMDetailItemBasicValue;
                    PartyDetailDTO.MMDetailItemNetValueFC = PartyDetailDTO.MMDetailItemBasicValue;
                    PartyDetailDTO.MMDetailItemGrossValue = PartyDetailDTO.MMDetailItemBasicValue;
                    PartyDetailDTO.MMDetailItemGrossValueFC = PartyDetailDTO.MMDetailItemBasicValue;
                    PartyDetailDTO.MMDetailRemarks = IListContractTempDTO[i].Remarks;
                    PartyDetailDTO.AccountId = IListContractTempDTO[i].AccountId;
                    PartyDetailDTO.MMDetailDetailChargesId =
                        IListContractTempDTO[i].DetailChargesId;

                    // Bill-to and ship-to addresses are copied per detail; the head takes its own
                    // from its representative row.
                    PartyDetailDTO.DocumentBillToAddressId =
                        IListContractTempDTO[i].BillToAddressId;
                    PartyDetailDTO.DocumentShipToAddressId =
                        IListContractTempDTO[i].ShipToAddressId;

                    ListMMDetailDTO.Add(PartyDetailDTO);
                }

                // Separate-bill rows are grouped by party branch, and the first row of each group
                // stands for the whole group. For example, rows A and B on branch 7 with the flag
                // set yield one entry, A.
                GroupPartBranchContract =
                    IListContractTempDTO.Where(o => o.IsSeparateBill == 1)
                        .GroupBy(Current => new { Current.PartyBranchId })
                        .Select(
                            PartyBranchId =>
                            PartyBranchId.First()).ToList();


                // Every non-separate row is appended as its own entry, after the grouped ones. For
                // example, rows C and D on branch 9 with the flag cleared add two entries, giving
                // A, C, D. Rows flagged with any other value get no head.
                for (int j = 0; j < IListContractTempDTO.Count; j++)
                {
                    if (IListContractTempDTO[j].IsSeparateBill == 0)
                    {
                        GroupPartBranchContract.Add(IListContractTempDTO[j]);
                    }
                }

                // Heads are built in the same order as GroupPartBranchContract, so
                // ListMMHeadDTO[k] comes from GroupPartBranchContract[k], which the non-separate
                // matching below depends on.
                for (int j = 0; j < GroupPartBranchContract.Count; j++)
                {
                    MMHeadDTO HeadDTO = new MMHeadDTO();
                    HeadDTO.MMHeadDate = BillingDate;
                    HeadDTO.MMHeadNumber = "";
                    // Currency and conversion copied here are overwritten later with the
                    // transaction type's currency and a conversion of 1.
                    HeadDTO.CurrencyId = GroupPartBranchContract[j].TransactionCurrencyId;
                    HeadDTO.MMHeadCurrencyConversion =
                        Convert.ToDouble(GroupPartBranchContract[j].CurrencyConversion);
                    HeadDTO.MMHeadReferenceNumber = GroupPartBranchContract[j].ReferenceNumber;
                    HeadDTO.MMHeadReferenceDate = GroupPartBranchContract[j].ReferenceDate;
                    HeadDTO.MMHeadPartyReferenceNumber = GroupPartBranchContract[j].DocumentNumber;
                    HeadDTO.MMHeadPartyReferenceDate = GroupPartBranchContract[j].DocumentDate;
                    HeadDTO.PartyId = GroupPartBranchContract[j].PartyId;
                    HeadDTO.PartyBranchId = GroupPartBranchContract[j].PartyBranchId;
                    HeadDTO.MMHeadRevisionNumber = GroupPartBranchContract[j].RevisionNumber;
                    HeadDTO.MMHeadRevisionDate = GroupPartBranchContract[j].RevisionDate;
                    HeadDTO.MMHeadEffectiveFrom = GroupPartBranchContract[j].EffectiveFrom;
                    HeadDTO.MMHeadEffectiveTo = GroupPartBranchContract[j].EffectiveTo;
                    // The separate-bill flag copied here decides how details are assigned to this
                    // head.
                    HeadDTO.MMHeadIsSeparateBill = GroupPartBranchContract[j].IsSeparateBill;
                    HeadDTO.ContractTypeId = GroupPartBranchContract[j].ContractTypeId;
                    HeadDTO.BillToAddressId = GroupPartBranchContract[j].BillToAddressId;
                    HeadDTO.InchargeId = GroupPartBranchContract[j].InChargeId;
                    HeadDTO.ShipToAddressId = GroupPartBranchContract[j].ShipToAddressId;
                    HeadDTO.TaxTransactionTypeId = GroupPartBranchContract[j].TaxTransactionTypeId;
                    HeadDTO.DutyTransactionTypeId = GroupPartBranchContract[j].DutyTransactionTypeId;
                    HeadDTO.PaymentTermId = GroupPartBranchContract[j].PaymentTermId;
                    HeadDTO.TermsSetId = GroupPartBranchContract[j].TermsSetId;
                    ListMMHeadDTO.Add(HeadDTO);
                }



                for (int i = 0; i < ListMMHeadDTO.Count; i++)
                {
                    // Acts as a placeholder; if no detail matches, this empty head is what gets
                    // totalled and checked below.
                    MMHeadDTO HeadDTOForMMHead = new MMHeadDTO();

                    List<MMDetailDTO> ListMMDetailDTO1 =
                      new List<MMDetailDTO>();
                    // Every head receives the same header charge list instance and the template id
                    // whenever the template had rows.
                    if (ListMMChargesDTO.Count > 0)
                    {
                        ListMMHeadDTO[i].MMChargesArray = ListMMChargesDTO;
                        ListMMHeadDTO[i].MMHeadDocumentChargesId = chargeHeaderId;
                    }

                    // Totals are summed as decimal and converted back to double only when stored
                    // on the head.
                    decimal TotQty = 0;
                    decimal TotBasic = 0;
                    decimal TotNet = 0;
                    decimal TotGross = 0;
                    decimal TotPlus = 0;
                    decimal TotMinus = 0;

                    // For a separate bill head, every separate bill detail of the same party
                    // branch goes onto it, so one invoice covers all of that branch's separate
                    // bill lines.
                    if (ListMMHeadDTO[i].MMHeadIsSeparateBill == 1)
                    {
                        for (int j = 0; j < ListMMDetailDTO.Count; j++)
                        {

                            // Index j points at both the detail and its source row, so the row's
                            // flag can be checked for the detail. Every separate detail of the
                            // head's branch is collected.
                            if (ListMMHeadDTO[i].PartyBranchId ==
                                ListMMDetailDTO[j].DocumentPartyBranchId &&
                                IListContractTempDTO[j].IsSeparateBill == 1)
                            {
                                ListMMDetailDTO1.Add(ListMMDetailDTO[j]);
                                // HeadDTOForMMHead becomes the very object stored in
                                // ListMMHeadDTO, so every later change to it also changes that
                                // list entry.
                                HeadDTOForMMHead =
                                    ListMMHeadDTO[i];
                            }
                        }
                        // If nothing matched, the empty list goes onto the placeholder head
                        // instead.
                        HeadDTOForMMHead.MMDetailArray = ListMMDetailDTO1;
                    }
                    else if (ListMMHeadDTO[i].MMHeadIsSeparateBill == 0)
                    {
                        // For a non separate head, only the detail built from the head's own
                        // contract row goes onto it.
                        for (int j = 0; j < ListMMDetailDTO.Count; j++)
                        {

                            // Reference equality works because GroupPartBranchContract holds the
                            // same row objects as IListContractTempDTO, so exactly one row matches
                            // each non-separate head.
                            if (ReferenceEquals(GroupPartBranchContract[i], IListContractTempDTO[j]))
                            {
                                ListMMDetailDTO1 = new List<MMDetailDTO>();
                                ListMMDetailDTO1.Add(ListMMDetailDTO[j]);
                                HeadDTOForMMHead =
                                    ListMMHeadDTO[i];
                                HeadDTOForMMHead.MMDetailArray = ListMMDetailDTO1;

                            }
                        }
                    }


                    // Totals are built per detail from its quantity, basic value and charge
                    // amounts.
                    for (int j = 0; j < HeadDTOForMMHead.MMDetailArray.Count; j++)
                    {
                        TotQty +=
                            Convert.ToDecimal(HeadDTOForMMHead.MMDetailArray[j]
                                                                                 .
                                                                                     MMDetailGoodQuantity);
                        TotBasic +=
                            Convert.ToDecimal(HeadDTOForMMHead.MMDetailArray[j]
                                                                                 .
                                                                                     MMDetailItemBasicValue);

                        decimal ChargeValPlus = 0;
                        decimal ChargeValMinus = 0;
                        // Sums the plus and minus amounts of every charge on the detail, using the
                        // charge list set during detail building or the one the DTO already held.
                        for (int l = 0;
                             l < HeadDTOForMMHead.MMDetailArray[j].MMChargesArray.Count; l++)
                        {
                            ChargeValPlus +=
                                Convert.ToDecimal(HeadDTOForMMHead.MMDetailArray[j].MMChargesArray[l].MMChargesAmountPlus);
                            ChargeValMinus +=
                                Convert.ToDecimal(HeadDTOForMMHead.MMDetailArray[j].MMChargesArray[l].MMChargesAmountMinus);
                        }

                        HeadDTOForMMHead.MMDetailArray[j].MMDetailItemPlus =
                            Convert.ToDouble(ChargeValPlus);
                        HeadDTOForMMHead.MMDetailArray[j].MMDetailItemMinus =
                            Convert.ToDouble(ChargeValMinus);

                        // Gross is basic plus charges less deductions. For example, a basic of 100
                        // with a plus of 18 and a minus of 5 gives a gross of 113.
                        HeadDTOForMMHead.MMDetailArray[j].MMDetailItemGrossValue = HeadDTOForMMHead.MMDetailArray[j].MMDetailItemBasicValue + HeadDTOForMMHead.MMDetailArray[j].MMDetailItemPlus - HeadDTOForMMHead.MMDetailArray[j].MMDetailItemMinus;

                        HeadDTOForMMHead.MMDetailArray[j].MMDetailItemGrossValueFC = HeadDTOForMMHead.MMDetailArray[j].MMDetailItemGrossValue;

                        // Net is gross adjusted by the mother plus and minus amounts, which this
                        // method never sets, so net reflects whatever those fields hold on the
                        // detail.
                        HeadDTOForMMHead.MMDetailArray[j].MMDetailItemNetValue = HeadDTOForMMHead.MMDetailArray[j].MMDetailItemGrossValue + HeadDTOForMMHead.MMDetailArray[j].MMDetailItemMotherPlus - HeadDTOForMMHead.MMDetailArray[j].MMDetailItemMotherMinus;

                        HeadDTOForMMHead.MMDetailArray[j].MMDetailItemNetValueFC = HeadDTOForMMHead.MMDetailArray[j].MMDetailItemNetValue;

                        TotNet +=
                            Convert.ToDecimal(HeadDTOForMMHead.MMDetailArray[j].MMDetailItemNetValue);
                        TotGross +=
                            Convert.ToDecimal(HeadDTOForMMHead.MMDetailArray[j].MMDetailItemGrossValue);
                        TotPlus +=
                            Convert.ToDecimal(HeadDTOForMMHead.MMDetailArray[j].MMDetailItemPlus);
                        TotMinus +=
                            Convert.ToDecimal(HeadDTOForMMHead.MMDetailArray[j].MMDetailItemMinus);
                    }

                    // Head totals are the sums over this head's details; the FC totals take the
                    // same values as the base totals.
                    HeadDTOForMMHead.MMHeadTotalItemAmountPlus = Convert.ToDouble(TotPlus);
                    HeadDTOForMMHead.MMHeadTotalItemAmountMinus = Convert.ToDouble(TotMinus);
                    HeadDTOForMMHead.MMHeadTotalQuantity = Convert.ToDouble(TotQty);


                    HeadDTOForMMHead.MMHeadTotalItemBasicValue = Convert.ToDouble(TotBasic);
                    HeadDTOForMMHead.MMHeadTotalItemBasicValueFC = Convert.ToDouble(TotBasic);
                    HeadDTOForMMHead.MMHeadTotalItemGrossValue = Convert.ToDouble(TotGross);
                    HeadDTOForMMHead.MMHeadTotalItemGrossValueFC = Convert.ToDouble(TotGross);
                    HeadDTOForMMHead.MMHeadTotalNetValue = Convert.ToDouble(TotNet);
                    HeadDTOForMMHead.MMHeadTotalNetValueFC = Convert.ToDouble(TotNet);

                    // Type, unit, period, status, version and store are applied uniformly to every
                    // head, and ship-to party and branch mirror the billed party.
                    HeadDTOForMMHead.BizTransactionTypeId = BizTransactionTypeId;
                    HeadDTOForMMHead.OUId = LoginDTO.WorkOUId;
                    HeadDTOForMMHead.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                    HeadDTOForMMHead.MMHeadStatus = Convert.ToByte(1);
                    HeadDTOForMMHead.MMHeadVersion = Convert.ToInt16(1);
                    HeadDTOForMMHead.StoreId = MMBillingStoreId;
                    HeadDTOForMMHead.ShipToPartyId = HeadDTOForMMHead.PartyId;
                    HeadDTOForMMHead.ShipToPartyBranchId = HeadDTOForMMHead.PartyBranchId;
                    HeadDTOForMMHead.FromStoreId = MMBillingStoreId;
                    // The transaction type's currency replaces the currency copied from the
                    // contract row, and the conversion is reset to 1.
                    HeadDTOForMMHead.CurrencyId = CurrencyId;
                    HeadDTOForMMHead.MMHeadCurrencyConversion = 1;
                    // The period strings are joined as given; with no period criteria, the remark
                    // ends in "From : To ".
                    HeadDTOForMMHead.MMHeadRemarks = "For the Period From :" + PeriodFromDate + " To " + PeriodToDate;
                    // The charge header library runs only when a template id exists, and its
                    // returned object replaces the head from here on.
                    if (chargeHeaderId != -1)
                    {
                        HeadDTOForMMHead = iMMHeadLib.AssignValueToChargeHeaderForAsync(HeadDTOForMMHead, LoginDTO, iGenericLazyLoadingFrameDAL);
                    }

                    // Heads whose PartyId is -1 are dropped and never saved or given vouchers.
                    if (HeadDTOForMMHead.PartyId != -1)
                        ListMMHeadDTOFinal.Add(HeadDTOForMMHead);

                }


                // Vouchers are built only for posting type 0. That value can only come from a
                // found transaction type row, so the DAL used for the account lookup below is set.
                if (StoreProductType == 0)
                {
                    if (ListMMHeadDTOFinal.Count != 0)
                    {
                        // A new voucher object is created for each head.
                        for (int i = 0; i < ListMMHeadDTOFinal.Count; i++)
                        {
                            // The voucher takes its type from the head, its voucher, reference and
                            // valid-till dates from the head date, and its unit and period from
                            // the login.
                            VoucherDTO voucherDTO = new VoucherDTO();
                            voucherDTO.BizTransactionTypeId = ListMMHeadDTOFinal[i].BizTransactionTypeId;
                            voucherDTO.VoucherVoucherNumber = "";
                            voucherDTO.OrganizationUnitId = LoginDTO.WorkOUId;
                            voucherDTO.VoucherVoucherDate = ListMMHeadDTOFinal[i].MMHeadDate;
                            voucherDTO.VoucherReferenceDate = ListMMHeadDTOFinal[i].MMHeadDate;
                            voucherDTO.VoucherValidTillDate = ListMMHeadDTOFinal[i].MMHeadDate;
                            voucherDTO.PeriodId = LoginDTO.WorkPeriodId;

                            // The first voucher line posts the head's total basic value, not its
                            // gross or net, against the party id used as the account id, with
                            // detail type 0.
                            VoucherDetailDTO voucherDetailDTO = new VoucherDetailDTO();
                            voucherDetailDTO.VoucherAccountId =
                                ListMMHeadDTOFinal[i].PartyId;
                            voucherDetailDTO.VoucherDetailAmount =
                                ListMMHeadDTOFinal[i].MMHeadTotalItemBasicValue;
                            voucherDetailDTO.VoucherDetailAmountFC =
                                ListMMHeadDTOFinal[i].MMHeadTotalItemBasicValue;
                            voucherDetailDTO.VoucherDetailDetailType = 0;

                            Account AccountPoco = iGenericLazyLoadingFrameDAL.Get<Account>(ListMMHeadDTOFinal[i].PartyId, LoginDTO, null);

                            // A bill allocation is added only when the party's account uses bill
                            // allocation, and it carries the head's reference number as both its
                            // detail and reference number.
                            if (AccountPoco.BillAllocationType != 0)
                            {
                                string BillNUmber = ListMMHeadDTOFinal[i].MMHeadReferenceNumber;
                                VoucherBillAllocationDTO VoucherBillAllocationDTO = new VoucherBillAllocationDTO();
                                VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber =
                                    BillNUmber;
                                VoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber =
                                    BillNUmber;
                                VoucherBillAllocationDTO.VoucherBillAllocationDetailNumber =
                                    ListMMHeadDTOFinal[i].MMHeadReferenceNumber;
                                VoucherBillAllocationDTO.VoucherBillAllocationFullAmount =
                                     voucherDetailDTO.VoucherDetailAmountFC;
                                VoucherBillAllocationDTO.VoucherBillAllocationAllocatedAmount =
                                     voucherDetailDTO.VoucherDetailAmountFC;
                                VoucherBillAllocationDTO.VoucherBillAllocationDetailDate =
                                    voucherDTO.VoucherVoucherDate;
                                // Formatting as "yyyy-MM-dd" and parsing back yields today's date
                                // with the time of day removed.
                                VoucherBillAllocationDTO.VoucherBillAllocationDueDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                VoucherBillAllocationDTO.VoucherBillAllocationPlanDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                VoucherBillAllocationDTO.VoucherBillAllocationReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                                VoucherBillAllocationDTO.CurrencyId = ListMMHeadDTOFinal[i].CurrencyId;
                                VoucherBillAllocationDTO.InChargeId = ListMMHeadDTOFinal[i].InchargeId;
                                VoucherBillAllocationDTO.RouteId = ListMMHeadDTOFinal[i].RouteId;

                                VoucherBillAllocationDTO.PriceCategoryId = -1;

                                voucherDetailDTO.VoucherBillAllocationArray.Add(VoucherBillAllocationDTO);
                            }
                            voucherDTO.VoucherDetailArray.Add(voucherDetailDTO);


                            // The second line, detail type 1, posts the same basic total against
                            // the first detail's account; a head without details leaves that
                            // account id at the DTO's default.
                            VoucherDetailDTO voucherDetailDTO1 = new VoucherDetailDTO();
                            if (ListMMHeadDTOFinal[i].MMDetailArray.Count != 0)
                            {
                                voucherDetailDTO1.VoucherAccountId =
                                    ListMMHeadDTOFinal[i].MMDetailArray[0].AccountId;
                            }
                            voucherDetailDTO1.VoucherDetailAmount =
                                ListMMHeadDTOFinal[i].MMHeadTotalItemBasicValue;
                            voucherDetailDTO1.VoucherDetailAmountFC =
                                ListMMHeadDTOFinal[i].MMHeadTotalItemBasicValue;
                            voucherDetailDTO1.VoucherDetailDetailType = 1;

                            voucherDTO.VoucherDetailArray.Add(voucherDetailDTO1);
                            // The voucher is attached to the head and IsAccountPosting is set to 0
                            // before the head is saved.
                            ListMMHeadDTOFinal[i].VoucherDTO = voucherDTO;
                            ListMMHeadDTOFinal[i].IsAccountPosting = 0;
                        }
                    }
                }

                // Pending lookup work is committed before the heads are saved; when no transaction
                // type id was given there is no DAL and nothing is committed.
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Commit();
                }


                // Collects each Save result, separated by spaces, and this text becomes the body
                // of the result mail.
                string MailIDSS = "";
                if (ListMMHeadDTOFinal.Count != 0)
                {
                    try
                    {
                        // The first exception thrown by Save stops the loop, so the remaining
                        // heads are not attempted. Its messages are appended to the mail text
                        // instead of propagating, so the run still logs success and returns true.
                        for (int i = 0; i < ListMMHeadDTOFinal.Count; i++)
                        {
                            string str = Save(ListMMHeadDTOFinal[i], LoginDTO, null, false, -1, 0);
                            MailIDSS = MailIDSS + " " + str;
                        }

                    }
                    catch (Exception e)
                    {
                        if (e.InnerException != null)
                        {
                            MailIDSS = MailIDSS + " " + e.InnerException.Message;
                        }

                        MailIDSS = MailIDSS + " " + e.Message;

                    }
                }

                // A fresh DAL writes the success event log, separate from the one used for the
                // lookups.
                iGenericLazyLoadingFrameDAL =
                   new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO EventLogDTO =
               iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generated Successfully..",
                       "", -1, LoginDTO.UserId, "", "", "Invoice Generated Successfully", LoginDTO.MachineIP, -1399999705,
                       -1, -1, -1, -1, LoginDTO.WorkOUId,
                       LoginDTO);
                EventLog EventLogPOCO = iCommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                iGenericLazyLoadingFrameDAL.SaveWithoutEvent(EventLogPOCO, LoginDTO);

                // The result mail carries the collected Save results or the error messages.
                iCommonFunctionFrameDAL.GenerateMail(LoginDTO, "Invoice Generated>>", -1399999705, null, MailIDSS, "",
                       "");

                return true;
            }
            catch (Exception e)
            {
                // Pending lookup work is rolled back only when the DAL was created.
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }

                // A new DAL is opened with loginDTO2, because LoginDTO is scoped to the try block;
                // if the request itself could not be read, this is the empty login created at the
                // start.
                iGenericLazyLoadingFrameDAL =
                   new GenericNhibernateLazyLoadingFrameDAL(loginDTO2, false, false);
                EventLogDTO EventLogDTO = new EventLogDTO();

                // The inner exception's message is preferred for the log text; the outer message
                // is used only when there is no inner exception.
                if (e.InnerException != null)
                {
                    EventLogDTO =
                  iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generation failed to complete "
                      + " due to " + e.InnerException.Message,
                          "", -1, loginDTO2.UserId, "", "", "Invoice Generation failed to complete", loginDTO2.MachineIP, -1399999705,
                          -1, -1, -1, -1, loginDTO2.WorkOUId,
                          loginDTO2);
                }
                else
                {
                    EventLogDTO =
                 iFillFrameDLLEventLogDTO.FillEventLog("Invoice Generation failed to complete "
                     + " due to " + e.Message,
                         "", -1, loginDTO2.UserId, "", "", "Invoice Generation failed to complete", loginDTO2.MachineIP, -1399999705,
                         -1, -1, -1, -1, loginDTO2.WorkOUId,
                         loginDTO2);
                }

                // The failure log is saved and committed on its own DAL, apart from the
                // rolled-back work.
                EventLog EventLogPOCO = iCommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                iGenericLazyLoadingFrameDAL.SaveWithoutEvent(EventLogPOCO, loginDTO2);
                iGenericLazyLoadingFrameDAL.Commit();

                GenerateMail(loginDTO2, "Invoice Generation failed to complete"
                         + " failed to complete", -1399999705, e);

                // After logging and mailing, the exception is rethrown so the caller still sees
                // the failure.
                throw e;
            }
            finally
            {
                // Clears the local references on both the success and the failure path.
                loginDTO2 = null;
                iGenericLazyLoadingFrameDAL = null;
                iMMHeadDAL = null;
                iCommonFunctionFrameDAL = null;
                iFillFrameDLLEventLogDTO = null;
            }
        }
    }
}
