/*
 * Imports material-movement documents from a CSV file in the attachment folder and saves them
 * through MMHeadBLL. MMHeadCsvImport reads the file twice. On the first pass,
 * DefineCacheForonlyOneTransaction loads the master data that the file refers to into instance
 * lists. On the second pass, each row is resolved against those lists into a header and a detail
 * line, and rows are grouped by document key. Each group then gets charges, lots, currency,
 * accounts and totals before it is saved or deleted. The caches, the row and column counters and
 * the login's work OU and period are shared state, so imports run one at a time behind a static
 * mutex. MMHeadCsvAsynch wraps the import with an event-log entry and a mail.
 * Gb3ToGb4InventoryImport writes a web service reply to a CSV file and hands it to the dump-based
 * import.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Threading;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.DTO.Store;
using TalraVia.DTO.MMHead;
using LumenWorks.Framework.IO.Csv;
using Evrenia.AccountsDAL.DTO.Party;
using Evrenia.AccountsDAL.DTO.PartyBranch;
using Evrenia.AdminDAL;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.Poco.Formula;
using Evrenia.MMBLL.MMHead;
using Evrenia.MMBLL.Store;
using Evrenia.MMBLL.TransactionType;
using TalraVia;
using TalraVia.DTO.Charge;
using TalraVia.DTO.Item;
using TalraVia.DTO.Lot;
using TalraVia.DTO.TransactionType;
using TalraVia.Poco;
using Evrenia.PayrollDAL.DTO.OULevelSetting;
using System.Linq;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.AdminDAL.DTO.Period;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.DTO.OrganizationUnit;
using Evrenia.AccountsDAL.DTO.Account;
using System.Linq.Expressions;
using System.IO;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHeadImport
{
    using Charge = TalraVia.Poco.Charge;
    /// <summary>
    /// Keeps the caches and counters of the latest import in fields. Each MMHeadCsvImport call
    /// reloads most of them before it reads any row, so values left on a reused instance are mostly
    /// replaced, not merged.
    /// </summary>
    public class MMHeadImportNew
    {
        /// <summary>
        /// Set to the configured "LogPath" value plus "/AttachmentFolder/" by each method that uses
        /// it, just before use. The same base folder therefore serves both the uploaded imports and
        /// the files fetched from the web service.
        /// </summary>
        string gserverpath = "";
        ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
        /// <summary>
        /// A Mutex is owned by the thread that acquired it, and only that thread can release it.
        /// MMHeadCsvImport runs synchronously, so its WaitOne and its ReleaseMutex in finally
        /// happen on the same thread.
        /// </summary>
        private static Mutex _sessionMutex = new Mutex();
        /// <summary>
        /// The data-access session used by MMHeadCsvImport. It is replaced by a new session after
        /// each Commit, and the catch block rolls back whichever session is current.
        /// </summary>
        IGenericLazyLoadingFrameDAL GenericLazy = null;
        /// <summary>
        /// Supplies the batch-grid assignment, Save and Delete used at the end of MMHeadCsvImport.
        /// </summary>
        MMHead.IMMHeadBLL MMheadBLL = new MMHeadBLL();
        /// <summary>
        /// Hands every argument unchanged to MMHeadImportusingDump and returns its result. The CSV
        /// parsing in this class is not used on this path. The catch only rethrows.
        /// </summary>
        public bool MMHeadAsynchImport(string FileName, int IsPreProcess, int IsSkip, int Type, LoginDTO LoginDTO, int ApprovalDuringImport = 0)
        {
            try
            {
                MMHeadImportusingDump MMheadImportusingDump = new MMHeadImportusingDump();
                return MMheadImportusingDump.MMHeadAsynchImport(FileName, IsPreProcess, IsSkip, Type, LoginDTO, ApprovalDuringImport);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// Logs how an asynchronous import ended. Error is checked first, so a run that both failed
        /// and was cancelled is logged as an error with its message. Any exception thrown while
        /// logging is logged at Verbose level and then rethrown.
        /// </summary>
        void getresultMMHead_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("MMHead Import Cancelled", FrameworkEnumDTO.LogLevel.Verbose, null);

                }
                else
                {
                    LoggingDTO.Write("MMHead Import  Finsihed>>", FrameworkEnumDTO.LogLevel.Verbose, null);
                }

            }
            catch (Exception ex)
            {
                LoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Verbose, null);
                throw ex;
            }
        }
        /// <summary>
        /// Runs the CSV import with validation switched on, records an event-log entry that holds
        /// the import's result text, commits it and sends a completion mail. On failure it logs the
        /// failure, sends an error mail and rethrows. The returned string is the import's
        /// per-document report.
        /// </summary>
        public string MMHeadCsvAsynch(TalraVia.DTO.MMHead.MMHeadAsyncImportDTO MMHeadAsyncImportDTO)
        {
            string Path = "";
            try
            {

                // The path is computed before the import starts, so the catch block can pass it to
                // the error mail. If reading the configuration throws, Path is still "" when the
                // mail is sent.
                Path = this.CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // This flag is set on the caller's own LoginDTO. The same object goes into the
                // import, which also overwrites its work OU and period, so the caller sees all of
                // these changes afterwards.
                MMHeadAsyncImportDTO.LoginDTO.IsValidationRequired = 1;
                string result = MMHeadCsvImport(MMHeadAsyncImportDTO.FileName, MMHeadAsyncImportDTO.LoginDTO);
                string FinalFileContents = "\r\n" + result;
                // The logging session is opened only after the import has returned. It is separate
                // from the import's sessions, so committing the log does not depend on the
                // import's transactions.
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);

                // The same event type id is passed to the success log, the failure log and both
                // mails. The result text of the import is embedded in the log's detail text.
                EventLogDTO EventLogDTO = Fill.FillEventLog("MMHead Import Completed Successfully..", "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed with >>" + result, MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                EventLog EventLog = CommonFunctionDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogDTO);
                GenericDal.SaveWithoutEvent<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLog, MMHeadAsyncImportDTO.LoginDTO);
                // The log is committed before the mail is sent. If sending the mail throws,
                // control moves to the catch below, which writes a failure entry as well. One run
                // can then leave both a success entry and a failure entry.
                GenericDal.Commit();
                CommonFunctionDAL.GenerateMail(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import Finished", -1399999670, null, result, Path, MMHeadAsyncImportDTO.FileName);

                return result;
            }
            catch (Exception ex)
            {
                // The check guards a fresh instance whose import failed before GenericDal was ever
                // assigned. In that case there is no logging session to roll back.
                if (this.GenericDal != null)
                {
                    this.GenericDal.Rollback();
                }
                // The failure log is written in its own try. If writing it throws, the new session
                // is rolled back and that error is discarded. The error mail and the rethrow of
                // the original exception still go ahead.
                try
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                    EventLogDTO EventLogDTO = new EventLogDTO();
                    // When the exception wraps another one, only the inner message goes into the
                    // log text. Otherwise the outer message is used.
                    if (ex.InnerException != null)
                    {
                        EventLogDTO = Fill.FillEventLog("MMHead Import failed to complete  due to " + ex.InnerException.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", " MMHead Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    }
                    else
                    {
                        EventLogDTO = Fill.FillEventLog("MMHead Import failed to complete  due to " + ex.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    }
                    EventLog EventLog = CommonFunctionDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogDTO);
                    GenericDal.SaveWithoutEvent<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLog, MMHeadAsyncImportDTO.LoginDTO);
                    GenericDal.Commit();

                }
                catch (Exception exx)
                {
                    if (this.GenericDal != null)
                    {
                        this.GenericDal.Rollback();
                    }
                }
                // The error mail is sent whether or not the failure log was saved.
                // GenerateMailError rethrows its own errors, so a mail failure here replaces the
                // original exception that the next line would have thrown.
                this.GenerateMailError(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import failed to complete", -1399999670, ex, Path, MMHeadAsyncImportDTO.FileName);

                throw ex;
            }


        }

        /// <summary>
        /// Returns a text report with one line per document. Any lookup or conversion error while
        /// rows are read aborts the import before anything is saved. An error while saving is
        /// recorded for that document only, and the remaining documents are still processed.
        /// LoginDTO is changed along the way: its work OU, work period and transaction flag keep
        /// the values set here after the method returns.
        /// </summary>
        public string MMHeadCsvImport(string FileName, LoginDTO LoginDTO)
        {
            // Reset to 0 at the start of every row, and set again only when the row has a type
            // column. A row without a type column therefore never copies the party into the
            // ship-to fields.
            int TempFromAddress = 0;
            MMHeadDTO MMHeadDTO = new MMHeadDTO();

            try
            {
                // Set on LoginDTO before the first session in this method is created from it.
                LoginDTO.IsTransactionBeginRequired = 2;
                // A static mutex serialises imports across all instances in the process, because
                // the master-data caches, row counters and LoginDTO work OU and period are shared
                // state. The finally block always releases it, so a failing import does not block
                // the next one.
                _sessionMutex.WaitOne();
                gserverpath = this.CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // The path must resolve inside the attachment folder; names such as "../x.csv" are
                // rejected before any file is opened.
                string FinalPath = ResolveAttachmentPath(gserverpath, FileName);

                // TempMMHeadDTOs is searched to find a row's document. FinalMMHeadDTOs receives
                // each new header once, in first-seen order, and drives every later step. Both
                // lists hold the same header objects, so a detail added through one is visible
                // through the other.
                List<MMHeadDTO> TempMMHeadDTOs = new List<MMHeadDTO>();
                List<MMHeadDTO> FinalMMHeadDTOs = new List<MMHeadDTO>();
                // This session serves the cache queries, any charge templates that are not cached,
                // the formula loads and the account query. It is committed once the accounts have
                // been assigned.
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The file is read twice: this first pass collects the codes used in the file and
                // loads only the matching master data into the instance lists, so the second pass
                // can look codes up in memory instead of querying per row.
                DefineCacheForonlyOneTransaction(FinalPath, LoginDTO, GenericLazy);
                // RowNumber starts at 1 for the header line, so the first data row is reported as
                // 2 in format errors. HasFreeitem starts at 0, so the same row is reported as 1 in
                // lookup errors.
                RowNumber = 1;
                // A value of -1 means no charge template, and the charge builders then add no
                // charges. Both variables are declared outside the row loop, so they keep their
                // values from one row to the next.
                int LineChargeId = -1;
                int DetLineChargeId = -1;
                // Reset to "" for every row and filled from the "number" column. It becomes part
                // of the grouping key.
                string DocumentNumber;
                // Passing true makes the reader treat the first line as headers. FieldCount is the
                // number of header columns and stays fixed for every record.
                using (LumenWorks.Framework.IO.Csv.CsvReader csv = new LumenWorks.Framework.IO.Csv.CsvReader(new StreamReader(FinalPath), true))
                {
                    string[] CsvHeaders;
                    int FieldCount;
                    FieldCount = csv.FieldCount;
                    CsvHeaders = csv.GetFieldHeaders();
                    // Tempheaders is kept in a field so the catch block can name the column that
                    // failed, using the column index saved at that moment.
                    Tempheaders = CsvHeaders;
                    // Counts data rows from 1 and is used only in the row numbers of lookup error
                    // messages.
                    int HasFreeitem = 0;
                    while (csv.ReadNextRecord())
                    {
                        RowNumber = RowNumber + 1;
                        HasFreeitem = HasFreeitem + 1;
                        MMHeadDTO = new MMHeadDTO();
                        MMDetailDTO MMDetailDTO = new MMDetailDTO();
                        DocumentNumber = "";
                        // Starts at -1 and is set only by the "type" column. In a file without a
                        // type column, every row is grouped under -1.
                        int BizTransactionTypeId = -1;
                        bool OuIsExist = false;
                        bool PeriodIsExist = false;
                        for (int Count = 0; Count < FieldCount; Count++)
                        {

                            // OU and period columns are resolved in a separate pass before the
                            // other columns. This is needed because the type lookup below filters
                            // on the work OU and period, whatever position these columns have in
                            // the file.
                            if (CsvHeaders[Count].ToString().ToLower() == "oucode")
                            {
                                string OuCode = Convert.ToString(csv[Count]);
                                // Matching ignores case, and when several units share a code the
                                // first one is used.
                                List<OrganizationUnitDTO> OrganizationUnitDTOs = this.OrganizationUnitDTOs.FindAll(DTO1 => DTO1.OrganizationUnitCode.ToLower() == OuCode.ToLower());
                                if (OrganizationUnitDTOs.Count > 0)
                                {
                                    // This overwrites LoginDTO.WorkOUId for every later row and
                                    // lookup, not just for this row. A row without an oucode
                                    // column inherits the OU of the previous row.
                                    LoginDTO.WorkOUId = OrganizationUnitDTOs[0].OrganizationUnitId;
                                }
                                else
                                {
                                    // Any MethodNotAllowedException raised while rows are read
                                    // ends the whole import. The documents are built first and
                                    // saved only afterwards, so at that point nothing from the
                                    // file has been saved.
                                    throw new MethodNotAllowedException("Please check OU for Column for row number " + HasFreeitem.ToString());
                                }
                                MMHeadDTO.OUId = LoginDTO.WorkOUId;
                                OuIsExist = true;

                            }
                            if (CsvHeaders[Count].ToString().ToLower() == "periodcode")
                            {
                                string PeriodCode = Convert.ToString(csv[Count]);
                                List<PeriodDTO> PeriodDTOs = this.PeriodDTOs.FindAll(DTO2 => DTO2.PeriodCode.ToLower() == PeriodCode.ToLower());
                                if (PeriodDTOs.Count > 0)
                                {
                                    // Like the OU, the period overwrites LoginDTO.WorkPeriodId for
                                    // every later row and lookup. A row without a periodcode
                                    // column inherits the period of the row before it.
                                    LoginDTO.WorkPeriodId = PeriodDTOs[0].PeriodId;
                                }
                                else
                                {
                                    throw new MethodNotAllowedException("Please check Period for Column for row number " + HasFreeitem.ToString());
                                }
                                MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                                PeriodIsExist = true;
                            }
                        }
                        // When the file has no OU or period column, the header takes the current
                        // login OU and period.
                        if (OuIsExist == false)
                        {
                            // Because of the carry-over above, the "current login OU" here is the
                            // OU of the previous row that had one, if any. Only the first such row
                            // sees the caller's original value.
                            MMHeadDTO.OUId = LoginDTO.WorkOUId;
                        }
                        if (PeriodIsExist == false)
                        {
                            MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                        }

                        TempFromAddress = 0;
                        for (int i = 0; i < FieldCount; i++)
                        {
                            // ColumnNumber is stored before each column is parsed. If a conversion
                            // then throws, the catch block reports this column's header together
                            // with RowNumber.
                            ColumnNumber = i;
                            if (CsvHeaders[i].ToString().ToLower() == "number")
                            {

                                // The number is used as it appears in the file, without trimming
                                // or changing case. "D1" and "d1" therefore form different
                                // documents.
                                DocumentNumber = Convert.ToString(csv[i]);
                                MMHeadDTO.MMHeadNumber = DocumentNumber;
                                // A blank document number stops reading the remaining columns of
                                // this row. The row then never reaches the last-column step, so it
                                // is skipped without an error.
                                if (MMHeadDTO.MMHeadNumber == "")
                                {
                                    break;
                                }

                            }
                            if (CsvHeaders[i].ToString().ToLower() == "date")
                            {

                                // Convert.ToDateTime parses with the current culture. A blank or
                                // badly formed date throws a FormatException whose message is not
                                // one of the two that the catch block rewrites, so it reaches the
                                // caller unchanged.
                                MMHeadDTO.MMHeadDate = Convert.ToDateTime(csv[i]);

                            }
                            if (CsvHeaders[i].ToString().ToLower() == "type")
                            {
                                // The code is lowercased once here. The cached type codes are
                                // lowercased for each comparison.
                                string Val = Convert.ToString(csv[i]).ToLower();
                                // Type codes are unique only within an OU and period, so the match
                                // also uses the work OU and period set above.
                                List<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = this.BIZTransactionTypeDTOs.FindAll(DTO3 => DTO3.PeriodId == LoginDTO.WorkPeriodId && DTO3.OrganizationUnitId == LoginDTO.WorkOUId && DTO3.BIZTransactionTypeCode.ToLower() == Val);
                                if (BIZTransactionTypeDTOs.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check BizType for Column for row number " + HasFreeitem.ToString());
                                }
                                BizTransactionTypeId = BIZTransactionTypeDTOs[0].BIZTransactionTypeId;
                                MMHeadDTO.BizTransactionTypeId = BIZTransactionTypeDTOs[0].BIZTransactionTypeId;
                                // The type supplies the charge templates: OtherChargeId is used
                                // for header charges and AdditionalChargeId for detail charges.
                                // Both stay from the previous row when the file has no type
                                // column.
                                LineChargeId = BIZTransactionTypeDTOs[0].OtherChargeId;
                                DetLineChargeId = BIZTransactionTypeDTOs[0].AdditionalChargeId;
                                TempFromAddress = BIZTransactionTypeDTOs[0].TempFromAddress;
                                // A type whose account-post value is 0 turns account posting off
                                // for the document. Any other value leaves IsAccountPosting as the
                                // new DTO set it.
                                if (BIZTransactionTypeDTOs[0].TempAccpostType == 0)
                                {
                                    MMHeadDTO.IsAccountPosting = 0;
                                }
                                // With TempFromAddress 1, ship-to copies the party. This copy only
                                // works if the party columns come before the type column;
                                // otherwise the party and branch handlers below do the copy.
                                if (TempFromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                                    MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                                }
                                // The transaction class id comes from the cache query that joins
                                // each type to its class.
                                MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = BIZTransactionTypeDTOs[0].BIZTransactionTypeClassId;
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "refno")
                            {
                                MMHeadDTO.MMHeadReferenceNumber = Convert.ToString(csv[i]);
                            }


                            if (CsvHeaders[i].ToString().ToLower() == "refdate")
                            {
                                // A blank reference date is skipped, which leaves the DTO's
                                // default date in place instead of throwing as the "date" column
                                // does.
                                if (csv[i] != null && csv[i] != "")
                                {
                                    MMHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(csv[i]);
                                }
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "partycode")
                            {

                                // The lambda reads the cell on every comparison. FindAll runs at
                                // once, while i still points at this column. Matching ignores
                                // case, and the first match is used.
                                List<PartyDTO> PartyDTOs = this.PartyDTOs.FindAll(DTO4 => DTO4.PartyCode.ToLower() == Convert.ToString(csv[i]).ToLower());
                                if (PartyDTOs.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check Party for Column for row number " + HasFreeitem.ToString());
                                }
                                MMHeadDTO.PartyId = PartyDTOs[0].PartyId;
                                if (TempFromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                                }
                                // The code is stored exactly as typed in the file, not in the
                                // master data's spelling.
                                MMHeadDTO.PartyCode = Convert.ToString(csv[i]);
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "partyname")
                            {
                                MMHeadDTO.PartyName = Convert.ToString(csv[i]);
                            }

                            // Two header spellings are accepted. The cache pass collects both
                            // spellings into the same branch code list.
                            if (CsvHeaders[i].ToString().ToLower() == "partybranchcode" || CsvHeaders[i].ToString().ToLower() == "ptbrcode")
                            {
                                // Branch lookup is limited to the party already set on this row,
                                // so partycode must come before partybranchcode in the column
                                // order.
                                List<PartyBranchDTO> PartyBranchDTOs = this.PartyBranchDTOs.FindAll(DTO5 => DTO5.PartyBranchPartyId == MMHeadDTO.PartyId && DTO5.PartyBranchCode.ToLower() == Convert.ToString(csv[i]).ToLower());
                                // A branch code that exists only under another party also raises
                                // this error, because the match is limited to the row's party.
                                if (PartyBranchDTOs.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check Party Branch for Column for row number " + HasFreeitem.ToString());
                                }
                                MMHeadDTO.PartyBranchId = PartyBranchDTOs[0].PartyBranchId;
                                MMHeadDTO.PartyBranchCode = Convert.ToString(csv[i]);
                                if (TempFromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                                }
                            }


                            if (CsvHeaders[i].ToString().ToLower() == "partyrefno")
                            {
                                MMHeadDTO.MMHeadPartyReferenceNumber = Convert.ToString(csv[i]);
                            }
                            // As with refdate, a blank party reference date leaves the default in
                            // place.
                            if (CsvHeaders[i].ToString().ToLower() == "partyrefdate" || CsvHeaders[i].ToString().ToLower() == "ptrefdate")
                            {
                                if (csv[i] != null && csv[i] != "")
                                {
                                    MMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(csv[i]);
                                }

                            }


                            if (CsvHeaders[i].ToString().ToLower() == "storecode")
                            {
                                // Both store columns look up the same cached list. The cache pass
                                // collects the codes of both columns into one IN list.
                                List<StoreDTO> StoreDTOs = this.StoreDTOs.FindAll(DTO6 => DTO6.StoreCode.ToLower() == Convert.ToString(csv[i]).ToLower());

                                if (StoreDTOs.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check StoreCode for Column for row number " + HasFreeitem.ToString());
                                }
                                MMHeadDTO.StoreId = StoreDTOs[0].StoreId;
                                MMHeadDTO.StoreCode = Convert.ToString(csv[i]);
                            }
                            // Two header spellings are accepted for the destination store.
                            if (CsvHeaders[i].ToString().ToLower() == "tostorecode" || CsvHeaders[i].ToString().ToLower() == "tstorecode")
                            {
                                List<StoreDTO> StoreDTOs = this.StoreDTOs.FindAll(DTO6 => DTO6.StoreCode.ToLower() == Convert.ToString(csv[i]).ToLower());
                                if (StoreDTOs.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check ToStoreCode for Column for row number " + HasFreeitem.ToString());
                                }
                                MMHeadDTO.ToStoreId = StoreDTOs[0].StoreId;
                                MMHeadDTO.ToStoreCode = Convert.ToString(csv[i]);
                            }



                            if (CsvHeaders[i].ToString().ToLower() == "taxtype")
                            {
                                // Only transaction types whose codes appear in the file's taxtype
                                // column are cached. A code in any other column is not found here.
                                List<TransactionTypeDTO> TransactionTypeDTOs = this.TransactionTypeDTOs.FindAll(DTO7 => DTO7.TransactionTypeCode.ToLower() == Convert.ToString(csv[i]).ToLower());
                                if (TransactionTypeDTOs.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check Tax Type Column for row number " + HasFreeitem.ToString());
                                }
                                MMHeadDTO.TaxTransactionTypeId = TransactionTypeDTOs[0].TransactionTypeId;
                                // The tax transaction type also becomes the duty transaction type,
                                // so the file has no separate duty column.
                                MMHeadDTO.DutyTransactionTypeId = MMHeadDTO.TaxTransactionTypeId;
                                MMHeadDTO.TaxTransactionTypeCode = Convert.ToString(csv[i]);
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "cod")
                            {
                                // A blank or non-numeric value throws a FormatException with the
                                // "Input string was not in a correct format" message. The catch
                                // block rewrites that into a "check column cod" message with the
                                // row number.
                                MMHeadDTO.MMHeadCODAmount = Convert.ToDouble(csv[i]);
                            }


                            if (CsvHeaders[i].ToString().ToLower() == "slno")
                            {
                                // Convert.ToInt16 throws on values outside -32768..32767. The
                                // outer catch turns that into a column and row message.
                                MMDetailDTO.MMDetailSlNo = Convert.ToInt16(csv[i]);
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "stocktype")
                            {
                                string TempStockType = Convert.ToString(csv[i]);
                                // A blank stock type is rejected outright. A column that is
                                // missing entirely leaves the post type at its default without any
                                // error.
                                if (TempStockType == "")
                                {
                                    throw new MethodNotAllowedException("Check Type for  Column for row number " + HasFreeitem.ToString());
                                }
                                // Stock type codes: "i" maps to 1, "o" maps to 2 and "w" maps to
                                // 3. Any other non-blank value leaves the post type at its
                                // default.
                                if (TempStockType.ToLower() == "i")
                                {
                                    MMDetailDTO.MMDetailStockPostType = 1;
                                }
                                if (TempStockType.ToLower() == "o")
                                {
                                    MMDetailDTO.MMDetailStockPostType = 2;
                                }
                                if (TempStockType.ToLower() == "w")
                                {
                                    MMDetailDTO.MMDetailStockPostType = 3;
                                }
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "itemcode")
                            {
                                // The item's stock-posting flag is copied onto the line, so later
                                // steps need no further item query.
                                List<ItemDTO> ItemDTOs = this.ItemDTOs.FindAll(DTO8 => DTO8.ItemCode.ToLower() == Convert.ToString(csv[i]).ToLower());
                                if (ItemDTOs.Count == 0)
                                {
                                    throw new MethodNotAllowedException("Check Item Code for  Column for row number " + HasFreeitem.ToString());
                                }
                                MMDetailDTO.ItemId = ItemDTOs[0].ItemId;
                                // Convert.ToByte throws if the cached flag falls outside 0 to 255.
                                MMDetailDTO.ItemIsStockPosting = Convert.ToByte(ItemDTOs[0].TempIsStockPosting);
                                MMDetailDTO.ItemCode = Convert.ToString(csv[i]);
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "itemname")
                            {
                                MMDetailDTO.ItemName = Convert.ToString(csv[i]);
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "skucode")
                            {
                                string Val = Convert.ToString(csv[i]).ToLower();
                                List<SKUDTO> SKUDTOs = this.SKUDTOs.FindAll(DTO15 => DTO15.SKUCode.ToLower() == Convert.ToString(csv[i]).ToLower());
                                // An SKU code that is not found, or a blank one, gives -1 instead
                                // of an error, unlike the other code columns.
                                if (SKUDTOs.Count == 0)
                                {
                                    MMDetailDTO.SKUId = -1;
                                }
                                else
                                {
                                    MMDetailDTO.SKUId = SKUDTOs[0].SKUId;
                                }
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "quantity")
                            {
                                // The same file value fills all four quantity fields. Good, actual
                                // and transaction quantities therefore always start out equal for
                                // an imported line.
                                MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(csv[i]);
                                MMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(csv[i]);
                                MMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(csv[i]);
                                MMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(csv[i]);
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "rate")
                            {
                                // The rate is copied into the foreign-currency and transaction
                                // rates with conversion factors of 1. The currency conversion is
                                // applied later, in the charge calculation.
                                MMDetailDTO.MMDetailRate = Convert.ToDouble(csv[i]);
                                MMDetailDTO.MMDetailRateFC = MMDetailDTO.MMDetailRate;
                                MMDetailDTO.MMDetailTransactionRate = MMDetailDTO.MMDetailRate;
                                MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                                MMDetailDTO.MMDetailRateConversion = 1;
                                // A zero rate sets MMDetailIsFree to 0 and any non-zero rate sets
                                // it to 1.
                                if (MMDetailDTO.MMDetailRate == 0)
                                    MMDetailDTO.MMDetailIsFree = 0;
                                else
                                    MMDetailDTO.MMDetailIsFree = 1;
                            }
                            // A basic value of 0 or a missing column is replaced later by quantity
                            // × rate, once the whole row has been read.
                            if (CsvHeaders[i].ToString().ToLower() == "basic value" || CsvHeaders[i].ToString().ToLower() =="basicvalue")
                            {
                                MMDetailDTO.MMDetailItemBasicValue = Convert.ToDouble(csv[i]);
                                MMDetailDTO.MMDetailItemBasicValueFC = MMDetailDTO.MMDetailItemBasicValue;
                            }

                            // The delivery OU goes through the OU level setting. A code that is
                            // not in MORGANIZATIONUNIT and an OU without a level setting each
                            // raise a separate error.
                            if (CsvHeaders[i].ToString().ToLower() == "deliveryou")
                            {
                                int TempOuId = -1;
                                List<Evrenia.AdminDAL.Poco.OrganizationUnit> OrganizationUnits = new List<AdminDAL.Poco.OrganizationUnit>();
                                string OUCode = Convert.ToString(csv[i]);
                                if (OUCode == "")
                                {
                                    TempOuId = LoginDTO.WorkOUId;
                                }
                                else
                                {
                                    List<OrganizationUnitDTO> OrganizationUnitDTOs = this.OrganizationUnitDTOs.FindAll(DTO1 => DTO1.OrganizationUnitCode.ToLower() == Convert.ToString(csv[i]).ToLower());
                                    if (OrganizationUnitDTOs.Count == 0)
                                    {
                                        throw new MethodNotAllowedException("Check  Delivery OU Code for  Column for row number " + HasFreeitem.ToString());
                                    }
                                    TempOuId = OrganizationUnitDTOs[0].OrganizationUnitId;
                                }
                                // The delivery OU stored is the one from that OU's level setting,
                                // not the OU in the column. A blank column falls back to the login
                                // OU.
                                List<OULevelSettingDTO> OULevelSettingDTOs = this.OULevelSettingDTOs.FindAll(DTO9 => DTO9.Id == TempOuId);
                                if (OULevelSettingDTOs.Count == 0)
                                {
                                    throw new MethodNotAllowedException("OuLevelSetting is not found OU  Id>>" + TempOuId.ToString() + "  for  Column for row number " + HasFreeitem.ToString());
                                }

                                MMDetailDTO.DeliveryOuId = OULevelSettingDTOs[0].DeliveryOuId;


                            }
                            // A blank delivery type becomes 1. Any other value must fit in a byte.
                            // For example, "300" throws an OverflowException whose message is not
                            // rewritten with the column name.
                            if (CsvHeaders[i].ToString().ToLower() == "deliverytype" || CsvHeaders[i].ToString().ToLower() == "deltype")
                            {
                                string TempDeliverType = Convert.ToString(csv[i]);
                                if (TempDeliverType == "")
                                {
                                    MMDetailDTO.MMDetailDeliveryType = 1;
                                }
                                else
                                {
                                    MMDetailDTO.MMDetailDeliveryType = Convert.ToByte(TempDeliverType);
                                }

                            }
                            if (CsvHeaders[i].ToString().ToLower() == "deliverydate" || CsvHeaders[i].ToString().ToLower() == "deldate")
                            {
                                string TempDeliverDate = Convert.ToString(csv[i]);
                                if (TempDeliverDate == "")
                                {
                                    // A blank delivery date takes the row's "date" column,
                                    // wherever that column sits in the file.
                                    for (int j = 0; j < FieldCount; j++)
                                    {
                                        if (CsvHeaders[j].ToString().ToLower() == "date")
                                        {
                                            MMDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[j]);
                                        }
                                    }
                                }
                                else
                                {
                                    MMDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(csv[i]);
                                }
                                // The planned delivery date always equals the required date,
                                // including when that came from the "date" column.
                                MMDetailDTO.MMDetailPlanDeliveryDate = MMDetailDTO.MMDetailRequiredDeliveryDate;

                            }
                            if (CsvHeaders[i].ToString().ToLower() == "deliverytime" || CsvHeaders[i].ToString().ToLower() == "deltime")
                            {
                                // A value without a colon, such as "930", is rejected inside
                                // Timecalulation with this row's number.
                                string TempTIme = Convert.ToString(csv[i]);
                                if (TempTIme == "")
                                {
                                    // A blank delivery time uses the current time as minutes past
                                    // midnight; for example 14:30 gives 870.
                                    MMDetailDTO.DeliveryTime = Convert.ToInt16(DateTime.Now.Hour * 60 + DateTime.Now.Minute);
                                }
                                else
                                {
                                    // HasFreeitem is passed in only so the error message can name
                                    // the row.
                                    MMDetailDTO.DeliveryTime = Timecalulation(TempTIme, HasFreeitem);
                                }

                            }
                            if (CsvHeaders[i].ToString().ToLower() == "deliveryinstructions" || CsvHeaders[i].ToString().ToLower() == "delinstrns")
                            {
                                MMHeadDTO.MMHeadDeliveryInstructions = Convert.ToString(csv[i]);
                            }

                            if (CsvHeaders[i].ToString().ToLower() == "batchslno")
                            {
                                // Only "!" is removed. Other characters, spaces included, are kept
                                // and must match TLOT.LOTNUMBER exactly in the lot lookup.
                                string TempBatchSLNo = Convert.ToString(csv[i]);
                                // "!" characters are removed from batch numbers. Presumably this
                                // allows a leading "!" to keep spreadsheets from reformatting the
                                // number, but the code only shows the removal.
                                TempBatchSLNo = TempBatchSLNo.Replace("!", "");
                                MMDetailDTO.MMDetailBatchNumber = TempBatchSLNo;
                            }
                            if (CsvHeaders[i].ToString().ToLower() == "itemremarks" || CsvHeaders[i].ToString().ToLower() == "itremarks")
                            {
                                MMDetailDTO.MMDetailRemarks = Convert.ToString(csv[i]);

                            }

                            // Because of the try/catch, any non-numeric status quietly becomes 0
                            // instead of failing the import.
                            if (CsvHeaders[i].ToString().ToLower() == "status")
                            {
                                try
                                {
                                    // A missing or unparsable status becomes 0, which is later
                                    // raised to 1. Status 2 on an existing document cancels it
                                    // instead of saving it.
                                    MMHeadDTO.MMHeadStatus = Convert.ToByte(csv[i]);
                                }
                                catch (Exception e)
                                {
                                    MMHeadDTO.MMHeadStatus = 0;
                                }

                            }


                            // Work on the whole row runs only once, after the last column, so
                            // every field is known by then. This includes the basic-value
                            // fallback, the charges and the grouping.
                            if (i == FieldCount - 1)
                            {
                                if (MMDetailDTO.MMDetailItemBasicValue == 0)
                                {
                                    // Basic value defaults to quantity × rate; for example 4 ×
                                    // 12.5 gives 50.
                                    MMDetailDTO.MMDetailItemBasicValue = MMDetailDTO.MMDetailGoodQuantity * MMDetailDTO.MMDetailRate;
                                }
                                // Header charges are built for every row. Only the first row of a
                                // document keeps its header, though, so only that row's "h-"
                                // column values reach the saved charges.
                                MMHeadDTO = AssignHeaderCharges(LineChargeId, MMHeadDTO, csv, FieldCount, CsvHeaders, this.GenericLazy, LoginDTO);
                                // The detail charges take their currency from the header object of
                                // this row. For a row that joins an existing document, that is the
                                // row's own, discarded header with its own party branch.
                                MMDetailDTO = AssignDetailCharges(DetLineChargeId, MMHeadDTO, MMDetailDTO, csv, FieldCount, CsvHeaders, this.GenericLazy, LoginDTO);

                                // Rows are grouped into one document by number, OU, period and
                                // type. Later rows with the same key only add a detail line, so
                                // their header columns are ignored.
                                List<MMHeadDTO> MMHeadDTOs1 = TempMMHeadDTOs.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);
                                // The search uses the values that LoginDTO holds at this row,
                                // which the row's own OU and period columns set above.
                                if (MMHeadDTOs1.Count == 0)
                                {
                                    TempMMHeadDTOs.Add(MMHeadDTO);
                                    List<MMHeadDTO> MMHeadDTOs2 = TempMMHeadDTOs.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);
                                    // Count was 0 before the Add, so the single match is the
                                    // header just added. The detail therefore goes onto this row's
                                    // own header.
                                    MMHeadDTOs2[0].MMDetailArray.Add(MMDetailDTO);
                                    FinalMMHeadDTOs.Add(MMHeadDTOs2[0]);

                                }
                                else
                                {

                                    // The first match is the document's header. Only this row's
                                    // detail is added to it.
                                    List<MMHeadDTO> MMHeadDTOs2 = TempMMHeadDTOs.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);
                                    MMHeadDTOs2[0].MMDetailArray.Add(MMDetailDTO);

                                }
                            }
                        }


                    }
                }
                List<LotDTO> LotDTOs = new List<LotDTO>();
                // Lots are loaded once for all batch numbers in the file. The fast batch path is
                // used when the type is in the cache; otherwise AssignBatchGrid looks the type up
                // itself.
                LotDTOs = FindDistinctLot(FinalMMHeadDTOs, LoginDTO, GenericLazy);

                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {
                    // The filter uses the work OU and period left behind by the last row read, not
                    // those of each document. A document from another OU or period is therefore
                    // not matched here and takes the AssignBatchGrid path.
                    List<BIZTransactionTypeDTO> BizDTOs = BIZTransactionTypeDTOs.FindAll(DTO3 => DTO3.PeriodId == LoginDTO.WorkPeriodId && DTO3.OrganizationUnitId == LoginDTO.WorkOUId && DTO3.BIZTransactionTypeId == FinalMMHeadDTOs[i].BizTransactionTypeId);
                    if (BizDTOs.Count > 0)
                    {
                        // The fast path receives the cached items and the lots found for the file.
                        // AssignBatchGrid receives only the type id.
                        FinalMMHeadDTOs[i] = this.MMheadBLL.AssignBatchGridFast(FinalMMHeadDTOs[i], BizDTOs[0], this.ItemDTOs, LotDTOs, LoginDTO);
                    }
                    else
                    {
                        FinalMMHeadDTOs[i] = this.MMheadBLL.AssignBatchGrid(FinalMMHeadDTOs[i], FinalMMHeadDTOs[i].BizTransactionTypeId, LoginDTO);
                    }

                }

                // This loop must run before the charge evaluation. AssignValueToChargeDetail
                // copies the header CurrencyId onto each line's transaction currency.
                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {
                    int CurrencyId = -1;
                    List<PartyBranchDTO> PartyBranchDTOs = this.PartyBranchDTOs.FindAll(DTO5 => DTO5.PartyBranchId == FinalMMHeadDTOs[i].PartyBranchId);
                    if (PartyBranchDTOs.Count > 0)
                    {
                        // A document without a branch, or with a branch missing from the cache,
                        // keeps CurrencyId -1.
                        CurrencyId = PartyBranchDTOs[0].CurrencyId;
                    }
                    FinalMMHeadDTOs[i].CurrencyId = CurrencyId;
                }
                





                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {

                    // The detail charges must run before the header charges. The header formulas
                    // read the detail net and gross values and the {{TOT_x}} sums of detail charge
                    // results.
                    FinalMMHeadDTOs[i] = AssignValueToChargeDetail(FinalMMHeadDTOs[i], LoginDTO, GenericLazy);
                    // The results are written back into the list, so each step works on the header
                    // that the step before it returned.
                    FinalMMHeadDTOs[i] = AssignValueToChargeHeader(FinalMMHeadDTOs[i], LoginDTO, GenericLazy);
                }
                // Both id lists start with -1, so the IN list is never empty when the file has no
                // items or tax types.
                string TempIds = "-1";
                string PTempIds = "-1";
                for (int i = 0; i < ItemDTOs.Count; i++)
                {
                    // Only items found by the cache query are listed. Codes in the file that
                    // matched nothing never reach this point, because they raised a lookup error.
                    TempIds = TempIds + "," + ItemDTOs[i].ItemId;
                }

                for (int i = 0; i < TransactionTypeDTOs.Count; i++)
                {
                    PTempIds = PTempIds + "," + TransactionTypeDTOs[i].TransactionTypeId;
                }
                // The CASE picks one account column of the material account detail from the
                // transaction type's TYPE. The same CASE is then joined to Maccount to fetch that
                // account's code.
                String Query = "select\r\n              a.TRANSACTIONTYPEID as TransactionTypeId,\r\n              C.ITEMID as ItemId,\r\n              CASE d.TYPE\r\n              when 0 then -1     --Transfer\r\n              when 1 then a.SALESACCOUNTID     --Sales\r\n              when 2 then a.PURCHASEACCOUNTID    --Purchase\r\n              when 3 then a.SALESRETURNACCOUNTID     --Sales Return\r\n              when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return\r\n              when 5 then -1     --Others\r\n              when 6 then a.SALESACCOUNTID     --Jobwork\r\n              when 7 then a.PURCHASEACCOUNTID     --Jobwork return\r\n              when 8 then a.PURCHASEACCOUNTID    --subcontract\r\n              when 9 then a.SALESACCOUNTID    --subcontract Return\r\n              end as AccountId,      \r\n              e.AccountCode as AccountCode      \r\n               from \r\n                MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e\r\n                where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID\r\n                and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID\r\n                and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID       \r\n                and CASE d.TYPE\r\n              when 0 then -1     --Transfer\r\n              when 1 then a.SALESACCOUNTID     --Sales\r\n              when 2 then a.PURCHASEACCOUNTID    --Purchase\r\n              when 3 then a.SALESRETURNACCOUNTID     --Sales Return\r\n              when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return\r\n              when 5 then -1     --Others\r\n              when 6 then a.SALESACCOUNTID     --Jobwork\r\n              when 7 then a.PURCHASEACCOUNTID     --Jobwork return\r\n              when 8 then a.PURCHASEACCOUNTID    --subcontract\r\n              when 9 then a.SALESACCOUNTID    --subcontract Return\r\n              end=e.accountid\r\n                and c.ITEMID in(:itemid) \r\n";
                string[] ParamName = new string[] { "transactiontypeid", "itemid" };
                object[] ParamValue = new object[] { PTempIds, TempIds };
                Query = this.CommonFunctionDAL.ChangedByNamedParam(Query, ParamName, ParamValue);
                // Every item and transaction type pair comes back in one result. Matching to lines
                // happens in memory below.
                List<AccountDTO> AccountDTOs = GenericLazy.ExceuteSelectQuery<AccountDTO>(Query, LoginDTO);
                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {
                    for (int k = 0; k < FinalMMHeadDTOs[i].MMDetailArray.Count; k++)
                    {
                        // An account is matched on the header tax type and the line item. When
                        // there is no match, the line gets account -1 with the code "NONE".
                        List<AccountDTO> AccountDTOs1 = AccountDTOs.FindAll(dto12 => dto12.TransactionTypeId == FinalMMHeadDTOs[i].TaxTransactionTypeId && dto12.ItemId == FinalMMHeadDTOs[i].MMDetailArray[k].ItemId);
                        // Every line takes the header's store, even when the file gave lines of
                        // the same document different store codes. Only the first row's store is
                        // kept.
                        FinalMMHeadDTOs[i].MMDetailArray[k].StoreId = FinalMMHeadDTOs[i].StoreId;
                        if (AccountDTOs1.Count > 0)
                        {
                            FinalMMHeadDTOs[i].MMDetailArray[k].AccountId = AccountDTOs1[0].AccountId;
                            FinalMMHeadDTOs[i].MMDetailArray[k].AccountCode = AccountDTOs1[0].AccountCode;
                        }
                        else
                        {
                            FinalMMHeadDTOs[i].MMDetailArray[k].AccountId = -1;
                            FinalMMHeadDTOs[i].MMDetailArray[k].AccountCode = "NONE";
                        }

                    }
                }
                // Nothing has been saved yet. This commit closes the cache and lookup session
                // before the existence check opens a new one.
                GenericLazy.Commit();
                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {
                    // Values are added as decimals and then converted back to double. For example,
                    // 0.1 + 0.2 gives exactly 0.3 as decimal sums, while double addition gives
                    // 0.30000000000000004. Quantity is still summed as a double.
                    double TempQuantity = 0;
                    decimal TempBasicValue = 0;
                    decimal TempCost = 0;
                    decimal TempGross = 0;
                    decimal TempNetValue = 0;
                    for (int j = 0; j < FinalMMHeadDTOs[i].MMDetailArray.Count; j++)
                    {
                        TempQuantity = TempQuantity + FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailGoodQuantity;
                        TempBasicValue = TempBasicValue + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemBasicValue);
                        TempCost = TempCost + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetCost);
                        TempGross = TempGross + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemGrossValue);
                        TempNetValue = TempNetValue + Convert.ToDecimal(FinalMMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetValue);

                    }
                    FinalMMHeadDTOs[i].MMHeadTotalQuantity = TempQuantity;
                    FinalMMHeadDTOs[i].MMHeadTotalItemBasicValue = Convert.ToDouble(TempBasicValue);
                    FinalMMHeadDTOs[i].MMHeadCostValue = Convert.ToDouble(TempCost);
                    // Gross and net come from the detail charge step, which ran above. Without
                    // that step both would be 0.
                    FinalMMHeadDTOs[i].MMHeadTotalItemGrossValue = Convert.ToDouble(TempGross);
                    FinalMMHeadDTOs[i].MMHeadTotalNetValue = Convert.ToDouble(TempNetValue);
                    // The foreign-currency net total is set equal to the base net total, with no
                    // conversion applied.
                    FinalMMHeadDTOs[i].MMHeadTotalNetValueFC = Convert.ToDouble(TempNetValue);
                    // A status of 0 means none was given, and it is stored as 1.
                    if (FinalMMHeadDTOs[i].MMHeadStatus == 0)
                    {
                        FinalMMHeadDTOs[i].MMHeadStatus = 1;
                    }


                }
                string Result = "\r\n";
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                string stIds="'NONE'";
                for(int k=0;k< FinalMMHeadDTOs.Count;k++)
                {
                    // An existing document with the same number, OU, period and type supplies its
                    // id and version. The save below then updates that document instead of
                    // inserting a new one.
                    String TempQuery = "Select DOCUMENTID as Id,version as TripId  from TMMHEAD where DOCUMENTNUMBER in (" + QuoteSqlValue(FinalMMHeadDTOs[k].MMHeadNumber) + ") and OUID=" + FinalMMHeadDTOs[k].OUId +" and PERIODID=" + FinalMMHeadDTOs[k].MMHeadPeriodId + " and BIZTRANSACTIONTYPEID=" + FinalMMHeadDTOs[k].BizTransactionTypeId;
                    // The number is quoted with QuoteSqlValue. The OU, period and type ids are
                    // integers concatenated directly into the SQL.
                    IList<TalraVia.Poco.MMHead> IdList = GenericLazy.ExceuteSelectQuery<TalraVia.Poco.MMHead>(TempQuery, LoginDTO);
                   
                    if(IdList.Count>0)
                    {
                        FinalMMHeadDTOs[k].MMHeadId = IdList[0].Id;
                        // The query aliases the version column as TripId so it can be read through
                        // the MMHead poco. Convert.ToInt16 throws for a version above 32767.
                        FinalMMHeadDTOs[k].MMHeadVersion =Convert.ToInt16(IdList[0].TripId);

                    }


                }
                GenericLazy.Commit();

                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Every document gets the same incharge: the highest employee id other than -1, or
                // -1 if there is none.
                System.Collections.IList TempEmployeeIdList = GenericLazy.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1",LoginDTO);
                int MEmployeeId = -1;
                if (TempEmployeeIdList.Count == 0)
                {
                }
                else
                {
                    // The first element of the result list is read as the maximum id.
                    MEmployeeId=Convert.ToInt32(TempEmployeeIdList[0]);
                }
                GenericLazy.Commit();


                // Each document is saved on its own and failures are caught per document. One bad
                // document is recorded in the result text and the rest are still saved.
                for (int i = 0; i < FinalMMHeadDTOs.Count; i++)
                {
                    // The login's work OU and period are set to each document's values before it
                    // is saved or deleted. After the loop, LoginDTO keeps those of the last
                    // document.
                    LoginDTO.WorkOUId = FinalMMHeadDTOs[i].OUId;
                    LoginDTO.WorkPeriodId = FinalMMHeadDTOs[i].MMHeadPeriodId;
                    string TempDocumentNumber = FinalMMHeadDTOs[i].MMHeadNumber;
                    FinalMMHeadDTOs[i].InchargeId = MEmployeeId;
                    try
                    {
                        // An id of 0 means the existence check found no document. Status 2 on a
                        // new document does not delete anything; the document is saved with status
                        // 2.
                        if (FinalMMHeadDTOs[i].MMHeadId != 0 && FinalMMHeadDTOs[i].MMHeadStatus == 2)
                        {
                            // A delete is reported with the same "Record  saved" wording, followed
                            // by the value returned by Delete.
                            Result = Result + "Record  saved for " + TempDocumentNumber + "with " + MMheadBLL.Delete(FinalMMHeadDTOs[i].MMHeadId, LoginDTO, 1).ToString() + "\r\n";
                        }
                        else
                        {
                            Result = Result + "Record  saved for " + TempDocumentNumber + "with " + MMheadBLL.Save(FinalMMHeadDTOs[i], LoginDTO, null, false, -1, 0) + "\r\n";
                        }

                    }
                    catch (Exception ex)
                    {
                        if(ex.InnerException != null)
                        {
                            // When there is an inner exception, only its message goes into the
                            // report line.
                            Result = Result + "Record not saved for " + TempDocumentNumber + " because of " + ex.InnerException.Message + "\r\n";
                        }
                        else
                        {
                            Result = Result + "Record not saved for " + TempDocumentNumber + " because of " + ex.Message + "\r\n";
                        }
                        
                    }
                }



                // The report begins with a line break and has one line per document. For example:
                // "Record  saved for D1with ...", with no space before "with".
                return Result;
            }
            catch (Exception ex)
            {
                // Failures in the save loop are caught inside the loop, so this catch only sees
                // failures up to the incharge query. Sessions that were already committed are not
                // undone.
                if (this.GenericLazy != null)
                {
                    this.GenericLazy.Rollback();
                }
                // Numeric conversion errors are reported again with the column and row they came
                // from. This uses ColumnNumber and RowNumber as they were at the moment of the
                // error.
                if (ex.Message != null)
                {
                    if (ex.Message.Contains("Input string was not in a correct format") || ex.Message.Contains("Value was either too large or too small for an Int16."))
                    {
                        // The rewritten exception uses the column index and row counter as they
                        // stood when the conversion failed. The original exception is not attached
                        // to it.
                        throw new MethodNotAllowedException(" Please check column name : " + this.Tempheaders[ColumnNumber].ToString() + " for row number :" + RowNumber.ToString());
                    }
                }


                throw ex;
            }
            finally
            {
                // The mutex is released on every path, including the rethrows above.
                _sessionMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Parses "H:M" into minutes past midnight; for example "9:05" gives 545. Any parts after
        /// the second are ignored. Text with no colon is rejected, and a result above 32767 makes
        /// Convert.ToInt16 throw.
        /// </summary>
        private Int16 Timecalulation(string val, int Count)
        {
            try
            {
                string[] TotalTime = val.Split(':');
                int Time = 0;
                if (TotalTime.Length >= 2)
                {
                    // Both parts must be whole numbers. For example, "9:5a" throws a
                    // FormatException, which the import's catch block rewrites with the current
                    // column and row.
                    Time = (Convert.ToInt32(TotalTime[0]) * 60) + Convert.ToInt32(TotalTime[1]);
                }
                else
                {
                    throw new MethodNotAllowedException("Check DeliveryTime for  Column for row number " + Count.ToString());
                }
                return Convert.ToInt16(Time);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one header charge line per detail of the charge template. Each input value is
        /// taken from the CSV column named "h-" followed by the charge element code. Amounts stay
        /// at zero until AssignValueToChargeHeader fills them.
        /// </summary>
        private MMHeadDTO AssignHeaderCharges(int HeaderChargeId, MMHeadDTO MMHeadDTO, LumenWorks.Framework.IO.Csv.CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                // The base currency is the currency of the current work OU, which is the OU of the
                // row being read.
                List<OrganizationUnitDTO> OrganizationUnitDTOs = this.OrganizationUnitDTOs.FindAll(DTO1 => DTO1.OrganizationUnitId == LoginDTO.WorkOUId);

                int CurrencyId = -1;
                double PartyBranchCurrencyConversion = 1;
                int BaseCurrencyId = -1;
                double ChargeCurrencyConversion = 2;

                if (OrganizationUnitDTOs.Count > 0)
                {
                    BaseCurrencyId = OrganizationUnitDTOs[0].CurrencyId;
                }
                // A branch id of -1 skips the currency lookup, so CurrencyId stays -1 and the
                // conversion stays 1.
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    List<PartyBranchDTO> PartyBranchDTOs = this.PartyBranchDTOs.FindAll(DTO5 => DTO5.PartyBranchId == MMHeadDTO.PartyBranchId);
                    if (PartyBranchDTOs.Count > 0)
                    {
                        CurrencyId = PartyBranchDTOs[0].CurrencyId;
                    }

                    // ExchangeDTOs is sorted by date, newest first, so the first match is the
                    // latest rate on or before the document date. With no match, the rate stays at
                    // 1.
                    List<ExchangeDTO> ExchangeDTOs = this.ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                    if (ExchangeDTOs.Count > 0)
                    {
                        PartyBranchCurrencyConversion = Convert.ToDouble(ExchangeDTOs[0].TempExchangeConversionRate);
                    }
                }

                // With no template, MMChargesArray is left as the new header DTO created it.
                if (HeaderChargeId != -1)
                {
                    List<MMChargesDTO> TempMMChargesDTOs = new List<MMChargesDTO>();
                    List<ChargeDTO> ChargeDTOs = this.ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == HeaderChargeId);
                    Charge Charge = new Charge();
                    if (ChargeDTOs.Count > 0)
                    {
                        // The cached DTO is converted back into a Charge so that both the cached
                        // path and the database path loop over the same ChargeDetailArray.
                        Charge = CommonFunctionDAL.GenericConversionDToToPoco<Charge>(ChargeDTOs[0]);
                    }
                    else
                    {
                        // A charge not found in the preloaded cache is loaded from the database.
                        Charge = GenericDal.Get<Charge>(HeaderChargeId, LoginDTO);

                    }
                    // One header charge is created for each detail line of the template, in
                    // template order.
                    for (int l = 0; l < Charge.ChargeDetailArray.Count; l++)
                    {
                        MMChargesDTO MMChargesDTO = new MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (short)Charge.ChargeDetailArray[l].SlNo;
                        MMChargesDTO.FormulaId = Charge.ChargeDetailArray[l].Formula.Id;
                        // If no "h-" column matches, the input value keeps its default. If several
                        // columns match, the last one wins. A blank cell throws a FormatException,
                        // which is rewritten with the column name.
                        for (int j = 0; j < FieldCount; j++)
                        {
                            if (headers[j].ToString().ToLower() == "h-" + Charge.ChargeDetailArray[l].ChargeElement.Code.ToLower())
                            {
                                MMChargesDTO.MMChargesInputValue = Convert.ToDouble(csv[j]);
                            }


                        }
                        MMChargesDTO.MMChargesInputType = Charge.ChargeDetailArray[l].InputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = Charge.ChargeDetailArray[l].Id;
                        MMChargesDTO.ChargeDetailOperationType = Charge.ChargeDetailArray[l].OperationType;
                        MMChargesDTO.ChargeDetailFormulaId = Charge.ChargeDetailArray[l].Formula.Id;
                        MMChargesDTO.FormulaName = Charge.ChargeDetailArray[l].Formula.Name;
                        MMChargesDTO.FormulaExpression = Charge.ChargeDetailArray[l].Formula.Expression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = CurrencyId;
                        // The header charge's conversion factor is the exchange rate of the party
                        // branch's currency into the OU's base currency, or 1.
                        MMChargesDTO.MMChargesCurrencyConversion = PartyBranchCurrencyConversion;
                        MMChargesDTO.PartyAccountId = Charge.ChargeDetailArray[l].PartyAccount.Id;
                        MMChargesDTO.ContraAccountId = Charge.ChargeDetailArray[l].ContraAccount.Id;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;
                        MMChargesDTO.ChargeDetailPartyAccountType = Charge.ChargeDetailArray[l].PartyAccountType;
                        MMChargesDTO.ChargeDetailContraAccountType = Charge.ChargeDetailArray[l].ContraAccountType;
                        TempMMChargesDTOs.Add(MMChargesDTO);
                    }
                    MMHeadDTO.MMChargesArray = TempMMChargesDTOs;

                }
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }
        /// <summary>
        /// This is the same as the header version, with two differences. Detail input columns are
        /// named by the bare charge element code. Lines are ordered by SlNo so that earlier results
        /// exist when later formulas refer to them.
        /// </summary>
        private MMDetailDTO AssignDetailCharges(int DetailChargeId, MMHeadDTO MMHeadDTO, MMDetailDTO MMDetailDTO, LumenWorks.Framework.IO.Csv.CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                // As in AssignHeaderCharges, the base currency and the exchange rate come from the
                // current work OU and from the party branch of the header passed in.
                List<OrganizationUnitDTO> OrganizationUnitDTOs = this.OrganizationUnitDTOs.FindAll(DTO1 => DTO1.OrganizationUnitId == LoginDTO.WorkOUId);

                int CurrencyId = -1;
                double PartyBranchCurrencyConversion = 1;
                int BaseCurrencyId = -1;
                double ChargeCurrencyConversion = 2;

                if (OrganizationUnitDTOs.Count > 0)
                {
                    BaseCurrencyId = OrganizationUnitDTOs[0].CurrencyId;
                }
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    List<PartyBranchDTO> PartyBranchDTOs = this.PartyBranchDTOs.FindAll(DTO5 => DTO5.PartyBranchId == MMHeadDTO.PartyBranchId);
                    if (PartyBranchDTOs.Count > 0)
                    {
                        CurrencyId = PartyBranchDTOs[0].CurrencyId;
                    }

                    List<ExchangeDTO> ExchangeDTOs = this.ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                    if (ExchangeDTOs.Count > 0)
                    {
                        PartyBranchCurrencyConversion = Convert.ToDouble(ExchangeDTOs[0].TempExchangeConversionRate);
                    }
                }

                if (DetailChargeId != -1)
                {
                    List<ChargeDTO> ChargeDTOs = this.ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == DetailChargeId);
                    Charge Charge = new Charge();
                    if (ChargeDTOs.Count > 0)
                    {
                        Charge = CommonFunctionDAL.GenericConversionDToToPoco<Charge>(ChargeDTOs[0]);
                    }
                    else
                    {
                        Charge = GenericDal.Get<Charge>(DetailChargeId, LoginDTO);

                    }


                    List<MMChargesDTO> TempMMChargesDTOs = new List<MMChargesDTO>();
                    for (int k = 0; k < Charge.ChargeDetailArray.Count; k++)
                    {
                        MMChargesDTO MMChargesDTO = new MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (short)Charge.ChargeDetailArray[k].SlNo;
                        MMChargesDTO.FormulaId = Charge.ChargeDetailArray[k].Formula.Id;
                        for (int j = 0; j < FieldCount; j++)
                        {
                            // The input column is matched by the bare element code. For example,
                            // an element coded "rate" would read the row's own rate column as its
                            // input.
                            if (headers[j].ToString().ToLower() == Charge.ChargeDetailArray[k].ChargeElement.Code.ToLower())
                            {
                                MMChargesDTO.MMChargesInputValue = Convert.ToDouble(csv[j]);
                            }


                        }
                        MMChargesDTO.MMChargesInputType = Charge.ChargeDetailArray[k].InputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = Charge.ChargeDetailArray[k].Id;
                        MMChargesDTO.ChargeDetailOperationType = Charge.ChargeDetailArray[k].OperationType;
                        MMChargesDTO.ChargeDetailFormulaId = Charge.ChargeDetailArray[k].Formula.Id;
                        MMChargesDTO.FormulaName = Charge.ChargeDetailArray[k].Formula.Name;
                        MMChargesDTO.FormulaExpression = Charge.ChargeDetailArray[k].Formula.Expression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = CurrencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = PartyBranchCurrencyConversion;

                        MMChargesDTO.PartyAccountId = Charge.ChargeDetailArray[k].PartyAccount.Id;
                        MMChargesDTO.ContraAccountId = Charge.ChargeDetailArray[k].ContraAccount.Id;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;
                        MMChargesDTO.ChargeDetailPartyAccountType = Charge.ChargeDetailArray[k].PartyAccountType;
                        MMChargesDTO.ChargeDetailContraAccountType = Charge.ChargeDetailArray[k].ContraAccountType;
                        // These two values let AssignValueToChargeDetail load the linked formula
                        // when the input type is "Formula".
                        MMChargesDTO.InputDataFieldType = Charge.ChargeDetailArray[k].InputDataFieldType;
                        MMChargesDTO.FormualBasedFormulaId = Charge.ChargeDetailArray[k].InputDataFieldId;
                        TempMMChargesDTOs.Add(MMChargesDTO);
                    }
                    MMDetailDTO.MMChargesArray = TempMMChargesDTOs;

                    // The sort only reorders the list. Charges with equal SlNo keep their template
                    // order.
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
        /// Evaluates each header charge formula against totals taken from the detail lines. A
        /// {{TOT_name}} formula instead sums that detail charge across all lines. Type 0 adds the
        /// result, type 1 subtracts it, and any other type is informational only.
        /// </summary>
        private MMHeadDTO AssignValueToChargeHeader(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            try
            {
                int CurrencyId = -1;

                List<PartyBranchDTO> PartyBranchDTOs = this.PartyBranchDTOs.FindAll(DTO5 => DTO5.PartyBranchId == MMHeadDTO.PartyBranchId);
                if (PartyBranchDTOs.Count > 0)
                {
                    CurrencyId = PartyBranchDTOs[0].CurrencyId;
                }




                int RoundTo = 2;
                List<MMChargesDTO> MMChargesDTOs = CommonFunctionDAL.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMChargesArray);
                double TempTotalOtherAmountPlus = 0;
                double TempTotalOtherAmountMinus = 0;
                double ChargeAmountPlusOrMinus = 0;
                double TempChargeAmountMinus = 0;
                double TempTotalQantity = 0;
                double TempTotalRate = 0;
                decimal TempBasicValue = 0;
                decimal TempTotalGrossValue = 0;

                // Value is the sum of the line net values, not of the basic values, and Rate is
                // the plain sum of the line rates. For example, rates 10 and 20 give Rate 30.
                for (int k = 0; k < MMHeadDTO.MMDetailArray.Count; k++)
                {
                    TempTotalQantity = TempTotalQantity + MMHeadDTO.MMDetailArray[k].MMDetailTransactionQuantity;
                    TempTotalRate = TempTotalRate + MMHeadDTO.MMDetailArray[k].MMDetailRate;
                    TempBasicValue = TempBasicValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[k].MMDetailItemNetValue);
                    TempTotalGrossValue = TempTotalGrossValue + Convert.ToDecimal(MMHeadDTO.MMDetailArray[k].MMDetailItemGrossValue);
                }
                for (int i = 0; i < MMChargesDTOs.Count; i++)
                {

                    string FormulaExpression = MMChargesDTOs[i].FormulaExpression;
                    double TotalFormulaValue = 0;
                    if (FormulaExpression.Contains("{{TOT_"))
                    {

                        // A TOT formula bypasses both placeholder replacement and the expression
                        // evaluator. Its value is only the sum of the named detail charge.
                        TotalFormulaValue = HeaderFormulaTotalEvaluation(MMHeadDTO, FormulaExpression, LoginDTO);

                    }
                    else
                    {
                        // Double braces become single, and then {Name_Input} and {Name_Calc} are
                        // replaced with the values of the other charges. A _Calc value is only
                        // filled once its charge has been evaluated earlier in this loop.
                        FormulaExpression = FormulaExpression.Replace("{{", "{");
                        FormulaExpression = FormulaExpression.Replace("}}", "}");
                        for (int j = 0; j < MMChargesDTOs.Count; j++)
                        {
                            String TempName = "{" + MMChargesDTOs[j].FormulaName + "_Input}";

                            FormulaExpression = FormulaExpression.Replace(TempName, MMChargesDTOs[j].MMChargesInputValue.ToString());
                            // Charges that come later in the list have not been evaluated yet, so
                            // their _Calc placeholders are filled with 0.
                            FormulaExpression = FormulaExpression.Replace("{" + MMChargesDTOs[j].FormulaName + "_Calc}", MMChargesDTOs[j].MMChargesCalculatedValue.ToString());
                        }

                        ExpressionDTO ExpressionDTO = new ExpressionDTO();
                        ExpressionDTO.Quantity = TempTotalQantity;
                        ExpressionDTO.Rate = TempTotalRate;
                        ExpressionDTO.TotalGrossValue = Convert.ToDouble(TempTotalGrossValue);
                        ExpressionDTO.Value = Convert.ToDouble(TempBasicValue);
                        // The evaluator receives the expression after all substitutions, together
                        // with the document-level quantity, rate, gross and value.
                        TotalFormulaValue = Convert.ToDouble(CommonFunctionDAL.EvaluateExpression(ExpressionDTO, FormulaExpression));

                    }
                    // Only operation types 0 and 1 feed the plus and minus totals below. Any other
                    // type stores its calculated value, but both amounts are 0.
                    if (MMChargesDTOs[i].ChargeDetailOperationType == 0)
                    {
                        // Stored amounts are multiplied by the currency conversion and truncated,
                        // not rounded, to 2 places. For example 10.456 × 1 gives 10.45.
                        MMChargesDTOs[i].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[i].MMChargesCurrencyConversion, RoundTo);
                        MMChargesDTOs[i].MMChargesAmountPlus = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[i].MMChargesCurrencyConversion, RoundTo);
                        ChargeAmountPlusOrMinus = CommonFunctionDAL.TruncateDecimal(ChargeAmountPlusOrMinus + TotalFormulaValue, RoundTo);
                        MMChargesDTOs[i].MMChargesAmountMinus = 0;
                        MMChargesDTOs[i].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[i].MMChargesCurrencyConversion, RoundTo);
                    }
                    else if (MMChargesDTOs[i].ChargeDetailOperationType == 1)
                    {
                        MMChargesDTOs[i].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[i].MMChargesCurrencyConversion, RoundTo);
                        MMChargesDTOs[i].MMChargesAmountMinus = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[i].MMChargesCurrencyConversion, RoundTo);
                        TempChargeAmountMinus = CommonFunctionDAL.TruncateDecimal(TempChargeAmountMinus + TotalFormulaValue, RoundTo);
                        MMChargesDTOs[i].MMChargesAmountPlus = 0;
                        MMChargesDTOs[i].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[i].MMChargesCurrencyConversion, RoundTo);

                    }
                    else
                    {
                        MMChargesDTOs[i].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[i].MMChargesCurrencyConversion, RoundTo);
                        MMChargesDTOs[i].MMChargesAmountMinus = 0;
                        TempChargeAmountMinus = 0;
                        MMChargesDTOs[i].MMChargesAmountPlus = 0;
                        MMChargesDTOs[i].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[i].MMChargesCurrencyConversion, RoundTo);
                    }
                    // Type 0 amounts add only to the plus total and type 1 amounts only to the
                    // minus total. Each running sum is truncated to 2 places after every addition.
                    TempTotalOtherAmountPlus = CommonFunctionDAL.TruncateDecimal(TempTotalOtherAmountPlus + MMChargesDTOs[i].MMChargesAmountPlus, RoundTo);
                    TempTotalOtherAmountMinus = CommonFunctionDAL.TruncateDecimal(TempTotalOtherAmountMinus + MMChargesDTOs[i].MMChargesAmountMinus, RoundTo);
                }
                // This sets the same party-branch currency that the import assigned before the
                // charges were evaluated, so the value does not change here.
                MMHeadDTO.CurrencyId = CurrencyId;
                MMHeadDTO.MMHeadTotalOtherAmountPlus = TempTotalOtherAmountPlus;
                MMHeadDTO.MMHeadTotalOtherAmountMinus = TempTotalOtherAmountMinus;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Evaluates each line's charges in SlNo order, using that line's quantity and rate. It
        /// then derives the line net value and gross value and the header item plus and minus
        /// totals.
        /// </summary>
        private MMHeadDTO AssignValueToChargeDetail(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            try
            {
                int CurrencyId = -1;

                // The currency found here is not written anywhere by this method. Lines take the
                // header's CurrencyId instead.
                List<PartyBranchDTO> PartyBranchDTOs = this.PartyBranchDTOs.FindAll(DTO5 => DTO5.PartyBranchId == MMHeadDTO.PartyBranchId);
                if (PartyBranchDTOs.Count > 0)
                {
                    CurrencyId = PartyBranchDTOs[0].CurrencyId;
                }
                int RoundTo = 2;
                double TempTotalOtherAmountPlus = 0;
                double TempTotalOtherAmountMinus = 0;
                double TempTotalOtherAmountPlusFC = 0;
                double TempTotalOtherAmountMinusFC = 0;
                double TempCurrencyRate = 0;
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {

                    double TempMMDetailItemPlus = 0;
                    double TempMMDetailItemMinus = 0;
                    double TempMMDetailItemPlusFC = 0;
                    double TempMMDetailItemMinusFC = 0;

                    // The header's CurrencyId must already be set, which is why the import assigns
                    // currencies before calling this method.
                    MMHeadDTO.MMDetailArray[i].TransactionCurrencyId = MMHeadDTO.CurrencyId;

                    List<MMChargesDTO> MMChargesDTOs = CommonFunctionDAL.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMDetailArray[i].MMChargesArray);


                    for (int j = 0; j < MMChargesDTOs.Count; j++)
                    {

                        string FormulaExpression = MMChargesDTOs[j].FormulaExpression;
                        // The linked formula is loaded through GenericDal, so a non-null session
                        // is needed whenever a charge has this input type. The import passes its
                        // open session.
                        if (MMChargesDTOs[j].InputDataFieldType == "Formula")
                        {
                            if (MMChargesDTOs[j].FormualBasedFormulaId != -1)
                            {
                                // For a charge with a "Formula" input type, the expression comes
                                // from the linked formula, and the result is written back as the
                                // charge's input value.
                                Formula Formulas = GenericDal.Get<Formula>(MMChargesDTOs[j].FormualBasedFormulaId, LoginDTO);
                                FormulaExpression = Formulas.Expression;
                            }
                        }
                        FormulaExpression = FormulaExpression.Replace("{{", "{");
                        FormulaExpression = FormulaExpression.Replace("}}", "}");
                        // Charges not yet evaluated on this line still have a calculated value of
                        // 0, so their _Calc placeholders become "0".
                        for (int k = 0; k < MMChargesDTOs.Count; k++)
                        {
                            string TempName = "{" + MMChargesDTOs[k].FormulaName + "_Input}";

                            FormulaExpression = FormulaExpression.Replace(TempName, MMChargesDTOs[k].MMChargesInputValue.ToString());
                            FormulaExpression = FormulaExpression.Replace("{" + MMChargesDTOs[k].FormulaName + "_Calc}", MMChargesDTOs[k].MMChargesCalculatedValue.ToString());
                        }
                        ExpressionDTO ExpressionDTO = new ExpressionDTO();
                        ExpressionDTO.Quantity = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity);
                        ExpressionDTO.Rate = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
                        // Value is this line's quantity × rate. For example, 3 × 20 gives 60.
                        ExpressionDTO.Value = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) * Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
                        double TotalFormulaValue = Convert.ToDouble(CommonFunctionDAL.EvaluateExpression(ExpressionDTO, FormulaExpression));
                        TempCurrencyRate = MMChargesDTOs[j].MMChargesCurrencyConversion;
                        if (MMChargesDTOs[j].ChargeDetailOperationType == 0)
                        {
                            MMChargesDTOs[j].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[j].MMChargesCurrencyConversion, RoundTo);
                            MMChargesDTOs[j].MMChargesAmountPlus = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[j].MMChargesCurrencyConversion, RoundTo);
                            // The FC sums add the raw formula value, while the stored amounts are
                            // multiplied by the conversion. For example, a formula value of 10 at
                            // conversion 2 gives an AmountPlus of 20 and an FC plus of 10.
                            TempMMDetailItemPlusFC = CommonFunctionDAL.TruncateDecimal(TempMMDetailItemPlusFC + TotalFormulaValue, RoundTo);
                            TempTotalOtherAmountPlusFC = CommonFunctionDAL.TruncateDecimal(TempTotalOtherAmountPlusFC + TotalFormulaValue, RoundTo);
                            MMChargesDTOs[j].MMChargesAmountMinus = 0;
                            MMChargesDTOs[j].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[j].MMChargesCurrencyConversion, RoundTo);

                        }
                        else if (MMChargesDTOs[j].ChargeDetailOperationType == 1)
                        {
                            MMChargesDTOs[j].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[j].MMChargesCurrencyConversion, RoundTo);
                            MMChargesDTOs[j].MMChargesAmountMinus = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[j].MMChargesCurrencyConversion, RoundTo);
                            TempMMDetailItemMinusFC = CommonFunctionDAL.TruncateDecimal(TempMMDetailItemMinusFC + TotalFormulaValue, RoundTo);
                            TempTotalOtherAmountMinusFC = CommonFunctionDAL.TruncateDecimal(TempTotalOtherAmountMinusFC + TotalFormulaValue, RoundTo);
                            MMChargesDTOs[j].MMChargesAmountPlus = 0;
                            MMChargesDTOs[j].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[j].MMChargesCurrencyConversion, RoundTo);
                        }
                        else
                        {
                            MMChargesDTOs[j].MMChargesCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[j].MMChargesCurrencyConversion, RoundTo);
                            MMChargesDTOs[j].MMChargesAmountMinus = 0;
                            MMChargesDTOs[j].MMChargesAmountPlus = 0;
                            MMChargesDTOs[j].MMChargesFCCalculatedValue = CommonFunctionDAL.TruncateDecimal(TotalFormulaValue * MMChargesDTOs[j].MMChargesCurrencyConversion, RoundTo);
                        }
                        // The sums are formed in decimal and truncated to 2 places after every
                        // charge, so the line and header totals are built from already-truncated
                        // amounts.
                        TempTotalOtherAmountPlus = CommonFunctionDAL.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TempTotalOtherAmountPlus) + Convert.ToDecimal(MMChargesDTOs[j].MMChargesAmountPlus)), RoundTo);
                        TempTotalOtherAmountMinus = CommonFunctionDAL.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TempTotalOtherAmountMinus) + Convert.ToDecimal(MMChargesDTOs[j].MMChargesAmountMinus)), RoundTo);
                        TempMMDetailItemPlus = CommonFunctionDAL.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TempMMDetailItemPlus) + Convert.ToDecimal(MMChargesDTOs[j].MMChargesAmountPlus)), RoundTo);
                        TempMMDetailItemMinus = CommonFunctionDAL.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TempMMDetailItemMinus) + Convert.ToDecimal(MMChargesDTOs[j].MMChargesAmountMinus)), RoundTo);
                        if (MMChargesDTOs[j].InputDataFieldType == "Formula")
                        {
                            // Because the value is written back at once, a later charge on the
                            // same line sees this result through {Name_Input}.
                            MMChargesDTOs[j].MMChargesInputValue = TotalFormulaValue;
                        }

                    }
                    MMHeadDTO.MMDetailArray[i].MMChargesArray = MMChargesDTOs;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemPlus = TempMMDetailItemPlus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemMinus = TempMMDetailItemMinus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountPlusFC = TempMMDetailItemPlusFC;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountMinusFC = TempMMDetailItemMinusFC;

                    // Net value is quantity × rate × conversion plus additions minus deductions.
                    // For example, 2 × 50 × 1 + 10 − 5 gives 105. TempCurrencyRate holds the last
                    // charge's conversion, which is still 0 when the line has no charges.
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue = CommonFunctionDAL.TruncateDecimal((MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity * MMHeadDTO.MMDetailArray[i].MMDetailRate) * TempCurrencyRate + TempMMDetailItemPlus - TempMMDetailItemMinus, RoundTo);
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue;
                    // Gross uses the basic value, not quantity × rate. For example, 100 + 10 − 5
                    // gives 105.
                    MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue = MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue + MMHeadDTO.MMDetailArray[i].MMDetailItemPlus - MMHeadDTO.MMDetailArray[i].MMDetailItemMinus;
                }
                MMHeadDTO.MMHeadTotalItemAmountPlus = TempTotalOtherAmountPlus;
                MMHeadDTO.MMHeadTotalItemAmountMinus = TempTotalOtherAmountMinus;
                MMHeadDTO.MMHeadTotalItemAmountPlusFC = TempTotalOtherAmountPlusFC;
                MMHeadDTO.MMHeadTotalItemAmountMinusFC = TempTotalOtherAmountMinusFC;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }




        }
        /// <summary>
        /// Builds a plain-text mail body from the subject and the error message. When there is an
        /// inner exception, its full ToString text is added, including its stack trace. The mail
        /// goes out under the given event type, path and file name.
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            try
            {
                String Message = "";
                Message = "Hi" + "\r\n" + Subject + " error occured" + "\r\n" + "\r\n" + "Error Message: " + Error.Message + "\r\n" + "\r\n";
                if (Error.InnerException != null)
                {
                    Message = Message + "Inner Exception: " + Error.InnerException?.ToString() + "\r\n" + "\r\n" + "\r\n";
                }
                CommonFunctionDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, Message, Path, FileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool Gb3ToGb4InventoryImport(TalraVia.DTO.MMHead.MMHeadAsyncImportDTO MMHeadAsyncImportDTO, LoginDTO LoginDTO)
        {
            try
            {
                // Sends a GET request to the URI from the DTO. The reply is used as text.
                string Result = ServiceHandler.CallThirdPartyhttpsService(MMHeadAsyncImportDTO.WebUri, "GET", LoginDTO);
                // Strips the {"entries":{"entry": wrapper and every "}}" from the service reply
                // before converting it to CSV.
                string TempVar = "{'entries':{'entry':";
                // Single quotes are turned into double quotes to build the literal JSON prefix
                // {"entries":{"entry": that is removed next.
                TempVar = TempVar.Replace("'", "\"");
                Result = Result.Replace(TempVar, "");
                Result = Result.Replace("}}", "");
                // The remaining JSON text is converted to CSV, then written to a new file in the
                // attachment folder.
                string CsvResult = CommonFunctionDAL.WriteJsonStringToCsv(Result);
                gserverpath = this.CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                string FileName = "InvExport" + DateTime.Now.ToString("dd-MMM-yyyyHHmmssss") + Guid.NewGuid().ToString("N") + ".csv";

                string FinalPath = gserverpath + FileName;

                CommonFunctionDAL.WriteJosnToFile(CsvResult, FinalPath);
                // The fetched file is imported like any uploaded file. Its name is the current
                // time and a GUID, so each run writes a new file, even two in the same second.
                MMHeadAsynchImport(FileName, 0, 0, 0, LoginDTO,0);



                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Sums the calculated value of every detail charge whose formula name equals the name
        /// inside {{TOT_...}}. For example, charges named GST of 9 and 4.5 on two lines give 13.5.
        /// The name comparison is case-sensitive, and a name with no match gives 0.
        /// </summary>
        private double HeaderFormulaTotalEvaluation(MMHeadDTO MMHeadDTO, string Expression, LoginDTO LoginDTO)
        {
            try
            {
                double TotalFormulaValue = 0;
                if (Expression.Contains("{{TOT_"))
                {
                    // This only works when the whole expression is a single {{TOT_name}} token,
                    // because everything except the prefix and suffix is taken as the formula
                    // name.
                    string TempFormulaName = Expression.Replace("{{TOT_", "");
                    TempFormulaName = TempFormulaName.Replace("}}", "");
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        // Charges are looked up on every line of the document, so the header total
                        // includes lines whose charge templates came from different rows' types.
                        for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; j++)
                        {
                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[j].FormulaName == TempFormulaName)
                            {
                                TotalFormulaValue = TotalFormulaValue + MMHeadDTO.MMDetailArray[i].MMChargesArray[j].MMChargesCalculatedValue;
                            }
                        }
                    }
                }
                return TotalFormulaValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        void DefineCacheForonlyOneTransaction(String FinalPath,LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            try
            {
              
                // OUs, level settings and periods are loaded in full. The row loop needs them
                // before it has read any code, and the delivery OU lookup can refer to any OU.
                String Query1 = "select OUID as OrganizationUnitId,ORGANIZATIONUNITCODE as OrganizationUnitCode,CURRENCYID as CurrencyId from MORGANIZATIONUNIT";
                String Query2 = "select OUID Id,DELIVERYOUID  as DeliveryOuId from MOULEVELSETTING";
                String Query3 = "select PERIODID as PeriodId,PERIODCODE  as PeriodCode from MPERIOD";            
                OrganizationUnitDTOs = GenericLazy.ExceuteSelectQuery<OrganizationUnitDTO>(Query1, LoginDTO);
                OULevelSettingDTOs = GenericLazy.ExceuteSelectQuery<OULevelSettingDTO>(Query2, LoginDTO);
                PeriodDTOs = GenericLazy.ExceuteSelectQuery<PeriodDTO>(Query3, LoginDTO);
                // Each list starts with the quoted literal 'NONE', so an IN list is never empty,
                // even when the file has no such column or no rows.
                string PartyIds = "'NONE'";
                string PartyBranchids = "'NONE'";
                string BizTypeIds = "'NONE'";
                string StoreIds = "'NONE'";
                string TaxTypeIds = "'NONE'";
                string ItemIds = "'NONE'";
                string SKUIds = "'NONE'";
                using (LumenWorks.Framework.IO.Csv.CsvReader csv = new LumenWorks.Framework.IO.Csv.CsvReader(new StreamReader(FinalPath), true))
                {

                    int FieldCount = csv.FieldCount;
                    string[] CsvHeaders = csv.GetFieldHeaders();
                    // Setting the headers here lets the import's catch block name a column even if
                    // the failure happens during this first pass.
                    Tempheaders = CsvHeaders;
                    while (csv.ReadNextRecord())
                    {
                        for (int Count = 0; Count < FieldCount; Count++)
                        {

                            if (CsvHeaders[Count].ToString().ToLower() == "partycode")
                            {

                                // Codes are collected as quoted, escaped SQL literals. The
                                // Contains check against the joined string drops repeats. Item and
                                // SKU codes are not checked for repeats.
                                if (!PartyIds.Contains(QuoteSqlValue(Convert.ToString(csv[Count]))))
                                {
                                    PartyIds = PartyIds + "," + QuoteSqlValue(Convert.ToString(csv[Count]));

                                }
                            }
                            // Branch codes are collected without their party. The query therefore
                            // returns every branch with those codes, and the row loop narrows the
                            // matches by party id.
                            if (CsvHeaders[Count].ToString().ToLower() == "partybranchcode" || CsvHeaders[Count].ToString().ToLower() == "ptbrcode")
                            {

                                if (!PartyBranchids.Contains(QuoteSqlValue(Convert.ToString(csv[Count]))))
                                {
                                    PartyBranchids = PartyBranchids + "," + QuoteSqlValue(Convert.ToString(csv[Count]));
                                }
                            }
                            if (CsvHeaders[Count].ToString().ToLower() == "type")
                            {

                                if (!BizTypeIds.Contains(QuoteSqlValue(Convert.ToString(csv[Count]))))
                                {
                                    BizTypeIds = BizTypeIds + "," + QuoteSqlValue(Convert.ToString(csv[Count]));
                                }
                            }
                            if (CsvHeaders[Count].ToString().ToLower() == "storecode")
                            {

                                if (!StoreIds.Contains(QuoteSqlValue(Convert.ToString(csv[Count]))))
                                {
                                    StoreIds = StoreIds + "," + QuoteSqlValue(Convert.ToString(csv[Count]));
                                }
                            }
                            // Destination store codes go into the same list as source store codes,
                            // so one query caches both.
                            if (CsvHeaders[Count].ToString().ToLower() == "tostorecode" || CsvHeaders[Count].ToString().ToLower() == "tstorecode")
                            {

                                if (!StoreIds.Contains(QuoteSqlValue(Convert.ToString(csv[Count]))))
                                {
                                    StoreIds = StoreIds + "," + QuoteSqlValue(Convert.ToString(csv[Count]));
                                }
                            }
                            if (CsvHeaders[Count].ToString().ToLower() == "taxtype")
                            {

                                if (!TaxTypeIds.Contains(QuoteSqlValue(Convert.ToString(csv[Count]))))
                                {
                                    TaxTypeIds = TaxTypeIds + "," + QuoteSqlValue(Convert.ToString(csv[Count]));
                                }
                            }

                            if (CsvHeaders[Count].ToString().ToLower() == "itemcode")
                            {

                                ItemIds = ItemIds + "," + QuoteSqlValue(Convert.ToString(csv[Count]));
                            }
                            if (CsvHeaders[Count].ToString().ToLower() == "skucode")
                            {

                                SKUIds = SKUIds + "," + QuoteSqlValue(Convert.ToString(csv[Count]));
                            }

                        }
                    }

                }
                string  Query4 = "select PARTYID as PartyId,Partycode as PartyCode from Mparty where Partycode in(" + PartyIds + ")";
                PartyDTOs = GenericLazy.ExceuteSelectQuery<PartyDTO>(Query4, LoginDTO);
                string Query5 = "select PARTYBRANCHID as PartyBranchId,PARTYBRANCHCODE as PartyBranchCode,a.CurrencyId as CurrencyId,b.PARTYID as PartyBranchPartyId,b.PARTYCODE as PartyBranchPartyCode from MPARTYBRANCH a, MPARTY b where a.PARTYID=b.PARTYID and PARTYBRANCHCODE in(" + PartyBranchids + ")";
                PartyBranchDTOs = GenericLazy.ExceuteSelectQuery<PartyBranchDTO>(Query5, LoginDTO);
                // Types are fetched by code only, across all OUs and periods. The row loop then
                // filters them by work OU and period.
                string Query6 = "select a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,a.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode,a.OUID as OrganizationUnitId,a.PERIODID as PeriodId,a.OTHERCHARGEID as OtherChargeId,a.ADDITIONALCHARGEID as AdditionalChargeId,a.IsBatchCreationPossible as TempIsBatchCreationPossible,a.StockPostType as TempStockPostType,a.ISMOVEMENTTYPE as TempIsMovementType, b.INPUTPOSTTYPE as TempClassInputPostType,b.OUTPUTPOSTTYPE as TempClassOutputPostType, b.STOCKPOSTTYPE as TempClassStockPostType,a.ACCOUNTPOSTTYPE as TempAccpostType,b.fromaddress as TempFromAddress,b.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId   from MBIZTRANSACTIONTYPE a,MBIZTRANSACTIONCLASS b  where 1=1 and a.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID and a.BIZTransactionTypeCode in(" + BizTypeIds + ")";
                BIZTransactionTypeDTOs = GenericLazy.ExceuteSelectQuery<BIZTransactionTypeDTO>(Query6, LoginDTO);
                string Query7 = "select STOREID as StoreId,storecode as StoreCode from MSTORE where StoreCode in(" + StoreIds + ")";
                StoreDTOs = GenericLazy.ExceuteSelectQuery<StoreDTO>(Query7, LoginDTO);
                string Query8 = "select TRANSACTIONTYPEID as TransactionTypeId,TRANSACTIONTYPECODE  as TransactionTypeCode from MTRANSACTIONTYPE where TRANSACTIONTYPECODE in(" + TaxTypeIds + ")";
                TransactionTypeDTOs = GenericLazy.ExceuteSelectQuery<TransactionTypeDTO>(Query8, LoginDTO);
                string Query9 = "select ItemId as ItemId,itemcode as ItemCode,ISBATCHSTOCK as TempIsBatchStock,ISUNIQUEBATCH as TempIsUniqueBatch, ISSTOCKPOSTING as TempIsStockPosting  from mitem where itemcode in(" + ItemIds + ")";
                ItemDTOs = GenericLazy.ExceuteSelectQuery<ItemDTO>(Query9, LoginDTO);
                string Query10 = "select SkuId as SKUId,SkuCode as SKUCode from MSKU where SKUCODE in(" + SKUIds + ")";
                SKUDTOs = GenericLazy.ExceuteSelectQuery<SKUDTO>(Query10, LoginDTO);
                string Templineids = "-1";
                for (int i = 0; i < BIZTransactionTypeDTOs.Count; i++)
                {
                    // Charge ids are compared against the item code list, not against Templineids,
                    // so repeated charge ids can enter the IN list.
                    if (!ItemIds.Contains(Convert.ToString(BIZTransactionTypeDTOs[i].OtherChargeId)))
                    {
                        Templineids = Templineids + "," + BIZTransactionTypeDTOs[i].OtherChargeId;
                    }

                }
                for (int i = 0; i < BIZTransactionTypeDTOs.Count; i++)
                {
                    if (!ItemIds.Contains(Convert.ToString(BIZTransactionTypeDTOs[i].AdditionalChargeId)))
                    {
                        Templineids = Templineids + "," + BIZTransactionTypeDTOs[i].AdditionalChargeId;
                    }
                }
                // An NHibernate HQL query over the Charge entity. It loads the full templates,
                // including their detail lines, for the header and detail charge ids of the cached
                // types.
                String Query11 = "Select charge " + " from " + "Charge charge" + " where 1=1 " + " and charge.Id in(" + Templineids + ")";
                IList<Charge> ChargesCol = GenericLazy.GetGenericCriteriaLoadQuery<Charge>(Query11, LoginDTO);
                for (int i = 0; i < ChargesCol.Count; i++)
                {
                    // Templates are stored as DTOs and converted back into Charge objects whenever
                    // a row needs them.
                    ChargeDTO ChargeDTO = CommonFunctionDAL.GenericConversionPocoToDToFast<ChargeDTO>(ChargesCol[i]);
                    // This list is appended to rather than replaced, unlike the other caches. On a
                    // reused instance it keeps templates from earlier imports, and lookups by id
                    // take the first match.
                    ChargeDTOs.Add(ChargeDTO);
                }

                // Sorted newest first; the charge methods depend on this order to take the latest
                // applicable rate.
                string Query12 = "select \r\n             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate \r\n             from \r\n             MEXCHANGE exchange \r\n              order by exchange.ExchangeDate desc \r\n";
                // The whole exchange table is loaded. The charge builders filter it by base
                // currency, currency and date.
                ExchangeDTOs = GenericLazy.ExceuteSelectQuery<ExchangeDTO>(Query12, LoginDTO);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Collects the distinct batch numbers of all lines, quoted with QuoteSqlValue, and returns
        /// the TLOT rows whose lot numbers match. A line without a batch number adds the literal
        /// '', which only matches a lot with an empty number.
        /// </summary>
        public List<LotDTO> FindDistinctLot(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDalBatch)

        {
            try
            {
                String TempBatchIds = "'NONE'";
                for (int i = 0; i < MMHeadDTOs.Count; i++)
                {
                    for (int j = 0; j < MMHeadDTOs[i].MMDetailArray.Count; j++)
                    {
                        // The repeat check looks for the whole quoted value inside the growing
                        // list. Because of the surrounding quotes, 'A1' is not mistaken for part
                        // of 'XA1'.
                        if (!TempBatchIds.Contains(QuoteSqlValue(Convert.ToString(MMHeadDTOs[i].MMDetailArray[j].MMDetailBatchNumber))))
                        {
                            TempBatchIds = TempBatchIds + "," + QuoteSqlValue(Convert.ToString(MMHeadDTOs[i].MMDetailArray[j].MMDetailBatchNumber));
                        }

                    }
                }
                return GenericDalBatch.ExceuteSelectQuery<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber from TLOT where LOTNUMBER in(" + TempBatchIds + ")", LoginDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wraps the value in single quotes and doubles any embedded quotes; for example O'Neil
        /// becomes 'O''Neil'. Null becomes ''.
        /// </summary>
        private static string QuoteSqlValue(string Value)
        {
            // Doubling quotes is the standard escape for a SQL string literal. The result can then
            // be placed directly inside an IN list or an equality test.
            return "'" + (Value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Both paths are made absolute before the prefix check, so ".." segments cannot get
        /// outside BaseFolder.
        /// </summary>
        private static string ResolveAttachmentPath(string BaseFolder, string FileName)
        {
            // The base folder ends in "/", so its full path keeps a trailing separator. For
            // example, ".../AttachmentFolder2/x.csv" does not start with ".../AttachmentFolder/"
            // and is rejected.
            string BaseFull = Path.GetFullPath(BaseFolder);
            string FileFull = Path.GetFullPath(BaseFolder + FileName);
            if (!FileFull.StartsWith(BaseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new MethodNotAllowedException("Import file must be located in the attachment folder");
            }
            // The joined, unnormalised path is returned, not FileFull. The check above has already
            // established that it points inside the folder.
            return BaseFolder + FileName;
        }

        /// <summary>
        /// A session used only by MMHeadCsvAsynch to save event-log entries. It is separate from
        /// GenericLazy, which the import uses.
        /// </summary>
        IGenericLazyLoadingFrameDAL GenericDal = null;

        /// <summary>
        /// Builds the event-log DTOs that MMHeadCsvAsynch saves for success and for failure.
        /// </summary>
        Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO Fill = new Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.FillFrameDLLEventLogDTO();
        private LoggingDTO LoggingDTO = new LoggingDTO();
        Evrenia.FrameworkDAL.CustomCode.ServiceHandler.ServiceHandler ServiceHandler = new Evrenia.FrameworkDAL.CustomCode.ServiceHandler.ServiceHandler();
        /// <summary>
        /// Shared with the catch block of MMHeadCsvImport, together with ColumnNumber and
        /// RowNumber, to turn a conversion error into a column and row message.
        /// </summary>
        string[] Tempheaders = null;
        int ColumnNumber = 0;
        /// <summary>
        /// Like the other caches below, this list is replaced by DefineCacheForonlyOneTransaction
        /// at the start of every import and searched in memory for each row.
        /// </summary>
        List<OrganizationUnitDTO> OrganizationUnitDTOs = new List<OrganizationUnitDTO>();
        List<OULevelSettingDTO> OULevelSettingDTOs = new List<OULevelSettingDTO>();
        List<PeriodDTO> PeriodDTOs = new List<PeriodDTO>();
        List<PartyDTO> PartyDTOs = new List<PartyDTO>();
        List<PartyBranchDTO> PartyBranchDTOs = new List<PartyBranchDTO>();
        List<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = new List<BIZTransactionTypeDTO>();
        List<StoreDTO> StoreDTOs = new List<StoreDTO>();
        List<TransactionTypeDTO> TransactionTypeDTOs = new List<TransactionTypeDTO>();
        List<ItemDTO> ItemDTOs = new List<ItemDTO>();
        /// <summary>
        /// Holds only SKUs whose codes appear in the file. Unknown codes give SKUId -1 rather than
        /// an error.
        /// </summary>
        List<SKUDTO> SKUDTOs = new List<SKUDTO>();
        List<ChargeDTO> ChargeDTOs = new List<ChargeDTO>();
        /// <summary>
        /// Kept newest first by the load query. The charge builders rely on that order when they
        /// take the first rate on or before the document date.
        /// </summary>
        List<ExchangeDTO> ExchangeDTOs = new List<ExchangeDTO>();
        /// <summary>
        /// Set to 1 before the data rows and incremented once per record. It therefore counts the
        /// header line, and a value reported in an error matches the line's position in the file.
        /// </summary>
        int RowNumber = 0;

    }
}
