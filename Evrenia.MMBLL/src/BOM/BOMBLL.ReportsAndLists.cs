/*
 * Serves BOM reports and lists as JSON strings, mostly by passing a paged query to the BOM
 * data-access layer. It either serializes the returned rows or, in count mode, returns the record
 * count carried on the first row. A few methods build SQL text themselves on a lazy-loading
 * NHibernate DAL: BOMCombo builds a temp table with one column per BOM valid for the item and
 * date, fills it from a stored procedure and turns its rows into dictionaries; others scale input
 * quantities or find overlapping BOM versions. Those methods commit or roll back their own
 * session, and strings spliced into SQL pass through the two escaping helpers at the end. Private
 * helpers log the outcome of an asynchronous head-save run, save each head record, and send a
 * success or error mail.
 */
using System;
using AsyncFunc;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.MMBLL.MMHead;
using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;
using TalraVia.DTO.MMHead;

namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
        /// <summary>
        /// Completion handler for an AsyncFunc run returning bool. An error is logged as a warning
        /// with its message, a cancellation at trace level, and a normal finish at trace level too.
        /// An exception raised while logging is itself logged at trace level and rethrown.
        /// </summary>
        private void getresultGenerateInvoice_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggerDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    LoggerDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Warning, null);
                }
                else if (e.Cancelled)
                {
                    LoggerDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Trace, null);
                }
                else
                {
                    LoggerDTO.Write("MMhead  Finsihed>>", FrameworkEnumDTO.LogLevel.Trace, null);
                }
            }
            catch (Exception ex)
            {
                LoggerDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Trace, null);
                throw ex;
            }
            finally
            {
                LoggerDTO = null;
            }
        }

        /// <summary>
        /// Saves each head DTO in the batch one after another through a single new MMHeadBLL, using
        /// the batch's login for all of them. It returns true once the loop has finished. A failing
        /// save stops the loop and its exception propagates, so later records in the list are not
        /// attempted.
        /// </summary>
        private bool MMheadAsynchProcessForGenerateInvoice(MMHeadAsyncDTO MMHeadAsyncDTO)
        {
            try
            {
                IMMHeadBLL IMmheadBll = new MMHeadBLL();

                for (int i = 0; i < MMHeadAsyncDTO.MMHeadDTOs.Count; i++)
                {
                    IMmheadBll.Save(MMHeadAsyncDTO.MMHeadDTOs[i], MMHeadAsyncDTO.LoginDTO, null, false, -1, 0);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a plain-text body and passes it to the framework mail routine under the given
        /// event type. With no error the body reports that the subject completed. Otherwise it
        /// carries the error message and, if present, the inner exception.
        /// </summary>
        private void GenerateMail(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error = null)
        {
            #region Sending Mail

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string MessageDetail = "";
                if (Error == null)
                {
                    MessageDetail = "Hi\r\n" + Subject + " Completed Sucessfully";
                }
                else
                {
                    MessageDetail = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                    {
                        // The inner exception is concatenated as an object, so its ToString output
                        // (type, message and stack trace) goes into the mail, not just its
                        // message.
                        MessageDetail = MessageDetail + "Inner Exception: " + Error.InnerException + "\r\n\r\n\r\n";
                    }
                }

                CommonFunctionFrameDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, MessageDetail, "", "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

            #endregion
        }

        /// <summary>
        /// Returns either a JSON array of BOM detail rows for the page given by FirstNumber and
        /// MaxResult or, when Count is true, only the total record count as text. In count mode the
        /// count is read from NumberOfReocrds on the first returned row. An empty list makes the
        /// [0] index throw, and the exception propagates.
        /// </summary>
        public string GetBOMDetailDataswithSalesOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BOMDAL = new BOMDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    // The fifth DAL argument is always true here; the sixth selects count mode and
                    // is false in this branch.
                    List<BOMItemDetailDTO> BOMItemDetailDTO = BOMDAL.GetBOMDetailDataswithSalesOrder(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true, false);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<BOMItemDetailDTO>>(BOMItemDetailDTO);
                }
                else
                {
                    List<BOMItemDetailDTO> BOMItemDetailDTO = BOMDAL.GetBOMDetailDataswithSalesOrder(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true, Count);
                    JsonString = BOMItemDetailDTO[0].NumberOfReocrds.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BOMDAL = null;
            }
        }

        /// <summary>
        /// Same list-or-count pattern as the detail query, but over BOM list rows. In count mode
        /// the DAL's flag is true, and the count comes from NumberOfRecords on the first row.
        /// </summary>
        public string GetBOMList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IBOMDAL BOMDAL = new BOMDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    List<BOMListDTO> BOMListDTOs = BOMDAL.GetBOMList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<BOMListDTO>>(BOMListDTOs);
                }
                else
                {
                    List<BOMListDTO> BOMListDTOs = BOMDAL.GetBOMList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = BOMListDTOs[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                BOMDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Serializes the BOM picklist entries that match the criteria to JSON. It has no paging or
        /// count mode.
        /// </summary>
        public string GetSelectListBOMNew(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BOMDAL = new BOMDAL();
            try
            {
                IEnumerable<BOMPicklistDTO> Wave = BOMDAL.GetSelectListBOMNew(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<BOMPicklistDTO>>(Wave);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BOMDAL = null;
            }
        }

        /// <summary>
        /// Passes the call straight to the DAL and returns its string result unchanged. Nothing
        /// here opens, commits or rolls back a session.
        /// </summary>
        public string UpdateDefaultBOMToItem(int BOMId, int ItemId, LoginDTO LoginDTO)
        {
            try
            {
                IBOMDAL BOMDAL = new BOMDAL();
                return BOMDAL.UpdateDefaultBOMToItem(BOMId, ItemId, LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns a JSON array with one object per row that the BOMCOMBO procedure produces. Each
        /// object holds the fixed columns, one column per BOM code valid for the item on ForDate,
        /// and a BomArray listing those BOMs. The steps must run in this order on one DAL session:
        /// create an empty #temp, add a VARCHAR(200) column per BOM, fill it from the procedure,
        /// then select from it in the same session while #temp still exists.
        /// </summary>
        public string BOMCombo(int OuId, int ItemId, string StoreId, string ForDate, decimal RequiredQuantity, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAL = null;

            // Colnames maps select-list positions to output keys. Its order must match the final
            // SELECT: the seven fixed columns first, then the BOM codes appended in the loop
            // below.
            ArrayList Colnames = new ArrayList();
            string query = "";
            IList<BOMDTO> lstBOM = null;
            string FieldName = "";

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                Colnames.Add("RecType");
                Colnames.Add("ItemCode");
                Colnames.Add("ItemName");
                Colnames.Add("Cost");
                Colnames.Add("SOH");
                Colnames.Add("ReservedQuantity");
                Colnames.Add("OpenQuantity");

                // Created inside try, so if construction fails the variable stays null and the
                // catch skips Rollback.
                GenericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                // SELECT INTO with the always-false condition 1<>1 creates #temp with the seven
                // fixed columns, typed as in the select list, but copies no rows.
                query = @" SELECT BOMID AS RECTYPE ,b.ITEMCODE as  ITEMCODE,b.ITEMNAME,cast(0.0000 as Numeric(18,4)) as COST,
            cast(0.0000 as Numeric(18,4)) as SOH, cast(0.0000 as Numeric(18,4))as RESERVEDQUANTITY, cast(0.0000 as Numeric(18,4)) as OPENQUANTITY 
            into #temp:guid
            from  MBOMDETAIL a, MITEM b  where a.BOMID<>-1
            and a.ITEMID=b.ITEMID
            and 1<>1
";

                // The :guid placeholder is replaced with an empty string, giving the plain name
                // #temp that the INSERT and the final SELECT use literally.
                query = query.Replace(":guid", "");
                GenericLazyLoadingDAL.ExceuteQuery(query, LoginDTO, null);
                // Selects BOMs for the production item whose FROMDATE to TODATE range contains
                // ForDate. DISTINCT drops repeated id, code and name triples.
                query = @"SELECT DISTINCT BOMID as BOMId,  BOMCODE as BOMCode ,BOMNAME as BOMName FROM MBOM where  PRODUCTIONITEMID=:productionitemid and FROMDATE<=':fordate' and TODATE>=':fordate'";
                query = query.Replace(":productionitemid", ItemId.ToString());
                // ForDate sits inside single quotes in the SQL, so quotes within it are doubled. A
                // null ForDate removes the placeholder and leaves an empty literal.
                query = query.Replace(":fordate", EscapeSqlLiteral(ForDate));
                lstBOM = GenericLazyLoadingDAL.ExceuteSelectQuery<BOMDTO>(query, LoginDTO, -1, -1);

                // BOmArray is built once, and the same list instance is attached to every output
                // row.
                List<Dictionary<string, object>> BOmArray = new List<Dictionary<string, object>>();
                for (int j = 0; j < lstBOM.Count; j++)
                {
                    Dictionary<string, object> BOmDictnory = new Dictionary<string, object>();

                    BOmDictnory.Add("BomId", lstBOM[j].BOMId);
                    BOmDictnory.Add("BomCode", lstBOM[j].BOMCode);
                    BOmDictnory.Add("BomName", lstBOM[j].BOMName);
                    BOmArray.Add(BOmDictnory);

                }

                // Adds one column per BOM code and builds FieldName in the same order, for example
                // codes A and B give [A],[B]. Colnames receives the raw code so the output keys
                // match. Two BOMs sharing a code would add the same column twice; that ALTER
                // fails, and the catch rolls back.
                for (int i = 0; i < lstBOM.Count; i++)
                {
                    query = "ALTER TABLE  #temp:guid ADD [:field] VARCHAR(200)";
                    query = query.Replace(":guid", "");
                    query = query.Replace(":field", EscapeSqlIdentifier(lstBOM[i].BOMCode));
                    GenericLazyLoadingDAL.ExceuteQuery(query, LoginDTO, null);
                    // Only the last BOM gets no trailing comma, so FieldName can go into the
                    // select list as it is.
                    if (lstBOM.Count - 1 == i)
                    {
                        FieldName = FieldName + "[" + EscapeSqlIdentifier(lstBOM[i].BOMCode) + "]";
                    }
                    else
                    {
                        FieldName = FieldName + "[" + EscapeSqlIdentifier(lstBOM[i].BOMCode) + "],";
                    }
                    Colnames.Add(lstBOM[i].BOMCode);
                }

                // Fills #temp from the BOMCOMBO procedure, so its result set must match the temp
                // table's column count and order: the fixed columns, then one per BOM.
                // RequiredQuantity is written with decimal.ToString(), which formats it using the
                // current culture.
                query = "INSERT INTO #temp exec BOMCOMBO :ouid,:itemid,':storeid',':fordate',:requiredquantity";
                query = query.Replace(":ouid", OuId.ToString());
                query = query.Replace(":itemid", ItemId.ToString());
                query = query.Replace(":storeid", EscapeSqlLiteral(StoreId));
                query = query.Replace(":fordate", EscapeSqlLiteral(ForDate));
                query = query.Replace(":requiredquantity", RequiredQuantity.ToString());

                GenericLazyLoadingDAL.ExceuteQuery(query, LoginDTO, null);

                query = "select  RECTYPE,ITEMCODE,ITEMNAME,COST,SOH,RESERVEDQUANTITY,OPENQUANTITY,:fieldnames from #temp";
                // With no BOM, FieldName is empty, so the leading comma is removed together with
                // the placeholder. Otherwise only the placeholder is replaced, for example giving
                // OPENQUANTITY,[A],[B] at the end of the select list.
                query = query.Replace(FieldName == "" ? ",:fieldnames" : ":fieldnames", FieldName);
                // Runs on the same session as the temp-table statements. Each row comes back as an
                // object array in select-list order.
                IList DynamicObject = GenericLazyLoadingDAL.ExceuteSelectQuerySameSession(query, LoginDTO, -1, -1);
                List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();

                foreach (object[] values in DynamicObject)
                {
                    // Guards the position-to-name mapping. A row whose width differs from Colnames
                    // aborts the whole call with MethodNotAllowedException, which leads to the
                    // rollback.
                    if (Colnames.Count != values.Length) throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);

                    Dictionary<string, object> pairs = new Dictionary<string, object>();
                    for (int i = 0; i < values.Length; i++)
                    {
                        // Null cells, and cells that are the same object as the literal "null",
                        // are stored as the string "0". Every key is therefore present in each
                        // row.
                        if (values[i] == (object)"null" || values[i] == null)
                        {

                            pairs.Add(Colnames[i].ToString(), "0");
                        }
                        else
                        {
                            pairs.Add(Colnames[i].ToString(), values[i]);
                        }
                    }
                    // The BomArray key is added after the column keys. A BOM code spelled BomArray
                    // would make this Add throw on a duplicate key.
                    pairs.Add("BomArray",BOmArray);
                    result.Add(pairs);
                }
                string JsonOutput = CommonFunctionFrameDAL.SerializeJosn(result);
                // Commit runs only after serialization succeeds. An exception from any earlier
                // step goes to the catch and rolls back instead.
                GenericLazyLoadingDAL.Commit();
                return JsonOutput;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingDAL != null)
                {
                    GenericLazyLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingDAL = null;
                Colnames = null;
                query = null;
                lstBOM = null;
                FieldName = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Consumable BOM report in the same list-or-count form. Type is passed unchanged to the
        /// DAL, which decides its meaning.
        /// </summary>
        public string GetConsumbaleBOMReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BOMDAL = new BOMDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    List<ConsumableBOMReportDTO> ConsumableBOMReportDTO = BOMDAL.GetConsumbaleBOMReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<ConsumableBOMReportDTO>>(ConsumableBOMReportDTO);
                }
                else
                {
                    List<ConsumableBOMReportDTO> ConsumableBOMReportDTOs = BOMDAL.GetConsumbaleBOMReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = ConsumableBOMReportDTOs[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BOMDAL = null;
            }
        }

        /// <summary>
        /// RM shortage report rows, or in count mode the NumberOfRecords value from the first row.
        /// An empty result throws in count mode.
        /// </summary>
        public string GetBOMRMShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BOMDAL = new BOMDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    List<BOMRMShortageReportDTO> BOMRMShortageReportDTO = BOMDAL.GetBOMRMShortageReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<BOMRMShortageReportDTO>>(BOMRMShortageReportDTO);
                }
                else
                {
                    List<BOMRMShortageReportDTO> BOMRMShortageReportDTOs = BOMDAL.GetBOMRMShortageReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = BOMRMShortageReportDTOs[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BOMDAL = null;
            }
        }

        /// <summary>
        /// Make-item report in the same list-or-count form as the others. Type goes unchanged to
        /// the DAL, and count mode reads NumberOfRecords from the first row.
        /// </summary>
        public string GetMakeItemWithoutActiveBOMAndRoutingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BOMDAL = new BOMDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    List<MakeItemWithoutActiveBOMAndRoutingDTO> MakeItemWithoutActiveBOMAndRoutingDTO = BOMDAL.GetMakeItemWithoutActiveBOMAndRoutingReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<MakeItemWithoutActiveBOMAndRoutingDTO>>(MakeItemWithoutActiveBOMAndRoutingDTO);
                }
                else
                {
                    List<MakeItemWithoutActiveBOMAndRoutingDTO> MakeItemWithoutActiveBOMAndRoutingDTO = BOMDAL.GetMakeItemWithoutActiveBOMAndRoutingReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = MakeItemWithoutActiveBOMAndRoutingDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BOMDAL = null;
            }
        }

        /// <summary>
        /// PO item report in the same list-or-count form. Count mode needs at least one returned
        /// row.
        /// </summary>
        public string GetPOItemWithoutActiveQuotationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BOMDAL = new BOMDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    List<POItemWithoutActiveQuotationDTO> POItemWithoutActiveQuotationDTO = BOMDAL.GetPOItemWithoutActiveQuotationReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<POItemWithoutActiveQuotationDTO>>(POItemWithoutActiveQuotationDTO);
                }
                else
                {
                    List<POItemWithoutActiveQuotationDTO> POItemWithoutActiveQuotationDTO = BOMDAL.GetPOItemWithoutActiveQuotationReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = POItemWithoutActiveQuotationDTO[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BOMDAL = null;
            }
        }

        /// <summary>
        /// BOM routing report rows, or their count read from the first row, following the shared
        /// wrapper pattern.
        /// </summary>
        public string GetBOMRoutingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BOMDAL = new BOMDAL();
            try
            {
                string JsonString = "";
                if (Count == false)
                {
                    List<BOMRoutingReportDTO> BOMRoutingReportDTO = BOMDAL.GetBOMRoutingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonString = CommonFunctionFrameDAL.SerializeJson<List<BOMRoutingReportDTO>>(BOMRoutingReportDTO);
                }
                else
                {
                    List<BOMRoutingReportDTO> BOMRoutingReportDTOs = BOMDAL.GetBOMRoutingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonString = BOMRoutingReportDTOs[0].NumberOfRecords.ToString();
                }
                return JsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BOMDAL = null;
            }
        }

        /// <summary>
        /// For each requested input item, scales that item's line in the output item's currently
        /// effective BOM to the requested output Quantity, and returns the list as JSON in request
        /// order. Items with no matching line keep their requested quantity. Example: PRODUCTIONQTY
        /// 10, FINALQUANTITY 4 and Quantity 25 give 4 / 10 * 25 = 10.0000.
        /// </summary>
        public string InputItemCalculationBasedOnBom(Int32 OutPutItemId, Double Quantity, List<BomInputItemDTO> BomInputItemDTOs, LoginDTO LoginDTO)
        {
            string query = "";
            string result = "";
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            List<BomInputItemDTO> BomInputItemDTOList = new List<BomInputItemDTO>();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAL = null;
            try
            {
                GenericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                for (int i = 0; i < BomInputItemDTOs.Count; i++)
                {
                    BomInputItemDTO BomInputItemDTOTemp = new BomInputItemDTO();

                    // Only top-level lines (BOMLEVEL 0) of BOMs whose date range covers the
                    // database server's current date are used. The result is cast to four
                    // decimals. A BOM with PRODUCTIONQTY 0 makes SQL Server raise a divide-by-zero
                    // error, which sends the whole call to the catch.
                    query = @"  SELECT
            --a.PRODUCTIONITEMID,a.PRODUCTIONQTY, b.FINALQUANTITY,b.ITEMID ,
            Cast((b.finalquantity / a.productionqty ) * :quantity AS NUMERIC(18, 4))
            FROM mbom a,
                   mbomdetail b
            WHERE  1 = 1
                   AND a.bomid = b.bomid
                   AND a.productionitemid = :outputitemid
                   AND b.itemid = :inputitemid
                   AND b.bomlevel = 0
                   AND a.todate >= Getdate()
                   AND a.fromdate <= Getdate()
";
                    // Quantity is written with Double.ToString(), so its text follows the current
                    // culture's number format.
                    query = query.Replace(":quantity", Quantity.ToString());
                    query = query.Replace(":outputitemid", OutPutItemId.ToString());
                    query = query.Replace(":inputitemid", BomInputItemDTOs[i].ItemId.ToString());

                    IList List = GenericLazyLoadingDAL.ExceuteSelectQuery(query, LoginDTO, -1, -1);
                    if (List.Count > 0)
                    {
                        BomInputItemDTOTemp.ItemId = BomInputItemDTOs[i].ItemId;
                        // When several effective BOMs match, only the first returned value is
                        // used. The query has no ORDER BY, so which row comes first is not fixed.
                        BomInputItemDTOTemp.Quantity = Convert.ToDouble(List[0]);
                    }
                    else
                    {
                        BomInputItemDTOTemp.ItemId = BomInputItemDTOs[i].ItemId;
                        BomInputItemDTOTemp.Quantity = BomInputItemDTOs[i].Quantity;
                    }
                    BomInputItemDTOList.Add(BomInputItemDTOTemp);
                }
                result = CommonFunctionFrameDAL.SerializeJosn(BomInputItemDTOList);
                // Commit is called on success even though the loop only reads.
                GenericLazyLoadingDAL.Commit();
                return result;

            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingDAL != null)
                {
                    GenericLazyLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                result = "";
                CommonFunctionFrameDAL = null;
                BomInputItemDTOList = null;
                GenericLazyLoadingDAL = null;
            }
        }

        /// <summary>
        /// Finds pairs of BOM versions for the same production item and BOM code whose date ranges
        /// overlap. It returns them as JSON for Type 0 and as CSV for Type 1; any other Type
        /// returns an empty string. It rolls back on error but never calls Commit.
        /// </summary>
        public string BomOverlappingFinding(Int32 Type, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAL = null;
            string query = "";
            List<BomOverlapDTO> BomOverlapDTOs = new List<BomOverlapDTO>();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string result = "";
            try
            {
                GenericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                // Two versions are paired when each starts before the other ends. The comparisons
                // are strict, so ranges 1–5 and 5–10, which only touch, are not reported. P1.BOMID
                // < P2.BOMID lists each pair once. Overlap_Start is the later start and
                // Overlap_End the earlier end, so ranges 1–10 and 5–20 give 5–10.
                query = @" SELECT
              P1.PRODUCTIONITEMID as ProductionItemId,
              I.ITEMCODE as  ProductionItemCode,
              I.ITEMNAME as  ProductionItemName,
              P1.BOMID AS V1_BOMId,
              P2.BOMID AS V2_BOMId,  
              P1.VERSIONNAME as V1_VersionName,
              P1.BOMCODE as BomCode,
              P1.FROMDATE as V1_FromDate,
              P1.TODATE as V1_ToDate,
              P2.VERSIONNAME as V2_VersionName,
              P2.FROMDATE as V2_FromDate ,
              P2.TODATE as V2_ToDate,
              CASE
                WHEN P1.FROMDATE > P2.FROMDATE THEN P1.FROMDATE
                ELSE P2.FROMDATE
              END AS Overlap_Start,
              CASE
                WHEN P1.TODATE<P2.TODATE THEN P1.TODATE
                ELSE P2.TODATE
              END AS Overlap_End



            FROM MBOM  P1
            INNER JOIN MBOM  P2 ON (P1.[PRODUCTIONITEMID] = P2.[PRODUCTIONITEMID]
              AND P1.BOMCODE= P2.BOMCODE
              AND P1.BOMID<> P2.BOMID
             AND P1.FROMDATE<P2.TODATE
              AND P2.FROMDATE<P1.TODATE)
            INNER JOIN MITEM I ON(P1.PRODUCTIONITEMID= I.ITEMID)

            WHERE 1=1
            AND P1.BOMID<P2.BOMID           
            ";

                BomOverlapDTOs = GenericLazyLoadingDAL.ExceuteSelectQuery<BomOverlapDTO>(query, LoginDTO, -1, -1);
                if (Type == 0)
                {
                    result = CommonFunctionFrameDAL.SerializeJosn(BomOverlapDTOs);
                }
                else if (Type == 1)
                {
                    DataSet DataSet;
                    // For CSV, the DTO list is serialized to JSON, read back into a DataSet, and
                    // its first table is written as comma-separated text.
                    DataSet= CommonFunctionFrameDAL.JsonToDataSetNew(CommonFunctionFrameDAL.SerializeJosn(BomOverlapDTOs), LoginDTO);
                    result = CommonFunctionFrameDAL.DataTableToCsv(DataSet.Tables[0], ",");
                }
                return result;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingDAL != null)
                {
                    GenericLazyLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingDAL = null;
                query = "";
                BomOverlapDTOs = null;
                CommonFunctionFrameDAL = null;
                result = "";
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. Null stays null, and a later Replace with null removes the
        /// placeholder.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets so a BOM code can sit inside a bracket-delimited identifier,
        /// for example A]B becomes [A]]B]. Null stays null.
        /// </summary>
        private static string EscapeSqlIdentifier(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }
    }
}
