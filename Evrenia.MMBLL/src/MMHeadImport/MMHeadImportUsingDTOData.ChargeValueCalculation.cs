/*
 * Computes charge amounts for an MM head DTO and its detail lines by evaluating each charge's
 * formula expression and rolling the results into line and header totals.
 * AssignValueToChargeDetail works line by line: it fills each line's charges, its plus and minus
 * charge totals and its gross and net values, and adds the same charges into the header's item
 * totals. AssignValueToChargeHeader then reads those line values and line charge results. It sums
 * line quantities, rates and values, resolves {{TOT_Code}} terms through
 * HeaderFormulaTotalEvaluationNew, and writes the header's other-amount totals. Because the header
 * pass reads what the detail pass writes, it sees current figures only when the detail pass runs
 * first. Both methods change and return the DTO they are given, and both stamp the party branch
 * currency on it.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Item;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AdminDAL.DTO.Currency;
using TalraVia.DTO.Charge;
using Evrenia.FrameworkDAL.Poco.Formula;
using System.Threading;
#endregion



namespace Evrenia.MMBLL.MMHeadImport
{
	public partial class MMHeadImportUsingDTOData
	{


		/// <summary>
		/// These list fields start empty rather than null.
		/// </summary>
		List<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = new List<BIZTransactionTypeDTO>();
		List<ItemDTO> ItemDTOs = new List<ItemDTO>();
		List<DumpInvoiceDTO> DumpInvoiceDTOs = new List<DumpInvoiceDTO>();
        List<ChargeDTO> ChargeDTOs = new List<ChargeDTO>();
        List<ExchangeDTO> ExchangeDTOs = new List<ExchangeDTO>();

		/// <summary>
		/// Starts as null.
		/// </summary>
		private string[] Tempheaders = null;
		public MMHeadImportUsingDTOData() { }

		/// <summary>
		/// Evaluates every header-level charge against totals taken from all detail lines. The
		/// charge results go into plus, minus or neither bucket by operation type, and the header's
		/// other-amount totals are set in base and foreign currency.
		/// </summary>
		public MMHeadDTO AssignValueToChargeHeader(MMHeadDTO MMHeadDTO, int PartyBranchCurrencyId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
		{
			ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{
				int BranchCurrencyId = PartyBranchCurrencyId;
				// Places passed to TruncateDecimal for every amount and running total in this
				// method.
				int DecimalPlaceRoundOffType = 2;
				List<MMChargesDTO> MMChargesListDTO = CommonFunctionFrameDAL.ConvertILisTToList(MMHeadDTO.MMChargesArray);

				double TotalHeaderOtherAmountPlus = 0;
				double TotalHeaderOtherAmountMinus = 0;
				double TotalHeaderOtherAmountPlusFCD = 0;
				double TotalHeaderOtherAmountMinusFCD = 0;

				// Rate is summed across lines rather than averaged, so a formula reading Rate sees
				// the total of all line rates; for example, lines priced 2 and 3 give Rate 5.
				double TotalQuantity = 0, TotalPrice = 0;

				decimal TotalI_N_V = 0, TotalI_GV = 0, TotalI_BV = 0;

				// These totals read the line values written by AssignValueToChargeDetail,
				// including gross and net, so they reflect that pass only if it already ran.
				for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
				{
					TotalQuantity += MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity;
					TotalPrice += MMHeadDTO.MMDetailArray[i].MMDetailRate;
					TotalI_N_V += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue);
					TotalI_GV += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue);
					TotalI_BV += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue);
				}

				// Charges are evaluated in list order. A placeholder naming a charge later in the
				// list still carries that charge's value from before this call, while earlier ones
				// carry the value just computed.
				for (int i = 0; i < MMChargesListDTO.Count; i++)
				{
					string Expression = MMChargesListDTO[i].FormulaExpression;

					double CalculatedValue = 0;


					// Totals are resolved while the double braces are still present, because the
					// TOT_ scan looks for "{{TOT_" and "}}".
					if (Expression.Contains("{{TOT_"))
					{

						Expression = HeaderFormulaTotalEvaluationNew(MMHeadDTO, Expression, LoginDTO);

					}
					// After this collapse, placeholders take the single-brace form "{Name_Input}"
					// that the loop below searches for.
					Expression = Expression.Replace("{{", "{");
					Expression = Expression.Replace("}}", "}");
					// Each sibling charge can be referenced three ways: its input value, its
					// base-currency calculated value, or its foreign-currency calculated value.
					// All three are inserted as text.
					for (int j = 0; j < MMChargesListDTO.Count; j++)
					{
						string exp = "{" + MMChargesListDTO[j].FormulaName + "_Input}";
						Expression = Expression.Replace(exp, MMChargesListDTO[j].MMChargesInputValue.ToString() ?? "");
						Expression = Expression.Replace("{" + MMChargesListDTO[j].FormulaName + "_Calc}", MMChargesListDTO[j].MMChargesCalculatedValue.ToString() ?? "");
						Expression = Expression.Replace("{" + MMChargesListDTO[j].FormulaName + "_CalcFC}", MMChargesListDTO[j].MMChargesFCCalculatedValue.ToString() ?? "");
					}

					// The header expression sees totals across all lines, unlike the detail pass,
					// which gives each charge its own line's quantity and rate.
					ExpressionDTO expressionDTO = new ExpressionDTO();
					expressionDTO.Quantity = TotalQuantity;
					expressionDTO.Rate = TotalPrice;
					expressionDTO.TotalGrossValue = Convert.ToDouble(TotalI_GV);
					expressionDTO.TotalValue = Convert.ToDouble(TotalI_BV);
					expressionDTO.Value = Convert.ToDouble(TotalI_N_V);

					CalculatedValue = Convert.ToDouble(CommonFunctionFrameDAL.EvaluateExpression(expressionDTO, Expression));



					// Type 0 adds to the plus bucket and type 1 to the minus bucket. Any other
					// value records the amount but leaves both buckets at 0, so it counts toward
					// neither total. For example, CalculatedValue 10 with conversion 1.5 gives a
					// base value of 15 and a foreign-currency value of 10 before TruncateDecimal.
					if (MMChargesListDTO[i].ChargeDetailOperationType == 0)
					{
						MMChargesListDTO[i].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * MMChargesListDTO[i].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
						MMChargesListDTO[i].MMChargesAmountPlus = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * MMChargesListDTO[i].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
						// The foreign-currency total adds the raw result, before conversion, so it
						// matches MMChargesFCCalculatedValue. The base totals below add the
						// converted amounts instead.
						TotalHeaderOtherAmountPlusFCD = CommonFunctionFrameDAL.TruncateDecimal(TotalHeaderOtherAmountPlusFCD + CalculatedValue, DecimalPlaceRoundOffType);
						MMChargesListDTO[i].MMChargesAmountMinus = 0;
						MMChargesListDTO[i].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * 1, DecimalPlaceRoundOffType);
					}
					else if (MMChargesListDTO[i].ChargeDetailOperationType == 1)
					{
						MMChargesListDTO[i].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * MMChargesListDTO[i].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
						MMChargesListDTO[i].MMChargesAmountMinus = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * MMChargesListDTO[i].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
						TotalHeaderOtherAmountMinusFCD = CommonFunctionFrameDAL.TruncateDecimal(TotalHeaderOtherAmountMinusFCD + CalculatedValue, DecimalPlaceRoundOffType);
						MMChargesListDTO[i].MMChargesAmountPlus = 0;
						MMChargesListDTO[i].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * 1, DecimalPlaceRoundOffType);
					}
					else
					{
						MMChargesListDTO[i].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * MMChargesListDTO[i].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
						MMChargesListDTO[i].MMChargesAmountMinus = 0;
						MMChargesListDTO[i].MMChargesAmountPlus = 0;
						MMChargesListDTO[i].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * 1, DecimalPlaceRoundOffType);
					}


					// These base totals are cut again after each addition, so rounding is applied
					// step by step rather than once at the end.
					TotalHeaderOtherAmountPlus = CommonFunctionFrameDAL.TruncateDecimal(TotalHeaderOtherAmountPlus + MMChargesListDTO[i].MMChargesAmountPlus, DecimalPlaceRoundOffType);
					TotalHeaderOtherAmountMinus = CommonFunctionFrameDAL.TruncateDecimal(TotalHeaderOtherAmountMinus + MMChargesListDTO[i].MMChargesAmountMinus, DecimalPlaceRoundOffType);

				}
				// The header currency is overwritten with the party branch currency. The detail
				// pass sets that same currency on each line as its transaction currency.
				MMHeadDTO.CurrencyId = BranchCurrencyId;

				MMHeadDTO.MMHeadTotalOtherAmountPlus = TotalHeaderOtherAmountPlus;
				MMHeadDTO.MMHeadTotalOtherAmountMinus = TotalHeaderOtherAmountMinus;
				MMHeadDTO.MMHeadTotalOtherAmountPlusFC = TotalHeaderOtherAmountPlusFCD;
				MMHeadDTO.MMHeadTotalOtherAmountMinusFC = TotalHeaderOtherAmountMinusFCD;
				return MMHeadDTO;
			}
			catch (Exception ex)
			{
                // Rethrows to the caller; the finally block still runs first.
                throw ex;
			}
			finally
			{
                // Drops the local helper reference whether the method returns or throws.
                CommonFunctionFrameDAL = null;
			}

		}

		/// <summary>
		/// Replaces each "{{TOT_Code}}" term of an expression with the sum of that code's
		/// foreign-currency charge value over all detail lines. Each term is found within the
		/// text, whatever operators or spaces surround it; for example, "{{TOT_FRT}}+{{TOT_INS}}"
		/// with FRT values 10 and 5 on two lines becomes "15+..." once FRT is done.
		/// </summary>
		string HeaderFormulaTotalEvaluationNew(MMHeadDTO MMHeadDTO, string Expression, LoginDTO LoginDTO)
		{
			try
			{
				double ResultValue = 0;
				// An expression with no TOT_ term is returned unchanged.
				if (Expression.Contains("{{TOT_"))
				{

					// Splitting on '+' only bounds the scan. Each term is then located by IndexOf
					// inside its segment, so other operators within a segment do not matter.
					string[] FormulaSplitArray = Expression.Split(new char[] { '+' });

					for (int i = 0; i < FormulaSplitArray.Length; i++)
					{
						string ResultFormula = Convert.ToString(FormulaSplitArray[i]);
						// Empty segments, as from a leading '+' or from "++", are skipped. The
						// while loop is the body of this if.
						if (ResultFormula != "")

							while (ResultFormula.Contains("{{TOT_"))
							{

								int TermStart = ResultFormula.IndexOf("{{TOT_");
								int TermEnd = ResultFormula.IndexOf("}}", TermStart);
								// Without this break, an unclosed term would stay in the segment
								// and the loop would never end; the term is left in the expression
								// as is.
								if (TermEnd < 0)
								{
									break;
								}
								string ChargeTerm = ResultFormula.Substring(TermStart, TermEnd + 2 - TermStart);
								// Strips the six-character prefix "{{TOT_" and the two-character
								// suffix "}}". For example, "{{TOT_FRT}}" has length 11, so the
								// code is Substring(6, 3), which is "FRT".
								string ChargeCode = ChargeTerm.Substring(6, ChargeTerm.Length - 8);
								// Reset for each term, so two different codes in one segment are
								// summed separately.
								ResultValue = 0;

								for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
								{
									for (int k = 0; k < MMHeadDTO.MMDetailArray[j].MMChargesArray.Count; k++)
									{
										if (MMHeadDTO.MMDetailArray[j].MMChargesArray[k].FormulaName == ChargeCode)
										{
											ResultValue += MMHeadDTO.MMDetailArray[j].MMChargesArray[k].MMChargesFCCalculatedValue;
										}
									}
								}
								// A code no line carries yields 0.
								Expression = Expression.Replace(ChargeTerm, ResultValue.ToString());
								// Replacing the term in the segment lets the while loop move on to
								// the next term. Replace also removes every copy of the same term,
								// so it is summed only once per segment.
								ResultFormula = ResultFormula.Replace(ChargeTerm, ResultValue.ToString());
							}
					}
				}
				return Expression;
			}
			catch (Exception Ex)
			{
				throw Ex;
			}
		}

		/// <summary>
		/// Evaluates each detail line's charges against that line's own quantity and rates. It then
		/// sets the line's charge totals, gross and net values in base and foreign currency, and
		/// sums the same charges into the header's item totals.
		/// </summary>
		public MMHeadDTO AssignValueToChargeDetail(MMHeadDTO MMHeadDTO, int PartyBranchCurrencyId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
		{
			ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{
				int BranchCurrencyId = PartyBranchCurrencyId;
				int DecimalPlaceRoundOffType = 2;
				double MMChargesCurrencyConversion = 0;

				double TotalHeaderOtherAmountPlus = 0;
				double TotalHeaderOtherAmountMinus = 0;
				double TotalHeaderOtherAmountPlusFCD = 0;
				double TotalHeaderOtherAmountMinusFCD = 0;
				for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
				{
					double TotalItemChargeAmountPlus = 0;
					double TotalItemChargeAmountMinus = 0;
					double TotalItemChargeAmountPlusFCD = 0;
					double TotalItemChargeAmountMinusFCD = 0;
					// Every line takes the party branch currency as its transaction currency,
					// matching the currency the header pass writes.
					MMHeadDTO.MMDetailArray[i].TransactionCurrencyId = BranchCurrencyId;

					List<MMChargesDTO> DetailMMChargesListDTO = CommonFunctionFrameDAL.ConvertILisTToList(MMHeadDTO.MMDetailArray[i].MMChargesArray);
					for (int j = 0; j < DetailMMChargesListDTO.Count; j++)
					{
						string Expression = DetailMMChargesListDTO[j].FormulaExpression;
						if (DetailMMChargesListDTO[j].InputDataFieldType == "Formula")
						{
							// For a formula charge with a formula id other than -1, the stored
							// expression is replaced by the expression loaded through GenericDal.
							// A caller whose lines carry such charges must therefore pass a
							// GenericDal, since its default is null.
							if (DetailMMChargesListDTO[j].FormualBasedFormulaId != -1)
							{
								Formula FormulaDTO = GenericDal.Get<Formula>(DetailMMChargesListDTO[j].FormualBasedFormulaId, LoginDTO);
								Expression = FormulaDTO.Expression;
							}
						}


						Expression = Expression.Replace("{{", "{");
						Expression = Expression.Replace("}}", "}");
						// Placeholders resolve only against charges on the same line. A later
						// charge still shows the value it had before this call.
						for (int k = 0; k < DetailMMChargesListDTO.Count; k++)
						{
							string exp = "{" + DetailMMChargesListDTO[k].FormulaName + "_Input}";
							Expression = Expression.Replace(exp, DetailMMChargesListDTO[k].MMChargesInputValue.ToString() ?? "");
							Expression = Expression.Replace("{" + DetailMMChargesListDTO[k].FormulaName + "_Calc}", DetailMMChargesListDTO[k].MMChargesCalculatedValue.ToString() ?? "");
							Expression = Expression.Replace("{" + DetailMMChargesListDTO[k].FormulaName + "_CalcFC}", DetailMMChargesListDTO[k].MMChargesFCCalculatedValue.ToString() ?? "");
						}

						ExpressionDTO expressionDTO = new ExpressionDTO();
						expressionDTO.Quantity = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity);
						expressionDTO.Rate = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
						// Value and FCV are computed here from quantity times rate, not taken from
						// the line's stored values. For example, quantity 4 at rate 2.5 gives
						// Value 10.
						expressionDTO.Value = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) * Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
						expressionDTO.FCV = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) * Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRateFC);
						double CalculatedValue = Convert.ToDouble(CommonFunctionFrameDAL.EvaluateExpression(expressionDTO, Expression));
						MMChargesCurrencyConversion = DetailMMChargesListDTO[j].MMChargesCurrencyConversion;
						// Same bucket rules as the header pass: type 0 is plus, type 1 is minus,
						// and any other type counts toward neither.
						if (DetailMMChargesListDTO[j].ChargeDetailOperationType == 0)
						{
							DetailMMChargesListDTO[j].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * DetailMMChargesListDTO[j].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
							DetailMMChargesListDTO[j].MMChargesAmountPlus = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * DetailMMChargesListDTO[j].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
							// Each foreign-currency amount goes into both the line's running total
							// and the header's running total.
							TotalItemChargeAmountPlusFCD = CommonFunctionFrameDAL.TruncateDecimal(TotalItemChargeAmountPlusFCD + CalculatedValue, DecimalPlaceRoundOffType);
							TotalHeaderOtherAmountPlusFCD = CommonFunctionFrameDAL.TruncateDecimal(TotalHeaderOtherAmountPlusFCD + CalculatedValue, DecimalPlaceRoundOffType);
							DetailMMChargesListDTO[j].MMChargesAmountMinus = 0;
							DetailMMChargesListDTO[j].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * 1, DecimalPlaceRoundOffType);
						}
						else if (DetailMMChargesListDTO[j].ChargeDetailOperationType == 1)
						{
							DetailMMChargesListDTO[j].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * DetailMMChargesListDTO[j].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
							DetailMMChargesListDTO[j].MMChargesAmountMinus = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * DetailMMChargesListDTO[j].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
							TotalItemChargeAmountMinusFCD = CommonFunctionFrameDAL.TruncateDecimal(TotalItemChargeAmountMinusFCD + CalculatedValue, DecimalPlaceRoundOffType);
							TotalHeaderOtherAmountMinusFCD = CommonFunctionFrameDAL.TruncateDecimal(TotalHeaderOtherAmountMinusFCD + CalculatedValue, DecimalPlaceRoundOffType);
							DetailMMChargesListDTO[j].MMChargesAmountPlus = 0;
							DetailMMChargesListDTO[j].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * 1, DecimalPlaceRoundOffType);
						}
						else
						{
							DetailMMChargesListDTO[j].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * DetailMMChargesListDTO[j].MMChargesCurrencyConversion, DecimalPlaceRoundOffType);
							DetailMMChargesListDTO[j].MMChargesAmountMinus = 0;
							DetailMMChargesListDTO[j].MMChargesAmountPlus = 0;
							DetailMMChargesListDTO[j].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(CalculatedValue * 1, DecimalPlaceRoundOffType);
						}

						// Each sum goes through decimal before it is cut, which keeps binary
						// double error out of the addition.
						TotalItemChargeAmountPlus = CommonFunctionFrameDAL.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TotalItemChargeAmountPlus) + Convert.ToDecimal(DetailMMChargesListDTO[j].MMChargesAmountPlus)), DecimalPlaceRoundOffType);
						TotalItemChargeAmountMinus = CommonFunctionFrameDAL.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TotalItemChargeAmountMinus) + Convert.ToDecimal(DetailMMChargesListDTO[j].MMChargesAmountMinus)), DecimalPlaceRoundOffType);
						TotalHeaderOtherAmountPlus = CommonFunctionFrameDAL.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TotalHeaderOtherAmountPlus) + Convert.ToDecimal(DetailMMChargesListDTO[j].MMChargesAmountPlus)), DecimalPlaceRoundOffType);
						TotalHeaderOtherAmountMinus = CommonFunctionFrameDAL.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TotalHeaderOtherAmountMinus) + Convert.ToDecimal(DetailMMChargesListDTO[j].MMChargesAmountMinus)), DecimalPlaceRoundOffType);
						// A formula charge's result is stored as its input value before later
						// charges on the line are evaluated. A later reference to "{Name_Input}"
						// therefore sees the result without conversion, not the original input.
						if (DetailMMChargesListDTO[j].InputDataFieldType == "Formula")
						{
							DetailMMChargesListDTO[j].MMChargesInputValue = CalculatedValue;
						}
					}


					// Puts the evaluated list back on the line, so the line holds the updated
					// charge values.
					MMHeadDTO.MMDetailArray[i].MMChargesArray = DetailMMChargesListDTO;
					MMHeadDTO.MMDetailArray[i].MMDetailItemPlus = TotalItemChargeAmountPlus;
					MMHeadDTO.MMDetailArray[i].MMDetailItemMinus = TotalItemChargeAmountMinus;
					MMHeadDTO.MMDetailArray[i].MMDetailItemAmountPlusFC = TotalItemChargeAmountPlusFCD;
					MMHeadDTO.MMDetailArray[i].MMDetailItemAmountMinusFC = TotalItemChargeAmountMinusFCD;

					// Gross is basic plus charges minus deductions; for example, basic 100, plus
					// 12.5 and minus 2 give 110.5.
					decimal I_GV = Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemPlus) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemMinus);
					MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue = Convert.ToDouble(I_GV);

					decimal I_GVF = Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValueFC) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemAmountPlusFC) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemAmountMinusFC);
					MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValueFC = Convert.ToDouble(I_GVF);

					// Net is set equal to gross; nothing else is deducted at this stage.
					MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue = MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue;

					MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValueFC;

				}

				// These go to the header's item totals, which are separate from the other-amount
				// totals that AssignValueToChargeHeader writes.
				MMHeadDTO.MMHeadTotalItemAmountPlus = TotalHeaderOtherAmountPlus;
				MMHeadDTO.MMHeadTotalItemAmountMinus = TotalHeaderOtherAmountMinus;
				MMHeadDTO.MMHeadTotalItemAmountPlusFC = TotalHeaderOtherAmountPlusFCD;
				MMHeadDTO.MMHeadTotalItemAmountMinusFC = TotalHeaderOtherAmountMinusFCD;

				return MMHeadDTO;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
                CommonFunctionFrameDAL = null;
			}



		}


		/// <summary>
		/// Static, so this one Mutex is shared by all instances of the class.
		/// </summary>
		private static Mutex _sessionMutex = new Mutex();

	}


}
