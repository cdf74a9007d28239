/*
 * Imports a branch-transfer CSV file as MM head documents. The starter checks the file and queues
 * a background run of MMHeadBranchTannsferCsvAsynch. That run calls MMHeadBranchTransferCsvImport,
 * then copies files, records an event and mails the log folder. The import opens a status row,
 * loads the file into a per-run staging table and fills in ids with set-based SQL for SQL Server
 * or Oracle. It then runs lock validations and pairs each staged row with the same file record to
 * build headers, detail lines and charges. Documents grouped by branch pair are merged, totalled
 * and saved one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Lock;
using TalraVia.CustomCode;
using TalraVia.CustomCode.MMHead;
using TalraVia.Poco;
using TalraVia.CustomCode.BranchTransfer;
using TalraVia.DTO.BranchTransfer;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Charge;
using Evrenia.FrameworkDAL.DTO.Login;
using Oracle.DataAccess.Client;
using System.Threading;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.DTO.Currency;
using System.Text;
using System.IO.Compression;
using TalraVia.DTO.Item;
using TalraVia.CustomCode.Item;
using AsyncFunc;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.MMHeadImport
{
    using Charge = TalraVia.Poco.Charge;
    /// <summary>
    /// The instance fields at the end hold the lists that one import fills and reads: staged rows,
    /// business types, items, charges and exchange rates. The charge helpers take charge
    /// definitions and rates from these lists instead of querying the database for each row, so
    /// DefineCacheForonlyOneTransaction must run before the row loop that calls them.
    /// </summary>
    public class MMHeadImportBranchTransferDump
    {

        /// <summary>
        /// This returns true once the background import has started. Errors after that point reach
        /// only the log, the event log and the mail.
        /// </summary>
        public bool MMHeadBranchTransferAsynchImport(string FileName, int IsSkip, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // FilePath is the LogPath setting plus "/AttachmentFolder/". The background run and
            // SaveBranchTransferDTOBased build the same folder, so a file placed there by one is
            // found by the others under its bare name.
            string FilePath = "";
            ICommonFunctionFrameDAL GenericDAL = new CommonFunctionFrameDAL();
            try
            {
                // The DTO carries everything the background body needs, because that body runs
                // after this method has returned. FileName and ImportFileNames get the same value.
                // ImportFileNames is the one written into the MIMPORTSTATUS row, and IsSkip is
                // passed through to the save loop.
                MMHeadAsyncImportDTO MMHeadAsyncImportDTO = new MMHeadAsyncImportDTO();
                MMHeadAsyncImportDTO.FileName = FileName;
                MMHeadAsyncImportDTO.LoginDTO = LoginDTO;
                MMHeadAsyncImportDTO.ImportFileNames = FileName;
                MMHeadAsyncImportDTO.IsSkip = IsSkip;
                FilePath = GenericDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // The file name is checked so that it cannot leave the attachment folder, and the
                // file must exist before any background work is queued.
                var SourceFile = ResolveInFolder(FilePath, FileName);

                if (!File.Exists(SourceFile))
                {
                    throw new MethodNotAllowedException("File No found in Path>>" + SourceFile);
                }
                // AsyncFunc wraps MMHeadBranchTannsferCsvAsynch with the DTO as input and the log
                // folder string as result. The Completed handler is attached before InvokeAsync,
                // so it is already in place when the run ends.
                var fso = new AsyncFunc<MMHeadAsyncImportDTO, string>(MMHeadBranchTannsferCsvAsynch);
                fso.Completed += new AsyncFuncCompletedEventHandler<string>(getresultMMHeadBranchTransfer_Completed);
                LoggingDTO.Write("Calling MMHead BranchTannsfer Import Event Asynchronously");
                fso.InvokeAsync(MMHeadAsyncImportDTO);
                LoggingDTO.Write("Called MMHead BranchTannsfer Import Event Asynchronously");
                return true;
            }
            catch (Exception e)
            {
                // Errors thrown before InvokeAsync, such as a name rejected by ResolveInFolder or
                // a missing file, reach the caller here, because nothing has been queued yet.
                throw e;
            }
            finally
            {
                // Clearing these locals does not affect the queued run, which works only from the
                // DTO passed to InvokeAsync.
                FilePath = "";
                GenericDAL = null;
            }
        }
        /// <summary>
        /// This runs when the background import ends. An error is logged here and not rethrown to
        /// the caller of MMHeadBranchTransferAsynchImport.
        /// </summary>
        private void getresultMMHeadBranchTransfer_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            try
            {
                // The three outcomes are checked in order. An error is logged at Error level with
                // its message only, a cancel is logged as a plain line, and anything else counts
                // as finished. The result string, the log folder, is not read here.
                if (e.Error != null)
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                else if (e.Cancelled)
                    LoggingDTO.Write("MMHead Import Cancelled");
                else
                {
                    LoggingDTO.Write("MMHead Import  Finsihed>>");
                }
            }
            catch (Exception Ex)
            {
                // If writing the log itself fails, the message is written once more and the
                // exception is rethrown from the completion handler.
                LoggingDTO.Write(Ex.Message);
                throw Ex;
            }
        }
        /// <summary>
        /// This is the background body. It runs the import, copies the source file into the log
        /// folder, writes an event log entry and mails the log folder.
        /// </summary>
        public string MMHeadBranchTannsferCsvAsynch(TalraVia.DTO.MMHead.MMHeadAsyncImportDTO MMHeadAsyncImportDTO)
        {
            string path = "";
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            // FillEvent builds the event log DTOs for both the success record and the failure
            // record below. GenericDal supplies config reads, DTO conversion, file reading and
            // mail.
            IFillFrameDLLEventLogDTO FillEvent = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL GenericDal = new CommonFunctionFrameDAL();
            // The return value is discarded. The call is made for its check, which throws before
            // any import work starts if the stored name resolves outside the attachment folder.
            ResolveInFolder(GenericDal.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/", MMHeadAsyncImportDTO.FileName);
            try
            {
                path = GenericDal.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // IsValidationRequired is set to 1 on the LoginDTO that the import and its save
                // calls receive, before the import starts.
                MMHeadAsyncImportDTO.LoginDTO.IsValidationRequired = 1;
                // The import runs synchronously on this background thread and returns its GUID log
                // folder. If it throws, the copy, the success event and the mail below are
                // skipped, and control goes to the catch.
                string LogFolderPath = MMHeadBranchTransferCsvImport(MMHeadAsyncImportDTO.FileName, MMHeadAsyncImportDTO.IsSkip, MMHeadAsyncImportDTO.ImportFileNames, MMHeadAsyncImportDTO.LoginDTO);
                if (LogFolderPath != "")
                {
                    // The source file is copied into the log folder so that the mail, which takes
                    // that folder, includes it.
                    System.IO.File.Copy(ResolveInFolder(path, MMHeadAsyncImportDTO.FileName), ResolveInFolder(LogFolderPath, MMHeadAsyncImportDTO.FileName), true);
                    if (MMHeadAsyncImportDTO.SecondFileName != "")
                    {
                        System.IO.File.Copy(ResolveInFolder(path, MMHeadAsyncImportDTO.SecondFileName), ResolveInFolder(LogFolderPath, MMHeadAsyncImportDTO.SecondFileName), true);
                    }
                }

                // This session is opened with both flags false, unlike the true, false sessions
                // used inside the import. It exists only to store the success event.
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                // The success event is saved whenever the import returned, even if some documents
                // failed to save. Per-document failures show up only in the mail subject chosen
                // below.
                EventLogDTO EventLogDTO = FillEvent.FillEventLog("MMHead BranchTannsfer Import Completed Successfully..", "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead BranchTannsfer Import Completed with Please check attached log", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                EventLog EventLog = GenericDal.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazy.SaveWithoutEvent<EventLog>(EventLog, MMHeadAsyncImportDTO.LoginDTO);
                GenericLazy.Commit();
                if (LogFolderPath != "")
                {
                    // IMPORT.txt is written at the very end of the import, so reading it here
                    // depends on the import having finished its save loop.
                    string text1 = GenericDal.GetStringFromFile(LogFolderPath + "\\IMPORT.txt");
                    // The mail subject and event type depend on whether any document failed. A
                    // failure is detected only by the text written to IMPORT.txt.
                    if (text1.Contains("Record not saved for "))
                        GenericDal.GenerateMail(MMHeadAsyncImportDTO.LoginDTO, "MMHead BranchTannsfer Import Error............", -1399999499, null, "Hi\r\nPFA", LogFolderPath, "");
                    else
                        GenericDal.GenerateMail(MMHeadAsyncImportDTO.LoginDTO, "MMHead BranchTannsfer Import Finished", -1399999670, null, "Hi\r\nPFA", LogFolderPath, "");
                }
                // The log folder path becomes the run's result string, which the completion
                // handler receives.
                return LogFolderPath;
            }
            catch (Exception Ex)
            {
                // The work is rolled back, then the failure is recorded in a fresh session so the
                // event entry is kept even though the import failed.
                if (GenericLazy != null)
                {
                    // GenericLazy is set only once the success session has been opened. If the
                    // import itself threw, it is still null here and there is nothing to roll
                    // back.
                    GenericLazy.Rollback();
                }
                try
                {
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                    EventLogDTO EventLogDTO = new EventLogDTO();
                    // When the exception has an inner exception, that inner message is recorded
                    // instead of the outer one. The two event texts differ only in which message
                    // they carry.
                    if (Ex.InnerException != null)
                        EventLogDTO = FillEvent.FillEventLog("MMHead BranchTannsfer Import failed to complete  due to " + Ex.InnerException.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", " MMHead BranchTannsfer Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    else
                        EventLogDTO = FillEvent.FillEventLog("MMHead BranchTannsfer Import failed to complete  due to " + Ex.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead BranchTannsfer Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);

                    EventLog EventLog = GenericDal.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                    GenericLazy.SaveWithoutEvent<EventLog>(EventLog, MMHeadAsyncImportDTO.LoginDTO);

                    GenericLazy.Commit();
                }
                catch (Exception)
                {
                    // A failure while recording the failure is rolled back and then swallowed, so
                    // the error mail and the rethrow below still happen.
                    if (GenericLazy != null)
                    {
                        GenericLazy.Rollback();
                    }
                }
                // The error mail receives the attachment folder and the source file name, because
                // a failed import hands back no log folder to attach.
                GenerateMailError(MMHeadAsyncImportDTO.LoginDTO, "MMHead BranchTannsfer Import failed to complete", -1399999499, Ex, path, MMHeadAsyncImportDTO.FileName);
                // The exception leaves the background body, so the run ends with an error that the
                // completion handler sees in e.Error.
                throw Ex;
            }
            finally
            {
                FillEvent = null;
                GenericDal = null;
            }
        }
        /// <summary>
        /// This stages the file, enriches and validates it, groups the rows into documents and
        /// saves them. It returns the log folder, which holds MMheadValidation.txt, Timing.txt and
        /// IMPORT.txt.
        /// </summary>
        public string MMHeadBranchTransferCsvImport(string FileName, int IsSkip, string FileNames, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // Two session variables are used. GenericDAL handles MIMPORTSTATUS updates, and
            // GenericLazy handles staging, enrichment, validation and loading. The catch rolls
            // back whichever one has been set.
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            // LogDAL writes MMheadValidation.txt and Timing.txt. ShuttleConnection runs raw
            // statements outside the NHibernate sessions: the status insert, schema reads, the
            // imported-document counter and the final DROPs.
            ILogFrameDAL LogDAL = new LogFrameDAL();
            ApplicationConnection ShuttleConnection = new ApplicationConnection();
            // NewId stays empty until the staging table is named. The finally block checks it
            // before issuing a DROP.
            string NewId = "";
            // Eventid receives the MIMPORTSTATUS id. It is pasted as text into every later status
            // update, including the one in the finally block.
            int Eventid = 0;
            Evrenia.MMBLL.MMHead.IMMHeadBLL MMHeadBLL = new Evrenia.MMBLL.MMHead.MMHeadBLL();
            ICommonFunctionFrameDAL com = new CommonFunctionFrameDAL();
            string path = "";
            string LogFolderPath = "";
            Evrenia.MMBLL.MMHeadImport.MMHeadImportusingDump MMHeadImportusingDump = new Evrenia.MMBLL.MMHeadImport.MMHeadImportusingDump();
            // This flag becomes true only after the Oracle MPRICELIST copy has been created, so
            // the finally block drops that table only when it exists.
            bool IsPriceListCreated = false;
            try
            {

                // The first stopwatch span runs from here to the end of validation and is logged
                // as DumpToValidation in Timing.txt.
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                stopWatch.Start();
                LoginDTO.IsTransactionBeginRequired = 2;
                // The mutex is static, so imports in this process run one at a time. It is
                // released in the finally block, on the same thread that acquired it, as Mutex
                // requires.
                _sessionMutex.WaitOne();
                // The name is resolved here as well, so a direct call to this public method gets
                // the same folder check as the starter.
                path = com.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";

                string SourceToPath = ResolveInFolder(path, FileName);
                // MMHeadDTODocument is the lookup pool for finding a document by number.
                // AssignMMHeadDTOs lists the same header objects in first-seen order, and only
                // that list is merged, totalled and saved.
                List<MMHeadDTO> MMHeadDTODocument = new List<MMHeadDTO>();
                List<MMHeadDTO> AssignMMHeadDTOs = new List<MMHeadDTO>();
                string QueryIs = "";

                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    // SQL Server returns the new IMPORTSTATUSID through OUTPUT; Oracle returns it
                    // through RETURNING ... INTO. Eventid depends on this id for every later
                    // status update.
                    QueryIs = "insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,\r\nTOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)\r\nOutput Inserted.IMPORTSTATUSID values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,getdate(),:tenantid)";
                }
                else
                {
                    QueryIs = "insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,\r\nTOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)\r\nvalues(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,sysdate,:tenantid)  RETURNING IMPORTSTATUSID INTO :id";
                }
                // The parameters are replaced by text substitution in the query. importtype and
                // importfilename sit inside quotes, while the other values are pasted as bare
                // numbers.
                string[] Param = new string[] { "ouid", "entityid", "ispreprocess", "importtype", "importsubtypeid", "importfilename", "userid", "tenantid" };
                // ChangedByNamedParam pastes values into the SQL text, and the file name sits
                // inside quotes there. Each single quote is doubled so that a name containing a
                // quote still yields a valid literal.
                string SafeFileNames = FileNames == null ? null : FileNames.Replace("'", "''");
                // The values line up with Param by position: OU, entity id, preprocess flag,
                // import type, subtype, file name, user and tenant.
                Object[] Value = new Object[] { LoginDTO.WorkOUId, -1899997952, 1, 0, 0, SafeFileNames, LoginDTO.UserId, LoginDTO.ClientId };
                QueryIs = com.ChangedByNamedParam(QueryIs, Param, Value);


                // The insert runs on its own connection and returns the new id straight away,
                // before any staging work. A failure later in the run therefore still leaves a
                // status row to update.
                Eventid = ShuttleConnection.ExecutequeryForEventLog(QueryIs, LoginDTO);

                // The start time is written and committed separately from everything that follows,
                // so it stays recorded even if the run fails later.
                QueryIs = "UPDATE MIMPORTSTATUS set STARTDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                QueryIs = QueryIs.Replace(":importstatusid", Eventid.ToString());
                GenericDAL.ExceuteQuery(QueryIs, LoginDTO, null);
                GenericDAL.Commit();
                // The dashes are removed so that the GUID can form part of a table name.
                NewId = System.Guid.NewGuid().ToString();
                // For example, a GUID of the form 8-4-4-4-12 hex digits becomes 32 hex digits.
                // DUMPBRANCHTRANSFER followed by those digits is then a valid table name.
                NewId = NewId.Replace("-", "");

                // Param1 and Value1 feed every later query. tableid names the staging table, ouid
                // is the working OU and preiodid the work period. The values are captured now,
                // before the row loop overwrites LoginDTO.WorkOUId, so validations see the
                // original OU.
                string[] Param1 = new string[] { "tableid", "ouid", "preiodid" };
                Object[] Value1 = new Object[] { NewId, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                string Query = "";
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    // The WHERE 1<>1 condition copies the column layout of DUMPBRANCHTRANSFER into
                    // a new empty table. The name is suffixed with a dash-free GUID so that each
                    // run gets its own table.
                    Query = @"SELECT * INTO DUMPBRANCHTRANSFER:tableid from DUMPBRANCHTRANSFER where 1<>1";
                }
                else
                {
                    Query = @"CREATE TABLE  DUMPBRANCHTRANSFER:tableid AS SELECT * FROM DUMPBRANCHTRANSFER where 1<>1";
                }
                Query = com.ChangedByNamedParam(Query, Param1, Value1);
                // The empty table is created and committed before loading, because the bulk copy
                // opens its own connection and needs the table to exist already.
                GenericLazy.ExceuteQuery(Query, LoginDTO, null);
                GenericLazy.Commit();

                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    // Each loader reads the file again with its own reader and writes one staging
                    // row per record. The loader depends on the database type, because the Oracle
                    // copy has to get an identity ID first.
                    DumpFileNew(SourceToPath, FileName, LoginDTO, NewId);
                }
                else
                {
                    DumpFileNewOracle(SourceToPath, FileName, LoginDTO, NewId);
                }

                string Query1 = "";

                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {

                    Query1 = "";
                    Query1 = "";
                    // Each step below opens a new session, runs one statement and commits it. A
                    // later step can therefore read what an earlier one wrote, and work done
                    // before a failure stays committed in the staging table.
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Oracle has no UPDATE ... FROM, so each lookup is written as a MERGE. The
                    // order matters: from/to OU first, then party and party branch (keyed on
                    // TOOUID), business type (keyed on FROMOUID), tax type (needs PARTYBRANCHID
                    // and BIZTRANSACTIONTYPEID), item, SKU, default SKU (needs ITEMID), account
                    // (needs ITEMID and TAXTRANSACTIONTYPEID), and rate (needs FROMOUID, ITEMID
                    // and SKUID).
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MORGANIZATIONUNIT) b
            ON(     a.FROMBRANCH = b.ORGANIZATIONUNITCODE) 
            when matched then  
            update   set   A.FROMOUID=B.oUID ,A.FROMOUCURRENCYID=b.CURRENCYid  
";
                    // Only :tableid appears in this statement, so the substitution here just names
                    // the staging table.
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MORGANIZATIONUNIT) b
            ON(     a.TOBRANCH = b.ORGANIZATIONUNITCODE) 
            when matched then  
            update   set   A.TOOUID=B.oUID ,A.TOOUCURRENCYID=b.CURRENCYid  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // This step reads TOOUID, so it must run after the to-branch merge. A row
                    // whose TOBRANCH matched no OU code is not updated.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MOULEVELSETTING) b
            ON(     a.TOOUID = b.OUID) 
            when matched then  
            update   set   A.PARTYID=B.PARTYID  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Both the party branch and its currency come from the receiving OU's
                    // settings. PARTYBRANCHCURRENCYID later chooses the exchange rate for the
                    // charge lines.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT MOULEVELSETTING.OUID,MPARTYBRANCH.PARTYBRANCHID,MPARTYBRANCH.CURRENCYID from MOULEVELSETTING,MPARTYBRANCH WHERE MOULEVELSETTING.PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID ) b
            ON(     a.TOOUID = b.OUID) 
            when matched then  
            update   set   A.PARTYBRANCHID=B.PARTYBRANCHID,PARTYBRANCHCURRENCYID=B.CURRENCYID  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // :preiodid limits the business transaction type to the work period captured
                    // in Value1. If the sending OU has no such type in that period, its rows are
                    // not updated, and the tax step that follows finds no match for them.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
                (

                SELECT MOULEVELSETTING.OUID,MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,MBIZTRANSACTIONTYPE.OTHERCHARGEID,MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID,MBIZTRANSACTIONTYPE.ISBATCHCREATIONPOSSIBLE,
                MBIZTRANSACTIONTYPE.ISMOVEMENTTYPE,MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE,MBIZTRANSACTIONCLASS.INPUTPOSTTYPE,MBIZTRANSACTIONCLASS.OUTPUTPOSTTYPE,MBIZTRANSACTIONCLASS.STOCKPOSTTYPE,MBIZTRANSACTIONCLASS.FROMADDRESS,MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID,MBIZTRANSACTIONTYPE.STOREID
                    FROM   MOULEVELSETTING , MBIZTRANSACTIONTYPE ,
                        MBIZTRANSACTIONCLASS 
                WHERE  MOULEVELSETTING.BRANCHTRANSFERINDENTBIZTRANSACTIONID = MBIZTRANSACTIONTYPE.BIZTRANSACTIONID 
                and    MOULEVELSETTING.OUID = MBIZTRANSACTIONTYPE.OUID 
                and   MBIZTRANSACTIONTYPE.PERIODID =:preiodid
                and   MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID =MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID 

                ) b
                ON(     a.FROMOUID = b.OUID) 
                when matched then  
                update   set   A.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID 
                ,A.OTHERCHARGEID=b.OTHERCHARGEID 
                ,A.ADDITIONALCHARGEID=b.ADDITIONALCHARGEID 
                ,A.ISBATCHCREATIONPOSSIBLE=b.ISBATCHCREATIONPOSSIBLE 
                ,A.ISMOVEMENTTYPE=b.ISMOVEMENTTYPE 
                ,A.ACCOUNTPOSTTYPE=b.ACCOUNTPOSTTYPE 
                ,A.CLASSINPUTPOSTTYPE=b.INPUTPOSTTYPE 
                ,A.CLASSOUTPUTPOSTTYPE=b.OUTPUTPOSTTYPE 
                ,A.CLASSSTOCKPOSTTYPE=b.STOCKPOSTTYPE 
                ,A.CLASSSFROMADDRESS=b.FROMADDRESS 
                ,A.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID,STOREID= B.STOREID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The tax type needs both the row's party branch and its business type. The
                    // tax type detail whose class matches the business type's class supplies the
                    // duty transaction type.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (
                SELECT     MPARTYBRANCH.PARTYBRANCHID,MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,MPARTYTAXTYPEDETAIL.DUTYTRANSACTIONTYPEID from 
                MPARTYBRANCH,MPARTYTAXTYPE,MPARTYTAXTYPEDETAIL,MBIZTRANSACTIONTYPE
                where  MPARTYBRANCH.TAXtYPEID = MPARTYTAXTYPE.PARTYTAXTYPEID 
                and  MPARTYTAXTYPE.PARTYTAXTYPEID = MPARTYTAXTYPEDETAIL.PARTYTAXTYPEID 
                and  MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID = MPARTYTAXTYPEDETAIL.BIZTRANSACTIONCLASSID  
            ) b
            ON(     a.PARTYBRANCHID = b.PARTYBRANCHID AND A.BIZTRANSACTIONTYPEID=b.BIZTRANSACTIONTYPEID) 
            when matched then  
            update   set   A.TAXTRANSACTIONTYPEID = b.DUTYTRANSACTIONTYPEID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The item flags and units copied here reach the detail line later. STOCKUOMID
                    // becomes the transaction unit, and ISSTOCKPOSTING becomes the stock posting
                    // flag.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
                (SELECT* from MITEM ) b
                ON(     a.itemcode = b.itemcode) 
                when matched then  
                update   set   A.ITEMID=B.ITEMID,A.ISBATCHSTOCK=B.ISBATCHSTOCK,A.ISUNIQUEBATCH=b.ISUNIQUEBATCH ,a.ISSTOCKPOSTING=b.ISSTOCKPOSTING,a.PURCHASEUOMID=b.PURCHASEUOMID,a.STOCKUOMID=b.STOCKUOMID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // A null or empty SKU code is matched as 'NONE'. Rows whose file value was
                    // blank were already given 'DEFAULTSKUCODE' at load time, and they are
                    // resolved by the default-SKU step that follows.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
                (SELECT* from msku ) b
                ON(  case when (a.SKUCODE is null or a.SKUCODE='') then 'NONE' else a.SKUCODE END  =b.SKUCODE) 
                when matched then  
                update   set   A.SKUID=B.SKUID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Rows loaded without a real SKU code take the item's default SKU. This step
                    // must run after ITEMID has been filled.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT* from MITEM ) b
            ON(   a.ITEMID =b.ITEMID and  a.SKUCODE='DEFAULTSKUCODE') 
            when matched then  
            update   set   A.SKUID=B.DEFAULTSKUID  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // SLNO numbers the rows by ID. GROUPID gives every distinct
                    // FROMBRANCH/TOBRANCH pair one number, shared by all rows of that pair. For
                    // example, rows (A,B), (A,C), (A,B) get GROUPID 1, 2, 1. GROUPID later becomes
                    // the document number, so each branch pair yields one document.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT ID,Row_number() OVER(ORDER BY id)SLNO, dense_rank() OVER( ORDER BY frombranch,tobranch asc) GROUPID FROM   DUMPBRANCHTRANSFER:tableid) b
            ON(A.ID=B.ID) 
            when matched then  
            update   set   A.SLNO =b.SLNO,A.GROUPID=b.GROUPID 
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The account column used depends on the transaction type's TYPE. Types 0 and
                    // 5 map to -1, so they only match an account whose id is -1. The row is
                    // matched on item and on the tax transaction type set earlier.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid xx using
		    ( 
		    select
				    a.TRANSACTIONTYPEID as TransactionTypeId,
				    C.ITEMID as ItemId,
			    CASE d.TYPE
			    when 0 then -1     --Transfer
			    when 1 then a.SALESACCOUNTID     --Sales
			    when 2 then a.PURCHASEACCOUNTID    --Purchase
			    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
			    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
			    when 5 then -1     --Others
			    when 6 then a.SALESACCOUNTID     --Jobwork
			    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
			    when 8 then a.PURCHASEACCOUNTID    --subcontract
			    when 9 then a.SALESACCOUNTID    --subcontract Return
			    end as AccountId,      
			    e.AccountCode as AccountCode      
				    from 
				    MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e
				    where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID
				    and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID
				    and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID
				    --and a.TRANSACTIONTYPEID in(:transactiontypeid)
				    and CASE d.TYPE
			    when 0 then -1     --Transfer
			    when 1 then a.SALESACCOUNTID     --Sales
			    when 2 then a.PURCHASEACCOUNTID    --Purchase
			    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
			    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
			    when 5 then -1     --Others
			    when 6 then a.SALESACCOUNTID     --Jobwork
			    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
			    when 8 then a.PURCHASEACCOUNTID    --subcontract
			    when 9 then a.SALESACCOUNTID    --subcontract Return
			    end=e.accountid
			    )SUB 
		    ON(xx.ITEMID=sub.itemid AND xx.TAXTRANSACTIONTYPEID=sub.TransactionTypeId ) 
		    when matched then  
		    update   set   xx.AccountiD =sub.ACCOUNTID,xx.ACCOUNTCODE=sub.ACCOUNTCODE   
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    // From this point the same lookups run again in the same order: OU, party,
                    // party branch, business type, tax type, item, SKU, numbering and account. The
                    // rate step follows them.
                    Query1 = "";
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MORGANIZATIONUNIT) b
            ON(     a.FROMBRANCH = b.ORGANIZATIONUNITCODE) 
            when matched then  
            update   set   A.FROMOUID=B.oUID ,A.FROMOUCURRENCYID=b.CURRENCYid  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MORGANIZATIONUNIT) b
            ON(     a.TOBRANCH = b.ORGANIZATIONUNITCODE) 
            when matched then  
            update   set   A.TOOUID=B.oUID ,A.TOOUCURRENCYID=b.CURRENCYid  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT * from MOULEVELSETTING) b
            ON(     a.TOOUID = b.OUID) 
            when matched then  
            update   set   A.PARTYID=B.PARTYID  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT MOULEVELSETTING.OUID,MPARTYBRANCH.PARTYBRANCHID,MPARTYBRANCH.CURRENCYID from MOULEVELSETTING,MPARTYBRANCH WHERE MOULEVELSETTING.PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID ) b
            ON(     a.TOOUID = b.OUID) 
            when matched then  
            update   set   A.PARTYBRANCHID=B.PARTYBRANCHID,PARTYBRANCHCURRENCYID=B.CURRENCYID  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
                (

                SELECT MOULEVELSETTING.OUID,MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,MBIZTRANSACTIONTYPE.OTHERCHARGEID,MBIZTRANSACTIONTYPE.ADDITIONALCHARGEID,MBIZTRANSACTIONTYPE.ISBATCHCREATIONPOSSIBLE,
                MBIZTRANSACTIONTYPE.ISMOVEMENTTYPE,MBIZTRANSACTIONTYPE.ACCOUNTPOSTTYPE,MBIZTRANSACTIONCLASS.INPUTPOSTTYPE,MBIZTRANSACTIONCLASS.OUTPUTPOSTTYPE,MBIZTRANSACTIONCLASS.STOCKPOSTTYPE,MBIZTRANSACTIONCLASS.FROMADDRESS,MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID,MBIZTRANSACTIONTYPE.STOREID
                    FROM   MOULEVELSETTING , MBIZTRANSACTIONTYPE ,
                        MBIZTRANSACTIONCLASS 
                WHERE  MOULEVELSETTING.BRANCHTRANSFERINDENTBIZTRANSACTIONID = MBIZTRANSACTIONTYPE.BIZTRANSACTIONID 
                and    MOULEVELSETTING.OUID = MBIZTRANSACTIONTYPE.OUID 
                and   MBIZTRANSACTIONTYPE.PERIODID =:preiodid
                and   MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID =MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID 

                ) b
                ON(     a.FROMOUID = b.OUID) 
                when matched then  
                update   set   A.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID 
                ,A.OTHERCHARGEID=b.OTHERCHARGEID 
                ,A.ADDITIONALCHARGEID=b.ADDITIONALCHARGEID 
                ,A.ISBATCHCREATIONPOSSIBLE=b.ISBATCHCREATIONPOSSIBLE 
                ,A.ISMOVEMENTTYPE=b.ISMOVEMENTTYPE 
                ,A.ACCOUNTPOSTTYPE=b.ACCOUNTPOSTTYPE 
                ,A.CLASSINPUTPOSTTYPE=b.INPUTPOSTTYPE 
                ,A.CLASSOUTPUTPOSTTYPE=b.OUTPUTPOSTTYPE 
                ,A.CLASSSTOCKPOSTTYPE=b.STOCKPOSTTYPE 
                ,A.CLASSSFROMADDRESS=b.FROMADDRESS 
                ,A.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID,STOREID= B.STOREID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (
                SELECT     MPARTYBRANCH.PARTYBRANCHID,MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID,MPARTYTAXTYPEDETAIL.DUTYTRANSACTIONTYPEID from 
                MPARTYBRANCH,MPARTYTAXTYPE,MPARTYTAXTYPEDETAIL,MBIZTRANSACTIONTYPE
                where  MPARTYBRANCH.TAXtYPEID = MPARTYTAXTYPE.PARTYTAXTYPEID 
                and  MPARTYTAXTYPE.PARTYTAXTYPEID = MPARTYTAXTYPEDETAIL.PARTYTAXTYPEID 
                and  MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID = MPARTYTAXTYPEDETAIL.BIZTRANSACTIONCLASSID  
            ) b
            ON(     a.PARTYBRANCHID = b.PARTYBRANCHID AND A.BIZTRANSACTIONTYPEID=b.BIZTRANSACTIONTYPEID) 
            when matched then  
            update   set   A.TAXTRANSACTIONTYPEID = b.DUTYTRANSACTIONTYPEID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
                (SELECT* from MITEM ) b
                ON(     a.itemcode = b.itemcode) 
                when matched then  
                update   set   A.ITEMID=B.ITEMID,A.ISBATCHSTOCK=B.ISBATCHSTOCK,A.ISUNIQUEBATCH=b.ISUNIQUEBATCH ,a.ISSTOCKPOSTING=b.ISSTOCKPOSTING,a.PURCHASEUOMID=b.PURCHASEUOMID,a.STOCKUOMID=b.STOCKUOMID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
                (SELECT* from msku ) b
                ON(  case when (a.SKUCODE is null or a.SKUCODE='') then 'NONE' else a.SKUCODE END  =b.SKUCODE) 
                when matched then  
                update   set   A.SKUID=B.SKUID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();


                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid a using
            (SELECT ID,Row_number() OVER(ORDER BY id)SLNO, dense_rank() OVER( ORDER BY frombranch,tobranch asc) GROUPID FROM   DUMPBRANCHTRANSFER:tableid) b
            ON(A.ID=B.ID) 
            when matched then  
            update   set   A.SLNO =b.SLNO,A.GROUPID=b.GROUPID 
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();


                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid xx using
		    ( 
		    select
				    a.TRANSACTIONTYPEID as TransactionTypeId,
				    C.ITEMID as ItemId,
			    CASE d.TYPE
			    when 0 then -1     --Transfer
			    when 1 then a.SALESACCOUNTID     --Sales
			    when 2 then a.PURCHASEACCOUNTID    --Purchase
			    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
			    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
			    when 5 then -1     --Others
			    when 6 then a.SALESACCOUNTID     --Jobwork
			    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
			    when 8 then a.PURCHASEACCOUNTID    --subcontract
			    when 9 then a.SALESACCOUNTID    --subcontract Return
			    end as AccountId,      
			    e.AccountCode as AccountCode      
				    from 
				    MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e
				    where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID
				    and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID
				    and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID
				    --and a.TRANSACTIONTYPEID in(:transactiontypeid)
				    and CASE d.TYPE
			    when 0 then -1     --Transfer
			    when 1 then a.SALESACCOUNTID     --Sales
			    when 2 then a.PURCHASEACCOUNTID    --Purchase
			    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
			    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
			    when 5 then -1     --Others
			    when 6 then a.SALESACCOUNTID     --Jobwork
			    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
			    when 8 then a.PURCHASEACCOUNTID    --subcontract
			    when 9 then a.SALESACCOUNTID    --subcontract Return
			    end=e.accountid
			    )SUB 
		    ON(xx.ITEMID=sub.itemid AND xx.TAXTRANSACTIONTYPEID=sub.TransactionTypeId ) 
		    when matched then  
		    update   set   xx.AccountiD =sub.ACCOUNTID,xx.ACCOUNTCODE=sub.ACCOUNTCODE   
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    // Unlike the SQL Server path, the rates are first written to a run-specific
                    // table, MPRICELIST plus NewId, and then merged into the staging rows.
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The rate is taken as MAX per item, SKU and OU so that the merge source has
                    // one row per key. An Oracle MERGE fails when several source rows match the
                    // same target row.
                    Query1 = @"CREATE TABLE MPRICELIST:tableid as  SELECT MAX(b.RATE) as RATE,
                       a.ITEMID,
                       a.SKUID,
                       a.OUID
                FROM   MPRICELIST a,
                       MPRICELISTDETAIL b,
                       MITEM c,
                       MPARTYPRICECATEGORYDETAIL d         
                WHERE  a.PRICELISTID = b.PRICELISTID
                       --and a.ITEMID=-1499999999
                       --and a.SKUID=-1499999788
                       --and a.OUID=-1500000000
                       AND a.ITEMID = c.ITEMID
                       AND a.EFFECTIVEFROM <= ':todaydate'
                       AND a.EFFECTIVETO >= ':todaydate'
                       AND c.PRICECATEGORYID = d.PRICECATEGORYID
                       AND b.PRICELISTTYPEID = d.SALESPRICELISTTYPEID     
                     group by  a.ITEMID,
                    a.SKUID,
                    a.OUID 
";
                    // The date is inserted as a dd-MMM-yyyy text literal, so the comparison with
                    // EFFECTIVEFROM and EFFECTIVETO depends on the database converting that
                    // literal to a date.
                    Query1 = Query1.Replace(":todaydate", System.DateTime.Now.ToString("dd-MMM-yyyy"));
                    // The date is replaced first and the table name after it, giving MPRICELIST
                    // followed by the run's GUID. That is the name the finally block drops.
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    // The flag is set right after the table is created and before the merge, so a
                    // failed merge still leads to the DROP.
                    IsPriceListCreated = true;
                    // The merge keys on FROMOUID, so each line gets the sending OU's price. A line
                    // with no price row keeps its staged RATE.
                    Query1 = @"merge into DUMPBRANCHTRANSFER:tableid xx using
            (   
                Select * from MPRICELIST:tableid
            )sub
            ON(xx.ITEMID=sub.itemid AND xx.skuid=sub.skuid and xx.FROMOUID=sub.ouid ) 
            when matched then  
            update   set   xx.RATE =sub.RATE  
";
                    Query1 = Query1.Replace(":todaydate", System.DateTime.Now.ToString("dd-MMM-yyyy"));
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                }
                else
                {
                    Query1 = "";
                    // The SQL Server steps are committed one at a time, as on Oracle, so each
                    // UPDATE sees the columns set by the ones before it.
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Same enrichment order as the Oracle branch, written as UPDATE ... FROM. Each
                    // later step reads columns that an earlier step filled. Rows with no match
                    // keep whatever the staging columns held.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET    FROMOUID = MORGANIZATIONUNIT.ouid, 
                FROMOUCURRENCYID = MORGANIZATIONUNIT.currencyid 
            FROM   MORGANIZATIONUNIT  
            WHERE  DUMPBRANCHTRANSFER:tableid.FROMBRANCH = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // TOOUID is filled from TOBRANCH in the same way. The party and party-branch
                    // updates below join on it.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET    TOOUID = MORGANIZATIONUNIT.ouid, 
                    TOOUCURRENCYID = MORGANIZATIONUNIT.currencyid 
            FROM   MORGANIZATIONUNIT  
            WHERE  DUMPBRANCHTRANSFER:tableid.TOBRANCH = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // A row whose TOOUID has no OU setting keeps its staged PARTYID. The header
                    // then gets that value as its party.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
           SET    PARTYID = MOULEVELSETTING.PARTYID 
           FROM   MOULEVELSETTING 
           WHERE  DUMPBRANCHTRANSFER:tableid.TOOUID = MOULEVELSETTING.OUID  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The party branch and its currency are set only when the OU setting names a
                    // party branch that exists in MPARTYBRANCH.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET    PARTYBRANCHID = MOULEVELSETTING.PARTYBRANCHID, 
                    PARTYBRANCHCURRENCYID = MPARTYBRANCH.CURRENCYID 
            FROM   MOULEVELSETTING,MPARTYBRANCH 
            WHERE  DUMPBRANCHTRANSFER:tableid.TOOUID = MOULEVELSETTING.OUID and MOULEVELSETTING.PARTYBRANCHID=MPARTYBRANCH.PARTYBRANCHID 
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The joins run from the row's FROMOUID, through the OU setting's
                    // branch-transfer indent business id, to that OU's business type for the work
                    // period and then to its class.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
           SET    BIZTRANSACTIONTYPEID = A.BIZTRANSACTIONTYPEID, 
                  OTHERCHARGEID = A.OTHERCHARGEID, 
                  ADDITIONALCHARGEID = A.ADDITIONALCHARGEID, 
                  ISBATCHCREATIONPOSSIBLE = A.ISBATCHCREATIONPOSSIBLE, 
                  ISMOVEMENTTYPE = A.ISMOVEMENTTYPE, 
                  ACCOUNTPOSTTYPE = A.ACCOUNTPOSTTYPE, 
                  CLASSINPUTPOSTTYPE = B.INPUTPOSTTYPE, 
                  CLASSOUTPUTPOSTTYPE  = B.OUTPUTPOSTTYPE, 
                  CLASSSTOCKPOSTTYPE = B.STOCKPOSTTYPE, 
                  CLASSSFROMADDRESS   = B.FROMADDRESS, 
                  BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID, 
                  STOREID= A.STOREID 
           FROM   MOULEVELSETTING OULEVEL, MBIZTRANSACTIONTYPE A, 
                  MBIZTRANSACTIONCLASS B 
           WHERE   1=1
                  AND DUMPBRANCHTRANSFER:tableid.FROMOUID =OULEVEL.OUID 
                  AND OULEVEL.BRANCHTRANSFERINDENTBIZTRANSACTIONID = A.BIZTRANSACTIONID 
                  AND A.ouid =OULEVEL.OUID 
                  AND A.PERIODID =:preiodid 
                  AND A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID   
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The row's party branch leads to its tax type and tax type details. The
                    // detail whose class matches the row's business type class supplies the duty
                    // transaction type, which the account step later matches on.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET    TAXTRANSACTIONTYPEID = MPARTYTAXTYPEDETAIL.DUTYTRANSACTIONTYPEID 
            FROM   MPARTYBRANCH,MPARTYTAXTYPE,MPARTYTAXTYPEDETAIL,MBIZTRANSACTIONTYPE  
            WHERE  DUMPBRANCHTRANSFER:tableid.PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID 
                and MPARTYBRANCH.TAXtYPEID = MPARTYTAXTYPE.PARTYTAXTYPEID 
                AND MPARTYTAXTYPE.PARTYTAXTYPEID = MPARTYTAXTYPEDETAIL.PARTYTAXTYPEID 
                AND  DUMPBRANCHTRANSFER:tableid.BIZTRANSACTIONTYPEID = MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID 
                AND  MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID = MPARTYTAXTYPEDETAIL.BIZTRANSACTIONCLASSID  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The item is matched on ITEMCODE alone. The flags and units copied here feed
                    // the detail line's stock posting flag and transaction unit.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET   ITEMID               =MITEM.ITEMID, 
                ISBATCHSTOCK          =MITEM.ISBATCHSTOCK, 
                ISUNIQUEBATCH           =MITEM.ISUNIQUEBATCH, 
                ISSTOCKPOSTING         =MITEM.ISSTOCKPOSTING ,
                PURCHASEUOMID          =MITEM.PURCHASEUOMID,
                STOCKUOMID=MITEM.STOCKUOMID  
            FROM   MITEM 
            WHERE  DUMPBRANCHTRANSFER:tableid.ITEMCODE = MITEM.ITEMCODE  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // A null or empty SKU code is compared as 'NONE'. The 'DEFAULTSKUCODE' rows
                    // are handled by the next update, once ITEMID is known.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET      SKUID               =MSKU.SKUID 
            FROM   MSKU 
            WHERE case when (DUMPBRANCHTRANSFER:tableid.SKUCODE is null or DUMPBRANCHTRANSFER:tableid.SKUCODE='') then 'NONE' else DUMPBRANCHTRANSFER:tableid.SKUCODE END  =MSKU.SKUCODE  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // This UPDATE reads ITEMID, so it must run after the item update.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid 
            SET      SKUID               =MITEM.DEFAULTSKUID 
            FROM   MITEM 
            WHERE   DUMPBRANCHTRANSFER:tableid.ITEMID =MITEM.ITEMID and DUMPBRANCHTRANSFER:tableid.SKUCODE='DEFAULTSKUCODE'  
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Same numbering as on the Oracle side: SLNO follows ID order, and GROUPID is
                    // a dense rank over FROMBRANCH, TOBRANCH. Rows (A,B), (A,C), (A,B) get groups
                    // 1, 2, 1.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid
            SET    SLNO = SUB.SLNO,GROUPID=SUB.GROUPID
            FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO, dense_rank() OVER( ORDER BY frombranch,tobranch asc) GROUPID 
                    FROM   DUMPBRANCHTRANSFER:tableid)SUB WHERE SUB.ID=DUMPBRANCHTRANSFER:tableid.ID 
";
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    // AccountId and AccountCode are set together from the same matching row.
                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Same account mapping as the Oracle merge. A line keeps its staging AccountId
                    // when no row matches its item and tax transaction type.
                    Query1 = @"Update 
            DUMPBRANCHTRANSFER:tableid 
            set 
            AccountiD =SUB.ACCOUNTID, 
            ACCOUNTCODE =SUB.AccountCode 
                from  
            ( 
            select
                    a.TRANSACTIONTYPEID as TransactionTypeId,
                    C.ITEMID as ItemId,
                    CASE d.TYPE
                    when 0 then -1     --Transfer
                    when 1 then a.SALESACCOUNTID     --Sales
                    when 2 then a.PURCHASEACCOUNTID    --Purchase
                    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
                    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
                    when 5 then -1     --Others
                    when 6 then a.SALESACCOUNTID     --Jobwork
                    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
                    when 8 then a.PURCHASEACCOUNTID    --subcontract
                    when 9 then a.SALESACCOUNTID    --subcontract Return
                    end as AccountId,      
                    e.AccountCode as AccountCode      
                    from 
                    MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e
                    where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID
                    and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID
                    and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID
                    --and a.TRANSACTIONTYPEID in(:transactiontypeid)
                    and CASE d.TYPE
                    when 0 then -1     --Transfer
                    when 1 then a.SALESACCOUNTID     --Sales
                    when 2 then a.PURCHASEACCOUNTID    --Purchase
                    when 3 then a.SALESRETURNACCOUNTID     --Sales Return
                    when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return
                    when 5 then -1     --Others
                    when 6 then a.SALESACCOUNTID     --Jobwork
                    when 7 then a.PURCHASEACCOUNTID     --Jobwork return
                    when 8 then a.PURCHASEACCOUNTID    --subcontract
                    when 9 then a.SALESACCOUNTID    --subcontract Return
                    end=e.accountid
                    )SUB 
                WHERE    DUMPBRANCHTRANSFER:tableid.ITEMID=SUB.itemid 
                AND      DUMPBRANCHTRANSFER:tableid.TAXTRANSACTIONTYPEID=SUB.TransactionTypeId  
";

                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();

                    GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // A row is priced only when a price row exists for its ITEMID, SKUID and
                    // FROMOUID. Otherwise RATE keeps its staged value, and the detail line uses
                    // that.
                    Query1 = @"UPDATE DUMPBRANCHTRANSFER:tableid
            SET    RATE = sub.RATE
            FROM   (SELECT MAX(b.RATE) AS RATE,
                            a.ITEMID,
                            a.SKUID,
                            a.OUID
                    FROM   MPRICELIST a,
                            MPRICELISTDETAIL b,
                            MITEM c,
                            MPARTYPRICECATEGORYDETAIL d
                    WHERE  a.PRICELISTID = b.PRICELISTID
                            --and a.ITEMID=-1499999999
                            --and a.SKUID=-1499999788
                            --and a.OUID=-1500000000
                            AND a.ITEMID = c.ITEMID
                            AND a.EFFECTIVEFROM <= ':todaydate'
                            AND a.EFFECTIVETO >= ':todaydate'
                            AND c.PRICECATEGORYID = d.PRICECATEGORYID
                            AND b.PRICELISTTYPEID = d.SALESPRICELISTTYPEID
                    GROUP BY a.ITEMID,
                            a.SKUID,
                            a.OUID)sub
            WHERE  DUMPBRANCHTRANSFER:tableid.ITEMID = sub.ITEMID
                    AND DUMPBRANCHTRANSFER:tableid.skuid = sub.skuid
                    AND DUMPBRANCHTRANSFER:tableid.FROMOUID = sub.ouid  
";
                    // The same dd-MMM-yyyy text literal is used for the effective-date window.
                    // As on the Oracle path, the rate is MAX per item, SKU and OU, one row per key.
                    Query1 = Query1.Replace(":todaydate", System.DateTime.Now.ToString("dd-MMM-yyyy"));
                    Query1 = com.ChangedByNamedParam(Query1, Param1, Value1);
                    GenericLazy.ExceuteQuery(Query1, LoginDTO, null);
                    GenericLazy.Commit();
                }
                // This session runs all validation queries and is committed after them.
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Each run writes to its own GUID-named log folder, so concurrent or repeated runs
                // do not mix logs.
                LogFolderPath = com.ReadValueFromCommonConfig("LogPath") + "/MMHEADBRANCHTRANSFERDUMP/" + System.Guid.NewGuid().ToString() + "/";

                if (!Directory.Exists(LogFolderPath))
                {
                    Directory.CreateDirectory(LogFolderPath);
                }
                // These header lines name the lock and the database. They open
                // MMheadValidation.txt before any failure rows are written.
                string LogString = "Log generated On:- " + System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" +
                                "Lock Code:- " + "BRANCHTRANSFER" + "\r\n" +
                                "Lock Description:- " + "BRANCHTRANSFER" + " Validation Before Importing" + "\r\n" +
                                "For Database:- " + LoginDTO.DatabaseName + "\r\n" +
                                "Lock Created By:- " + LoginDTO.UserCode + "\r\n";

                LogDAL.WriteLog(LogFolderPath, "MMheadValidation.txt", LogString, false);

                string DumpLog1 = "";
                string Queryis1 = "";

                // The validation queries come from the LockValidation rows linked to the given
                // lock id. Each Expression is SQL text that uses the same named parameters as the
                // staging queries.
                List<LockValidation> LockValidation = GenericLazy.GetCondition<LockValidation>("Lock.Id", -1799998873, CommonCriteria.OperationType.Equals, LoginDTO).ToList();

                LockValidation = LockValidation.OrderBy(x => x.SlNo).ToList();
                bool IsAnyError = false;
                // Validation queries run in SlNo order. Any query that returns rows counts as a
                // failure, and its rows are written under a header line of column names, each
                // padded to 30 characters.
                for (int i = 0; i < LockValidation.Count; i++)
                {
                    Queryis1 = LockValidation[i].Expression;

                    // :tableid, :ouid and :preiodid are filled in, so each validation reads this
                    // run's staging table.
                    Queryis1 = com.ChangedByNamedParam(Queryis1, Param1, Value1);
                    // A query text that fails to run throws here, and the import stops through the
                    // outer catch.
                    IList returnValues = GenericLazy.ExceuteSelectQuery(Queryis1, LoginDTO);
                    if (returnValues.Count > 0)
                    {
                        LogDAL.WriteLog(LogFolderPath, "MMheadValidation.txt", "\r\n\r\n", false);
                        IsAnyError = true;

                        ArrayList FieldList = new ArrayList();

                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            // The ISNULL-to-NVL swap is applied only to the query text used for
                            // reading column names on Oracle. The expression that already ran is
                            // not changed.
                            Queryis1 = Queryis1.Replace("ISNULL", "NVL");
                        }
                        // GetTableSchema reads the column names of the same query text to build
                        // the header line for the logged rows.
                        FieldList = ShuttleConnection.GetTableSchema(Queryis1, LoginDTO);

                        string FieldName = "";
                        for (int j = 0; j < FieldList.Count; j++)
                        {
                            // For example, ITEMCODE is followed by 22 spaces. Values written below
                            // with the same 30-wide padding then line up under their names.
                            FieldName = FieldName + FieldList[j].ToString().PadRight(30);
                        }
                        // Entries are numbered by their position in the SlNo-ordered list, so the
                        // first failing query of five may appear as "3." if it is third in the
                        // list.
                        LogDAL.WriteLog(LogFolderPath, "MMheadValidation.txt", (i + 1) + "." + LockValidation[i].Description + "\r\n\r\n", false);

                        LogDAL.WriteLog(LogFolderPath, "MMheadValidation.txt", FieldName + "\r\n", false);
                        // With a single column the result rows are plain values. With more columns
                        // each row is an object array, whose length must match the column count or
                        // the import stops.
                        if (FieldList.Count == 1)
                        {
                            foreach (object value in returnValues)
                            {
                                string Valueing = "";
                                if (value != null)
                                {
                                    // A non-null value is padded to 30 characters. A null is
                                    // written as NULL without padding.
                                    Valueing = Valueing + value.ToString().PadRight(30);
                                }
                                else
                                {
                                    Valueing = Valueing + "NULL";
                                }

                                LogDAL.WriteLog(LogFolderPath, "MMheadValidation.txt", Valueing, false);
                            }


                        }
                        else
                        {
                            foreach (object value in returnValues)
                            {
                                System.Console.WriteLine(value);
                                // Multi-column rows are cast to object arrays, so each cell can be
                                // read by position in step with the column names.
                                Object[] values = (Object[])value;
                                string EachRowValue = "";
                                // A mismatch between the number of column names and the number of
                                // row values raises UNIB0181 and aborts the whole import.
                                if (!(FieldList.Count == values.Length))
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                }

                                for (int j = 0; j < values.Length; j++)
                                {
                                    if (values[j] != null)
                                    {
                                        EachRowValue = EachRowValue + values[j].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        // A null cell is written as Null padded to 30 characters,
                                        // so the later columns stay aligned.
                                        EachRowValue = EachRowValue + ("Null").PadRight(30);
                                    }
                                }


                                LogDAL.WriteLog(LogFolderPath, "MMheadValidation.txt", EachRowValue, false);
                            }
                        }
                    }
                }
                // A validation failure does not stop the import. The status is set to 3, the
                // source file is copied beside the validation log, and an error mail is sent,
                // after which documents are still built and saved.
                if (IsAnyError)
                {
                    // The validation session is committed before the file copy, the status change
                    // and the mail.
                    GenericLazy.Commit();
                    System.IO.File.Copy(SourceToPath, ResolveInFolder(LogFolderPath, FileName), true);
                    QueryIs = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=3,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                    GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    QueryIs = QueryIs.Replace(":importstatusid", Eventid.ToString());
                    GenericDAL.ExceuteQuery(QueryIs, LoginDTO, null);
                    GenericDAL.Commit();
                    // The mail receives the log folder and no exception, so its body says only
                    // that validation failed.
                    GenerateMailError(LoginDTO, "MMHead validation Failed", -1399999499, null, LogFolderPath, "");
                }
                GenericLazy.Commit();
                stopWatch.Stop();
                // t11 covers the status insert, the staging load, the enrichment and the
                // validations.
                var t11 = stopWatch.ElapsedMilliseconds;
                stopWatch = System.Diagnostics.Stopwatch.StartNew();
                stopWatch.Start();
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // This loads business types, items, charges and exchange rates for the staged rows
                // into the instance lists that the charge methods read.
                DefineCacheForonlyOneTransaction(SourceToPath, LoginDTO, NewId, GenericLazy);
                stopWatch.Stop();
                var t1 = stopWatch.ElapsedMilliseconds;
                stopWatch = System.Diagnostics.Stopwatch.StartNew();
                stopWatch.Start();

               // Each alias repeats its column name to map it onto DumpBranchTransferDTO. GROUPID
               // here becomes the document number.
               string  Query11 = "select \r\n                FROMOUID AS FROMOUID,\r\n                FROMOUCURRENCYID AS FROMOUCURRENCYID,\r\n                TOOUID AS TOOUID,\r\n                TOOUCURRENCYID AS TOOUCURRENCYID,\r\n                ITEMID AS ITEMID,\r\n                ITEMCODE AS ITEMCODE,\r\n                ITEMNAME AS ITEMNAME,\r\n                ISBATCHSTOCK AS ISBATCHSTOCK,\r\n                ISUNIQUEBATCH AS ISUNIQUEBATCH,\r\n                ISSTOCKPOSTING AS ISSTOCKPOSTING,\r\n                PURCHASEUOMID AS PURCHASEUOMID,\r\n                STOCKUOMID    AS  STOCKUOMID,\r\n                SKUID AS SKUID,\r\n                RATE AS RATE,\r\n                QUANTITY AS QUANTITY,\r\n                REMARKS  AS REMARKS,\r\n                PARTYID AS PARTYID,\r\n                PARTYBRANCHID AS PARTYBRANCHID,\r\n                PARTYBRANCHCURRENCYID AS PARTYBRANCHCURRENCYID,\r\n                BIZTRANSACTIONTYPEID AS BIZTRANSACTIONTYPEID,\r\n                OTHERCHARGEID AS OTHERCHARGEID,\r\n                ADDITIONALCHARGEID AS ADDITIONALCHARGEID,\r\n                ISBATCHCREATIONPOSSIBLE AS ISBATCHCREATIONPOSSIBLE,\r\n                ISMOVEMENTTYPE AS ISMOVEMENTTYPE,\r\n                ACCOUNTPOSTTYPE AS ACCOUNTPOSTTYPE,\r\n                CLASSINPUTPOSTTYPE AS   CLASSINPUTPOSTTYPE,\r\n                CLASSOUTPUTPOSTTYPE   AS CLASSOUTPUTPOSTTYPE,\r\n                CLASSSTOCKPOSTTYPE AS CLASSSTOCKPOSTTYPE,\r\n                CLASSSFROMADDRESS AS CLASSSFROMADDRESS,\r\n                BIZTRANSACTIONCLASSID AS BIZTRANSACTIONCLASSID,\r\n                STOREID AS STOREID,\r\n                TAXTRANSACTIONTYPEID AS TAXTRANSACTIONTYPEID,\r\n                ACCOUNTID AS ACCOUNTID,\r\n                ACCOUNTCODE AS ACCOUNTCODE,\r\n                GROUPID AS GROUPID\r\n\r\n                from DUMPBRANCHTRANSFER:tableid  order by ID \r\n";
                Query11 = com.ChangedByNamedParam(Query11, Param1, Value1);
                DumpBranchTransferDTOs = GenericLazy.ExceuteSelectQuery<DumpBranchTransferDTO>(Query11, LoginDTO);

                // The file is read a second time and record i is paired with
                // DumpBranchTransferDTOs[i] by position alone. The staging rows are fetched
                // ordered by ID, and IDs follow insert order, so the staging table must hold
                // exactly one row per file record, in file order. Otherwise the charge columns
                // read from the file attach to the wrong transfer line, or the index runs past the
                // list.
                using (var csv = new LumenWorks.Framework.IO.Csv.CsvReader(new StreamReader(SourceToPath), true))
                {
                    // fieldCount and headers are passed to the charge helpers, which find charge
                    // input columns by header name in the current record.
                    int fieldCount = csv.FieldCount;
                    string[] headers = csv.GetFieldHeaders();
                    Tempheaders = headers;
                    // i indexes DumpBranchTransferDTOs and advances once per file record.
                    int i = 0;

                    while (csv.ReadNextRecord())
                    {
                        // Every record gets a new header and a new detail DTO. Whether that header
                        // is kept depends on the group lookup further down.
                        MMHeadDTO MMHeadDTO = new MMHeadDTO();
                        MMDetailDTO MMDetailDTO = new MMDetailDTO();

                        string DocumentNumber = "";
                        int BizTransactionTypeId = -1;

                        MMHeadDTO.BulkImport = true;
                        MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                        // The staged row supplies all ids. The current CSV record is read only by
                        // the charge helpers for charge input values.
                        MMHeadDTO.OUId = DumpBranchTransferDTOs[i].FROMOUID;
                        // WorkOUId is overwritten with the row's from-OU. The document lookup
                        // below filters on it, and the save loop later sets it again per document.
                        LoginDTO.WorkOUId = MMHeadDTO.OUId;
                        // For example, GROUPID 2 becomes "2". Numbers start at 1 in every run,
                        // because the dense rank is taken over this run's staging table only.
                        MMHeadDTO.MMHeadNumber = System.Convert.ToString(DumpBranchTransferDTOs[i].GROUPID);
                        DocumentNumber = MMHeadDTO.MMHeadNumber;
                        MMHeadDTO.MMHeadId = 0;
                        MMHeadDTO.MMHeadVersion = 0;
                        // Converting today to dd-MMM-yyyy text and back drops the time of day, so
                        // the document date is today at midnight. The reference dates copy it.
                        MMHeadDTO.MMHeadDate = System.Convert.ToDateTime(System.DateTime.Now.ToString("dd-MMM-yyyy"));
                        // The business type is kept in a local as well, because the group lookup
                        // below compares against it.
                        BizTransactionTypeId = DumpBranchTransferDTOs[i].BIZTRANSACTIONTYPEID;
                        MMHeadDTO.BizTransactionTypeId = DumpBranchTransferDTOs[i].BIZTRANSACTIONTYPEID;
                        int DocumentChargeId = DumpBranchTransferDTOs[i].OTHERCHARGEID;
                        int DetailChargeId = DumpBranchTransferDTOs[i].ADDITIONALCHARGEID;
                        int MemberTransferInIndentClassFromAddress = DumpBranchTransferDTOs[i].CLASSSFROMADDRESS;
                        // Only an ACCOUNTPOSTTYPE of 0 sets IsAccountPosting, to 0. Any other
                        // value leaves the field as the new DTO holds it.
                        if (DumpBranchTransferDTOs[i].ACCOUNTPOSTTYPE == 0)
                        {
                            MMHeadDTO.IsAccountPosting = 0;
                        }

                        // PartyId is still unset at this point. The ship-to values are assigned
                        // again below, after party and party branch are filled.
                        if (MemberTransferInIndentClassFromAddress == 1)
                        {
                            MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                            MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                        }

                        MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = DumpBranchTransferDTOs[i].BIZTRANSACTIONCLASSID;
                        // Both addresses are set to -1, so no address row is attached to the
                        // header.
                        MMHeadDTO.BillToAddressId = -1;
                        MMHeadDTO.ShipToAddressId = -1;

                        // The reference number and party reference number are fixed as "NONE",
                        // with the document date as their date.
                        MMHeadDTO.MMHeadReferenceNumber = "NONE";
                        MMHeadDTO.MMHeadReferenceDate = MMHeadDTO.MMHeadDate;

                        MMHeadDTO.PartyId = DumpBranchTransferDTOs[i].PARTYID;
                        if (MemberTransferInIndentClassFromAddress == 1)
                        {
                            MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                        }
                        MMHeadDTO.PartyName = "";
                        MMHeadDTO.PartyBranchId = DumpBranchTransferDTOs[i].PARTYBRANCHID;
                        if (MemberTransferInIndentClassFromAddress == 1)
                        {
                            MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                        }
                        MMHeadDTO.MMHeadPartyReferenceNumber = "NONE";
                        MMHeadDTO.MMHeadPartyReferenceDate = MMHeadDTO.MMHeadDate;
                        // The staged store fills the header store, the to-store and the detail
                        // store. The from-store is -1.
                        MMHeadDTO.StoreId = DumpBranchTransferDTOs[i].STOREID;

                        // The tax type found during enrichment serves as both the tax and the duty
                        // transaction type.
                        MMHeadDTO.TaxTransactionTypeId = DumpBranchTransferDTOs[i].TAXTRANSACTIONTYPEID;
                        MMHeadDTO.DutyTransactionTypeId = MMHeadDTO.TaxTransactionTypeId;
                        // Every line starts with serial number 1. Lines are not renumbered when
                        // they join a document.
                        MMDetailDTO.MMDetailSlNo = 1;

                        // The receiving OU is both the inter-OU and the delivery OU of the line.
                        MMDetailDTO.InterOUId = DumpBranchTransferDTOs[i].TOOUID;
                        MMDetailDTO.DeliveryOuId = DumpBranchTransferDTOs[i].TOOUID;

                        MMDetailDTO.IsBranchTransferCsvImport = true;

                        MMDetailDTO.MMDetailDetailChargesId = DetailChargeId;
                        MMHeadDTO.MMHeadDocumentChargesId = DocumentChargeId;
                        MMHeadDTO.FromStoreId = -1;
                        MMHeadDTO.ToStoreId = DumpBranchTransferDTOs[i].STOREID;
                        // Every line gets stock post type 1. This value is one of the keys used
                        // when lines are merged later.
                        MMDetailDTO.MMDetailStockPostType = 1;
                        MMDetailDTO.ItemId = DumpBranchTransferDTOs[i].ITEMID;
                        // Convert.ToByte throws if ISSTOCKPOSTING is outside 0 to 255.
                        MMDetailDTO.ItemIsStockPosting = System.Convert.ToByte(DumpBranchTransferDTOs[i].ISSTOCKPOSTING);
                        MMDetailDTO.ItemCode = DumpBranchTransferDTOs[i].ITEMCODE;
                        MMDetailDTO.AccountId = DumpBranchTransferDTOs[i].ACCOUNTID;
                        MMDetailDTO.AccountCode = DumpBranchTransferDTOs[i].ACCOUNTCODE;
                        MMDetailDTO.StoreId = DumpBranchTransferDTOs[i].STOREID;
                        MMDetailDTO.ItemName = DumpBranchTransferDTOs[i].ITEMNAME;
                        MMDetailDTO.MMDetailProductDescription = DumpBranchTransferDTOs[i].ITEMNAME;

                        MMDetailDTO.SKUId = DumpBranchTransferDTOs[i].SKUID;
                        MMDetailDTO.TransactionUOMId = DumpBranchTransferDTOs[i].STOCKUOMID;
                        MMDetailDTO.PackId = -1;
                        // All four quantity fields take the same staged quantity. The merge sums
                        // each of them separately, so they stay equal.
                        MMDetailDTO.MMDetailGoodQuantity = System.Convert.ToDouble(DumpBranchTransferDTOs[i].QUANTITY);
                        MMDetailDTO.MMDetailTransactionActualQuantity = System.Convert.ToDouble(DumpBranchTransferDTOs[i].QUANTITY);
                        MMDetailDTO.MMDetailActualQuantity = System.Convert.ToDouble(DumpBranchTransferDTOs[i].QUANTITY);
                        MMDetailDTO.MMDetailTransactionQuantity = System.Convert.ToDouble(DumpBranchTransferDTOs[i].QUANTITY);
                        // The rate is used unchanged as the foreign-currency and transaction rate,
                        // with a conversion of 1.
                        MMDetailDTO.MMDetailRate = System.Convert.ToDouble(DumpBranchTransferDTOs[i].RATE);
                        MMDetailDTO.MMDetailRateFC = MMDetailDTO.MMDetailRate;
                        MMDetailDTO.MMDetailTransactionRate = MMDetailDTO.MMDetailRate;
                        MMDetailDTO.MMDetailRateConversion = 1;
                        MMDetailDTO.MMDetailItemBasicValueFC = MMDetailDTO.MMDetailItemBasicValue;

                        MMDetailDTO.MMDetailRemarks = System.Convert.ToString(DumpBranchTransferDTOs[i].REMARKS);
                        // The basic value is quantity times rate, rounded to 2 places. For
                        // example, 3 × 12.345 = 37.035 becomes 37.04. Gross, net and net FC copy
                        // this value.
                        MMDetailDTO.MMDetailItemBasicValue = System.Math.Round((MMDetailDTO.MMDetailGoodQuantity * MMDetailDTO.MMDetailRate), 2);

                        MMDetailDTO.MMDetailItemGrossValue = MMDetailDTO.MMDetailItemBasicValue;
                        MMDetailDTO.MMDetailItemNetValue = MMDetailDTO.MMDetailItemBasicValue;
                        MMDetailDTO.MMDetailItemNetValueFC = MMDetailDTO.MMDetailItemBasicValue;


                        // Both helpers read charge inputs from the record the reader currently
                        // holds. They must run before ReadNextRecord moves the reader on.
                        MMHeadDTO = AssignHeaderCharges(DocumentChargeId, MMHeadDTO, DumpBranchTransferDTOs[i].FROMOUCURRENCYID, DumpBranchTransferDTOs[i].PARTYBRANCHCURRENCYID, csv, fieldCount, headers, GenericLazy, LoginDTO);
                        // The header is passed so the detail helper can check its party branch.
                        // Detail charges get their currency conversion the same way header charges
                        // do.
                        MMDetailDTO = AssignDetailCharges(DetailChargeId, MMHeadDTO, DumpBranchTransferDTOs[i].FROMOUCURRENCYID, DumpBranchTransferDTOs[i].PARTYBRANCHCURRENCYID, MMDetailDTO, csv, fieldCount, headers, GenericLazy, LoginDTO);

                        // A document is identified by number (the GROUPID), OU, period and
                        // business transaction type. The first row of a group creates the header
                        // and is recorded in AssignMMHeadDTOs. Later rows only append detail lines
                        // to that header, so header fields come from the first row of each group.
                        List<MMHeadDTO> MMHeadDTOs = MMHeadDTODocument.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId).ToList();

                        if (MMHeadDTOs.Count == 0)
                        {
                            // The new header is added before its first line is attached. The
                            // FindAll that follows returns it as the only match, because the count
                            // above was zero.
                            MMHeadDTODocument.Add(MMHeadDTO);
                            List<MMHeadDTO> AlreadyAssignedMMHeadDTOs = MMHeadDTODocument.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId).ToList();
                            AlreadyAssignedMMHeadDTOs[0].MMDetailArray.Add(MMDetailDTO);
                            AssignMMHeadDTOs.Add(AlreadyAssignedMMHeadDTOs[0]);
                        }
                        else
                        {
                            // Index 0 is the header created by the group's first row, so later
                            // rows of the group only add detail lines.
                            List<MMHeadDTO> AlreadyAssignedMMHeadDTOs = MMHeadDTODocument.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId).ToList();
                            AlreadyAssignedMMHeadDTOs[0].MMDetailArray.Add(MMDetailDTO);
                        }

                        i++;

                    }

                }


                stopWatch.Stop();
                // t2 covers the second file pass and the building of headers, lines and charges.
                var t2 = stopWatch.ElapsedMilliseconds; stopWatch = System.Diagnostics.Stopwatch.StartNew();
                stopWatch.Start();
                stopWatch.Stop();
                var t3 = stopWatch.ElapsedMilliseconds;
                for (int j = 0; j < AssignMMHeadDTOs.Count; j++)
                {
                    // The detail array is converted to a List so that it can be grouped and
                    // searched with LINQ.
                    List<MMDetailDTO> Detail = com.ConvertILisTToList(AssignMMHeadDTOs[j].MMDetailArray);

                    // Within one document, lines with the same item, SKU, stock post type and rate
                    // are collapsed into the first such line. Their quantities and basic values
                    // are summed below. For example, lines of 3 and 5 units at rate 10 become one
                    // line of 8 units with basic value 80. Lines with different rates stay
                    // separate.
                    List<MMDetailDTO> MMDetailDTOUnique = Detail.GroupBy(Current => new { Current.ItemId, Current.SKUId, Current.MMDetailStockPostType, Current.MMDetailRate }).Select(EmployeeRecords => EmployeeRecords.First()).ToList(); ;

                    List<MMDetailDTO> SameStockTypeMMDetailDTO;

                    List<MMDetailDTO> MMDetailDTO11 = new List<MMDetailDTO>();

                    for (int k = 0; k < MMDetailDTOUnique.Count; k++)
                    {
                        // FindAll collects every line sharing the key of the k-th unique line,
                        // including that line itself. The sums below therefore count it exactly
                        // once.
                        SameStockTypeMMDetailDTO = Detail.FindAll(DTO => DTO.ItemId == MMDetailDTOUnique[k].ItemId && DTO.SKUId == MMDetailDTOUnique[k].SKUId && DTO.MMDetailStockPostType == MMDetailDTOUnique[k].MMDetailStockPostType && DTO.MMDetailRate == MMDetailDTOUnique[k].MMDetailRate).ToList();
                        decimal LotDetail_MMDetailGoodQuantity = 0;
                        decimal LotDetail_MMDetailTransactionActualQuantity = 0;
                        decimal LotDetail_MMDetailActualQuantity = 0;
                        decimal LotDetail_MMDetailTransactionQuantity = 0;
                        decimal MMDetail_MMDetailItemBasicValue = 0;

                        for (int l = 0; l < SameStockTypeMMDetailDTO.Count; l++)
                        {
                            // The sums use decimal so that adding many double quantities does not
                            // pile up binary rounding before the values are converted back to
                            // double.
                            LotDetail_MMDetailGoodQuantity = LotDetail_MMDetailGoodQuantity + System.Convert.ToDecimal(SameStockTypeMMDetailDTO[l].MMDetailGoodQuantity);
                            LotDetail_MMDetailTransactionActualQuantity = LotDetail_MMDetailTransactionActualQuantity + System.Convert.ToDecimal(SameStockTypeMMDetailDTO[l].MMDetailTransactionActualQuantity);
                            LotDetail_MMDetailActualQuantity = LotDetail_MMDetailActualQuantity + System.Convert.ToDecimal(SameStockTypeMMDetailDTO[l].MMDetailActualQuantity);
                            LotDetail_MMDetailTransactionQuantity = LotDetail_MMDetailTransactionQuantity + System.Convert.ToDecimal(SameStockTypeMMDetailDTO[l].MMDetailTransactionQuantity);
                            MMDetail_MMDetailItemBasicValue = MMDetail_MMDetailItemBasicValue + System.Convert.ToDecimal(SameStockTypeMMDetailDTO[l].MMDetailItemBasicValue);
                        }

                        MMDetailDTOUnique[k].MMDetailGoodQuantity = System.Convert.ToDouble(LotDetail_MMDetailGoodQuantity);
                        MMDetailDTOUnique[k].MMDetailTransactionActualQuantity = System.Convert.ToDouble(LotDetail_MMDetailTransactionActualQuantity);
                        MMDetailDTOUnique[k].MMDetailActualQuantity = System.Convert.ToDouble(LotDetail_MMDetailActualQuantity);
                        MMDetailDTOUnique[k].MMDetailTransactionQuantity = System.Convert.ToDouble(LotDetail_MMDetailTransactionQuantity);
                        MMDetailDTOUnique[k].MMLotDetailArray = new List<LotDetailDTO>();
                        // The merged line takes its transaction currency from the header's
                        // CurrencyId.
                        MMDetailDTOUnique[k].TransactionCurrencyId = AssignMMHeadDTOs[j].CurrencyId;
                        MMDetailDTOUnique[k].MMDetailItemBasicValue = System.Convert.ToDouble(MMDetail_MMDetailItemBasicValue);
                        // After merging, the FC basic value is set to the summed basic value.
                        MMDetailDTOUnique[k].MMDetailItemBasicValueFC = System.Convert.ToDouble(MMDetail_MMDetailItemBasicValue);
                        MMDetailDTOUnique[k].MMDetailItemGrossValue = System.Convert.ToDouble(MMDetail_MMDetailItemBasicValue);
                        MMDetailDTOUnique[k].MMDetailItemNetValue = System.Convert.ToDouble(MMDetail_MMDetailItemBasicValue);
                        MMDetailDTOUnique[k].MMDetailItemNetValueFC = System.Convert.ToDouble(MMDetail_MMDetailItemBasicValue);
                        // Only the first line of each key is kept, with its own charge lines and
                        // remarks. The other lines contribute their quantities and basic values,
                        // and are then dropped.
                        MMDetailDTO11.Add(MMDetailDTOUnique[k]);
                    }
                    // Replacing the detail array means the save sees one line per item, SKU, stock
                    // post type and rate.
                    AssignMMHeadDTOs[j].MMDetailArray = MMDetailDTO11;
                }
                stopWatch = System.Diagnostics.Stopwatch.StartNew();
                stopWatch.Start();
                int q = 0;
                while (q < AssignMMHeadDTOs.Count)
                {
                    q = q + 1;
                }


                stopWatch.Stop();
                var t4 = stopWatch.ElapsedMilliseconds;
                // This commit closes the session that the cache step and the row loop used.
                GenericLazy.Commit();

                stopWatch = System.Diagnostics.Stopwatch.StartNew();
                stopWatch.Start();
                int k1;
                for (k1 = 0; k1 < AssignMMHeadDTOs.Count; k1++)
                {
                    // Header totals are sums over the merged detail lines. For example, lines with
                    // basic values 80 and 37.04 give a total basic value of 117.04.
                    decimal HeaderMMDetail_MMDetailGoodQuantity = 0;
                    decimal HeaderMMDetail_MMDetailItemBasicValue = 0;
                    decimal HeaderMMDetail_MMDetailItemNetCost = 0;
                    decimal HeaderMMDetail_MMDetailItemGrossValue = 0;
                    decimal HeaderMMDetail_MMDetailItemNetValue = 0;
                    // The totals add up the merged lines of this document only. Each value is
                    // summed as decimal and converted back to double.
                    for (int j = 0; j < AssignMMHeadDTOs[k1].MMDetailArray.Count; j++)
                    {
                        HeaderMMDetail_MMDetailGoodQuantity = HeaderMMDetail_MMDetailGoodQuantity + System.Convert.ToDecimal(AssignMMHeadDTOs[k1].MMDetailArray[j].MMDetailGoodQuantity);
                        HeaderMMDetail_MMDetailItemBasicValue = HeaderMMDetail_MMDetailItemBasicValue + System.Convert.ToDecimal(AssignMMHeadDTOs[k1].MMDetailArray[j].MMDetailItemBasicValue);
                        HeaderMMDetail_MMDetailItemNetCost = HeaderMMDetail_MMDetailItemNetCost + System.Convert.ToDecimal(AssignMMHeadDTOs[k1].MMDetailArray[j].MMDetailItemNetCost);
                        HeaderMMDetail_MMDetailItemGrossValue = HeaderMMDetail_MMDetailItemGrossValue + System.Convert.ToDecimal(AssignMMHeadDTOs[k1].MMDetailArray[j].MMDetailItemGrossValue);
                        HeaderMMDetail_MMDetailItemNetValue = HeaderMMDetail_MMDetailItemNetValue + System.Convert.ToDecimal(AssignMMHeadDTOs[k1].MMDetailArray[j].MMDetailItemNetValue);
                    }

                    AssignMMHeadDTOs[k1].MMHeadTotalQuantity = System.Convert.ToDouble(HeaderMMDetail_MMDetailGoodQuantity);
                    AssignMMHeadDTOs[k1].MMHeadTotalItemBasicValue = System.Convert.ToDouble(HeaderMMDetail_MMDetailItemBasicValue);
                    AssignMMHeadDTOs[k1].MMHeadCostValue = System.Convert.ToDouble(HeaderMMDetail_MMDetailItemNetCost);
                    AssignMMHeadDTOs[k1].MMHeadTotalItemGrossValue = System.Convert.ToDouble(HeaderMMDetail_MMDetailItemGrossValue);
                    AssignMMHeadDTOs[k1].MMHeadTotalNetValue = System.Convert.ToDouble(HeaderMMDetail_MMDetailItemNetValue);
                    // The FC net total is set equal to the net total, with no exchange rate
                    // applied.
                    AssignMMHeadDTOs[k1].MMHeadTotalNetValueFC =  System.Convert.ToDouble(HeaderMMDetail_MMDetailItemNetValue);              
                    // A header still at status 0 is moved to status 1 before saving.
                    if (AssignMMHeadDTOs[k1].MMHeadStatus == 0)
                    {
                        AssignMMHeadDTOs[k1].MMHeadStatus = 1;
                    }
                }
                // FinalLog gathers one entry per document and is written to IMPORT.txt after the
                // save loop.
                string FinalLog = "\r\n";

                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The highest employee id other than -1 is used as the in-charge for documents
                // whose InchargeId is -1. If the query returns no row, it stays -1.
                IList FirstEmployeeInOu = GenericLazy.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO);
                int EmployeeId = -1;
                if (FirstEmployeeInOu.Count == 0)
                {

                }
                else
                {
                    // The single MAX value is converted to int and becomes the fallback in-charge
                    // for every document.
                    EmployeeId = System.Convert.ToInt32(FirstEmployeeInOu[0]);
                }
                GenericLazy.Commit();
                stopWatch.Stop();
                var t5 = stopWatch.ElapsedMilliseconds;
                // The timing log totals the stopwatch spans between phases.
                var final = t11 + t1 + t2 + t3 + t4 + t5;
                // Total Document counts grouped documents, not file rows.
                LogDAL.WriteLog(LogFolderPath, "Timing.txt", "Total Document " + AssignMMHeadDTOs.Count, false);
                LogDAL.WriteLog(LogFolderPath, "Timing.txt", "DumpToValidation " + t11, false);
                LogDAL.WriteLog(LogFolderPath, "Timing.txt", "CacheFormation " + t1, false);
                LogDAL.WriteLog(LogFolderPath, "Timing.txt", "AssignDTOWithCharge " + t2, false);
                LogDAL.WriteLog(LogFolderPath, "Timing.txt", "AssignBatch " + t3, false);
                LogDAL.WriteLog(LogFolderPath, "Timing.txt", "CalculateCharge " + t4, false);
                LogDAL.WriteLog(LogFolderPath, "Timing.txt", "GenralTiming " + t5, false);
                LogDAL.WriteLog(LogFolderPath, "Timing.txt", "Total " + final, false);

                // TOTALDOCUMENT is the number of grouped documents, not the number of file rows.
                QueryIs = "UPDATE MIMPORTSTATUS set TOTALDOCUMENT=:totaldocument where IMPORTSTATUSID=:importstatusid";
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                QueryIs = QueryIs.Replace(":totaldocument", AssignMMHeadDTOs.Count.ToString());
                QueryIs = QueryIs.Replace(":importstatusid", Eventid.ToString());
                GenericDAL.ExceuteQuery(QueryIs, LoginDTO, null);
                GenericDAL.Commit();
                // WorkOUId and WorkPeriodId are switched to each document's values before saving,
                // because MMHeadBLL.Save and Delete take them from LoginDTO.
                for (k1 = 0; k1 < AssignMMHeadDTOs.Count; k1++)
                {
                    LoginDTO.WorkOUId = AssignMMHeadDTOs[k1].OUId;
                    LoginDTO.WorkPeriodId = AssignMMHeadDTOs[k1].MMHeadPeriodId;
                    string DocumentNumber = AssignMMHeadDTOs[k1].MMHeadNumber;
                    if (AssignMMHeadDTOs[k1].InchargeId == -1)
                    {
                        AssignMMHeadDTOs[k1].InchargeId = EmployeeId;
                    }

                    // Each document is saved in its own try block, so one failure is logged and
                    // the rest continue.
                    try
                    {


                        // The header is serialized to JSON before each save attempt.
                        String Json = com.SerializeJosn(AssignMMHeadDTOs[k1]);


                        // With IsSkip set to 1, a header that already has an id is skipped and
                        // noted in the log. SaveBranchTransferDTOBased passes 0.
                        if (AssignMMHeadDTOs[k1].MMHeadId != 0 && IsSkip == 1)
                        {
                            FinalLog = FinalLog + "Record  Already Exist for " + DocumentNumber + " so skipped..\r\n\r\n";
                            continue;
                        }
                        if (AssignMMHeadDTOs[k1].MMHeadId == -2)
                        {
                            FinalLog = FinalLog + "Record  Already Exist for " + DocumentNumber + "and no chnaged has been found based on source modifiedon .. so skipped..\r\n\r\n";
                            continue;
                        }

                        // A cancelled header with an existing id is deleted rather than saved. The
                        // result of Delete is logged in the same "Record saved" form.
                        if (AssignMMHeadDTOs[k1].MMHeadId != 0 && AssignMMHeadDTOs[k1].MMHeadStatus == (int)MMHeadStatusDTO.Cancelled)
                        {
                            FinalLog = FinalLog + "Record  saved for " + DocumentNumber + "with " + MMHeadBLL.Delete(AssignMMHeadDTOs[k1].MMHeadId, LoginDTO, 1) + "\r\n\r\n";
                            continue;
                        }
                        // The value returned by Save is appended after "with" in the log line for
                        // that document.
                        FinalLog = FinalLog + "Record  saved for " + DocumentNumber + "with " + MMHeadBLL.Save(AssignMMHeadDTOs[k1], LoginDTO) + "\r\n\r\n";
                    }
                    catch (Exception ex)
                    {
                        // This "Record not saved for " text is what MMHeadBranchTannsferCsvAsynch
                        // searches IMPORT.txt for when choosing which mail to send.
                        if (ex.InnerException != null)
                            FinalLog = FinalLog + "Record not saved for " + DocumentNumber + " because of " + ex.InnerException.Message + "\r\n\r\n";
                        else
                            FinalLog = FinalLog + "Record not saved for " + DocumentNumber + " because of " + ex.Message + "\r\n\r\n";
                    }
                    finally
                    {
                        // The imported-document counter moves in finally, so it counts failed and
                        // skipped documents as well as saved ones.
                        QueryIs = "UPDATE MIMPORTSTATUS set IMPORTEDDOCUMENT=IMPORTEDDOCUMENT+1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                        GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                        QueryIs = QueryIs.Replace(":importstatusid", Eventid.ToString());
                        ShuttleConnection.Executequery(QueryIs, LoginDTO);
                        GenericDAL.Commit();

                    }


                }
                // IMPORT.txt is written once, after all documents have been handled. The
                // background body reads it back to choose the mail subject.
                com.WriteJosnToFile(FinalLog, LogFolderPath + "\\IMPORT.txt");
                return LogFolderPath;

            }
            catch (Exception Ex)
            {
                // Both sessions are rolled back if they were opened. Work already committed by
                // earlier steps stays committed.
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }

                // The exception leaves the method only after the finally below has dropped the
                // tables, updated the status and released the mutex.
                throw Ex;
            }

            finally
            {
                try
                {
                // The staging table is dropped only once NewId has been set, so a failure before
                // it was named does not issue a DROP. The price table exists only on Oracle, hence
                // the IsPriceListCreated flag.
                string Query = "DROP TABLE DUMPBRANCHTRANSFER:tableid";
                Query = Query.Replace(":tableid", NewId);
                if (NewId != "")
                {
                    // The DROP runs through ShuttleConnection, outside any session. It runs
                    // whether the import succeeded or failed.
                    ShuttleConnection.Executequery(Query, LoginDTO);
                }
                if (IsPriceListCreated)
                {
                    ShuttleConnection.Executequery("DROP TABLE MPRICELIST" + NewId, LoginDTO);
                }
                // The final status is 1 unless validation already set it to 3. The IMPORTSTATUS<>3
                // condition keeps a validation failure visible even though processing went on
                // after it.
                string Query1 = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid and IMPORTSTATUS<>3";
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                Query1 = Query1.Replace(":importstatusid", Eventid.ToString());
                GenericDAL.ExceuteQuery(Query1, LoginDTO, null);
                GenericDAL.Commit();
                // The cached lists and helpers are cleared once the run is over.
                MMHeadBLL = null;
                com = null;
                DumpBranchTransferDTOs = null;
                ExchangeDTOs = null;
                ChargeDTOs = null;
                ItemDTOs = null;
                LogDAL = null;
                path = "";
                LogFolderPath = "";
                }
                finally
                {
                // The nested finally releases the mutex even when a DROP or the status update
                // throws, so a failed cleanup does not block later imports.
                _sessionMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Only business types and items that occur in the staging table are loaded. Charges are
        /// loaded for their other-charge and additional-charge ids, and all exchange rates are
        /// loaded.
        /// </summary>
        private void DefineCacheForonlyOneTransaction(string FinalPath, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, string NewId, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            ICommonFunctionFrameDAL com = new CommonFunctionFrameDAL();

            try
            {
                // Business types are read together with their class posting flags, limited to the
                // ids that appear in the staging table named by NewId.
                string Query = "select distinct a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,a.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode,a.OUID as OrganizationUnitId,a.PERIODID as PeriodId,a.OTHERCHARGEID as OtherChargeId,a.ADDITIONALCHARGEID as AdditionalChargeId,a.IsBatchCreationPossible as TempIsBatchCreationPossible,a.StockPostType as TempStockPostType,a.ISMOVEMENTTYPE as TempIsMovementType, b.INPUTPOSTTYPE as TempClassInputPostType,b.OUTPUTPOSTTYPE as TempClassOutputPostType, b.STOCKPOSTTYPE as TempClassStockPostType,a.ACCOUNTPOSTTYPE as TempAccpostType,b.fromaddress as TempFromAddress,b.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId   from MBIZTRANSACTIONTYPE a,MBIZTRANSACTIONCLASS b  where 1=1 and a.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID and a.BIZTransactionTypeId in( select BIZTRANSACTIONTYPEID from DUMPBRANCHTRANSFER" + NewId + ")";
                String Query1 = "select distinct ItemId as ItemId,itemcode as ItemCode,ISBATCHSTOCK as TempIsBatchStock,ISUNIQUEBATCH as TempIsUniqueBatch, ISSTOCKPOSTING as TempIsStockPosting  from mitem where ITEMID in( select ITEMID from DUMPBRANCHTRANSFER" + NewId + ")";



                BIZTransactionTypeDTOs = GenericLazy.ExceuteSelectQuery<BIZTransactionTypeDTO>(Query, LoginDTO);
                // Items are limited to the ids that the enrichment wrote into the staging table.
                // Rows whose item code matched nothing add no item.
                ItemDTOs = GenericLazy.ExceuteSelectQuery<ItemDTO>(Query1, LoginDTO);

                string OtherCharges = "";
                // The list starts with -1 so that the IN clause is never empty, even when no
                // business types were found.
                string Charges = "-1";


                for (int i = 0; i < BIZTransactionTypeDTOs.Count; i++)
                {
                    if (!OtherCharges.Contains(System.Convert.ToString(BIZTransactionTypeDTOs[i].OtherChargeId)))
                    {
                        Charges = Charges + "," + BIZTransactionTypeDTOs[i].OtherChargeId;
                    }
                }

                for (int i = 0; i < BIZTransactionTypeDTOs.Count; i++)
                {
                    if (!OtherCharges.Contains(System.Convert.ToString(BIZTransactionTypeDTOs[i].AdditionalChargeId)))
                    {
                        Charges = Charges + "," + BIZTransactionTypeDTOs[i].AdditionalChargeId;
                    }
                }
                // This is an entity query on Charge, not raw SQL. It loads every charge whose Id
                // is in the built list.
                String Querytest = "Select charge  from Charge charge where 1=1  and charge.Id in(" + Charges + ")";

                IList<Charge> objQueryLst = GenericLazy.GetGenericCriteriaLoadQuery<Charge>(Querytest, LoginDTO);

                for (int i = 0; i < objQueryLst.Count; i++)
                {
                    // Each charge is converted to a ChargeDTO, whose ChargeDetailArray the charge
                    // helpers walk. The result is appended to the instance list.
                    ChargeDTO Charge = com.GenericConversionPocoToDToFast<ChargeDTO>(objQueryLst[i]);
                    ChargeDTOs.Add(Charge);
                }




                // All exchange rates are loaded, with no filter by currency. The helpers filter
                // them per row.
                String Query2 = @"select 
             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate 
             from 
             MEXCHANGE exchange 
              order by exchange.ExchangeDate desc 
";

                // The descending date order is what lets the charge methods take the first match
                // as the latest rate.
                ExchangeDTOs = GenericLazy.ExceuteSelectQuery<ExchangeDTO>(Query2, LoginDTO);



            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                com = null;

            }
        }
        /// <summary>
        /// This loads the file into the SQL Server staging table, one row per record in file order.
        /// </summary>
        private void DumpFileNew(string FilePath, string FileName, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, string TableId)
        {
            ICommonFunctionFrameDAL com = new CommonFunctionFrameDAL();
            ApplicationConnection ShuttleConnection = new ApplicationConnection();

            try
            {
                // The DataTable mirrors the eight staged file columns. Every other staging column
                // is left for the enrichment to fill.
                DataTable NewDt = new DataTable();

                string[] headers = null;
                // The reader is created with headers enabled, so the first line is taken as column
                // names and is not loaded as data.
                using (var csv = new LumenWorks.Framework.IO.Csv.CsvReader(new StreamReader(FilePath), true))
                {
                    headers = csv.GetFieldHeaders();
                    int fieldCount = csv.FieldCount;




                    NewDt.Columns.Add("FROMBRANCH", typeof(string));
                    NewDt.Columns.Add("TOBRANCH", typeof(string));
                    NewDt.Columns.Add("ITEMCODE", typeof(string));
                    NewDt.Columns.Add("ITEMNAME", typeof(string));
                    NewDt.Columns.Add("SKUCODE", typeof(string));
                    NewDt.Columns.Add("SKUNAME", typeof(string));
                    NewDt.Columns.Add("QUANTITY", typeof(decimal));
                    NewDt.Columns.Add("REMARKS", typeof(string));



                    while (csv.ReadNextRecord())
                    {

                        // Columns missing from the file leave these defaults: empty strings and a
                        // quantity of 0.
                        string FROMBRANCH = "";
                        string TOBRANCH = "";
                        string ITEMCODE = "";
                        string ITEMNAME = "";
                        // Without a SKUCODE column every row gets 'DEFAULTSKUCODE', which the
                        // enrichment resolves to the item's default SKU.
                        string SKUCODE = "DEFAULTSKUCODE";
                        string SKUNAME = "";
                        decimal QUANTITY = 0;
                        string REMARKS = "";


                        for (int i = 0; i < fieldCount; i++)
                        {


                            // Header names are compared in lower case, and columns that are not
                            // listed are ignored here. Charge columns in the same file are read
                            // later from the second pass over the file.
                            if (headers[i].ToString().ToLower() == "frombranch")
                            {
                                FROMBRANCH = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "tobranch")
                            {
                                TOBRANCH = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                ITEMCODE = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemname")
                            {
                                ITEMNAME = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                SKUCODE = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                ITEMCODE = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                SKUCODE = System.Convert.ToString(csv[i]);
                                // An empty SKU cell is also turned into 'DEFAULTSKUCODE'.
                                if (SKUCODE == "")
                                {
                                    SKUCODE = "DEFAULTSKUCODE";
                                }
                            }
                            if (headers[i].ToString().ToLower() == "skuname")
                            {
                                SKUNAME = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "quantity")
                            {
                                // The quantity must convert to decimal. An empty or non-numeric
                                // cell throws, and the whole import fails before anything is
                                // staged.
                                QUANTITY = System.Convert.ToDecimal(csv[i]);
                            }

                            if (headers[i].ToString().ToLower() == "remarks")
                            {
                                REMARKS = System.Convert.ToString(csv[i]);
                            }



                        }

                        // Values are added in the DataTable column order, one row per record, in
                        // the order they are read.
                        NewDt.Rows.Add(FROMBRANCH, TOBRANCH, ITEMCODE, ITEMNAME, SKUCODE, SKUNAME, QUANTITY, REMARKS);

                    }



                }
                // The connection details come from the server config for this login and are passed
                // to a separate bulk connection.
                ServerConfigDTO ServerConfig = ShuttleConnection.MakeDBConnection(LoginDTO);
                string connectionString = ShuttleConnection.FormConnectionString(ServerConfig.ServerIP, (ServerConfig.DbType), ServerConfig.DatabaseName, ServerConfig.DatabaseUserId, ServerConfig.DatabasePassword, ServerConfig.DatabasePort, "");
                string sqlConnectionString = connectionString;

                // SqlBulkCopy opens its own connection from the string. The staging table was
                // committed earlier, so it is visible here.
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(sqlConnectionString))
                {
                    // Only the eight file columns are mapped. The SQL Server staging copy must
                    // supply ID itself, because ID drives SLNO and the row order used later.
                    bulkCopy.DestinationTableName = "DUMPBRANCHTRANSFER" + TableId;

                    bulkCopy.ColumnMappings.Add("FROMBRANCH", "FROMBRANCH");
                    bulkCopy.ColumnMappings.Add("TOBRANCH", "TOBRANCH");
                    bulkCopy.ColumnMappings.Add("ITEMCODE", "ITEMCODE");
                    bulkCopy.ColumnMappings.Add("ITEMNAME", "ITEMNAME");
                    bulkCopy.ColumnMappings.Add("SKUCODE", "SKUCODE");
                    bulkCopy.ColumnMappings.Add("SKUNAME", "SKUNAME");
                    bulkCopy.ColumnMappings.Add("QUANTITY", "QUANTITY");
                    bulkCopy.ColumnMappings.Add("REMARKS", "REMARKS");



                    // For SqlBulkCopy a batch size of 0 sends all rows as a single batch.
                    bulkCopy.BatchSize = 0;





                    // All rows are sent in one call. A failure here aborts the import before any
                    // enrichment runs.
                    bulkCopy.WriteToServer(NewDt);

                    bulkCopy.Close();

                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// This loads the file into the Oracle staging table, one row per record in file order.
        /// </summary>
        private void DumpFileNewOracle(string FilePath, string FileName, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, string TableId)
        {
            ICommonFunctionFrameDAL com = new CommonFunctionFrameDAL();
            ApplicationConnection ShuttleConnection = new ApplicationConnection();

            try
            {
                // A table created with CREATE TABLE ... AS SELECT does not carry over the identity
                // property of ID. The column is dropped and re-added as an identity so that the
                // bulk insert gives each row an increasing ID in file order. Row numbering,
                // grouping and the positional pairing with the file all rely on these IDs.
                ShuttleConnection.Executequery("ALTER TABLE DUMPBRANCHTRANSFER" + TableId + " DROP COLUMN ID", LoginDTO);
                ShuttleConnection.Executequery("ALTER TABLE DUMPBRANCHTRANSFER" + TableId + " ADD ID   NUMBER(11) GENERATED ALWAYS AS IDENTITY", LoginDTO);
                // The file is read into a DataTable of the same shape as on the SQL Server path.
                DataTable NewDt = new DataTable();

                string[] headers = null;
                using (var csv = new LumenWorks.Framework.IO.Csv.CsvReader(new StreamReader(FilePath), true))
                {
                    headers = csv.GetFieldHeaders();
                    int fieldCount = csv.FieldCount;




                    // The column names match the staging table, because the mappings below use the
                    // same names on both sides.
                    NewDt.Columns.Add("FROMBRANCH", typeof(string));
                    NewDt.Columns.Add("TOBRANCH", typeof(string));
                    NewDt.Columns.Add("ITEMCODE", typeof(string));
                    NewDt.Columns.Add("ITEMNAME", typeof(string));
                    NewDt.Columns.Add("SKUCODE", typeof(string));
                    NewDt.Columns.Add("SKUNAME", typeof(string));
                    NewDt.Columns.Add("QUANTITY", typeof(decimal));
                    NewDt.Columns.Add("REMARKS", typeof(string));


                    while (csv.ReadNextRecord())
                    {

                        // Columns missing from the file keep these defaults: empty strings and a
                        // quantity of 0.
                        string FROMBRANCH = "";
                        string TOBRANCH = "";
                        string ITEMCODE = "";
                        string ITEMNAME = "";
                        // Without a SKUCODE column every row gets 'DEFAULTSKUCODE'.
                        string SKUCODE = "DEFAULTSKUCODE";
                        string SKUNAME = "";
                        decimal QUANTITY = 0;
                        string REMARKS = "";


                        for (int i = 0; i < fieldCount; i++)
                        {


                            if (headers[i].ToString().ToLower() == "frombranch")
                            {
                                FROMBRANCH = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "tobranch")
                            {
                                TOBRANCH = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                ITEMCODE = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemname")
                            {
                                ITEMNAME = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                SKUCODE = System.Convert.ToString(csv[i]);
                                if (SKUCODE == "")
                                {
                                    SKUCODE = "DEFAULTSKUCODE";
                                }
                            }
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                ITEMCODE = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                SKUCODE = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skuname")
                            {
                                SKUNAME = System.Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "quantity")
                            {
                                // The quantity must convert to decimal, or the load throws.
                                QUANTITY = System.Convert.ToDecimal(csv[i]);
                            }

                            if (headers[i].ToString().ToLower() == "remarks")
                            {
                                REMARKS = System.Convert.ToString(csv[i]);
                            }




                        }

                        // Rows are added in reading order, which the identity ID then records.
                        NewDt.Rows.Add(FROMBRANCH, TOBRANCH, ITEMCODE, ITEMNAME, SKUCODE, SKUNAME, QUANTITY, REMARKS);

                    }



                }
                ServerConfigDTO ServerConfig = ShuttleConnection.MakeDBConnection(LoginDTO);
                // Unlike the SQL Server path, the Oracle connection string is built with the
                // server name.
                string connectionString = ShuttleConnection.FormConnectionString(ServerConfig.ServerIP, (ServerConfig.DbType), ServerConfig.DatabaseName, ServerConfig.DatabaseUserId, ServerConfig.DatabasePassword, ServerConfig.DatabasePort, ServerConfig.ServerName);
                // OracleBulkCopy, from the Oracle data provider, opens its own connection from
                // this string.
                using (OracleBulkCopy bulkCopy = new OracleBulkCopy(connectionString))
                {
                    // The identity ID re-added above numbers the rows as they arrive in this
                    // insert.
                    bulkCopy.DestinationTableName = "DUMPBRANCHTRANSFER" + TableId;

                    bulkCopy.ColumnMappings.Add("FROMBRANCH", "FROMBRANCH");
                    bulkCopy.ColumnMappings.Add("TOBRANCH", "TOBRANCH");
                    bulkCopy.ColumnMappings.Add("ITEMCODE", "ITEMCODE");
                    bulkCopy.ColumnMappings.Add("ITEMNAME", "ITEMNAME");
                    bulkCopy.ColumnMappings.Add("SKUCODE", "SKUCODE");
                    bulkCopy.ColumnMappings.Add("SKUNAME", "SKUNAME");
                    bulkCopy.ColumnMappings.Add("QUANTITY", "QUANTITY");
                    bulkCopy.ColumnMappings.Add("REMARKS", "REMARKS");

                    // As on the SQL Server path, the batch size is set to 0.
                    bulkCopy.BatchSize = 0;


                    bulkCopy.WriteToServer(NewDt);

                    bulkCopy.Close();

                }







            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// This builds the header charge lines from the business type's other-charge definition.
        /// Calculated values start at 0, and a charge id of -1 leaves the header without charges.
        /// </summary>
        private MMHeadDTO AssignHeaderCharges(int HeaderChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, LumenWorks.Framework.IO.Csv.CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            try
            {

                // CurrencyId stays -1 and the conversion stays 1 when the header has no party
                // branch. These two values go onto every charge line built below.
                int CurrencyId = -1;
                double TransactionCurrencyConversion = 1;
                int BaseCurrencyId = -1;

                // The base currency is the sending OU's currency, and rates are looked up from it
                // to the party branch currency.
                BaseCurrencyId = OuCurrencyId;
                int CommonLocalCurrencyId = 2;
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    // ExchangeDTOs is loaded in descending date order, so [0] is the latest rate
                    // dated on or before the document date. With no match, or with no party
                    // branch, the conversion stays 1.
                    List<ExchangeDTO> AssignExchangeDTO = ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate).ToList();
                    if (AssignExchangeDTO.Count > 0)
                    {
                        TransactionCurrencyConversion = System.Convert.ToDouble(AssignExchangeDTO[0].TempExchangeConversionRate);
                    }
                }


                if (HeaderChargeId != -1)
                {

                    List<MMChargesDTO> HeaderMMChargesDTO = new List<MMChargesDTO>();

                    // The charge definition is looked up by id in the cached ChargeDTOs.
                    List<ChargeDTO> ChargeDTO = ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == HeaderChargeId).ToList();
                    if (ChargeDTO.Count == 0)
                    {
                        // The charge id comes from the business type. The cache built in
                        // DefineCacheForonlyOneTransaction must contain it, or this row stops the
                        // import.
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + HeaderChargeId);
                    }
                    ChargeDTO ChargeDTO11 = ChargeDTO[0];
                    // One charge line is built for each detail of the charge definition, in the
                    // definition's order. The header's MMChargesArray is then replaced by these
                    // lines.
                    for (int i = 0; i < ChargeDTO11.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO MMChargesDTO = new MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        // The detail serial number is narrowed to short for the charge line.
                        MMChargesDTO.MMChargesSlNo = (short)ChargeDTO11.ChargeDetailArray[i].ChargeDetailSlNo;
                        MMChargesDTO.FormulaId = ChargeDTO11.ChargeDetailArray[i].FormulaId;
                        for (int Fieldno = 0; Fieldno < FieldCount; Fieldno++)
                        {
                            // A header charge input comes from the file column named "h-" followed
                            // by the element code, compared without regard to case. If several
                            // columns match, the last one wins. An element with no column keeps
                            // the default input value, and a non-numeric cell throws.
                            if (headers[Fieldno].ToString().ToLower() == ("h-" + ChargeDTO11.ChargeDetailArray[i].ChargeElementCode.ToLower()))
                            {
                                MMChargesDTO.MMChargesInputValue = System.Convert.ToDouble(csv[Fieldno]);

                            }

                        }
                        MMChargesDTO.MMChargesInputType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailInputValueType;
                        // The calculated-on, calculated value, plus, minus and FC amounts all
                        // start at 0.
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = ChargeDTO11.ChargeDetailArray[i].ChargeDetailId;
                        MMChargesDTO.ChargeDetailOperationType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailOperationType;
                        MMChargesDTO.ChargeDetailFormulaId = ChargeDTO11.ChargeDetailArray[i].FormulaId;
                        MMChargesDTO.FormulaName = ChargeDTO11.ChargeDetailArray[i].FormulaName;
                        MMChargesDTO.FormulaExpression = ChargeDTO11.ChargeDetailArray[i].FormulaExpression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = CurrencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = TransactionCurrencyConversion;
                        MMChargesDTO.PartyAccountId = ChargeDTO11.ChargeDetailArray[i].PartyAccountId;
                        MMChargesDTO.ContraAccountId = ChargeDTO11.ChargeDetailArray[i].ContraAccountId;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;
                        MMChargesDTO.ChargeDetailPartyAccountType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        MMChargesDTO.ChargeDetailContraAccountType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailContraAccountType;
                        HeaderMMChargesDTO.Add(MMChargesDTO);
                    }

                    MMHeadDTO.MMChargesArray = HeaderMMChargesDTO;

                }
                // The same header object that was passed in is returned, with its charges replaced
                // only when a charge id is set.
                return MMHeadDTO;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This builds the detail charge lines from the additional-charge definition. A charge id
        /// of -1 leaves the line without charges.
        /// </summary>
        private MMDetailDTO AssignDetailCharges(int DetailChargeId, MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, MMDetailDTO MMDetailDTO, LumenWorks.Framework.IO.Csv.CsvReader csv, int FieldCount, string[] headers, IGenericLazyLoadingFrameDAL GenericDal, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            try
            {
                int CurrencyId = -1;
                double TransactionCurrencyConversion = 1;
                int BaseCurrencyId = -1;
                int CommonLocalCurrencyId = 2;

                BaseCurrencyId = OuCurrencyId;
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    // Same rule as for header charges: the newest rate up to the document date, or
                    // 1 if none is found.
                    List<ExchangeDTO> AssignExchangeDTO = ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate).ToList();

                    if (AssignExchangeDTO.Count > 0)
                    {
                        TransactionCurrencyConversion = System.Convert.ToDouble(AssignExchangeDTO[0].TempExchangeConversionRate);
                    }
                }


                if (DetailChargeId != -1)
                {
                    // A detail charge id missing from the cache throws here, as it does for header
                    // charges.
                    List<ChargeDTO> ChargeDTO = ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == DetailChargeId).ToList();
                    if (ChargeDTO.Count == 0)
                    {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + DetailChargeId);
                    }
                    ChargeDTO ChargeDTO11 = ChargeDTO[0];
                    List<MMChargesDTO> MMChargesDTO1 = new List<MMChargesDTO>();
                    for (int i = 0; i < ChargeDTO11.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO MMChargesDTO = new MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (short)ChargeDTO11.ChargeDetailArray[i].ChargeDetailSlNo;
                        MMChargesDTO.FormulaId = ChargeDTO11.ChargeDetailArray[i].FormulaId;
                        for (int Fieldno = 0; Fieldno < FieldCount; Fieldno++)
                        {
                            // A detail charge input comes from the column named exactly as the
                            // element code, compared without regard to case. There is no "h-"
                            // prefix, which keeps it apart from header charges.
                            if (headers[Fieldno].ToString().ToLower() == ChargeDTO11.ChargeDetailArray[i].ChargeElementCode.ToLower())
                            {
                                MMChargesDTO.MMChargesInputValue = System.Convert.ToDouble(csv[Fieldno]);

                            }

                        }
                        MMChargesDTO.MMChargesInputType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailInputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = ChargeDTO11.ChargeDetailArray[i].ChargeDetailId;
                        MMChargesDTO.ChargeDetailOperationType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailOperationType;
                        MMChargesDTO.ChargeDetailFormulaId = ChargeDTO11.ChargeDetailArray[i].FormulaId;
                        MMChargesDTO.FormulaName = ChargeDTO11.ChargeDetailArray[i].FormulaName;
                        MMChargesDTO.FormulaExpression = ChargeDTO11.ChargeDetailArray[i].FormulaExpression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = CurrencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = TransactionCurrencyConversion;
                        MMChargesDTO.PartyAccountId = ChargeDTO11.ChargeDetailArray[i].PartyAccountId;
                        MMChargesDTO.ContraAccountId = ChargeDTO11.ChargeDetailArray[i].ContraAccountId;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;
                        MMChargesDTO.ChargeDetailPartyAccountType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        MMChargesDTO.ChargeDetailContraAccountType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailContraAccountType;
                        // Detail charge lines also carry the input data field type and id, which
                        // header charge lines do not.
                        MMChargesDTO.InputDataFieldType = ChargeDTO11.ChargeDetailArray[i].ChargeDetailInputDataFieldType;
                        MMChargesDTO.FormualBasedFormulaId = ChargeDTO11.ChargeDetailArray[i].InputDataFieldId;
                        MMChargesDTO1.Add(MMChargesDTO);
                    }
                    MMDetailDTO.MMChargesArray = MMChargesDTO1;
                    // Detail charges are kept in charge serial-number order.
                    MMDetailDTO.MMChargesArray = MMDetailDTO.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();

                }

                // The same detail object is returned, with charges set only when the charge id is
                // not -1.
                return MMDetailDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }




        }
        /// <summary>
        /// With no exception, the mail body reports a validation failure. Otherwise it includes the
        /// message and, if present, the inner exception.
        /// </summary>
        private void GenerateMailError(Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            ICommonFunctionFrameDAL com = new CommonFunctionFrameDAL();
            try
            {
                // The body is built from the subject and, when there is an exception, its message.
                string BodyContent = "";
                if (Error != null)
                {
                    BodyContent = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";

                    if (Error.InnerException != null)
                    {
                        // The inner exception is written in full with ToString, which includes its
                        // type and stack trace. The outer error contributes only its message.
                        BodyContent = BodyContent + "Inner Exception: " + Error.InnerException.ToString() + "\r\n\r\n\r\n";
                    }

                }
                else
                {
                    BodyContent = "Hi\r\n" + "Validation Failed" + "\r\n";
                }

                // Path and FileName are handed on to GenerateMail along with the subject, event
                // type and body.
                com.GenerateMail(LoginDTO, Subject, EventTypeId, null, BodyContent, Path, FileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                com = null;
            }
        }
        /// <summary>
        /// Returns one page of branch transfer output rows as a JSON string. FirstNumber and
        /// MaxResult are passed to the data layer together with the criteria, and the returned list
        /// is serialized.
        /// </summary>
        public string GetBranchTransferLoad(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IList<BranchTransferOutputDTO> BranchTransferOutputDTOs = null;
            IBranchTransferDAL BranchTransferDAL = new BranchTransferDAL();
            ICommonFunctionFrameDAL com = new CommonFunctionFrameDAL();
            string json = "";
            try
            {
                BranchTransferOutputDTOs = BranchTransferDAL.GetBranchTransferLoad(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                json = com.SerializeJosn(BranchTransferOutputDTOs);
                return json;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                BranchTransferOutputDTOs = null;
                BranchTransferDAL = null;
                com = null;
                json = null;

            }
        }
        /// <summary>
        /// This writes the input DTOs as a CSV with the headers the loaders expect, copies it into
        /// the attachment folder under a unique name, and starts the background import with IsSkip
        /// 0.
        /// </summary>
        public string SaveBranchTransferDTOBased(List<BranchTransferInputDTO> BranchTransferInputDTOs, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            StringBuilder builder = new StringBuilder();
            ICommonFunctionFrameDAL com = new CommonFunctionFrameDAL();
            MMHeadImportusingDump FrameworkSocketproxy = new MMHeadImportusingDump();
            try
            {
                // Each request writes its CSV into its own GUID folder under
                // BranchTransferCsvImport before the file is copied for import.
                string Path = com.ReadValueFromCommonConfig("LogPath") + "/BranchTransferCsvImport/" + System.Guid.NewGuid().ToString() + "/";
                if (!Directory.Exists(Path))
                {
                    Directory.CreateDirectory(Path);
                }
                // Header names must match the lower-cased names the loaders look for.
                string headers = "FROMBRANCH,TOBRANCH,ITEMCODE,ITEMNAME,SKUCODE,SKUNAME,QUANTITY,REMARKS";
                builder = new StringBuilder();
                builder.Append(headers);
                builder.AppendLine();
                // Each input DTO becomes one line, with its values in the header order and joined
                // by commas.
                for (int a = 0; a < BranchTransferInputDTOs.Count; a++)
                {
                    builder.Append(System.Convert.ToString(BranchTransferInputDTOs[a].FROMBRANCH)).Append(",");
                    builder.Append(System.Convert.ToString(BranchTransferInputDTOs[a].TOBRANCH)).Append(",");
                    builder.Append(System.Convert.ToString(BranchTransferInputDTOs[a].ITEMCODE)).Append(",");
                    builder.Append(System.Convert.ToString(BranchTransferInputDTOs[a].ITEMNAME)).Append(",");
                    builder.Append(System.Convert.ToString(BranchTransferInputDTOs[a].SKUCODE)).Append(",");
                    builder.Append(System.Convert.ToString(BranchTransferInputDTOs[a].SKUNAME)).Append(",");
                    builder.Append(System.Convert.ToString(BranchTransferInputDTOs[a].QUANTITY)).Append(",");
                    builder.Append(System.Convert.ToString(BranchTransferInputDTOs[a].REMARKS));
                    builder.AppendLine();

                }
                File.WriteAllText(Path + "Final.csv", builder.ToString());
                string FilePath = com.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // The dashes are removed from the GUID, and the result prefixes the attachment
                // file name.
                var SourceFileName = System.Guid.NewGuid().ToString();
                SourceFileName = SourceFileName.Replace("-", "");

                var SourceToPath = Path + "Final.csv";
                // The GUID prefix keeps each request's file separate in the shared attachment
                // folder.
                var DestinationToPath = SourceFileName + "BranchTransferCsvImportDTO.csv";

                // The copy overwrites any file of the same name in the attachment folder.
                System.IO.File.Copy(SourceToPath, FilePath + DestinationToPath, true);

                // Only the bare file name is passed. The starter resolves it inside the attachment
                // folder and returns once the run is queued, with IsSkip 0.
                MMHeadBranchTransferAsynchImport(DestinationToPath, 0, LoginDTO);



                // The reply reports only that the records were queued. The import result arrives
                // later by mail to this address.
                return "Record sent for processing will be notified to :" + LoginDTO.UserPrimaryMailId;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                com = null;
                FrameworkSocketproxy = null;

            }
        }
        /// <summary>
        /// Both paths are resolved to full paths, and the target must start with the base. For
        /// example, base "/logs/AttachmentFolder/" with name "../x.csv" resolves outside the base
        /// and throws. The unresolved concatenation is returned.
        /// </summary>
        private static string ResolveInFolder(string BaseFolder, string FileName)
        {
            string BaseFull = System.IO.Path.GetFullPath(BaseFolder);
            // GetFullPath collapses segments such as "..", so a name like "sub/../a.csv" resolves
            // inside the base and is accepted.
            string TargetFull = System.IO.Path.GetFullPath(BaseFolder + FileName);
            // The prefix check ignores case, so a base and target that differ only in letter case
            // still count as inside.
            if (!TargetFull.StartsWith(BaseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new MethodNotAllowedException("File name is outside the folder>>" + FileName);
            }
            // The returned path keeps the caller's separators, so callers get the same string that
            // plain concatenation would give.
            return BaseFolder + FileName;
        }
        /// <summary>
        /// This field holds the header row of the file most recently read by the import's second
        /// pass.
        /// </summary>
        private string[] Tempheaders = null;
        /// <summary>
        /// The mutex is static and therefore shared by every instance, which serializes
        /// MMHeadBranchTransferCsvImport across the process.
        /// </summary>
        private static Mutex _sessionMutex = new Mutex();
        /// <summary>
        /// These lists are per instance and are filled during one import. Several of them are set
        /// to null in that import's finally block.
        /// </summary>
        private List<DumpBranchTransferDTO> DumpBranchTransferDTOs = new List<DumpBranchTransferDTO>();
        /// <summary>
        /// Exchange rates are held in descending date order, which the charge helpers rely on.
        /// </summary>
        private List<ExchangeDTO> ExchangeDTOs = new List<ExchangeDTO>();
        /// <summary>
        /// The charge definitions loaded by the cache step are the only source the charge helpers
        /// search.
        /// </summary>
        private List<ChargeDTO> ChargeDTOs = new List<ChargeDTO>();
        /// <summary>
        /// Business types are loaded by the cache step, and their other-charge and
        /// additional-charge ids drive the charge load.
        /// </summary>
        private List<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = new List<BIZTransactionTypeDTO>();
        private List<ItemDTO> ItemDTOs = new List<ItemDTO>();
        /// <summary>
        /// This instance writes the starter's and completion handler's log lines.
        /// </summary>
        LoggingDTO LoggingDTO = new LoggingDTO();
    }
}
