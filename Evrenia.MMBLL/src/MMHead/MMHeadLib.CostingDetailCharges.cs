/*
 * Builds the charge lines for one detail line for costing, starting from a list of existing charge
 * definitions. It works in two passes over the same list. The first pass copies each definition
 * into a fresh charge with all amounts cleared. The second pass evaluates each charge's formula in
 * list order, filling its placeholders from the charges and detail values, and stores the result
 * as a plus, minus or neutral amount. Because charges are evaluated in sequence, a formula can use
 * the computed result of any charge earlier in the list.
 */
using System.Collections.Generic;
using System;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemParty;
using TalraVia.DTO.MRPRun;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadLib: IMMHeadLib
    {
        #region DetailChargesPosting
        /// <summary>
        /// This method is for charges formation of a single detail line for costing
        /// </summary>
        public List<MMChargesDTO> DetailChargesPostingForCosting(MMDetailDTO MMDetailDTO, List<MMChargesDTO> oldmmheadcharges, dynamic Final, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            // The expression evaluator is created once per call and shared by every formula
            // evaluated below; the finally block releases it.
            ICommonFunctionFrameDAL commdal = new CommonFunctionFrameDAL();
            try
            {
                List<MMChargesDTO> mmheadchargesresult = new List<MMChargesDTO>();
                // First pass: one new charge per incoming definition, in the same order, so
                // position in the result matches position in the input and fixes evaluation order
                // later.
                for (int iccharges = 0; iccharges < oldmmheadcharges.Count; iccharges++)
                {
                    MMChargesDTO mmcharges = new MMChargesDTO();
                    mmcharges.ChargeDetailContraAccountId = oldmmheadcharges[iccharges].ChargeDetailContraAccountId;
                    mmcharges.ChargeDetailFormulaId = oldmmheadcharges[iccharges].ChargeDetailFormulaId;
                    mmcharges.ChargeDetailId = oldmmheadcharges[iccharges].ChargeDetailId;
                    mmcharges.ChargeDetailPartyAccountId = oldmmheadcharges[iccharges].ChargeDetailPartyAccountId;
                    mmcharges.PartyAccountId = oldmmheadcharges[iccharges].ChargeDetailPartyAccountId;
                    mmcharges.ContraAccountId = oldmmheadcharges[iccharges].ContraAccountId;
                    // Currency and person are set to -1 on every costing charge rather than copied
                    // from the source.
                    mmcharges.CurrencyId = -1;
                    mmcharges.FormulaId = oldmmheadcharges[iccharges].FormulaId;
                    mmcharges.FormulaName = oldmmheadcharges[iccharges].FormulaName;
                    mmcharges.FormulaExpression = oldmmheadcharges[iccharges].FormulaExpression;
                    mmcharges.PersonId = -1;
                    mmcharges.ChargeDetailOperationType = oldmmheadcharges[iccharges].ChargeDetailOperationType;
                    mmcharges.ChargeDetailIncludeInCost = oldmmheadcharges[iccharges].ChargeDetailIncludeInCost;
                    mmcharges.ChargeDetailIncludeInRealisation = oldmmheadcharges[iccharges].ChargeDetailIncludeInRealisation;
                    mmcharges.ChargeDetailContraAccountType = oldmmheadcharges[iccharges].ChargeDetailContraAccountType;
                    mmcharges.ChargeDetailContraAccountMerge = oldmmheadcharges[iccharges].ChargeDetailContraAccountMerge;
                    mmcharges.ChargeDetailPartyAccountType = oldmmheadcharges[iccharges].ChargeDetailPartyAccountType;
                    mmcharges.ChargeDetailPartyAccountMerge = oldmmheadcharges[iccharges].ChargeDetailPartyAccountMerge;
                    // All amounts start at zero, so in the second pass a reference to a charge
                    // that has not been evaluated yet resolves to "0".
                    mmcharges.MMChargesAmountPlus = 0.0;
                    mmcharges.MMChargesAmountMinus = 0.0;
                    mmcharges.MMChargesCalculatedOn = 0.0;
                    mmcharges.MMChargesCalculatedValue = 0.0;
                    mmcharges.MMChargesFCCalculatedValue = 0.0;
                    mmcharges.MMChargesSlNo = oldmmheadcharges[iccharges].MMChargesSlNo;
                    mmcharges.InputDataFieldType = oldmmheadcharges[iccharges].InputDataFieldType;
                    mmcharges.GenChargeDetailInputId = oldmmheadcharges[iccharges].GenChargeDetailInputId;
                    mmcharges.ChargeDetailInputName = oldmmheadcharges[iccharges].ChargeDetailInputName;
                    // Only the charge whose input id equals this constant takes its input value
                    // from the detail line's discount percentage; every other charge keeps the
                    // stored input value.
                    if (oldmmheadcharges[iccharges].GenChargeDetailInputId == -1499999995)
                    {
                        mmcharges.MMChargesInputValue = MMDetailDTO.MMDetailDiscountPercentage;
                    }
                    else
                    {
                        mmcharges.MMChargesInputValue = oldmmheadcharges[iccharges].MMChargesInputValue;
                    }
                    mmheadchargesresult.Add(mmcharges);
                }
                // Second pass, strictly in list order: charge ic is computed after charges 0 to
                // ic-1 already hold their results.
                for (int ic = 0; ic < mmheadchargesresult.Count; ic++)
                {
                    string strFormulaExpression = mmheadchargesresult[ic].FormulaExpression;
                    // Doubled braces are collapsed to single ones first, so "{{Freight_Input}}"
                    // and "{Freight_Input}" both match the placeholders built below.
                    strFormulaExpression = strFormulaExpression.Replace("{{", "{");
                    strFormulaExpression = strFormulaExpression.Replace("}}", "}");
                    // Substitutes every charge's placeholders into this formula. Example: with
                    // charges A then B, B's formula "{A_Calc}*0.1" becomes "100*0.1" once A has
                    // evaluated to 100, while A's formula referring to "{B_Calc}" would see "0".
                    for (int ip = 0; ip < mmheadchargesresult.Count; ip++)
                    {
                        string strValue3 = "{" + mmheadchargesresult[ip].FormulaName + "_Input}";
                        strFormulaExpression = strFormulaExpression.Replace(strValue3, (mmheadchargesresult[ip].MMChargesInputValue).ToString());
                        strFormulaExpression = strFormulaExpression.Replace("{" + mmheadchargesresult[ip].FormulaName + "_Calc}", (mmheadchargesresult[ip].MMChargesCalculatedValue).ToString());
                        strFormulaExpression = strFormulaExpression.Replace("{" + mmheadchargesresult[ip].FormulaName + "_CalcFC}", (mmheadchargesresult[ip].MMChargesCalculatedValue).ToString());
                    }
                    // Detail-line values the evaluator can use besides the placeholders; Value and
                    // FCV are both taken from the item basic value.
                    ExpressionDTO ExpressionDTO = new ExpressionDTO();
                    ExpressionDTO.Quantity = MMDetailDTO.MMDetailGoodQuantity;
                    ExpressionDTO.Rate = Convert.ToDouble(MMDetailDTO.MMDetailRate);
                    ExpressionDTO.Value = Convert.ToDouble(MMDetailDTO.MMDetailItemBasicValue);
                    ExpressionDTO.FCV = Convert.ToDouble(MMDetailDTO.MMDetailItemBasicValue);
                    // Duty rates are read from Final only for charges with an input id other than
                    // -1 and a DutyTable input type, and only the rate named by the charge's input
                    // name is set; the other rates keep the default values of ExpressionDTO.
                    if (Final != null)
                    {
                        if (mmheadchargesresult[ic].GenChargeDetailInputId != -1 && mmheadchargesresult[ic].InputDataFieldType == "DutyTable")
                        {
                            if (mmheadchargesresult[ic].ChargeDetailInputName == "CGST")
                                ExpressionDTO.CGST = Convert.ToDouble(Final["CGST"]);
                            if (mmheadchargesresult[ic].ChargeDetailInputName == "SGST")
                                ExpressionDTO.SGST = Convert.ToDouble(Final["SGST"]);
                            if (mmheadchargesresult[ic].ChargeDetailInputName == "IGST")
                                ExpressionDTO.IGST = Convert.ToDouble(Final["IGST"]);
                            if (mmheadchargesresult[ic].ChargeDetailInputName == "VAT")
                                ExpressionDTO.VAT = Convert.ToDouble(Final["VAT"]);
                        }
                    }
                    var result = commdal.EvaluateExpression(ExpressionDTO, strFormulaExpression);
                    var output = Convert.ToDouble(result);
                    // Operation type 0 books the result as a plus amount, type 1 as a minus
                    // amount. The calculated and FC values always receive the result, whatever the
                    // type.
                    if (mmheadchargesresult[ic].ChargeDetailOperationType == 0)
                    {
                        mmheadchargesresult[ic].MMChargesCalculatedValue = output;
                        mmheadchargesresult[ic].MMChargesAmountPlus = output;
                        mmheadchargesresult[ic].MMChargesAmountMinus = 0;
                        mmheadchargesresult[ic].MMChargesFCCalculatedValue = output;
                    }
                    else if (mmheadchargesresult[ic].ChargeDetailOperationType == 1)
                    {
                        mmheadchargesresult[ic].MMChargesCalculatedValue = output;
                        mmheadchargesresult[ic].MMChargesAmountMinus = output;
                        mmheadchargesresult[ic].MMChargesAmountPlus = 0;
                        mmheadchargesresult[ic].MMChargesFCCalculatedValue = output;
                    }
                    else
                    {
                        // Any other operation type records the calculated value but adds nothing
                        // to either the plus or the minus side.
                        mmheadchargesresult[ic].MMChargesCalculatedValue = output;
                        mmheadchargesresult[ic].MMChargesAmountMinus = 0;
                        mmheadchargesresult[ic].MMChargesAmountPlus = 0;
                        mmheadchargesresult[ic].MMChargesFCCalculatedValue = output;
                    }
                }
                return mmheadchargesresult;
            }
            catch(Exception ex)
            {
                // Any failure in either pass is passed on to the caller, so no partial charge list
                // is returned.
                throw ex;
            }
            finally
            {
                // Runs on both success and failure, dropping the evaluator reference after the
                // charges are built or the error is raised.
                commdal = null;
            }
        }
        #endregion
    }
}
