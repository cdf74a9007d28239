/*
 * Imports stock documents from a CSV file in which each row carries one detail line, and rows
 * sharing a document number, OU and period are merged into one document. MMHeadCsvImport runs the
 * stages in order: parse rows and look up codes, build charge lists, assign batches, merge lines
 * by item, evaluate detail charges and then header charges, look up accounts, total, and save each
 * document on its own. Wrapper methods record the result as an event log entry and a mail. A
 * web-service entry point writes fetched JSON to a CSV and passes it to the asynchronous import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.LotDetail;
using Evrenia.MMBLL.MMHead;
using TalraVia.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.PayrollDAL.Poco;
using LumenWorks.Framework.IO.Csv;
using System.IO;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.Poco.Event;
using TalraVia;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
using LumenWorks.Framework.IO.Csv;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using AsyncFunc;
namespace Evrenia.MMBLL.MMHeadImport
{
    using Charge = TalraVia.Poco.Charge;
    using Item = TalraVia.Poco.Item;
    using Store = TalraVia.Poco.Store;
    using TransactionType = TalraVia.Poco.TransactionType;
    /// <summary>
    /// Code lookups for one import share the GenericLazy session, while event-log writes use a
    /// separate GenericDal session, so each can be committed or rolled back without the other.
    /// </summary>
    public class MMHeadImport : IMMHeadImport
    {
        /// <summary>
        /// Attachment folder, rebuilt from the LogPath config value on each CSV import and each
        /// web-service fetch; import files are read from it and fetched files are written to it.
        /// </summary>
        string gserverpath = "";
        ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
        /// <summary>
        /// Created at the start of MMHeadCsvImport and used for every code lookup, for the charge
        /// helpers and for the final Commit or Rollback of that import.
        /// </summary>
        IGenericLazyLoadingFrameDAL GenericLazy = null;
        IMMHeadBLL MMheadBLL = new MMHeadBLL();
        LoggingDTO LoggingDTO = new LoggingDTO();
        /// <summary>
        /// Used only to write the completion or failure event in MMHeadCsvAsynch, so that entry can
        /// be committed even after the import's own session was rolled back.
        /// </summary>
        IGenericLazyLoadingFrameDAL GenericDal = null;
        IFillFrameDLLEventLogDTO Fill = new FillFrameDLLEventLogDTO();
        ServiceHandler ServiceHandler = new ServiceHandler();
        /// <summary>
        /// Header names of the file being imported, kept on the instance so the catch in
        /// MMHeadCsvImport can name the column that failed.
        /// </summary>
        string[] Tempheaders = null;
        /// <summary>
        /// Counts records read, starting at 1, so on a new instance the first data record counts as
        /// 2 and the header line as 1; only the reworded conversion-error message uses it. It is
        /// separate from the local of the same name inside MMHeadCsvImport.
        /// </summary>
        int RowNumber = 1;
        /// <summary>
        /// Index of the column being mapped in the second per-record loop; the catch reads
        /// Tempheaders at this index to name the column.
        /// </summary>
        int ColumnNumber = 0;
        MMHeadImportNew MMHeadImportNew = new MMHeadImportNew();
        ICSVFileProcessing CsvProcessing = new CSVFileProcessing();
        /// <summary>
        /// Passes every argument unchanged to MMHeadImportNew and returns its result; exceptions
        /// are rethrown to the caller.
        /// </summary>
        public bool MMHeadAsynchImport(string FileName, int IsPreProcess, int IsSkip, int Type, LoginDTO LoginDTO, int ApprovalDuringImport = 0)
        {
            try
            {
                return MMHeadImportNew.MMHeadAsynchImport(FileName, IsPreProcess, IsSkip, Type, LoginDTO, ApprovalDuringImport);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Completion handler for an asynchronous run: an error is written at EXCEPTION level, and
        /// cancellation and normal completion at DEBUG level. If the logging itself throws, that
        /// error is logged and rethrown.
        /// </summary>
        private void getresultMMHead_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {

            try
            {

                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.EXCEPTION);
                }

                else if (e.Cancelled)
                {
                    LoggingDTO.Write("MMHead Import Cancelled", FrameworkEnumDTO.LogLevel.DEBUG);
                }
                else
                {
                    LoggingDTO.Write("MMHead Import  Finsihed>>", FrameworkEnumDTO.LogLevel.DEBUG);
                }
            }
            catch (Exception ep)
            {
                LoggingDTO.Write(ep.Message, FrameworkEnumDTO.LogLevel.DEBUG);
                throw ep;
            }
        }


        /// <summary>
        /// Runs MMHeadCsvImport for the file and user in the DTO, then records the result. On
        /// success the per-document text goes into an event entry, committed through a new
        /// GenericDal session, and the same text is mailed and returned. On failure the entry holds
        /// the inner exception's message when there is one, otherwise the outer message; an error
        /// mail follows and the original exception is rethrown.
        /// </summary>
        private string MMHeadCsvAsynch(MMHeadAsyncImportDTO MMHeadAsyncImportDTO)
        {
            try
            {
                string msg = MMHeadCsvImport(MMHeadAsyncImportDTO.FileName, MMHeadAsyncImportDTO.LoginDTO);
                string msgTemp = "\r\n" + msg;
                // A new session just for the event entry, independent of the GenericLazy session
                // the import used.
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                EventLogDTO Ev = Fill.FillEventLog("MMHead Import Completed Successfully..", "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed with >>" + msg, MMHeadAsyncImportDTO.LoginDTO.MachineIP, (int)FrameworkEnumDTO.EventType.IMPORT, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                EventLog ELog = CommonFunctionDAL.GenericConversionDToToPoco<EventLog>(Ev);
                GenericDal.SaveWithoutEvent<EventLog>(ELog, MMHeadAsyncImportDTO.LoginDTO);
                // The commit comes before the mail, so the success entry stays stored if
                // GenerateMail throws; that throw reaches the catch, which then writes a failure
                // entry as well.
                GenericDal.Commit();
                CommonFunctionDAL.GenerateMail(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import Finished", (int)FrameworkEnumDTO.EventType.IMPORT, null, msg, "", "");
                return msg;

            }
            catch (Exception exImport)
            {
                // When MMHeadCsvImport threw, GenericDal has not been replaced in this call, so it
                // is null on a new instance or still holds the session from an earlier call.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                // Failure logging has its own try so that an error while writing the event cannot
                // replace the import error: that write is rolled back and dropped, and the
                // original exception still reaches the mail and the rethrow.
                try
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                    EventLogDTO Ev = new EventLogDTO();
                    if (exImport.InnerException != null)
                    {
                        Ev = Fill.FillEventLog("MMHead Import failed to complete  due to " + exImport.InnerException.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", " MMHead Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, (int)FrameworkEnumDTO.EventType.IMPORT, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    }
                    else
                    {
                        Ev = Fill.FillEventLog("MMHead Import failed to complete  due to " + exImport.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, (int)FrameworkEnumDTO.EventType.IMPORT, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    }
                    EventLog ELog = CommonFunctionDAL.GenericConversionDToToPoco<EventLog>(Ev);
                    GenericDal.SaveWithoutEvent<EventLog>(ELog, MMHeadAsyncImportDTO.LoginDTO);
                    GenericDal.Commit();
                }
                catch (Exception exImport1)
                {
                    if (GenericDal != null)
                    {
                        GenericDal.Rollback();
                    }
                }

                // The error mail is sent even if writing the failure event failed.
                GenerateMailError(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import failed to complete", (int)FrameworkEnumDTO.EventType.IMPORT, exImport);
                throw exImport;
            }
        }


        /// <summary>
        /// Reads the named CSV attachment and returns text with one line per document, saying
        /// whether it was saved. Any exception before the save loop rolls back GenericLazy and
        /// propagates, so no document is saved. Once saving starts, a failing document is reported
        /// in the text and the rest are still saved. The caller's LoginDTO is changed: at the end,
        /// WorkOUId and WorkPeriodId hold the values of the last document in the save loop.
        /// </summary>
        public string MMHeadCsvImport(string FileName, LoginDTO LoginDTO)
        {
            try
            {
                // ResolveAttachmentPath rejects names that resolve outside this folder, so a name
                // such as ../x.csv throws before any file is opened.
                gserverpath = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                var ExcelPath = ResolveAttachmentPath(gserverpath, FileName);
                List<MMHeadDTO> MMHeadDTOList = new List<MMHeadDTO>();

                List<MMHeadDTO> MMHeadDTOList1 = new List<MMHeadDTO>();
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // This local counter starts at 0, so the first data record is row 1 in the "Check
                // ..." messages; the catch uses the field of the same name instead.
                int RowNumber = 0;

                // Declared outside the record loop, so these keep whatever the last "type" column
                // set: a row without a type column reuses the previous row's charge templates, and
                // -1 means no charge list is built.
                int HeaderChargeId = -1;
                int DetailChargeId = -1;
                // The second argument tells the reader that the first line holds headers; the
                // lowercase comparisons below match column names without regard to case, so
                // columns may appear in any order.
                using (var csv = new CsvReader(new StreamReader(ExcelPath), true))
                {

                    int fieldCount = csv.FieldCount;
                    string[] headers = csv.GetFieldHeaders();
                    Tempheaders = headers;
                    while (csv.ReadNextRecord())
                    {
                        this.RowNumber += 1;
                        RowNumber += 1;
                        MMHeadDTO MMheadMainDTO = new MMHeadDTO();

                        MMDetailDTO MMheadDetailDTO = new MMDetailDTO();
                        string DocumentNumber = "";
                        // This first pass resolves only oucode and periodcode. It sets WorkOUId
                        // and WorkPeriodId before the "type" lookup filters by them and before the
                        // row is grouped, whatever the column order. An unknown code leaves the
                        // LoginDTO value as it was, from the previous row or from the caller, and
                        // that value is still stored on the header.
                        for (int i = 0; i < fieldCount; i++)
                        {
                            if (headers[i].ToString().ToLower() == "oucode")
                            {
                                string ouCode = Convert.ToString(csv[i]);
                                List<OrganizationUnit> OUList = (List<OrganizationUnit>)GenericLazy.GetCondition<OrganizationUnit>("Code", ouCode, (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                if (OUList.Count > 0)
                                {
                                    LoginDTO.WorkOUId = OUList[0].Id;
                                }
                                MMheadMainDTO.OUId = LoginDTO.WorkOUId;

                            }
                            if (headers[i].ToString().ToLower() == "periodcode")
                            {
                                string periodCode = Convert.ToString(csv[i]);
                                List<Period> PeriodList = (List<Period>)GenericLazy.GetCondition<Period>("Code", periodCode, (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                if (PeriodList.Count > 0)
                                {
                                    LoginDTO.WorkPeriodId = PeriodList[0].Id;
                                }
                                MMheadMainDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                            }
                        }
                        // The second pass maps every other column onto this row's header DTO and
                        // detail DTO.
                        for (int i = 0; i < fieldCount; i++)
                        {
                            // Set before any conversion in this column, so a parse failure or
                            // Int16 overflow can be reported against this column.
                            ColumnNumber = i;
                            if (headers[i].ToString().ToLower() == "number")
                            {
                                DocumentNumber = Convert.ToString(csv[i]);
                                MMheadMainDTO.MMHeadNumber = DocumentNumber;
                                // An empty number leaves the column loop before the last column is
                                // reached, so the grouping step never runs and the whole row is
                                // skipped.
                                if (MMheadMainDTO.MMHeadNumber == "")
                                {
                                    break;
                                }
                            }
                            if (headers[i].ToString().ToLower() == "date")
                            {
                                // Convert.ToDateTime parses with the current culture, so the
                                // file's dates must follow that format; an empty cell throws here.
                                MMheadMainDTO.MMHeadDate = Convert.ToDateTime(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "type")
                            {
                                string TypeCode = Convert.ToString(csv[i]);

                                // The type code is looked up and then narrowed to the current
                                // period and OU, and the first match that remains is used. Its
                                // OtherCharge and AdditionalCharge become the header and detail
                                // charge templates for this row and for later rows that have no
                                // type column.
                                List<BIZTransactionType> BIZTransactionTypeList = (List<BIZTransactionType>)GenericLazy.GetCondition<BIZTransactionType>("Code", Convert.ToString(csv[i]), (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                BIZTransactionTypeList = BIZTransactionTypeList.FindAll(type => type.Period.Id == LoginDTO.WorkPeriodId && type.OrganizationUnit.Id == LoginDTO.WorkOUId);
                                if (BIZTransactionTypeList.Count == 0)
                                {
                                    // Lookup failures throw MethodNotAllowedException with the
                                    // local row number; the outer catch passes this message on
                                    // unchanged because it matches neither conversion text.
                                    throw new MethodNotAllowedException("Check BizType for Column for row number " + RowNumber);
                                }
                                MMheadMainDTO.BizTransactionTypeId = BIZTransactionTypeList[0].Id;
                                HeaderChargeId = BIZTransactionTypeList[0].OtherCharge.Id;
                                DetailChargeId = BIZTransactionTypeList[0].AdditionalCharge.Id;
                            }
                            if (headers[i].ToString().ToLower() == "refno")
                            {
                                MMheadMainDTO.MMHeadReferenceNumber = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "refdate")
                            {
                                // The reference date is optional: a null or empty cell leaves
                                // MMHeadReferenceDate untouched.
                                if (csv[i] != null && csv[i] != "")
                                {
                                    MMheadMainDTO.MMHeadReferenceDate = Convert.ToDateTime(csv[i]);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "partycode")
                            {
                                // The party must exist by code, and the first match gives PartyId,
                                // which the branch lookup depends on.
                                List<Party> PartyList = (List<Party>)GenericLazy.GetCondition<Party>("Code", Convert.ToString(csv[i]), (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                if (PartyList.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check Party for Column for row number " + RowNumber);
                                }
                                MMheadMainDTO.PartyId = PartyList[0].Id;
                                MMheadMainDTO.PartyCode = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partyname")
                            {
                                MMheadMainDTO.PartyName = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partybranchcode")
                            {
                                // Single quotes are doubled because the branch code is placed
                                // inside a SQL string literal. The query filters on
                                // MMheadMainDTO.PartyId, so partycode must come before
                                // partybranchcode in the file; otherwise the header's initial
                                // PartyId goes into the query.
                                string partyBranchCode = Convert.ToString(csv[i]).Replace("'", "''");
                                IList<PartyBranch> partyBranchList = GenericLazy.ExceuteSelectQuery<PartyBranch>("select PARTYBRANCHID as Id from MPARTYBRANCH where PARTYID=" + MMheadMainDTO.PartyId + " and PARTYBRANCHCODE='" + partyBranchCode + "'", LoginDTO, -1, -1, null);

                                if (partyBranchList.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check Party Branch for Column for row number " + RowNumber);
                                }
                                MMheadMainDTO.PartyBranchId = partyBranchList[0].Id;
                                MMheadMainDTO.PartyBranchCode = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partyrefno")
                            {
                                MMheadMainDTO.MMHeadPartyReferenceNumber = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partyrefdate")
                            {
                                if (csv[i] != null && csv[i] != "")
                                {
                                    MMheadMainDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(csv[i]);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "storecode")
                            {
                                // Store and to-store codes must both resolve, and the first
                                // matching record is used in each case.
                                List<Store> StoreList = (List<Store>)GenericLazy.GetCondition<Store>("Code", Convert.ToString(csv[i]), (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                if (StoreList.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check StoreCode for Column for row number " + RowNumber);
                                }
                                MMheadMainDTO.StoreId = StoreList[0].Id;
                                MMheadMainDTO.StoreCode = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "tostorecode")
                            {
                                List<Store> StoreList = (List<Store>)GenericLazy.GetCondition<Store>("Code", Convert.ToString(csv[i]), (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                if (StoreList.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check ToStoreCode for Column for row number " + RowNumber);
                                }
                                MMheadMainDTO.ToStoreId = StoreList[0].Id;
                                MMheadMainDTO.ToStoreCode = Convert.ToString(csv[i]);
                            }
                            // The tax type is a transaction type found by code; its id later
                            // selects the account for each detail line.
                            if (headers[i].ToString().ToLower() == "taxtype")
                            {
                                List<TransactionType> TaxTypeList = (List<TransactionType>)GenericLazy.GetCondition<TransactionType>("Code", Convert.ToString(csv[i]), (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                if (TaxTypeList.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check Tax Type Column for row number " + RowNumber);
                                }
                                MMheadMainDTO.TaxTransactionTypeId = TaxTypeList[0].Id;
                                MMheadMainDTO.TaxTransactionTypeCode = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "slno")
                            {
                                // Convert.ToInt16 accepts -32768 to 32767; a larger serial number
                                // raises the Int16 overflow that the outer catch rewords with the
                                // column name and row.
                                MMheadDetailDTO.MMDetailSlNo = Convert.ToInt16(csv[i]);
                            }
                            // An empty cell throws. Only I, O and W, in either case, set the post
                            // type; any other non-empty letter leaves MMDetailStockPostType as it
                            // was initialised and raises no error.
                            if (headers[i].ToString().ToLower() == "stocktype")
                            {
                                string stocktype = Convert.ToString(csv[i]);
                                if (stocktype == "")
                                {
                                    throw new MethodNotAllowedException("Check Type for  Column for row number " + RowNumber);
                                }
                                if (stocktype.ToLower() == "i")
                                {

                                    MMheadDetailDTO.MMDetailStockPostType = (byte)FrameworkEnumDTO.StockPostType.INWARD;
                                }
                                if (stocktype.ToLower() == "o")
                                {

                                    MMheadDetailDTO.MMDetailStockPostType = (byte)FrameworkEnumDTO.StockPostType.OUTWARD;
                                }
                                if (stocktype.ToLower() == "w")
                                {

                                    MMheadDetailDTO.MMDetailStockPostType = (byte)FrameworkEnumDTO.StockPostType.WORKINPROCESS;
                                }
                            }
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                List<Item> Itemlist = (List<Item>)GenericLazy.GetCondition<Item>("Code", Convert.ToString(csv[i]), (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                if (Itemlist.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check Item Code for  Column for row number " + RowNumber);
                                }
                                MMheadDetailDTO.ItemId = Itemlist[0].Id;
                                MMheadDetailDTO.ItemCode = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemname")
                            {
                                MMheadDetailDTO.ItemName = Convert.ToString(csv[i]);
                            }
                            // One cell fills all four quantity fields; the fields are summed
                            // separately later, when lines for the same item are merged.
                            if (headers[i].ToString().ToLower() == "quantity")
                            {
                                MMheadDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(csv[i]);
                                MMheadDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(csv[i]);
                                MMheadDetailDTO.MMDetailActualQuantity = Convert.ToDouble(csv[i]);
                                MMheadDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "rate")
                            {
                                MMheadDetailDTO.MMDetailRate = Convert.ToDouble(csv[i]);
                            }
                            // The header text matched here contains a space: "basic value".
                            if (headers[i].ToString().ToLower() == "basic value")
                            {
                                MMheadDetailDTO.MMDetailItemBasicValue = Convert.ToDouble(csv[i]);
                            }

                            // An empty delivery OU falls back to the current WorkOUId. The stored
                            // DeliveryOuId is not that OU but the DeliveryOu of the OULevelSetting
                            // whose Id equals the OU id, and the row fails if no such setting
                            // exists.
                            if (headers[i].ToString().ToLower() == "deliveryou")
                            {
                                List<OrganizationUnit> OUList = new List<OrganizationUnit>();
                                string OUCode = Convert.ToString(csv[i]);
                                int DeliveryOUid = -1;
                                if (OUCode == "")
                                {
                                    DeliveryOUid = LoginDTO.WorkOUId;
                                }
                                else
                                {
                                    OUList = (List<OrganizationUnit>)GenericLazy.GetCondition<OrganizationUnit>("Code", Convert.ToString(csv[i]), (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                    if (OUList.Count == 0)
                                    {
                                        throw new MethodNotAllowedException("Check  Delivery OU Code for  Column for row number " + RowNumber);
                                    }
                                    DeliveryOUid = OUList[0].Id;
                                }
                                List<OULevelSetting> OULevelsettingList = (List<OULevelSetting>)GenericLazy.GetCondition<OULevelSetting>("Id", DeliveryOUid, (OperationType)FrameworkEnumDTO.OperationType.EQUALTO, LoginDTO, -1, -1, null);
                                if (OULevelsettingList.Count == 0)
                                {
                                    // The message shows the code found when the lookup succeeded,
                                    // and otherwise the code as typed, which is empty in the
                                    // fallback case.
                                    throw new MethodNotAllowedException("OuLevelSetting is not found OU Code>>" + (OUList.Count > 0 ? OUList[0].Code : OUCode) + "  for  Column for row number " + RowNumber);
                                }
                                MMheadDetailDTO.DeliveryOuId = OULevelsettingList[0].DeliveryOu.Id;
                            }
                            if (headers[i].ToString().ToLower() == "deliverytype")
                            {
                                string DeliveryType = Convert.ToString(csv[i]);
                                // An empty cell gives delivery type 1; any other value must parse
                                // as a byte, 0 to 255.
                                if (DeliveryType == "")
                                {
                                    MMheadDetailDTO.MMDetailDeliveryType = 1;
                                }
                                else
                                {
                                    MMheadDetailDTO.MMDetailDeliveryType = Convert.ToByte(DeliveryType);
                                }

                            }
                            if (headers[i].ToString().ToLower() == "deliverydate")
                            {
                                // An empty delivery date takes the row's "date" column, read
                                // directly by index so column order does not matter. In either
                                // case the planned date copies the required date.
                                string deliveryDate = Convert.ToString(csv[i]);
                                if (deliveryDate == "")
                                {

                                    for (int j = 0; j < fieldCount; j++)
                                    {
                                        if (headers[j].ToString().ToLower() == "date")
                                        {
                                            MMheadDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[j]);
                                        }
                                    }
                                }
                                else
                                {
                                    MMheadDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[i]);
                                }
                                MMheadDetailDTO.MMDetailPlanDeliveryDate = MMheadDetailDTO.MMDetailRequiredDeliveryDate;
                            }
                            if (headers[i].ToString().ToLower() == "deliverytime")
                            {
                                string DeliveryTime = Convert.ToString(csv[i]);
                                // An empty time uses the server clock as minutes after midnight,
                                // so 14:05 gives 845; otherwise Timecalulation parses the text.
                                if (DeliveryTime == "")
                                {
                                    MMheadDetailDTO.DeliveryTime = Convert.ToInt16((DateTime.Now.Hour * 60) + DateTime.Now.Minute);
                                }
                                else
                                {
                                    MMheadDetailDTO.DeliveryTime = Timecalulation(DeliveryTime, RowNumber);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "deliveryinstructions")
                            {
                                // Header fields like this are set from every row, but for a
                                // repeated document number only the first row's header object is
                                // kept.
                                MMheadMainDTO.MMHeadDeliveryInstructions = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "batchslno")
                            {
                                string BatchNumber = Convert.ToString(csv[i]);
                                // Every "!" is removed, so !B12! becomes B12.
                                BatchNumber = BatchNumber.Replace("!", "");
                                MMheadDetailDTO.MMDetailBatchNumber = BatchNumber;
                            }
                            // The last column closes the row: charge lists are built from the
                            // complete row, and then the row joins an existing header with the
                            // same number, OU and period or starts a new one.
                            if (i == fieldCount - 1)
                            {
                                // Both charge lists are rebuilt for every row, but for a repeated
                                // number the new header object is dropped, so header charges come
                                // from the document's first row while each detail keeps its own
                                // charges.
                                MMheadMainDTO = AssignHeaderCharges(HeaderChargeId, MMheadMainDTO, csv, fieldCount, headers, GenericLazy, LoginDTO);
                                MMheadDetailDTO = AssignDetailCharges(DetailChargeId, MMheadMainDTO, MMheadDetailDTO, csv, fieldCount, headers, GenericLazy, LoginDTO);

                                // The grouping key is the document number plus the OU and period
                                // resolved for this row, so the same number under another OU or
                                // period becomes a separate document.
                                List<MMHeadDTO> MMHeadDTOList2 = MMHeadDTOList.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId);

                                if (MMHeadDTOList2.Count == 0)
                                {

                                    // MMHeadDTOList and MMHeadDTOList1 hold the same header
                                    // objects. MMHeadDTOList1 has one entry per key, in the order
                                    // first seen, and every later stage works on it.
                                    MMHeadDTOList.Add(MMheadMainDTO);

                                    List<MMHeadDTO> MMHeadDTOList1tmp = MMHeadDTOList.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId);
                                    MMHeadDTOList1tmp[0].MMDetailArray.Add(MMheadDetailDTO);

                                    MMHeadDTOList1.Add(MMHeadDTOList1tmp[0]);
                                }
                                else
                                {
                                    List<MMHeadDTO> MMHeadDTOList1tmp = MMHeadDTOList.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId);
                                    MMHeadDTOList1tmp[0].MMDetailArray.Add(MMheadDetailDTO);
                                }

                            }
                        }
                    }
                }
                #region End batch
                // Batch data is assigned to each document, using its transaction type, before
                // lines are merged.
                for (int i = 0; i < MMHeadDTOList1.Count; i++)
                {
                    MMHeadDTOList1[i] = MMheadBLL.AssignBatchGrid(MMHeadDTOList1[i], MMHeadDTOList1[i].BizTransactionTypeId, LoginDTO);
                }
                #endregion

                #region End LOT
                for (int i = 0; i < MMHeadDTOList1.Count; i++)
                {
                    int CurrencyId = -1;
                    // The document currency comes from the party branch; without one the currency
                    // stays -1.
                    PartyBranch partyBranch = GenericLazy.Get<PartyBranch>(MMHeadDTOList1[i].PartyBranchId, LoginDTO, null);
                    CurrencyId = partyBranch != null ? partyBranch.Currency.Id : -1;
                    MMHeadDTOList1[i].CurrencyId = CurrencyId;
                    List<MMDetailDTO> MMDetailDTOList = CommonFunctionDAL.ConvertILisTToList<MMDetailDTO>(MMHeadDTOList1[i].MMDetailArray);

                    // Lines of one document are grouped by item, SKU and stock post type. The
                    // first line of each group is kept and receives the group's summed quantities
                    // and all of its lot details; for example, two inward lines of one item with
                    // quantities 3 and 4 become a single line of 7. Rate, basic value, charges and
                    // other fields stay those of that first line, and groups keep the order in
                    // which they first appear.
                    List<MMDetailDTO> MMDetailDTOUnique = (from Current in MMDetailDTOList
                                                           group Current by new { Current.ItemId, Current.SKUId, Current.MMDetailStockPostType } into EmployeeRecords
                                                           select EmployeeRecords.First()).ToList();
                    List<MMDetailDTO> MMDetailDTOList1 = new List<MMDetailDTO>();

                    for (int j = 0; j < MMDetailDTOUnique.Count; j++)
                    {
                        List<MMDetailDTO> MMDetailDTOList2 = MMDetailDTOList.FindAll(DTO => DTO.ItemId == MMDetailDTOUnique[j].ItemId && DTO.SKUId == MMDetailDTOUnique[j].SKUId && DTO.MMDetailStockPostType == MMDetailDTOUnique[j].MMDetailStockPostType);

                        double goodQty = 0;
                        double ActualQty = 0;
                        double TransActualQ = 0;
                        double tranQty = 0;
                        List<LotDetailDTO> MMLotDetailDTOs = new List<LotDetailDTO>();

                        for (int k = 0; k < MMDetailDTOList2.Count; k++)
                        {
                            goodQty += MMDetailDTOList2[k].MMDetailGoodQuantity;
                            TransActualQ += MMDetailDTOList2[k].MMDetailTransactionActualQuantity;
                            ActualQty += MMDetailDTOList2[k].MMDetailActualQuantity;
                            tranQty += MMDetailDTOList2[k].MMDetailTransactionQuantity;
                            for (int l = 0; l < MMDetailDTOList2[k].MMLotDetailArray.Count; l++)
                            {
                                MMLotDetailDTOs.Add(MMDetailDTOList2[k].MMLotDetailArray[l]);
                            }
                        }
                        MMDetailDTOUnique[j].MMDetailGoodQuantity = goodQty;
                        MMDetailDTOUnique[j].MMDetailTransactionActualQuantity = TransActualQ;
                        MMDetailDTOUnique[j].MMDetailActualQuantity = ActualQty;
                        MMDetailDTOUnique[j].MMDetailTransactionQuantity = tranQty;
                        MMDetailDTOUnique[j].MMLotDetailArray = MMLotDetailDTOs;
                        // The line currency comes from the header currency set just before from
                        // the party branch, or is -1 when the document has no branch.
                        MMDetailDTOUnique[j].TransactionCurrencyId = MMHeadDTOList1[i].CurrencyId;
                        MMDetailDTOList1.Add(MMDetailDTOUnique[j]);
                    }

                    // The merged lines replace the document's original lines.
                    MMHeadDTOList1[i].MMDetailArray = MMDetailDTOList1;
                }
                #endregion

                // Detail charges must be evaluated before header charges, because a header formula
                // of the form {{TOT_name}} sums the calculated values of the detail charges.
                for (int i = 0; i < MMHeadDTOList1.Count; i++)
                {
                    MMHeadDTOList1[i] = AssignValueToChargeDetail(MMHeadDTOList1[i], LoginDTO, GenericLazy);
                    MMHeadDTOList1[i] = AssignValueToChargeHeader(MMHeadDTOList1[i], LoginDTO, GenericLazy);
                }

                for (int i = 0; i < MMHeadDTOList1.Count; i++)
                {

                    // Each line takes the header's store, and its account is read from the item's
                    // material account for the header's tax transaction type.
                    for (int j = 0; j < MMHeadDTOList1[i].MMDetailArray.Count; j++)
                    {
                        MMHeadDTOList1[i].MMDetailArray[j].StoreId = MMHeadDTOList1[i].StoreId;
                        // The CASE maps the transaction type's TYPE code to an account column of
                        // the material account detail. Only sales, purchase, sales return and
                        // purchase return give an account; the other listed codes give -1.
                        string selectquery = @"select
            CASE d.TYPE
            when 0 then -1     --Transfer
            when 1 then a.SALESACCOUNTID     --Sales
            when 2 then a.PURCHASEACCOUNTID    --Purchase
            when 3 then a.SALESRETURNACCOUNTID     --Sales Return
            when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
            when 5 then -1     --Others
            when 6 then -1     --Jobwork
            when 7 then -1     --Jobwork return
            when 8 then -1    --subcontract
            when 9 then -1    --subcontract Return
            end as AccountId
             from 
              MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d
              where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID
              and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID
              and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID
              and a.TRANSACTIONTYPEID=:transactiontypeid
              and c.ITEMID=:itemid  
";
                        string[] ParameterString = new string[] { "transactiontypeid", "itemid" };
                        object[] ParamList = new object[] { MMHeadDTOList1[i].TaxTransactionTypeId, MMHeadDTOList1[i].MMDetailArray[j].ItemId };

                        // Named placeholders are filled from ParameterString and ParamList,
                        // matched by position.
                        selectquery = CommonFunctionDAL.ChangedByNamedParam(selectquery, ParameterString, ParamList);
                        IList<AccountsDAL.DTO.Account.AccountDTO> accounts = GenericLazy.ExceuteSelectQuery<AccountsDAL.DTO.Account.AccountDTO>(selectquery, LoginDTO, -1, -1, null);
                        // With no matching row, for example when the item has no material account
                        // for this type, AccountId becomes -1; when several rows match, the first
                        // is used.
                        if (accounts.Count > 0)
                        {
                            MMHeadDTOList1[i].MMDetailArray[j].AccountId = accounts[0].AccountId;
                        }
                        else
                        {
                            MMHeadDTOList1[i].MMDetailArray[j].AccountId = -1;
                        }
                    }
                }

                // The lookup session is committed here, before the save loop; from this point an
                // exception in Save is caught and reported for that document only.
                GenericLazy.Commit();

                for (int i = 0; i < MMHeadDTOList1.Count; i++)
                {


                    // Header totals are sums over the merged lines: quantity from good quantity,
                    // basic value from basic value, cost from net cost, gross from gross value
                    // (each line's gross equals its basic value) and net from net value. The FC
                    // net total is set to the same net figure, and each document is marked SAVED.
                    double TotalQuantity = 0;
                    double TotalItemBasicValue = 0;
                    double CostValue = 0;
                    double TotalItemGrossValue = 0;
                    double TotalNetValue = 0;
                    for (int j = 0; j < MMHeadDTOList1[i].MMDetailArray.Count; j++)
                    {
                        TotalQuantity = TotalQuantity + MMHeadDTOList1[i].MMDetailArray[j].MMDetailGoodQuantity;
                        TotalItemBasicValue = TotalItemBasicValue + MMHeadDTOList1[i].MMDetailArray[j].MMDetailItemBasicValue;
                        CostValue = CostValue + MMHeadDTOList1[i].MMDetailArray[j].MMDetailItemNetCost;
                        TotalItemGrossValue = TotalItemGrossValue + MMHeadDTOList1[i].MMDetailArray[j].MMDetailItemGrossValue;
                        TotalNetValue = TotalNetValue + MMHeadDTOList1[i].MMDetailArray[j].MMDetailItemNetValue;

                    }
                    MMHeadDTOList1[i].MMHeadTotalQuantity = TotalQuantity;
                    MMHeadDTOList1[i].MMHeadTotalItemBasicValue = TotalItemBasicValue;
                    MMHeadDTOList1[i].MMHeadCostValue = CostValue;
                    MMHeadDTOList1[i].MMHeadTotalItemGrossValue = TotalItemGrossValue;
                    MMHeadDTOList1[i].MMHeadTotalNetValue = TotalNetValue;
                    MMHeadDTOList1[i].MMHeadTotalNetValueFC = TotalNetValue;
                    MMHeadDTOList1[i].MMHeadStatus = (byte)FrameworkEnumDTO.Status.SAVED;
                }

                //Save
                string msg = "\r\n";
                for (int newrect = 0; newrect < MMHeadDTOList1.Count; newrect++)
                {
                    // LoginDTO is switched to each document's OU and period before Save, so every
                    // save runs in its document's own context.
                    LoginDTO.WorkOUId = MMHeadDTOList1[newrect].OUId;
                    LoginDTO.WorkPeriodId = MMHeadDTOList1[newrect].MMHeadPeriodId;
                    string DocNumber = MMHeadDTOList1[newrect].MMHeadNumber;
                    try
                    {
                        // A saved document adds a line ending in whatever Save returns; a failed
                        // one adds "Record not saved" with the inner message when there is one.
                        // With two documents where the second fails, the text holds one of each.
                        msg += "Record  saved for " + DocNumber + "with " + MMheadBLL.Save(MMHeadDTOList1[newrect], LoginDTO, null) + "\r\n";
                    }
                    catch (Exception exImport)
                    {
                        if (exImport.InnerException != null)
                        {
                            msg += "Record not saved for " + DocNumber + " because of " + exImport.InnerException.Message + "\r\n";
                        }
                        else
                        {
                            msg += "Record not saved for " + DocNumber + " because of " + exImport.Message + "\r\n";
                        }
                    }
                }
                return msg;
            }
            catch (Exception ex)
            {
                // Any error before the save loop lands here: the lookup session is rolled back and
                // no document is saved.
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                if (ex.Message != null)
                {
                    // These two texts are the .NET messages for a failed number parse and an Int16
                    // overflow. They are replaced by a message naming the column at ColumnNumber
                    // and the row counter field; on a new instance, a bad quantity on the third
                    // data record names "quantity" and row 4.
                    if (ex.Message.Contains("Input string was not in a correct format") || ex.Message.Contains("Value was either too large or too small for an Int16."))
                    {
                        throw new MethodNotAllowedException(" Please check column name : " + Tempheaders[ColumnNumber].ToString() + " for row number :" + RowNumber);
                    }
                }
                throw ex;
            }


        }

        /// <summary>
        /// Turns a file name into a full path inside baseFolder. A trailing separator is added to
        /// the base so that a sibling folder with a longer name, such as AttachmentFolder2, does
        /// not pass the prefix test. Both paths are normalised first, so ".." segments are
        /// resolved, and a result outside the folder throws; the prefix comparison ignores case.
        /// </summary>
        private static string ResolveAttachmentPath(string baseFolder, string fileName)
        {
            string basePath = Path.GetFullPath(baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // Path.Combine returns fileName alone when it is rooted, so an absolute name is
            // accepted only if it already lies under the folder.
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new MethodNotAllowedException("Invalid import file name " + fileName);
            }
            return fullPath;
        }

        /// <summary>
        /// Parses "H:M" into minutes after midnight, so 08:30 gives 510. Any part after a second
        /// colon is ignored, so 08:30:15 also gives 510. Text without a colon throws with the row
        /// number Count. A total above 32767 minutes, such as 600:00, fails the Int16 conversion,
        /// which the import's catch rewords.
        /// </summary>
        private short Timecalulation(string val, int Count)
        {
            try
            {
                string[] timearr = val.Split(':');
                Int32 DeliverTime = 0;
                if (timearr.Length >= 2)
                {
                    DeliverTime = (Convert.ToInt32(timearr[0]) * 60) + Convert.ToInt32(timearr[1]);

                }
                else
                {
                    throw new MethodNotAllowedException("Check DeliveryTime for  Column for row number " + Count);
                }

                return Convert.ToInt16(DeliverTime);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the header charge list from the charge template HeaderChargeId, one entry per
        /// charge detail, with computed amounts set to zero for AssignValueToChargeHeader to fill.
        /// Each input value comes from a column named "h-" plus the charge element code, compared
        /// without case; if that column is missing, the input keeps its initial value. With
        /// HeaderChargeId -1 the header's charges are left unchanged.
        /// </summary>
        private MMHeadDTO AssignHeaderCharges(int HeaderChargeId, MMHeadDTO MMHeadDTO, CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {

                // The base currency is that of the current WorkOUId, which the first column pass
                // set for this row.
                OrganizationUnit objOu = GenericDal.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO, null);
                int currencyId = -1;
                double conversionRate = 1;
                int CurrencyBaseId = objOu.Currency.Id;
                double Decimalvalues = 2;

                // Without a party branch, the charges carry currency -1 and conversion rate 1.
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    PartyBranch BranchDTO = GenericDal.Get<PartyBranch>(MMHeadDTO.PartyBranchId, LoginDTO, null);
                    currencyId = BranchDTO.Currency.Id;
                    // Uses the newest rate from the OU currency to the branch currency dated on or
                    // before the document date; the date goes into the quotes as dd-MMM-yyyy text.
                    // If no such rate exists, the rate stays 1.
                    string ExchangeString = @"select 
            exchange.ConversionRate as ConversionRate 
            from 
            Exchange exchange 
            where exchange.BaseCurrency.Id=:basecurrencyid
            and exchange.Currency.Id=:currencyid
            and exchange.ExchangeDate<=':docdate' order by exchange.ExchangeDate desc 
";
                    string[] ParameterString = new string[] { "basecurrencyid", "currencyid", "docdate" };
                    object[] ParamList = new object[] { CurrencyBaseId, currencyId, string.Format("{0:dd-MMM-yyyy}", MMHeadDTO.MMHeadDate) };
                    ExchangeString = CommonFunctionDAL.ChangedByNamedParam(ExchangeString, ParameterString, ParamList);
                    IList<Exchange> exchanges = GenericDal.GetDistinctFieldsFromEachTableQuery<Exchange>(ExchangeString, 1, LoginDTO, null);
                    if (exchanges.Count > 0)
                    {
                        conversionRate = exchanges[0].ConversionRate;
                    }

                }
                if (HeaderChargeId != -1)
                {
                    List<MMChargesDTO> Lst = new List<MMChargesDTO>();
                    Charge ChargeObj = GenericDal.Get<Charge>(HeaderChargeId, LoginDTO, null);

                    for (int jj = 0; jj < ChargeObj.ChargeDetailArray.Count; jj++)
                    {
                        MMChargesDTO MMChargesDTO = new MMChargesDTO();

                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (Int16)ChargeObj.ChargeDetailArray[jj].SlNo;
                        MMChargesDTO.FormulaId = ChargeObj.ChargeDetailArray[jj].Formula.Id;

                        for (int CCount = 0; CCount < FieldCount; CCount++)
                        {
                            if (headers[CCount].ToString().ToLower() == "h-" + ChargeObj.ChargeDetailArray[jj].ChargeElement.Code.ToLower())
                            {
                                MMChargesDTO.MMChargesInputValue = Convert.ToDouble(csv[CCount]);
                            }
                        }
                        MMChargesDTO.MMChargesInputType = ChargeObj.ChargeDetailArray[jj].InputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = ChargeObj.ChargeDetailArray[jj].Id;
                        MMChargesDTO.ChargeDetailOperationType = ChargeObj.ChargeDetailArray[jj].OperationType;
                        MMChargesDTO.ChargeDetailFormulaId = ChargeObj.ChargeDetailArray[jj].Formula.Id;
                        MMChargesDTO.FormulaName = ChargeObj.ChargeDetailArray[jj].Formula.Name;
                        MMChargesDTO.FormulaExpression = ChargeObj.ChargeDetailArray[jj].Formula.Expression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = currencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = conversionRate;
                        MMChargesDTO.PartyAccountId = -1;
                        MMChargesDTO.ContraAccountId = -1;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;

                        Lst.Add(MMChargesDTO);
                    }
                    MMHeadDTO.MMChargesArray = Lst;
                }

                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Works like AssignHeaderCharges but for one detail line: the template is DetailChargeId,
        /// input columns are named by the charge element code without the "h-" prefix, and the base
        /// currency is that of the header's OUId. The line's charges are replaced only when
        /// DetailChargeId is not -1.
        /// </summary>
        private MMDetailDTO AssignDetailCharges(int DetailChargeId, MMHeadDTO MMHeadDTO, MMDetailDTO MMDetailDTO, CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {

                OrganizationUnit objOu = GenericDal.Get<OrganizationUnit>(MMHeadDTO.OUId, LoginDTO, null);
                int currencyId = -1;
                double conversionRate = 1;
                int CurrencyBaseId = objOu.Currency.Id;
                double Decimalvalues = 2;

                if (MMHeadDTO.PartyBranchId != -1)
                {
                    PartyBranch BranchDTO = GenericDal.Get<PartyBranch>(MMHeadDTO.PartyBranchId, LoginDTO, null);
                    currencyId = BranchDTO.Currency.Id;
                    string ExchangeString = @"select 
            exchange.ConversionRate as ConversionRate 
            from 
            Exchange exchange 
            where exchange.BaseCurrency.Id=:basecurrencyid
            and exchange.Currency.Id=:currencyid
            and exchange.ExchangeDate<=':docdate' order by exchange.ExchangeDate desc 
";
                    string[] ParameterString = new string[] { "basecurrencyid", "currencyid", "docdate" };
                    object[] ParamList = new object[] { CurrencyBaseId, currencyId, string.Format("{0:dd-MMM-yyyy}", MMHeadDTO.MMHeadDate) };
                    ExchangeString = CommonFunctionDAL.ChangedByNamedParam(ExchangeString, ParameterString, ParamList);
                    IList<Exchange> exchanges = GenericDal.GetDistinctFieldsFromEachTableQuery<Exchange>(ExchangeString, 1, LoginDTO, null);
                    if (exchanges.Count > 0)
                    {
                        conversionRate = exchanges[0].ConversionRate;
                    }
                }
                if (DetailChargeId != -1)
                {
                    Charge ChargeObj = GenericDal.Get<Charge>(DetailChargeId, LoginDTO, null);
                    List<MMChargesDTO> MMChargesDTOList = new List<MMChargesDTO>();

                    for (int jj = 0; jj < ChargeObj.ChargeDetailArray.Count; jj++)
                    {

                        MMChargesDTO MMChargesDTO = new MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (Int16)ChargeObj.ChargeDetailArray[jj].SlNo;
                        MMChargesDTO.FormulaId = ChargeObj.ChargeDetailArray[jj].Formula.Id;

                        for (int CCount = 0; CCount < FieldCount; CCount++)
                        {
                            if (headers[CCount].ToString().ToLower() == ChargeObj.ChargeDetailArray[jj].ChargeElement.Code.ToLower())
                            {
                                MMChargesDTO.MMChargesInputValue = Convert.ToDouble(csv[CCount]);
                            }
                        }
                        MMChargesDTO.MMChargesInputType = ChargeObj.ChargeDetailArray[jj].InputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = ChargeObj.ChargeDetailArray[jj].Id;
                        MMChargesDTO.ChargeDetailOperationType = ChargeObj.ChargeDetailArray[jj].OperationType;
                        MMChargesDTO.ChargeDetailFormulaId = ChargeObj.ChargeDetailArray[jj].Formula.Id;
                        MMChargesDTO.FormulaName = ChargeObj.ChargeDetailArray[jj].Formula.Name;
                        MMChargesDTO.FormulaExpression = ChargeObj.ChargeDetailArray[jj].Formula.Expression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = currencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = conversionRate;
                        MMChargesDTO.PartyAccountId = -1;
                        MMChargesDTO.ContraAccountId = -1;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;
                        MMChargesDTOList.Add(MMChargesDTO);
                    }
                    MMDetailDTO.MMChargesArray = MMChargesDTOList;
                }
                return MMDetailDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Evaluates header charges once detail charges are done. An expression either sums a
        /// detail charge total ({{TOT_name}}) or is evaluated with Quantity set to the sum of line
        /// transaction quantities, Rate to the sum of line rates, and Value to their product; lines
        /// of 2 at 10 and 3 at 20 give 5, 30 and 150. The header currency is set to the branch
        /// currency, or -1 without a branch.
        /// </summary>
        private MMHeadDTO AssignValueToChargeHeader(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionLocalDAL = new CommonFunctionFrameDAL();

            try
            {

                OrganizationUnit objOu = GenericDal.Get<OrganizationUnit>(MMHeadDTO.OUId, LoginDTO, null);
                int currencyId = -1;
                double conversionRate = 1;
                int CurrencyBaseId = objOu.Currency.Id;
                int Decimalvalues = 2;

                if (MMHeadDTO.PartyBranchId != -1)
                {

                    PartyBranch BranchDTO = GenericDal.Get<PartyBranch>(MMHeadDTO.PartyBranchId, LoginDTO, null);
                    currencyId = BranchDTO.Currency.Id;
                    string ExchangeString = @"select 
            exchange.ConversionRate as ConversionRate 
            from 
            Exchange exchange 
            where exchange.BaseCurrency.Id=:basecurrencyid
            and exchange.Currency.Id=:currencyid
            and exchange.ExchangeDate<=':docdate' order by exchange.ExchangeDate desc 
";
                    string[] ParameterString = new string[] { "basecurrencyid", "currencyid", "docdate" };
                    object[] ParamList = new object[] { CurrencyBaseId, currencyId, string.Format("{0:dd-MMM-yyyy}", MMHeadDTO.MMHeadDate) };
                    ExchangeString = CommonFunctionDAL.ChangedByNamedParam(ExchangeString, ParameterString, ParamList);
                    IList<Exchange> exchanges = GenericDal.GetDistinctFieldsFromEachTableQuery<Exchange>(ExchangeString, 1, LoginDTO, null);
                    if (exchanges.Count > 0)
                    {
                        conversionRate = exchanges[0].ConversionRate;
                    }
                }
                List<MMChargesDTO> MMChargesDTOList = CommonFunctionLocalDAL.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMChargesArray);

                double TotalOtherAmountPlus = 0;
                double TotalOtherAmountMinus = 0;
                double TotalOtherAmountPlusFC = 0;
                double TotalOtherAmountMinusFC = 0;
                double TotalQuantity = 0;
                double TotalRate = 0;
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    TotalQuantity += MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity;
                    TotalRate += MMHeadDTO.MMDetailArray[i].MMDetailRate;
                }
                for (int i = 0; i < MMChargesDTOList.Count; i++)
                {
                    string ExpressionString = MMChargesDTOList[i].FormulaExpression;
                    double FormulaOutput = 0;
                    // {{TOT_name}} expressions skip token replacement and take the sum over the
                    // document's detail charges instead.
                    if (ExpressionString.StartsWith("{{TOT_"))
                    {
                        FormulaOutput = HeaderFormulaTotalEvaluation(MMHeadDTO, ExpressionString, LoginDTO);
                    }
                    else
                    {
                        // Double braces become single, then every {Name_Input} and {Name_Calc}
                        // token is replaced with that charge's input or calculated value. Charges
                        // earlier in the list already hold their new calculated value, so a
                        // formula can build on them; later charges still show the value they had
                        // before this pass.
                        ExpressionString = ExpressionString.Replace("{{", "{");
                        ExpressionString = ExpressionString.Replace("}}", "}");
                        for (Int32 j = 0; j < MMChargesDTOList.Count; j++)
                        {
                            string ReplaceStringInput = "{" + MMChargesDTOList[j].FormulaName + "_Input}";
                            ExpressionString = ExpressionString.Replace(ReplaceStringInput, MMChargesDTOList[j].MMChargesInputValue.ToString());
                            ExpressionString = ExpressionString.Replace("{" + MMChargesDTOList[j].FormulaName + "_Calc}", MMChargesDTOList[j].MMChargesCalculatedValue.ToString());
                        }
                        ExpressionDTO ExpressionDTO = new ExpressionDTO();
                        ExpressionDTO.Quantity = TotalQuantity;
                        ExpressionDTO.Rate = TotalRate;
                        ExpressionDTO.Value = Convert.ToDouble(TotalQuantity) * Convert.ToDouble(TotalRate);
                        FormulaOutput = Convert.ToDouble(CommonFunctionDAL.EvaluateExpression(ExpressionDTO, ExpressionString));
                    }

                    // Operation type 0 records the amount as an addition, 1 as a deduction, and
                    // any other value keeps only the calculated value, with both plus and minus at
                    // 0. Each amount is the formula output times the conversion rate, passed
                    // through TruncateDecimal with 2 decimals.
                    if (MMChargesDTOList[i].ChargeDetailOperationType == 0)
                    {
                        MMChargesDTOList[i].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                        MMChargesDTOList[i].MMChargesAmountPlus = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                        TotalOtherAmountPlusFC = CommonFunctionDAL.TruncateDecimal(TotalOtherAmountPlusFC + FormulaOutput, Decimalvalues);
                        MMChargesDTOList[i].MMChargesAmountMinus = 0;
                        MMChargesDTOList[i].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                    }
                    else if (MMChargesDTOList[i].ChargeDetailOperationType == 1)
                    {
                        MMChargesDTOList[i].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                        MMChargesDTOList[i].MMChargesAmountMinus = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                        TotalOtherAmountMinusFC = CommonFunctionDAL.TruncateDecimal(TotalOtherAmountMinusFC + FormulaOutput, Decimalvalues);
                        MMChargesDTOList[i].MMChargesAmountPlus = 0;
                        MMChargesDTOList[i].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                    }
                    else
                    {
                        MMChargesDTOList[i].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                        MMChargesDTOList[i].MMChargesAmountMinus = 0;
                        TotalOtherAmountMinusFC = 0;
                        MMChargesDTOList[i].MMChargesAmountPlus = 0;
                        MMChargesDTOList[i].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                    }
                    // Head totals add the plus and minus amounts of every charge, so a type 0
                    // charge with output 50 at rate 2 adds 100 to TotalOtherAmountPlus.
                    TotalOtherAmountPlus = CommonFunctionDAL.TruncateDecimal(TotalOtherAmountPlus + MMChargesDTOList[i].MMChargesAmountPlus, Decimalvalues);
                    TotalOtherAmountMinus = CommonFunctionDAL.TruncateDecimal(TotalOtherAmountMinus + MMChargesDTOList[i].MMChargesAmountMinus, Decimalvalues);
                }
                MMHeadDTO.CurrencyId = currencyId;
                MMHeadDTO.MMHeadTotalOtherAmountPlus = TotalOtherAmountPlus;
                MMHeadDTO.MMHeadTotalOtherAmountMinus = TotalOtherAmountMinus;

                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// For each detail line, evaluates its charges with Quantity, Rate and Value taken from
        /// that line alone, and stores plus and minus totals per line, both converted and
        /// unconverted. Header item plus and minus totals add up across all lines, the unconverted
        /// ones going into the FC fields.
        /// </summary>
        private MMHeadDTO AssignValueToChargeDetail(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            try
            {

                OrganizationUnit objOu = GenericDal.Get<OrganizationUnit>(MMHeadDTO.OUId, LoginDTO, null);
                int currencyId = -1;
                double conversionRate = 1;
                int CurrencyBaseId = objOu.Currency.Id;
                int Decimalvalues = 2;

                if (MMHeadDTO.PartyBranchId != -1)
                {

                    PartyBranch BranchDTO = GenericDal.Get<PartyBranch>(MMHeadDTO.PartyBranchId, LoginDTO, null);
                    currencyId = BranchDTO.Currency.Id;
                    string ExchangeString = @"select 
            exchange.ConversionRate as ConversionRate 
            from 
            Exchange exchange 
            where exchange.BaseCurrency.Id=:basecurrencyid
            and exchange.Currency.Id=:currencyid
            and exchange.ExchangeDate<=':docdate' order by exchange.ExchangeDate desc 
";
                    string[] ParameterString = new string[] { "basecurrencyid", "currencyid", "docdate" };
                    object[] ParamList = new object[] { CurrencyBaseId, currencyId, string.Format("{0:dd-MMM-yyyy}", MMHeadDTO.MMHeadDate) };
                    ExchangeString = CommonFunctionDAL.ChangedByNamedParam(ExchangeString, ParameterString, ParamList);
                    IList<Exchange> exchanges = GenericDal.GetDistinctFieldsFromEachTableQuery<Exchange>(ExchangeString, 1, LoginDTO, null);
                    if (exchanges.Count > 0)
                    {
                        conversionRate = exchanges[0].ConversionRate;
                    }
                }
                double TotalOtherAmountPlus = 0;
                double TotalOtherAmountMinus = 0;
                double TotalAmountPlusFC = 0;
                double TotalAmountMinusFC = 0;
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {

                    double detailAmountPlus = 0;
                    double detailAmountMinus = 0;
                    double detailAmountRemPlus = 0;
                    double detailAmountRemMinus = 0;
                    // The line currency, already set during merging, is set again from the
                    // header's CurrencyId.
                    MMHeadDTO.MMDetailArray[i].TransactionCurrencyId = MMHeadDTO.CurrencyId;
                    // The evaluated list is written back to the line's MMChargesArray after the
                    // loop.
                    List<MMChargesDTO> MMChargesDTOList = CommonFunctionDAL.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMDetailArray[i].MMChargesArray);
                    for (int j = 0; j < MMChargesDTOList.Count; j++)
                    {
                        string ExpressionString = MMChargesDTOList[j].FormulaExpression;
                        ExpressionString = ExpressionString.Replace("{{", "{");
                        ExpressionString = ExpressionString.Replace("}}", "}");
                        // Tokens resolve as in the header method, but only against this line's own
                        // charges, in list order.
                        for (Int32 ii = 0; ii < MMChargesDTOList.Count; ii++)
                        {
                            string ReplaceStringInput = "{" + MMChargesDTOList[ii].FormulaName + "_Input}";
                            ExpressionString = ExpressionString.Replace(ReplaceStringInput, MMChargesDTOList[ii].MMChargesInputValue.ToString());
                            ExpressionString = ExpressionString.Replace("{" + MMChargesDTOList[ii].FormulaName + "_Calc}", MMChargesDTOList[ii].MMChargesCalculatedValue.ToString());
                        }
                        ExpressionDTO ExpressionDTO = new ExpressionDTO();
                        ExpressionDTO.Quantity = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity);
                        ExpressionDTO.Rate = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
                        ExpressionDTO.Value = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) * Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
                        double FormulaOutput = Convert.ToDouble(CommonFunctionDAL.EvaluateExpression(ExpressionDTO, ExpressionString));

                        if (MMChargesDTOList[j].ChargeDetailOperationType == 0)
                        {
                            MMChargesDTOList[j].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                            MMChargesDTOList[j].MMChargesAmountPlus = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                            // The Rem amounts add up unconverted formula outputs and become the
                            // line's FC plus and minus amounts.
                            detailAmountRemPlus = CommonFunctionDAL.TruncateDecimal(detailAmountRemPlus + FormulaOutput, Decimalvalues);
                            TotalAmountPlusFC = CommonFunctionDAL.TruncateDecimal(TotalAmountPlusFC + FormulaOutput, Decimalvalues);
                            MMChargesDTOList[j].MMChargesAmountMinus = 0;
                            MMChargesDTOList[j].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                        }
                        else if (MMChargesDTOList[j].ChargeDetailOperationType == 1)
                        {
                            MMChargesDTOList[j].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                            MMChargesDTOList[j].MMChargesAmountMinus = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                            detailAmountRemMinus = CommonFunctionDAL.TruncateDecimal(detailAmountRemMinus + FormulaOutput, Decimalvalues);
                            TotalAmountMinusFC = CommonFunctionDAL.TruncateDecimal(TotalAmountMinusFC + FormulaOutput, Decimalvalues);
                            MMChargesDTOList[j].MMChargesAmountPlus = 0;
                            MMChargesDTOList[j].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                        }
                        else
                        {
                            MMChargesDTOList[j].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                            MMChargesDTOList[j].MMChargesAmountMinus = 0;
                            MMChargesDTOList[j].MMChargesAmountPlus = 0;
                            MMChargesDTOList[j].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(FormulaOutput * conversionRate, Decimalvalues);
                        }
                        TotalOtherAmountPlus = CommonFunctionDAL.TruncateDecimal(TotalOtherAmountPlus + MMChargesDTOList[j].MMChargesAmountPlus, Decimalvalues);
                        TotalOtherAmountMinus = CommonFunctionDAL.TruncateDecimal(TotalOtherAmountMinus + MMChargesDTOList[j].MMChargesAmountMinus, Decimalvalues);
                        detailAmountPlus = CommonFunctionDAL.TruncateDecimal(detailAmountPlus + MMChargesDTOList[j].MMChargesAmountPlus, Decimalvalues);
                        detailAmountMinus = CommonFunctionDAL.TruncateDecimal(detailAmountMinus + MMChargesDTOList[j].MMChargesAmountMinus, Decimalvalues);
                    }
                    MMHeadDTO.MMDetailArray[i].MMChargesArray = MMChargesDTOList;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemPlus = detailAmountPlus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemMinus = detailAmountMinus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountPlusFC = detailAmountRemPlus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountMinusFC = detailAmountRemMinus;
                    // Net value is good quantity times rate times conversion, plus added charges,
                    // minus deducted ones; 4 at 12.5 with rate 1, +5 and -2, gives 53. Gross value
                    // is copied unchanged from basic value.
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue = CommonFunctionDAL.TruncateDecimal((MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity * MMHeadDTO.MMDetailArray[i].MMDetailRate * conversionRate) + detailAmountPlus - detailAmountMinus, Decimalvalues);

                    MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue = MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue;

                }
                MMHeadDTO.MMHeadTotalItemAmountPlus = TotalOtherAmountPlus;
                MMHeadDTO.MMHeadTotalItemAmountMinus = TotalOtherAmountMinus;
                MMHeadDTO.MMHeadTotalItemAmountPlusFC = TotalAmountPlusFC;
                MMHeadDTO.MMHeadTotalItemAmountMinusFC = TotalAmountMinusFC;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Mails Subject with the error message and, when present, the inner exception's full
        /// ToString text, which includes its stack trace.
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error = null)
        {
            try
            {
                string msg = "";
                msg = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                if (Error.InnerException != null)
                {
                    msg += "Inner Exception: " + Error.InnerException.ToString() + "\r\n\r\n\r\n";
                }
                CommonFunctionDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, msg, "", "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fetches inventory JSON over HTTPS with GET and strips the wrapper text. If anything
        /// remains, it converts that to CSV, writes it to the attachment folder under a new name
        /// and starts the asynchronous import on it. Returns false when the response held no
        /// entries, and true once the import call returns.
        /// </summary>
        public bool Gb3ToGb4InventoryImport(int IsSkip, TalraVia.DTO.MMHead.MMHeadAsyncImportDTO MMHeadAsyncImportDTO, LoginDTO LoginDTO)
        {
            try
            {
                string str = ServiceHandler.CallThirdPartyhttpsService(MMHeadAsyncImportDTO.WebUri, "GET", LoginDTO, null);
                // The wrapper prefix and every "}}" in the text are removed, so a response of
                // {"entries":{}} reduces to {"entries":{ and counts as having no entries.
                string removestr = "{'entries':{'entry':"; removestr = removestr.Replace("'", "\"");
                str = str.Replace(removestr, ""); str = str.Replace("}}", "");
                string removestr1 = "{'entries':{"; removestr1 = removestr1.Replace("'", "\"");
                if (removestr1 != str)
                {
                    string UploadData = CommonFunctionDAL.WriteJsonStringToCsv(str);

                    string uniqueString = Guid.NewGuid().ToString();
                    uniqueString = uniqueString.Replace("-", "");
                    gserverpath = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                    // A timestamp plus a GUID with its dashes removed gives each written file a
                    // distinct name.
                    string FileName = "InvExport" + System.DateTime.Now.ToString("dd-MMM-yyyyHHmmssss") + uniqueString + ".csv";


                    string path = gserverpath + FileName;

                    CommonFunctionDAL.WriteJosnToFile(UploadData, path);

                    // IsPreProcess, Type and approval are passed as 0, and IsSkip is passed
                    // through unchanged.
                    MMHeadAsynchImport(FileName, 0, IsSkip, 0, LoginDTO, 0);

                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// For an expression {{TOT_name}}, returns the sum of MMChargesCalculatedValue over every
        /// detail charge whose FormulaName equals name exactly, with case counted; two lines with
        /// charges of 10 and 15 under that name give 25. Any other expression returns 0.
        /// </summary>
        private double HeaderFormulaTotalEvaluation(MMHeadDTO MMHeadDTO, string Expression, LoginDTO LoginDTO)
        {
            try
            {
                double ReturnValue = 0;
                if (Expression.StartsWith("{{TOT_"))
                {
                    string chargeTotal = Expression.Replace("{{TOT_", "");
                    chargeTotal = chargeTotal.Replace("}}", "");
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; j++)
                        {
                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].FormulaName == chargeTotal)
                            {
                                ReturnValue += MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue;
                            }
                        }
                    }
                }
                return ReturnValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
