/*
 * Computes charge amounts for a material-management document at two levels, detail line and head,
 * by turning each charge's formula into an arithmetic expression and evaluating it through
 * CommonFunctionFrameDAL. AssignValueToChargeDetail walks the detail lines and evaluates each
 * line's charges against that line's quantity and rate. It splits each result into a plus or minus
 * amount by operation type and rolls those amounts into line gross and net values and head item
 * totals. AssignValueToChargeHeader reads what the detail pass writes: summed detail quantities,
 * rates and basic, gross and net values, plus detail charge totals gathered by
 * HeaderFormulaTotalEvaluation for TOT_ formulas. The head figures therefore reflect current
 * charges only after the detail pass has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;

namespace Evrenia.MMBLL.MMHead
{
    /// <summary>
    /// Material Management Head level Library.....
    /// </summary>
    public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary> 
        /// For Charge Header Level 
        /// </summary> 
        public MMHeadDTO AssignValueToChargeHeader(MMHeadDTO MMHeadDTO, int PartyBranchCurrencyId
            , LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                int intCurrencyId = PartyBranchCurrencyId;
                // Every stored amount and running total in this method goes through
                // TruncateDecimal with this digit count of two.
                int intDecimalDigit = 2;
                // The loop below writes its results into these items, and placeholder substitution
                // reads from the same items. A charge that refers to an earlier charge's _Input or
                // _Calc therefore sees the value computed in this pass, while a reference to a
                // later charge sees the value it held before the call.
                List<MMChargesDTO> mmChargesList = commonFunction.ConvertILisTToList(MMHeadDTO.MMChargesArray);
                double totalPlusValue = 0;
                double totalMinusValue = 0;
                double totalMinusRelationalValue = 0;
                double totalPlusRelationalValue = 0;
                double totalQuantity = 0;
                double totalRate = 0;
                // Money totals are summed as decimal, while quantity and rate stay double.
                decimal totalItemNetValue;
                totalItemNetValue = 0;
                decimal totalItemGrossValue;
                totalItemGrossValue = 0; decimal totalItemBasicValue;
                totalItemBasicValue = 0;



                // Sums the inputs for head formulas across the detail lines. Net, gross and basic
                // values are taken as they stand on the lines, so they are current only if the
                // detail pass has filled them. With no detail lines, every total stays zero.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    totalQuantity += MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity;
                    totalRate += MMHeadDTO.MMDetailArray[i].MMDetailRate;
                    totalItemNetValue += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue);
                    totalItemGrossValue += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue);
                    totalItemBasicValue += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue);
                }

                for (int i = 0; i < mmChargesList.Count; i++)
                {
                    string strExpression = mmChargesList[i].FormulaExpression;
                    double dblChargesValue = 0;
                    // A formula containing {{TOT_ is the column total of one detail charge rather
                    // than an arithmetic expression. For example, {{TOT_Freight}} sums the
                    // calculated Freight value of every line.
                    if (strExpression.Contains("{{TOT_"))
                    {
                        dblChargesValue = HeaderFormulaTotalEvaluation(MMHeadDTO, strExpression, LoginDTO);
                    }
                    else
                    {
                        // Double braces become single ones so that tokens written as
                        // {{Name_Input}} match the {Name_Input} patterns built below. For example,
                        // {{Discount_Calc}}*2 becomes {Discount_Calc}*2.
                        strExpression = strExpression.Replace("{{", "{");
                        strExpression = strExpression.Replace("}}", "}");

                        // Each charge contributes three placeholders: its input value, its
                        // calculated value and its foreign-currency calculated value, each
                        // replaced by the number's ToString text. Tokens that name no charge in
                        // the list are left for EvaluateExpression.
                        for (int j = 0; j < mmChargesList.Count; j++)
                        {
                            string strExpressionBasicFormula = "{" + mmChargesList[j].FormulaName + "_Input}";
                            strExpression = strExpression.Replace(strExpressionBasicFormula, mmChargesList[j].MMChargesInputValue.ToString() ?? "");
                            strExpression = strExpression.Replace("{" + mmChargesList[j].FormulaName + "_Calc}", mmChargesList[j].MMChargesCalculatedValue.ToString() ?? "");
                            // The foreign-currency value is read from MMHeadDTO.MMChargesArray at
                            // the same index, so this relies on that array lining up index for
                            // index with mmChargesList.
                            strExpression = strExpression.Replace("{" + MMHeadDTO.MMChargesArray[j].FormulaName + "_CalcFC}", MMHeadDTO.MMChargesArray[j].MMChargesFCCalculatedValue.ToString() ?? "");
                        }

                        // Head formulas see summed detail figures: Quantity and Rate are totals
                        // over all lines, TotalGrossValue is the summed gross, TotalValue the
                        // summed basic value and Value the summed net value.
                        ExpressionDTO expressionDTO = new ExpressionDTO();

                        expressionDTO.Quantity = totalQuantity;
                        expressionDTO.Rate = totalRate;
                        expressionDTO.TotalGrossValue = Convert.ToDouble(totalItemGrossValue);
                        expressionDTO.TotalValue = Convert.ToDouble(totalItemBasicValue);
                        expressionDTO.Value = Convert.ToDouble(totalItemNetValue);
                        dblChargesValue = Convert.ToDouble(commonFunction.EvaluateExpression(expressionDTO, strExpression));
                    }

                    // The operation type decides which side the converted amount lands on. In
                    // every branch, the calculated and foreign-currency values are the evaluated
                    // result times the charge's currency conversion. For example, a Plus charge
                    // that evaluates to 50 with conversion 1.5 stores 75 as calculated, plus and
                    // FC value, and 0 as minus.
                    if (mmChargesList[i].ChargeDetailOperationType == (double)(Evrenia.FrameworkDAL.CustomCode.ChargeDetialOperation.Plus))
                    {
                        mmChargesList[i].MMChargesCalculatedValue = commonFunction.TruncateDecimal(dblChargesValue * mmChargesList[i].MMChargesCurrencyConversion, intDecimalDigit);
                        mmChargesList[i].MMChargesAmountPlus = commonFunction.TruncateDecimal(dblChargesValue * mmChargesList[i].MMChargesCurrencyConversion, intDecimalDigit);
                        totalPlusRelationalValue = commonFunction.TruncateDecimal(totalPlusRelationalValue + dblChargesValue, intDecimalDigit);
                        mmChargesList[i].MMChargesAmountMinus = 0;
                        mmChargesList[i].MMChargesFCCalculatedValue = commonFunction.TruncateDecimal(dblChargesValue * mmChargesList[i].MMChargesCurrencyConversion, intDecimalDigit);
                    }
                    else if (mmChargesList[i].ChargeDetailOperationType == (double)(Evrenia.FrameworkDAL.CustomCode.ChargeDetialOperation.Minus))
                    {
                        mmChargesList[i].MMChargesCalculatedValue = commonFunction.TruncateDecimal(dblChargesValue * mmChargesList[i].MMChargesCurrencyConversion, intDecimalDigit);
                        mmChargesList[i].MMChargesAmountMinus = commonFunction.TruncateDecimal(dblChargesValue * mmChargesList[i].MMChargesCurrencyConversion, intDecimalDigit);
                        totalMinusRelationalValue = commonFunction.TruncateDecimal(totalMinusRelationalValue + dblChargesValue, intDecimalDigit);
                        mmChargesList[i].MMChargesAmountPlus = 0;
                        mmChargesList[i].MMChargesFCCalculatedValue = commonFunction.TruncateDecimal(dblChargesValue * mmChargesList[i].MMChargesCurrencyConversion, intDecimalDigit);
                    }
                    else
                    {
                        // A charge that is neither Plus nor Minus keeps a calculated value but
                        // adds nothing to either head total, because both of its amount fields are
                        // zeroed.
                        mmChargesList[i].MMChargesCalculatedValue = commonFunction.TruncateDecimal(dblChargesValue * mmChargesList[i].MMChargesCurrencyConversion, intDecimalDigit);
                        mmChargesList[i].MMChargesAmountMinus = 0;
                        totalMinusRelationalValue = 0;
                        mmChargesList[i].MMChargesAmountPlus = 0;
                        mmChargesList[i].MMChargesFCCalculatedValue = commonFunction.TruncateDecimal(dblChargesValue * mmChargesList[i].MMChargesCurrencyConversion, intDecimalDigit);
                    }

                    // The running totals add the converted per-charge amounts and pass through
                    // TruncateDecimal again after each addition, so the result can differ slightly
                    // from applying it once to the final sum.
                    totalPlusValue = commonFunction.TruncateDecimal(totalPlusValue + mmChargesList[i].MMChargesAmountPlus, intDecimalDigit);
                    totalMinusValue = commonFunction.TruncateDecimal(totalMinusValue + mmChargesList[i].MMChargesAmountMinus, intDecimalDigit);
                }

                // Only the currency and the two other-amount totals are written onto the head; the
                // per-charge results stay in the list items updated above.
                MMHeadDTO.CurrencyId = intCurrencyId;
                MMHeadDTO.MMHeadTotalOtherAmountPlus = totalPlusValue;
                MMHeadDTO.MMHeadTotalOtherAmountMinus = totalMinusValue;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunction = null;
            }
        }

        /// <summary> 
        /// Total Charges Formula Implementation 
        /// </summary> 
        private double HeaderFormulaTotalEvaluation(MMHeadDTO MMHeadDTO, string Expression, LoginDTO LoginDTO)
        {
            try
            {
                decimal totalValue;
                totalValue = 0;

                // The charge name is found by deleting the {{TOT_ prefix and every }}, so
                // {{TOT_Freight}} yields Freight. Any other text in the expression stays in the
                // name, which then matches no detail charge and gives 0.
                if (Expression.Contains("{{TOT_"))
                {
                    string chargesFormulaName = Expression.Replace("{{TOT_", "");
                    chargesFormulaName = chargesFormulaName.Replace("}}", "");
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; j++)
                        {
                            // Matching is an exact string comparison on FormulaName. Lines without
                            // that charge add nothing, and an empty detail array returns 0.
                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].FormulaName == chargesFormulaName)
                            {
                                // Sums the detail calculated values, which the detail pass stores
                                // after currency conversion, as decimal, converting to double only
                                // on return.
                                totalValue += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue);
                            }
                        }
                    }
                }
                return Convert.ToDouble(totalValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Evaluates each detail line's charges against that line's quantity and rate, then stores
        /// the split amounts for each charge. It derives the line's gross and net values and
        /// accumulates head item totals, both converted and unconverted. GenericDal must be
        /// supplied whenever a Formula-type charge carries a formula id other than -1, because it
        /// loads that expression.
        /// </summary>
        public MMHeadDTO AssignValueToChargeDetail(MMHeadDTO MMHeadDTO, int PartyBranchCurrencyId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                int intCurrencyId = PartyBranchCurrencyId;
                int intDecimalDigit = 2;
                double transactionCurrencyConvertionMMDetail = 0;
                // These are head-wide sums of raw evaluated charge values before currency
                // conversion; they end up in the head's FC item totals.
                double totalHeaderPlusRelationValue = 0;
                double totalHeaderMinusRelationValue = 0;
                // These are head-wide sums of the converted plus and minus amounts across all
                // lines.
                double totalPlusAmount = 0;
                double totalMinusAmount = 0;
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    // Per-line accumulators are reset for each line: the FC pair sums raw
                    // evaluated values, the other pair sums converted amounts.
                    double totalDetailPlusValue = 0;
                    double totalDetailMinusValue = 0;
                    double totalPlusAmountFC = 0;
                    double totalMinusAmountFC = 0;
                    MMHeadDTO.MMDetailArray[i].TransactionCurrencyId = intCurrencyId;

                    // Each line uses its own charge list, so placeholders resolve only against
                    // charges on the same line. The list is assigned back to the line after the
                    // loop.
                    List<MMChargesDTO> mmChargesList = commonFunction.ConvertILisTToList(MMHeadDTO.MMDetailArray[i].MMChargesArray);

                    for (int j = 0; j < mmChargesList.Count; j++)
                    {

                        string strExpression = mmChargesList[j].FormulaExpression;
                        // For Formula-type charges with a formula id other than -1, the expression
                        // loaded through GenericDal replaces the stored FormulaExpression; an id
                        // of -1 keeps the charge's own expression.
                        if (mmChargesList[j].InputDataFieldType == "Formula")
                        {
                            if (mmChargesList[j].FormualBasedFormulaId != -1)
                            {
                                var Formula = GenericDal.Get<Evrenia.FrameworkDAL.Poco.Formula.Formula>(mmChargesList[j].FormualBasedFormulaId, LoginDTO);
                                strExpression = Formula.Expression;
                            }
                        }

                        strExpression = strExpression.Replace("{{", "{");
                        strExpression = strExpression.Replace("}}", "}");

                        // Substitution reads the list items as they are now. A later charge
                        // therefore sees values already recomputed for earlier charges in this
                        // pass, including the overwritten input value of Formula charges.
                        for (int k = 0; k < mmChargesList.Count; k++)
                        {
                            string strExpressionBasicFormula = "{" + mmChargesList[k].FormulaName + "_Input}";
                            strExpression = strExpression.Replace(strExpressionBasicFormula, mmChargesList[k].MMChargesInputValue.ToString() ?? "");
                            strExpression = strExpression.Replace("{" + mmChargesList[k].FormulaName + "_Calc}", mmChargesList[k].MMChargesCalculatedValue.ToString() ?? "");
                            strExpression = strExpression.Replace("{" + mmChargesList[k].FormulaName + "_CalcFC}", mmChargesList[k].MMChargesFCCalculatedValue.ToString() ?? ""); 
                        }



                        // Line formulas see only this line, and Value is quantity times rate
                        // computed here, e.g. 4 × 25 = 100, rather than the stored basic value.
                        ExpressionDTO expressionDTO = new ExpressionDTO();
                        expressionDTO.Quantity = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity);
                        expressionDTO.Rate = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
                        expressionDTO.Value = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) * Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);

                        double chargesValue = Convert.ToDouble(commonFunction.EvaluateExpression(expressionDTO, strExpression));
                        transactionCurrencyConvertionMMDetail = mmChargesList[j].MMChargesCurrencyConversion;
                        // This is the same split as in the header pass, but the unconverted result
                        // also feeds the FC totals. A Plus result of 50 with conversion 1.5 adds
                        // 75 to AmountPlus but 50 to totalPlusAmountFC.
                        if (mmChargesList[j].ChargeDetailOperationType == (double)(Evrenia.FrameworkDAL.CustomCode.ChargeDetialOperation.Plus))
                        {
                            mmChargesList[j].MMChargesCalculatedValue = commonFunction.TruncateDecimal(chargesValue * mmChargesList[j].MMChargesCurrencyConversion, intDecimalDigit);
                            mmChargesList[j].MMChargesAmountPlus = commonFunction.TruncateDecimal(chargesValue * mmChargesList[j].MMChargesCurrencyConversion, intDecimalDigit);
                            totalPlusAmountFC = commonFunction.TruncateDecimal(totalPlusAmountFC + chargesValue, intDecimalDigit);
                            totalHeaderPlusRelationValue = commonFunction.TruncateDecimal(totalHeaderPlusRelationValue + chargesValue, intDecimalDigit);

                            mmChargesList[j].MMChargesAmountMinus = 0;
                            mmChargesList[j].MMChargesFCCalculatedValue = commonFunction.TruncateDecimal(chargesValue * mmChargesList[j].MMChargesCurrencyConversion, intDecimalDigit);
                        }
                        else if (mmChargesList[j].ChargeDetailOperationType == (double)(Evrenia.FrameworkDAL.CustomCode.ChargeDetialOperation.Minus))
                        {
                            mmChargesList[j].MMChargesCalculatedValue = commonFunction.TruncateDecimal(chargesValue * mmChargesList[j].MMChargesCurrencyConversion, intDecimalDigit);
                            mmChargesList[j].MMChargesAmountMinus = commonFunction.TruncateDecimal(chargesValue * mmChargesList[j].MMChargesCurrencyConversion, intDecimalDigit);
                            totalMinusAmountFC = commonFunction.TruncateDecimal(totalMinusAmountFC + chargesValue, intDecimalDigit);
                            totalHeaderMinusRelationValue = commonFunction.TruncateDecimal(totalHeaderMinusRelationValue + chargesValue, intDecimalDigit);

                            mmChargesList[j].MMChargesAmountPlus = 0;
                            mmChargesList[j].MMChargesFCCalculatedValue = commonFunction.TruncateDecimal(chargesValue * mmChargesList[j].MMChargesCurrencyConversion, intDecimalDigit);
                        }
                        else
                        {
                            mmChargesList[j].MMChargesCalculatedValue = commonFunction.TruncateDecimal(chargesValue * mmChargesList[j].MMChargesCurrencyConversion, intDecimalDigit);

                            mmChargesList[j].MMChargesAmountMinus = 0;
                            mmChargesList[j].MMChargesAmountPlus = 0;
                            mmChargesList[j].MMChargesFCCalculatedValue = commonFunction.TruncateDecimal(chargesValue * mmChargesList[j].MMChargesCurrencyConversion, intDecimalDigit);
                        }
                        // Converted amounts are added as decimals before the sum returns to double
                        // and passes through TruncateDecimal, for both the head totals and the
                        // line totals.
                        totalPlusAmount = commonFunction.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(totalPlusAmount) + Convert.ToDecimal(mmChargesList[j].MMChargesAmountPlus)), intDecimalDigit);
                        totalMinusAmount = commonFunction.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(totalMinusAmount) + Convert.ToDecimal(mmChargesList[j].MMChargesAmountMinus)), intDecimalDigit);

                        totalDetailPlusValue = commonFunction.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(totalDetailPlusValue) + Convert.ToDecimal(mmChargesList[j].MMChargesAmountPlus)), intDecimalDigit);
                        totalDetailMinusValue = commonFunction.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(totalDetailMinusValue) + Convert.ToDecimal(mmChargesList[j].MMChargesAmountMinus)), intDecimalDigit);

                        // A Formula charge's input value is replaced by its unconverted evaluated
                        // result, so later charges on this line, and later calls, read that result
                        // through {Name_Input}.
                        if (mmChargesList[j].InputDataFieldType == "Formula")
                        {
                            mmChargesList[j].MMChargesInputValue = chargesValue;
                        }
                    }

                    MMHeadDTO.MMDetailArray[i].MMChargesArray = mmChargesList;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemPlus = totalDetailPlusValue;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemMinus = totalDetailMinusValue;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountPlusFC = totalPlusAmountFC;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountMinusFC = totalMinusAmountFC;
                    // The gross value is basic plus the line's plus charges minus its minus
                    // charges, e.g. 1000 + 75 − 20 = 1055; net and net FC are then set equal to
                    // gross.
                    decimal ItemDetailValue = Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue)
                                              + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemPlus)
                                              - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemMinus);
                    MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue = Convert.ToDouble(ItemDetailValue);
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue = MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue;
                }
                // Of the head item totals, the plain pair holds the converted sums over all lines
                // and the FC pair holds the unconverted sums.
                MMHeadDTO.MMHeadTotalItemAmountPlus = totalPlusAmount;
                MMHeadDTO.MMHeadTotalItemAmountMinus = totalMinusAmount;
                MMHeadDTO.MMHeadTotalItemAmountPlusFC = totalHeaderPlusRelationValue;
                MMHeadDTO.MMHeadTotalItemAmountMinusFC = totalHeaderMinusRelationValue;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunction = null;
            }
        }
    }
}
