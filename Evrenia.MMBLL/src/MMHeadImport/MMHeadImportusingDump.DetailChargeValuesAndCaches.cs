/*
 * Computes charge amounts per detail line and header totals for imported MM documents, and loads
 * the lookup data that the import uses. AssignValueToChargeDetail walks each detail line's charges
 * in list order. For each charge it fills the formula with the line's quantity and rate and with
 * the values of the line's other charges, evaluates it, and books the result as a plus, minus or
 * neutral amount. It then rolls these amounts up into the line's gross and net values and into the
 * header totals. DefineCacheForonlyOneTransaction reads the transaction types, items, charges with
 * their OU accounts, and exchange rates tied to one dump table into fields of the class, and
 * FindDistinctLot fetches in one query the lots matching every batch number in the given
 * documents.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using TalraVia.DTO.Item;
using TalraVia.DTO.Lot;
using TalraVia.DTO.Charge;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MMHeadImport
{
     public partial class MMHeadImportusingDump
     {
         /// <summary>
         /// Changes the given MMHeadDTO in place and returns that same object; a charge's formula
         /// can refer only to charges on its own detail line.
         /// </summary>
         public MMHeadDTO AssignValueToChargeDetail(MMHeadDTO MMHeadDTO, int PartyBranchCurrencyId, LoginDTO LoginDTO,
                                                    IGenericLazyLoadingFrameDAL GenericDal = null)
         {
             ICommonFunctionFrameDAL commonFunctionFrameDal = new CommonFunctionFrameDAL();
             try
             {
                 int DbConversionLocalCurrencyId = PartyBranchCurrencyId;
                 int DecimalRoundPrecision = 2;
                 var CurrencyConversionRate = (double)0;
                 // The Plus and Minus totals add each charge's amount after it is multiplied by
                 // its conversion rate, while the Loc totals add the raw evaluated charge value.
                 var MMHeadDTOTotalItemNetValuePlus = (double)0;
                 var MMHeadDTOTotalItemNetValueMinus = (double)0;
                 var MMHeadDTOTotalItemNetValuePlusLoc = (double)0;
                 var MMHeadDTOTotalItemNetValueMinusLoc = (double)0;
                 for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                 {
                     // These per-line totals are reset for each detail line, so each line's
                     // figures come only from its own charges.
                     var MMDetailChargeDTOTotalItemNetValuePlus = (double)0;
                     var MMDetailChargeDTOTotalItemNetValueMinus = (double)0;
                     var MMDetailChargeDTOTotalItemNetValueMinusLocal = (double)0;
                     var MMDetailChargeDTOTotalItemNetValuePlusLocal = (double)0;
                     // Every detail line takes the party branch currency, which the header pass
                     // later sets on the header too.
                     MMHeadDTO.MMDetailArray[j].TransactionCurrencyId = DbConversionLocalCurrencyId;


                     List<MMChargesDTO> MMChargeDTOs;
                     MMChargeDTOs =
                         commonFunctionFrameDal.ConvertILisTToList<MMChargesDTO>(
                             MMHeadDTO.MMDetailArray[j].MMChargesArray);
                     // Charges are handled in list order, and the order matters: a charge that
                     // refers to an earlier charge sees that charge's value from this pass, while
                     // a reference to a later charge gets the value the later charge held on
                     // entry.
                     for (int k = 0; k < MMChargeDTOs.Count; k++)
                     {
                         var FormulaExpression = MMChargeDTOs[k].FormulaExpression;
                        
                         if (MMChargeDTOs[k].InputDataFieldType == "Formula")
                         {
                             // An id of -1 keeps the charge's own FormulaExpression, and any other
                             // id loads the stored formula through GenericDal. A caller that omits
                             // GenericDal must therefore have no charge that takes this branch.
                             if (MMChargeDTOs[k].FormualBasedFormulaId != -1)
                             {
                                 Evrenia.FrameworkDAL.Poco.Formula.Formula formula = GenericDal.Get
                                     <Evrenia.FrameworkDAL.Poco.Formula.Formula>(
                                         MMChargeDTOs[k].FormualBasedFormulaId, LoginDTO, null);
                                 FormulaExpression = formula.Expression;
                             }
                         }
                         // Doubled braces become single braces so that {{Name_Input}} matches the
                         // single-brace placeholders replaced below.
                         FormulaExpression = FormulaExpression.Replace("{{", "{");
                         FormulaExpression = FormulaExpression.Replace("}}", "}");

                         // Every charge on the line, including the current one, replaces its
                         // {Name_Input}, {Name_Calc} and {Name_CalcFC} placeholders with its
                         // current input and calculated values.
                         for (int m = 0; m < MMChargeDTOs.Count; m++)
                         {
                             string ChargeName = "{" + MMChargeDTOs[m].FormulaName + "_" + "Input" + "}";
                             FormulaExpression = FormulaExpression.Replace(ChargeName, Convert.ToString(MMChargeDTOs[m].MMChargesInputValue) ?? "");
                             FormulaExpression = FormulaExpression.Replace("{" + MMChargeDTOs[m].FormulaName + "_" + "Calc" + "}", Convert.ToString(MMChargeDTOs[m].MMChargesCalculatedValue) ?? "");
                             FormulaExpression = FormulaExpression.Replace("{" + MMChargeDTOs[m].FormulaName + "_" + "CalcFC" + "}", Convert.ToString(MMChargeDTOs[m].MMChargesCalculatedValue) ?? "");


                         }

                         // The expression also receives the line's quantity and rate; Value and
                         // FCV are both quantity times rate, so quantity 10 and rate 2.5 give 25
                         // for each.
                         ExpressionDTO oExpressionDTO = new ExpressionDTO();
                         oExpressionDTO.Quantity = Convert.ToDouble(MMHeadDTO.MMDetailArray[j].MMDetailTransactionQuantity);
                         oExpressionDTO.Rate = Convert.ToDouble(MMHeadDTO.MMDetailArray[j].MMDetailRate);
                         oExpressionDTO.Value = Convert.ToDouble(MMHeadDTO.MMDetailArray[j].MMDetailTransactionQuantity) *
                                                Convert.ToDouble(MMHeadDTO.MMDetailArray[j].MMDetailRate);
                         oExpressionDTO.FCV = Convert.ToDouble(MMHeadDTO.MMDetailArray[j].MMDetailTransactionQuantity) *
                                                Convert.ToDouble(MMHeadDTO.MMDetailArray[j].MMDetailRate);
                         double ChargeValue = Convert.ToDouble(commonFunctionFrameDal.EvaluateExpression(oExpressionDTO, FormulaExpression));

                         CurrencyConversionRate = MMChargeDTOs[k].MMChargesCurrencyConversion;

                         // Operation type 0 books the charge on the plus side, 1 on the minus
                         // side, and any other value on neither side. For example, a value of 5
                         // with conversion 2 stores 10 as the calculated, FC and plus amounts and
                         // 0 as the minus amount.
                         if (MMChargeDTOs[k].ChargeDetailOperationType == 0)
                         {

                             MMChargeDTOs[k].MMChargesCalculatedValue = commonFunctionFrameDal.TruncateDecimal(ChargeValue * MMChargeDTOs[k].MMChargesCurrencyConversion, DecimalRoundPrecision);
                             MMChargeDTOs[k].MMChargesAmountPlus = commonFunctionFrameDal.TruncateDecimal(ChargeValue * MMChargeDTOs[k].MMChargesCurrencyConversion, DecimalRoundPrecision);
                             // The Local totals add the unconverted ChargeValue and not the
                             // converted amount stored on the charge.
                             MMDetailChargeDTOTotalItemNetValuePlusLocal = commonFunctionFrameDal.TruncateDecimal(MMDetailChargeDTOTotalItemNetValuePlusLocal + ChargeValue, DecimalRoundPrecision);
                             MMHeadDTOTotalItemNetValuePlusLoc = commonFunctionFrameDal.TruncateDecimal(MMHeadDTOTotalItemNetValuePlusLoc + ChargeValue, DecimalRoundPrecision);
                             MMChargeDTOs[k].MMChargesAmountMinus = 0;
                             MMChargeDTOs[k].MMChargesFCCalculatedValue = commonFunctionFrameDal.TruncateDecimal(ChargeValue * MMChargeDTOs[k].MMChargesCurrencyConversion, DecimalRoundPrecision);

                         }
                         else if (MMChargeDTOs[k].ChargeDetailOperationType == 1)
                         {
                             MMChargeDTOs[k].MMChargesCalculatedValue = commonFunctionFrameDal.TruncateDecimal(ChargeValue * MMChargeDTOs[k].MMChargesCurrencyConversion, DecimalRoundPrecision);

                             MMChargeDTOs[k].MMChargesAmountMinus = commonFunctionFrameDal.TruncateDecimal(ChargeValue * MMChargeDTOs[k].MMChargesCurrencyConversion, DecimalRoundPrecision);

                             MMDetailChargeDTOTotalItemNetValueMinusLocal = commonFunctionFrameDal.TruncateDecimal(MMDetailChargeDTOTotalItemNetValueMinusLocal + ChargeValue, DecimalRoundPrecision);
                             MMHeadDTOTotalItemNetValueMinusLoc = commonFunctionFrameDal.TruncateDecimal(MMHeadDTOTotalItemNetValueMinusLoc + ChargeValue, DecimalRoundPrecision);
                             MMChargeDTOs[k].MMChargesAmountPlus = 0;
                             MMChargeDTOs[k].MMChargesFCCalculatedValue = commonFunctionFrameDal.TruncateDecimal(ChargeValue * MMChargeDTOs[k].MMChargesCurrencyConversion, DecimalRoundPrecision);
                         }
                         else
                         {
                             // A charge of any other type still keeps its converted calculated
                             // value, but both amounts are zeroed, so it adds nothing to any
                             // total.
                             MMChargeDTOs[k].MMChargesCalculatedValue = commonFunctionFrameDal.TruncateDecimal(ChargeValue * MMChargeDTOs[k].MMChargesCurrencyConversion, DecimalRoundPrecision);

                             MMChargeDTOs[k].MMChargesAmountMinus = 0;
                             MMChargeDTOs[k].MMChargesAmountPlus = 0;
                             MMChargeDTOs[k].MMChargesFCCalculatedValue = commonFunctionFrameDal.TruncateDecimal(ChargeValue * MMChargeDTOs[k].MMChargesCurrencyConversion, DecimalRoundPrecision);
                         }


                         // The sums are done in decimal and then converted back to double. A
                         // neutral charge adds 0 here because both of its amounts were zeroed
                         // above.
                         MMHeadDTOTotalItemNetValuePlus = commonFunctionFrameDal.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(MMHeadDTOTotalItemNetValuePlus) + Convert.ToDecimal(MMChargeDTOs[k].MMChargesAmountPlus)), DecimalRoundPrecision);
                         MMHeadDTOTotalItemNetValueMinus = commonFunctionFrameDal.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(MMHeadDTOTotalItemNetValueMinus) + Convert.ToDecimal(MMChargeDTOs[k].MMChargesAmountMinus)), DecimalRoundPrecision);

                         MMDetailChargeDTOTotalItemNetValuePlus = commonFunctionFrameDal.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(MMDetailChargeDTOTotalItemNetValuePlus) + Convert.ToDecimal(MMChargeDTOs[k].MMChargesAmountPlus)), DecimalRoundPrecision);
                         MMDetailChargeDTOTotalItemNetValueMinus = commonFunctionFrameDal.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(MMDetailChargeDTOTotalItemNetValueMinus) + Convert.ToDecimal(MMChargeDTOs[k].MMChargesAmountMinus)), DecimalRoundPrecision);
                         
                         // A formula charge keeps its evaluated value as its input value, so a
                         // later charge's {Name_Input} on this line reads the result and not the
                         // formula's old input.
                         if (MMChargeDTOs[k].InputDataFieldType == "Formula")
                         {
                             MMChargeDTOs[k].MMChargesInputValue = ChargeValue;
                         }
                         
                     }
                     // Assigned back so that the detail holds the list with the values just
                     // computed.
                     MMHeadDTO.MMDetailArray[j].MMChargesArray = MMChargeDTOs;
                     MMHeadDTO.MMDetailArray[j].MMDetailItemPlus = MMDetailChargeDTOTotalItemNetValuePlus;
                     MMHeadDTO.MMDetailArray[j].MMDetailItemMinus = MMDetailChargeDTOTotalItemNetValueMinus;
                     // The FC fields on the line receive the unconverted Local totals.
                     MMHeadDTO.MMDetailArray[j].MMDetailItemAmountPlusFC = MMDetailChargeDTOTotalItemNetValuePlusLocal;
                     MMHeadDTO.MMDetailArray[j].MMDetailItemAmountMinusFC = MMDetailChargeDTOTotalItemNetValueMinusLocal;
                     // Gross value is basic value plus plus-charges minus minus-charges, computed
                     // in decimal; for example 100 + 12 − 5 gives 107.
                     var stockvalue = Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemBasicValue) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemPlus) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[j].MMDetailItemMinus);
                     MMHeadDTO.MMDetailArray[j].MMDetailItemGrossValue = Convert.ToDouble(stockvalue);
                     // Net value and net FC value are set equal to the gross value.
                     MMHeadDTO.MMDetailArray[j].MMDetailItemNetValue = MMHeadDTO.MMDetailArray[j].MMDetailItemGrossValue;
                     MMHeadDTO.MMDetailArray[j].MMDetailItemNetValueFC = MMHeadDTO.MMDetailArray[j].MMDetailItemNetValue;

                 }
                 // The header totals cover the charges of every detail line, using the same plus,
                 // minus and unconverted sums as the lines.
                 MMHeadDTO.MMHeadTotalItemAmountPlus = MMHeadDTOTotalItemNetValuePlus;
                 MMHeadDTO.MMHeadTotalItemAmountMinus = MMHeadDTOTotalItemNetValueMinus;
                 MMHeadDTO.MMHeadTotalItemAmountPlusFC = MMHeadDTOTotalItemNetValuePlusLoc;
                 MMHeadDTO.MMHeadTotalItemAmountMinusFC = MMHeadDTOTotalItemNetValueMinusLoc;

                 return MMHeadDTO;
             }
             catch (Exception ex)
             {
                 throw ex;
             }
             finally
             {
                 commonFunctionFrameDal = null;
             }
         }

         /// <summary>
         /// Queries several tables and replaces the BIZTransactionTypeDTOs, ItemDTOs, ChargeDTOs
         /// and ExchangeDTOs fields of the class. NewId selects the dump table dumpinvoice plus
         /// NewId, and that table must exist when this method runs.
         /// </summary>
         private void DefineCacheForonlyOneTransaction(string FinalPath, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy, string NewId)
         {
             ICommonFunctionFrameDAL commonFunctionDal = new CommonFunctionFrameDAL();
             try
             {
                 // Transaction types are joined to their class rows and limited to the type ids
                 // found in the dump table; the columns are aliased to the DTO property names,
                 // some of them prefixed Temp.
                 string ssql =
                     "select distinct a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,a.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode,a.OUID as OrganizationUnitId,a.PERIODID as PeriodId,a.OTHERCHARGEID as OtherChargeId,a.ADDITIONALCHARGEID as AdditionalChargeId,a.IsBatchCreationPossible as TempIsBatchCreationPossible,a.StockPostType as TempStockPostType,a.ISMOVEMENTTYPE as TempIsMovementType, b.INPUTPOSTTYPE as TempClassInputPostType,b.OUTPUTPOSTTYPE as TempClassOutputPostType, b.STOCKPOSTTYPE as TempClassStockPostType,a.ACCOUNTPOSTTYPE as TempAccpostType,b.fromaddress as TempFromAddress,b.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId   from MBIZTRANSACTIONTYPE a,MBIZTRANSACTIONCLASS b  where 1=1 and a.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID and a.BIZTRANSACTIONTYPEID in(select distinct BIZTRANSACTIONTYPEID from dumpinvoice" + NewId + ")";

                 // Items are limited to the item ids that appear in the dump table.
                 string ssql1 =
                     "select distinct ItemId as ItemId,itemcode as ItemCode,ISBATCHSTOCK as TempIsBatchStock,ISUNIQUEBATCH as TempIsUniqueBatch, ISSTOCKPOSTING as TempIsStockPosting  from mitem where ITEMID in(select distinct ITEMID from dumpinvoice" + NewId + ")";


                 BIZTransactionTypeDTOs =
                     
                     GenericLazy.ExceuteSelectQuery<BIZTransactionTypeDTO>(ssql, LoginDTO, -1, -1, null);
                 ItemDTOs = GenericLazy.ExceuteSelectQuery<ItemDTO>(ssql1, LoginDTO, -1, -1, null);



                 // The leading -1 keeps the IN list valid even when no types were found. Because
                 // ssql3 stays empty, the check skips only an id whose text is empty, so repeated
                 // ids are appended as well, and an IN list accepts repeats.
                 string ssql3 = "";
                 string Tempto = "-1";
                 for (int i = 0; i < BIZTransactionTypeDTOs.Count; i++)
                 {
                     if (!ssql3.Contains(Convert.ToString(BIZTransactionTypeDTOs[i].OtherChargeId)))
                     {
                         Tempto = Tempto + "," + BIZTransactionTypeDTOs[i].OtherChargeId.ToString();
                     }

                 }

                 for (int i = 0; i < BIZTransactionTypeDTOs.Count; i++)
                 {
                     if (!ssql3.Contains(Convert.ToString(BIZTransactionTypeDTOs[i].AdditionalChargeId)))
                     {
                         Tempto = Tempto + "," + BIZTransactionTypeDTOs[i].AdditionalChargeId.ToString();
                     }

                 }



                 // The list now holds the other-charge and additional-charge ids of every cached
                 // type, and each matching Charge entity is loaded and converted to a ChargeDTO.
                 string ssql2 = "Select charge  from Charge charge where 1=1  and charge.Id in(" + Tempto + ")";
                 var ChargePOCos = GenericLazy.GetGenericCriteriaLoadQuery<TalraVia.Poco.Charge>(ssql2, LoginDTO, -1, -1, null);
                 ChargeDTOs = new List<ChargeDTO>();
                 for (int i = 0; i < ChargePOCos.Count; i++)
                 {
                     ChargeDTO ChargeDTO = commonFunctionDal.GenericConversionPocoToDToFast<ChargeDTO>(ChargePOCos[i]);
                     // Each charge detail runs its own query for its MCHARGEDETAILOU rows
                     // (account, account type, OU and store), so the number of queries grows with
                     // the number of charge details.
                     for (int j = 0; j < ChargeDTO.ChargeDetailArray.Count; j++)
                     {
                         string ssql4 = "SELECT ACCOUNTID as AccountId,FORACCOUNTTYPE as ForAccountType,OUID as OuId,STOREID as StoreId FROM  MCHARGEDETAILOU WHERE CHARGEDETAILID=" + ChargeDTO.ChargeDetailArray[j].ChargeDetailId.ToString();
                         var ssql4DTOs = GenericLazy.ExceuteSelectQuery<ChargeDetailOUDTO>(ssql4, LoginDTO, -1, -1, null);
                         ChargeDTO.ChargeDetailArray[j].ChargeDetailOUDTOs = ssql4DTOs;
                     }
                     ChargeDTOs.Add(ChargeDTO);
                 }


                 // All exchange rates are loaded without a filter and sorted by date, newest
                 // first, so a scan from the start meets the latest rate for a currency first.
                 string ssql5 = "select \r\n             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate \r\n             from \r\n             MEXCHANGE exchange \r\n              order by exchange.ExchangeDate desc \r\n";
                 ExchangeDTOs = GenericLazy.ExceuteSelectQuery<ExchangeDTO>(ssql5, LoginDTO, -1, -1, null);

             }
             catch (Exception ex)
             {
                 throw ex;
             }
             finally
             {
                 commonFunctionDal = null;
             }
         }

         /// <summary>
         /// Collects every batch number from all details of all documents and returns the TLOT rows
         /// whose LOTNUMBER matches one of them, with OUId fixed at -1.
         /// </summary>
         private List<LotDTO> FindDistinctLot(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDalBatch)
         {
             ApplicationConnection ObjApplicationConnection = new ApplicationConnection();
             try
             {
                 // The list starts with 'NONE' so that the IN clause is never empty when no
                 // details exist.
                 var ssql = "'NONE'";
                 for (int m = 0; m < MMHeadDTOs.Count; m++)
                 {
                     for (int i = 0; i < MMHeadDTOs[m].MMDetailArray.Count; i++)
                     {
                         // A null batch number becomes an empty string, and single quotes are
                         // doubled for the SQL literal, so A'1 becomes 'A''1'. A number is
                         // appended only if its quoted form is not already in the list, which
                         // gives, for example, 'NONE','B1','B2'.
                         string BatchNumber = (Convert.ToString(MMHeadDTOs[m].MMDetailArray[i].MMDetailBatchNumber) ?? "").Replace("'", "''");
                         if (!ssql.Contains("'" + BatchNumber + "'"))
                         {
                             ssql = ssql + ",'" + BatchNumber + "'";
                         }
                     }
                 }

                 List<LotDTO> LotDTOs = new List<LotDTO>();
                 // The same query runs through the executor for the login's database type: MSSQL,
                 // Oracle or PostgreSQL.
                 if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                 {
                     LotDTOs = ObjApplicationConnection.ExecuteSelectQuerySql<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + ssql + ")", LoginDTO, -1, -1, false);
                 }
                 else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                 {
                     LotDTOs = ObjApplicationConnection.ExecuteSelectQueryOracle<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + ssql + ")", LoginDTO, -1, -1, false);
                 }
                 else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                 {
                     LotDTOs = ObjApplicationConnection.ExecuteSelectQueryPostGre<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + ssql + ")", LoginDTO, -1, -1);
                 }
                 else
                 {
                     // Any other database type stops the method with an exception, and no lots are
                     // returned.
                     throw new MethodNotAllowedException("Db Type not handled");

                 }
                 return LotDTOs;

             }
             catch (Exception ex)
             {
                 throw ex;
             }
             finally
             {
                 ObjApplicationConnection = null;
             }
         }
     }
}
