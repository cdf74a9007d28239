/*
 * Works out the header charges for an MM document and spreads them over its detail lines, changing
 * the passed DTO in place and returning it. It first totals the detail lines, then sorts the
 * charges by serial number and evaluates each charge's formula in that order. A charge may first
 * take its input from the party branch addon JSON, loaded through GenericDal. Each result goes to
 * the plus side, the minus side or neither, and the plus and minus totals go to the header. The
 * totals are then shared across the detail lines, the last line takes the rounding remainder, and
 * line and header net values are rebuilt from the shares.
 */
using FrameworkDAL = Evrenia.FrameworkDAL;
using System;
using MMDAL = TalraVia;
using System.Linq;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.Poco;
using TalraVia.DTO.MMHead;
using Newtonsoft.Json;
using Microsoft.CSharp.RuntimeBinder;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadLib 
    {
        /// <summary>
        /// Description: To Assign values of additional header section.
        /// </summary>
        public MMDAL.DTO.MMHead.MMHeadDTO AssignValueToChargeHeaderForAsync(MMDAL.DTO.MMHead.MMHeadDTO MMHeadDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO, FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            // One helper instance serves the queries, JSON handling, expression evaluation and
            // truncation in this call, and the finally block drops it.
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonDALFunctions = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Every truncation below passes this limit of 2 places.
                int decimalLimit = 2;
                double ChargePlusAmt = 0;
                double ChargeMinusAmt = 0;
                double ChargePlusAmtFC = 0;
                double ChargeMinusAmtFC = 0;
                double grossValue = 0;
                double grossValueFC = 0;
                decimal sumNetValue = 0;
                decimal sumGrossValue = 0;
                decimal sumBasicValue = 0;
                decimal sumDetailItemPlus = 0;
                decimal sumDetailItemMinus = 0;
                int i = 0;
                ///DetailSection Calculations

                for (i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    // grossValue sums the quantities and grossValueFC sums the rates; later they
                    // feed TotalQuantity and TotalRate, not any gross figure.
                    grossValue = grossValue + MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity;
                    grossValueFC = grossValueFC + MMHeadDTO.MMDetailArray[i].MMDetailRate;
                    sumNetValue = sumNetValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue);
                    sumGrossValue = sumGrossValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue);
                    sumBasicValue = sumBasicValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue);
                    sumDetailItemPlus = sumDetailItemPlus + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemPlus);
                    sumDetailItemMinus = sumDetailItemMinus + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemMinus);
                }
                // Charges are evaluated in serial order, so a formula can use the _Calc value of a
                // charge with a lower serial that was already worked out in this call.
                MMHeadDTO.MMChargesArray = MMHeadDTO.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();

                /// Charge Section Calculations

                for (i = 0; i < MMHeadDTO.MMChargesArray.Count; i++)
                {
                    // Each charge takes the header's currency conversion.
                    MMHeadDTO.MMChargesArray[i].MMChargesCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;

                    ///To get party branch addon value
                    if (MMHeadDTO.MMChargesArray[i].GenChargeDetailInputId != -1)
                    {
                        if (MMHeadDTO.MMChargesArray[i].InputDataFieldType == "PartyBranch")
                        {
                            string query = " ";
                            // Selects the PartyBranchAddon row whose Id matches the named
                            // parameter partybranchid, which is bound to the header's
                            // PartyBranchId.
                            query = @"Select
               distinct partybranchaddon
            from  
               PartyBranchAddon partybranchaddon
            where  
               1=1 " + " " + "and partybranchaddon.Id =:partybranchid" + @"
" + "";
                            string[] obj = new string[] { "partybranchid" };
                            dynamic[] objVal = new dynamic[] { MMHeadDTO.PartyBranchId };
                            query = CommonDALFunctions.ChangedByNamedParam(query, obj, objVal);
                            IList<Evrenia.AccountsDAL.Poco.PartyBranchAddon> partyBranchAddonDTOObj = GenericDal.GetGenericCriteriaLoadQuery<PartyBranchAddon>(query, LoginDTO);
                            // If no row matches, the charge keeps the input value it already had.
                            if (partyBranchAddonDTOObj.Count > 0)
                            {
                                dynamic obj1 = null;
                                string vdata = CommonDALFunctions.SerializeJosn(partyBranchAddonDTOObj[0]);
                                vdata = CommonDALFunctions.SerializeJosn(partyBranchAddonDTOObj[0]);
                                var partyBranchAddonDTO = CommonDALFunctions.JsonDeserializerString<Evrenia.AccountsDAL.Poco.PartyBranchAddon>(vdata);
                                ///Extract all fields from addon and find the matching input value.
                                partyBranchAddonDTO.FeAddon = partyBranchAddonDTO.GetAddon;
                                // The addon text is parsed into a dynamic object so the charge's
                                // input name can be used as a key.
                                obj1 = CommonDALFunctions.JsonDeserializerString(partyBranchAddonDTO.FeAddon, typeof(object));
                                if (obj1 != null)
                                {
                                    // Any failure in the key lookup or the assignment becomes a
                                    // MethodNotAllowedException that names the missing input.
                                    try { MMHeadDTO.MMChargesArray[i].MMChargesInputValue = obj1[MMHeadDTO.MMChargesArray[i].ChargeDetailInputName.ToString()]; } catch (Exception) { throw new MethodNotAllowedException("Party Branch Addon :" + MMHeadDTO.MMChargesArray[i].ChargeDetailInputName + " is not found in Addon File."); }

                                }
                            }

                        }
                    }
                    ///End

                    string FormulaExpression = MMHeadDTO.MMChargesArray[i].FormulaExpression;
                    double CalculatedValue = 0;
                    // Formulas with a {{TOT_ placeholder go to HeaderFormulaTotalEvaluation and
                    // skip the substitution and totals below.
                    if (FormulaExpression.Contains("{{TOT_"))
                    {
                        CalculatedValue = HeaderFormulaTotalEvaluation(MMHeadDTO, FormulaExpression, LoginDTO);
                    }
                    else
                    {
                        // Double braces become single so that placeholders such as {NAME_Input}
                        // match the strings built in the loop.
                        FormulaExpression = FormulaExpression.Replace("{{", "{");
                        FormulaExpression = FormulaExpression.Replace("}}", "}");
                        // Each charge's Input, Calc and CalcFC placeholder is replaced with its
                        // value. CalcFC also gets the calculated value, and charges later in the
                        // order still hold the value they had on entry.
                        for (int j1 = 0; j1 < MMHeadDTO.MMChargesArray.Count; j1++)
                        {
                            String index1 = "{" + MMHeadDTO.MMChargesArray[j1].FormulaName + "_Input}";
                            FormulaExpression = FormulaExpression.Replace(index1, MMHeadDTO.MMChargesArray[j1].MMChargesInputValue.ToString() ?? "");
                            FormulaExpression = FormulaExpression.Replace("{" + MMHeadDTO.MMChargesArray[j1].FormulaName + "_Calc}", MMHeadDTO.MMChargesArray[j1].MMChargesCalculatedValue.ToString() ?? "");
                            FormulaExpression = FormulaExpression.Replace("{" + MMHeadDTO.MMChargesArray[j1].FormulaName + "_CalcFC}", MMHeadDTO.MMChargesArray[j1].MMChargesCalculatedValue.ToString() ?? "");
                        }

                        // The expression sees the detail totals; Value and FCV both get the summed
                        // net value.
                        ExpressionDTO ex = new ExpressionDTO();
                        ex.TotalQuantity = grossValue;
                        ex.TotalRate = grossValueFC;
                        ex.TotalGrossValue = Convert.ToDouble(sumGrossValue);
                        ex.TotalValue = Convert.ToDouble(sumBasicValue);
                        ex.Value = Convert.ToDouble(sumNetValue);
                        ex.FCV = Convert.ToDouble(sumNetValue);
                        CalculatedValue = Convert.ToDouble(CommonDALFunctions.EvaluateExpression(ex, FormulaExpression));
                    }

                    // Type 0 adds to the plus side and type 1 to the minus side. Any other type
                    // keeps its calculated value but sets both amounts to 0, so it adds nothing to
                    // the header totals.
                    if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 0)
                    {
                        MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue = CommonDALFunctions.TruncateDecimal(CalculatedValue, decimalLimit);
                        MMHeadDTO.MMChargesArray[i].MMChargesAmountPlus = CommonDALFunctions.TruncateDecimal(CalculatedValue, decimalLimit);
                        ChargePlusAmtFC = CommonDALFunctions.TruncateDecimal((ChargePlusAmtFC + CalculatedValue), decimalLimit);
                        MMHeadDTO.MMChargesArray[i].MMChargesAmountMinus = 0;
                        MMHeadDTO.MMChargesArray[i].MMChargesFCCalculatedValue = CommonDALFunctions.TruncateDecimal(CalculatedValue, decimalLimit);
                    }
                    else if (MMHeadDTO.MMChargesArray[i].ChargeDetailOperationType == 1)
                    {
                        MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue = CommonDALFunctions.TruncateDecimal(CalculatedValue, decimalLimit);
                        MMHeadDTO.MMChargesArray[i].MMChargesAmountMinus = CommonDALFunctions.TruncateDecimal(CalculatedValue, decimalLimit);
                        ChargeMinusAmtFC = CommonDALFunctions.TruncateDecimal((ChargeMinusAmtFC + CalculatedValue), decimalLimit);
                        MMHeadDTO.MMChargesArray[i].MMChargesAmountPlus = 0;
                        MMHeadDTO.MMChargesArray[i].MMChargesFCCalculatedValue = CommonDALFunctions.TruncateDecimal(CalculatedValue, decimalLimit);
                    }
                    else
                    {
                        MMHeadDTO.MMChargesArray[i].MMChargesCalculatedValue = CommonDALFunctions.TruncateDecimal(CalculatedValue, decimalLimit);
                        MMHeadDTO.MMChargesArray[i].MMChargesAmountMinus = 0;
                        ChargeMinusAmtFC = 0;
                        MMHeadDTO.MMChargesArray[i].MMChargesAmountPlus = 0;
                        MMHeadDTO.MMChargesArray[i].MMChargesFCCalculatedValue = CommonDALFunctions.TruncateDecimal(CalculatedValue, decimalLimit);
                    }
                    // The running totals are truncated after each charge, so rounding builds up
                    // charge by charge.
                    ChargePlusAmt = CommonDALFunctions.TruncateDecimal((ChargePlusAmt + MMHeadDTO.MMChargesArray[i].MMChargesAmountPlus), decimalLimit);
                    ChargeMinusAmt = CommonDALFunctions.TruncateDecimal((ChargeMinusAmt + MMHeadDTO.MMChargesArray[i].MMChargesAmountMinus), decimalLimit);

                }
                // The FC and base header totals get the same figures here, with no conversion
                // applied.
                MMHeadDTO.MMHeadTotalOtherAmountPlus = ChargePlusAmt;
                MMHeadDTO.MMHeadTotalOtherAmountPlusFC = ChargePlusAmt;
                MMHeadDTO.MMHeadTotalOtherAmountMinus = ChargeMinusAmt;
                MMHeadDTO.MMHeadTotalOtherAmountMinusFC = ChargeMinusAmt;
                // k counts lines from 1 so the last line can be found by comparing with Count.
                int k = 1;
                decimal sumDetailItemOtherPlusFC = 0;
                decimal sumDetailItemOtherMinusFC = 0;
                for (i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    double DetailItemOtherAmountPlusFC = 0;
                    double DetailItemOtherAmountMinusFC = 0;

                    // Each line gets the header plus and minus totals in proportion to its FC
                    // gross value over the summed base gross value, then truncated to two places.
                    // Example: plus total 100, sum gross 300, line gross FC 90 gives 30. An empty
                    // sum gross gives the lines a zero share, and the last line takes the totals.
                    DetailItemOtherAmountPlusFC = sumGrossValue == 0 ? 0 : (Convert.ToDouble(ChargePlusAmt / Convert.ToDouble(sumGrossValue))) * MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValueFC;
                    DetailItemOtherAmountMinusFC = sumGrossValue == 0 ? 0 : (Convert.ToDouble(ChargeMinusAmt / Convert.ToDouble(sumGrossValue))) * MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValueFC;

                    DetailItemOtherAmountPlusFC = CommonDALFunctions.TruncateDecimal(DetailItemOtherAmountPlusFC, decimalLimit);
                    DetailItemOtherAmountMinusFC = CommonDALFunctions.TruncateDecimal(DetailItemOtherAmountMinusFC, decimalLimit);

                    // The last line's share is set to 0 here, so only the other lines count in the
                    // sums; the next loop gives it the remainder.
                    if (k == MMHeadDTO.MMDetailArray.Count)
                    {
                        DetailItemOtherAmountPlusFC = 0;
                        DetailItemOtherAmountMinusFC = 0;
                    }

                    MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountPlusFC = Convert.ToDouble(DetailItemOtherAmountPlusFC);
                    MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountMinusFC = Convert.ToDouble(DetailItemOtherAmountMinusFC);

                    MMHeadDTO.MMDetailArray[i].MMDetailItemMotherPlus = MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountPlusFC;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemMotherMinus = MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountMinusFC;

                    // These sums collect the truncated shares of every line except the last, which
                    // adds zero.
                    sumDetailItemOtherPlusFC += Convert.ToDecimal(DetailItemOtherAmountPlusFC);
                    sumDetailItemOtherMinusFC += Convert.ToDecimal(DetailItemOtherAmountMinusFC);

                    k++;
                }
                // With a plus total of 100 over three equal lines, the first two get 33.33 each,
                // the sum is 66.66 and the last line gets 100 − 66.66 = 33.34, so the shares add
                // up to the header total exactly.
                int count1 = 1;
                for (i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    if (count1 == MMHeadDTO.MMDetailArray.Count)
                    {
                        MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountPlusFC = Convert.ToDouble(ChargePlusAmt) - Convert.ToDouble(sumDetailItemOtherPlusFC);
                        MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountMinusFC = Convert.ToDouble(ChargeMinusAmt) - Convert.ToDouble(sumDetailItemOtherMinusFC);
                        MMHeadDTO.MMDetailArray[i].MMDetailItemMotherPlus = MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountPlusFC;
                        MMHeadDTO.MMDetailArray[i].MMDetailItemMotherMinus = MMHeadDTO.MMDetailArray[i].MMDetailItemOtherAmountMinusFC;
                    }
                    count1++;
                }
                decimal sumDetailNetFC = 0;
                for (i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    // Line net FC is gross FC plus the line's plus share minus its minus share;
                    // the base net value is copied from the FC figure.
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValueFC + MMHeadDTO.MMDetailArray[i].MMDetailItemMotherPlus - MMHeadDTO.MMDetailArray[i].MMDetailItemMotherMinus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue = MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC;
                    sumDetailNetFC += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC);
                }
                MMHeadDTO.MMHeadTotalOtherAmountMinus = MMHeadDTO.MMHeadTotalOtherAmountMinusFC;
                // The header net values, FC and base, are the sum of the rebuilt line nets, not
                // the header gross plus charges.
                MMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(sumDetailNetFC);
                MMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(sumDetailNetFC);
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                // Any failure, including the addon lookup exception, goes back to the caller.
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, releasing the helper created at the start.
                CommonDALFunctions = null;
            }
        }

    }
}
