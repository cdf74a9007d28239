/*
 * Loads the lookup data that one CSV import of MM documents works from, and builds each document's
 * charge lines from that data and the CSV row. DefineCacheForonlyOneTransaction fills the shared
 * fields BIZTransactionTypeDTOs, ItemDTOs, ChargeDTOs and ExchangeDTOs from a per-import dump
 * table. AssignHeaderCharges and AssignDetailCharges read ChargeDTOs and ExchangeDTOs, so the
 * cache must be loaded before either runs. FindDistinctLot looks up existing lots by the batch
 * numbers on the documents, and Timecalulation turns an "hours:minutes" cell into minutes.
 * SaveMMHeadDynamicData writes a JSON request out as a CSV file and passes that file's name to
 * MMHeadCsvDynamicImport.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using TalraVia.DTO.Item;
using TalraVia.DTO.Charge;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsBLL.Voucher;
using TalraVia.DTO.Lot;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.CostingDAL.DTO.Costing;
using Evrenia.MMBLL.MMHead;
using TalraVia.DTO.MMHead;
using static TalraVia.DTO.MMHead.MMHeadDTO;
using LumenWorks.Framework.IO.Csv;
using System.IO;
using System.Net.Mail;
using Evrenia.AccountsBLL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;

namespace Evrenia.MMBLL.MMHeadImport
{
    public partial class MMHeadImportUsingDTOData
    {
        #region Define Cache For only One Transaction
        /// <summary>
        /// Fills the shared cache fields for one import, reading from the table named "dumpinvoice"
        /// followed by NewId. Every query is limited to the ids that occur in that table, so only
        /// the transaction types, items and charges this import refers to are loaded. The exchange
        /// rates are the one exception and are all loaded. FinalPath is not read here.
        /// </summary>
        private void DefineCacheForonlyOneTransaction(string FinalPath, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy, string NewId)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string BIZTransactionType;
                string ItemDTO;
                string StrChargeId;
                IList<TalraVia.Poco.Charge> OHeadChargeIdCache;
                string StrExchangeRate;
                #region Cache BIZTransactionType
                // Joins each transaction type to its transaction class, so one row carries both
                // the type's own post settings and the class's input, output and stock post types.
                // These are mapped onto the Temp* properties by their column aliases.
                BIZTransactionType = "select distinct a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,a.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode,a.OUID as OrganizationUnitId,a.PERIODID as PeriodId,a.OTHERCHARGEID as OtherChargeId,a.ADDITIONALCHARGEID as AdditionalChargeId,a.IsBatchCreationPossible as TempIsBatchCreationPossible,a.StockPostType as TempStockPostType,a.ISMOVEMENTTYPE as TempIsMovementType, b.INPUTPOSTTYPE as TempClassInputPostType,b.OUTPUTPOSTTYPE as TempClassOutputPostType, b.STOCKPOSTTYPE as TempClassStockPostType,a.ACCOUNTPOSTTYPE as TempAccpostType,b.fromaddress as TempFromAddress,b.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId   from MBIZTRANSACTIONTYPE a,MBIZTRANSACTIONCLASS b " +
                                            " where 1=1 " +
                                           " and a.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID " +
                                           " and a.BIZTRANSACTIONTYPEID in(select distinct BIZTRANSACTIONTYPEID from dumpinvoice" + NewId + ")";


                BIZTransactionTypeDTOs = GenericLazy.ExceuteSelectQuery<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypeDTO>(BIZTransactionType, LoginDTO, -1, -1).ToList();
                #endregion
                #region Cache Item
                // Caches the batch, unique-batch and stock-posting flags for each item in the
                // dump. Items that are not in the dump table are not loaded.
                ItemDTO = "select distinct ItemId as ItemId,itemcode as ItemCode,ISBATCHSTOCK as TempIsBatchStock,ISUNIQUEBATCH as TempIsUniqueBatch, ISSTOCKPOSTING as TempIsStockPosting  from mitem where ITEMID in(select distinct ITEMID from dumpinvoice" + NewId + ")";
                ItemDTOs = GenericLazy.ExceuteSelectQuery<TalraVia.DTO.Item.ItemDTO>(ItemDTO, LoginDTO, -1, -1).ToList();
                #endregion
                #region Cache Head Charge
                string StrOtherChargeId = "";
                string StrAdditionalChargeId = "";
                // The list starts with -1, so the IN clause below is still valid when no
                // transaction types were found. In that case the query simply matches no charge.
                // With one type whose other charge is 5 and whose additional charge is 7, the list
                // becomes "-1,5,7".
                StrChargeId = "-1";
                for (int BIZTransactionTypeCounter = 0; BIZTransactionTypeCounter < BIZTransactionTypeDTOs.Count; BIZTransactionTypeCounter++)
                {

                    // StrOtherChargeId stays empty, so this test lets through any id whose text is
                    // not empty. An id shared by several transaction types is therefore added once
                    // per type. An IN list matches such an id the same way either way.
                    if (!StrOtherChargeId.Contains(Convert.ToString(BIZTransactionTypeDTOs[BIZTransactionTypeCounter].OtherChargeId)))
                    {
                        StrChargeId = StrChargeId + "," + BIZTransactionTypeDTOs[BIZTransactionTypeCounter].OtherChargeId.ToString();
                    }

                }
                // The second pass adds the additional-charge ids after all the other-charge ids.
                // Both kinds of charge then load in the single query below.
                for (int BIZTransactionTypeCounter = 0; BIZTransactionTypeCounter < BIZTransactionTypeDTOs.Count; BIZTransactionTypeCounter++)
                {

                    if (!StrAdditionalChargeId.Contains(Convert.ToString(BIZTransactionTypeDTOs[BIZTransactionTypeCounter].AdditionalChargeId)))
                    {
                        StrChargeId = StrChargeId + "," + BIZTransactionTypeDTOs[BIZTransactionTypeCounter].AdditionalChargeId.ToString();
                    }

                }
                // This query names the Charge entity and an alias rather than a table. It goes
                // through the criteria loader and returns Charge entities, not rows mapped by
                // column alias.
                StrChargeId = "Select charge " +
                           " from Charge charge where 1=1 " +
                           " and charge.Id in(" + StrChargeId + ")";
                OHeadChargeIdCache = GenericLazy.GetGenericCriteriaLoadQuery<TalraVia.Poco.Charge>(StrChargeId, LoginDTO, -1, -1);
                ChargeDTOs = new List<ChargeDTO>();
                for (int HeadChargecounter = 0; HeadChargecounter < OHeadChargeIdCache.Count; HeadChargecounter++)
                {
                    // Converts each loaded entity to a ChargeDTO, so that the per-OU account rows
                    // can be attached to its details.
                    ChargeDTO OChargeDTO = CommonFunctionDAL.GenericConversionPocoToDToFast<ChargeDTO>(OHeadChargeIdCache[HeadChargecounter]);

                    #region ChargeDetailArray
                    for (int ChargeDetailArraycounter = 0; ChargeDetailArraycounter < OChargeDTO.ChargeDetailArray.Count; ChargeDetailArraycounter++)
                    {

                        // Runs one query for each charge detail. The rows give the account to use
                        // for a particular OU and store, split into debit and credit by
                        // ForAccountType. AssignHeaderCharges and AssignDetailCharges use them in
                        // place of the detail's default accounts.
                        string BatchWiseFilterCriteria = "SELECT ACCOUNTID as AccountId,FORACCOUNTTYPE as ForAccountType,OUID as OuId,STOREID as StoreId FROM  MCHARGEDETAILOU WHERE CHARGEDETAILID=" + OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailId.ToString();
                        List<ChargeDetailOUDTO> BatchList = GenericLazy.ExceuteSelectQuery<ChargeDetailOUDTO>(BatchWiseFilterCriteria, LoginDTO, -1, -1).ToList();
                        OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailOUDTOs = BatchList;
                    }
                    #endregion
                    ChargeDTOs.Add(OChargeDTO);
                }

                #endregion
                #region Exhange
                // Loads every exchange rate, newest first. List.FindAll keeps this order, so in
                // the charge builders item [0] of a filtered list is the newest rate on or before
                // the document date. For example, with rates dated day 1 and day 15 and a document
                // on day 10, only the day-1 rate passes and it is used.
                StrExchangeRate = @"select 
             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate 
             from 
             MEXCHANGE exchange 
              order by exchange.ExchangeDate desc 
";
                ExchangeDTOs = GenericLazy.ExceuteSelectQuery<ExchangeDTO>(StrExchangeRate, LoginDTO, -1, -1).ToList();
                #endregion

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
            }


        }
        #endregion
        #region FindDistinctLot 
        /// <summary>
        /// Finds the TLOT rows whose lot number equals any batch number on any detail of the given
        /// documents. The rows come back as LotDTOs with OUId fixed to -1. GenericDalBatch is not
        /// read. Instead the query goes through a new ApplicationConnection, chosen by the login's
        /// database type.
        /// </summary>
        private List<LotDTO> FindDistinctLot(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDalBatch)
        {
            ApplicationConnection LoginConnectionContext = new ApplicationConnection();
            try
            {
                // The list starts with the quoted word NONE, so the IN clause is never empty, even
                // when the documents have no details.
                string Lot = "'NONE'";
                for (int H = 0; H < MMHeadDTOs.Count; H++)
                {
                    for (int D = 0; D < MMHeadDTOs[H].MMDetailArray.Count; D++)
                    {
                        // The check looks for the whole quoted batch number in the list, so each
                        // number is added once, even when it occurs inside a longer number.
                        if (!Lot.Contains(",'" + Convert.ToString(MMHeadDTOs[H].MMDetailArray[D].MMDetailBatchNumber).Replace("'", "''") + "'"))
                        {
                            // Doubling each single quote keeps a batch number as one SQL string
                            // literal. For example, the batch number O'K is added as 'O''K'. A
                            // null batch number converts to an empty string and is added as ''
                            // once.
                            Lot = Lot + ",'" + Convert.ToString(MMHeadDTOs[H].MMDetailArray[D].MMDetailBatchNumber).Replace("'", "''") + "'";
                        }
                    }
                }
                List<LotDTO> LotDTOlist = new List<LotDTO>();
                // All three database branches send the same SQL and differ only in the call used.
                // Any other database type stops the import with an exception instead of returning
                // an empty list.
                if (LoginDTO.DatabaseType == (short)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                    LotDTOlist = LoginConnectionContext.ExecuteSelectQuerySql<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + Lot + ")", LoginDTO, -1, -1, false).ToList();
                else if (LoginDTO.DatabaseType == (short)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    LotDTOlist = LoginConnectionContext.ExecuteSelectQueryOracle<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + Lot + ")", LoginDTO, -1, -1, false).ToList();
                else if (LoginDTO.DatabaseType == (short)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                    LotDTOlist = LoginConnectionContext.ExecuteSelectQueryPostGre<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + Lot + ")", LoginDTO, -1, -1).ToList();
                else
                    throw new MethodNotAllowedException("Db Type not handled");
                return LotDTOlist;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                LoginConnectionContext = null;
            }
        }
        #endregion
        /// <summary>
        /// Converts a delivery time written as "hours:minutes" into a total number of minutes, so
        /// "02:30" gives 150. Count is the CSV row number and is used only in the error message.
        /// </summary>
        private short Timecalulation(string val, int Count)
        {
            try
            {
                string[] sa;
                int Time = 0;
                sa = val.Split(':');
                // Only the first two parts are read, so "1:30:45" gives 90 and the seconds are
                // dropped. A value with no colon is rejected with the row number. A part that is
                // not a number fails inside Convert.ToInt32.
                if (sa.Length >= 2)
                {
                    Time = (Convert.ToInt32(sa[0]) * 60) + Convert.ToInt32(sa[1]);
                }
                else
                    throw new MethodNotAllowedException("Check DeliveryTime for  Column for row number " + Count.ToString());
                // The result has to fit a short. Any total above 32767 minutes makes
                // Convert.ToInt16 throw an OverflowException.
                return Convert.ToInt16(Time);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Ordering Methods
        #region Direct Charge


        /// <summary>
        /// Builds the head-level charge lines of a document from cached charge HeaderChargeId and
        /// the current CSV row. The result replaces MMHeadDTO.MMChargesArray, and the same DTO is
        /// returned. Input values come from columns named "h-" plus the element code. Currency
        /// comes from the party branch and the cached rates, and accounts come from the OU-specific
        /// rows where any match. GenericDal is not read.
        /// </summary>
        private MMHeadDTO AssignHeaderCharges(int HeaderChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {

                int CurrencyId = -1;
                double CurrencyConversion = 1;

                int BaseCurrencyId = -1;

                // Without a party branch, every line gets currency -1 and a conversion of 1. The
                // rate lookup below runs only when a party branch is set.
                BaseCurrencyId = OuCurrencyId;
                double ConversionRate = 2;
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    // Matches rates from the OU's currency to the party branch's currency that are
                    // dated on or before the document date. When no rate matches, the conversion
                    // stays at 1, except for the override below.
                    List<ExchangeDTO> OExchangeDTOList = ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate
                                 );
                    if (OExchangeDTOList.Count > 0)
                    {
                        // For this client, a nonzero conversion given on the document is used
                        // instead of the rate table.
                        if (LoginDTO.ClientId == (int)ERPAdmin.Client.GarveVik && MMHeadDTO.MMHeadCurrencyConversion != 0)
                        {
                            CurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                        }
                        else
                            CurrencyConversion = Convert.ToDouble(OExchangeDTOList[0].TempExchangeConversionRate);
                    }

                    // This check sits outside the rate-found test. For this client, a nonzero
                    // conversion on the document is used even when the rate table has no matching
                    // row.
                    if (LoginDTO.ClientId == (int)ERPAdmin.Client.GarveVik)
                    {
                        if (MMHeadDTO.MMHeadCurrencyConversion != 0)
                            CurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;

                    }
                }
                // A HeaderChargeId of -1 means the document has no head charge, and the existing
                // MMChargesArray is left as it is.
                if (HeaderChargeId != -1)
                {
                    List<MMChargesDTO> HeaderMMChargesDTOs = new List<MMChargesDTO>();
                    //Get Relevant charge
                    List<ChargeDTO> OChargeDTOList = ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == HeaderChargeId);
                    // A charge id that is not in the cache stops the whole row. It is not skipped,
                    // because the cache holds only charges referred to by the dump's transaction
                    // types.
                    if (OChargeDTOList.Count == 0)
                    {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + HeaderChargeId.ToString());
                    }
                    ChargeDTO OChargeDTO = OChargeDTOList[0];
                    #region ChargeDetailArray
                    // The charge details are sorted by serial number, so the head charge lines are
                    // built and stored in that order.
                    OChargeDTO.ChargeDetailArray = OChargeDTO.ChargeDetailArray.OrderBy(d => d.ChargeDetailSlNo).ToList();
                    for (int ChargeDetailArraycounter = 0; ChargeDetailArraycounter < OChargeDTO.ChargeDetailArray.Count; ChargeDetailArraycounter++)
                    {
                        MMChargesDTO OMMChargesDTO = new MMChargesDTO();
                        OMMChargesDTO.MMChargesId = 0;
                        OMMChargesDTO.DocumentId = 0;//General
                        OMMChargesDTO.DocumentDetailId = -1;//General

                        OMMChargesDTO.MMChargesSlNo = (short)OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailSlNo;
                        OMMChargesDTO.FormulaId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].FormulaId;


                        for (int i = 0; i < FieldCount; i++)
                        {
                            if (headers[i].ToString().ToLower() == "h-" + OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeElementCode.ToLower())
                            {
                                OMMChargesDTO.MMChargesInputValue = Convert.ToDouble(csv[i]);


                            }

                        }

                        OMMChargesDTO.MMChargesInputType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailInputValueType;



                        // Only the inputs, formula and accounts are set here. Every calculated and
                        // amount field starts at zero.
                        OMMChargesDTO.MMChargesCalculatedOn = 0;
                        OMMChargesDTO.MMChargesCalculatedValue = 0;
                        OMMChargesDTO.MMChargesAmountPlus = 0;
                        OMMChargesDTO.MMChargesAmountMinus = 0;
                        OMMChargesDTO.ChargeDetailId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailId;
                        OMMChargesDTO.ChargeDetailOperationType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailOperationType;
                        OMMChargesDTO.ChargeDetailFormulaId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].FormulaId;
                        OMMChargesDTO.FormulaName = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].FormulaName;
                        OMMChargesDTO.FormulaExpression = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].FormulaExpression;
                        OMMChargesDTO.MMChargesFCCalculatedValue = 0;
                        OMMChargesDTO.CurrencyId = CurrencyId;//GenaralY
                        OMMChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        #region outputPostType
                        //stockpost and accounts post is done based on oudto in frontend.
                        List<ChargeDetailOUDTO> OPartyAccountIdFindAll = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailOUDTOs.FindAll(DTO => DTO.OuId == MMHeadDTO.OUId && DTO.StoreId == MMHeadDTO.StoreId && DTO.ForAccountType == (short)ChargePartyAccountType.Dr);
                        if (OPartyAccountIdFindAll.Count > 0)
                        {
                            OMMChargesDTO.PartyAccountId = OPartyAccountIdFindAll[0].AccountId;
                        }
                        else
                        {
                            OMMChargesDTO.PartyAccountId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].PartyAccountId;

                        }
                        List<ChargeDetailOUDTO> OContraAccountIdFindAll = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailOUDTOs.FindAll(DTO => DTO.OuId == MMHeadDTO.OUId && DTO.StoreId == MMHeadDTO.StoreId && DTO.ForAccountType == (short)ChargePartyAccountType.Cr);
                        if (OContraAccountIdFindAll.Count > 0)
                        {
                            OMMChargesDTO.ContraAccountId = OContraAccountIdFindAll[0].AccountId;
                        }
                        else
                        {
                            OMMChargesDTO.ContraAccountId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ContraAccountId;

                        }
                        #endregion
                        OMMChargesDTO.MMChargesReason = "";//GenaralY
                        OMMChargesDTO.MMChargesRemarks = "1";
                        OMMChargesDTO.PersonId = -1;//GenaralY

                        OMMChargesDTO.ChargeDetailIncludeInRealisation = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailIncludeInRealisation;
                        OMMChargesDTO.ChargeDetailIncludeInCost = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailIncludeInCost;
                        OMMChargesDTO.ChargeDetailPartyAccountType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailPartyAccountType;
                        OMMChargesDTO.ChargeDetailContraAccountType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailContraAccountType;
                        HeaderMMChargesDTOs.Add(OMMChargesDTO);

                    }
                    // The new list replaces any head charges already on the document, so repeat
                    // calls do not add more lines.
                    MMHeadDTO.MMChargesArray = HeaderMMChargesDTOs;
                    #endregion
                }
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Direct Charge 
        /// <summary>
        /// Builds the charge lines of one document line from cached charge DetailChargeId, and
        /// stores them on MMDetailDTO.MMChargesArray. It follows AssignHeaderCharges with three
        /// differences. Columns are matched by the bare element code, with no "h-" prefix. Two more
        /// input-field properties are copied. The finished lines are sorted by serial number
        /// afterwards, instead of the details being sorted first. Currency and accounts are still
        /// taken from the head document.
        /// </summary>
        private MMDetailDTO AssignDetailCharges(int DetailChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, MMDetailDTO MMDetailDTO, CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {

                int CurrencyId = -1;
                double CurrencyConversion = 1;

                int BaseCurrencyId = -1;
                double ConversionRate = 2;
                BaseCurrencyId = OuCurrencyId;
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    List<ExchangeDTO> OExchangeDTOList = ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate
                                 );
                    if (OExchangeDTOList.Count > 0)
                    {
                        if (LoginDTO.ClientId == (int)ERPAdmin.Client.GarveVik && MMHeadDTO.MMHeadCurrencyConversion != 0)
                        {
                            CurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                        }
                        else
                            CurrencyConversion = Convert.ToDouble(OExchangeDTOList[0].TempExchangeConversionRate);
                    }
                    // As in the head builder, this client's nonzero document conversion wins even
                    // when no rate row matched.
                    if (LoginDTO.ClientId == (int)ERPAdmin.Client.GarveVik)
                    {
                        if (MMHeadDTO.MMHeadCurrencyConversion != 0)
                            CurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                    }

                }
                if (DetailChargeId != -1)
                {

                    //Get Relevant charge
                    List<ChargeDTO> OChargeDTOList = ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == DetailChargeId);
                    if (OChargeDTOList.Count == 0)
                    {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + DetailChargeId.ToString());
                    }
                    ChargeDTO OChargeDTO = OChargeDTOList[0];
                    List<MMChargesDTO> HeaderMMChargesDTOs = new List<MMChargesDTO>();
                    #region ChargeDetailArray
                    for (int ChargeDetailArraycounter = 0; ChargeDetailArraycounter < OChargeDTO.ChargeDetailArray.Count; ChargeDetailArraycounter++)
                    {
                        MMChargesDTO OMMChargesDTO = new MMChargesDTO();
                        OMMChargesDTO.MMChargesId = 0;
                        OMMChargesDTO.DocumentId = 0;//General
                        OMMChargesDTO.DocumentDetailId = -1;//General

                        OMMChargesDTO.MMChargesSlNo = (short)OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailSlNo;
                        OMMChargesDTO.FormulaId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].FormulaId;
                        for (int i = 0; i < FieldCount; i++)
                        {
                            // The header must equal the element code exactly, ignoring case. A
                            // column "frt" feeds a line's FRT charge, while "h-frt" feeds only the
                            // head charge, so one CSV row can hold both values.
                            if (headers[i].ToString().ToLower() == OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeElementCode.ToLower())
                            {
                                OMMChargesDTO.MMChargesInputValue = Convert.ToDouble(csv[i]);

                            }

                        }
                        OMMChargesDTO.MMChargesInputType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailInputValueType;
                        OMMChargesDTO.MMChargesCalculatedOn = 0;
                        OMMChargesDTO.MMChargesCalculatedValue = 0;
                        OMMChargesDTO.MMChargesAmountPlus = 0;
                        OMMChargesDTO.MMChargesAmountMinus = 0;
                        OMMChargesDTO.ChargeDetailId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailId;
                        OMMChargesDTO.ChargeDetailOperationType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailOperationType;
                        OMMChargesDTO.ChargeDetailFormulaId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].FormulaId;
                        OMMChargesDTO.FormulaName = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].FormulaName;
                        OMMChargesDTO.FormulaExpression = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].FormulaExpression;

                        OMMChargesDTO.MMChargesFCCalculatedValue = 0;
                        OMMChargesDTO.CurrencyId = CurrencyId;//GenaralY
                        OMMChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        #region outputPostType
                        //stockpost and accounts post is done based on oudto in frontend.
                        List<ChargeDetailOUDTO> OPartyAccountIdFindAll = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailOUDTOs.FindAll(DTO => DTO.OuId == MMHeadDTO.OUId && DTO.StoreId == MMHeadDTO.StoreId && DTO.ForAccountType == (short)ChargePartyAccountType.Dr);
                        if (OPartyAccountIdFindAll.Count > 0)
                        {
                            OMMChargesDTO.PartyAccountId = OPartyAccountIdFindAll[0].AccountId;
                        }
                        else
                        {
                            OMMChargesDTO.PartyAccountId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].PartyAccountId;

                        }
                        List<ChargeDetailOUDTO> OContraAccountIdFindAll = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailOUDTOs.FindAll(DTO => DTO.OuId == MMHeadDTO.OUId && DTO.StoreId == MMHeadDTO.StoreId && DTO.ForAccountType == (short)ChargePartyAccountType.Cr);
                        if (OContraAccountIdFindAll.Count > 0)
                        {
                            OMMChargesDTO.ContraAccountId = OContraAccountIdFindAll[0].AccountId;
                        }
                        else
                        {
                            OMMChargesDTO.ContraAccountId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ContraAccountId;

                        }
                        #endregion
                        OMMChargesDTO.MMChargesReason = "";//GenaralY
                        OMMChargesDTO.MMChargesRemarks = "1";
                        OMMChargesDTO.PersonId = -1;//GenaralY

                        OMMChargesDTO.ChargeDetailIncludeInRealisation = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailIncludeInRealisation;
                        OMMChargesDTO.ChargeDetailIncludeInCost = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailIncludeInCost;
                        OMMChargesDTO.ChargeDetailPartyAccountType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailPartyAccountType;
                        OMMChargesDTO.ChargeDetailContraAccountType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailContraAccountType;
                        // Only detail lines carry the input data field type and its formula id.
                        // The head builder leaves these at their defaults.
                        OMMChargesDTO.InputDataFieldType = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].ChargeDetailInputDataFieldType;
                        OMMChargesDTO.FormualBasedFormulaId = OChargeDTO.ChargeDetailArray[ChargeDetailArraycounter].InputDataFieldId;
                        HeaderMMChargesDTOs.Add(OMMChargesDTO);

                    }
                    MMDetailDTO.MMChargesArray = HeaderMMChargesDTOs;
                    // The lines were created in the cached detail order, so they are sorted here
                    // to keep the detail charges in serial-number order.
                    MMDetailDTO.MMChargesArray = MMDetailDTO.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();

                    #endregion
                }
                return MMDetailDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region Save Method

        #region MMHeadDynamicImport
        /// <summary>
        /// Handles a JSON import request by turning it into a CSV file, then running the CSV import
        /// on that file. The method returns whatever string MMHeadCsvDynamicImport returns. A null
        /// request is rejected before anything is written.
        /// </summary>
        public string SaveMMHeadDynamicData(MMHeadDynamicDTO MMHeadDynamicDTO, LoginDTO LoginDTO)
        {
            StringBuilder SBResTrans = new StringBuilder();
            //declaration of values
            ICommonFunctionFrameDAL CommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            MMHeadImportusingDump OMMHeadImportusingDump = new MMHeadImportusingDump();
            IGenericLazyLoadingFrameDAL GenericDal = null;


            try
            {

                if (MMHeadDynamicDTO == null)
                {
                    throw new MethodNotAllowedException("Request can not be empty..");
                }
                //Write the Json in to the Csv
                //Convert to Csv File and Call Dump File
                string SinglePathClient1 = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/MMHeadDynamicImport/";
                // Each call writes into its own folder, named with a new GUID under LogPath, so
                // calls running at the same time do not share a working folder.
                string SinglePath = SinglePathClient1 + System.Guid.NewGuid().ToString() + "/";
                if (!Directory.Exists(SinglePath))
                {
                    Directory.CreateDirectory(SinglePath);
                }
                string jsonString = MMHeadDynamicDTO.Data;
                // Line breaks and tabs are removed from the whole JSON text, including inside
                // string values, before it is converted to CSV text.
                jsonString = jsonString.Replace("\n", "").Replace("\r", "").Replace("\t", "");
                string Str1 = CommonFunctionDAL.WriteJsonStringToCsv(jsonString);
                // A GUID is added after the timestamp, so two calls in the same second still get
                // different names in the shared attachment folder.
                string FileName2 = "MMHeadDynamicImport" + System.DateTime.Now.ToString("dd-MMM-yyyyHHmmssss") + System.Guid.NewGuid().ToString("N") + ".csv";
                CommonFunctionDAL.WriteJosnToFile(Str1, SinglePath + "\\" + FileName2);
                string NewPath = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                string batchfilepath = Guid.NewGuid().ToString();
                batchfilepath = batchfilepath.Replace("-", "");
                // The file is copied into the attachment folder under the same name, and an
                // existing file with that name is overwritten. The copy has to finish before the
                // import call below, which is given only the file name and not a path.
                System.IO.File.Copy(SinglePath + "//" + FileName2, NewPath + FileName2, true);
                return MMHeadCsvDynamicImport(FileName2, LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                OMMHeadImportusingDump = null;
            }
        }
        #endregion
        #endregion





        #endregion
    }
}
