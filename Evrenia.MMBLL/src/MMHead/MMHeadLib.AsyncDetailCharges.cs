/*
 * Rebuilds a detail line's charge list and evaluates each charge's formula again from the line's
 * quantity, rate and basic value. It works in two passes. The first copies the setup of every old
 * charge with its amounts set to zero, then picks each charge's input value. The second
 * substitutes input and calculated values into each formula in list order, evaluates it through
 * the common-function DAL, and books the result as a plus, minus or neutral amount.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Net.Mail;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary>
        /// Recalculates the charges for one detail line. The old charges supply the formulas,
        /// accounts and input values, the line supplies quantity, rate and basic value, and Final,
        /// when not null, supplies the CGST, SGST, IGST and VAT rates. Returns a new list in the
        /// same order as the old one.
        /// </summary>
        public List<MMChargesDTO> DetailChargesPostingForAsynchMM(MMDetailDTO MMDetailDTO, List<MMChargesDTO> oldmmheadcharges, dynamic Final, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            // The evaluator is created for this call only and released in the finally block.
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // An empty old list gives an empty result, because both loops are skipped.
                List<MMChargesDTO> MMChargesData = new List<MMChargesDTO>();
                for (int i = 0; i < oldmmheadcharges.Count; i++)
                {
                    // Each charge is a fresh object, so the caller's old charges are not changed;
                    // only the fields set here carry over.
                    MMChargesDTO MMChargesDTO = new MMChargesDTO();
                    MMChargesDTO.ChargeDetailContraAccountId = oldmmheadcharges[i].ChargeDetailContraAccountId;
                    MMChargesDTO.ChargeDetailFormulaId = oldmmheadcharges[i].ChargeDetailFormulaId;
                    MMChargesDTO.ChargeDetailId = oldmmheadcharges[i].ChargeDetailId;
                    MMChargesDTO.ChargeDetailPartyAccountId = oldmmheadcharges[i].ChargeDetailPartyAccountId;
                    // PartyAccountId takes the old ChargeDetailPartyAccountId, not the old
                    // PartyAccountId.
                    MMChargesDTO.PartyAccountId = oldmmheadcharges[i].ChargeDetailPartyAccountId;
                    MMChargesDTO.ContraAccountId = oldmmheadcharges[i].ContraAccountId;
                    MMChargesDTO.CurrencyId = Convert.ToInt32(-1);
                    MMChargesDTO.FormulaId = oldmmheadcharges[i].FormulaId;
                    MMChargesDTO.FormulaName = oldmmheadcharges[i].FormulaName;
                    MMChargesDTO.FormulaExpression = oldmmheadcharges[i].FormulaExpression;
                    MMChargesDTO.PersonId = -1;
                    MMChargesDTO.ChargeDetailOperationType = oldmmheadcharges[i].ChargeDetailOperationType;
                    MMChargesDTO.ChargeDetailIncludeInCost = oldmmheadcharges[i].ChargeDetailIncludeInCost;
                    MMChargesDTO.ChargeDetailIncludeInRealisation = oldmmheadcharges[i].ChargeDetailIncludeInRealisation;
                    MMChargesDTO.ChargeDetailContraAccountType = oldmmheadcharges[i].ChargeDetailContraAccountType;
                    MMChargesDTO.ChargeDetailContraAccountMerge = oldmmheadcharges[i].ChargeDetailContraAccountMerge;
                    MMChargesDTO.ChargeDetailPartyAccountType = oldmmheadcharges[i].ChargeDetailPartyAccountType;
                    MMChargesDTO.ChargeDetailPartyAccountMerge = oldmmheadcharges[i].ChargeDetailPartyAccountMerge;
                    // All amounts start at zero. Because of this, a formula that refers to the
                    // _Calc value of a charge later in the list reads 0 during the second pass.
                    MMChargesDTO.MMChargesAmountPlus = 0;
                    MMChargesDTO.MMChargesAmountMinus = 0;
                    MMChargesDTO.MMChargesCalculatedOn = 0;
                    MMChargesDTO.MMChargesCalculatedValue = 0;
                    MMChargesDTO.MMChargesFCCalculatedValue = 0;
                    MMChargesDTO.MMChargesSlNo = oldmmheadcharges[i].MMChargesSlNo;
                    MMChargesDTO.InputDataFieldType = oldmmheadcharges[i].InputDataFieldType;
                    MMChargesDTO.GenChargeDetailInputId = oldmmheadcharges[i].GenChargeDetailInputId;
                    MMChargesDTO.ChargeDetailInputName = oldmmheadcharges[i].ChargeDetailInputName;
                    // A charge whose input id is this value takes the line's discount percentage
                    // as its input; any other keeps the input value of its old charge.
                    if(oldmmheadcharges[i].GenChargeDetailInputId== -1499999995)
                    {
                        MMChargesDTO.MMChargesInputValue = MMDetailDTO.MMDetailDiscountPercentage;
                    }
                    else
                    {
                        MMChargesDTO.MMChargesInputValue = oldmmheadcharges[i].MMChargesInputValue;
                    }
                    // Tax inputs are overwritten only when a tax set is supplied. Without it, a
                    // CGST, SGST, IGST or VAT input keeps its old value, or the discount percentage
                    // if set above.
                    if (Final != null)
                    {
                        if (MMChargesDTO.ChargeDetailInputName == "CGST")
                        {
                            MMChargesDTO.MMChargesInputValue = Convert.ToDouble(Final["CGST"]);
                        }
                        if (MMChargesDTO.ChargeDetailInputName == "SGST")
                        {
                            MMChargesDTO.MMChargesInputValue = Convert.ToDouble(Final["SGST"]);
                        }
                        if (MMChargesDTO.ChargeDetailInputName == "IGST")
                        {
                            MMChargesDTO.MMChargesInputValue = Convert.ToDouble(Final["IGST"]);
                        }
                        if (MMChargesDTO.ChargeDetailInputName == "VAT")
                        {
                            MMChargesDTO.MMChargesInputValue = Convert.ToDouble(Final["VAT"]);
                        }
                    }
                    MMChargesData.Add(MMChargesDTO);
                }
                // Charges are evaluated in list order, and each result is stored before the next
                // formula is built. A charge can therefore use the calculated value of any earlier
                // charge.
                for (int j = 0; j < MMChargesData.Count; j++)
                {
                    string Expression = MMChargesData[j].FormulaExpression;
                    // Doubled braces are collapsed first, so that {{Disc_Input}} matches the
                    // single-brace placeholders built below. A null FormulaExpression throws here.
                    Expression = Expression.Replace("{{", "{");
                    Expression = Expression.Replace("}}", "}");
                    // Every charge's placeholders are tried against this formula, including its
                    // own. For example, with charge Disc at input 5 and calculated 40, the text
                    // "{Disc_Input}+{Disc_Calc}" becomes "5+40" before evaluation.
                    for (int k = 0; k < MMChargesData.Count; k++)
                    {
                        string InputStr = "{" + MMChargesData[k].FormulaName + "_Input" + "}";
                        Expression = Expression.Replace(InputStr, MMChargesData[k].MMChargesInputValue.ToString());
                        Expression = Expression.Replace("{" + MMChargesData[k].FormulaName + "_Calc" + "}", MMChargesData[k].MMChargesCalculatedValue.ToString());
                        // The _CalcFC placeholder is filled with MMChargesCalculatedValue, the
                        // same value as _Calc.
                        Expression = Expression.Replace("{" + MMChargesData[k].FormulaName + "_CalcFC" + "}", MMChargesData[k].MMChargesCalculatedValue.ToString());
                    }
                    // A new ExpressionDTO is built for each charge, so tax rates set for one
                    // charge do not carry over to the next.
                    ExpressionDTO expressionDTO = new ExpressionDTO();
                    expressionDTO.Quantity = MMDetailDTO.MMDetailGoodQuantity;
                    expressionDTO.Rate =Convert.ToDouble(MMDetailDTO.MMDetailRate);
                    expressionDTO.Value = Convert.ToDouble(MMDetailDTO.MMDetailItemBasicValue);
                    // FCV is given the same basic value as Value.
                    expressionDTO.FCV = Convert.ToDouble(MMDetailDTO.MMDetailItemBasicValue);
                    if (Final != null)
                    {
                        // A tax rate goes into the evaluator's inputs only for a charge whose
                        // input id is not -1, whose field type is DutyTable and whose input name
                        // matches that tax. Any other charge leaves these rates as the
                        // ExpressionDTO sets them.
                        if (MMChargesData[j].GenChargeDetailInputId != -1 && MMChargesData[j].InputDataFieldType == "DutyTable")
                        {
                            if (MMChargesData[j].ChargeDetailInputName == "CGST")
                            {
                                expressionDTO.CGST = Convert.ToDouble(Final["CGST"]);
                            }

                            if (MMChargesData[j].ChargeDetailInputName == "SGST")
                            {
                                expressionDTO.SGST = Convert.ToDouble(Final["SGST"]);
                            }

                            if (MMChargesData[j].ChargeDetailInputName == "IGST")
                            {
                                expressionDTO.IGST = Convert.ToDouble(Final["IGST"]);
                            }
                            if (MMChargesData[j].ChargeDetailInputName == "VAT")
                            {
                                expressionDTO.VAT = Convert.ToDouble(Final["VAT"]);
                            }
                        }
                    }
                    // The evaluator gets both the substituted text and the line values in
                    // expressionDTO. Its result is converted to double and becomes this charge's
                    // calculated value.
                    double CalVal = Convert.ToDouble(ICommonFunctionFrameDAL.EvaluateExpression(expressionDTO, Expression));
                    // Operation type 0 books the result as a plus amount and 1 books it as a minus
                    // amount.
                    if (MMChargesData[j].ChargeDetailOperationType == 0D)
                    {
                        MMChargesData[j].MMChargesCalculatedValue = CalVal;
                        MMChargesData[j].MMChargesAmountPlus = CalVal;
                        MMChargesData[j].MMChargesAmountMinus = 0;
                        MMChargesData[j].MMChargesFCCalculatedValue = CalVal;
                    }
                    else if (MMChargesData[j].ChargeDetailOperationType == 1D)
                    {
                        // A deduction keeps a positive calculated value; the sign is expressed
                        // only by putting it in MMChargesAmountMinus.
                        MMChargesData[j].MMChargesCalculatedValue = CalVal;
                        MMChargesData[j].MMChargesAmountMinus = CalVal;
                        MMChargesData[j].MMChargesAmountPlus = 0;
                        MMChargesData[j].MMChargesFCCalculatedValue = CalVal;
                    }
                    else
                    {
                        // Any other operation type still records the calculated value, so later
                        // formulas can use it, but adds nothing to plus or minus.
                        MMChargesData[j].MMChargesCalculatedValue = CalVal;
                        MMChargesData[j].MMChargesAmountMinus = 0;
                        MMChargesData[j].MMChargesAmountPlus = 0;
                        MMChargesData[j].MMChargesFCCalculatedValue = CalVal;
                    }
                }
                // The result has one charge per old charge, in the same order, with inputs,
                // calculated values and plus or minus amounts filled in.
                return MMChargesData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, dropping the local reference to the evaluator.
                ICommonFunctionFrameDAL = null;
            }
        }
    }
}
