/*
 * Imports a CSV of material-movement documents in the background. Rows are bulk-copied into a
 * per-run copy of DUMPINVOICE. There, a fixed chain of UPDATE (SQL Server) or MERGE (Oracle)
 * statements turns codes into ids, and configured validation queries look for bad rows. If none
 * are found, the CSV is read again and each record is paired by position with its resolved row;
 * the resulting documents get batches, charges and totals before each is saved, deleted or
 * skipped. A status row tracks progress, instance fields cache lookups for the run, and a static
 * mutex admits one import per process at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System.Data;
using Evrenia.FrameworkDAL.DTO.Login;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.IO;
using System.Net.Mail;
using System.Diagnostics;
using Evrenia.FrameworkDAL.DTO.Enum;
using System.Threading;
using System.ComponentModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.MMBLL.MMHead;
using TalraVia.DTO.MMHead;
using Evrenia.AdminDAL.DTO.Currency;
using TalraVia.DTO.Charge;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using TalraVia.DTO.Item;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Poco.Lock; 
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Lot;
using System.Data.OleDb;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using LumenWorks.Framework.IO.Csv;
using Oracle.DataAccess.Client;
using EventLog = Evrenia.FrameworkDAL.Poco.Event.EventLog;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHeadImport
{
    using Charge = TalraVia.Poco.Charge;
    /// <summary>
    /// Holds the state of one import. The lookup lists below are filled during MMHeadCsvImport and
    /// set to null in its finally block, so each instance carries the caches of the run in
    /// progress. The static mutex is shared by every instance.
    /// </summary>
    public class MMHeadImportusingDumpForGETCustomized
    {
        /// <summary>
        /// Log writer used when the background import is started and when getresultMMHead_Completed
        /// reports its outcome.
        /// </summary>
        LoggingDTO LoggingDTO = new LoggingDTO();
        /// <summary>
        /// Receives the CSV header row when MMHeadCsvImport reads the file a second time to build
        /// documents.
        /// </summary>
        String[] Tempheaders = null;
        /// <summary>
        /// Resolved work-table rows in ID order. The build loop reads element Count for CSV record
        /// Count, so the list must hold exactly one row per CSV record in the same order; otherwise
        /// values land on the wrong record or the index runs past the end.
        /// </summary>
        List<DumpInvoiceDTO> DumpInvoiceDTOs = new List<DumpInvoiceDTO>();
        /// <summary>
        /// Every MEXCHANGE rate, newest date first. FindAll keeps this order, so element [0] of a
        /// filtered list is the latest rate dated on or before the document date.
        /// </summary>
        List<ExchangeDTO> ExchangeDTOs = new List<ExchangeDTO>();
        /// <summary>
        /// Charges named as other or additional charge by the business transaction types in the
        /// work table. AssignHeaderCharges and AssignDetailCharges throw if a referenced id is
        /// absent here.
        /// </summary>
        List<ChargeDTO> ChargeDTOs = new List<ChargeDTO>();
        /// <summary>
        /// Business transaction types present in the work table, with their class posting flags. A
        /// header whose type is found here takes the faster batch assignment path.
        /// </summary>
        List<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = new List<BIZTransactionTypeDTO>();
        /// <summary>
        /// Items referenced by the work table with their batch and stock-posting flags, handed to
        /// the batch assignment of each header.
        /// </summary>
        List<ItemDTO> ItemDTOs = new List<ItemDTO>();
        /// <summary>
        /// Static and unnamed, so it is one lock shared by every instance in this process and not
        /// beyond it. MMHeadCsvImport waits on it before touching the database and releases it in
        /// its innermost finally. A mutex belongs to the thread that acquired it, so the wait and
        /// the release must stay in the same method call on the same thread.
        /// </summary>
        static System.Threading.Mutex _sessionMutex = new System.Threading.Mutex();
        
        /// <summary>
        /// Starts an import without waiting for it. The file name is checked against the attachment
        /// folder, the arguments are packed into an MMHeadAsyncImportDTO, and MMHeadCsvAsynch is
        /// invoked through AsyncFunc. Returns true once the work is handed off; the import's
        /// outcome shows only in getresultMMHead_Completed, the event log and the mails sent from
        /// MMHeadCsvAsynch.
        /// </summary>
        public bool MMHeadAsynchGetImport(String FileName,Int32 IsSkip, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            ICSVFileProcessing CSVFileProcessing = new CSVFileProcessing();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            String LogPath = "";
                try 
                {
                    String fleName = FileName;
                    // The attachment folder is the configured LogPath plus /AttachmentFolder/.
                    // MMHeadCsvAsynch and MMHeadCsvImport rebuild the same path, so the uploaded
                    // file must already be there.
                    LogPath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";                    
                    // The returned path is discarded; the call is made for its exception. It
                    // rejects a name such as ../other.csv that would resolve outside the
                    // attachment folder before any background work is started.
                    CombineWithinFolder(LogPath, FileName);
                    MMHeadAsyncImportDTO MMHeadAsyncImportDTO = new MMHeadAsyncImportDTO();
                    MMHeadAsyncImportDTO.FileName = FileName;
                    // Only these fields are set here. ImportIsPreprocess and ImportSubTypeId keep
                    // the values a new MMHeadAsyncImportDTO starts with. MMHeadCsvImport writes
                    // both into the status row and uses the subtype to choose how a validation
                    // failure is reported.
                    MMHeadAsyncImportDTO.SecondFileName = "";
                    MMHeadAsyncImportDTO.LoginDTO = LoginDTO;
                    MMHeadAsyncImportDTO.IsSkip = IsSkip;                    
                    // ImportFileNames is what MMHeadCsvImport stores in the IMPORTFILENAME column
                    // of the MIMPORTSTATUS row.
                    MMHeadAsyncImportDTO.ImportFileNames = fleName;
                    AsyncFunc<MMHeadAsyncImportDTO, string> Func = new AsyncFunc<MMHeadAsyncImportDTO, string>(MMHeadCsvAsynch);
                    // The handler is attached before InvokeAsync, so the completion cannot be
                    // raised before anyone is listening.
                    Func.Completed += getresultMMHead_Completed;
                    LoggingDTO.Write("Calling MMHead Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                    // Returns without waiting. Exceptions thrown later inside MMHeadCsvAsynch do
                    // not reach this method's catch block, which only sees failures from the setup
                    // above.
                    Func.InvokeAsync(MMHeadAsyncImportDTO);
                    LoggingDTO.Write("Called MMHead Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                    return true;
                }
                catch (Exception General)
                {
                    if (GenericDal != null)
                    {
                        GenericDal.Rollback();
                    }
                    throw General;

                }
                finally
                {
                    CSVFileProcessing = null;
                    CommonFunction = new CommonFunctionFrameDAL();
                    GenericDal = null;
                    LogPath = "";
                }            
        }

        /// <summary>
        /// Body of the background import. It marks the login as requiring validation and runs
        /// MMHeadCsvImport. On success it copies the source CSV into the log folder, saves a
        /// completion event in its own session and mails the log folder, choosing the error subject
        /// when any document failed. On failure it saves a failure event, mails the error and
        /// rethrows. Returns the log folder path, or an empty string when validation failed and the
        /// mail was already sent.
        /// </summary>
        public String MMHeadCsvAsynch(MMHeadAsyncImportDTO MMHeadAsyncImportDTO)
        {
            String ImportPath = "";
            IGenericLazyLoadingFrameDAL GenericDal = null;
            FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO IFillFrameDLLEventLogDTOBLLFillEventLogDTO = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Same attachment folder the starter used; needed here for the copy and for the
                // error mail.
                ImportPath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // Set on the LoginDTO shared with MMHeadCsvImport and every DAL session it opens,
                // before any of them is created.
                MMHeadAsyncImportDTO.LoginDTO.IsValidationRequired = 1;
                // An empty result means validation rejected the file outside the special subtype.
                // MMHeadCsvImport has then already marked the status row and sent the failure
                // mail, so the copy and the mail below are skipped.
                String LogFilePath = MMHeadCsvImport(MMHeadAsyncImportDTO.FileName,MMHeadAsyncImportDTO.IsSkip, MMHeadAsyncImportDTO.ImportIsPreprocess, MMHeadAsyncImportDTO.ImportSubTypeId, MMHeadAsyncImportDTO.ImportFileNames, MMHeadAsyncImportDTO.LoginDTO);
                if (LogFilePath != "")
                {
                    // Keeps the source CSV next to the logs it produced; the last argument true
                    // overwrites a copy that is already there.
                    File.Copy(CombineWithinFolder(ImportPath, MMHeadAsyncImportDTO.FileName), CombineWithinFolder(LogFilePath, MMHeadAsyncImportDTO.FileName), true);
                }
                // A fresh session used only for the completion event, opened after MMHeadCsvImport
                // has committed its own work.
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                // The event text and type id are fixed; the user id, machine address and work OU
                // come from the login. The OU is the one MMHeadCsvImport last set on the shared
                // LoginDTO while saving documents.
                EventLogDTO EventLogDTO = IFillFrameDLLEventLogDTOBLLFillEventLogDTO.FillEventLog("MMHead Import Completed Successfully..", "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed with Please check attached log", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                EventLog EventLog = CommonFunction.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericDal.SaveWithoutEvent<EventLog>(EventLog, MMHeadAsyncImportDTO.LoginDTO);
                GenericDal.Commit();
                if (LogFilePath != "")
                {

                    // IMPORT.txt is written by the save loop of MMHeadCsvImport, with one entry
                    // per document.
                    String data = CommonFunction.GetStringFromFile(LogFilePath + "\\IMPORT.txt");
                    // "Record not saved for " is the exact prefix the save loop writes when Save
                    // or Delete throws. One failed document out of many is therefore enough to
                    // send the error subject instead of the finished one.
                    if (data.Contains("Record not saved for "))
                    {
                        CommonFunction.GenerateMail(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import Error............", -1399999499, null, "Hi\r\nPFA", LogFilePath, "");
                    }
                    else
                    {
                        CommonFunction.GenerateMail(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import Finished", -1399999670, null, "Hi\r\nPFA", LogFilePath, "");
                    }
                }
                // The log folder path becomes the result string of the background call.
                return LogFilePath;
            }
            catch (Exception ex)
            {
                // If the success path failed after the event session was opened, its uncommitted
                // work is rolled back before the failure is recorded.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }

                try
                {
                    // The failure event goes through a new session, so it is not lost along with
                    // the rolled-back one.
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                    EventLogDTO EventLogDTO = new EventLogDTO();
                    // When the exception wraps another, the inner message is recorded; otherwise
                    // the outer one is.
                    if (ex.InnerException != null)
                    {
                        EventLogDTO = IFillFrameDLLEventLogDTOBLLFillEventLogDTO.FillEventLog("MMHead Import failed to complete  due to " + ex.InnerException.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", " MMHead Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    }
                    else
                    {
                        EventLogDTO = IFillFrameDLLEventLogDTOBLLFillEventLogDTO.FillEventLog("MMHead Import failed to complete  due to " + ex.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    }

                    EventLog EventLog = CommonFunction.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                    GenericDal.SaveWithoutEvent<EventLog>(EventLog, MMHeadAsyncImportDTO.LoginDTO);
                    GenericDal.Commit();
                }
                catch (Exception ex1)
                {
                    // A failure while logging is rolled back and swallowed, so the original
                    // exception is still mailed and rethrown below.
                    if (GenericDal != null)
                    {
                        GenericDal.Rollback();
                    }
                }
                // Mails the original exception, passing the attachment folder and the source file
                // name to the mail helper.
                GenerateMailError(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import failed to complete", -1399999499, ex, ImportPath, MMHeadAsyncImportDTO.FileName);                
                // Rethrown so the background call ends in error and getresultMMHead_Completed logs
                // e.Error.
                throw ex;
            }
            finally
            {                
                IFillFrameDLLEventLogDTOBLLFillEventLogDTO = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Runs one import end to end. It records a status row, creates a per-run DUMPINVOICE
        /// table, bulk-loads the CSV, resolves codes to ids and runs lock validations. It then
        /// loads caches, builds documents from the CSV plus the resolved rows, assigns batches and
        /// charges, totals them and saves each document. Returns the log folder, or an empty string
        /// when validation failed outside the special subtype. The finally block drops the work
        /// table and closes the status row whether or not anything threw.
        /// </summary>
        public String MMHeadCsvImport(String FileName, int IsSkip, int IsImportPreProcess, int ImportSubTypeId, String FileNames, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            // Separate session variable for status-row updates, so they commit apart from the
            // import work.
            IGenericLazyLoadingFrameDAL GenericDalBatch = null;
            ILogFrameDAL LogFrameDAL = new LogFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            // Stays empty until the work table name is generated; the finally block only drops a
            // table when it is set.
            string tableid = "";
            string Query = "";
            // Id of the MIMPORTSTATUS row for this run; every progress update is keyed on it.
            int ImportStatusId = 0;
            IMMHeadBLL MMHeadBLL = new MMHeadBLL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            String tempFilePath = "";
            String LogFilePath = "";
            // Phase timings in milliseconds, collected between the restarts below and written to
            // Timing.txt in the log folder.
            Stopwatch sw;
            try
            {
                sw = Stopwatch.StartNew();
                sw.Start();
                LoginDTO.IsTransactionBeginRequired = 2;
                // Blocks until any other import in this process has finished. It is released only
                // in the innermost finally at the end, so an exception anywhere after this point
                // still frees it.
                _sessionMutex.WaitOne();
                tempFilePath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // Checked path of the uploaded CSV. It is read by the bulk-load step and by the
                // document-building loop, and copied into the log folder when validation fails.
                String filepath = CombineWithinFolder(tempFilePath, FileName);
                // MMHeadDTOs is searched to find an existing header for a document key.
                // FinalMMHeadDTOs holds the same header objects in the order they were first seen,
                // and it is what gets processed and saved.
                List<MMHeadDTO> MMHeadDTOs = new List<MMHeadDTO>();

                List<MMHeadDTO> FinalMMHeadDTOs = new List<MMHeadDTO>();
                String Query1 = "";
                // The insert returns the new IMPORTSTATUSID: SQL Server through OUTPUT
                // Inserted.IMPORTSTATUSID, Oracle through RETURNING INTO :id. The document
                // counters and IMPORTSTATUS all start at 0.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    Query1 = "insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,\r\nTOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)\r\nOutput Inserted.IMPORTSTATUSID values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,getdate(),:tenantid)";
                }
                else
                {
                    Query1 = "insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,\r\nTOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)\r\nvalues(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,sysdate,:tenantid)  RETURNING IMPORTSTATUSID INTO :id";


                }
                // Named values are substituted into the text. Because ':importtype' and
                // ':importfilename' sit inside quotes in the SQL, those two become string
                // literals. :id is not in this list and is left in the text for
                // ExecutequeryForEventLog.
                String[] paramName = new String[] { "ouid", "entityid", "ispreprocess", "importtype", "importsubtypeid", "importfilename", "userid", "tenantid" };
                // The entity id is a fixed value and the import type is 0. Preprocess and subtype
                // come from the caller, the file name from ImportFileNames, and the tenant from
                // ClientId.
                object[] paramValue = new object[] { LoginDTO.WorkOUId, -1899997952, IsImportPreProcess, 0, ImportSubTypeId, FileNames, LoginDTO.UserId, LoginDTO.ClientId };
                Query1 = CommonFunction.ChangedByNamedParam(Query1, paramName, paramValue);
                // The returned value is used as the status row id by every later update.
                ImportStatusId = ApplicationConnection.ExecutequeryForEventLog(Query1, LoginDTO);
                // The start time is stamped in a separate statement through its own session and
                // committed at once. The status row therefore shows the run as started even if
                // later steps fail.
                Query1 = "UPDATE MIMPORTSTATUS set STARTDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                GenericDalBatch = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Plain text replacement of the integer id; every later status update follows the
                // same pattern.
                Query1 = Query1.Replace(":importstatusid", ImportStatusId.ToString());
                GenericDalBatch.ExceuteQuery(Query1, LoginDTO);
                GenericDalBatch.Commit();
                // A new GUID without hyphens gives a 32-character suffix, so each run works on its
                // own table named DUMPINVOICE followed by those 32 hex digits.
                tableid = System.Guid.NewGuid().ToString();
                tableid = tableid.Replace("-", "");

                // Names and values substituted into every later statement; :tableid is what
                // directs each query at this run's table.
                String[] content_array = new String[] { "tableid", "ouid", "preiodid" };
                object[] value_array = new object[] { tableid, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                String Querya = "";
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    // The always-false condition copies DUMPINVOICE's columns without any rows.
                    // Oracle uses CREATE TABLE ... AS SELECT for the same purpose.
                    Querya = "SELECT * INTO DUMPINVOICE:tableid from DUMPINVOICE where 1<>1";
                }
                else
                {
                    Querya = "CREATE TABLE  DUMPINVOICE:tableid AS SELECT * FROM DUMPINVOICE where 1<>1";
                }

                Querya = CommonFunction.ChangedByNamedParam(Querya, content_array, value_array);
                // Committed before the bulk load, which writes over a connection of its own and
                // needs the table to exist already.
                GenericDal.ExceuteQuery(Querya, LoginDTO);
                GenericDal.Commit();


                // SQL Server rows are loaded with SqlBulkCopy; every other database type goes
                // through the Oracle loader.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    DumpFileNew(filepath, FileName, LoginDTO, tableid);
                }
                else
                {
                    DumpFileNewOracle(filepath, FileName, LoginDTO, tableid);
                }

                String Query2 = "";
                // Oracle resolution: each MERGE fills id columns of the work table from a master
                // table by matching codes, in its own session and commit. Order matters because
                // later merges match on ids filled earlier: branch needs PARTYID, business type
                // needs PERIODID and OUID, account needs ITEMID and TAXTRANSACTIONTYPEID, the
                // existing-document check needs the business type, and addresses need the class
                // and branch. Rows whose code finds no match keep the column as loaded and get
                // defaults in the read-back query.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    Query2 = "";
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // OU code to OUID and the OU's currency, which later serves as the base
                    // currency when exchange rates are looked up.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n         (SELECT * from MORGANIZATIONUNIT) b\r\n         ON(     a.OUCODE = b.ORGANIZATIONUNITCODE)       \r\n         when matched then  \r\n         update   set   A.OUID=B.oUID ,A.OUCURRENCYID=b.CURRENCYid \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Delivery OU: a blank DELIVERYOUCODE falls back to OUCODE. A row with OUCODE
                    // 'A' and no delivery code therefore takes the DELIVERYOUID configured in
                    // MOULEVELSETTING for OU 'A'.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n             (SELECT ou.ORGANIZATIONUNITCODE,ousetting.DELIVERYOUID from MORGANIZATIONUNIT ou , MOULEVELSETTING ousetting where  ou.OUID = ousetting.OUID) b\r\n             ON(CASE WHEN (a.DELIVERYOUCODE is null or a.DELIVERYOUCODE='')  THEN  a.OUCODE ELSE a.DELIVERYOUCODE END  = b.ORGANIZATIONUNITCODE) \r\n             when matched then  \r\n             update   set   A.DELIVERYOUID = b.DELIVERYOUID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Period code to PERIODID; needed before the business type and
                    // existing-document merges, which match on it.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n             (SELECT * from MPERIOD) b\r\n             ON(a.PERIODCODE = b.PERIODCODE) \r\n             when matched then  \r\n             update   set   A.PERIODID = b.PERIODID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Party code to PARTYID; the branch merge below matches on this id.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n              (SELECT * from MPARTY) b\r\n              ON(a.PARTYCODE = b.PARTYCODE) \r\n              when matched then  \r\n              update   set   A.PARTYID = b.PARTYID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Ship-to party: a blank code is compared as 'NONE'. It only resolves if a
                    // party with code 'NONE' exists; otherwise SHIPTOPARTYID stays unset.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n             (SELECT * from MPARTY) b\r\n              ON(Case when (a.SHIPTOPARTYCODE is null or a.SHIPTOPARTYCODE ='') then 'NONE' else a.SHIPTOPARTYCODE end  = b.PARTYCODE) \r\n             when matched then  \r\n             update   set   A.SHIPTOPARTYID = b.PARTYID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Branch codes are matched together with PARTYID, so the same branch code
                    // under two parties resolves to each party's own branch. The branch currency
                    // becomes the document currency.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n        (SELECT * from MPARTYBRANCH) b\r\n        ON(a.PARTYBRANCHCODE = b.PARTYBRANCHCODE AND a.PARTYID=b.PARTYID  ) \r\n        when matched then  \r\n        update   set   A.PARTYBRANCHID = b.PARTYBRANCHID,A.PARTYBRANCHCURRENCYID=b.CURRENCYID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The business transaction type is matched by code within the row's OU and
                    // period. Its charge ids, batch and movement flags, posting type and class
                    // posting settings are copied so the build loop can read them per row.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n      (SELECT biztype.OUID,biztype.PERIODID, biztype.BIZTRANSACTIONTYPECODE,biztype.BIZTRANSACTIONTYPEID,biztype.OTHERCHARGEID,biztype.ADDITIONALCHARGEID,biztype.ISBATCHCREATIONPOSSIBLE,biztype.ISBATCHDETAILS,\r\n       biztype.ISMOVEMENTTYPE,biztype.ACCOUNTPOSTTYPE,bitypeclass.INPUTPOSTTYPE,bitypeclass.OUTPUTPOSTTYPE,bitypeclass.STOCKPOSTTYPE,bitypeclass.FROMADDRESS,bitypeclass.BIZTRANSACTIONCLASSID   \r\n       from MBIZTRANSACTIONTYPE biztype , MBIZTRANSACTIONCLASS bitypeclass where  biztype.BIZTRANSACTIONCLASSID = bitypeclass.BIZTRANSACTIONCLASSID) b \r\n       ON(a.BIZTRANSACTIONTYPECODE = b.BIZTRANSACTIONTYPECODE  AND A.PERIODID=b.PERIODID AND A.PERIODID=b.PERIODID and a.ouid=b.ouid   )  \r\n       when matched then   \r\n       update   set   A.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID  \r\n        ,A.OTHERCHARGEID=b.OTHERCHARGEID  \r\n        ,A.ADDITIONALCHARGEID=b.ADDITIONALCHARGEID  \r\n        ,A.ISBATCHCREATIONPOSSIBLE=b.ISBATCHCREATIONPOSSIBLE  \r\n        ,A.ISMOVEMENTTYPE=b.ISMOVEMENTTYPE  \r\n        ,A.ACCOUNTPOSTTYPE=b.ACCOUNTPOSTTYPE  \r\n        ,A.CLASSINPUTPOSTTYPE=b.INPUTPOSTTYPE  \r\n        ,A.CLASSOUTPUTPOSTTYPE=b.OUTPUTPOSTTYPE  \r\n        ,A.CLASSSTOCKPOSTTYPE=b.STOCKPOSTTYPE  \r\n        ,A.CLASSSFROMADDRESS=b.FROMADDRESS  \r\n        ,A.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID,A.ISBATCHDETAILS=B.ISBATCHDETAILS  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Store code to STOREID.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n            (SELECT * from MSTORE) b\r\n            ON(a.STORECODE = b.STORECODE ) \r\n            when matched then  \r\n            update   set   A.STOREID = b.STOREID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Destination store code to TOSTOREID, looked up in the same store table.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n        (SELECT * from MSTORE) b\r\n        ON(a.TOSTORECODE = b.STORECODE ) \r\n        when matched then  \r\n        update   set   A.TOSTOREID = b.STOREID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Tax type code to TAXTRANSACTIONTYPEID; the account merge below matches on
                    // it.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n        (SELECT * from MTRANSACTIONTYPE) b\r\n        ON(a.TAXTYPECODE = b.TRANSACTIONTYPECODE ) \r\n        when matched then  \r\n        update   set   A.TAXTRANSACTIONTYPEID = b.TRANSACTIONTYPEID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Item code to ITEMID, plus the batch, unique-batch and stock-posting flags
                    // and the item weight, which the build loop multiplies by quantity.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n             (SELECT * from MITEM) b\r\n             ON(a.ITEMCODE = b.ITEMCODE ) \r\n             when matched then  \r\n             update   set   A.ITEMID = b.ITEMID,a.ISBATCHSTOCK=b.ISBATCHSTOCK,a.ISUNIQUEBATCH=b.ISUNIQUEBATCH ,a.ISSTOCKPOSTING=b.ISSTOCKPOSTING,a.ITEMWEIGHT=b.WEIGHT \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // SKU: a blank code is compared as 'NONE'.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n           (SELECT * from MSKU) b\r\n           ON(case when (a.SKUCODE is null or a.SKUCODE='') then 'NONE' else a.SKUCODE END  =b.SKUCODE ) \r\n           when matched then  \r\n           update   set   A.SKUID =b.SKUID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Account for rows whose ACCOUNTCODE is 'NONE': the item's material account
                    // detail for the row's tax transaction type supplies the account column chosen
                    // by the type's TYPE. For example, TYPE 2 takes PURCHASEACCOUNTID, TYPE 3
                    // takes SALESRETURNACCOUNTID, and TYPE 0 and 5 give -1. Only the id is set
                    // here; the SQL Server version also copies the account code.
                    Query2 = "merge into DUMPINVOICE:tableid xx using\r\n             (  \r\n             select \r\n                    a.TRANSACTIONTYPEID as TransactionTypeId, \r\n                    C.ITEMID as ItemId, \r\n                   CASE d.TYPE \r\n                   when 0 then -1     --Transfer \r\n                   when 1 then a.SALESACCOUNTID     --Sales \r\n                   when 2 then a.PURCHASEACCOUNTID    --Purchase \r\n                   when 3 then a.SALESRETURNACCOUNTID     --Sales Return \r\n                   when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return \r\n                   when 5 then -1     --Others \r\n                   when 6 then a.SALESACCOUNTID     --Jobwork \r\n                   when 7 then a.PURCHASEACCOUNTID     --Jobwork return \r\n                   when 8 then a.PURCHASEACCOUNTID    --subcontract \r\n                   when 9 then a.SALESACCOUNTID    --subcontract Return \r\n                   end as AccountId,       \r\n                   e.AccountCode as AccountCode       \r\n                    from  \r\n                   MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e \r\n                   where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID \r\n                   and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID \r\n                   and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID \r\n                   and CASE d.TYPE \r\n                   when 0 then -1     --Transfer \r\n                   when 1 then a.SALESACCOUNTID     --Sales \r\n                   when 2 then a.PURCHASEACCOUNTID    --Purchase \r\n                   when 3 then a.SALESRETURNACCOUNTID     --Sales Return \r\n                   when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return \r\n                   when 5 then -1     --Others \r\n                   when 6 then a.SALESACCOUNTID     --Jobwork \r\n                   when 7 then a.PURCHASEACCOUNTID     --Jobwork return \r\n                   when 8 then a.PURCHASEACCOUNTID    --subcontract \r\n                   when 9 then a.SALESACCOUNTID    --subcontract Return \r\n                   end=e.accountid \r\n                   )SUB  \r\n              ON(xx.ITEMID=sub.itemid AND xx.TAXTRANSACTIONTYPEID=sub.TransactionTypeId AND xx.ACCOUNTCODE='NONE' )  \r\n               when matched then   \r\n               update   set   xx.AccountiD =sub.ACCOUNTID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                    // Marks rows whose document already exists with the same number, business
                    // type, period and OU. DOCUMENTID gets the existing id and VERSION its
                    // version. DOCUMENTID becomes -2 instead when SOURCEMODIFIEDON equals the
                    // stored REVISIONDATE formatted as DD-MON-YYYY hh24:mi:ss, and the save loop
                    // skips such rows as unchanged.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n              (SELECT * from TMMHEAD) b\r\n              ON(A.DOCUMENTNUMBER=B.DOCUMENTNUMBER AND A.BIZTRANSACTIONTYPEID=B.BIZTRANSACTIONTYPEID AND  A.PERIODID=B.PERIODID  AND  A.OUID=B.OUID) \r\n              when matched then  \r\n              update   set   A.DOCUMENTID =CASE WHEN  a.SOURCEMODIFIEDON=TO_CHAR(b.REVISIONDATE,'DD-MON-YYYY hh24:mi:ss') then -2 else b.DOCUMENTID END, A.VERSION=B.VERSION \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // SLNO numbers the rows 1, 2, 3 and so on in ID order.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n              (SELECT ID,Row_number() OVER(ORDER BY id)SLNO FROM   DUMPINVOICE:tableid) b\r\n              ON(A.ID=B.ID) \r\n              when matched then  \r\n              update   set   A.SLNO =b.SLNO  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Payment term; a blank code is compared as 'NONE'.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n              (SELECT * FROM MPAYMENTTERM) b\r\n              ON(case when (a.PAYMENTTERMCODE is null or A.PAYMENTTERMCODE='') then 'NONE' else A.PAYMENTTERMCODE end=B.PAYMENTTERMCODE) \r\n              when matched then  \r\n              update   set   A.PAYMENTTERMID =b.PAYMENTTERMID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Route; a blank code is compared as 'NONE'.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n             (SELECT * FROM MROUTE) b\r\n             ON(case when (a.ROUTECODE is null or A.ROUTECODE='') then 'NONE' else A.ROUTECODE end=B.ROUTECODE) \r\n             when matched then  \r\n             update   set   A.ROUTEID =b.ROUTEID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                    // Incharge employee; a blank code is compared as 'NONE' here, while the SQL
                    // Server version falls back to the greatest employee code.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n            (SELECT * FROM MEMPLOYEE) b\r\n             ON(case when (a.INCHARGECODE is null or A.INCHARGECODE='') then 'NONE' else A.INCHARGECODE end=B.EMPLOYEECODE) \r\n             when matched then  \r\n             update   set   A.INCHARGEID =b.EMPLOYEEID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                    // Bill-to and ship-to addresses both follow the business transaction class.
                    // FROMADDRESS 0 takes the OU's address from MADDRESS for the fixed object
                    // type, and 1 takes the party branch's default address. Anything else, or no
                    // match in the outer joins, gives -1 through nvl.
                    Query2 = "merge into DUMPINVOICE:tableid XX using    \r\n       (SELECT A.ID, \r\n                     CASE B.FROMADDRESS \r\n                       WHEN 0 THEN D.ADDRESSID --OU \r\n                       WHEN 1 THEN C.DEFAULTADDRESSID --PARTYBRANCG \r\n                     END AS ADDRESSID \r\n              FROM   DUMPINVOICE:tableid A \r\n                     LEFT OUTER JOIN MBIZTRANSACTIONCLASS B \r\n                       ON ( A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID ) \r\n                     LEFT OUTER JOIN MPARTYBRANCH C \r\n                       ON ( A.PARTYBRANCHID = C.PARTYBRANCHID ) \r\n                     LEFT OUTER JOIN MADDRESS D \r\n                       ON ( A.OUID = D.OBJECTID \r\n                            AND D.OBJECTTYPEID = -1899999977 )) SUB \r\n      ON( XX.ID =SUB.ID)  \r\n      when matched then   \r\n           update   set   XX.BILLTOADDRESSID =nvl(SUB.ADDRESSID, -1),XX.SHIPTOADDRESSID= nvl(SUB.ADDRESSID, -1) \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Where a ship-to party code is present, that party's default address replaces
                    // the ship-to address set above; this merge runs after the address merge, so
                    // it wins.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n         (SELECT * FROM MPARTY) b\r\n         ON(A.SHIPTOPARTYID = b.PARTYID and A.SHIPTOPARTYCODE IS NOT NULL) \r\n         when matched then  \r\n         update   set   A.SHIPTOADDRESSID =ISNULL(B.DEFAULTADDRESSID, -1)  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Inter-OU code to INTEROUID; blank is compared as 'NONE'.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n               (SELECT * FROM MORGANIZATIONUNIT) b\r\n               ON( case when (A.INTEROUCODE is null or A.INTEROUCODE='') then 'NONE' else A.INTEROUCODE end = B.ORGANIZATIONUNITCODE) \r\n               when matched then  \r\n               update   set   A.INTEROUID =b.ouid \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Purchase UOM and item name, looked up by the already resolved ITEMID. The
                    // build loop uses them as the detail's transaction UOM and product
                    // description.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n               (SELECT * FROM MITEM) b\r\n               ON( A.ITEMID = B.ITEMID) \r\n               when matched then  \r\n               update   set   A.PURCHASEUOMID =b.PURCHASEUOMID,A.ITEMPARTICULARS=B.ITEMNAME\r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Stock UOM id and its number of decimals, reached through the item's
                    // STOCKUOMID.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n                (SELECT AA.ITEMID,BB.UOMID,BB.NOOFDECIMALS FROM MITEM AA, MUOM BB WHERE AA.STOCKUOMID=BB.UOMID) b\r\n                ON( A.ITEMID=B.ITEMID) \r\n                when matched then  \r\n                update   set   A.STOCKUOMID =b.UOMID,STOCKUOMNOOFDECIMALS=B.NOOFDECIMALS \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Pack code to PACKID; blank is compared as 'NONE'.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n           (SELECT * FROM MPACK) b\r\n           ON( case when (A.PACKCODE is null or A.PACKCODE='') then 'NONE' else A.PACKCODE end = B.PACKCODE) \r\n           when matched then  \r\n           update   set   A.PACKID =b.PACKID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Warranty item code to WARRANTYITEMID; blank is compared as 'NONE', which is
                    // also the loader's default.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n     (SELECT * FROM MITEM) b\r\n     ON( case when (A.WARRANTYITEMCODE is null or A.WARRANTYITEMCODE='') then 'NONE' else A.WARRANTYITEMCODE end = B.ITEMCODE) \r\n     when matched then  \r\n     update   set   A.WARRANTYITEMID =b.ITEMID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Warranty SKU code to WARRANTYSKUID, with the same 'NONE' handling.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n             (SELECT * FROM MSKU) b\r\n             ON( case when (A.WARRANTYSKUCODE is null or A.WARRANTYSKUCODE='') then 'NONE' else A.WARRANTYSKUCODE end = B.SKUCODE) \r\n             when matched then  \r\n             update   set   A.WARRANTYSKUID =b.SKUID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();
                    
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Reference employee code to REFERENCEEMPLOYEEID, with no blank fallback; the
                    // next merge matches on this id.
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n             (SELECT * FROM MEMPLOYEE) b\r\n             ON(  A.REFERENCEEMPLOYEECODE = B.EMPLOYEECODE) \r\n             when matched then  \r\n             update   set   A.REFERENCEEMPLOYEEID =b.EMPLOYEEID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query2 = "merge into DUMPINVOICE:tableid a using\r\n             (SELECT Max(B.DOCUMENTDETAILID) DOCUMENTDETAILID, \r\n                            D.REFERENCEEMPLOYEEID, \r\n                            D.REFERENCEDOCUMENTNUMBER \r\n                     FROM   TMMHEAD A, \r\n                            TMMDETAIL B, \r\n                            TPOSTINGPOSITION C, \r\n                            DUMPINVOICE:tableid d \r\n                     WHERE  A.DOCUMENTID = B.DOCUMENTID \r\n                            AND B.DOCUMENTDETAILID = C.MMDETAILID \r\n                            AND d.REFERENCEEMPLOYEEID = C.EMPLOYEEID \r\n                            AND d.REFERENCEDOCUMENTNUMBER = A.REFERENCENUMBER \r\n                     GROUP  BY D.REFERENCEEMPLOYEEID, \r\n                               D.REFERENCEDOCUMENTNUMBER) b\r\n             ON(  A.REFERENCEDOCUMENTNUMBER = B.REFERENCEDOCUMENTNUMBER AND A.REFERENCEEMPLOYEEID=B.REFERENCEEMPLOYEEID) \r\n             when matched then  \r\n             update   set   A.REFERENCEDOCUMENTDETAILID =b.DOCUMENTDETAILID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                }
                else
                {

                    // SQL Server resolution: the same lookups written as UPDATE ... FROM joins,
                    // each in its own session and commit. They run in an order where later updates
                    // match on ids filled earlier.
                    Query2 = "";
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // OU code to OUID and the OU currency.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n             SET    OUID = MORGANIZATIONUNIT.ouid, \r\n                    OUCURRENCYID = MORGANIZATIONUNIT.currencyid \r\n             FROM   MORGANIZATIONUNIT  \r\n             WHERE  DUMPINVOICE:tableid.OUCODE = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Delivery OU with the same OUCODE fallback as the Oracle merge;
                    // MOULEVELSETTING is joined through the matched OU's OUID.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n           SET    \r\n                  DELIVERYOUID = b.DELIVERYOUID \r\n           FROM   MORGANIZATIONUNIT a, \r\n                  MOULEVELSETTING b \r\n           WHERE  CASE WHEN (DUMPINVOICE:tableid.DELIVERYOUCODE is null or DUMPINVOICE:tableid.DELIVERYOUCODE='')  THEN  DUMPINVOICE:tableid.OUCODE ELSE DUMPINVOICE:tableid.DELIVERYOUCODE END  = a.ORGANIZATIONUNITCODE \r\n                  AND a.OUID = b.OUID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Period code to PERIODID, needed by the business type and existing-document
                    // updates.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n            SET    PERIODID = MPERIOD.PERIODID       \r\n            FROM   MPERIOD \r\n            WHERE  DUMPINVOICE:tableid.PERIODCODE = MPERIOD.PERIODCODE   \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Party code to PARTYID, needed by the branch update.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n            SET    PARTYID = MPARTY.PARTYID       \r\n            FROM   MPARTY\r\n            WHERE  DUMPINVOICE:tableid.PARTYCODE = MPARTY.PARTYCODE \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Ship-to party, with a blank code compared as 'NONE'.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n           SET    SHIPTOPARTYID = MPARTY.PARTYID \r\n           FROM   MPARTY \r\n           WHERE  Case when (DUMPINVOICE:tableid.SHIPTOPARTYCODE is null or DUMPINVOICE:tableid.SHIPTOPARTYCODE ='') then 'NONE' else DUMPINVOICE:tableid.SHIPTOPARTYCODE end  = MPARTY.PARTYCODE  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Branch matched on code and PARTYID; also copies the branch currency.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n            SET    PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID,\r\n                   PARTYBRANCHCURRENCYID = MPARTYBRANCH.CURRENCYID\r\n            FROM   MPARTYBRANCH \r\n            WHERE  DUMPINVOICE:tableid.PARTYBRANCHCODE = MPARTYBRANCH.PARTYBRANCHCODE \r\n            AND    DUMPINVOICE:tableid.PARTYID=MPARTYBRANCH.PARTYID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Business type matched on code, period and OU, copying charge ids, flags and
                    // class posting settings.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n        SET    BIZTRANSACTIONTYPEID = A.BIZTRANSACTIONTYPEID, \r\n               OTHERCHARGEID = A.OTHERCHARGEID, \r\n               ADDITIONALCHARGEID = A.ADDITIONALCHARGEID, \r\n               ISBATCHCREATIONPOSSIBLE = A.ISBATCHCREATIONPOSSIBLE,      \r\n               ISMOVEMENTTYPE = A.ISMOVEMENTTYPE, \r\n               ACCOUNTPOSTTYPE = A.ACCOUNTPOSTTYPE, \r\n               CLASSINPUTPOSTTYPE = B.INPUTPOSTTYPE, \r\n               CLASSOUTPUTPOSTTYPE  = B.OUTPUTPOSTTYPE, \r\n               CLASSSTOCKPOSTTYPE = B.STOCKPOSTTYPE, \r\n               CLASSSFROMADDRESS   = B.FROMADDRESS, \r\n               BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID ,\r\n               ISBATCHDETAILS=A.ISBATCHDETAILS\r\n        FROM   MBIZTRANSACTIONTYPE A, \r\n               MBIZTRANSACTIONCLASS B \r\n        WHERE  DUMPINVOICE:tableid.BIZTRANSACTIONTYPECODE = A.BIZTRANSACTIONTYPECODE \r\n               AND A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID  \r\n               AND A.PERIODID=DUMPINVOICE:tableid.PERIODID \r\n               AND A.OUID=DUMPINVOICE:tableid.OUID\r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Store code to STOREID.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n         SET    STOREID = MSTORE.STOREID \r\n         FROM   MSTORE  \r\n         WHERE  DUMPINVOICE:tableid.STORECODE = MSTORE.STORECODE  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Destination store code to TOSTOREID.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n         SET    TOSTOREID = MSTORE.STOREID \r\n         FROM   MSTORE  \r\n         WHERE  DUMPINVOICE:tableid.TOSTORECODE = MSTORE.STORECODE \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Tax type code to TAXTRANSACTIONTYPEID.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n         SET    TAXTRANSACTIONTYPEID = MTRANSACTIONTYPE.TRANSACTIONTYPEID \r\n         FROM   MTRANSACTIONTYPE  \r\n         WHERE  DUMPINVOICE:tableid.TAXTYPECODE = MTRANSACTIONTYPE.TRANSACTIONTYPECODE \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Item code to ITEMID with its flags and weight.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n            SET      ITEMID               =MITEM.ITEMID,\r\n                 ISBATCHSTOCK          =MITEM.ISBATCHSTOCK,\r\n                 ISUNIQUEBATCH           =MITEM.ISUNIQUEBATCH,\r\n                 ISSTOCKPOSTING         =MITEM.ISSTOCKPOSTING,\r\n                 ITEMWEIGHT         =MITEM.WEIGHT \r\n            FROM   MITEM\r\n            WHERE  DUMPINVOICE:tableid.ITEMCODE = MITEM.ITEMCODE \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // SKU, with a blank code compared as 'NONE'.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n        SET      SKUID               =MSKU.SKUID \r\n        FROM   MSKU \r\n        WHERE case when (DUMPINVOICE:tableid.SKUCODE is null or DUMPINVOICE:tableid.SKUCODE='') then 'NONE' else DUMPINVOICE:tableid.SKUCODE END  =MSKU.SKUCODE \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();



                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Account for rows whose ACCOUNTCODE is 'NONE', chosen by transaction type as
                    // in the Oracle merge, but here the account code is copied as well. The line
                    // starting with -- inside the text is an SQL comment and has no effect.
                    Query2 = "Update \r\n               DUMPINVOICE:tableid \r\n               set \r\n               AccountiD   = SUB.ACCOUNTID, \r\n               ACCOUNTCODE = SUB.AccountCode \r\n                from  \r\n               ( \r\n               select\r\n                      a.TRANSACTIONTYPEID as TransactionTypeId,\r\n                      C.ITEMID as ItemId,\r\n                     CASE d.TYPE\r\n                     when 0 then -1     --Transfer\r\n                     when 1 then a.SALESACCOUNTID     --Sales\r\n                     when 2 then a.PURCHASEACCOUNTID    --Purchase\r\n                     when 3 then a.SALESRETURNACCOUNTID     --Sales Return\r\n                     when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return\r\n                     when 5 then -1     --Others\r\n                     when 6 then a.SALESACCOUNTID     --Jobwork\r\n                     when 7 then a.PURCHASEACCOUNTID     --Jobwork return\r\n                     when 8 then a.PURCHASEACCOUNTID    --subcontract\r\n                     when 9 then a.SALESACCOUNTID    --subcontract Return\r\n                     end as AccountId,      \r\n                     e.AccountCode as AccountCode      \r\n                      from \r\n                       MMATERIALACCOUNTDETAIL a, MMATERIALACCOUNT b,MITEM c, MTRANSACTIONTYPE  d,Maccount e\r\n                       where a.MATERIALACCOUNTID=b.MATERIALACCOUNTID\r\n                       and a.MATERIALACCOUNTID=c.MATERIALACCOUNTID\r\n                       and A.TRANSACTIONTYPEID=d.TRANSACTIONTYPEID\r\n                       --and a.TRANSACTIONTYPEID in(:transactiontypeid)\r\n                      and CASE d.TYPE\r\n                     when 0 then -1     --Transfer\r\n                     when 1 then a.SALESACCOUNTID     --Sales\r\n                     when 2 then a.PURCHASEACCOUNTID    --Purchase\r\n                     when 3 then a.SALESRETURNACCOUNTID     --Sales Return\r\n                     when 4 then a.PURCHASERETURNACCOUNTID     --Purchase Return\r\n                     when 5 then -1     --Others\r\n                     when 6 then a.SALESACCOUNTID     --Jobwork\r\n                     when 7 then a.PURCHASEACCOUNTID     --Jobwork return\r\n                     when 8 then a.PURCHASEACCOUNTID    --subcontract\r\n                     when 9 then a.SALESACCOUNTID    --subcontract Return\r\n                     end=e.accountid\r\n                     )SUB \r\n                 WHERE    DUMPINVOICE:tableid.ITEMID=SUB.itemid \r\n                 AND      DUMPINVOICE:tableid.TAXTRANSACTIONTYPEID=SUB.TransactionTypeId AND DUMPINVOICE:tableid.ACCOUNTCODE='NONE' \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Existing-document check that compares SOURCEMODIFIEDON and REVISIONDATE
                    // after casting both to datetime, so the text must be a date SQL Server can
                    // parse. Matching rows get -2, as on Oracle.
                    Query2 = "update \r\nDUMPINVOICE:tableid\r\nset \r\nDOCUMENTID=CASE WHEN cast(DUMPINVOICE:tableid.SOURCEMODIFIEDON as datetime)=cast(TMMHEAD.REVISIONDATE as datetime) then -2 else TMMHEAD.DOCUMENTID END,\r\nVERSION=TMMHEAD.VERSION\r\nfrom\r\nTMMHEAD \r\nwhere  DUMPINVOICE:tableid.DOCUMENTNUMBER=TMMHEAD.DOCUMENTNUMBER\r\nand TMMHEAD.BIZTRANSACTIONTYPEID=DUMPINVOICE:tableid.BIZTRANSACTIONTYPEID\r\nand TMMHEAD.PERIODID=DUMPINVOICE:tableid.PERIODID\r\nand TMMHEAD.OUID=DUMPINVOICE:tableid.OUID\r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // SLNO numbers the rows in ID order.
                    Query2 = "UPDATE DUMPINVOICE:tableid\r\n                    SET    SLNO = SUB.SLNO\r\n                    FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO\r\n                            FROM   DUMPINVOICE:tableid)SUB WHERE SUB.ID=DUMPINVOICE:tableid.ID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Payment term, with a blank code compared as 'NONE'.
                    Query2 = "UPDATE DUMPINVOICE:tableid\r\n           SET    PAYMENTTERMID = MPAYMENTTERM.PAYMENTTERMID\r\n           FROM     MPAYMENTTERM  WHERE case when (DUMPINVOICE:tableid.PAYMENTTERMCODE is null or DUMPINVOICE:tableid.PAYMENTTERMCODE='') then 'NONE' else DUMPINVOICE:tableid.PAYMENTTERMCODE end=MPAYMENTTERM.PAYMENTTERMCODE \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Route, with a blank code compared as 'NONE'.
                    Query2 = "UPDATE DUMPINVOICE:tableid\r\n           SET    ROUTEID = MROUTE.ROUTEID\r\n           FROM     MROUTE   WHERE case when (DUMPINVOICE:tableid.ROUTECODE is null or DUMPINVOICE:tableid.ROUTECODE='') then 'NONE' else DUMPINVOICE:tableid.ROUTECODE end=MROUTE.ROUTECODE  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // A blank incharge code falls back to the greatest EMPLOYEECODE among
                    // employees other than id -1, so every row with a blank code gets that one
                    // employee.
                    Query2 = "UPDATE DUMPINVOICE:tableid\r\n         SET    INCHARGEID = MEMPLOYEE.EMPLOYEEID\r\n         FROM     MEMPLOYEE  WHERE case when (DUMPINVOICE:tableid.INCHARGECODE is null or DUMPINVOICE:tableid.INCHARGECODE='') then (select max(employeecode) from MEMPLOYEE where employeeid<>-1) else DUMPINVOICE:tableid.INCHARGECODE end=MEMPLOYEE.EMPLOYEECODE \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Bill-to and ship-to addresses from the class setting, as in the Oracle
                    // merge, with ISNULL giving -1.
                    Query2 = "UPDATE DUMPINVOICE:tableid\r\n        SET    BILLTOADDRESSID = ISNULL(SUB.ADDRESSID, -1),\r\n               SHIPTOADDRESSID = ISNULL(SUB.ADDRESSID, -1)\r\n        FROM   (SELECT A.ID,\r\n                       CASE B.FROMADDRESS\r\n                         WHEN 0 THEN D.ADDRESSID --OU\r\n                         WHEN 1 THEN C.DEFAULTADDRESSID --PARTYBRANCG\r\n                       END AS ADDRESSID\r\n                FROM   DUMPINVOICE:tableid A\r\n                       LEFT OUTER JOIN MBIZTRANSACTIONCLASS B\r\n                         ON ( A.BIZTRANSACTIONCLASSID = B.BIZTRANSACTIONCLASSID )\r\n                       LEFT OUTER JOIN MPARTYBRANCH C\r\n                         ON ( A.PARTYBRANCHID = C.PARTYBRANCHID )\r\n                       LEFT OUTER JOIN MADDRESS D\r\n                         ON ( A.OUID = D.OBJECTID\r\n                              AND D.OBJECTTYPEID = -1899999977 )) SUB\r\n        WHERE  DUMPINVOICE:tableid.ID = SUB.ID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // The ship-to override here requires the code to be neither null nor empty,
                    // while the Oracle merge checks only for null.
                    Query2 = "UPDATE DUMPINVOICE:tableid\r\n           SET     \r\n                  SHIPTOADDRESSID = ISNULL(SUB.DEFAULTADDRESSID, -1)\r\n           FROM   MPARTY sub\r\n           WHERE  DUMPINVOICE:tableid.SHIPTOPARTYID = SUB.PARTYID and (DUMPINVOICE:tableid.SHIPTOPARTYCODE IS NOT NULL and  DUMPINVOICE:tableid.SHIPTOPARTYCODE <>'') \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Inter-OU code, with a blank code compared as 'NONE'.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n        SET    INTEROUID = MORGANIZATIONUNIT.ouid      \r\n        FROM   MORGANIZATIONUNIT  \r\n        WHERE  case when (DUMPINVOICE:tableid.INTEROUCODE is null or DUMPINVOICE:tableid.INTEROUCODE='') then 'NONE' else DUMPINVOICE:tableid.INTEROUCODE end = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE\r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Purchase UOM and item name from the resolved ITEMID.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n              SET     PURCHASEUOMID=MITEM.PURCHASEUOMID,ITEMPARTICULARS=MITEM.ITEMNAME \r\n              FROM   MITEM  \r\n              WHERE  DUMPINVOICE:tableid.ITEMID = MITEM.ITEMID  \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Stock UOM and its decimals through the item.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n               SET     STOCKUOMID=MUOM.UOMID,STOCKUOMNOOFDECIMALS=MUOM.NOOFDECIMALS \r\n               FROM   MITEM,MUOM  \r\n               WHERE   DUMPINVOICE:tableid.ITEMID= MITEM.ITEMID AND MITEM.STOCKUOMID= MUOM.UOMID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Pack, with a blank code compared as 'NONE'.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n           SET     PACKID=MPACK.PACKID \r\n           FROM   MPACK  \r\n           WHERE  case when (DUMPINVOICE:tableid.PACKCODE is null or DUMPINVOICE:tableid.PACKCODE='') then 'NONE' else DUMPINVOICE:tableid.PACKCODE end = MPACK.PACKCODE\r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Warranty item, with a blank code compared as 'NONE'.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n               SET     WARRANTYITEMID=MITEM.ITEMID \r\n               FROM   MITEM  \r\n               WHERE  case when (DUMPINVOICE:tableid.WARRANTYITEMCODE is null or DUMPINVOICE:tableid.WARRANTYITEMCODE='') then 'NONE' else DUMPINVOICE:tableid.WARRANTYITEMCODE end = MITEM.ITEMCODE\r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Warranty SKU, with a blank code compared as 'NONE'.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n             SET     WARRANTYSKUID=MSKU.SKUID \r\n             FROM   MSKU  \r\n             WHERE  case when (DUMPINVOICE:tableid.WARRANTYSKUCODE is null or DUMPINVOICE:tableid.WARRANTYSKUCODE='') then 'NONE' else DUMPINVOICE:tableid.WARRANTYSKUCODE end = MSKU.SKUCODE   \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();


                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Reference employee code, needed by the next update.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n               SET     REFERENCEEMPLOYEEID=MEMPLOYEE.EMPLOYEEID \r\n               FROM   MEMPLOYEE  \r\n               WHERE  DUMPINVOICE:tableid.REFERENCEEMPLOYEECODE = MEMPLOYEE.EMPLOYEECODE\r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    // Highest matching existing document detail for the row's reference employee
                    // and reference number, as in the Oracle merge.
                    Query2 = "UPDATE DUMPINVOICE:tableid \r\n        SET    REFERENCEDOCUMENTDETAILID = SUB.DOCUMENTDETAILID \r\n        FROM   (SELECT Max(B.DOCUMENTDETAILID) DOCUMENTDETAILID, \r\n                       D.REFERENCEEMPLOYEEID, \r\n                       D.REFERENCEDOCUMENTNUMBER \r\n                FROM   TMMHEAD A, \r\n                       TMMDETAIL B, \r\n                       TPOSTINGPOSITION C, \r\n                       DUMPINVOICE:tableid d \r\n                WHERE  A.DOCUMENTID = B.DOCUMENTID \r\n                       AND B.DOCUMENTDETAILID = C.MMDETAILID \r\n                       AND d.REFERENCEEMPLOYEEID = C.EMPLOYEEID \r\n                       AND d.REFERENCEDOCUMENTNUMBER = A.REFERENCENUMBER \r\n                GROUP  BY D.REFERENCEEMPLOYEEID, \r\n                          D.REFERENCEDOCUMENTNUMBER) SUB \r\n        WHERE  1 = 1 \r\n               AND DUMPINVOICE:tableid.REFERENCEDOCUMENTNUMBER = SUB.REFERENCEDOCUMENTNUMBER \r\n               AND DUMPINVOICE:tableid.REFERENCEEMPLOYEEID = SUB.REFERENCEEMPLOYEEID \r\n";
                    Query2 = CommonFunction.ChangedByNamedParam(Query2, content_array, value_array);
                    GenericDal.ExceuteQuery(Query2, LoginDTO);
                    GenericDal.Commit();
                }
                // New session used for the validation queries; when they pass, it stays open until
                // the read-back.
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Every run writes its logs into a new GUID-named folder under LogPath/MMHEADUMP,
                // and that folder is what this method returns.
                LogFilePath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/MMHEADUMP/" + System.Guid.NewGuid().ToString() + "/";
                if (!System.IO.Directory.Exists(LogFilePath))
                {
                    System.IO.Directory.CreateDirectory(LogFilePath);
                }
                // Header block of MMheadValidation.txt: generation time, fixed lock code and
                // description, database name and user code.
                String LogContent = "Log generated On:- " + System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" + "Lock Code:- INVOICEIMPORT" + "\r\n" + "Lock Description:- Invoice Validation Before Importing" + "\r\n" + "For Database:- " + LoginDTO.DatabaseName + "\r\n" + "Lock Created By:- " + LoginDTO.UserCode + "\r\n";
                LogFrameDAL.WriteLog(LogFilePath, "MMheadValidation.txt", LogContent, false);

                String Query5 = "";
                String Query7 = "";
                // Loads the validation rules of one fixed lock id. Each rule's Expression is a
                // SELECT that returns offending rows from the work table once :tableid is
                // substituted.
                List<LockValidation> LockValidationDTO = (List<LockValidation>)GenericDal.GetCondition<LockValidation>("Lock.Id", -1799998602, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, -1, -1, null);

                // Rules run in SlNo order. The number printed before each failing rule's
                // description is its position in this sorted list plus one.
                LockValidationDTO = LockValidationDTO.OrderBy(x => x.SlNo).ToList();
                Boolean Islog = false;
                for (int k = 0; k < LockValidationDTO.Count; k++)
                {
                    Query7 = LockValidationDTO[k].Expression;
                    Query7 = CommonFunction.ChangedByNamedParam(Query7, content_array, value_array);
                    // Any returned row counts as a validation failure for this rule.
                    IList p = GenericDal.ExceuteSelectQuery(Query7, LoginDTO, -1, -1, null);
                    if (p.Count > 0)
                    {
                        LogFrameDAL.WriteLog(LogFilePath, "MMheadValidation.txt", "\r\n\r\n", false);
                        Islog = true;
                        ArrayList TableSchema = new ArrayList();
                        // Column names of the rule's query, printed as a header line with each
                        // name padded to 30 characters.
                        TableSchema = ApplicationConnection.GetTableSchema(Query7, LoginDTO);
                        String Query8 = "";
                        for (int i = 0; i < TableSchema.Count; i++)
                        {
                            Query8 = Query8 + TableSchema[i].ToString().PadRight(30);
                        }
                        LogFrameDAL.WriteLog(LogFilePath, "MMheadValidation.txt", (k + 1).ToString() + "." + LockValidationDTO[k].Description + "\r\n\r\n", false);
                        LogFrameDAL.WriteLog(LogFilePath, "MMheadValidation.txt", Query8 + "\r\n", false);
                        // With one column, each result item is the value itself; with more, each
                        // item is an object array with one element per column.
                        if (TableSchema.Count == 1)
                        {
                            foreach (object ObjTableRecord in p)
                            {
                                String Querya2 = "";
                                // A null single value prints as NULL without padding.
                                if (ObjTableRecord != null)
                                {
                                    Querya2 = Querya2 + ObjTableRecord.ToString().PadRight(30);
                                }
                                else
                                {
                                    Querya2 = Querya2 + "NULL";
                                }
                                LogFrameDAL.WriteLog(LogFilePath, "MMheadValidation.txt", Querya2, false);
                            }
                        }
                        else
                        {
                            foreach (object Objrow in p)
                            {
                                Console.WriteLine(Objrow);
                                Object[] values = (Object[])Objrow;
                                String Querya2 = "";
                                // A row whose width differs from the schema stops the import with
                                // a fixed message instead of printing a misaligned line.
                                if (!(TableSchema.Count == values.Length))
                                {
                                    throw new MethodNotAllowedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0181);
                                }

                                for (int i = 0; i < values.Length; i++)
                                {
                                    if (values[i] != null)
                                    {
                                        Querya2 = Querya2 + values[i].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        // Null cells print as Null, padded to the column width.
                                        Querya2 = Querya2 + "Null".PadRight(30);
                                    }
                                }
                                LogFrameDAL.WriteLog(LogFilePath, "MMheadValidation.txt", Querya2, false);
                            }
                        }
                    }
                }
                // At least one rule matched, so no document is built or saved. The CSV is copied
                // beside the validation log and the status row gets IMPORTSTATUS 3. The finally
                // block's closing update requires IMPORTSTATUS<>3, so it leaves that value alone.
                if (Islog)
                {
                    // Commits the validation session before returning.
                    GenericDal.Commit();
                    File.Copy(filepath, CombineWithinFolder(LogFilePath, FileName), true);
                    String Query8 = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=3,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                    GenericDalBatch = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    Query8 = Query8.Replace(":importstatusid", ImportStatusId.ToString());
                    GenericDalBatch.ExceuteQuery(Query8, LoginDTO);
                    GenericDalBatch.Commit();
                    // For this one subtype the log folder is returned, so MMHeadCsvAsynch goes on
                    // to copy the file and mail the folder. For every other subtype the failure
                    // mail is sent here, and the empty result tells MMHeadCsvAsynch to skip its
                    // own copy and mail.
                    if (ImportSubTypeId == -2100000000)
                    {
                        return LogFilePath;
                    }
                    else
                    {
                        // A null exception makes GenerateMailError write its fixed
                        // validation-failed body.
                        GenerateMailError(LoginDTO, "MMHead validation Failed", -1399999499, null, LogFilePath, "");
                        return "";
                    }
                }

                // Validation passed; the time spent so far is stored as DumpToValidation.
                GenericDal.Commit();
                sw.Stop();
                long DumpToValidation = sw.ElapsedMilliseconds;
                sw = Stopwatch.StartNew();
                sw.Start();
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Must run before the read-back and the build loop, because their charge, exchange
                // and batch lookups read the lists it fills.
                DefineCacheForonlyOneTransaction(filepath, LoginDTO, GenericDal, tableid);
                sw.Stop();
                long CacheFormation = sw.ElapsedMilliseconds;
                sw = Stopwatch.StartNew();
                sw.Start();

                // Reads back every resolved row in ID order, with isnull defaults. Ids that found
                // no match get -1; DOCUMENTID and VERSION get 0, so a new document has id 0.
                // Account code and source-modified text get 'NONE', item particulars empty text
                // and weight 0. The aliases map the columns onto DumpInvoiceDTO properties.
                String Query9 = "select OUCODE AS OUCODE,\r\n      PERIODCODE AS PERIODCODE,\r\n      BIZTRANSACTIONTYPECODE AS TYPE,\r\n      PARTYCODE AS PARTYCODE,\r\n      PARTYBRANCHCODE AS PARTYBRANCHCODE,\r\n      STORECODE AS STORECODE,\r\n      TOSTORECODE AS TOSTORECODE,\r\n      TAXTYPECODE AS TAXTYPE,\r\n      ITEMCODE AS ITEMCODE,\r\n      SKUCODE AS SKUCODE,\r\n      OUID AS OUID,\r\n      OUCURRENCYID AS OUCURRENCYID,\r\n      DELIVERYOUID AS DELIVERYOUID,\r\n      PERIODID AS PERIODID,\r\n      PARTYID AS PARTYID,\r\n      PARTYBRANCHID AS PARTYBRANCHID,\r\n      PARTYBRANCHCURRENCYID AS PARTYBRANCHCURRENCYID,\r\n      BIZTRANSACTIONTYPEID AS BIZTRANSACTIONTYPEID,\r\n      OTHERCHARGEID AS OTHERCHARGEID,\r\n      ADDITIONALCHARGEID AS ADDITIONALCHARGEID,\r\n      ISBATCHCREATIONPOSSIBLE AS ISBATCHCREATIONPOSSIBLE,         \r\n      ISMOVEMENTTYPE AS ISMOVEMENTTYPE,\r\n      ACCOUNTPOSTTYPE AS ACCOUNTPOSTTYPE,\r\n      CLASSINPUTPOSTTYPE AS CLASSINPUTPOSTTYPE,\r\n      CLASSOUTPUTPOSTTYPE AS CLASSOUTPUTPOSTTYPE,\r\n      CLASSSTOCKPOSTTYPE AS CLASSSTOCKPOSTTYPE,\r\n      CLASSSFROMADDRESS AS CLASSSFROMADDRESS,\r\n      BIZTRANSACTIONCLASSID AS BIZTRANSACTIONCLASSID,\r\n      STOREID AS   STOREID,\r\n      TOSTOREID   AS TOSTOREID,\r\n      TAXTRANSACTIONTYPEID AS TRANSACTIONTYPEID,\r\n      ITEMID AS ITEMID,\r\n      ISBATCHSTOCK AS ISBATCHSTOCK,\r\n      ISUNIQUEBATCH AS ISUNIQUEBATCH,\r\n      ISSTOCKPOSTING AS ISSTOCKPOSTING,\r\n      isnull(SKUID,-1) AS SKUID,\r\n      isnull(ACCOUNTID,-1)   AS ACCOUNTID,\r\n      isnull(ACCOUNTCODE,'NONE') AS ACCOUNTCODE,\r\n      isnull(DOCUMENTID,0) AS DOCUMENTID,\r\n      isnull(VERSION,0) AS VERSION,\r\n      isnull(PAYMENTTERMID,-1) AS PaymentTermId,\r\n      isnull(ROUTEID,-1) AS RouteId,\r\n      isnull(INCHARGEID,-1) AS InchargeId,\r\n      isnull(BillToAddressId,-1) AS BillToAddressId,\r\n      isnull(ShipToAddressId,-1) AS ShipToAddressId,\r\n      isnull(INTEROUID,-1) AS InterOuId,\r\n      isnull(PURCHASEUOMID,-1) AS PurchaseUOMId,\r\n      isnull(ITEMPARTICULARS,'') AS ItemParticulars,\r\n      isnull(StockUomId,-1) AS StockUomId,\r\n      isnull(PackId,-1) AS PackId,\r\n      isnull(LotId,-1) AS LotId,\r\n      isnull(SOURCEMODIFIEDON,'NONE') AS SourceModifiedOn, \r\n      isnull(WARRANTYITEMID,-1) AS WARRANTYITEMID,\r\n      isnull(WARRANTYSKUID,-1) AS WARRANTYSKUID,\r\n      isnull(ITEMWEIGHT,0) AS ITEMWEIGHT,\r\n      isnull(REFERENCEEMPLOYEEID,-1) AS REFERENCEEMPLOYEEID,\r\n      isnull(REFERENCEDOCUMENTDETAILID,-1) AS REFERENCEDOCUMENTDETAILID\r\n      from DUMPINVOICE:tableid  order by ID \r\n";
                Query9 = CommonFunction.ChangedByNamedParam(Query9, content_array, value_array);
                // Stored on the instance; the build loop reads it by record index, and the buyback
                // lookup searches it by item code.
                this.DumpInvoiceDTOs = GenericDal.ExceuteSelectQuery<DumpInvoiceDTO>(Query9, LoginDTO, -1, -1, null);
                // These charge ids carry over between records. They change only when a record's
                // type column is reached, so any column handled before it still sees the previous
                // record's values.
                int OtherChargeid = -1;
                int AdditionalChargeId = -1;
                // The CSV is read again from the start with its first row as headers, and record N
                // is paired with DumpInvoiceDTOs[N].
                using (CsvReader reader = new CsvReader(new StreamReader(filepath), true))
                {
                    int fieldCount = reader.FieldCount;
                    String[] headers = reader.GetFieldHeaders();
                    Tempheaders = headers;
                    // Zero-based data record index; it is also the row number quoted in error
                    // messages.
                    int Count = 0;
                    while (reader.ReadNextRecord())
                    {
                        // Rate between the party branch currency and the OU currency for this
                        // record; it stays 1 unless the date column finds an exchange rate.
                        Double CurrencyConversion = 1;
                       
                        MMHeadDTO MMHeadDTO = new MMHeadDTO();
                        MMDetailDTO MMDetailArrayDTO = new MMDetailDTO();
                        String DocumentNumber = "";
                        int BizTransactionTypeId = -1;
                        Boolean BranchAvailable = false;
                        Boolean PeriodIdAvailable = false;
                        // The first pass over the columns only sets OU and period. They are
                        // written into the shared LoginDTO, so the header grouping below and the
                        // sessions opened later see this record's OU and period.
                        for (int i = 0; i < fieldCount; i++)
                        {
                            if (headers[i].ToString().ToLower() == "oucode")
                            {
                                LoginDTO.WorkOUId = DumpInvoiceDTOs[Count].OUID;
                                MMHeadDTO.OUId = LoginDTO.WorkOUId;
                                BranchAvailable = true;
                            }
                            if (headers[i].ToString().ToLower() == "periodcode")
                            {
                                String PeriodIdStr = Convert.ToString(reader[i]);
                                LoginDTO.WorkPeriodId = DumpInvoiceDTOs[Count].PERIODID;
                                MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                                PeriodIdAvailable = true;
                            }


                        }

                        // Without an oucode or periodcode column, the header takes whatever OU or
                        // period the LoginDTO already holds, which after earlier records is the
                        // last value set.
                        if (!BranchAvailable)
                        {
                            MMHeadDTO.OUId = LoginDTO.WorkOUId;
                        }
                        if (!PeriodIdAvailable)
                        {
                            MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                        }
                        // Class address setting of the business type, set when the type column is
                        // reached. The party and branch columns copy into the ship-to fields only
                        // if the type column came earlier in the file.
                        int FromAddress = 0;
                        // Main pass: each column is tested against every known header name, so
                        // columns may come in any order. Some values still depend on columns
                        // handled earlier in the same pass, such as the exchange rate found at the
                        // date column, which the rate and basic value columns use.
                        for (int i = 0; i < fieldCount; i++)
                        {
                            // 01-Jan-1800 is the text the loaders store when the file has no
                            // sourcemodifiedon column; such documents get today's date at midnight
                            // as revision date. Any other text must parse as a date, so an empty
                            // value in an existing sourcemodifiedon column stops the import here.
                            if (DumpInvoiceDTOs[Count].SourceModifiedOn.ToLower() == "01-jan-1800")
                            {
                                MMHeadDTO.MMHeadRevisionDate = Convert.ToDateTime(System.DateTime.Now.ToString("dd-MMM-yyyy"));
                            }
                            else
                            {
                                MMHeadDTO.MMHeadRevisionDate = Convert.ToDateTime(DumpInvoiceDTOs[Count].SourceModifiedOn);
                            }
                            // An empty document number breaks out of the column loop before the
                            // last column is reached, so the record is not added to any document.
                            // Count still advances below, keeping the pairing with
                            // DumpInvoiceDTOs.
                            if (headers[i].ToString().ToLower() == "number")
                            {
                                DocumentNumber = Convert.ToString(reader[i]);
                                MMHeadDTO.MMHeadNumber = DocumentNumber;

                                if (MMHeadDTO.MMHeadNumber == "")
                                {
                                    break;
                                }
                                // 0 means a new document, -2 means unchanged since the stored
                                // revision, and any other value is the existing document to update
                                // or delete.
                                MMHeadDTO.MMHeadId = DumpInvoiceDTOs[Count].DOCUMENTID;
                                MMHeadDTO.MMHeadVersion = Convert.ToInt16(DumpInvoiceDTOs[Count].VERSION);
                            }
                            if (headers[i].ToString().ToLower() == "date")
                            {
                                MMHeadDTO.MMHeadDate = Convert.ToDateTime(reader[i]);
                                // Picks the newest rate dated on or before the document date,
                                // because ExchangeDTOs is sorted newest first. With rates dated
                                // the 1st, 10th and 20th and a document on the 15th, the 10th's
                                // rate is used. With no match the conversion stays 1.
                                List<ExchangeDTO> Exchangedtos = this.ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == DumpInvoiceDTOs[Count].OUCURRENCYID &&
                                                        DTO11.CurrencyId == DumpInvoiceDTOs[Count].PARTYBRANCHCURRENCYID &&
                                                        DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                                if (Exchangedtos.Count > 0)
                                {
                                    CurrencyConversion = Convert.ToDouble(Exchangedtos[0].TempExchangeConversionRate);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "type")
                            {
                                BizTransactionTypeId = DumpInvoiceDTOs[Count].BIZTRANSACTIONTYPEID;
                                MMHeadDTO.BizTransactionTypeId = DumpInvoiceDTOs[Count].BIZTRANSACTIONTYPEID;
                                OtherChargeid = DumpInvoiceDTOs[Count].OTHERCHARGEID;
                                AdditionalChargeId = DumpInvoiceDTOs[Count].ADDITIONALCHARGEID;
                                FromAddress = DumpInvoiceDTOs[Count].CLASSSFROMADDRESS;
                                // Uses the rate already found only if the date column came before
                                // the type column; AssignHeaderCharges later sets this value again
                                // from its own lookup.
                                MMHeadDTO.MMHeadCurrencyConversion = CurrencyConversion;
                                // Posting type 0 turns off account posting for the header; other
                                // values leave IsAccountPosting as the DTO had it.
                                if (DumpInvoiceDTOs[Count].ACCOUNTPOSTTYPE == 0)
                                {
                                    MMHeadDTO.IsAccountPosting = 0;
                                }
                                // For class address setting 1, the ship-to party and branch mirror
                                // the billing ones. This copy only sees party and branch columns
                                // handled before the type column; the party and branch checks
                                // below repeat it for columns that come after.
                                if (FromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                                    MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                                }
                                MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = DumpInvoiceDTOs[Count].BIZTRANSACTIONCLASSID;
                                // Addresses chosen by the resolution step from the class setting
                                // and any ship-to party.
                                MMHeadDTO.BillToAddressId = DumpInvoiceDTOs[Count].BillToAddressId;
                                MMHeadDTO.ShipToAddressId = DumpInvoiceDTOs[Count].ShipToAddressId;
                            }
                            if (headers[i].ToString().ToLower() == "refno")
                            {
                                MMHeadDTO.MMHeadReferenceNumber = Convert.ToString(reader[i]);
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    // On Oracle, an empty or null reference number is stored as
                                    // NONE.
                                    if (MMHeadDTO.MMHeadReferenceNumber == "" || MMHeadDTO.MMHeadReferenceNumber == null)
                                    {
                                        MMHeadDTO.MMHeadReferenceNumber = "NONE";
                                    }
                                }
                            }
                            if (headers[i].ToString().ToLower() == "refdate")
                            {
                                // Empty reference dates are left unset instead of being parsed.
                                if (reader[i] != null && reader[i] != "")
                                {
                                    MMHeadDTO.MMHeadReferenceDate = Convert.ToDateTime(reader[i]);
                                }

                            }
                            if (headers[i].ToString().ToLower() == "partycode")
                            {
                                MMHeadDTO.PartyId = DumpInvoiceDTOs[Count].PARTYID;
                                if (FromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                                }

                                MMHeadDTO.PartyCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partyname")
                            {
                                MMHeadDTO.PartyName = Convert.ToString(reader[i]);
                            }
                            // ptbrcode is accepted as a short name for the branch column, matching
                            // the alias the loaders handle.
                            if (headers[i].ToString().ToLower() == "partybranchcode" || headers[i].ToString().ToLower() == "ptbrcode")
                            {
                                MMHeadDTO.PartyBranchId = DumpInvoiceDTOs[Count].PARTYBRANCHID;
                                MMHeadDTO.PartyBranchCode = Convert.ToString(reader[i]);
                                if (FromAddress == 1)
                                {
                                    MMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                                }


                                // The document currency is the branch's currency; the charge
                                // calculations later receive it as CurrencyId.
                                MMHeadDTO.CurrencyId = DumpInvoiceDTOs[Count].PARTYBRANCHCURRENCYID;
                            }

                            if (headers[i].ToString().ToLower() == "partyrefno")
                            {
                                MMHeadDTO.MMHeadPartyReferenceNumber = Convert.ToString(reader[i]);
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                {
                                    // On Oracle, an empty or null party reference number is stored
                                    // as NONE.
                                    if (MMHeadDTO.MMHeadPartyReferenceNumber == "" || MMHeadDTO.MMHeadPartyReferenceNumber == null)
                                    {
                                        MMHeadDTO.MMHeadPartyReferenceNumber = "NONE";
                                    }
                                }

                            }
                            if (headers[i].ToString().ToLower() == "partyrefdate" || headers[i].ToString().ToLower() == "ptrefdate")
                            {
                                // The party reference date also accepts the short header
                                // ptrefdate; empty values are skipped.
                                if (reader[i] != null && reader[i] != "")
                                {
                                    MMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(reader[i]);
                                }

                            }
                            if (headers[i].ToString().ToLower() == "storecode")
                            {
                                MMHeadDTO.StoreId = DumpInvoiceDTOs[Count].STOREID;
                                MMHeadDTO.StoreCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "tostorecode" || headers[i].ToString().ToLower() == "tstorecode")
                            {
                                MMHeadDTO.ToStoreId = DumpInvoiceDTOs[Count].TOSTOREID;
                                MMHeadDTO.ToStoreCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "taxtype")
                            {
                                MMHeadDTO.TaxTransactionTypeId = DumpInvoiceDTOs[Count].TRANSACTIONTYPEID;
                                // The duty transaction type is set to the same id as the tax type.
                                MMHeadDTO.DutyTransactionTypeId = MMHeadDTO.TaxTransactionTypeId;
                                MMHeadDTO.TaxTransactionTypeCode = Convert.ToString(reader[i]);
                            }

                            if (headers[i].ToString().ToLower() == "cod")
                            {
                                MMHeadDTO.MMHeadCODAmount = Convert.ToDouble(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "paymentmode")
                            {
                                // Maps text to a code, ignoring case: cash 0, credit 1, counter 2,
                                // lc 3, boe 4, eft 5. An empty value leaves the default, and any
                                // other text stops the import with the row number.
                                if (Convert.ToString(reader[i]) != "")
                                {
                                    if (Convert.ToString(reader[i]).ToLower() == "cash")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = 0;
                                    }
                                    else if (Convert.ToString(reader[i]).ToLower() == "credit")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = 1;
                                    }
                                    else if (Convert.ToString(reader[i]).ToLower() == "counter")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = 2;
                                    }
                                    else if (Convert.ToString(reader[i]).ToLower() == "lc")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = 3;
                                    }
                                    else if (Convert.ToString(reader[i]).ToLower() == "boe")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = 4;
                                    }
                                    else if (Convert.ToString(reader[i]).ToLower() == "eft")
                                    {
                                        MMHeadDTO.MMHeadModeOfPayment = 5;
                                    }
                                    else
                                    {
                                        throw new MethodNotAllowedException("PaymentMode is not found for row number " + Count.ToString() + " Existing Type should be (0-Cash,1-Credit, 2-Counter 3-LC,4-BOE,5-EFT)");
                                    }
                                }
                            }
                            // These detail fields come from the resolved row and are reassigned
                            // with the same values on every column iteration.
                            MMDetailArrayDTO.MMDetailProductDescription = DumpInvoiceDTOs[Count].ItemParticulars;
                            MMDetailArrayDTO.TransactionRateUOMId = DumpInvoiceDTOs[Count].PurchaseUOMId;
                            MMDetailArrayDTO.TransactionUOMId = DumpInvoiceDTOs[Count].PurchaseUOMId;
                            MMDetailArrayDTO.InterOUId = DumpInvoiceDTOs[Count].InterOuId;
                            MMDetailArrayDTO.ReferenceEmployeeId= DumpInvoiceDTOs[Count].REFERENCEEMPLOYEEID;
                            MMDetailArrayDTO.ReferenceDocumentDetailId= DumpInvoiceDTOs[Count].REFERENCEDOCUMENTDETAILID;
                            if (headers[i].ToString().ToLower() == "recoverytype")
                            {
                                // Maps yes to 0, no to 1 and hold to 2, ignoring case. Unlike most
                                // optional columns, an empty recovery type stops the import, as
                                // does any other text.
                                if (Convert.ToString(reader[i]) != "")
                                {
                                    String recoverytype = Convert.ToString(reader[i]);
                                    if (recoverytype.ToLower() == "yes")
                                    {
                                        MMDetailArrayDTO.MMDetailRecoveryType = 0;
                                    }
                                    else if (recoverytype.ToLower() == "no")
                                    {
                                        MMDetailArrayDTO.MMDetailRecoveryType = 1;
                                    }
                                    else if (recoverytype.ToLower() == "hold")
                                    {
                                        MMDetailArrayDTO.MMDetailRecoveryType = 2;
                                    }
                                    else
                                    {
                                        throw new MethodNotAllowedException("Recovery Type is not found for row number " + Count.ToString() + " Existing Type should be (0.Yes,1.No,2.Hold)");
                                    }
                                }
                                else
                                {
                                    throw new MethodNotAllowedException("Check Recovery Type empty for Column for row number " + Count.ToString());
                                }                                
                            }
                            if (headers[i].ToString().ToLower() == "recoverypercentage")
                            {
                                // An empty recovery percentage is skipped and keeps its default,
                                // as are empty recovery value, MRP and bill value below.
                                if (Convert.ToString(reader[i]) != "")
                                {
                                    MMDetailArrayDTO.MMDetailRecoveryPercentage = Convert.ToDouble(reader[i]);                                    
                                }
                            }
                            if (headers[i].ToString().ToLower() == "recoveryvalue")
                            {
                                if (Convert.ToString(reader[i]) != "")
                                {
                                    MMDetailArrayDTO.MMDetailRecoveryValue = Convert.ToDouble(reader[i]);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "mrp")
                            {
                                if (Convert.ToString(reader[i]) != "")
                                {
                                    MMDetailArrayDTO.MMDetailMRPRate = Convert.ToDouble(reader[i]);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "billvalue")
                            {
                                if (Convert.ToString(reader[i]) != "")
                                {
                                    MMHeadDTO.MMHeadBillValue = Convert.ToDouble(reader[i]);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "paymentterm")
                            {
                                // Payment term, route and incharge ids come only from the resolved
                                // row; their text in the file was already used by the resolution
                                // step.
                                MMHeadDTO.PaymentTermId = DumpInvoiceDTOs[Count].PaymentTermId;

                            }
                            if (headers[i].ToString().ToLower() == "route")
                            {
                                MMHeadDTO.RouteId = DumpInvoiceDTOs[Count].RouteId;

                            }
                            if (headers[i].ToString().ToLower() == "incharge")
                            {
                                MMHeadDTO.InchargeId = DumpInvoiceDTOs[Count].InchargeId;

                            }
                            if (headers[i].ToString().ToLower() == "slno")
                            {
                                // Convert.ToInt16 throws on an empty serial number or one above
                                // 32767.
                                MMDetailArrayDTO.MMDetailSlNo = Convert.ToInt16(reader[i]);
                            }
                            // Header and detail charge ids come from the most recent type column
                            // seen, so columns handled before this record's type column still
                            // carry the previous record's ids.
                            MMHeadDTO.MMHeadDocumentChargesId = OtherChargeid;
                            MMDetailArrayDTO.MMDetailDetailChargesId = AdditionalChargeId;
                            if (headers[i].ToString().ToLower() == "stocktype")
                            {
                                String PostTypeStr = Convert.ToString(reader[i]);

                                // An empty stock type stops the import. i, o and w map to 1, 2 and
                                // 3, ignoring case, and any other letter leaves the default.
                                if (PostTypeStr == "")
                                {
                                    throw new MethodNotAllowedException("Check Type for  Column for row number " + Count.ToString());
                                }
                                if (PostTypeStr.ToLower() == "i")
                                {
                                    MMDetailArrayDTO.MMDetailStockPostType = 1;
                                }
                                if (PostTypeStr.ToLower() == "o")
                                {
                                    MMDetailArrayDTO.MMDetailStockPostType = 2;
                                }
                                if (PostTypeStr.ToLower() == "w")
                                {
                                    MMDetailArrayDTO.MMDetailStockPostType = 3;
                                }
                            }
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                // Item id, stock-posting flag, resolved account and store come
                                // from the resolved row; the item code text is kept as written in
                                // the file.
                                MMDetailArrayDTO.ItemId = DumpInvoiceDTOs[Count].ITEMID;
                                MMDetailArrayDTO.ItemIsStockPosting = Convert.ToByte(DumpInvoiceDTOs[Count].ISSTOCKPOSTING);
                                MMDetailArrayDTO.ItemCode = Convert.ToString(reader[i]);
                                MMDetailArrayDTO.AccountId = DumpInvoiceDTOs[Count].ACCOUNTID;
                                MMDetailArrayDTO.AccountCode = DumpInvoiceDTOs[Count].ACCOUNTCODE;
                                MMDetailArrayDTO.StoreId = DumpInvoiceDTOs[Count].STOREID;
                            }
                            if (headers[i].ToString().ToLower() == "itemname")
                            {
                                MMDetailArrayDTO.ItemName = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                MMDetailArrayDTO.SKUId = DumpInvoiceDTOs[Count].SKUID;
                            }
                            if (headers[i].ToString().ToLower() == "stockuom")
                            {
                                MMDetailArrayDTO.TransactionUOMId = DumpInvoiceDTOs[Count].StockUomId;
                            }
                            if (headers[i].ToString().ToLower() == "packcode")
                            {
                                MMDetailArrayDTO.PackId = DumpInvoiceDTOs[Count].PackId;
                            }
                            if (headers[i].ToString().ToLower() == "quantity")
                            {
                                // The quantity fills the good quantity and, provisionally, the
                                // three total quantities, which the last-column step recomputes.
                                // Net and gross weight are quantity times item weight, e.g. 5
                                // units of weight 2.5 give 12.5.
                                MMDetailArrayDTO.MMDetailGoodQuantity = Convert.ToDouble(reader[i]);
                                MMDetailArrayDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(reader[i]);
                                MMDetailArrayDTO.MMDetailActualQuantity = Convert.ToDouble(reader[i]);
                                MMDetailArrayDTO.MMDetailTransactionQuantity = Convert.ToDouble(reader[i]);
                                MMDetailArrayDTO.MMDetailItemNetWeight = MMDetailArrayDTO.MMDetailGoodQuantity * Convert.ToDouble(DumpInvoiceDTOs[Count].ITEMWEIGHT);
                                MMDetailArrayDTO.MMDetailItemGrossWeight = MMDetailArrayDTO.MMDetailGoodQuantity * Convert.ToDouble(DumpInvoiceDTOs[Count].ITEMWEIGHT);
                            }
                            if (headers[i].ToString().ToLower() == "rejectedquantity")
                            {
                                MMDetailArrayDTO.MMDetailRejectedQuantity = Convert.ToDouble(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "reworkquantity")
                            {
                                MMDetailArrayDTO.MMDetailReworkQuantity = Convert.ToDouble(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "otherquantity")
                            {
                                MMDetailArrayDTO.MMDetailOtherQuantity = Convert.ToDouble(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "rate")
                            {
                                // The file's rate is in the party branch currency. The base rate
                                // is that value times the conversion, rounded to 4 places: 10 ×
                                // 0.012346 = 0.12346 becomes 0.1235. Only a rate found at an
                                // earlier date column applies.
                                MMDetailArrayDTO.MMDetailRateFC = Convert.ToDouble(reader[i]);
                                MMDetailArrayDTO.MMDetailRate = Math.Round(MMDetailArrayDTO.MMDetailRateFC * CurrencyConversion, 4);
                                MMDetailArrayDTO.MMDetailTransactionRate = MMDetailArrayDTO.MMDetailRate;
                                MMDetailArrayDTO.MMDetailTransactionCurrencyConversion = CurrencyConversion;
                                MMDetailArrayDTO.MMDetailRateConversion = 1;
                            }
                            if (headers[i].ToString().ToLower() == "isfree")
                            {
                                // An empty isfree value leaves the default; any other value must
                                // parse as a byte.
                                if (Convert.ToString(reader[i]) == "")
                                {
                                }
                                else
                                {
                                    MMDetailArrayDTO.MMDetailIsFree = Convert.ToByte(reader[i]);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "basic value" || headers[i].ToString().ToLower() == "basicvalue")
                            {
                                // Basic value is rounded to 4 places in the file's currency and
                                // converted with the same rate. If the file has no basic value,
                                // the last-column step derives one from quantity and rate.
                                MMDetailArrayDTO.MMDetailItemBasicValueFC = Math.Round(Convert.ToDouble(reader[i]), 4);
                                MMDetailArrayDTO.MMDetailItemBasicValue = Math.Round(MMDetailArrayDTO.MMDetailItemBasicValueFC * CurrencyConversion, 4);
                            }
                            if (headers[i].ToString().ToLower() == "deliveryou")
                            {
                                // Delivery OU id comes from the resolved row, where a blank code
                                // fell back to the OU code.
                                MMDetailArrayDTO.DeliveryOuId = DumpInvoiceDTOs[Count].DELIVERYOUID;
                            }
                            if (headers[i].ToString().ToLower() == "deliverytype" || headers[i].ToString().ToLower() == "deltype")
                            {
                                String delivertype = Convert.ToString(reader[i]);
                                // An empty delivery type defaults to 1; other values must parse as
                                // a byte.
                                if (delivertype == "")
                                {
                                    MMDetailArrayDTO.MMDetailDeliveryType = 1;
                                }
                                else
                                {
                                    MMDetailArrayDTO.MMDetailDeliveryType = Convert.ToByte(delivertype);
                                }

                            }
                            if (headers[i].ToString().ToLower() == "deliverydate" || headers[i].ToString().ToLower() == "deldate")
                            {
                                String delviverdate = Convert.ToString(reader[i]);
                                // An empty delivery date falls back to the document date column,
                                // which is searched separately so it works whichever column comes
                                // first. The planned date copies the required date.
                                if (delviverdate == "")
                                {
                                    for (int c = 0; c < fieldCount; c++)
                                    {
                                        if (headers[c].ToString().ToLower() == "date")
                                        {
                                            MMDetailArrayDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(reader[c]);
                                        }
                                    }
                                }
                                else
                                {
                                    MMDetailArrayDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(reader[i]);
                                }
                                MMDetailArrayDTO.MMDetailPlanDeliveryDate = MMDetailArrayDTO.MMDetailRequiredDeliveryDate;
                            }
                            if (headers[i].ToString().ToLower() == "deliverytime" || headers[i].ToString().ToLower() == "deltime")
                            {
                                String delviverytime = Convert.ToString(reader[i]);
                                // An empty delivery time uses the current local time in minutes
                                // since midnight, e.g. 14:30 gives 870; otherwise Timecalulation
                                // parses hh:mm.
                                if (delviverytime == "")
                                {
                                    MMDetailArrayDTO.DeliveryTime = Convert.ToInt16(System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute);
                                }
                                else
                                {
                                    MMDetailArrayDTO.DeliveryTime = Timecalulation(delviverytime, Count);
                                }


                            }
                            if (headers[i].ToString().ToLower() == "deliveryinstructions" || headers[i].ToString().ToLower() == "delinstrns")
                            {
                                MMHeadDTO.MMHeadDeliveryInstructions = Convert.ToString(reader[i]);
                            }

                            if (headers[i].ToString().ToLower() == "batchslno")
                            {
                                String tempbatchslno = Convert.ToString(reader[i]);
                                // Exclamation marks are removed from batch numbers, as they are
                                // from lot numbers and source-modified text.
                                tempbatchslno = tempbatchslno.Replace("!", "");
                                MMDetailArrayDTO.MMDetailBatchNumber = tempbatchslno;
                            }
                            if (headers[i].ToString().ToLower() == "itemremarks" || headers[i].ToString().ToLower() == "itremarks")
                            {
                                MMDetailArrayDTO.MMDetailRemarks = Convert.ToString(reader[i]); ;
                            }
                            if (headers[i].ToString().ToLower() == "status")
                            {
                                try
                                {
                                    // A status that does not parse as a byte becomes 0, which the
                                    // totals step later turns into 1.
                                    MMHeadDTO.MMHeadStatus = Convert.ToByte(reader[i]);
                                }
                                catch (Exception ex)
                                {
                                    MMHeadDTO.MMHeadStatus = 0;
                                }
                                
                            }
                            if (headers[i].ToString().ToLower() == "agreementnumber")
                            {
                                MMHeadDTO.AgreementNumber = Convert.ToString(reader[i]);
                            }

                            if (headers[i].ToString().ToLower() == "buybackslno")
                            {
                                if (Convert.ToString(reader[i]) != "")
                                {
                                    // Serial number of the line this buyback refers to; an empty
                                    // value is skipped.
                                    MMDetailArrayDTO.BuyBackForSlNo = Convert.ToInt16(Convert.ToString(reader[i]));
                                }
                            }
                            if (headers[i].ToString().ToLower() == "buybackitem")
                            {
                                if (Convert.ToString(reader[i]) != "")
                                {
                                    // The buyback item code is looked up, ignoring case, among the
                                    // item codes of every resolved row of this file. The item must
                                    // therefore also appear as an itemcode on some line of the
                                    // same file; otherwise the import stops.
                                    List<DumpInvoiceDTO> dumpitemdtos = DumpInvoiceDTOs.FindAll(dto => dto.ITEMCODE.ToLower() == Convert.ToString(reader[i]).ToLower());
                                    if (dumpitemdtos.Count > 0)
                                    {
                                        MMDetailArrayDTO.BuyBackForItem = dumpitemdtos[0].ITEMID;
                                    }
                                    else
                                    {
                                        throw new MethodNotAllowedException("Buyback Item code>>" + Convert.ToString(reader[i]) + "  is not found in the Itemcode List");
                                    }
                                }
                            }
                            // Warranty item and SKU ids come from the resolved row and default to
                            // -1.
                            MMDetailArrayDTO.WarrantyItemId = DumpInvoiceDTOs[Count].WARRANTYITEMID;
                            MMDetailArrayDTO.WarrantySKUId = DumpInvoiceDTOs[Count].WARRANTYSKUID;
                            if (headers[i].ToString().ToLower() == "warrantycomprehensiveto")
                            {
                                // Warranty dates and numbers are parsed without an empty check, so
                                // these columns must hold valid values on every record where they
                                // appear.
                                MMDetailArrayDTO.WarrantyComprehensiveTo = Convert.ToDateTime(reader[i]);                                
                            }
                            if (headers[i].ToString().ToLower() == "warrantywarrantyfrom")
                            {
                                MMDetailArrayDTO.WarrantyWarrantyFrom = Convert.ToDateTime(reader[i]);                                
                            }
                            if (headers[i].ToString().ToLower() == "warrantywarrantyto")
                            {
                                MMDetailArrayDTO.WarrantyWarrantyTo = Convert.ToDateTime(reader[i]);                                
                            }
                            if (headers[i].ToString().ToLower() == "warrantyewnumber")
                            {
                                MMDetailArrayDTO.WarrantyEwNumber = Convert.ToString(reader[i]);                                
                            }
                            if (headers[i].ToString().ToLower() == "warrantyewmonths")
                            {
                                MMDetailArrayDTO.WarrantyEwMonths = Convert.ToDouble(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "warrantyextendedfrom")
                            {
                                MMDetailArrayDTO.WarrantyExtendedFrom = Convert.ToDateTime(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "warrantyextendedto")
                            {
                                MMDetailArrayDTO.WarrantyExtendedTo = Convert.ToDateTime(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "warrantyquantity")
                            {
                                MMDetailArrayDTO.WarrantyQuantity = Convert.ToDouble(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "warrantycomprehensivemonths")
                            {
                                MMDetailArrayDTO.WarrantyComprehensiveMonths = Convert.ToDouble(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "warrantynoncomprehensivemonths")
                            {
                                MMDetailArrayDTO.WarrantyNonComprehensiveMonths = Convert.ToDouble(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "exwbiztransactiontypecode")
                            {
                                MMDetailArrayDTO.EXWBizTransactionTypeCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "exwitemcode")
                            {
                                MMDetailArrayDTO.EXWItemCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "exwskucode")
                            {
                                MMDetailArrayDTO.EXWSKUCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "exwdocumentnumber")
                            {
                                MMDetailArrayDTO.EXWDocumentNumber = Convert.ToString(reader[i]);
                            }                                                        
                            if (headers[i].ToString().ToLower() == "exwlotnumber")
                            {
                                MMDetailArrayDTO.EXWLotNumber = Convert.ToString(reader[i]);
                                if (MMDetailArrayDTO.EXWLotNumber != null)
                                {
                                    // Exclamation marks are stripped from the lot number; a null
                                    // value is left as it is.
                                    MMDetailArrayDTO.EXWLotNumber = MMDetailArrayDTO.EXWLotNumber.Replace("!", "");
                                }
                            }
                            // After the last column the line is finished: total quantity, fallback
                            // basic value and charge lines are set, and the line is attached to
                            // its document.
                            if (i == fieldCount - 1)
                            {
                                // Total quantity is good plus rejected plus rework plus other,
                                // e.g. 8 + 1 + 1 + 0 = 10, while the good quantity stays 8.
                                double Qty = MMDetailArrayDTO.MMDetailGoodQuantity + MMDetailArrayDTO.MMDetailRejectedQuantity + MMDetailArrayDTO.MMDetailReworkQuantity + MMDetailArrayDTO.MMDetailOtherQuantity;
                                MMDetailArrayDTO.MMDetailTransactionActualQuantity = Qty;
                                MMDetailArrayDTO.MMDetailActualQuantity = Qty;
                                MMDetailArrayDTO.MMDetailTransactionQuantity = Qty;
                                // With no basic value in the file, it becomes good quantity times
                                // base rate, e.g. 8 × 12.5 = 100.
                                if (MMDetailArrayDTO.MMDetailItemBasicValue == 0)
                                {
                                    MMDetailArrayDTO.MMDetailItemBasicValue = MMDetailArrayDTO.MMDetailGoodQuantity * MMDetailArrayDTO.MMDetailRate;
                                }

                                // Builds the header and detail charge lines from the CSV charge
                                // columns. Both calls read the header's branch id and date to find
                                // their conversion, and the header call also resets the header's
                                // conversion.
                                MMHeadDTO = AssignHeaderCharges(OtherChargeid, MMHeadDTO, DumpInvoiceDTOs[Count].OUCURRENCYID, DumpInvoiceDTOs[Count].PARTYBRANCHCURRENCYID, reader, fieldCount, headers, GenericDal, LoginDTO);
                                MMDetailArrayDTO = AssignDetailCharges(AdditionalChargeId, MMHeadDTO, DumpInvoiceDTOs[Count].OUCURRENCYID, DumpInvoiceDTOs[Count].PARTYBRANCHCURRENCYID, MMDetailArrayDTO, reader, fieldCount, headers, GenericDal, LoginDTO);
                                // Documents are keyed by number, OU, period and business type. The
                                // first line of a key adds its header and registers it for saving.
                                // Later lines with the same key only add their detail line; their
                                // own header values and header charges are discarded.
                                List<MMHeadDTO> HeaderDtos = MMHeadDTOs.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);
                                if (HeaderDtos.Count == 0)
                                {
                                    MMHeadDTOs.Add(MMHeadDTO);
                                    List<MMHeadDTO> HeaderDtosNew = MMHeadDTOs.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);
                                    HeaderDtosNew[0].MMDetailArray.Add(MMDetailArrayDTO);
                                    FinalMMHeadDTOs.Add(HeaderDtosNew[0]);
                                }
                                else
                                {
                                    List<MMHeadDTO> HeaderDtosNew = MMHeadDTOs.FindAll(dto => dto.MMHeadNumber == DocumentNumber && dto.OUId == LoginDTO.WorkOUId && dto.MMHeadPeriodId == LoginDTO.WorkPeriodId && dto.BizTransactionTypeId == BizTransactionTypeId);
                                    HeaderDtosNew[0].MMDetailArray.Add(MMDetailArrayDTO);
                                }
                            }

                        }
                        // Advanced for every record, including those dropped for an empty number,
                        // so record N stays paired with DumpInvoiceDTOs[N].
                        Count = Count + 1;
                    }
                }

                sw.Stop();
               long AsignDTOWithCharger = sw.ElapsedMilliseconds;
                sw = Stopwatch.StartNew();
                sw.Start();
                List<LotDTO> LotDTOs = new List<LotDTO>();

                // Existing lots whose numbers match any batch number in the built documents,
                // passed to batch assignment.
                LotDTOs = FindDistinctLot(FinalMMHeadDTOs, LoginDTO, GenericDal);


                for (int h = 0; h < FinalMMHeadDTOs.Count; h++)
                {
                    // Headers whose business type is in the cache use the faster assignment with
                    // the cached items and lots; the others go through AssignBatchGrid, which
                    // receives only the type id.
                    List<BIZTransactionTypeDTO> biztransactiontypedtos = BIZTransactionTypeDTOs.FindAll(DTO3 => DTO3.BIZTransactionTypeId == FinalMMHeadDTOs[h].BizTransactionTypeId);
                    if (biztransactiontypedtos.Count > 0)
                    {
                        FinalMMHeadDTOs[h] = MMHeadBLL.AssignBatchGridFastNew(FinalMMHeadDTOs[h], biztransactiontypedtos[0], ItemDTOs, LotDTOs, LoginDTO, GenericDal);
                    }
                    else
                    {
                        FinalMMHeadDTOs[h] = MMHeadBLL.AssignBatchGrid(FinalMMHeadDTOs[h], FinalMMHeadDTOs[h].BizTransactionTypeId, LoginDTO);
                    }
                }
                sw.Stop();
                long AssignBacth = sw.ElapsedMilliseconds;
                sw = Stopwatch.StartNew();
                sw.Start();
                // Detail charges are computed before header charges. Header formulas can sum
                // detail charges through {{TOT_name}} and use the detail net values that the
                // detail step sets.
                for (int a = 0; a < FinalMMHeadDTOs.Count; a++)
                {
                    FinalMMHeadDTOs[a] = AssignValueToChargeDetail(FinalMMHeadDTOs[a], FinalMMHeadDTOs[a].CurrencyId, LoginDTO, GenericDal);
                    FinalMMHeadDTOs[a] = AssignValueToChargeHeader(FinalMMHeadDTOs[a], FinalMMHeadDTOs[a].CurrencyId, LoginDTO, GenericDal);
                }
                sw.Stop();
               long ChargeCalculation = sw.ElapsedMilliseconds;
                // Ends the session used for caches, lots, batch assignment and formula lookups
                // before totalling and saving.
                GenericDal.Commit();
                sw = Stopwatch.StartNew();
                sw.Start();
                // Header totals are sums of the detail lines taken in decimal, so detail net
                // values of 0.1 and 0.2 give exactly 0.3 before converting back to double.
                for (int h = 0; h < FinalMMHeadDTOs.Count; h++)
                {
                    decimal Quantity = 0;
                    decimal BasicValue = 0;
                    decimal CostValue = 0;
                    decimal GrossValue = 0;
                    decimal NetValue = 0;
                    for (int d = 0; d < FinalMMHeadDTOs[h].MMDetailArray.Count; d++)
                    {
                        Quantity = Quantity + Convert.ToDecimal(FinalMMHeadDTOs[h].MMDetailArray[d].MMDetailActualQuantity);
                        BasicValue = BasicValue + Convert.ToDecimal(FinalMMHeadDTOs[h].MMDetailArray[d].MMDetailItemBasicValue);
                        CostValue = CostValue + Convert.ToDecimal(FinalMMHeadDTOs[h].MMDetailArray[d].MMDetailItemNetCost);
                        GrossValue = GrossValue + Convert.ToDecimal(FinalMMHeadDTOs[h].MMDetailArray[d].MMDetailItemGrossValue);
                        NetValue = NetValue + Convert.ToDecimal(FinalMMHeadDTOs[h].MMDetailArray[d].MMDetailItemNetValue);
                    }
                    FinalMMHeadDTOs[h].MMHeadTotalQuantity = Convert.ToDouble(Quantity);
                    FinalMMHeadDTOs[h].MMHeadTotalItemBasicValue = Convert.ToDouble(BasicValue);
                    FinalMMHeadDTOs[h].MMHeadCostValue = Convert.ToDouble(CostValue);
                    FinalMMHeadDTOs[h].MMHeadTotalItemGrossValue = Convert.ToDouble(GrossValue);
                    FinalMMHeadDTOs[h].MMHeadTotalNetValue = Convert.ToDouble(NetValue);
                    // The foreign-currency net total is the net total times the header's
                    // conversion, rounded to 4 places, e.g. 1000 × 0.5 = 500.
                    FinalMMHeadDTOs[h].MMHeadTotalNetValueFC = Math.Round(Convert.ToDouble(NetValue) * FinalMMHeadDTOs[h].MMHeadCurrencyConversion, 4);

                    // Status 0, from a missing or unparsable status column, is saved as 1. Status
                    // 2 is what the save loop treats as a delete.
                    if (FinalMMHeadDTOs[h].MMHeadStatus == 0)
                    {
                        
                        FinalMMHeadDTOs[h].MMHeadStatus = 1;                        
                    }
                    
                }
                String LogContent1 = "\r\n";

                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Default incharge for documents left at -1: the highest employee id other than
                // -1. If the query returns no row, -1 remains.
                IList list = GenericDal.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO, -1, -1, null);
                int EmployeeId = -1;
                if (list.Count == 0)
                {
                }
                else
                {
                    EmployeeId = Convert.ToInt32(list[0]);
                }
                GenericDal.Commit();
                sw.Stop();
                long GenralTiming = sw.ElapsedMilliseconds;
                // Total of the phase timings in milliseconds, written with each phase to
                // Timing.txt.
                long total = DumpToValidation + CacheFormation + AsignDTOWithCharger + AssignBacth + ChargeCalculation + GenralTiming;
                LogFrameDAL.WriteLog(LogFilePath, "Timing.txt", "Total Document " + FinalMMHeadDTOs.Count, false);
                LogFrameDAL.WriteLog(LogFilePath, "Timing.txt", "DumpToValidation " + DumpToValidation.ToString(), false);
                LogFrameDAL.WriteLog(LogFilePath, "Timing.txt", "CacheFormation " + CacheFormation.ToString(), false);
                LogFrameDAL.WriteLog(LogFilePath, "Timing.txt", "AssignDTOWithCharge " + AsignDTOWithCharger.ToString(), false);
                LogFrameDAL.WriteLog(LogFilePath, "Timing.txt", "AssignBatch " + AssignBacth.ToString(), false);
                LogFrameDAL.WriteLog(LogFilePath, "Timing.txt", "CalculateCharge " + ChargeCalculation.ToString(), false);
                LogFrameDAL.WriteLog(LogFilePath, "Timing.txt", "GenralTiming " + GenralTiming.ToString(), false);
                LogFrameDAL.WriteLog(LogFilePath, "Timing.txt", "Total " + total.ToString(), false);

                // Records how many documents will be processed before the loop starts, so
                // IMPORTEDDOCUMENT can be compared against it.
                Query9 = "UPDATE MIMPORTSTATUS set TOTALDOCUMENT=:totaldocument where IMPORTSTATUSID=:importstatusid";
                GenericDalBatch = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                Query9 = Query9.Replace(":totaldocument", FinalMMHeadDTOs.Count.ToString());
                Query9 = Query9.Replace(":importstatusid", ImportStatusId.ToString());
                GenericDalBatch.ExceuteQuery(Query9, LoginDTO);
                GenericDalBatch.Commit();

                for (int h = 0; h < FinalMMHeadDTOs.Count; h++)
                {
                    // Each document is saved under its own OU and period, which are set on the
                    // shared LoginDTO first.
                    LoginDTO.WorkOUId = FinalMMHeadDTOs[h].OUId;
                    LoginDTO.WorkPeriodId = FinalMMHeadDTOs[h].MMHeadPeriodId;
                    String DocumentNumber = FinalMMHeadDTOs[h].MMHeadNumber;
                    // Documents with no resolved incharge take the default employee found above.
                    if (FinalMMHeadDTOs[h].InchargeId == -1)
                    {
                        FinalMMHeadDTOs[h].InchargeId = EmployeeId;
                    }
                    try
                    {
                        String filecontent = CommonFunction.SerializeJosn(FinalMMHeadDTOs[h]);

                        // Outcome per document. An existing document with IsSkip 1 is skipped;
                        // otherwise -2 is skipped as unchanged. An existing document with status 2
                        // is deleted, and anything else is saved, as a new document when the id is
                        // 0. For example, id 57 with IsSkip 0 and status 1 is saved as an update
                        // of 57.
                        if (FinalMMHeadDTOs[h].MMHeadId != 0 && IsSkip == 1)
                        {
                            LogContent1 = LogContent1 + "Record  Already Exist for " + DocumentNumber + " so skipped..\r\n\r\n";
                        }
                        else
                        {
                            if(FinalMMHeadDTOs[h].MMHeadId == -2)
                            {
                                LogContent1 = LogContent1 + "Record  Already Exist for " + DocumentNumber + "and no chnaged has been found based on source modifiedon .. so skipped..\r\n\r\n";
                            }
                            else
                            {
                                if (FinalMMHeadDTOs[h].MMHeadId != 0 && FinalMMHeadDTOs[h].MMHeadStatus == 2)
                                {
                                    // The log entry embeds whatever Delete returns; the save
                                    // branch below embeds what Save returns.
                                    LogContent1 = LogContent1 + "Record  saved for " + DocumentNumber + "with " + MMHeadBLL.Delete(FinalMMHeadDTOs[h].MMHeadId, LoginDTO, 1) + "\r\n\r\n";
                                }
                                else
                                {
                                    LogContent1 = LogContent1 + "Record  saved for " + DocumentNumber + "with " + MMHeadBLL.Save(FinalMMHeadDTOs[h], LoginDTO) + "\r\n\r\n";
                                }
                            }                           
                        }
                    }
                    catch (Exception inenerEx)
                    {
                        // A failure ends only this document. Its message, the inner one when
                        // present, is logged with the prefix MMHeadCsvAsynch searches for, and the
                        // loop continues.
                        if (inenerEx.InnerException != null)
                        {
                            LogContent1 = LogContent1 + "Record not saved for " + DocumentNumber + " because of " + inenerEx.InnerException.Message + "\r\n\r\n";
                        }
                        else
                        {
                            LogContent1 = LogContent1 + "Record not saved for " + DocumentNumber + " because of " + inenerEx.Message + "\r\n\r\n";
                        }
                    }
                    finally
                    {
                        // IMPORTEDDOCUMENT is incremented for every document, whether saved,
                        // deleted, skipped or failed, and the end time is refreshed each time.
                        Query9 = "UPDATE MIMPORTSTATUS set IMPORTEDDOCUMENT=IMPORTEDDOCUMENT+1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                        GenericDalBatch = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                        Query9 = Query9.Replace(":importstatusid", ImportStatusId.ToString());
                        ApplicationConnection.Executequery(Query9, LoginDTO);
                        GenericDalBatch.Commit();
                    }                    
                }
                // All per-document entries are written at once after the loop, to IMPORT.txt in
                // the log folder.
                CommonFunction.WriteJosnToFile(LogContent1, LogFilePath + "\\IMPORT.txt");
                return LogFilePath;

            }
            catch (Exception ex)
            {
                // Rolls back whichever sessions are still open before rethrowing; steps that
                // already committed one by one stay committed.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                if (GenericDalBatch != null)
                {
                    GenericDalBatch.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Cleanup runs on every exit, including the validation-failure returns.
                try
                {
                String Query3 = "DROP TABLE DUMPINVOICE:tableid";
                Query3 = Query3.Replace(":tableid", tableid);
                // The work table is dropped only if its name was generated.
                if (tableid != "")
                {
                    ApplicationConnection.Executequery(Query3, LoginDTO);
                }
                // Marks the run finished with IMPORTSTATUS 1, unless validation already set 3.
                String Query10 = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid and IMPORTSTATUS<>3";
                GenericDalBatch = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                Query10 = Query10.Replace(":importstatusid", ImportStatusId.ToString());
                GenericDalBatch.ExceuteQuery(Query10, LoginDTO);
                GenericDalBatch.Commit();
                MMHeadBLL = null;
                CommonFunction = null;
                // The caches are set to null here, so an instance's lists are null after an import
                // returns.
                DumpInvoiceDTOs = null;
                ExchangeDTOs = null;
                ChargeDTOs = null;
                BIZTransactionTypeDTOs = null;
                ItemDTOs = null;
                LogFrameDAL = null;
                tempFilePath = "";
                LogFilePath = "";
                }
                finally
                {
                    // Innermost finally, so the mutex is released even if dropping the table or
                    // closing the status row throws.
                    _sessionMutex.ReleaseMutex();
                }
            }

        }
        
        /// <summary>
        /// Loads the CSV into the shared DUMPINVOICE table rather than a per-run copy. The file is
        /// read through an OLE DB text connection into a DataTable and bulk-copied with
        /// SqlBulkCopy, mapping only the core code columns plus number and date.
        /// </summary>
        private void DumpFile(string FilePath, string FileName,LoginDTO LoginDTO)
        {

            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {

                String[] headers;
                // CsvReader is opened only to read the header row, which decides whether ptbrcode
                // or partybranchcode, and tstorecode or tostorecode, are mapped.
                using (CsvReader reader = new CsvReader(new StreamReader(FilePath), true))
                {

                    headers = reader.GetFieldHeaders();
                }
                ServerConfigDTO ServerConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);

                // The bulk copy's connection string is built from the server configuration of the
                // login's database.
                string destination = ApplicationConnection.FormConnectionString(ServerConfigDTO.ServerIP, ServerConfigDTO.DbType, ServerConfigDTO.DatabaseName, ServerConfigDTO.DatabaseUserId, ServerConfigDTO.DatabasePassword, ServerConfigDTO.DatabasePort,"");
                DataTable DataTable = new DataTable();
                using (OleDbConnection OleDbConnection = new OleDbConnection(ApplicationConnection.CsvConnection(FilePath)))
                {
                    OleDbConnection.Open();
                    // The OLE DB text provider treats the file name as a table in the folder named
                    // by the connection, so this selects the whole file.
                    string CmdText = string.Format("select * from [{0}]", FileName);
                    using (OleDbDataAdapter OleDbDataAdapter = new OleDbDataAdapter(CmdText, OleDbConnection))
                    {
                        OleDbDataAdapter.Fill(DataTable);
                    }
                }
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(destination))
                {
                    bulkCopy.DestinationTableName = "DUMPINVOICE";
                    bulkCopy.ColumnMappings.Add("oucode", "OUCODE");
                    bulkCopy.ColumnMappings.Add("periodcode", "PERIODCODE");
                    bulkCopy.ColumnMappings.Add("type", "BIZTRANSACTIONTYPECODE");
                    bulkCopy.ColumnMappings.Add("partycode", "PARTYCODE");
                    // Exactly one of the two branch column names is mapped, chosen by a
                    // case-insensitive match on the header row.
                    if (headers.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulkCopy.ColumnMappings.Add("ptbrcode", "PARTYBRANCHCODE");
                    }
                    else
                    {
                        bulkCopy.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    }
                    bulkCopy.ColumnMappings.Add("storecode", "STORECODE");
                    if (headers.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulkCopy.ColumnMappings.Add("tstorecode", "TOSTORECODE");
                    }
                    else
                    {
                        bulkCopy.ColumnMappings.Add("tostorecode", "TOSTORECODE");
                    }

                    bulkCopy.ColumnMappings.Add("taxtype", "TAXTYPECODE");
                    bulkCopy.ColumnMappings.Add("itemcode", "ITEMCODE");
                    bulkCopy.ColumnMappings.Add("skucode", "SKUCODE");
                    bulkCopy.ColumnMappings.Add("DELIVERYOU", "DELIVERYOUCODE");
                    bulkCopy.ColumnMappings.Add("Number", "DOCUMENTNUMBER");
                    bulkCopy.ColumnMappings.Add("DATE", "DOCUMENTDATE");
                    // A batch size of 0 makes SqlBulkCopy send all rows as one batch.
                    bulkCopy.BatchSize = 0;


                    // write the data in the "dataTable"
                    bulkCopy.WriteToServer(DataTable);
                    bulkCopy.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Bulk-loads the CSV into this run's DUMPINVOICE table on SQL Server. Each record is
        /// reduced to the 26 code and text columns the resolution step needs, read by
        /// case-insensitive header name so columns may come in any order, and written with
        /// SqlBulkCopy. Values missing from the file get defaults: 'NONE' for destination store and
        /// warranty codes, 01-Jan-1800 for source-modified text, and empty text for the rest.
        /// </summary>
        private void DumpFileNew(string FilePath, string FileName, LoginDTO LoginDTO, String TableId)
        {

            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                DataTable DataTable = new DataTable();
                String[] headers;
                /// Createing a data table for importing it as sql bulk insert
                
                using (CsvReader reader = new CsvReader(new StreamReader(FilePath), true))
                {
                    // The header names drive both the per-record lookup and the choice of alias
                    // columns below.
                    headers = reader.GetFieldHeaders();
                    int fieldCount = reader.FieldCount;
                   

                    DataTable.Columns.Add("oucode");
                    DataTable.Columns.Add("periodcode");
                    DataTable.Columns.Add("type");
                    DataTable.Columns.Add("partycode");
                    // The DataTable column takes the alias name the file uses, so the mapping
                    // further down, chosen the same way, finds it.
                    if (headers.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        DataTable.Columns.Add("ptbrcode");
                    }
                    else
                    {
                        DataTable.Columns.Add("partybranchcode");
                    }
                    DataTable.Columns.Add("storecode");
                    if (headers.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        DataTable.Columns.Add("tstorecode");
                    }
                    else
                    {
                        DataTable.Columns.Add("tostorecode");
                    }
                    DataTable.Columns.Add("taxtype");
                    DataTable.Columns.Add("itemcode");
                    DataTable.Columns.Add("skucode");
                    DataTable.Columns.Add("DELIVERYOU");
                    DataTable.Columns.Add("Number");
                    DataTable.Columns.Add("DATE");
                    DataTable.Columns.Add("PAYMENTTERM");
                    DataTable.Columns.Add("ROUTE");
                    DataTable.Columns.Add("INCHARGE");
                    DataTable.Columns.Add("INTEROUCODE");
                    DataTable.Columns.Add("SHIPTOPARTYCODE");
                    DataTable.Columns.Add("STOCKUOM");
                    DataTable.Columns.Add("PACKCODE");
                    DataTable.Columns.Add("BATCHNUMBER");
                    DataTable.Columns.Add("SOURCEMODIFIEDON");
                    DataTable.Columns.Add("WARRANTYITEMCODE");
                    DataTable.Columns.Add("WARRANTYSKUCODE");
                    DataTable.Columns.Add("REFERENCEEMPLOYEECODE");
                    DataTable.Columns.Add("REFERENCEDOCUMENTNUMBER");
                    // One DataTable row per CSV record, including records with an empty document
                    // number; the build loop relies on this one-to-one order.
                    while (reader.ReadNextRecord())
                    {
                        String OuCode = "";
                        String PeriodCode = "";
                        String Type = "";
                        String PartyCode = "";
                        String PartyBranch = "";
                        String StoreCode = "";
                        // The destination store defaults to 'NONE' on SQL Server; the Oracle
                        // loader uses an empty string.
                        String TstoreCode = "NONE";
                        String Taxtype = "";
                        String Itemcode = "";
                        String Skucode = "";
                        String DeliveryOu = "";
                        String DocNumber = "";
                        String DocDate = "";
                        String PaymentTerm = "";
                        String Route = "";
                        String InCharge = "";
                        String InterouCode = "";
                        String Shiptoparty = "";
                        String StockUom = "";
                        String PackCode = "";
                        String BatchNumber = "";
                        // Default source-modified text, which the build loop reads as no revision
                        // date given.
                        String SourceModifiedOn  = "01-Jan-1800";
                        String WarrantyItemCode = "NONE";
                        String WarrantySKUCode = "NONE";
                        String REFERENCEEMPLOYEECODE = "";
                        String REFERENCEDOCUMENTNUMBER = "";
                        for (int i = 0; i < fieldCount; i++)
                        {
                            if (headers[i].ToString().ToLower() == "oucode")
                            {
                                OuCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "periodcode")
                            {
                                PeriodCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "type")
                            {
                                Type = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partycode")
                            {
                                PartyCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partybranchcode" || headers[i].ToString().ToLower() == "ptbrcode")
                            {
                                PartyBranch = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "storecode")
                            {
                                StoreCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "tostorecode" || headers[i].ToString().ToLower() == "tstorecode")
                            {
                                TstoreCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "taxtype")
                            {
                                Taxtype = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                Itemcode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                Skucode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "deliveryou")
                            {
                                DeliveryOu = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "number")
                            {
                                DocNumber = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "date")
                            {
                                DocDate = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "paymentterm")
                            {
                                PaymentTerm = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "route")
                            {
                                Route = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "incharge")
                            {
                                InCharge = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "interoucode")
                            {
                                InterouCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "shiptopartycode")
                            {
                                Shiptoparty = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "stockuom")
                            {
                                StockUom = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "packcode")
                            {
                                PackCode = Convert.ToString(reader[i]);
                            }
                            // The file's batchslno column is stored as BATCHNUMBER.
                            if (headers[i].ToString().ToLower() == "batchslno")
                            {
                                BatchNumber = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "sourcemodifiedon")
                            {

                                SourceModifiedOn = Convert.ToString(reader[i]);
                         
                                // Exclamation marks are stripped, as in the build loop's batch and
                                // lot handling.
                                SourceModifiedOn = SourceModifiedOn.Replace("!", "");
                            }
                            if (headers[i].ToString().ToLower() == "warrantyitemcode")
                            {
                                WarrantyItemCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "warrantyskucode")
                            {
                                WarrantySKUCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "referenceemployeecode")
                            {
                                REFERENCEEMPLOYEECODE = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "referencedocumentnumber")
                            {
                                REFERENCEDOCUMENTNUMBER = Convert.ToString(reader[i]);
                            }
                            
                        }
                        // Values are positional and must follow the order the columns were added
                        // above; the branch and destination store sit in the fifth and seventh
                        // places whichever alias was used.
                        DataTable.Rows.Add(OuCode, PeriodCode, Type, PartyCode, PartyBranch, StoreCode, TstoreCode, Taxtype, Itemcode, Skucode, DeliveryOu, DocNumber, DocDate, PaymentTerm, Route, InCharge, InterouCode,
                            Shiptoparty, StockUom, PackCode, BatchNumber, SourceModifiedOn, WarrantyItemCode, WarrantySKUCode, REFERENCEEMPLOYEECODE, REFERENCEDOCUMENTNUMBER);

                    }
                }
                ServerConfigDTO ServerConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);
              
                // Connection string from the login's server configuration; the bulk copy runs on
                // its own connection, outside the DAL sessions.
                string destination = ApplicationConnection.FormConnectionString(ServerConfigDTO.ServerIP, ServerConfigDTO.DbType, ServerConfigDTO.DatabaseName, ServerConfigDTO.DatabaseUserId, ServerConfigDTO.DatabasePassword, ServerConfigDTO.DatabasePort, "");
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(destination))
                {
                    // Targets this run's table, which must already exist and be committed.
                    bulkCopy.DestinationTableName = "DUMPINVOICE" + TableId;
                    // Each mapping joins a DataTable column to a work-table column, so a column
                    // renamed above must be renamed here too.
                    bulkCopy.ColumnMappings.Add("oucode", "OUCODE");
                    bulkCopy.ColumnMappings.Add("periodcode", "PERIODCODE");
                    bulkCopy.ColumnMappings.Add("type", "BIZTRANSACTIONTYPECODE");
                    bulkCopy.ColumnMappings.Add("partycode", "PARTYCODE");
                    if (headers.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulkCopy.ColumnMappings.Add("ptbrcode", "PARTYBRANCHCODE");
                    }
                    else
                    {
                        bulkCopy.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    }
                    bulkCopy.ColumnMappings.Add("storecode", "STORECODE");
                    if (headers.Contains("tstorecode",StringComparer.OrdinalIgnoreCase ))
                    {
                        bulkCopy.ColumnMappings.Add("tstorecode", "TOSTORECODE");
                    }
                    else 
                    {
                        bulkCopy.ColumnMappings.Add("tostorecode", "TOSTORECODE");
                    }
                    
                    bulkCopy.ColumnMappings.Add("taxtype", "TAXTYPECODE");
                    bulkCopy.ColumnMappings.Add("itemcode", "ITEMCODE");
                    bulkCopy.ColumnMappings.Add("skucode", "SKUCODE");
                    bulkCopy.ColumnMappings.Add("DELIVERYOU", "DELIVERYOUCODE");
                    bulkCopy.ColumnMappings.Add("Number", "DOCUMENTNUMBER");
                    bulkCopy.ColumnMappings.Add("DATE", "DOCUMENTDATE");
                    bulkCopy.ColumnMappings.Add("paymentterm", "PAYMENTTERMCODE");
                    bulkCopy.ColumnMappings.Add("route", "ROUTECODE");
                    bulkCopy.ColumnMappings.Add("incharge", "INCHARGECODE");
                    bulkCopy.ColumnMappings.Add("INTEROUCODE", "INTEROUCODE");
                    bulkCopy.ColumnMappings.Add("SHIPTOPARTYCODE", "SHIPTOPARTYCODE");
                    bulkCopy.ColumnMappings.Add("STOCKUOM", "STOCKUOM");
                    bulkCopy.ColumnMappings.Add("PACKCODE", "PACKCODE");
                    bulkCopy.ColumnMappings.Add("BATCHNUMBER", "BATCHNUMBER");
                    bulkCopy.ColumnMappings.Add("SOURCEMODIFIEDON", "SOURCEMODIFIEDON");
                    bulkCopy.ColumnMappings.Add("WARRANTYITEMCODE", "WARRANTYITEMCODE");
                    bulkCopy.ColumnMappings.Add("WARRANTYSKUCODE", "WARRANTYSKUCODE");
                    bulkCopy.ColumnMappings.Add("REFERENCEEMPLOYEECODE", "REFERENCEEMPLOYEECODE");
                    bulkCopy.ColumnMappings.Add("REFERENCEDOCUMENTNUMBER", "REFERENCEDOCUMENTNUMBER");
                    // A batch size of 0 sends all rows as one batch.
                    bulkCopy.BatchSize = 0;
                    bulkCopy.WriteToServer(DataTable);
                    bulkCopy.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Completion handler for the background import. It logs the error message, a cancellation
        /// or a finished notice; the import itself has already recorded its event and sent its
        /// mail.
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
                    LoggingDTO.Write("MMHead Import Cancelled", FrameworkEnumDTO.LogLevel.Info, null);
                }
                else
                {
                    LoggingDTO.Write("MMHead Import  Finsihed>>", FrameworkEnumDTO.LogLevel.Info, null);
                }

            }
            catch (Exception ex)
            {
                // If logging the outcome fails, that failure's message is written at info level
                // and the exception is rethrown.
                LoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Info, null);
                throw ex;
            }

        }


        /*----------------------------------------  Converts a time string (hh:mm) to minutes, ex :- 12:04 to 12*60 + 4 = 724 ---------------*/
        private Int16 Timecalulation(String val, int Count)
        {
            try
            {
                // Splits on ':' and uses the first two parts as hours and minutes, ignoring any
                // further parts, so 12:04:30 also gives 724. A value with no colon stops the
                // import with the row number, and non-numeric parts make Convert.ToInt32 throw.
                String[] vararry = val.Split(':');
                int time = 0;
                if (vararry.Length >= 2)
                {
                    time = (Convert.ToInt32(vararry[0]) * 60) + Convert.ToInt32(vararry[1]);
                }
                else
                {
                    throw new MethodNotAllowedException("Check DeliveryTime for  Column for row number " + Count.ToString());
                }

                // Convert.ToInt16 throws when the total exceeds 32767 minutes, e.g. 600:00 gives
                // 36000.
                return Convert.ToInt16(time);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Joins a folder and a file name after checking that the result stays inside the folder.
        /// Both are resolved to full paths, and a trailing separator is added to the base so a
        /// sibling such as AttachmentFolder2 fails the prefix test; the comparison ignores case.
        /// Returns the plain concatenation BaseFolder + FileName, not the resolved path, so
        /// BaseFolder must end with a separator.
        /// </summary>
        private static String CombineWithinFolder(String BaseFolder, String FileName)
        {
            String fullBase = System.IO.Path.GetFullPath(BaseFolder);
            if (!fullBase.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                fullBase = fullBase + System.IO.Path.DirectorySeparatorChar;
            }
            String fullPath = System.IO.Path.GetFullPath(BaseFolder + FileName);
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                // For example, ../x.csv under the attachment folder resolves to its parent folder
                // and is rejected.
                throw new MethodNotAllowedException("Invalid file name " + FileName);
            }
            return BaseFolder + FileName;
        }
        /// <summary>
        /// Builds a mail body from an exception's message and full inner exception, or a fixed
        /// validation-failed body when no exception is given. It hands the body, with the path and
        /// file name, to CommonFunction.GenerateMail; mail errors propagate to the caller.
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, String Subject, int EventTypeId, Exception Error, String Path, String FileName)
        {

            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                String MailContent = "";
                if (Error != null)
                {
                    MailContent = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                    {
                        MailContent = MailContent + "Inner Exception: " + Error.InnerException.ToString() + "\r\n\r\n\r\n";
                    }
                }
                else
                {
                    MailContent = "Hi\r\nValidation Failed\r\n";
                }
                CommonFunction.GenerateMail(LoginDTO, Subject, EventTypeId, null, MailContent, Path, FileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Creates the header charge lines for one record from the cached charge definition: one
        /// line per charge detail in SlNo order. Each line's input value is read from the CSV
        /// column named h- plus the charge element code, and its conversion is the latest exchange
        /// rate on or before the document date. Calculated amounts start at 0 and are filled by
        /// AssignValueToChargeHeader. Also sets the header's conversion, replacing the one set at
        /// the type column.
        /// </summary>
        private MMHeadDTO AssignHeaderCharges(Int32 HeaderChargeId, MMHeadDTO MMHeadDTO, Int32 OuCurrencyId, Int32 PartyBranchCurrencyId, CsvReader csv, int FieldCount, String[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                Int32 CurrencyId = -1;
                Double CurrencyConversion = 1;
                Int32 BaseCurrencyId = -1;
                BaseCurrencyId = OuCurrencyId;
                Int32 DecimalPlace = 2;
                // Without a branch (id -1), the currency stays -1 and the conversion stays 1.
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    List<ExchangeDTO> Exchangedtos = this.ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId &&
                                                        DTO11.CurrencyId == CurrencyId &&
                                                        DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                    if (Exchangedtos.Count > 0)
                    {
                        CurrencyConversion = Convert.ToDouble(Exchangedtos[0].TempExchangeConversionRate);
                    }

                }

                // -1 means the business type has no header charge, so MMChargesArray is left as it
                // was.
                if (HeaderChargeId != -1)
                {
                    List<MMChargesDTO> MMChargesDTOs = new List<MMChargesDTO>();
                    List<ChargeDTO> ChargeDTOs = this.ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == HeaderChargeId);
                    if (ChargeDTOs.Count == 0)
                    {
                        // A charge id that the cache does not hold stops the import.
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + HeaderChargeId.ToString());
                    }
                    // Charge
                    ChargeDTO ChargeDTO = ChargeDTOs[0];
                    // Sorting reassigns the list on the cached ChargeDTO, so later records reuse
                    // the already sorted order.
                    ChargeDTO.ChargeDetailArray = ChargeDTO.ChargeDetailArray.OrderBy(d => d.ChargeDetailSlNo).ToList();
                    for (int i = 0; i < ChargeDTO.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO MMChargesDTO = new MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (Int16)ChargeDTO.ChargeDetailArray[i].ChargeDetailSlNo;
                        MMChargesDTO.FormulaId = ChargeDTO.ChargeDetailArray[i].FormulaId;
                        for (int f = 0; f < FieldCount; f++)
                        {
                            if (headers[f].ToString().ToLower() == "h-" + ChargeDTO.ChargeDetailArray[i].ChargeElementCode.ToLower())
                            {
                                MMChargesDTO.MMChargesInputValue = Convert.ToDouble(csv[f]);
                            }
                        }
                        MMChargesDTO.MMChargesInputType = ChargeDTO.ChargeDetailArray[i].ChargeDetailInputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = ChargeDTO.ChargeDetailArray[i].ChargeDetailId;
                        MMChargesDTO.ChargeDetailOperationType = ChargeDTO.ChargeDetailArray[i].ChargeDetailOperationType;
                        MMChargesDTO.ChargeDetailFormulaId = ChargeDTO.ChargeDetailArray[i].FormulaId;
                        MMChargesDTO.FormulaName = ChargeDTO.ChargeDetailArray[i].FormulaName;
                        MMChargesDTO.FormulaExpression = ChargeDTO.ChargeDetailArray[i].FormulaExpression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = CurrencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        MMChargesDTO.PartyAccountId = ChargeDTO.ChargeDetailArray[i].PartyAccountId;
                        MMChargesDTO.ContraAccountId = ChargeDTO.ChargeDetailArray[i].ContraAccountId;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;
                        MMChargesDTO.ChargeDetailIncludeInRealisation = ChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInRealisation;
                        MMChargesDTO.ChargeDetailIncludeInCost = ChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInCost;
                        MMChargesDTO.ChargeDetailPartyAccountType = ChargeDTO.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        MMChargesDTO.ChargeDetailContraAccountType = ChargeDTO.ChargeDetailArray[i].ChargeDetailContraAccountType;

                        MMChargesDTOs.Add(MMChargesDTO);
                    }
                    MMHeadDTO.MMChargesArray = MMChargesDTOs;
                }

                MMHeadDTO.MMHeadCurrencyConversion = CurrencyConversion;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Detail counterpart of AssignHeaderCharges with the same conversion rule. The input
        /// columns are named exactly as the charge element code, with no h- prefix, and the input
        /// data field type and its formula id are copied for formula-based inputs. Lines are sorted
        /// by SlNo after they are built. Sets the line's transaction conversion and returns the
        /// same detail object.
        /// </summary>
        private MMDetailDTO AssignDetailCharges(Int32 DetailChargeId, MMHeadDTO MMHeadDTO, Int32 OuCurrencyId, Int32 PartyBranchCurrencyId, MMDetailDTO MMDetailDTO, CsvReader csv, int FieldCount, String[] headers, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                Int32 CurrencyId = -1;
                Double CurrencyConversion = 1;
                Int32 BaseCurrencyId = -1;
                Int32 DecimalPlace = 2;
                BaseCurrencyId = OuCurrencyId;
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;
                    List<ExchangeDTO> Exchangedtos = this.ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId &&
                                                        DTO11.CurrencyId == CurrencyId &&
                                                        DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                    if (Exchangedtos.Count > 0)
                    {
                        CurrencyConversion = Convert.ToDouble(Exchangedtos[0].TempExchangeConversionRate);
                    }

                }

                if (DetailChargeId != -1)
                {
                    // A charge id that the cache does not hold stops the import.
                    List<ChargeDTO> ChargeDTOs = this.ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == DetailChargeId);
                    if (ChargeDTOs.Count == 0)
                    {
                        throw new MethodNotAllowedException("Charge is not present for given charge id " + DetailChargeId.ToString());
                    }
                    // Charge
                    ChargeDTO ChargeDTO = ChargeDTOs[0];
                    List<MMChargesDTO> MMChargesDTOs = new List<MMChargesDTO>();
                    for (int i = 0; i < ChargeDTO.ChargeDetailArray.Count; i++)
                    {
                        MMChargesDTO MMChargesDTO = new MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (Int16)ChargeDTO.ChargeDetailArray[i].ChargeDetailSlNo;
                        MMChargesDTO.FormulaId = ChargeDTO.ChargeDetailArray[i].FormulaId;

                        for (int f = 0; f < FieldCount; f++)
                        {
                            if (headers[f].ToString().ToLower() == ChargeDTO.ChargeDetailArray[i].ChargeElementCode.ToLower())
                            {
                                MMChargesDTO.MMChargesInputValue = Convert.ToDouble(csv[f]);
                            }
                        }
                        MMChargesDTO.MMChargesInputType = ChargeDTO.ChargeDetailArray[i].ChargeDetailInputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = ChargeDTO.ChargeDetailArray[i].ChargeDetailId;
                        MMChargesDTO.ChargeDetailOperationType = ChargeDTO.ChargeDetailArray[i].ChargeDetailOperationType;
                        MMChargesDTO.ChargeDetailFormulaId = ChargeDTO.ChargeDetailArray[i].FormulaId;
                        MMChargesDTO.FormulaName = ChargeDTO.ChargeDetailArray[i].FormulaName;
                        MMChargesDTO.FormulaExpression = ChargeDTO.ChargeDetailArray[i].FormulaExpression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;

                        MMChargesDTO.CurrencyId = CurrencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        MMChargesDTO.PartyAccountId = ChargeDTO.ChargeDetailArray[i].PartyAccountId;
                        MMChargesDTO.ContraAccountId = ChargeDTO.ChargeDetailArray[i].ContraAccountId;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;
                        MMChargesDTO.ChargeDetailIncludeInRealisation = ChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInRealisation;
                        MMChargesDTO.ChargeDetailIncludeInCost = ChargeDTO.ChargeDetailArray[i].ChargeDetailIncludeInCost;
                        MMChargesDTO.ChargeDetailPartyAccountType = ChargeDTO.ChargeDetailArray[i].ChargeDetailPartyAccountType;
                        MMChargesDTO.ChargeDetailContraAccountType = ChargeDTO.ChargeDetailArray[i].ChargeDetailContraAccountType;
                        MMChargesDTO.InputDataFieldType = ChargeDTO.ChargeDetailArray[i].ChargeDetailInputDataFieldType;
                        MMChargesDTO.FormualBasedFormulaId = ChargeDTO.ChargeDetailArray[i].InputDataFieldId;
                        MMChargesDTOs.Add(MMChargesDTO);
                    }
                    MMDetailDTO.MMChargesArray = MMChargesDTOs;
                    // Sorted by serial number, so AssignValueToChargeDetail evaluates the charges
                    // in SlNo order.
                    MMDetailDTO.MMChargesArray = MMDetailDTO.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                }

                MMDetailDTO.MMDetailTransactionCurrencyConversion = CurrencyConversion;
                return MMDetailDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Computes a document's header charges after its detail charges are known. Quantity, rate
        /// and the FC net, gross and basic values are summed over all lines and passed as formula
        /// variables. Each expression gets its {{TOT_name}} terms replaced by detail charge sums
        /// and its {name_Input}, {name_Calc} and {name_CalcFC} placeholders filled, and is then
        /// evaluated. Operation type 0 adds, 1 subtracts, and anything else only records the value;
        /// plus and minus totals go to the header.
        /// </summary>
        public MMHeadDTO AssignValueToChargeHeader(MMHeadDTO MMHeadDTO, Int32 PartyBranchCurrencyId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                Int32 CurrencyId = PartyBranchCurrencyId;

                Int32 DecimalPlace = 2;
                List<MMChargesDTO> MMChargesArray = CommonFunction.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMChargesArray);
                Double TotalAmountPlus = 0;
                Double TotalAmountMinus = 0;
                Double TotalFCAmountPlus = 0;
                Double TotalFCAmountMinus = 0;
                double Quantity = 0;
                Double Rate = 0;
                decimal TotalNetValueFC = 0;
                decimal TotalNetGross = 0;
                decimal TotalNetBasic = 0;
                for (int h = 0; h < MMHeadDTO.MMDetailArray.Count; h++)
                {
                    Quantity = Quantity + MMHeadDTO.MMDetailArray[h].MMDetailTransactionQuantity;
                    // Rate is the sum of the line rates, not an average: a formula using Rate sees
                    // 30 for two lines at 10 and 20.
                    Rate = Rate + MMHeadDTO.MMDetailArray[h].MMDetailRateFC;
                    TotalNetValueFC = TotalNetValueFC + Convert.ToDecimal(MMHeadDTO.MMDetailArray[h].MMDetailItemNetValueFC);
                    TotalNetGross = TotalNetGross + Convert.ToDecimal(MMHeadDTO.MMDetailArray[h].MMDetailItemGrossValueFC);
                    TotalNetBasic = TotalNetBasic + Convert.ToDecimal(MMHeadDTO.MMDetailArray[h].MMDetailItemBasicValueFC);
                }
                for (int ma = 0; ma < MMChargesArray.Count; ma++)
                {
                    String Expression = MMChargesArray[ma].FormulaExpression;
                    double FormulaResult = 0;
                    // Detail charge totals are substituted first, before braces are collapsed,
                    // because the {{TOT_ marker is only recognised with double braces.
                    if (Expression.Contains("{{TOT_"))
                    {
                        Expression = HeaderFormulaTotalEvaluationNew(MMHeadDTO, Expression, LoginDTO);
                    }
                   
                    // Collapsing {{ and }} to single braces puts the remaining placeholders into
                    // the {name_Input} form replaced below.
                    Expression = Expression.Replace("{{", "{");
                    Expression = Expression.Replace("}}", "}");
                    // Placeholders take the current values of all charge lines, so a charge later
                    // in the list is still 0 when an earlier one reads it. {name_Calc} is filled
                    // from MMChargesFCCalculatedValue and {name_CalcFC} from
                    // MMChargesCalculatedValue.
                    for (int i = 0; i < MMChargesArray.Count; i++)
                    {
                        String InputValue = "{" + MMChargesArray[i].FormulaName + "_Input}";
                        Expression = Expression.Replace(InputValue, (MMChargesArray[i].MMChargesInputValue.ToString() ?? ""));
                        Expression = Expression.Replace("{" + MMChargesArray[i].FormulaName + "_Calc}", (MMChargesArray[i].MMChargesFCCalculatedValue.ToString() ?? ""));
                        Expression = Expression.Replace("{" + MMChargesArray[i].FormulaName + "_CalcFC}", (MMChargesArray[i].MMChargesCalculatedValue.ToString() ?? ""));
                    }
                    ExpressionDTO ExpressionDTO = new ExpressionDTO();
                    ExpressionDTO.Quantity = Quantity;
                    ExpressionDTO.Rate = Rate;
                    ExpressionDTO.TotalGrossValue = Convert.ToDouble(TotalNetGross);
                    ExpressionDTO.TotalValue = Convert.ToDouble(TotalNetBasic);
                    ExpressionDTO.Value = Convert.ToDouble(TotalNetValueFC);
                    // EvaluateExpression receives the totals as named variables along with the
                    // substituted expression.
                    FormulaResult = Convert.ToDouble(CommonFunction.EvaluateExpression(ExpressionDTO, Expression));
                    if (MMChargesArray[ma].ChargeDetailOperationType == 0)
                    {
                        // Values are truncated, not rounded, to 2 places: a result of 12.349 with
                        // conversion 2 gives a calculated value of 24.69 and an FC value of 12.34.
                        MMChargesArray[ma].MMChargesCalculatedValue = CommonFunction.TruncateDecimal(FormulaResult * MMChargesArray[ma].MMChargesCurrencyConversion, DecimalPlace);
                        MMChargesArray[ma].MMChargesAmountPlus = CommonFunction.TruncateDecimal(FormulaResult * MMChargesArray[ma].MMChargesCurrencyConversion, DecimalPlace);
                        TotalFCAmountPlus = CommonFunction.TruncateDecimal(TotalFCAmountPlus + FormulaResult, DecimalPlace);
                        MMChargesArray[ma].MMChargesAmountMinus = 0;
                        MMChargesArray[ma].MMChargesFCCalculatedValue = CommonFunction.TruncateDecimal(FormulaResult, DecimalPlace);
                    }
                    else if (MMChargesArray[ma].ChargeDetailOperationType == 1)
                    {
                        MMChargesArray[ma].MMChargesCalculatedValue = CommonFunction.TruncateDecimal(FormulaResult * MMChargesArray[ma].MMChargesCurrencyConversion, DecimalPlace);
                        MMChargesArray[ma].MMChargesAmountMinus = CommonFunction.TruncateDecimal(FormulaResult * MMChargesArray[ma].MMChargesCurrencyConversion, DecimalPlace);
                        TotalFCAmountMinus = CommonFunction.TruncateDecimal(TotalFCAmountMinus + FormulaResult, DecimalPlace);
                        MMChargesArray[ma].MMChargesAmountPlus = 0;
                        MMChargesArray[ma].MMChargesFCCalculatedValue = CommonFunction.TruncateDecimal(FormulaResult, DecimalPlace);
                    }
                    else
                    {
                        MMChargesArray[ma].MMChargesCalculatedValue = CommonFunction.TruncateDecimal(FormulaResult * MMChargesArray[ma].MMChargesCurrencyConversion, DecimalPlace);
                        MMChargesArray[ma].MMChargesAmountMinus = 0;
                        TotalFCAmountMinus = 0;
                        MMChargesArray[ma].MMChargesAmountPlus = 0;
                        MMChargesArray[ma].MMChargesFCCalculatedValue = CommonFunction.TruncateDecimal(FormulaResult, DecimalPlace);
                    }
                    // Running totals are truncated after each addition.
                    TotalAmountPlus = CommonFunction.TruncateDecimal(TotalAmountPlus + MMChargesArray[ma].MMChargesAmountPlus, DecimalPlace);
                    TotalAmountMinus = CommonFunction.TruncateDecimal(TotalAmountMinus + MMChargesArray[ma].MMChargesAmountMinus, DecimalPlace);
                }
                // The document currency is set from the parameter, which the build step passes as
                // the header's own currency.
                MMHeadDTO.CurrencyId = CurrencyId;
                MMHeadDTO.MMHeadTotalOtherAmountPlus = TotalAmountPlus;
                MMHeadDTO.MMHeadTotalOtherAmountMinus = TotalAmountMinus;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }
        /// <summary>
        /// Sums the FC calculated values of every detail charge whose formula name equals what
        /// remains of the expression after removing {{TOT_ and }}. So {{TOT_FRT}} sums all FRT
        /// lines; any other text in the expression stops the name from matching and the result is
        /// 0.
        /// </summary>
        private double HeaderFormulaTotalEvaluation(MMHeadDTO MMHeadDTO, String Expression, LoginDTO LoginDTO)
        {
            try
            {
                double HeaderAmount = 0;
                if (Expression.Contains("{{TOT_"))
                {
                    String Expression1 = Expression.Replace("{{TOT_", "");
                    Expression1 = Expression1.Replace("}}", "");
                    for (int h = 0; h < MMHeadDTO.MMDetailArray.Count; h++)
                    {
                        for (int i = 0; i < MMHeadDTO.MMDetailArray[h].MMChargesArray.Count; i++)
                        {
                            if (MMHeadDTO.MMDetailArray[h].MMChargesArray[i].FormulaName == Expression1)
                            {
                                HeaderAmount = HeaderAmount + MMHeadDTO.MMDetailArray[h].MMChargesArray[i].MMChargesFCCalculatedValue;
                            }
                        }
                    }
                }
                return HeaderAmount;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Replaces each {{TOT_name}} term in a header expression with the sum of
        /// MMChargesFCCalculatedValue over all detail charges named name, and returns the rewritten
        /// expression. The expression is split on + only to find the terms; replacements apply to
        /// the whole expression, so every occurrence of a term is replaced. With detail FRT values
        /// 10 and 5 and no INS lines, {{TOT_FRT}}+{{TOT_INS}} becomes 15+0.
        /// </summary>
        private String HeaderFormulaTotalEvaluationNew(MMHeadDTO MMHeadDTO, String Expression, LoginDTO LoginDTO)
        {
            try
            {
                double HeaderAmount = 0;
                if (Expression.Contains("{{TOT_"))
                {
                    String[] ExpressionMultiple = Expression.Split('+');
                    for (int i = 0; i < ExpressionMultiple.Length; i++)
                    {
                        String ExpressionIndividual = Convert.ToString(ExpressionMultiple[i]);
                        if (ExpressionIndividual != "")
                        {
                            while (ExpressionIndividual.Contains("{{TOT_"))
                            {
                                HeaderAmount = 0;
                                int TermStart = ExpressionIndividual.IndexOf("{{TOT_");
                                // A term with no closing }} ends the scan of that piece and is
                                // left in place.
                                int TermEnd = ExpressionIndividual.IndexOf("}}", TermStart);
                                if (TermEnd < 0)
                                {
                                    break;
                                }
                                String Term = ExpressionIndividual.Substring(TermStart, TermEnd + 2 - TermStart);
                                // Drops the 6 characters of {{TOT_ and the 2 of }}, so {{TOT_FRT}}
                                // yields FRT.
                                String Expression1 = Term.Substring(6, Term.Length - 8);
                                for (int h = 0; h < MMHeadDTO.MMDetailArray.Count; h++)
                                {
                                    for (int i1 = 0; i1 < MMHeadDTO.MMDetailArray[h].MMChargesArray.Count; i1++)
                                    {
                                        if (MMHeadDTO.MMDetailArray[h].MMChargesArray[i1].FormulaName == Expression1)
                                        {
                                            HeaderAmount = HeaderAmount + MMHeadDTO.MMDetailArray[h].MMChargesArray[i1].MMChargesFCCalculatedValue;
                                        }
                                    }
                                }
                                Expression = Expression.Replace(Term, HeaderAmount.ToString());
                                ExpressionIndividual = ExpressionIndividual.Replace(Term, HeaderAmount.ToString());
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
        /// <summary>
        /// Computes the detail charges of every line of a document. Each charge expression,
        /// replaced by a stored formula when its input type is Formula with a formula id, gets its
        /// braces collapsed and placeholders filled. It is then evaluated with quantity, FC rate,
        /// Value = quantity × FC rate and FCV = quantity × base rate. Plus and minus amounts are
        /// added up per line and per document; each line's gross becomes basic + plus − minus and
        /// is copied to net and net FC.
        /// </summary>
        public MMHeadDTO AssignValueToChargeDetail(MMHeadDTO MMHeadDTO, Int32 PartyBranchCurrencyId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                Int32 CurrencyId = PartyBranchCurrencyId;

                Int32 DecimalPlace = 2;
                Double CurrencyConversion = 0;
                Double TotalAmountPlus = 0;
                Double TotalAmountMinus = 0;
                Double TotalFCAmountPlus = 0;
                Double TotalFCAmountMinus = 0;
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {

                    double AmountPlus = 0;
                    double AmountMinus = 0;
                    double AmountPlusFC = 0;
                    double AmountMinusFC = 0;
                    // Every line's transaction currency is the currency passed in.
                    MMHeadDTO.MMDetailArray[i].TransactionCurrencyId = CurrencyId;
                    List<MMChargesDTO> MMChargesArray = CommonFunction.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMDetailArray[i].MMChargesArray);

                    for (int j = 0; j < MMChargesArray.Count; j++)
                    {
                        String Expression = MMChargesArray[j].FormulaExpression;
                        // A formula-based input replaces the charge's own expression with the
                        // stored formula's. GenericDal must then be non-null, because the formula
                        // is fetched through it.
                        if (MMChargesArray[j].InputDataFieldType == "Formula")
                        {
                            if (MMChargesArray[j].FormualBasedFormulaId != -1)
                            {
                                Evrenia.FrameworkDAL.Poco.Formula.Formula Formula_Modelpoco = GenericDal.Get<Evrenia.FrameworkDAL.Poco.Formula.Formula>(MMChargesArray[j].FormualBasedFormulaId, LoginDTO, null);
                            	Expression = Formula_Modelpoco.Expression;
                            }
                        }
                        Expression = Expression.Replace("{{", "{");
                        Expression = Expression.Replace("}}", "}");
                        for (int f = 0; f < MMChargesArray.Count; f++)
                        {
                            String InputValue = "{" + MMChargesArray[f].FormulaName + "_Input}";
                            Expression = Expression.Replace(InputValue, (MMChargesArray[f].MMChargesInputValue.ToString() ?? ""));
                            Expression = Expression.Replace("{" + MMChargesArray[f].FormulaName + "_Calc}", (MMChargesArray[f].MMChargesFCCalculatedValue.ToString() ?? ""));
                            Expression = Expression.Replace("{" + MMChargesArray[f].FormulaName + "_CalcFC}", (MMChargesArray[f].MMChargesCalculatedValue.ToString() ?? ""));
                        }
                        ExpressionDTO ExpressionDTO = new ExpressionDTO();
                        ExpressionDTO.Quantity = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity);
                        ExpressionDTO.Rate = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRateFC);
                        // For quantity 4, FC rate 2.5 and base rate 3, Value is 10 and FCV is 12.
                        ExpressionDTO.Value = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) * Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRateFC);
                        ExpressionDTO.FCV = Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) * Convert.ToDouble(MMHeadDTO.MMDetailArray[i].MMDetailRate);
                        double AmountOnApplicableType = Convert.ToDouble(CommonFunction.EvaluateExpression(ExpressionDTO, Expression));

                        CurrencyConversion = MMChargesArray[j].MMChargesCurrencyConversion;
                        // Operation Type - 0 indicates plus
                        // Operation Type - 1 indicates minus
                        // Operation Type - 2 indicates 0
                        if (MMChargesArray[j].ChargeDetailOperationType == 0)
                        {
                            MMChargesArray[j].MMChargesCalculatedValue = CommonFunction.TruncateDecimal(AmountOnApplicableType * MMChargesArray[j].MMChargesCurrencyConversion, DecimalPlace);
                            MMChargesArray[j].MMChargesAmountPlus = CommonFunction.TruncateDecimal(AmountOnApplicableType * MMChargesArray[j].MMChargesCurrencyConversion, DecimalPlace);
                            AmountPlusFC = CommonFunction.TruncateDecimal(AmountPlusFC + AmountOnApplicableType, DecimalPlace);
                            TotalFCAmountPlus = CommonFunction.TruncateDecimal(TotalFCAmountPlus + AmountOnApplicableType, DecimalPlace);
                            MMChargesArray[j].MMChargesAmountMinus = 0;
                            MMChargesArray[j].MMChargesFCCalculatedValue = CommonFunction.TruncateDecimal(AmountOnApplicableType, DecimalPlace);
                        }
                        else if (MMChargesArray[j].ChargeDetailOperationType == 1)
                        {
                            MMChargesArray[j].MMChargesCalculatedValue = CommonFunction.TruncateDecimal(AmountOnApplicableType * MMChargesArray[j].MMChargesCurrencyConversion, DecimalPlace);
                            MMChargesArray[j].MMChargesAmountMinus = CommonFunction.TruncateDecimal(AmountOnApplicableType * MMChargesArray[j].MMChargesCurrencyConversion, DecimalPlace);
                            AmountMinusFC = CommonFunction.TruncateDecimal(AmountMinusFC + AmountOnApplicableType, DecimalPlace);
                            TotalFCAmountMinus = CommonFunction.TruncateDecimal(TotalFCAmountMinus + AmountOnApplicableType, DecimalPlace);
                            MMChargesArray[j].MMChargesAmountPlus = 0;
                            MMChargesArray[j].MMChargesFCCalculatedValue = CommonFunction.TruncateDecimal(AmountOnApplicableType, DecimalPlace);
                        }
                        else
                        {
                            MMChargesArray[j].MMChargesCalculatedValue = CommonFunction.TruncateDecimal(AmountOnApplicableType * MMChargesArray[j].MMChargesCurrencyConversion, DecimalPlace);
                            MMChargesArray[j].MMChargesAmountMinus = 0;
                            MMChargesArray[j].MMChargesAmountPlus = 0;
                            MMChargesArray[j].MMChargesFCCalculatedValue = CommonFunction.TruncateDecimal(AmountOnApplicableType, DecimalPlace);
                        }
                        // Totals are added in decimal and truncated to 2 places after each step.
                        TotalAmountPlus = CommonFunction.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TotalAmountPlus) + Convert.ToDecimal(MMChargesArray[j].MMChargesAmountPlus)), DecimalPlace);
                        TotalAmountMinus = CommonFunction.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(TotalAmountMinus) + Convert.ToDecimal(MMChargesArray[j].MMChargesAmountMinus)), DecimalPlace);

                        AmountPlus = CommonFunction.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(AmountPlus) + Convert.ToDecimal(MMChargesArray[j].MMChargesAmountPlus)), DecimalPlace);
                        AmountMinus = CommonFunction.TruncateDecimal(Convert.ToDouble(Convert.ToDecimal(AmountMinus) + Convert.ToDecimal(MMChargesArray[j].MMChargesAmountMinus)), DecimalPlace);

                        //Formula Based Rate will change upon Charge calculation, hence changing the quantity field based upon charge calcluation
                        if (MMChargesArray[j].InputDataFieldType == "Formula")
                        {
                            // After evaluation, a formula-based input takes the computed amount,
                            // so a later charge reading {name_Input} sees that amount.
                            MMChargesArray[j].MMChargesInputValue = AmountOnApplicableType;
                        }
                    }
                    MMHeadDTO.MMDetailArray[i].MMChargesArray = MMChargesArray;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemPlus = AmountPlus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemMinus = AmountMinus;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountPlusFC = AmountPlusFC;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemAmountMinusFC = AmountMinusFC;
                    // Gross = basic + plus − minus in decimal, e.g. 100 + 18 − 5 = 113; net and
                    // net FC both receive that same value.
                    decimal ItemGrossValue = Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue)
                        + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemPlus) - Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemMinus);
                    MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue = Convert.ToDouble(ItemGrossValue);
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue = MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue;
                    MMHeadDTO.MMDetailArray[i].MMDetailItemNetValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue;
                }
                // Header item totals are sums across all lines; the FC totals add the untruncated
                // formula results and truncate after each addition.
                MMHeadDTO.MMHeadTotalItemAmountPlus = TotalAmountPlus;
                MMHeadDTO.MMHeadTotalItemAmountMinus = TotalAmountMinus;
                MMHeadDTO.MMHeadTotalItemAmountPlusFC = TotalFCAmountPlus;
                MMHeadDTO.MMHeadTotalItemAmountMinusFC = TotalFCAmountMinus;
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
            }

        }
        /// <summary>
        /// Fills the instance caches for one run from this run's work table. It loads the business
        /// types present with their class posting settings, the items present with their batch and
        /// posting flags, the charges those types name as other or additional charge, and every
        /// exchange rate, newest first.
        /// </summary>
        private void DefineCacheForonlyOneTransaction(String FinalPath, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy, String NewId)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // NewId is the table suffix, so both queries read only ids that resolution placed
                // in this run's table.
                String Query1 = "select distinct a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,a.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode,a.OUID as OrganizationUnitId,a.PERIODID as PeriodId,a.OTHERCHARGEID as OtherChargeId,a.ADDITIONALCHARGEID as AdditionalChargeId,a.IsBatchCreationPossible as TempIsBatchCreationPossible,a.StockPostType as TempStockPostType,a.ISMOVEMENTTYPE as TempIsMovementType, b.INPUTPOSTTYPE as TempClassInputPostType,b.OUTPUTPOSTTYPE as TempClassOutputPostType, b.STOCKPOSTTYPE as TempClassStockPostType,a.ACCOUNTPOSTTYPE as TempAccpostType,b.fromaddress as TempFromAddress,b.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId   from MBIZTRANSACTIONTYPE a,MBIZTRANSACTIONCLASS b  where 1=1 and a.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID and a.BIZTRANSACTIONTYPEID in(select distinct BIZTRANSACTIONTYPEID from dumpinvoice" + NewId + ")";
                String Query2 = "select distinct ItemId as ItemId,itemcode as ItemCode,ISBATCHSTOCK as TempIsBatchStock,ISUNIQUEBATCH as TempIsUniqueBatch, ISSTOCKPOSTING as TempIsStockPosting  from mitem where ITEMID in(select distinct ITEMID from dumpinvoice" + NewId + ")";
                this.BIZTransactionTypeDTOs = GenericLazy.ExceuteSelectQuery<BIZTransactionTypeDTO>(Query1, LoginDTO, -1, -1, null);
                this.ItemDTOs = GenericLazy.ExceuteSelectQuery<ItemDTO>(Query2, LoginDTO, -1, -1, null);
                // Charges
                String valuetobeadded = "";
                // The id list starts with -1, so the IN clause is not empty when no type was
                // found. Each type adds both of its charge ids, and repeated ids do no harm inside
                // IN.
                String otherchargeid = "-1";
                for (int i = 0; i < BIZTransactionTypeDTOs.Count; i++)
                {
                    if (!valuetobeadded.Contains(Convert.ToString(BIZTransactionTypeDTOs[i].OtherChargeId)))
                    {
                        otherchargeid = otherchargeid + "," + BIZTransactionTypeDTOs[i].OtherChargeId.ToString();
                    }
                }
                for (int i = 0; i < BIZTransactionTypeDTOs.Count; i++)
                {
                    if (!valuetobeadded.Contains(Convert.ToString(BIZTransactionTypeDTOs[i].AdditionalChargeId)))
                    {
                        otherchargeid = otherchargeid + "," + BIZTransactionTypeDTOs[i].AdditionalChargeId.ToString();
                    }
                }
                // Object query for Charge entities, converted one by one into ChargeDTOs.
                String Query3 = "Select charge  from Charge charge where 1=1  and charge.Id in(" + otherchargeid + ")";
                IList<Charge> ObjList = GenericLazy.GetGenericCriteriaLoadQuery<Charge>(Query3, LoginDTO, -1, -1, null);
                this.ChargeDTOs = new List<ChargeDTO>();
                for (int i = 0; i < ObjList.Count; i++)
                {
                    ChargeDTO chargeDTO = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<ChargeDTO>(ObjList[i]);
                    this.ChargeDTOs.Add(chargeDTO);
                }
                //Exchange
                String Query4 = "select \r\n             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate \r\n             from \r\n             MEXCHANGE exchange \r\n              order by exchange.ExchangeDate desc \r\n";
                this.ExchangeDTOs = GenericLazy.ExceuteSelectQuery<ExchangeDTO>(Query4, LoginDTO, -1, -1, null);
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
        /// Builds an IN list of the distinct batch numbers across all built documents and loads
        /// matching lots from TLOT through the query method for the database type. The list starts
        /// with 'NONE', so it is never empty; any other database type stops the import.
        /// </summary>
        private List<LotDTO> FindDistinctLot(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDalBatch)
        {
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                String LotDTOsString = "'NONE'";
                for (int i = 0; i < MMHeadDTOs.Count; i++)
                {
                    for (int j = 0; j < MMHeadDTOs[i].MMDetailArray.Count; j++)
                    {
                        // Duplicates are detected by searching for ,'value', inside the list
                        // wrapped in commas, so batches A, B, A give 'NONE','A','B'. Single quotes
                        // in a batch number are doubled to stay inside the literal, so O'K becomes
                        // 'O''K'.
                        if (!("," + LotDTOsString + ",").Contains(",'" + Convert.ToString(MMHeadDTOs[i].MMDetailArray[j].MMDetailBatchNumber).Replace("'", "''") + "',"))
                        {
                            LotDTOsString = LotDTOsString + ",'" + Convert.ToString(MMHeadDTOs[i].MMDetailArray[j].MMDetailBatchNumber).Replace("'", "''") + "'";
                        }
                    }
                }
                List<LotDTO> dtos = new List<LotDTO>();
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    // Every lot is returned with OUId -1.
                    dtos = ApplicationConnection.ExecuteSelectQuerySql<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + LotDTOsString + ")", LoginDTO, -1, -1);
                }
                else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    dtos = ApplicationConnection.ExecuteSelectQueryOracle<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + LotDTOsString + ")", LoginDTO, -1, -1);
                }
                else if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                {
                    dtos = ApplicationConnection.ExecuteSelectQueryPostGre<LotDTO>("Select LOTID as LotId,LotNumber as LotLotNumber,-1 as OUId,ItemId as ItemId,SKUId as SKUId  from TLOT where LOTNUMBER in(" + LotDTOsString + ")", LoginDTO, -1, -1);
                }
                else
                {
                    throw new MethodNotAllowedException("Db Type not handled");
                }
                
                return dtos;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ApplicationConnection = null;
            }
        }
        /// <summary>
        /// Oracle loader: builds the same 26-column DataTable as the SQL Server loader and writes
        /// it with OracleBulkCopy into this run's table, after recreating that table's ID column as
        /// an identity.
        /// </summary>
        private void DumpFileNewOracle(string FilePath, string FileName, LoginDTO LoginDTO, String TableId)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                // The ID column is dropped and added again as GENERATED ALWAYS AS IDENTITY, so
                // rows receive increasing ids as they are inserted. The ORDER BY ID read-back and
                // the record pairing depend on that order.
                ApplicationConnection.Executequery("ALTER TABLE DUMPINVOICE" + TableId + " DROP COLUMN ID", LoginDTO);
                ApplicationConnection.Executequery("ALTER TABLE DUMPINVOICE" + TableId + " ADD ID   NUMBER(11) GENERATED ALWAYS AS IDENTITY", LoginDTO);
                DataTable DataTable = new DataTable();
                String[] headers;
                /// Createing a data table for importing it as bulk insert

                using (CsvReader reader = new CsvReader(new StreamReader(FilePath), true))
                {
                    // The header names drive both the per-record lookup and the choice of alias
                    // columns below.
                    headers = reader.GetFieldHeaders();
                    int fieldCount = reader.FieldCount;


                    DataTable.Columns.Add("oucode");
                    DataTable.Columns.Add("periodcode");
                    DataTable.Columns.Add("type");
                    DataTable.Columns.Add("partycode");
                    if (headers.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        DataTable.Columns.Add("ptbrcode");
                    }
                    else
                    {
                        DataTable.Columns.Add("partybranchcode");
                    }
                    DataTable.Columns.Add("storecode");
                    if (headers.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        DataTable.Columns.Add("tstorecode");
                    }
                    else
                    {
                        DataTable.Columns.Add("tostorecode");
                    }
                    DataTable.Columns.Add("taxtype");
                    DataTable.Columns.Add("itemcode");
                    DataTable.Columns.Add("skucode");
                    DataTable.Columns.Add("DELIVERYOU");
                    DataTable.Columns.Add("Number");
                    DataTable.Columns.Add("DATE");
                    DataTable.Columns.Add("PAYMENTTERM");
                    DataTable.Columns.Add("ROUTE");
                    DataTable.Columns.Add("INCHARGE");
                    DataTable.Columns.Add("INTEROUCODE");
                    DataTable.Columns.Add("SHIPTOPARTYCODE");
                    DataTable.Columns.Add("STOCKUOM");
                    DataTable.Columns.Add("PACKCODE");
                    DataTable.Columns.Add("BATCHNUMBER");
                    DataTable.Columns.Add("SOURCEMODIFIEDON");
                    DataTable.Columns.Add("WARRANTYITEMCODE");
                    DataTable.Columns.Add("WARRANTYSKUCODE");
                    DataTable.Columns.Add("REFERENCEEMPLOYEECODE");
                    DataTable.Columns.Add("REFERENCEDOCUMENTNUMBER");
                    // One DataTable row per CSV record, in file order.
                    while (reader.ReadNextRecord())
                    {
                        String OuCode = "";
                        String PeriodCode = "";
                        String Type = "";
                        String PartyCode = "";
                        String PartyBranch = "";
                        String StoreCode = "";
                        // The destination store defaults to an empty string here, not 'NONE' as in
                        // the SQL Server loader.
                        String TstoreCode = "";
                        String Taxtype = "";
                        String Itemcode = "";
                        String Skucode = "";
                        String DeliveryOu = "";
                        String DocNumber = "";
                        String DocDate = "";
                        String PaymentTerm = "";
                        String Route = "";
                        String InCharge = "";
                        String InterouCode = "";
                        String Shiptoparty = "";
                        String StockUom = "";
                        String PackCode = "";
                        String BatchNumber = "";
                        // Default source-modified text, which the build loop reads as no revision
                        // date given.
                        String SourceModifiedOn = "01-Jan-1800";
                        String WarrantyItemCode = "NONE";
                        String WarrantySKUCode = "NONE";
                        String REFERENCEEMPLOYEECODE = "";
                        String REFERENCEDOCUMENTNUMBER = "";
                        for (int i = 0; i < fieldCount; i++)
                        {
                            if (headers[i].ToString().ToLower() == "oucode")
                            {
                                OuCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "periodcode")
                            {
                                PeriodCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "type")
                            {
                                Type = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partycode")
                            {
                                PartyCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "partybranchcode" || headers[i].ToString().ToLower() == "ptbrcode")
                            {
                                PartyBranch = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "storecode")
                            {
                                StoreCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "tostorecode" || headers[i].ToString().ToLower() == "tstorecode")
                            {
                                TstoreCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "taxtype")
                            {
                                Taxtype = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                Itemcode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                Skucode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "deliveryou")
                            {
                                DeliveryOu = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "number")
                            {
                                DocNumber = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "date")
                            {
                                DocDate = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "paymentterm")
                            {
                                PaymentTerm = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "route")
                            {
                                Route = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "incharge")
                            {
                                InCharge = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "interoucode")
                            {
                                InterouCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "shiptopartycode")
                            {
                                Shiptoparty = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "stockuom")
                            {
                                StockUom = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "packcode")
                            {
                                PackCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "batchslno")
                            {
                                BatchNumber = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "sourcemodifiedon")
                            {

                                SourceModifiedOn = Convert.ToString(reader[i]);

                                SourceModifiedOn = SourceModifiedOn.Replace("!", "");
                            }
                            if (headers[i].ToString().ToLower() == "warrantyitemcode")
                            {
                                WarrantyItemCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "warrantyskucode")
                            {
                                WarrantySKUCode = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "referenceemployeecode")
                            {
                                REFERENCEEMPLOYEECODE = Convert.ToString(reader[i]);
                            }
                            if (headers[i].ToString().ToLower() == "referencedocumentnumber")
                            {
                                REFERENCEDOCUMENTNUMBER = Convert.ToString(reader[i]);
                            }
                        }
                        // Values are positional and must follow the order the columns were added
                        // above.
                        DataTable.Rows.Add(OuCode, PeriodCode, Type, PartyCode, PartyBranch, StoreCode, TstoreCode, Taxtype, Itemcode, Skucode, DeliveryOu, DocNumber, DocDate, PaymentTerm, Route, InCharge, InterouCode,
                            Shiptoparty, StockUom, PackCode, BatchNumber, SourceModifiedOn, WarrantyItemCode, WarrantySKUCode, REFERENCEEMPLOYEECODE, REFERENCEDOCUMENTNUMBER);

                    }
                }
                ServerConfigDTO ServerConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);

                // Unlike the SQL Server loader, this passes the server name from the configuration
                // to the connection-string builder.
                string destination = ApplicationConnection.FormConnectionString(ServerConfigDTO.ServerIP, ServerConfigDTO.DbType, ServerConfigDTO.DatabaseName, ServerConfigDTO.DatabaseUserId, ServerConfigDTO.DatabasePassword, ServerConfigDTO.DatabasePort, ServerConfigDTO.ServerName);
                using (OracleBulkCopy bulkCopy = new OracleBulkCopy(destination))
                {
                    // Targets this run's table, which must already exist with its recreated ID
                    // column.
                    bulkCopy.DestinationTableName = "DUMPINVOICE" + TableId;
                    bulkCopy.ColumnMappings.Add("oucode", "OUCODE");
                    bulkCopy.ColumnMappings.Add("periodcode", "PERIODCODE");
                    bulkCopy.ColumnMappings.Add("type", "BIZTRANSACTIONTYPECODE");
                    bulkCopy.ColumnMappings.Add("partycode", "PARTYCODE");
                    if (headers.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulkCopy.ColumnMappings.Add("ptbrcode", "PARTYBRANCHCODE");
                    }
                    else
                    {
                        bulkCopy.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    }
                    bulkCopy.ColumnMappings.Add("storecode", "STORECODE");
                    if (headers.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulkCopy.ColumnMappings.Add("tstorecode", "TOSTORECODE");
                    }
                    else
                    {
                        bulkCopy.ColumnMappings.Add("tostorecode", "TOSTORECODE");
                    }

                    bulkCopy.ColumnMappings.Add("taxtype", "TAXTYPECODE");
                    bulkCopy.ColumnMappings.Add("itemcode", "ITEMCODE");
                    bulkCopy.ColumnMappings.Add("skucode", "SKUCODE");
                    bulkCopy.ColumnMappings.Add("DELIVERYOU", "DELIVERYOUCODE");
                    bulkCopy.ColumnMappings.Add("Number", "DOCUMENTNUMBER");
                    bulkCopy.ColumnMappings.Add("DATE", "DOCUMENTDATE");
                    bulkCopy.ColumnMappings.Add("paymentterm", "PAYMENTTERMCODE");
                    bulkCopy.ColumnMappings.Add("route", "ROUTECODE");
                    bulkCopy.ColumnMappings.Add("incharge", "INCHARGECODE");
                    bulkCopy.ColumnMappings.Add("INTEROUCODE", "INTEROUCODE");
                    bulkCopy.ColumnMappings.Add("SHIPTOPARTYCODE", "SHIPTOPARTYCODE");
                    bulkCopy.ColumnMappings.Add("STOCKUOM", "STOCKUOM");
                    bulkCopy.ColumnMappings.Add("PACKCODE", "PACKCODE");
                    bulkCopy.ColumnMappings.Add("BATCHNUMBER", "BATCHNUMBER");
                    bulkCopy.ColumnMappings.Add("SOURCEMODIFIEDON", "SOURCEMODIFIEDON");
                    bulkCopy.ColumnMappings.Add("WARRANTYITEMCODE", "WARRANTYITEMCODE");
                    bulkCopy.ColumnMappings.Add("WARRANTYSKUCODE", "WARRANTYSKUCODE");
                    bulkCopy.ColumnMappings.Add("REFERENCEEMPLOYEECODE", "REFERENCEEMPLOYEECODE");
                    bulkCopy.ColumnMappings.Add("REFERENCEDOCUMENTNUMBER", "REFERENCEDOCUMENTNUMBER");
                    // A batch size of 0 is passed here, as in the SQL Server loader.
                    bulkCopy.BatchSize = 0;
                    bulkCopy.WriteToServer(DataTable);
                    bulkCopy.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
