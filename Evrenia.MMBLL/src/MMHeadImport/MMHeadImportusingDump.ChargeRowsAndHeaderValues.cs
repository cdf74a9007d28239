/*
 * Builds the charge rows of an imported document from a CSV record and then computes the header
 * charges from their formulas. AssignHeaderCharges and AssignDetailCharges look up a charge
 * definition by id in the class's shared ChargeDTOs list and create one MMChargesDTO per charge
 * detail. They read input values from CSV columns whose names match the detail's element code,
 * take an exchange rate from the shared ExchangeDTOs list, and pick party and contra accounts per
 * OU and store. AssignValueToChargeHeader later expands {{TOT_...}} terms from the line charges
 * through HeaderFormulaTotalEvaluationNew, evaluates each header formula and writes plus and minus
 * totals onto the header, so line charges need their calculated values before it runs.
 * GenerateMailError composes an error mail body and hands it to GenerateMail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Oracle.DataAccess.Client;
using System.IO;
using System.Transactions;

using TalraVia;
using TalraVia.DTO;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Charge;

using Evrenia.CostingDAL.DTO;


using Evrenia.AdminDAL.DTO.Currency;


using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;


namespace Evrenia.MMBLL.MMHeadImport
{
    public partial class MMHeadImportusingDump
    {
        /// <summary>
        /// Composes a plain-text body and passes it to GenerateMail with the caller's subject,
        /// event type, path and file name. With an Error, the body carries the subject, the error
        /// message and, when present, the inner exception's text. With a null Error it only reports
        /// a failed validation. Any failure while building or sending the mail is rethrown to the
        /// caller.
        /// </summary>
        void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string MessageBody = "";
                if (Error != null)
                {
                    MessageBody = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";

                    if (Error.InnerException != null)
                    {
                        MessageBody += "Inner Exception: " + Convert.ToString(Error.InnerException) + "\r\n\r\n\r\n";
                    }
                }
                else
                {
                    MessageBody = "Hi\r\nValidation Failed\r\n";
                }
                CommonFunctionFrameDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, MessageBody, Path, FileName);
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
        /// Replaces MMHeadDTO.MMChargesArray with one row per detail of the charge whose id is
        /// HeaderChargeId, taking input values from the current CSV record. When HeaderChargeId is
        /// -1 the header's charges are left as they are. Calculated and amount fields start at 0,
        /// and AssignValueToChargeHeader fills them later.
        /// </summary>
        private MMHeadDTO AssignHeaderCharges(int HeaderChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, LumenWorks.Framework.IO.Csv.CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                // When the header has no party branch (PartyBranchId -1), CurrencyId stays -1 and
                // the rate stays 1, so every row gets currency -1 and a neutral conversion factor.
                int CurrencyId = -1;
                double ExchangeConversionRate = 1;
                int BaseCurrencyId = -1;
                int CurrencyRoundOff = 2;

                BaseCurrencyId = OuCurrencyId;
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    // Candidate rates convert the OU currency to the party branch currency and are
                    // dated on or before the document date. The first match in ExchangeDTOs order
                    // is used, so the list's order decides which rate wins. With no match the rate
                    // stays 1.
                    List<ExchangeDTO> ExchangeDTOColl = ExchangeDTOs.FindAll(delegate (ExchangeDTO DTO11) { return DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate; });
                    if (ExchangeDTOColl.Count > 0)
                    {
                        ExchangeConversionRate = Convert.ToDouble(ExchangeDTOColl[0].TempExchangeConversionRate);
                    }
                }

                if (HeaderChargeId != -1)
                {
                    List<MMChargesDTO> MMChargesArray = new List<MMChargesDTO>();

                    // If several definitions share the id, the first one is used. A missing id
                    // throws before any row is built, which leaves the header's existing charge
                    // list in place.
                    List<ChargeDTO> ChargeDTOColl = ChargeDTOs.FindAll(delegate (ChargeDTO DTO10) { return DTO10.ChargeId == HeaderChargeId; });
                    if (ChargeDTOColl.Count == 0)
                    {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + HeaderChargeId);
                    }
                    ChargeDTO ChargeDTOObj = ChargeDTOColl[0];

                    // Sorting the shared definition's detail list in place means rows are created
                    // in serial order, and later lookups of this charge see the list already
                    // sorted.
                    ChargeDTOObj.ChargeDetailArray = ChargeDTOObj.ChargeDetailArray.OrderBy(d => d.ChargeDetailSlNo).ToList();

                    for (int kk = 0; kk < ChargeDTOObj.ChargeDetailArray.Count; kk++)
                    {
                        MMChargesDTO MMChargesDTOObj = new MMChargesDTO();
                        MMChargesDTOObj.MMChargesId = 0;
                        MMChargesDTOObj.DocumentId = 0;
                        MMChargesDTOObj.DocumentDetailId = -1;
                        MMChargesDTOObj.MMChargesSlNo = (short)ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailSlNo;
                        MMChargesDTOObj.FormulaId = ChargeDTOObj.ChargeDetailArray[kk].FormulaId;

                        for (int i = 0; i < FieldCount; i++)
                        {
                            if (headers[i].ToString().ToLower() == "h-" + ChargeDTOObj.ChargeDetailArray[kk].ChargeElementCode.ToLower())
                            {
                                MMChargesDTOObj.MMChargesInputValue = Convert.ToDouble(csv[i]);
                            }
                        }
                        MMChargesDTOObj.MMChargesInputType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailInputValueType;
                        MMChargesDTOObj.MMChargesCalculatedOn = 0;
                        MMChargesDTOObj.MMChargesCalculatedValue = 0;
                        MMChargesDTOObj.MMChargesAmountPlus = 0;
                        MMChargesDTOObj.MMChargesAmountMinus = 0;
                        MMChargesDTOObj.ChargeDetailId = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailId;
                        MMChargesDTOObj.ChargeDetailOperationType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailOperationType;
                        MMChargesDTOObj.ChargeDetailFormulaId = ChargeDTOObj.ChargeDetailArray[kk].FormulaId;
                        MMChargesDTOObj.FormulaName = ChargeDTOObj.ChargeDetailArray[kk].FormulaName;
                        MMChargesDTOObj.FormulaExpression = ChargeDTOObj.ChargeDetailArray[kk].FormulaExpression;
                        MMChargesDTOObj.MMChargesFCCalculatedValue = 0;
                        MMChargesDTOObj.CurrencyId = CurrencyId;

                        MMChargesDTOObj.MMChargesCurrencyConversion = ExchangeConversionRate;


                        // An OU-and-store entry with ForAccountType 0 overrides the party account,
                        // and one with ForAccountType 1 overrides the contra account. Both must
                        // match the header's OUId and StoreId, and the first match wins. Without a
                        // match the detail's own default account is used.
                        List<ChargeDetailOUDTO> ChargeDetailOUDTOPartyColl = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailOUDTOs.FindAll(delegate (ChargeDetailOUDTO DTO) { return DTO.OuId == MMHeadDTO.OUId && DTO.StoreId == MMHeadDTO.StoreId && DTO.ForAccountType == 0; });
                        if (ChargeDetailOUDTOPartyColl.Count > 0)
                        {
                            MMChargesDTOObj.PartyAccountId = ChargeDetailOUDTOPartyColl[0].AccountId;
                        }
                        else
                        {
                            MMChargesDTOObj.PartyAccountId = ChargeDTOObj.ChargeDetailArray[kk].PartyAccountId;
                        }
                        List<ChargeDetailOUDTO> ChargeDetailOUDTOContraColl = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailOUDTOs.FindAll(delegate (ChargeDetailOUDTO DTO) { return DTO.OuId == MMHeadDTO.OUId && DTO.StoreId == MMHeadDTO.StoreId && DTO.ForAccountType == 1; });
                        if (ChargeDetailOUDTOContraColl.Count > 0)
                        {
                            MMChargesDTOObj.ContraAccountId = ChargeDetailOUDTOContraColl[0].AccountId;
                        }
                        else
                        {
                            MMChargesDTOObj.ContraAccountId = ChargeDTOObj.ChargeDetailArray[kk].ContraAccountId;
                        }


                        // Reason, remarks and person take the same fixed values on every row,
                        // whatever the CSV holds.
                        MMChargesDTOObj.MMChargesReason = "";
                        MMChargesDTOObj.MMChargesRemarks = "1";
                        MMChargesDTOObj.PersonId = -1;
                        MMChargesDTOObj.ChargeDetailIncludeInRealisation = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailIncludeInRealisation;
                        MMChargesDTOObj.ChargeDetailIncludeInCost = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailIncludeInCost;
                        MMChargesDTOObj.ChargeDetailPartyAccountType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailPartyAccountType;
                        MMChargesDTOObj.ChargeDetailContraAccountType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailContraAccountType;

                        MMChargesArray.Add(MMChargesDTOObj);
                    }
                    // The new list replaces the header's previous charges rather than adding to
                    // them.
                    MMHeadDTO.MMChargesArray = MMChargesArray;
                }






                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Works like AssignHeaderCharges but writes the rows into MMDetailDTO.MMChargesArray and
        /// returns the line. It differs in three ways: columns are matched by the bare element
        /// code, the shared definition's detail list is not sorted in place, and each row also
        /// records its input data field type and field id. A DetailChargeId of -1 returns the line
        /// with its charges unchanged.
        /// </summary>
        private MMDetailDTO AssignDetailCharges(int DetailChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, MMDetailDTO MMDetailDTO, LumenWorks.Framework.IO.Csv.CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                int CurrencyId = -1;
                double ExchangeConversionRate = 1;
                int BaseCurrencyId = -1;

                int CurrencyRoundOff = 2;

                BaseCurrencyId = OuCurrencyId;
                // Rate selection is the same as for header charges: the currency and rate come
                // from the header's party branch and date, not from the line.
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    List<ExchangeDTO> ExchangeDTOColl = ExchangeDTOs.FindAll(delegate (ExchangeDTO DTO11) { return DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate; });
                    if (ExchangeDTOColl.Count > 0)
                    {
                        ExchangeConversionRate = Convert.ToDouble(ExchangeDTOColl[0].TempExchangeConversionRate);
                    }
                }


                if (DetailChargeId != -1)
                {

                    List<ChargeDTO> ChargeDTOColl = ChargeDTOs.FindAll(delegate (ChargeDTO DTO10) { return DTO10.ChargeId == DetailChargeId; });
                    if (ChargeDTOColl.Count == 0)
                    {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + DetailChargeId);
                    }
                    ChargeDTO ChargeDTOObj = ChargeDTOColl[0];





                    // Rows are built in the definition's current order here and sorted by serial
                    // number only after the loop.
                    List<MMChargesDTO> MMChargesArray = new List<MMChargesDTO>();
                    for (int kk = 0; kk < ChargeDTOObj.ChargeDetailArray.Count; kk++)
                    {
                        MMChargesDTO MMChargesDTOObj = new MMChargesDTO();
                        MMChargesDTOObj.MMChargesId = 0;
                        MMChargesDTOObj.DocumentId = 0;
                        MMChargesDTOObj.DocumentDetailId = -1;
                        MMChargesDTOObj.MMChargesSlNo = (short)ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailSlNo;
                        MMChargesDTOObj.FormulaId = ChargeDTOObj.ChargeDetailArray[kk].FormulaId;

                        for (int i = 0; i < FieldCount; i++)
                        {
                            // With no prefix, for element code "FRT" a column named "frt" or "FRT"
                            // matches. The "h-" columns read by header charges therefore never
                            // match a line charge of the same code.
                            if (headers[i].ToString().ToLower() == ChargeDTOObj.ChargeDetailArray[kk].ChargeElementCode.ToLower())
                            {
                                MMChargesDTOObj.MMChargesInputValue = Convert.ToDouble(csv[i]);
                            }
                        }
                        MMChargesDTOObj.MMChargesInputType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailInputValueType;
                        MMChargesDTOObj.MMChargesCalculatedOn = 0;
                        MMChargesDTOObj.MMChargesCalculatedValue = 0;
                        MMChargesDTOObj.MMChargesAmountPlus = 0;
                        MMChargesDTOObj.MMChargesAmountMinus = 0;
                        MMChargesDTOObj.ChargeDetailId = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailId;
                        MMChargesDTOObj.ChargeDetailOperationType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailOperationType;
                        MMChargesDTOObj.ChargeDetailFormulaId = ChargeDTOObj.ChargeDetailArray[kk].FormulaId;
                        MMChargesDTOObj.FormulaName = ChargeDTOObj.ChargeDetailArray[kk].FormulaName;
                        MMChargesDTOObj.FormulaExpression = ChargeDTOObj.ChargeDetailArray[kk].FormulaExpression;
                        MMChargesDTOObj.MMChargesFCCalculatedValue = 0;
                        MMChargesDTOObj.CurrencyId = CurrencyId;

                        MMChargesDTOObj.MMChargesCurrencyConversion = ExchangeConversionRate;


                        List<ChargeDetailOUDTO> ChargeDetailOUDTOPartyColl = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailOUDTOs.FindAll(delegate (ChargeDetailOUDTO DTO) { return DTO.OuId == MMHeadDTO.OUId && DTO.StoreId == MMHeadDTO.StoreId && DTO.ForAccountType == 0; });
                        if (ChargeDetailOUDTOPartyColl.Count > 0)
                        {
                            MMChargesDTOObj.PartyAccountId = ChargeDetailOUDTOPartyColl[0].AccountId;
                        }
                        else
                        {
                            MMChargesDTOObj.PartyAccountId = ChargeDTOObj.ChargeDetailArray[kk].PartyAccountId;
                        }
                        List<ChargeDetailOUDTO> ChargeDetailOUDTOContraColl = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailOUDTOs.FindAll(delegate (ChargeDetailOUDTO DTO) { return DTO.OuId == MMHeadDTO.OUId && DTO.StoreId == MMHeadDTO.StoreId && DTO.ForAccountType == 1; });
                        if (ChargeDetailOUDTOContraColl.Count > 0)
                        {
                            MMChargesDTOObj.ContraAccountId = ChargeDetailOUDTOContraColl[0].AccountId;
                        }
                        else
                        {
                            MMChargesDTOObj.ContraAccountId = ChargeDTOObj.ChargeDetailArray[kk].ContraAccountId;
                        }


                        MMChargesDTOObj.MMChargesReason = "";
                        MMChargesDTOObj.MMChargesRemarks = "1";
                        MMChargesDTOObj.PersonId = -1;
                        MMChargesDTOObj.ChargeDetailIncludeInRealisation = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailIncludeInRealisation;
                        MMChargesDTOObj.ChargeDetailIncludeInCost = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailIncludeInCost;
                        MMChargesDTOObj.ChargeDetailPartyAccountType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailPartyAccountType;
                        MMChargesDTOObj.ChargeDetailContraAccountType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailContraAccountType;
                        MMChargesDTOObj.InputDataFieldType = ChargeDTOObj.ChargeDetailArray[kk].ChargeDetailInputDataFieldType;
                        // The detail's InputDataFieldId is stored in FormualBasedFormulaId, the
                        // property name as spelled.
                        MMChargesDTOObj.FormualBasedFormulaId = ChargeDTOObj.ChargeDetailArray[kk].InputDataFieldId;

                        MMChargesArray.Add(MMChargesDTOObj);
                    }
                    MMDetailDTO.MMChargesArray = MMChargesArray;
                    // OrderBy is a stable sort, so rows with equal serial numbers keep their
                    // definition order.
                    MMDetailDTO.MMChargesArray = MMDetailDTO.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                }
                return MMDetailDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Evaluates each header charge's formula and writes the header's currency and its plus and
        /// minus totals. Totals over all lines give the evaluator its context. Each formula is
        /// rewritten in turn: {{TOT_name}} terms expand to line-charge sums, double braces collapse
        /// to single ones, and {name_Input}, {name_Calc} and {name_CalcFC} are replaced with values
        /// of the header's charges. With no header charges both totals come out 0.
        /// </summary>
        public MMHeadDTO AssignValueToChargeHeader(MMHeadDTO MMHeadDTO, int PartyBranchCurrencyId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                int CurrencyId = PartyBranchCurrencyId;
                int CurrencyRoundOff = 2;

                List<MMChargesDTO> MMChargesDTOCollection = CommonFunctionFrameDAL.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMChargesArray);

                double HeaderTotalOtherAmountPlus = 0;
                double HeaderTotalOtherAmountMinus = 0;
                double ChargeTotalAmountPlus = 0;
                double ChargeTotalAmountMinus = 0;

                double Quantity = 0;
                double Rate = 0;

                decimal Value = 0;
                decimal TotalGrossValue = 0;
                decimal TotalValue = 0;


                // Every figure, Rate included, is summed across lines: two lines with rates 10 and
                // 12 give the evaluator Rate 22. The three values are summed as decimal and
                // converted to double only when handed to the evaluator.
                for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                {
                    Quantity = Quantity + MMHeadDTO.MMDetailArray[j].MMDetailTransactionQuantity;
                    Rate = Rate + MMHeadDTO.MMDetailArray[j].MMDetailRate;
                    Value = Value + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemNetValue);
                    TotalGrossValue = TotalGrossValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemGrossValue);
                    TotalValue = TotalValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemBasicValue);
                }

                for (int k = 0; k < MMChargesDTOCollection.Count; k++)
                {
                    string SourceFormula = MMChargesDTOCollection[k].FormulaExpression;
                    double ExpressionEval = 0;

                    // TOT terms must be expanded while they still have double braces. The two
                    // Replace calls then turn any remaining {{x}} into {x}, so the placeholders
                    // match the single-brace keys built below.
                    if (SourceFormula.Contains("{{TOT_"))
                    {
                        SourceFormula = HeaderFormulaTotalEvaluationNew(MMHeadDTO, SourceFormula, LoginDTO);
                    }

                    SourceFormula = SourceFormula.Replace("{{", "{");
                    SourceFormula = SourceFormula.Replace("}}", "}");

                    // Each charge's name is substituted into the current formula: with a Freight
                    // input of 50, "{Freight_Input}*2" becomes "50*2". Charges are computed in
                    // list order, so a _Calc reference gives an earlier charge's new value but
                    // still the 0 set by AssignHeaderCharges for a later one.
                    for (int h = 0; h < MMChargesDTOCollection.Count; h++)
                    {
                        string InputString = "{" + MMChargesDTOCollection[h].FormulaName + "_Input}";
                        SourceFormula = SourceFormula.Replace(InputString, MMChargesDTOCollection[h].MMChargesInputValue.ToString());
                        SourceFormula = SourceFormula.Replace("{" + MMChargesDTOCollection[h].FormulaName + "_Calc}", MMChargesDTOCollection[h].MMChargesCalculatedValue.ToString());
                        SourceFormula = SourceFormula.Replace("{" + MMChargesDTOCollection[h].FormulaName + "_CalcFC}", MMChargesDTOCollection[h].MMChargesCalculatedValue.ToString());
                    }

                    ExpressionDTO ExpressionObj = new ExpressionDTO();
                    ExpressionObj.Quantity = Quantity;
                    ExpressionObj.Rate = Rate;
                    ExpressionObj.TotalGrossValue = Convert.ToDouble(TotalGrossValue);
                    ExpressionObj.TotalValue = Convert.ToDouble(TotalValue);
                    ExpressionObj.Value = Convert.ToDouble(Value);

                    // The evaluator receives the rewritten text together with the line totals. Its
                    // result is converted to double before any amounts are worked out.
                    ExpressionEval = Convert.ToDouble(CommonFunctionFrameDAL.EvaluateExpression(ExpressionObj, SourceFormula));

                    // Operation type 0 puts the amount on the plus side and 1 on the minus side.
                    // Any other type still gets a calculated value but adds nothing to either
                    // header total. Each amount is the result times the row's conversion rate,
                    // passed to TruncateDecimal with CurrencyRoundOff 2. For example, a result of
                    // 10 at rate 1.5 gives 15 in both the calculated and plus fields.
                    if (MMChargesDTOCollection[k].ChargeDetailOperationType == 0)
                    {
                        MMChargesDTOCollection[k].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(ExpressionEval * MMChargesDTOCollection[k].MMChargesCurrencyConversion, CurrencyRoundOff);
                        MMChargesDTOCollection[k].MMChargesAmountPlus = CommonFunctionFrameDAL.TruncateDecimal(ExpressionEval * MMChargesDTOCollection[k].MMChargesCurrencyConversion, CurrencyRoundOff);
                        // The running charge totals add the unconverted results but are never
                        // written to the header. The header totals come from the converted row
                        // amounts further down.
                        ChargeTotalAmountPlus = CommonFunctionFrameDAL.TruncateDecimal(ChargeTotalAmountPlus + ExpressionEval, CurrencyRoundOff);
                        MMChargesDTOCollection[k].MMChargesAmountMinus = 0;
                        MMChargesDTOCollection[k].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(ExpressionEval * MMChargesDTOCollection[k].MMChargesCurrencyConversion, CurrencyRoundOff);
                    }
                    else if (MMChargesDTOCollection[k].ChargeDetailOperationType == 1)
                    {
                        MMChargesDTOCollection[k].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(ExpressionEval * MMChargesDTOCollection[k].MMChargesCurrencyConversion, CurrencyRoundOff);
                        MMChargesDTOCollection[k].MMChargesAmountMinus = CommonFunctionFrameDAL.TruncateDecimal(ExpressionEval * MMChargesDTOCollection[k].MMChargesCurrencyConversion, CurrencyRoundOff);
                        ChargeTotalAmountMinus = CommonFunctionFrameDAL.TruncateDecimal(ChargeTotalAmountMinus + ExpressionEval, CurrencyRoundOff);
                        MMChargesDTOCollection[k].MMChargesAmountPlus = 0;
                        MMChargesDTOCollection[k].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(ExpressionEval * MMChargesDTOCollection[k].MMChargesCurrencyConversion, CurrencyRoundOff);
                    }
                    else
                    {
                        MMChargesDTOCollection[k].MMChargesCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(ExpressionEval * MMChargesDTOCollection[k].MMChargesCurrencyConversion, CurrencyRoundOff);
                        MMChargesDTOCollection[k].MMChargesAmountMinus = 0;
                        ChargeTotalAmountMinus = 0;
                        MMChargesDTOCollection[k].MMChargesAmountPlus = 0;
                        MMChargesDTOCollection[k].MMChargesFCCalculatedValue = CommonFunctionFrameDAL.TruncateDecimal(ExpressionEval * MMChargesDTOCollection[k].MMChargesCurrencyConversion, CurrencyRoundOff);
                    }

                    // Header totals add up the converted row amounts: plus charges of 10 and 5.5
                    // give MMHeadTotalOtherAmountPlus 15.5. A total with no minus charges stays 0.
                    HeaderTotalOtherAmountPlus = CommonFunctionFrameDAL.TruncateDecimal(HeaderTotalOtherAmountPlus + MMChargesDTOCollection[k].MMChargesAmountPlus, CurrencyRoundOff);
                    HeaderTotalOtherAmountMinus = CommonFunctionFrameDAL.TruncateDecimal(HeaderTotalOtherAmountMinus + MMChargesDTOCollection[k].MMChargesAmountMinus, CurrencyRoundOff);
                }
                // The header's currency is set to the party branch currency passed in, whether or
                // not any charge was computed.
                MMHeadDTO.CurrencyId = CurrencyId;
                MMHeadDTO.MMHeadTotalOtherAmountPlus = HeaderTotalOtherAmountPlus;
                MMHeadDTO.MMHeadTotalOtherAmountMinus = HeaderTotalOtherAmountMinus;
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
        /// Strips every "{{TOT_" and "}}" from the whole expression and treats what remains as a
        /// single formula name. It then returns the sum of all line charges with that name, so
        /// "{{TOT_Freight}}" gives the total of the Freight line charges. An expression such as
        /// "{{TOT_A}}+1" leaves "A+1" as the name, and that matches only a charge named exactly
        /// "A+1". Without the prefix the result is 0.
        /// </summary>
        private double HeaderFormulaTotalEvaluation(MMHeadDTO MMHeadDTO, string Expression, LoginDTO LoginDTO)
        {
            double Result = 0;

            try
            {
                if (Expression.Contains("{{TOT_"))
                {
                    string varType = Expression.Replace("{{TOT_", "");
                    varType = varType.Replace("}}", "");


                    for (int d = 0; d < MMHeadDTO.MMDetailArray.Count; d++)
                    {
                        for (int e = 0; e < MMHeadDTO.MMDetailArray[d].MMChargesArray.Count; e++)
                        {
                            if (MMHeadDTO.MMDetailArray[d].MMChargesArray[e].FormulaName == varType)
                            {
                                Result = Result + MMHeadDTO.MMDetailArray[d].MMChargesArray[e].MMChargesCalculatedValue;
                            }
                        }
                    }


                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Expands each "{{TOT_name}}" term into the sum of MMChargesCalculatedValue over every
        /// line charge whose FormulaName equals name, returning the rewritten expression text.
        /// Each term is found within the text, whatever operators or spaces surround it; for
        /// "{{TOT_Freight}}+{{TOT_Duty}}" with line Freight charges 10 and 5 and one Duty charge 2,
        /// the result is "15+2".
        /// </summary>
        private string HeaderFormulaTotalEvaluationNew(MMHeadDTO MMHeadDTO, string Expression, LoginDTO LoginDTO)
        {
            double Result = 0;

            try
            {
                if (Expression.Contains("{{TOT_"))
                {
                    // The pieces only narrow the search, because each replacement is applied to
                    // the whole Expression. That way every occurrence of a term is substituted,
                    // including ones in other pieces. Terms joined by other operators, as in
                    // "{{TOT_A}}-{{TOT_B}}", share one piece and are handled one after another by
                    // the while loop.
                    string[] SplitArray = Expression.Split('+');

                    for (int i = 0; i < SplitArray.Length; i++)
                    {
                        string varDet = Convert.ToString(SplitArray[i]);
                        if (varDet != "")
                        {
                            while (varDet.Contains("{{TOT_"))
                            {
                                // The closing "}}" is looked for from the term's start. For
                                // "{{TOT_Freight}}", 15 characters long, Substring(6, 7) gives
                                // "Freight". If a piece has "{{TOT_" but no closing braces, the
                                // loop stops and that text is left as it is.
                                int TermStart = varDet.IndexOf("{{TOT_");
                                int TermEnd = varDet.IndexOf("}}", TermStart);
                                if (TermEnd < 0)
                                {
                                    break;
                                }
                                string varTerm = varDet.Substring(TermStart, TermEnd + 2 - TermStart);
                                string varType = varTerm.Substring(6, varTerm.Length - 8);

                                // The sum is reset for each term so that every name gets its own
                                // total. A name that matches no line charge is replaced by 0.
                                Result = 0;
                                for (int d = 0; d < MMHeadDTO.MMDetailArray.Count; d++)
                                {
                                    for (int e = 0; e < MMHeadDTO.MMDetailArray[d].MMChargesArray.Count; e++)
                                    {
                                        if (MMHeadDTO.MMDetailArray[d].MMChargesArray[e].FormulaName == varType)
                                        {
                                            Result = Result + MMHeadDTO.MMDetailArray[d].MMChargesArray[e].MMChargesCalculatedValue;
                                        }
                                    }
                                }
                                Expression = Expression.Replace(varTerm, Result.ToString());
                                // The term must also be removed from the current piece, since the
                                // while condition checks the piece and would otherwise keep
                                // finding the same term forever.
                                varDet = varDet.Replace(varTerm, Result.ToString());

                            }
                        }
                    }


                }
                return Expression;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }
}
