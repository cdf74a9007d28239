/*
 * Works out the charge values on each detail line of an MMHeadDTO, and posts item-party records
 * for the document in the background. AssignChargeInputValue fills each charge's input value in
 * two passes. The first pass reads item-party charges effective on the head date, and the second
 * reads duty-table add-on columns, which override the first. It then calls AssignValueToCharge,
 * which evaluates each charge formula, converts the result with the party branch exchange rate and
 * rolls up plus and minus totals per line and for the head. ItemPartyPostingAsync starts one
 * AsyncFunc stage, and that stage starts a second one that runs ItemPartyAsynchProcess, so the
 * caller gets true before any item-party record is read or saved. Both completion handlers only
 * write log entries.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.Poco.Formula;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using TalraVia.CustomCode.ItemParty;
using TalraVia.DTO.ItemParty;
using TalraVia.Poco;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary>
        /// Changes and returns the same MMHeadDTO instance. GenericDal has no null check here or in
        /// AssignValueToCharge, so passing the default null ends in a NullReferenceException even
        /// when there are no detail lines.
        /// </summary>
        private MMHeadDTO AssignChargeInputValue(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL commonFuncDto = new CommonFunctionFrameDAL();
            try
            {
                #region Assign Old Charges and ItemParty Charges
                // First pass, one item-party query per detail line, filtered by the head PartyId,
                // the line ItemId and the head date. A charge whose FormulaId matches a loaded
                // charge takes that charge's InputValue. A charge with no match keeps the input
                // value it came in with.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    int itemid = MMHeadDTO.MMDetailArray[i].ItemId;

                    // The placeholders are filled in by ChangedByNamedParam before execution.
                    // Because ':fromdate' sits inside quotes, the formatted date enters the text
                    // as a string literal and is compared with BETWEEN against the detail's
                    // EffectiveFrom and EffectiveTo.
                    string itemPartyCharges = @"select itempartycharges as ItemPartyCharges
             from 
                ItemPartyCharges itempartycharges
             where 1=1
                 and itempartycharges.ItemPartyDetail.ItemParty.Party.Id=:partyid
                 and itempartycharges.ItemPartyDetail.ItemParty.Item.Id=:itemid                
                 and ':fromdate' between itempartycharges.ItemPartyDetail.EffectiveFrom and itempartycharges.ItemPartyDetail.EffectiveTo 
";
                    // Names and values are matched by position, so these two arrays must keep the
                    // same order and length.
                    string[] itemPartyParam = { "partyid","itemid","fromdate" };
                    // The dd-MMM-yyyy pattern takes its month abbreviation from the current
                    // culture, and the database must accept that text as a date.
                    object[] itemPartyParamValue = { MMHeadDTO.PartyId, itemid ,String.Format("{0:dd-MMM-yyyy}", MMHeadDTO.MMHeadDate)};
                    itemPartyCharges = commonFuncDto.ChangedByNamedParam(itemPartyCharges, itemPartyParam, itemPartyParamValue);

                    // The cast needs the DAL to hand back a List<ItemPartyCharges>; any other
                    // IList implementation throws InvalidCastException here.
                    List<ItemPartyCharges> itemPartyChargesList = (List<ItemPartyCharges>)GenericDal.GetGenericCriteriaLoadQuery<ItemPartyCharges>(itemPartyCharges, LoginDTO);

                    for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; j++)
                    {
                        // The lambda reads Charges.Formula.Id, so every loaded charge needs a
                        // Formula. When several charges match, the one first in list order wins.
                        List<ItemPartyCharges> itemPartyChargesCheckList = itemPartyChargesList.FindAll(Charges => Charges.Formula.Id == MMHeadDTO.MMDetailArray[i].MMChargesArray[j].FormulaId);
                        if (itemPartyChargesCheckList.Count > 0)
                        {
                            MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesInputValue = itemPartyChargesCheckList[0].InputValue;
                        }
                    }
                }

                // The second pass runs only after the first has finished for every line, so a
                // value found in the duty table replaces the item-party value set above. Each
                // charge costs up to two queries: one finds which add-on column feeds the charge,
                // the other reads that column.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    int itemid = MMHeadDTO.MMDetailArray[i].ItemId;
                    for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; j++)
                    {
                        #region Find Input Source From DutTable

                        // Joins the item's GST duty table to its detail rows for the head
                        // TaxTransactionTypeId. It keeps only charge details whose input type is
                        // 'DutyTable' and whose INPUTDATAFIELDID is not -1, and returns the add-on
                        // FIELDNAME as ChargeName.
                        String dutyCharges = @"select
            c.FIELDNAME as ChargeName 
            from
            MITEM item, MDUTYTABLE a, MDUTYTABLEDETAIL b,MADDONFIELDS c,MCHARGEDETAIL d,MDUTYTABLEDETAILADDON e 
            where item.GSTTABLEID=a.DUTYTABLEID 
            and   a.DUTYTABLEID=b.DUTYTABLEID 
            and   d.INPUTDATAFIELDID<>-1
            and   d.INPUTDATAFIELDTYPE='DutyTable' 
            and   item.ITEMID=:itemid 
            and   b.TRANSACTIONTYPEID=:transactiontypeid 
            and   d.INPUTDATAFIELDID=c.ADDONFIELDID 
            and  b.DUTYTABLEDETAILID=e.DUTYTABLEDETAILID 
            and   d.CHARGEDETAILID= :chargedetailid 
";
                        String[] dutyParam ={ "itemid", "transactiontypeid", "chargedetailid"};
                        object[] dutyParamValue ={ MMHeadDTO.MMDetailArray[i].ItemId, MMHeadDTO.TaxTransactionTypeId, MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailId };
                        dutyCharges = commonFuncDto.ChangedByNamedParam(dutyCharges, dutyParam, dutyParamValue);

                        IList<TalraVia.DTO.Charge.ChargeDTO> dutyChargesNamesObject = GenericDal.ExceuteSelectQuery<TalraVia.DTO.Charge.ChargeDTO>(
                                                                                dutyCharges, LoginDTO);
                        // An empty result means the charge has no duty-table source, so its input
                        // value stays as the first pass left it.
                        if (dutyChargesNamesObject.Count > 0)
                        {
                            // The :addondname placeholder after "e." is replaced by the column
                            // name found above, so the selected column changes from charge to
                            // charge while the joins stay the same.
                            String dutyValue = @"select 
          e.:addondname
          from 
          MITEM item, MDUTYTABLE a, MDUTYTABLEDETAIL b,MADDONFIELDS c,MCHARGEDETAIL d,MDUTYTABLEDETAILADDON e
          where item.GSTTABLEID=a.DUTYTABLEID
          and   a.DUTYTABLEID=b.DUTYTABLEID
          and   d.INPUTDATAFIELDID<>-1 
          and   d.INPUTDATAFIELDTYPE='DutyTable'
          and   item.ITEMID=:itemid
          and   b.TRANSACTIONTYPEID=:transactiontypeid
          and   d.INPUTDATAFIELDID=c.ADDONFIELDID
          and  b.DUTYTABLEDETAILID=e.DUTYTABLEDETAILID
          and   d.CHARGEDETAILID= :chargedetailid 
";
                            String[] tempdutyParam ={ "itemid", "transactiontypeid", "chargedetailid", "addondname" };
                            object[] tempdutyParamValue ={ MMHeadDTO.MMDetailArray[i].ItemId, MMHeadDTO.TaxTransactionTypeId, 
                                                          MMHeadDTO.MMDetailArray[i].MMChargesArray[j].ChargeDetailId, 
                                                         dutyChargesNamesObject[0].ChargeName };
                            dutyValue = commonFuncDto.ChangedByNamedParam(dutyValue, tempdutyParam, tempdutyParamValue);
                            IList dutyValueObject = GenericDal.ExceuteSelectQuery(dutyValue, LoginDTO);

                            if (dutyValueObject.Count > 0)
                            {
                                MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesInputValue = Convert.ToDouble(dutyValueObject[0]);
                            }
                        }
                        #endregion
                    }
                }
                #endregion

                // This call must come after both passes, because the formulas read the
                // {Name_Input} values those passes set.
                MMHeadDTO = AssignValueToCharge(MMHeadDTO, LoginDTO, GenericDal);

                return MMHeadDTO;
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFuncDto = null;
            }
        }

        /// <summary>
        /// Evaluates every charge of every line in list order, scales it by one exchange rate for
        /// the whole document, and writes the charge amounts, the line totals and the head totals.
        /// roundOff 2 is passed to every TruncateDecimal call.
        /// </summary>
        private MMHeadDTO AssignValueToCharge(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL commonFuncDto = new CommonFunctionFrameDAL();
            try
            {
                #region Get Conversion Rate For Charges

                // The base currency is the currency of the login's working organization unit.
                OrganizationUnit currentOuId = GenericDal.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO);
                int partyCurrencyId = -1;
                // The rate stays 1 when PartyBranchId is -1 or when no exchange row qualifies, so
                // the amounts then equal the raw formula results.
                double conversionRate = 1;
                int baseCurrencyId = currentOuId.Currency.Id;
                int roundOff = 2;
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    PartyBranch pBranch = GenericDal.Get<PartyBranch>(MMHeadDTO.PartyBranchId, LoginDTO);
                    partyCurrencyId = pBranch.Currency.Id;

                    // The rows are sorted by ExchangeDate descending, so the first one is the
                    // latest rate dated on or before the head date for this base and party
                    // currency pair.
                    string exchangeRateQry = @"select 
            exchange.ConversionRate as ConversionRate 
            from 
            Exchange exchange 
            where exchange.BaseCurrency.Id=:basecurrencyid
            and exchange.Currency.Id=:currencyid
            and exchange.ExchangeDate<=':docdate' order by exchange.ExchangeDate desc 
";
                    string[] exchangeParam = { "basecurrencyid", "currencyid", "docdate" };
                    object[] exchangeParamValue = { baseCurrencyId, partyCurrencyId, String.Format("{0:dd-MMM-yyyy}", MMHeadDTO.MMHeadDate) };
                    exchangeRateQry = commonFuncDto.ChangedByNamedParam(exchangeRateQry, exchangeParam, exchangeParamValue);

                    IList<Exchange> exchangeList = GenericDal.GetDistinctFieldsFromEachTableQuery<Exchange>(exchangeRateQry, 1, LoginDTO);
                    if (exchangeList.Count > 0)
                    {
                        conversionRate = exchangeList[0].ConversionRate;
                    }
                }
                #endregion

                // The head accumulators run across all lines. The FC pair adds up raw formula
                // results, while the other pair adds up amounts already multiplied by
                // conversionRate.
                double headTotalItemAmountPlus, headTotalItemAmountMinus, headTotalItemAmountPlusFC, headTotalItemAmountMinusFC;
                headTotalItemAmountPlus = Convert.ToDouble(0);
                headTotalItemAmountMinus = Convert.ToDouble(0);
                headTotalItemAmountPlusFC = Convert.ToDouble(0);
                headTotalItemAmountMinusFC = Convert.ToDouble(0);

                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {

                    double itmAmountPlus = 0, itmAmountMinus = 0, itmAmountPlusFC = 0, itmAmountMinusFC = 0;
                    List<MMChargesDTO> MMChargesAdjustedArray;
                    // The charges are worked through the List returned by ConvertILisTToList, and
                    // that list is assigned back to the line once all its charges are done.
                    MMChargesAdjustedArray = commonFuncDto.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMDetailArray[i].MMChargesArray);

                    for (int j = 0; j < MMChargesAdjustedArray.Count; j++)
                    {
                        // The charge's own FormulaExpression is the default. For the Formula input
                        // type with a FormualBasedFormulaId other than -1, the Expression of that
                        // Formula record is used instead.
                        string FormulaToCalculate = MMChargesAdjustedArray[j].FormulaExpression;
                        // Assigned Formula To Get Value
                        if (MMChargesAdjustedArray[j].InputDataFieldType == "Formula")
                        {
                            #region InputSource
                            if (MMChargesAdjustedArray[j].FormualBasedFormulaId != -1)
                            {
                                Formula formulaObj = GenericDal.Get<Formula>(MMChargesAdjustedArray[j].FormualBasedFormulaId, LoginDTO);
                                FormulaToCalculate = formulaObj.Expression;
                            }
                            #endregion
                        }
                        // Doubled braces are collapsed first so that tokens written as
                        // {{Name_Input}} match the single-brace patterns below.
                        FormulaToCalculate = FormulaToCalculate.Replace("{{", "{");
                        FormulaToCalculate = FormulaToCalculate.Replace("}}", "}");
                        // Every charge's tokens are replaced, the current charge's own tokens
                        // included. Since charges are handled in order, {Name_Calc} of an earlier
                        // charge holds the value computed in this call, while a later charge's
                        // token still holds its incoming value. For example, if charge A was just
                        // computed as 20, the text "{A_Calc}*0.1" becomes "20*0.1".
                        for (int n = 0; n < MMChargesAdjustedArray.Count; n++)
                        {
                            string chargeNameInput = "{" + MMChargesAdjustedArray[n].FormulaName + "_Input}";
                            FormulaToCalculate = FormulaToCalculate.Replace(chargeNameInput, MMChargesAdjustedArray[n].MMChargesInputValue + "");
                            FormulaToCalculate = FormulaToCalculate.Replace("{" + MMChargesAdjustedArray[n].FormulaName + "_Calc}", MMChargesAdjustedArray[n].MMChargesCalculatedValue + "");
                        }

                        // The evaluator receives the line's Quantity, its Rate and Value =
                        // quantity × rate alongside the formula text; for example, quantity 4 and
                        // rate 2.5 give Value 10.
                        ExpressionDTO expressionObject = new ExpressionDTO();
                        expressionObject.Quantity = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity);
                        expressionObject.Rate = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
                        expressionObject.Value = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) * Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
                        var tempobject = Convert.ToDouble(commonFuncDto.EvaluateExpression(expressionObject, FormulaToCalculate));
                        // Assigned The Value

                        if (MMChargesAdjustedArray[j].ChargeDetailOperationType == 0)
                        {
                            //Type Addition
                            MMChargesAdjustedArray[j].MMChargesCalculatedValue = commonFuncDto.TruncateDecimal(Convert.ToDouble(tempobject) * conversionRate, roundOff);
                            // Addition: the converted result goes into both the calculated value
                            // and AmountPlus, and AmountMinus is zeroed. For example, a result of
                            // 10 at rate 2 stores 20 there, while the FC totals grow by the
                            // unconverted 10.
                            MMChargesAdjustedArray[j].MMChargesAmountPlus = commonFuncDto.TruncateDecimal(Convert.ToDouble(tempobject) * conversionRate, roundOff);

                            itmAmountPlusFC = commonFuncDto.TruncateDecimal(itmAmountPlusFC + Convert.ToDouble(tempobject), roundOff);
                            headTotalItemAmountPlusFC = commonFuncDto.TruncateDecimal(headTotalItemAmountPlusFC + Convert.ToDouble(tempobject), roundOff);

                            MMChargesAdjustedArray[j].MMChargesAmountMinus = 0;
                            MMChargesAdjustedArray[j].MMChargesFCCalculatedValue = commonFuncDto.TruncateDecimal(Convert.ToDouble(tempobject) * conversionRate, roundOff);
                        }
                        else if (MMChargesAdjustedArray[j].ChargeDetailOperationType == 1)
                        {
                            //Type Substraction
                            MMChargesAdjustedArray[j].MMChargesCalculatedValue = commonFuncDto.TruncateDecimal(Convert.ToDouble(tempobject) * conversionRate, roundOff);
                            // Subtraction mirrors addition: the converted result goes into
                            // AmountMinus, AmountPlus is zeroed and the FC minus totals take the
                            // unconverted result.
                            MMChargesAdjustedArray[j].MMChargesAmountMinus = commonFuncDto.TruncateDecimal(Convert.ToDouble(tempobject) * conversionRate, roundOff);

                            itmAmountMinusFC = commonFuncDto.TruncateDecimal(itmAmountMinusFC + Convert.ToDouble(tempobject), roundOff);
                            headTotalItemAmountMinusFC = commonFuncDto.TruncateDecimal(headTotalItemAmountMinusFC + Convert.ToDouble(tempobject), roundOff);

                            MMChargesAdjustedArray[j].MMChargesAmountPlus = 0;
                            MMChargesAdjustedArray[j].MMChargesFCCalculatedValue = commonFuncDto.TruncateDecimal(Convert.ToDouble(tempobject) * conversionRate, roundOff);
                        }
                        else
                        {
                            //Type Neutral
                            MMChargesAdjustedArray[j].MMChargesCalculatedValue = commonFuncDto.TruncateDecimal(Convert.ToDouble(tempobject) * conversionRate, roundOff);
                            // Neutral charges do not set AmountPlus or AmountMinus, so whatever
                            // values the charge already carried are still added into the totals
                            // below.
                            MMChargesAdjustedArray[j].MMChargesFCCalculatedValue = MMChargesAdjustedArray[j].MMChargesCalculatedValue;
                        }

                        // The line totals use the converted plus and minus amounts and restart for
                        // each line; the head totals carry on across lines.
                        itmAmountPlus = commonFuncDto.TruncateDecimal(itmAmountPlus + MMChargesAdjustedArray[j].MMChargesAmountPlus, roundOff);
                        itmAmountMinus = commonFuncDto.TruncateDecimal(itmAmountMinus + MMChargesAdjustedArray[j].MMChargesAmountMinus, roundOff);

                        headTotalItemAmountPlus = commonFuncDto.TruncateDecimal(headTotalItemAmountPlus + MMChargesAdjustedArray[j].MMChargesAmountPlus, roundOff);
                        headTotalItemAmountMinus = commonFuncDto.TruncateDecimal(headTotalItemAmountMinus + MMChargesAdjustedArray[j].MMChargesAmountMinus, roundOff);

                        if (MMChargesAdjustedArray[j].InputDataFieldType == "Formula")
                        {
                            // Overwriting the input with the unconverted result means later
                            // charges on this line see the new value when their {Name_Input}
                            // tokens are replaced.
                            MMChargesAdjustedArray[j].MMChargesInputValue = Convert.ToDouble(tempobject);
                        }
                    }

                    MMHeadDTO.MMDetailArray[i].MMChargesArray = MMChargesAdjustedArray;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemPlus = (Double)itmAmountPlus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemMinus = (Double)itmAmountMinus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountPlusFC = (Double)itmAmountPlusFC;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountMinusFC = (Double)itmAmountMinusFC;
                    // Net value uses MMDetailGoodQuantity, not the transaction quantity used for
                    // Value above, times rate and conversion, plus charges minus deductions. For
                    // example, good quantity 4, rate 2.5, rate 1, plus 3 and minus 1 give 12.
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue = commonFuncDto.TruncateDecimal(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity * MMHeadDTO.MMDetailArray[i].MMDetailRate * conversionRate + itmAmountPlus - itmAmountMinus, roundOff);
                    // Gross value builds on MMDetailItemBasicValue as it came in, with no
                    // conversion or truncation applied here.
                    MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue = MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue + itmAmountPlus - itmAmountMinus;
                }

                // The head totals are replaced rather than added to, so running this again on the
                // same DTO does not double them.
                MMHeadDTO.MMHeadTotalItemAmountPlus = headTotalItemAmountPlus;
                MMHeadDTO.MMHeadTotalItemAmountMinus = headTotalItemAmountMinus;
                MMHeadDTO.MMHeadTotalItemAmountPlusFC = headTotalItemAmountPlusFC;
                MMHeadDTO.MMHeadTotalItemAmountMinusFC = headTotalItemAmountMinusFC;

                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFuncDto = null;
            }
        }


        /// <summary>
        /// Returns true once the first stage has been invoked, before any item-party work is done.
        /// The handler logs e.Error when it is set, so failures inside the stages are not returned
        /// to this caller.
        /// </summary>
        public bool ItemPartyPostingAsync(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            LoggingDTO loggingDtoObject = new LoggingDTO();
            try
            {
                // The Completed handler is attached before InvokeAsync so that the first stage's
                // completion is always logged.
                AsyncFunc<MMHeadItemPartyAsyncDTO, bool> taskReboot = new AsyncFunc<MMHeadItemPartyAsyncDTO, bool>(ItemPartyPostingAsyncPostingAsync);
                taskReboot.Completed += getresultItemPartyPosting_Completed;
                loggingDtoObject.Write("Calling ItemParty Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Trace);
                MMHeadItemPartyAsyncDTO taskObj = new MMHeadItemPartyAsyncDTO();
                taskObj.MMHeadDTO = MMHeadDTO;
                taskObj.LoginDTO = LoginDTO;
                taskReboot.InvokeAsync(taskObj);
                loggingDtoObject.Write("Called ItemParty Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Trace);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                loggingDtoObject = null;
            }
        }

        /// <summary>
        /// Runs in the first stage and only starts the second stage, so this stage finishes once
        /// the item-party processing has been started, not when it is done.
        /// </summary>
        private bool ItemPartyPostingAsyncPostingAsync(MMHeadItemPartyAsyncDTO MMHeadItemPartyAsyncDTO)
        {
            try
            {
                ItemPartyAsyncSave(MMHeadItemPartyAsyncDTO);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handles the first stage: it logs the error message, a cancellation, or a finish trace.
        /// The finish trace means only that the second stage was started.
        /// </summary>
        void getresultItemPartyPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO loggingDtoObject = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    loggingDtoObject.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    loggingDtoObject.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Trace);
                }
                else
                {
                    loggingDtoObject.Write("ItemPartyPosting  Finished>>", FrameworkEnumDTO.LogLevel.Trace);
                }
            }
            catch (Exception ex)
            {
                loggingDtoObject.Write(ex.Message, FrameworkEnumDTO.LogLevel.Trace);
                throw ex;
            }
            finally
            {
                loggingDtoObject = null;
            }
        }

        /// <summary>
        /// Starts the second AsyncFunc stage on the same MMHeadItemPartyAsyncDTO; its outcome is
        /// logged by getresultItemPartyAsyncSave_Completed.
        /// </summary>
        private bool ItemPartyAsyncSave(MMHeadItemPartyAsyncDTO MMHeadItemPartyAsyncDTO)
        {
            LoggingDTO loggingDtoObject = new LoggingDTO();
            try
            {
                AsyncFunc<MMHeadItemPartyAsyncDTO, bool> taskReboot = new AsyncFunc<MMHeadItemPartyAsyncDTO, bool>(ItemPartyAsynchProcess);
                taskReboot.Completed += getresultItemPartyAsyncSave_Completed;
                loggingDtoObject.Write("Calling List ItemParty Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Trace);
                taskReboot.InvokeAsync(MMHeadItemPartyAsyncDTO);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                loggingDtoObject = null;
            }
        }

        /// <summary>
        /// For each detail line, looks up item-party records by party, SKU, item and IPType. If the
        /// first record's first detail starts on the head date, that detail is updated and saved.
        /// Otherwise a new detail built by FormingItemPartyDtos is added to the newest record, or
        /// new records are saved when none exist.
        /// </summary>
        private bool ItemPartyAsynchProcess(MMHeadItemPartyAsyncDTO MMHeadItemPartyAsyncDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                // The freshly made objects are replaced at once by the references held in the
                // async DTO, so the work runs on the caller's MMHeadDTO and LoginDTO.
                MMHeadDTO mmHeadObject = new MMHeadDTO();
                LoginDTO loginObject = new LoginDTO();
                loginObject = MMHeadItemPartyAsyncDTO.LoginDTO;
                mmHeadObject = MMHeadItemPartyAsyncDTO.MMHeadDTO;
                // UpdateItemParty value 4 skips all posting; any other value is also used as the
                // IPType filter below.
                if (mmHeadObject.UpdateItemParty != 4)
                {
                    // Both flags are declared before the line loop and are set back to 1 at the
                    // start of each line.
                    int itemPartyDetailCreate = 1, itemPartyExpire = 1;
                    List<ItemPartyDTO> itemPartyList = new List<ItemPartyDTO>();
                    for (int i = 0; i < mmHeadObject.MMDetailArray.Count; i++)
                    {
                        itemPartyDetailCreate = 1;
                        itemPartyExpire = 1;
                        itemPartyList = new List<ItemPartyDTO>();

                        List<AttributesCriteriaDTO> attributeCriteria = new List<AttributesCriteriaDTO>();
                        List<SectionCriteriaDTO> sectionCriteriaList = new List<SectionCriteriaDTO>();
                        CriteriaDTO criteriaDTO1 = new CriteriaDTO();
                        AttributesCriteriaDTO attributeCriteriaDTO = new AttributesCriteriaDTO();

                        //ItemParty Select Queries Strats
                        attributeCriteriaDTO = new AttributesCriteriaDTO();
                        // Four EqualsTo conditions joined by And, placed in one AND section:
                        // PartyId, SKUId, ItemId and IPType.
                        attributeCriteriaDTO.FieldName = "PartyId";

                        attributeCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualsTo;
                        attributeCriteriaDTO.FieldValue = mmHeadObject.PartyId;
                        attributeCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        attributeCriteria.Add(attributeCriteriaDTO);


                        attributeCriteriaDTO = new AttributesCriteriaDTO();
                        attributeCriteriaDTO.FieldName = "SKUId";
                        attributeCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualsTo;
                        attributeCriteriaDTO.FieldValue = mmHeadObject.MMDetailArray[i].SKUId;
                        attributeCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        attributeCriteria.Add(attributeCriteriaDTO);

                        attributeCriteriaDTO = new AttributesCriteriaDTO();
                        attributeCriteriaDTO.FieldName = "ItemId";
                        attributeCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualsTo;
                        attributeCriteriaDTO.FieldValue = mmHeadObject.MMDetailArray[i].ItemId;
                        attributeCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        attributeCriteria.Add(attributeCriteriaDTO);

                        attributeCriteriaDTO = new AttributesCriteriaDTO();
                        attributeCriteriaDTO.FieldName = "IPType";
                        attributeCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualsTo;
                        attributeCriteriaDTO.FieldValue = mmHeadObject.UpdateItemParty;
                        attributeCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                        attributeCriteria.Add(attributeCriteriaDTO);

                        SectionCriteriaDTO sectionCriteriaDTO = new SectionCriteriaDTO();
                        sectionCriteriaDTO.AttributesCriteriaList = attributeCriteria;
                        sectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.AND;
                        sectionCriteriaList.Add(sectionCriteriaDTO);
                        criteriaDTO1.SectionCriteriaList = sectionCriteriaList;
                        IItemPartyDAL generalFunc = new ItemPartyDAL();

                        itemPartyList = generalFunc.GetItemParty(criteriaDTO1, loginObject);



                        // Only the first detail of the first returned record is checked. The flag
                        // drops to 0 when its EffectiveFrom equals the head date exactly, which is
                        // a DateTime comparison that includes the time part.
                        if (itemPartyList.Count != 0)
                        {
                            if (itemPartyList[0].ItemPartyDetailArray.Count != 0)
                            {
                                if (itemPartyList[0].ItemPartyDetailArray[0].ItemPartyDetailEffectiveFrom == mmHeadObject.MMHeadDate)
                                {
                                    itemPartyDetailCreate = 0;
                                }
                            }
                            if (itemPartyList[0].ItemPartyDetailArray.Count != 0)
                            {
                                itemPartyExpire = 0;
                                if (itemPartyDetailCreate == 1)
                                {
                                    // A new detail is coming, so the existing one is set to end
                                    // the day before the head date.
                                    itemPartyList[0].ItemPartyDetailArray[0].ItemPartyDetailEffectiveTo = mmHeadObject.MMHeadDate.AddDays(-1);
                                }
                                if (itemPartyDetailCreate == 0)
                                {
                                    // Same-day case: the existing detail takes the line's FC rate,
                                    // basic cost and net cost, and is saved right away instead of
                                    // a new detail being added.
                                    itemPartyList[0].ItemPartyDetailArray[0].ItemPartyDetailRate = mmHeadObject.MMDetailArray[i].MMDetailRateFC;
                                    itemPartyList[0].ItemPartyDetailArray[0].ItemPartyDetailCost = mmHeadObject.MMDetailArray[i].MMDetailItemBasicCost;
                                    itemPartyList[0].ItemPartyDetailArray[0].ItemPartyDetailNetCost = mmHeadObject.MMDetailArray[i].MMDetailItemNetCost;
                                    Evrenia.MMBLL.ItemParty.IItemPartyBLL itemPartyUpdateBLL = new Evrenia.MMBLL.ItemParty.ItemPartyBLL();
                                    itemPartyUpdateBLL.SaveItemPartyFromMMHead(itemPartyList[0], loginObject);
                                }
                            }
                        }
                        itemPartyList = new List<ItemPartyDTO>();
                        // The records are read again after any save above, so the branches below
                        // work on the current stored state.
                        itemPartyList = generalFunc.GetItemParty(criteriaDTO1, loginObject);
                        IList<ItemPartyDTO> tempItemPartyList = new List<ItemPartyDTO>();

                        // No matching record exists, so each DTO formed for the line is saved as a
                        // new item-party record.
                        if (itemPartyList.Count == 0)
                        {
                            //Need to Create

                            tempItemPartyList = FormingItemPartyDtos(mmHeadObject, mmHeadObject.MMDetailArray[i], loginObject);
                            for (int j = 0; j < tempItemPartyList.Count; j++)
                            {
                                Evrenia.MMBLL.ItemParty.IItemPartyBLL generalFunction = new Evrenia.MMBLL.ItemParty.ItemPartyBLL();
                                generalFunction.SaveItemPartyFromMMHead(tempItemPartyList[j], loginObject);
                            }
                        }
                        else if (itemPartyList.Count != 0)
                        {
                            // When itemPartyDetailCreate is 0 nothing more happens for this line,
                            // because the same-day update was already saved.
                            if (itemPartyDetailCreate == 1)
                            {
                                tempItemPartyList = FormingItemPartyDtos(mmHeadObject, mmHeadObject.MMDetailArray[i], loginObject);
                                // The newest record by ItemPartyCreatedOn receives every detail
                                // from the formed DTOs with the same ItemId and PartyId, and is
                                // then saved in a single call.
                                itemPartyList = itemPartyList.OrderByDescending(o => o.ItemPartyCreatedOn).ToList();
                                for (int j = 0; j < tempItemPartyList.Count; j++)
                                {
                                    if (itemPartyList[0].ItemId == tempItemPartyList[j].ItemId && itemPartyList[0].PartyId == tempItemPartyList[j].PartyId)
                                    {
                                        for (int k = 0; k < tempItemPartyList[j].ItemPartyDetailArray.Count; k++)
                                        {
                                            itemPartyList[0].ItemPartyDetailArray.Add(tempItemPartyList[j].ItemPartyDetailArray[k]);
                                        }
                                    }
                                }
                                Evrenia.MMBLL.ItemParty.IItemPartyBLL generalFunction = new Evrenia.MMBLL.ItemParty.ItemPartyBLL();
                                string xmlitemPartyListObjData = commonFunctionFrameDALObj.SerializeJson<ItemPartyDTO>(itemPartyList[0]);
                                generalFunction.SaveItemPartyFromMMHead(itemPartyList[0], loginObject);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDALObj = null;
            }
        }

        /// <summary>
        /// Handles the second stage: it logs the error message, a cancellation, or a finish trace
        /// once ItemPartyAsynchProcess has ended.
        /// </summary>
        void getresultItemPartyAsyncSave_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO loggingDtoObject = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    loggingDtoObject.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    loggingDtoObject.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Trace);
                }
                else
                {
                    loggingDtoObject.Write("List ItemParty Finsihed>>", FrameworkEnumDTO.LogLevel.Trace);
                }
            }
            catch (Exception ex)
            {
                loggingDtoObject.Write(ex.Message, FrameworkEnumDTO.LogLevel.Trace);
                throw ex;
            }
            finally
            {
                loggingDtoObject = null;
            }
        }
    }
}
