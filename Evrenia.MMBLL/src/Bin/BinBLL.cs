/*
 * Serves storage-bin lookups and bin-to-bin stock transfers and returns every result as a string,
 * mostly JSON. Most public methods open a data-access object for the call and build query text by
 * concatenation or placeholder replacement. They run it with the caller's paging numbers,
 * serialize the rows, commit, and on any exception roll back and rethrow. Two report methods hand
 * the whole job to a separate bin DAL class and only serialize or count what comes back. Ledger
 * rows use stockposttype 0 for stock entering a bin and 1 for stock leaving it. The transfer save
 * writes that pair, the transfer read splits it apart again, and the ledger picklist nets it into
 * balances. The class keeps no fields, so calls share no state.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
namespace Evrenia.MMBLL.Bin
{
    /// <summary>
    /// Stateless business-layer implementation of IBinBLL; every method creates and drops its own
    /// helpers, so instances can be reused freely across calls.
    /// </summary>
    public class BinBLL : IBinBLL
    {
        #region Bin Picklist
        /// <summary>
        /// GetSelectList Bin
        /// </summary>
        /// <param name="FirstNumber">FirstNumber</param>
        /// <param name="MaxResult">MaxResult</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="IsCount">IsCount</param>
        /// <returns>string Value</returns>
        public string GetSelectListBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            // Used only for JSON serialization of the result list.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            System.Collections.Generic.IEnumerable<TalraVia.DTO.Bin.BinPickListDTO> BinPickListDTOs = null;
            // Stays null until the non-count branch opens it, which is why the catch block checks
            // for null before rolling back.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            string Hql = "";


            try
            {
                string SortOrder = "";
                string id = "";
                string number = "";
                string StoreId = "";


                // With null criteria all three filters stay empty and the base query returns every
                // bin joined to its warehouse.
                if (CriteriaDTO != null)
                {
                    // Walks every attribute of every section; if the same field name appears more
                    // than once, the last value found wins because each match overwrites the
                    // variable.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int Count = 0; Count < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; Count++)
                        {
                            // Names are compared after ToLower, so "Id", "ID" and "id" all match;
                            // values go through Convert.ToString, which turns a null FieldValue
                            // into an empty string and so leaves that filter off.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "id")
                            {
                                id = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "storeid")
                                {
                                    StoreId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                                }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "number")
                                {
                                    number = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                                }

                        }
                    }
                }




                // In count mode no query runs at all and the method answers "0", so callers asking
                // for a total always get zero from this method.
                if (!IsCount)
                {
                    // The two false flags are passed unchanged to the data-access constructor; the
                    // object holds the unit of work that Commit or Rollback closes below.
                    GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    // Base query lists bin id and number, aliased to the property names of the
                    // picklist DTO so the result rows can be mapped onto it; alias a is the bin
                    // table and b the warehouse, and the criteria map in ApplyMBinPicklist depends
                    // on those letters.
                    Hql = @"select 
            a.BINID AS Id,   
            a.BINNUMBER  AS Number
            from 

            mbin a,MWAREHOUSE b
            where 1=1
            and a.WAREHOUSEID=b.WAREHOUSEID
";
                    // Each filter is a substring match; for example id "12" matches bin ids 12,
                    // 112 and 1203, because the value is wrapped in % on both sides after its
                    // quotes are doubled.
                    if (id != "")
                    {
                        Hql = Hql + "and a.binid like '%" + EscapeSqlLiteral(id) + "%'";
                    }
                   
                    if (number != "")
                    {
                        Hql = Hql + "and a.BINNUMBER like '%" + EscapeSqlLiteral(number) + "%'";
                    }

                    if (StoreId != "")
                    {
                        Hql = Hql + "and b.StoreId like '%" + EscapeSqlLiteral(StoreId) + "%'";
                    }
                    // Criteria are applied twice, first the caller's own criteria and then the
                    // rule criteria carried on the login, so both sets narrow the same query text
                    // in turn.
                    Hql = ApplyMBinPicklist(Hql, CriteriaDTO, LoginDTO);
                    //for rule criteria
                    Hql = ApplyMBinPicklist(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // FirstNumber and MaxResult are passed straight through as the paging
                    // arguments of the select.
                    BinPickListDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.Bin.BinPickListDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    // The variable named SortOrder holds the JSON text of the result, not a sort
                    // order; it is built before the commit so a serialization failure still
                    // reaches the rollback.
                    SortOrder = CommonFunction.SerializeJson<System.Collections.Generic.IEnumerable<TalraVia.DTO.Bin.BinPickListDTO>>(BinPickListDTOs);
                    // The read is committed only after the rows have been serialized.
                    GenericNhibernateLazyLoadingFrameDAL.Commit();

                }
                else
                {
                    // Literal zero, returned as text to keep the string return type shared with
                    // the JSON branch.
                    SortOrder = 0.ToString();
                }
                return SortOrder;
            }
            catch (Exception searchException)
            {
                // The DAL may be null if the failure happened before it was opened, such as while
                // reading criteria.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw searchException;
            }
            finally
            {
                // Locals are cleared in finally on both the success and the failure path.
                CommonFunction = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
                BinPickListDTOs = null;
            }
        }

        /// <summary>
        /// ApplyMBinPicklist
        /// </summary>
        /// <param name="Hql">Hql</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param> 
        /// <returns>string Value</returns>
        private string ApplyMBinPicklist(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Holds the shared ApplyCriteria helper for the duration of the call.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Null criteria, which happens when the login carries no rule criteria, returns
                // the query unchanged.
                if (CriteriaDTO != null)
                {

                    //key is the field name that used in the table corresponding parameter... DTO, value is the CriteriaValue to be applied in the query
                    string[,] CriteriaConstraints =
                {
                        {"StoreId", "b.StoreId"},   // Store name
                        {"BinNumber", "a.BinNumber"},
                    };
                    // Each row of the map pairs a criteria field name with the column expression
                    // it filters; b.StoreId and a.BinNumber only resolve because the base query
                    // aliases the warehouse as b and the bin table as a.
                    Hql = CommonFunction.ApplyCriteria(Hql, CriteriaConstraints, CriteriaDTO, LoginDTO);
                }
                // Returns either the extended query or, with null criteria, the input text as it
                // came in.
                return Hql;
            }
            catch (Exception searchException)
            {
                throw searchException;
            }
            finally
            {
                CommonFunction = null;
            }
        }







        #endregion Bin Picklist





        /// <summary>
        /// GetEmptyStorageBin
        /// </summary>
        /// <param name="FirstNumber">FirstNumber</param>
        /// <param name="MaxResult">MaxResult</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="Count">Count</param>
        /// <returns>string Value</returns>
        public string GetEmptyStorageBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // This method builds no query itself; all reading goes through the bin DAL.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            TalraVia.CustomCode.Bin.IBinDAL BinDAL = new TalraVia.CustomCode.Bin.BinDAL();
            try
            {
                string SortOrder = "";
                // The list and the count paths call the same DAL method, the count path adding the
                // flag as a fifth argument.
                if (!Count)
                {
                    System.Collections.Generic.List<TalraVia.DTO.BinMaster.StorageBinDTO> StorageBinDTO = BinDAL.GetEmptyStorageBin(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    SortOrder = CommonFunction.SerializeJson(StorageBinDTO);

                }
                else
                {
                    // In count mode the DAL is expected to return at least one row whose
                    // NumberOfRecords carries the total; an empty list would make the index below
                    // throw.
                    System.Collections.Generic.List<TalraVia.DTO.BinMaster.StorageBinDTO> StorageBinDTO = BinDAL.GetEmptyStorageBin(FirstNumber, MaxResult, CriteriaDTO, LoginDTO,Count);
                    // Only the first row is read; for example a first row with NumberOfRecords 42
                    // returns the string "42".
                    SortOrder = StorageBinDTO[0].NumberOfRecords.ToString();

                }
                return SortOrder;
            }
            catch (Exception searchException)
            {
                throw searchException;
            }
            finally
            {
                CommonFunction = null;
                BinDAL = null;
            }
        }


        /// <summary>
        /// GetStockLedgerBINReport
        /// </summary>
        /// <param name="Type">Type</param>
        /// <param name="FirstNumber">FirstNumber</param>
        /// <param name="MaxResult">MaxResult</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="Count">Count</param>
        /// <returns>string Value</returns>
        public string GetStockLedgerBINReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Same delegate-and-serialize pattern as GetEmptyStorageBin, with the report Type
            // passed through to the DAL unchanged.
            TalraVia.CustomCode.Bin.IBinDAL BinDAL = new TalraVia.CustomCode.Bin.BinDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                string SortOrder = "";
                // The list path serializes every returned row, while the count path reads only the
                // first row's NumberOfRecords.
                if (!Count)
                {
                    System.Collections.Generic.List<TalraVia.DTO.BinMaster.StockLedgerBINReportDTO> StockLedgerBINReportDTO = BinDAL.GetStockLedgerBINReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    SortOrder = CommonFunction.SerializeJson(StockLedgerBINReportDTO);

                }
                else
                {
                    System.Collections.Generic.List<TalraVia.DTO.BinMaster.StockLedgerBINReportDTO> StockLedgerBINReportDTO = BinDAL.GetStockLedgerBINReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Requires a non-empty list from the DAL in count mode, since index 0 is read
                    // directly.
                    SortOrder = StockLedgerBINReportDTO[0].NumberOfRecords.ToString();

                }
                return SortOrder;
            }
            catch (Exception searchException)
            {
                throw searchException;
            }
            finally
            {
                BinDAL = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// BinPicklistFromBinLedger
        /// </summary>
        /// <param name="FirstNumber">FirstNumber</param>
        /// <param name="MaxResult">MaxResult</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>string Value</returns>
        public string BinPicklistFromBinLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            // Lists current bin balances per item, sku, lot, pack and pack number, worked out from
            // the bin ledger rows.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            System.Collections.Generic.IList<TalraVia.DTO.BinMaster.BinPicklistFromBinLedgerDTO> BinPickListDTOs = null;
            string Hql = "";
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                // Opened before criteria are parsed, so a criteria validation failure also goes
                // through Rollback in the catch block.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string ItemId = "";
                string SkuId = "";
                string StoreId = "";
                string BinNumber = "";
                string BinId = "";
                string SearchText = "";

                // Null criteria leaves all six filters empty, and the query then returns every
                // non-zero balance.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int Count = 0; Count < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; Count++)
                        {
                            // Both sides are lower-cased, so matching ignores case; a later
                            // duplicate field name overwrites an earlier value.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "itemid".ToLower())
                            {
                                ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "skuid".ToLower())
                            {
                                SkuId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "storeid".ToLower())
                            {
                                StoreId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "binnumber".ToLower())
                            {
                                BinNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "binid".ToLower())
                            {
                                BinId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldName.ToLower() == "searchtext".ToLower())
                            {
                                SearchText = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[Count].FieldValue);
                            }
                        }
                    }
                }

                // The four id fields are spliced into the query without quotes, so they must hold
                // only digits, minus signs, commas and spaces. For example "12, 15" passes and
                // "12;5" fails, ending the call with MethodNotAllowedException before any query
                // runs.
                if (!IsNumericList(ItemId) || !IsNumericList(SkuId) || !IsNumericList(StoreId) || !IsNumericList(BinId))
                {
                    throw new MethodNotAllowedException("Invalid id value in criteria..");
                }

                // Each present filter adds a CRLF plus an AND clause; with no filters Extra stays
                // empty and the placeholder below disappears.
                string Extra = "";
                if (ItemId != "")
                {
                    Extra = Extra + "\r\n and a.itemid = " + ItemId;

                }
                if (SkuId != "")
                {
                    Extra = Extra + "\r\n and a.skuid = " + SkuId;
                }
                if (StoreId != "")
                {
                    Extra = Extra + "\r\n and h.StoreId = " + StoreId;
                }
                if (BinNumber != "")
                {
                    Extra = Extra + "\r\n and f.binnumber like '%" + EscapeSqlLiteral(BinNumber) + "%'";
                }
                if (BinId != "")
                {
                    // BinId is used as a list, so "3,7" becomes "a.BinId in(3,7)"; the numeric
                    // check above allows the commas.
                    Extra = Extra + "\r\n and a.BinId in(" + BinId + ")";
                }
                if (SearchText != "")
                {
                    // One search term is matched as a substring against both the item name and the
                    // SKU name, with quotes doubled first.
                    Extra = Extra + "\r\n and( b.ItemName like '%" + EscapeSqlLiteral(SearchText) + "%' or C.SKUName like '%" + EscapeSqlLiteral(SearchText) + "%')";
                }

                // Nets ledger movements per stock key: type 0 adds and every other type subtracts.
                // For example, 10 in and 4 out give Quantity 6. The WHERE keeps only types 0 and
                // 1. HAVING drops keys whose five sums are all zero, so only bins still holding
                // some quantity are listed.
                Hql = @" SELECT a.itemid as ItemId,
       B.itemcode as ItemCode,
       B.itemname  as ItemName,
       a.skuid as SkuId,
       c.skuname  as SkuName,
       a.lotid as LotId,
       d.lotnumber as LotNumber,
       a.packid as PackId,
       e.packname as PackName,
       a.binid as BinId,
       f.binnumber as BinNumber,
       a.packnumberid as PackNumberId,
       g.packnumber  as PackNumber,
       Sum (CASE
              WHEN stockposttype = 0 THEN a.quantity
              ELSE a.quantity * -1
            END) Quantity,
       Sum (CASE
              WHEN stockposttype = 0 THEN a.goodquantity
              ELSE a.goodquantity * -1
            END) GoodQuantity,
       Sum (CASE
              WHEN stockposttype = 0 THEN a.rejectedquantity
              ELSE a.rejectedquantity * -1
            END) RejectedQuantity,
       Sum (CASE
              WHEN stockposttype = 0 THEN a.reworkquantity
              ELSE a.reworkquantity * -1
            END) ReworkQuantity,
       Sum (CASE
              WHEN stockposttype = 0 THEN a.otherquantity
              ELSE a.otherquantity * -1
            END) OtherQuantity
FROM   tbinledger a,
       mitem B,
       msku C,
       tlot D,
       mpack e,
       mbin f,
       tpacknumber g,
       mwarehouse h
WHERE  1 = 1       
       AND a.stockposttype IN ( 0, 1 )
       AND a.itemid = B.itemid
       AND a.skuid = c.skuid
       AND a.lotid = d.lotid
       AND a.packid = e.packid
       AND a.binid = f.binid
       AND a.packnumberid = g.packnumberid
       AND f.WAREHOUSEID = h.WAREHOUSEID
       :replacefields
GROUP  BY a.itemid,
          B.itemcode,
          B.itemname,
          a.skuid,
          c.skuname,
          a.lotid,
          d.lotnumber,
          a.packid,
          e.packname,
          a.binid,
          f.binnumber,
          a.packnumberid,
          g.packnumber
HAVING ( Sum (CASE
                WHEN stockposttype = 0 THEN a.quantity
                ELSE a.quantity * -1
              END) <> 0
          OR Sum (CASE
                    WHEN stockposttype = 0 THEN a.goodquantity
                    ELSE a.goodquantity * -1
                  END) <> 0
          OR Sum (CASE
                    WHEN stockposttype = 0 THEN a.rejectedquantity
                    ELSE a.rejectedquantity * -1
                  END) <> 0
          OR Sum (CASE
                    WHEN stockposttype = 0 THEN a.reworkquantity
                    ELSE a.reworkquantity * -1
                  END) <> 0
          OR Sum (CASE
                    WHEN stockposttype = 0 THEN a.otherquantity
                    ELSE a.otherquantity * -1
                  END) <> 0 )  
";
                // The filter clauses land after the join conditions and before GROUP BY, so they
                // restrict ledger rows before summing.
                Hql = Hql.Replace(":replacefields", Extra);
                string SortOrder = "";
                // Pages the grouped rows with the caller's FirstNumber and MaxResult.
                BinPickListDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.BinMaster.BinPicklistFromBinLedgerDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                SortOrder = CommonFunction.SerializeJson(BinPickListDTOs);
                // Commits only after the rows have been serialized to JSON.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SortOrder;
            }
            catch (Exception zz)
            {
                // The DAL is always set here because it is opened first, but the null check keeps
                // the pattern shared with the other methods.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw zz;
            }
            finally
            {
                CommonFunction = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
                BinPickListDTOs = null;
                Hql = null;
            }


        }


        /// <summary>
        /// BinTransferSave
        /// </summary>
        /// <param name="BinToBinLedgerDTO">BinToBinLedgerDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>string Value</returns>
        public string BinTransferSave(TalraVia.DTO.Pack.BinToBinLedgerDTO BinToBinLedgerDTO, LoginDTO LoginDTO)
        {
            // Saves one bin-to-bin transfer as ledger rows: one stock-out row for the source bin
            // and one stock-in row per destination detail, all under the same type and number.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            string Hql = "";
            // Issues the next document number for a new transfer.
            AdminDAL.CustomeCode.VnoGeneration.IVnoGenerationDLL VnoGenerationDLL = new AdminDAL.CustomeCode.VnoGeneration.VnoGenerationDLL();
            // Both values start as sentinels (-1 and ""), and the checks after the branch refuse
            // to insert while either is still unset.
            int TransactionTypeId = -1;
            string TransactionNumber = "";
            try
            {
                // Every delete, lookup, number request and insert below runs through this one
                // object, and a single Commit at the end closes them together.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // A non-zero BinLedgerId marks an edit: the old rows are deleted and new ones are
                // inserted under the existing type and number.
                if (BinToBinLedgerDTO.BinLedgerId != 0)
                {
                    // An edit must carry a real transaction type, because that type is reused for
                    // the new rows instead of being looked up again.
                    if (BinToBinLedgerDTO.BizTransactionTypeId == 0 || BinToBinLedgerDTO.BizTransactionTypeId == -1)
                    {
                        throw new MethodNotAllowedException("BizTypeId can not be 0 or -1..");
                    }
                   

                    // Removes the header's stock-out row by its id.
                    Hql = "DELETE FROM TBINLEDGER WHERE BINLEDGERID=:binledgerid";
                    Hql = Hql.Replace(":binledgerid", BinToBinLedgerDTO.BinLedgerId.ToString());
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(Hql, LoginDTO);


                    // Then removes each detail's stock-in row by the id the caller sent back;
                    // details without an id delete nothing.
                    for (int i = 0; i < BinToBinLedgerDTO.BinToBinLedgerDetailDTOs.Count; i++)
                    {
                         Hql = "DELETE FROM TBINLEDGER WHERE BINLEDGERID=:binledgerid";
                         Hql = Hql.Replace(":binledgerid", BinToBinLedgerDTO.BinToBinLedgerDetailDTOs[i].BinLedgerId.ToString());
                        GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(Hql, LoginDTO);
                    }

                    // On edit, the type and number come from the DTO unchanged, so the transfer
                    // keeps its document number.
                    TransactionTypeId = BinToBinLedgerDTO.BizTransactionTypeId;
                    TransactionNumber = BinToBinLedgerDTO.BinLedgerNumber;
                }
               


                // A zero id marks a new transfer, so the type and number are looked up instead of
                // taken from the DTO.
                if (BinToBinLedgerDTO.BinLedgerId == 0)
                {
                    // Finds the transaction type registered for this class id within the
                    // transfer's OU and period.
                    Hql = " select BIZTRANSACTIONTYPEID from  MbiztransactionType where BiztransactionClassId=-1799999913 and ouid=:ouid and periodid=:periodid";
                    Hql = Hql.Replace(":ouid", BinToBinLedgerDTO.OUId.ToString());
                   Hql = Hql.Replace(":periodid", BinToBinLedgerDTO.PeriodId.ToString());
                    // Both paging arguments are -1 here, as in BinTransferGet.
                    System.Collections.IList ReportObj = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery(Hql, LoginDTO, -1, -1);
                    if (ReportObj.Count == 0)
                    {
                        throw new MethodNotAllowedException("There is no biztype found for stock trasfer class for given ou and period..");
                    }
                    // Only the first matching type is used; if several match, the database's row
                    // order decides which one.
                    TransactionTypeId = Convert.ToInt32(ReportObj[0]);

                    // The number is drawn for that type and the transfer date, and the generator
                    // is given the open data-access object instead of opening its own.
                    TransactionNumber = VnoGenerationDLL.GetNextVnoWithSameSession(TransactionTypeId, BinToBinLedgerDTO.BinLedgerDate, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                }

                // Guards against a -1 type reaching the insert, which can still happen on the new
                // path if the stored type id is -1.
                if(TransactionTypeId == -1)
                {
                    throw new MethodNotAllowedException("BizTypeId is -1..Pl check");
                }

                // On edit an empty BinLedgerNumber from the DTO stops the save here.
                if (TransactionNumber == "")
                {
                    throw new MethodNotAllowedException("Binledgernumber is empty pl check..");
                }
                #region  save tbinledger
                // Column list for one ledger row; BINLEDGERID is not listed, so the row's id comes
                // from the database side.
                Hql = @"INSERT INTO TBINLEDGER
                (OUID,PERIODID,BIZTRANSACTIONTYPEID,BINLEDGERNUMBER,BINLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,SLNO,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ITEMID,SKUID,LOTID,PACKID,PACKNUMBERID,BINSLNO,BINID,STOCKPOSTTYPE,QUANTITY,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,REMARKS,STATUS,VERSION,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
            VALUES
            (:ouid,
            :periodid,
            :biztransactiontypeid,
            :binledgernumber,
            :binledgerdate,
            :referencenumber,
            :referencedate,
            :slno,
            :objectheadertypeid ,
            :objectheaderid,
            :objecttypeid,
            :objectid,
            :itemid,
            :skuid,
            :lotid,
            :packid,
            :packnumberid,
            :binslno,
            :binid,
            :stockposttype,
            :quantity,
            :goodquantity,
            :rejectedquantity,
            :reworkquantity,
            :otherquantity,
            :remarks,
            :status,
            :version,
            :createdbyid,
            :createdon,
            :modifiedbyid,
            :modifiedon) 
";
                // Placeholders are swapped with String.Replace in order. Replace does whole-text
                // substitution, so a longer placeholder that starts with a shorter one must be
                // replaced first: ":binid" would also hit ":binidx" if such a name existed, and
                // ":quantity" comes before ":goodquantity" here only because the colon prefix
                // keeps them apart.
                Hql = Hql.Replace(":ouid", BinToBinLedgerDTO.OUId.ToString());
                Hql = Hql.Replace(":periodid", BinToBinLedgerDTO.PeriodId.ToString());
                Hql = Hql.Replace(":biztransactiontypeid", TransactionTypeId.ToString());
                Hql = Hql.Replace(":binledgernumber", "'" + EscapeSqlLiteral(TransactionNumber) + "'");
                // Dates go in as quoted dd-MMM-yyyy text; the month abbreviation comes from the
                // current thread culture.
                Hql = Hql.Replace(":binledgerdate", "'" + BinToBinLedgerDTO.BinLedgerDate.ToString("dd-MMM-yyyy") + "'");
                Hql = Hql.Replace(":referencenumber", "'" + EscapeSqlLiteral(BinToBinLedgerDTO.ReferenceNumber) + "'");
                Hql = Hql.Replace(":referencedate", "'" + BinToBinLedgerDTO.ReferenceDate.ToString("dd-MMM-yyyy") + "'");
                // The header row is always serial 1, and details follow from 2.
                Hql = Hql.Replace(":slno", (1).ToString());
                // The object header and object reference columns are filled with -1 for transfer
                // rows.
                Hql = Hql.Replace(":objectheadertypeid", "-1");
                Hql = Hql.Replace(":objectheaderid", "-1");
                Hql = Hql.Replace(":objecttypeid", "-1");
                Hql = Hql.Replace(":objectid", "-1");
                Hql = Hql.Replace(":itemid", BinToBinLedgerDTO.ItemId.ToString());
                Hql = Hql.Replace(":skuid", BinToBinLedgerDTO.SKUId.ToString());
                Hql = Hql.Replace(":lotid", BinToBinLedgerDTO.LotId.ToString());
                Hql = Hql.Replace(":packid", BinToBinLedgerDTO.PackId.ToString());
                Hql = Hql.Replace(":packnumberid", BinToBinLedgerDTO.PackNumberId.ToString());
                Hql = Hql.Replace(":binslno", "1");
                // The header row books stock out of the source bin.
                Hql = Hql.Replace(":binid", BinToBinLedgerDTO.SourceBinId.ToString());
                // Type 1 is the outgoing side, which the balance query in BinPicklistFromBinLedger
                // subtracts.
                Hql = Hql.Replace(":stockposttype", "1");
                Hql = Hql.Replace(":quantity", BinToBinLedgerDTO.DocQuantity.ToString());
                Hql = Hql.Replace(":goodquantity", BinToBinLedgerDTO.GoodQuantity.ToString());
                Hql = Hql.Replace(":rejectedquantity", BinToBinLedgerDTO.RejectedQuantity.ToString());
                Hql = Hql.Replace(":reworkquantity", BinToBinLedgerDTO.ReWorkQuantity.ToString());
                Hql = Hql.Replace(":otherquantity", BinToBinLedgerDTO.OtherQuantity.ToString());
                // Remarks are stored as an empty string literal and status as the text '1'.
                Hql = Hql.Replace(":remarks", "''");
                Hql = Hql.Replace(":status", "'1'");
                Hql = Hql.Replace(":version", "1");
                Hql = Hql.Replace(":createdbyid", LoginDTO.UserId.ToString());
                // Created and modified times come from the database clock through getdate(), not
                // from the application server.
                Hql = Hql.Replace(":createdon", "getdate()");
                Hql = Hql.Replace(":modifiedbyid", LoginDTO.UserId.ToString());
                Hql = Hql.Replace(":modifiedon", "getdate()");
                // Runs the header insert on the shared session; nothing is committed yet.
                GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(Hql, LoginDTO);
                #endregion


                #region  save tbinledger detail

                // One stock-in row per detail; with an empty detail list only the outgoing row is
                // written.
                for (int i = 0; i < BinToBinLedgerDTO.BinToBinLedgerDetailDTOs.Count; i++)
                {
                    Hql = "";
                    Hql = @"INSERT INTO TBINLEDGER
                (OUID,PERIODID,BIZTRANSACTIONTYPEID,BINLEDGERNUMBER,BINLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,SLNO,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ITEMID,SKUID,LOTID,PACKID,PACKNUMBERID,BINSLNO,BINID,STOCKPOSTTYPE,QUANTITY,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,REMARKS,STATUS,VERSION,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
            VALUES
            (:ouid,
            :periodid,
            :biztransactiontypeid,
            :binledgernumber,
            :binledgerdate,
            :referencenumber,
            :referencedate,
            :slno,
            :objectheadertypeid ,
            :objectheaderid,
            :objecttypeid,
            :objectid,
            :itemid,
            :skuid,
            :lotid,
            :packid,
            :packnumberid,
            :binslno,
            :binid,
            :stockposttype,
            :quantity,
            :goodquantity,
            :rejectedquantity,
            :reworkquantity,
            :otherquantity,
            :remarks,
            :status,
            :version,
            :createdbyid,
            :createdon,
            :modifiedbyid,
            :modifiedon) 
";
                    Hql = Hql.Replace(":ouid", BinToBinLedgerDTO.OUId.ToString());
                    Hql = Hql.Replace(":periodid", BinToBinLedgerDTO.PeriodId.ToString());
                    Hql = Hql.Replace(":biztransactiontypeid", TransactionTypeId.ToString());
                    Hql = Hql.Replace(":binledgernumber", "'" + EscapeSqlLiteral(TransactionNumber) + "'");
                    Hql = Hql.Replace(":binledgerdate", "'" + BinToBinLedgerDTO.BinLedgerDate.ToString("dd-MMM-yyyy") + "'");
                    Hql = Hql.Replace(":referencenumber", "'" + EscapeSqlLiteral(BinToBinLedgerDTO.ReferenceNumber) + "'");
                    Hql = Hql.Replace(":referencedate", "'" + BinToBinLedgerDTO.ReferenceDate.ToString("dd-MMM-yyyy") + "'");
                    // Serial numbers continue after the header: with three details, i = 0, 1, 2
                    // gives slno and binslno 2, 3 and 4.
                    Hql = Hql.Replace(":slno", (2 + i).ToString());
                    Hql = Hql.Replace(":objectheadertypeid", "-1");
                    Hql = Hql.Replace(":objectheaderid", "-1");
                    Hql = Hql.Replace(":objecttypeid", "-1");
                    Hql = Hql.Replace(":objectid", "-1");
                    Hql = Hql.Replace(":itemid", BinToBinLedgerDTO.ItemId.ToString());
                    Hql = Hql.Replace(":skuid", BinToBinLedgerDTO.SKUId.ToString());
                    Hql = Hql.Replace(":lotid", BinToBinLedgerDTO.LotId.ToString());
                    Hql = Hql.Replace(":packid", BinToBinLedgerDTO.PackId.ToString());
                    Hql = Hql.Replace(":packnumberid", BinToBinLedgerDTO.PackNumberId.ToString());
                    Hql = Hql.Replace(":binslno", (2 + i).ToString());
                    // Detail rows post to the destination bin and use the detail's own quantities,
                    // not the header's.
                    Hql = Hql.Replace(":binid", BinToBinLedgerDTO.BinToBinLedgerDetailDTOs[i].DestinationBinId.ToString());
                    // Type 0 is the incoming side, which the balance query adds.
                    Hql = Hql.Replace(":stockposttype", "0");
                    Hql = Hql.Replace(":quantity", BinToBinLedgerDTO.BinToBinLedgerDetailDTOs[i].DocQuantity.ToString());
                    Hql = Hql.Replace(":goodquantity", BinToBinLedgerDTO.BinToBinLedgerDetailDTOs[i].GoodQuantity.ToString());
                    Hql = Hql.Replace(":rejectedquantity", BinToBinLedgerDTO.BinToBinLedgerDetailDTOs[i].RejectedQuantity.ToString());
                    Hql = Hql.Replace(":reworkquantity", BinToBinLedgerDTO.BinToBinLedgerDetailDTOs[i].ReWorkQuantity.ToString());
                    Hql = Hql.Replace(":otherquantity", BinToBinLedgerDTO.BinToBinLedgerDetailDTOs[i].OtherQuantity.ToString());
                    Hql = Hql.Replace(":remarks", "''");
                    Hql = Hql.Replace(":status", "'1'");
                    Hql = Hql.Replace(":version", "1");
                    Hql = Hql.Replace(":createdbyid", LoginDTO.UserId.ToString());
                    Hql = Hql.Replace(":createdon", "getdate()");
                    Hql = Hql.Replace(":modifiedbyid", LoginDTO.UserId.ToString());
                    Hql = Hql.Replace(":modifiedon", "getdate()");
                    // Each detail insert runs on the same session as the header insert.
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(Hql, LoginDTO);
                }
                #endregion
                // The single commit makes deletes, number issue and all inserts take effect
                // together; any exception before this point goes to the rollback.
                GenericNhibernateLazyLoadingFrameDAL.Commit();

              
               
                // The success message carries the number that was issued or kept.
                return "Detail Saved succefully with Number:" + TransactionNumber ;

            }
            catch (Exception zz)
            {
                // Undoes whatever part of the deletes and inserts had already run.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw zz;
            }
            finally
            {
                // Resets locals on every exit; this has no effect on the returned value or the
                // thrown exception.
                CommonFunction = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
                Hql = "";
                VnoGenerationDLL = null;
                TransactionTypeId = -1;
                TransactionNumber = "";
            }
        }


        /// <summary>
        /// BinTransferGet
        /// </summary>
        /// <param name="BizTransactionTypeId">BizTransactionTypeId</param>
        /// <param name="DocumentNumber">DocumentNumber</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>string Value</returns>
        public string BinTransferGet(int BizTransactionTypeId, string DocumentNumber, LoginDTO LoginDTO)
        {
            // Rebuilds a transfer from its ledger rows as one header DTO with a list of detail
            // DTOs and returns it as JSON.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            string Hql = "";
            System.Collections.Generic.List<TalraVia.DTO.Pack.BinToBinLedgerDTO> BinToBinLedgersDTO = null;
            string jsonString = "";
            // Starts as an empty DTO and is replaced by the stock-out row once that row has been
            // found.
            TalraVia.DTO.Pack.BinToBinLedgerDTO BinToBinLedgerDTO = new TalraVia.DTO.Pack.BinToBinLedgerDTO();
            System.Collections.Generic.List<TalraVia.DTO.Pack.BinToBinLedgerDetailDTO> BinToBinLedgerDetailDTOs= new System.Collections.Generic.List<TalraVia.DTO.Pack.BinToBinLedgerDetailDTO>();
            try
            {
                // Used only for the one select below.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                
                // Reads every ledger row of the document with its master-data names; every row's
                // bin comes back under the SourceBinId and SourceBinNumber aliases, whichever
                // direction the row posts.
                Hql = @"select
        a.BINLEDGERID as  BinLedgerId,
        a.BINLEDGERNUMBER as  BinLedgerNumber,
        a.BINLEDGERDATE as  BinLedgerDate,
        a.REFERENCENUMBER as  ReferenceNumber,
        a.REFERENCEDATE as  ReferenceDate,
        a.OUID as  OUId,
        a.PERIODID as  PeriodId,
        a.BIZTRANSACTIONTYPEID as  BizTransactionTypeId,
        a.ITEMID as  ItemId,
        b.ItemCOde as  ItemCode,
        b.ItemName as  ItemName,
        a.SKUID as  SKUId,
        c.SKUCODE as  SKUCode,
        c.SKUNAME as  SKUName,
        a.LOTID as  LotId,
        d.LotNUMBER as  LotNumber,
        a.PACKID as  PackId, 
        e.PackCode as  PackCode,
        e.PackName as  PackName,
        a.PACKNUMBERID as  PackNumberId,
        f.PACKNUMBER  as PackNumber,
        a.QUANTITY    as  DocQuantity,
        a.GOODQUANTITY    as  GoodQuantity,
        a.REJECTEDQUANTITY    as  RejectedQuantity,
        a.REWORKQUANTITY    as  ReWorkQuantity, 
        a.OTHERQUANTITY    as  OtherQuantity, 
        a.BinId    as  SourceBinId,
        g.BINNUMBER    as  SourceBinNumber,
        a.STOCKPOSTTYPE as StockPostType

        from
        TBINLEDGER a, Mitem b ,Msku c, tlot d,mpack e, TPackNumber f,MBIN g
        where 1=1
        and a.ItemId=b.ItemId
        and a.SkuId= c.SkuId
        and a.SkuId= c.SkuId
        and a.LotId= d.LOtId
        and a.PackId= e.PackId
        and a.PackNumberId= f.PackNumberId
        and a.binid= g.binid
        and a.BINLEDGERNUMBER= ':binledgernumber'
        and a.BIZTRANSACTIONTYPEID=:biztransactiontypeid";
                // The document number sits inside quotes already present in the query text, so
                // only its own quotes are doubled.
                Hql = Hql.Replace(":binledgernumber", EscapeSqlLiteral(DocumentNumber.ToString()));
                Hql = Hql.Replace(":biztransactiontypeid", BizTransactionTypeId.ToString());
                // -1 for both paging arguments, so every row of the document is read.
                BinToBinLedgersDTO = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.Pack.BinToBinLedgerDTO>(Hql, LoginDTO, -1, -1);
                
                // The read is committed at once, since the rest of the method only reshapes data
                // in memory.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                // No rows means the number and type pair does not exist.
                if (BinToBinLedgersDTO.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no data found for given combination..");
                }


                // Splits rows by direction; a row with any other StockPostType ends up in neither
                // list.
                System.Collections.Generic.List<TalraVia.DTO.Pack.BinToBinLedgerDTO> SourceBinToBinLedgersDTO = BinToBinLedgersDTO.FindAll(DTO=> DTO.StockPostType==1);
                System.Collections.Generic.List<TalraVia.DTO.Pack.BinToBinLedgerDTO> DestBinToBinLedgersDTO = BinToBinLedgersDTO.FindAll(DTO => DTO.StockPostType == 0);

                // A transfer without its outgoing row cannot be rebuilt, even if incoming rows
                // exist.
                if (SourceBinToBinLedgersDTO.Count==0)
                {
                    throw new MethodNotAllowedException("There is no data found for Bin Transfer Out..");
                }
                // The first outgoing row becomes the header; any further outgoing rows are
                // ignored.
                BinToBinLedgerDTO = SourceBinToBinLedgersDTO[0];

                // Each incoming row becomes one detail, in the order the query returned them.
                for (int i=0;i< DestBinToBinLedgersDTO.Count;i++)
                {
                    
                    TalraVia.DTO.Pack.BinToBinLedgerDetailDTO BinToBinLedgerDetailDTO = new TalraVia.DTO.Pack.BinToBinLedgerDetailDTO();
                     BinToBinLedgerDetailDTO.BinLedgerId = DestBinToBinLedgersDTO[i].BinLedgerId;
                     BinToBinLedgerDetailDTO.DocQuantity = DestBinToBinLedgersDTO[i].DocQuantity;
                     BinToBinLedgerDetailDTO.GoodQuantity = DestBinToBinLedgersDTO[i].GoodQuantity;
                     BinToBinLedgerDetailDTO.RejectedQuantity = DestBinToBinLedgersDTO[i].RejectedQuantity;
                     BinToBinLedgerDetailDTO.ReWorkQuantity = DestBinToBinLedgersDTO[i].ReWorkQuantity;
                     BinToBinLedgerDetailDTO.OtherQuantity = DestBinToBinLedgersDTO[i].OtherQuantity;
                     // The row's bin was read under the SourceBinId alias, and for an incoming row
                     // that bin is the destination.
                     BinToBinLedgerDetailDTO.DestinationBinId = DestBinToBinLedgersDTO[i].SourceBinId;
			         BinToBinLedgerDetailDTO.DestinationBinNumber = DestBinToBinLedgersDTO[i].SourceBinNumber;
			         BinToBinLedgerDetailDTO.StockPostType = DestBinToBinLedgersDTO[i].StockPostType;

                    BinToBinLedgerDetailDTOs.Add(BinToBinLedgerDetailDTO);
                }

                // Replaces whatever detail list the header row carried with the rebuilt one.
                BinToBinLedgerDTO.BinToBinLedgerDetailDTOs = BinToBinLedgerDetailDTOs;

                // Serialized with SerializeJosn, the same helper BinLedgerPickList uses.
                jsonString = CommonFunction.SerializeJosn(BinToBinLedgerDTO);
                return jsonString;

            }
            catch (Exception zz)
            {
                // Reached both for query failures and for the not-found exceptions thrown above.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw zz;
            }
            finally
            {
                // Clears locals on every exit, without affecting the returned value or the
                // exception.
                CommonFunction = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
                Hql = "";
                BinToBinLedgersDTO = null;
                BinToBinLedgerDTO = null;
                jsonString = "";
                BinToBinLedgerDetailDTOs = null;
            }
        }


        /// <summary>
        /// BinLedgerPickList
        /// </summary>
        /// <param name="FirstNumber">FirstNumber</param>
        /// <param name="MaxResult">MaxResult</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>string Value</returns>
        public string BinLedgerPickList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Lists ledger documents with their transaction type, filtered by the mapped criteria
            // and paged.
            string Hql = "";
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            System.Collections.Generic.IList<TalraVia.DTO.Pack.BinLedgerPickListDTO> BinLedgerPickListDTOs = null;
            string SortOrder = "";
            try
            {
                // Opened first so that any failure while building or running the query goes
                // through Rollback.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Alias a is the ledger and b the transaction type table; the criteria map in
                // ApplyBinLedgerPickListCriteria refers to these letters.
                Hql = @"select
             a.BINLEDGERID as Id ,
             a.BIZTRANSACTIONTYPEID as BizTypeId,
             a.BINLEDGERNUMBER as BinLedgerNumber
            from
              TBinledger  a, MbiztransactionType b
             where 1=1
             and a.BIZTRANSACTIONTYPEID=b.BIZTRANSACTIONTYPEID
";
                // Only the caller's criteria are applied; unlike GetSelectListBin, no rule
                // criteria from the login are added.
                Hql = ApplyBinLedgerPickListCriteria(Hql, CriteriaDTO, LoginDTO);
                // Pages the result with the caller's FirstNumber and MaxResult.
                BinLedgerPickListDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.Pack.BinLedgerPickListDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                // Serialized before the commit, so a serialization error still leads to the
                // rollback.
                SortOrder = CommonFunction.SerializeJosn(BinLedgerPickListDTOs);
                // The read is committed only after serialization has succeeded.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return SortOrder;
            }
            catch (Exception searchException)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw searchException;
            }
            finally
            {
                Hql = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunction = null;
                BinLedgerPickListDTOs = null;
                SortOrder = null;
            }
        }

        /// <summary>
        /// ApplyBinLedgerPickListCriteria
        /// </summary>
        /// <param name="Sql">Sql</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>string Value</returns>
        public string ApplyBinLedgerPickListCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Public, so other callers can filter their own query text with this same field map.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Null criteria returns the query unchanged.
                if (CriteriaDTO != null)
                {
                    // Field names map to column expressions on alias a (ledger) or b (type table).
                    // Both "BizTransactionType.Id" and "BizTransactionTypeId" point at the same
                    // column, so either name filters by type.
                    string[,] CriteriaContraints =
                    {
                        //key is the field name that used in the table corresponding parameter...DTO, value is the CriteriaValue to be applied in the query
                        {"Id", "a.BINLEDGERID"}, 
                        {"BizTransactionId",    "b.BIZTRANSACTIONID"},   
                        {"BizTransactionType.Id",    "a.BizTransactionTypeId"},
                        {"BizTransactionTypeId", "a.BizTransactionTypeId"},
                        {"BizTransactionClassId", "b.BIZTRANSACTIONCLASSID"},
                        {"OUId", "a.OUId"},
                        {"PeriodId", "a.PERIODID"}, 
                        {"Number", "a.BINLEDGERNUMBER"}, 
                       
                       
                    };
                    // Hands the mapping to the shared ApplyCriteria helper and returns the text it
                    // gives back.
                    Sql = CommonFunction.ApplyCriteria(Sql, CriteriaContraints, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception searchException)
            {
                throw searchException;
            }
            finally
            {
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal
        /// </summary>
        /// <param name="Value">Value</param>
        /// <returns>string Value</returns>
        private static string EscapeSqlLiteral(string Value)
        {
            // A null value is returned as null; when it is concatenated into query text it adds
            // nothing, so a null ReferenceNumber becomes the empty literal ''.
            if (Value == null)
            {
                return Value;
            }
            // Doubling each quote keeps it inside the surrounding literal; for example O'Brien
            // becomes O''Brien.
            return Value.Replace("'", "''");
        }

        /// <summary>
        /// Checks that a value holds only numbers, signs, commas and spaces
        /// </summary>
        /// <param name="Value">Value</param>
        /// <returns>bool</returns>
        private static bool IsNumericList(string Value)
        {
            // Null counts as valid, matching the empty-string case where the loop never runs;
            // callers then skip the filter because the value is empty.
            if (Value == null)
            {
                return true;
            }
            // Checks every character; one disallowed character is enough to reject the whole
            // value.
            foreach (char Character in Value)
            {
                // Allows digits, minus, comma and space; for example "-5, 10" passes and "5a"
                // fails at the letter.
                if (!char.IsDigit(Character) && Character != '-' && Character != ',' && Character != ' ')
                {
                    return false;
                }
            }
            // Reached only when every character was allowed, including the empty string.
            return true;
        }
    }
}
