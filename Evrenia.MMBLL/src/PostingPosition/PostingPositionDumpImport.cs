/*
 * Imports posting positions from a CSV file that sits in the attachment folder under the
 * configured LogPath. PostingPositionAsynchImport checks that the file exists, then hands it to
 * PostingPositionCsvAsynch on a background call. That method runs PostingPositionCsvImport, copies
 * the source next to the run's logs, writes an event log and mails the outcome.
 * PostingPositionCsvImport opens a MIMPORTSTATUS row, bulk-loads the file into a per-run copy of
 * DUMPPOSTINGPOSITION through DumpFileNew, resolves codes to ids with a chain of committed
 * UPDATEs, runs the configured lock validations and saves each record through the posting position
 * BLL. A static mutex makes imports in one process run one at a time, and the status row is closed
 * on every exit path.
 */
namespace Evrenia.MMBLL.PostingPosition

{
    #region NameSpaces

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading;
    using System.IO;
    using LumenWorks.Framework.IO.Csv;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.LoggingDAL;
    using Evrenia.FrameworkDAL.DTO.Logging;
    using Evrenia.FrameworkDAL.DTO.Enum;
    using Evrenia.FrameworkDAL.DTO.ServerConfig;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.Connection;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using TalraVia.DTO.PostingPosition;

    using System.Diagnostics;
    using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
    using Evrenia.FrameworkDAL.Poco.Lock;
    using AsyncFunc;

    #endregion

    /// <summary>
    /// Holds no instance state besides the static mutex, so any instance can start an import. Each
    /// method builds its own DAL and helper objects and clears them in finally blocks.
    /// </summary>
    public class PostingPositionDumpImport
    {
        /// <summary>
        /// Shared by every instance. PostingPositionCsvImport waits on it before touching the
        /// database and releases it in its innermost finally, so a second import in the same
        /// process blocks until the first has finished. A Mutex is owned by the thread that
        /// acquired it, and release here runs on that thread because both calls sit in the same
        /// method.
        /// </summary>
        private static Mutex _sessionMutex = new Mutex();

        /// <summary>
        /// Returns true as soon as the background import has been started, not when it ends. Only a
        /// missing file, or a name that resolves outside the attachment folder, makes this method
        /// throw. Outcomes of the real import appear later in the completion log, the event log and
        /// the mails sent by PostingPositionCsvAsynch.
        /// </summary>
        public bool PostingPositionAsynchImport(string FileName, int IsSkip, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericDAL = null;
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

            string LogFilePath = "";
            LoggingDTO loggingDTO = new LoggingDTO();
            try
            {
                string FilePath = FileName;

                // The attachment folder is rebuilt from the LogPath setting in every method. The
                // uploaded file must therefore still be at this place when the background run
                // opens it again.
                LogFilePath = _CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // Despite its name, SourceDirectory holds the full path of the file itself.
                // ResolveInFolder throws for names such as "../x.csv" that would point outside the
                // folder.
                string SourceDirectory = ResolveInFolder(LogFilePath, FileName);
                if (!File.Exists(SourceDirectory))
                {
                    throw new MethodNotAllowedException("File No found in Path>>" + SourceDirectory);

                }

                // The three arguments are bundled into one DTO because the AsyncFunc delegate
                // takes a single input value.
                PostingPositionAsynchImportDTO PostingPositionAsynchImportDTO = new PostingPositionAsynchImportDTO();
                PostingPositionAsynchImportDTO.FileName = FileName;
                PostingPositionAsynchImportDTO.IsSkip = IsSkip;
                PostingPositionAsynchImportDTO.LoginDTO = LoginDTO;

                AsyncFunc<PostingPositionAsynchImportDTO, string> ResultPostingPosition = new AsyncFunc<PostingPositionAsynchImportDTO, string>(PostingPositionCsvAsynch);

                // The completion handler is attached before InvokeAsync, so it is registered
                // before the background run can end.
                ResultPostingPosition.Completed += new AsyncFuncCompletedEventHandler<string>(getresultPostingPosition_Completed);

                loggingDTO.Write("Calling PostingPosition Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                ResultPostingPosition.InvokeAsync(PostingPositionAsynchImportDTO);
                loggingDTO.Write("Called PostingPosition Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                return true;
            }
            catch (Exception exp)
            {
                if (_GenericDAL != null)
                {
                    _GenericDAL.Rollback();
                }

                throw exp;
            }
            finally
            {
                _CommonFunctionDAL = new CommonFunctionFrameDAL();
                _GenericDAL = null;
                LogFilePath = "";

            }
        }


        /// <summary>
        /// Body of the background job. It returns the run's log folder, or an empty string when the
        /// lock validations rejected the file. Every exception is logged to the event log and
        /// mailed, then rethrown.
        /// </summary>
        public string PostingPositionCsvAsynch(PostingPositionAsynchImportDTO PostingPositionAsynchImportDTO)
        {
            string LogFilePath = "";
            IGenericLazyLoadingFrameDAL _GenericDAL = null;
            IFillFrameDLLEventLogDTO _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();
            // Runs before the try block, so an invalid file name throws straight out without an
            // event log or an error mail. Only the check matters here; the resolved path is
            // rebuilt later.
            ResolveInFolder(_CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/", PostingPositionAsynchImportDTO.FileName);
            try
            {
                LogFilePath = _CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // The flag is set on the caller's LoginDTO object. That same object travels into
                // PostingPositionCsvImport and on to every BLL Save call.
                PostingPositionAsynchImportDTO.LoginDTO.IsValidationRequired = 1;
                string DamageFolderPath = PostingPositionCsvImport(PostingPositionAsynchImportDTO.FileName, PostingPositionAsynchImportDTO.IsSkip, PostingPositionAsynchImportDTO.LoginDTO);
                // An empty result means validation failed and PostingPositionCsvImport has already
                // sent the validation mail, so the copy here and the result mail below are
                // skipped. Otherwise the original file is copied into the run's log folder,
                // replacing any file of the same name.
                if (DamageFolderPath != "")
                {
                    System.IO.File.Copy(ResolveInFolder(LogFilePath, PostingPositionAsynchImportDTO.FileName), ResolveInFolder(DamageFolderPath, PostingPositionAsynchImportDTO.FileName), true);
                }

                // A new DAL session is opened just for the event log, after the import has
                // committed its own work in separate sessions.
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(PostingPositionAsynchImportDTO.LoginDTO, false, false);
                // This success event is written whenever PostingPositionCsvImport returns
                // normally. That includes the empty-path case after failed validations.
                EventLogDTO EventLogDTO = _IFillFrameDLLEventLogDTO.FillEventLog("PostingPosition Import Completed Successfully..", "", -1, PostingPositionAsynchImportDTO.LoginDTO.UserId, "", "", "Monthly Attendance Import Completed with Please check attached log", PostingPositionAsynchImportDTO.LoginDTO.MachineIP, -1399999340, -1, -1, -1, -1, PostingPositionAsynchImportDTO.LoginDTO.WorkOUId, PostingPositionAsynchImportDTO.LoginDTO);
                Evrenia.FrameworkDAL.Poco.Event.EventLog EventLogPoco = _CommonFunctionDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogDTO);
                _GenericDAL.SaveWithoutEvent<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogPoco, PostingPositionAsynchImportDTO.LoginDTO);

                _GenericDAL.Commit();

                if (DamageFolderPath != "")
                {
                    // IMPORT.txt holds the per-record log written at the end of
                    // PostingPositionCsvImport. A single "Record not saved for " line anywhere in
                    // it selects the error subject and its event type. Otherwise the finished
                    // subject and the other event type are used. Both mails get the run folder as
                    // their path argument.
                    string csvcontent = _CommonFunctionDAL.GetStringFromFile(DamageFolderPath + "\\IMPORT.txt");
                    if (csvcontent.Contains("Record not saved for "))
                    {
                        _CommonFunctionDAL.GenerateMail(PostingPositionAsynchImportDTO.LoginDTO, "PostingPosition Import Error............", -1399999340, null, "Hi\r\nPFA", DamageFolderPath, "");
                    }
                    else
                    {
                        _CommonFunctionDAL.GenerateMail(PostingPositionAsynchImportDTO.LoginDTO, "PostingPosition Import Finished", -1399999341, null, "Hi\r\nPFA", DamageFolderPath, "");
                    }
                }




                return DamageFolderPath;

            }
            catch (Exception exp)
            {
                // _GenericDAL is set only at the event-log step. A failure inside
                // PostingPositionCsvImport or during the file copy therefore finds it null, and
                // nothing is rolled back here.
                if (_GenericDAL != null)
                {
                    _GenericDAL.Rollback();
                }
                // Recording the failure is best effort. If saving this event log fails too, that
                // session is rolled back and the second exception is swallowed, so the error mail
                // and the rethrow still happen.
                try
                {
                    _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(PostingPositionAsynchImportDTO.LoginDTO, false, false);
                    EventLogDTO ss = new EventLogDTO();
                    // When the exception wraps another one, only the inner message is stored. The
                    // outer message is kept only for exceptions that wrap nothing.
                    if (exp.InnerException != null)
                    {
                        ss = _IFillFrameDLLEventLogDTO.FillEventLog("PostingPosition Import failed to complete  due to " + exp.InnerException.Message, "", -1, PostingPositionAsynchImportDTO.LoginDTO.UserId, "", "", " PostingPosition Import Completed UnSuccessfully", PostingPositionAsynchImportDTO.LoginDTO.MachineIP, -1399999340, -1, -1, -1, -1, PostingPositionAsynchImportDTO.LoginDTO.WorkOUId, PostingPositionAsynchImportDTO.LoginDTO);
                    }
                    else
                    {
                        ss = _IFillFrameDLLEventLogDTO.FillEventLog("PostingPosition Import failed to complete  due to " + exp.Message, "", -1, PostingPositionAsynchImportDTO.LoginDTO.UserId, "", "", "PostingPosition Import Completed UnSuccessfully", PostingPositionAsynchImportDTO.LoginDTO.MachineIP, -1399999340, -1, -1, -1, -1, PostingPositionAsynchImportDTO.LoginDTO.WorkOUId, PostingPositionAsynchImportDTO.LoginDTO);
                    }
                    Evrenia.FrameworkDAL.Poco.Event.EventLog EventLogPoco = _CommonFunctionDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(ss);
                    _GenericDAL.SaveWithoutEvent<Evrenia.FrameworkDAL.Poco.Event.EventLog>(EventLogPoco, PostingPositionAsynchImportDTO.LoginDTO);
                    _GenericDAL.Commit();
                }
                catch (Exception)
                {
                    if (_GenericDAL != null)
                    {
                        _GenericDAL.Rollback();
                    }
                }
                // The error mail is given the attachment folder and the source file name as its
                // path and file arguments, not the run's log folder.
                GenerateMailError(PostingPositionAsynchImportDTO.LoginDTO, "PostingPosition Import failed to complete", -1399999340, exp, LogFilePath, PostingPositionAsynchImportDTO.FileName);

                // Rethrown after logging and mailing, so the failure still leaves this method.
                throw exp;
            }
            finally
            {
                _IFillFrameDLLEventLogDTO = null;
                _CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Returns "" when any lock validation finds rows, and the run's log folder after the
        /// per-record saves. Every SQL step runs in its own freshly opened session and is committed
        /// at once. Steps already done therefore stay in place if a later one throws. Ending states
        /// of the MIMPORTSTATUS row are 3 for failed validation and 1 for every other way out.
        /// </summary>
        public string PostingPositionCsvImport(string FileName, int IsSkip, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericDAL = null;
            IGenericLazyLoadingFrameDAL _GenericDAL1 = null;
            ILogFrameDAL _LogFrameDAL = new LogFrameDAL();
            ApplicationConnection _ApplicationConnection = new ApplicationConnection();
            string TableId = "";
            int LastInsertId = 0;
            IPostingPositionBLL _IPostingPositionBLL = new PostingPositionBLL();
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();
            string LogFilePath = "";
            string DamageFilePath = "";
            string[] TableHeader = null;
            List<DumpPostingPositionImportDTO> Lp = new List<DumpPostingPositionImportDTO>();
            List<PostingPositionDTO> _Lo = new List<PostingPositionDTO>();
            bool ResultItemValidation = false;
            bool ResultRowValidation = false;
            string FolderName = "";

            try
            {
                // Each run gets its own log folder named by a new GUID under PostingPositionDump,
                // so two runs never write into the same folder.
                FolderName = Guid.NewGuid().ToString();
                // The first timing starts before the mutex wait. DumpToValidation in Timing.txt
                // therefore also includes any time spent queued behind another import.
                Stopwatch stopwatch = Stopwatch.StartNew();
                stopwatch.Start();
                // Blocks with no timeout until any other import in this process has released the
                // mutex.
                _sessionMutex.WaitOne();
                LogFilePath = _CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";

                string filePath = ResolveInFolder(LogFilePath, FileName);

                string insertstamentstatus = "";

                // SQL Server returns the new key through OUTPUT Inserted. Other databases use
                // RETURNING ... INTO :id instead. Either way, ExecutequeryForEventLog hands back
                // the id that LastInsertId keeps for all later status updates.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    insertstamentstatus = "insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,\r\nTOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)\r\nOutput Inserted.IMPORTSTATUSID values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,getdate(),:tenantid)";
                }
                else
                {
                    insertstamentstatus = "insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,\r\nTOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)\r\nvalues(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,sysdate,:tenantid)  RETURNING IMPORTSTATUSID INTO :id";
                }
                // The names and values are matched by position. For example, "importtype" pairs
                // with 0 and "importfilename" pairs with the file name.
                string[] Parameters = new string[] { "ouid", "entityid", "ispreprocess", "importtype", "importsubtypeid", "importfilename", "userid", "tenantid" };
                // importfilename is placed inside quotes in the SQL text, so each apostrophe in
                // the file name is doubled. "O'Neil.csv" becomes "O''Neil.csv". A null FileName
                // stays null because of the ?. operator.
                object[] OBJ = new object[] { LoginDTO.WorkOUId, -1399999809, 1, 0, 1, FileName?.Replace("'", "''"), LoginDTO.UserId, LoginDTO.ClientId };
                insertstamentstatus = _CommonFunctionDAL.ChangedByNamedParam(insertstamentstatus, Parameters, OBJ);
                LastInsertId = _ApplicationConnection.ExecutequeryForEventLog(insertstamentstatus, LoginDTO);


                // The start time is written and committed in a separate session right after the
                // insert, before any file work begins.
                insertstamentstatus = "UPDATE MIMPORTSTATUS set STARTDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                _GenericDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // LastInsertId is an int, so it is put into the SQL text with a plain string
                // replace.
                insertstamentstatus = insertstamentstatus.Replace(":importstatusid", LastInsertId.ToString());
                _GenericDAL1.ExceuteQuery(insertstamentstatus, LoginDTO, null);
                _GenericDAL1.Commit();


                // The hyphens of the GUID are removed, leaving 32 hexadecimal characters. These
                // are appended to DUMPPOSTINGPOSITION to give this run its own table name. A
                // non-empty TableId is also what the final cleanup checks before dropping the
                // table.
                TableId = Guid.NewGuid().ToString();
                TableId = TableId.Replace("-", "");
                // These three names and values are applied to every dump-table statement below and
                // to every lock validation expression. Those texts may therefore use any of the
                // three placeholders.
                string[] ParameterDumpToTable = { "tableid", "ouid", "preiodid" };
                object[] ValueDumpToTable = { TableId, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };



                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // WHERE 1<>1 matches no row, so SELECT INTO creates an empty table with the
                // columns of DUMPPOSTINGPOSITION for this run.
                string createdumptable = "SELECT * INTO DUMPPOSTINGPOSITION:tableid from DUMPPOSTINGPOSITION where 1<>1";
                createdumptable = _CommonFunctionDAL.ChangedByNamedParam(createdumptable, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(createdumptable, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The codes of the login's working OU and period are passed to DumpFileNew as
                // defaults. They are used for any file that has no oucode or periodcode column.
                OrganizationUnit _OrganizationUnit = _GenericDAL.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO, null);
                Period _Period = _GenericDAL.Get<Period>(LoginDTO.WorkPeriodId, LoginDTO, null);
                string ouCode = _OrganizationUnit.Code;
                string PeriodCode = _Period.Code;

                _GenericDAL.Commit();
                // Loads every CSV record into the run's dump table. From this point on, all
                // resolution works on the database copy, not on the file.
                DumpFileNew(filePath, FileName, LoginDTO, TableId, ouCode, PeriodCode);


                string updatedump = "";


                updatedump = "";
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Resolves OU codes to ids. The bulk copy did not fill OUID, so rows whose code
                // matches no organization unit keep a null OUID. The UPDATEs that follow depend on
                // columns set earlier, so their order matters.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
        SET    OUID = MORGANIZATIONUNIT.ouid 
        FROM   MORGANIZATIONUNIT  
        WHERE  DUMPPOSTINGPOSITION:tableid.OUCODE=MORGANIZATIONUNIT.ORGANIZATIONUNITCODE 
";

                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // PERIODID and the OUID above are both needed by the transaction type lookup
                // further down.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
         SET    PERIODID = MPERIOD.PERIODID 
         FROM   MPERIOD  
         WHERE  DUMPPOSTINGPOSITION:tableid.PERIODCODE =MPERIOD.PERIODCODE 
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // EMPLOYEEID is needed later by the previous-posting lookup and the
                // existing-posting lookup.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
            SET    EMPLOYEEID = MEMPLOYEE.EMPLOYEEID 
            FROM   MEMPLOYEE  
            WHERE  DUMPPOSTINGPOSITION:tableid.EMPLOYEECODE = MEMPLOYEE.EMPLOYEECODE 
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
        SET    PARTYID = MPARTY.PARTYID 
        FROM   MPARTY  
        WHERE  DUMPPOSTINGPOSITION:tableid.PARTYCODE = MPARTY.PARTYCODE  
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Branch codes are matched only within the party already resolved above. The same
                // branch code under another party is ignored, which is why PARTYID must be set
                // first.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
       SET    PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID 
       FROM   MPARTYBRANCH  
       WHERE  DUMPPOSTINGPOSITION:tableid.PARTYBRANCHCODE = MPARTYBRANCH.PARTYBRANCHCODE AND  DUMPPOSTINGPOSITION:tableid.PARTYID=MPARTYBRANCH.PARTYID  
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // ROLECODE is matched against GCM codes of a single GCM type to give WORKTYPEID.
                // The same ROLECODE is matched again against item codes in the order-detail lookup
                // below.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
           SET    WORKTYPEID = MGCM.GCMID
           FROM   MGCM 
           WHERE  DUMPPOSTINGPOSITION:tableid.ROLECODE =MGCM.GCMCODE AND MGCM.GCMTYPEID=-1399999995  
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // When the file gave no transaction type, DumpFileNew stored NOTGIVEN. The CASE
                // then compares the type's own code with itself, so every type of this class in
                // the row's OU and period matches, and the row takes one of them. Otherwise the
                // code must match exactly within that OU, period and class.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
           SET    BIZTRANSACTIONTYPEID = MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID
           FROM   MBIZTRANSACTIONTYPE 
           WHERE  case when  DUMPPOSTINGPOSITION:tableid.BIZTRANSACTIONTYPECODE='NOTGIVEN' then MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPECODE  else DUMPPOSTINGPOSITION:tableid.BIZTRANSACTIONTYPECODE end =MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPECODE 
           AND    MBIZTRANSACTIONTYPE.OUID=DUMPPOSTINGPOSITION:tableid.OUID 
           AND    MBIZTRANSACTIONTYPE.PERIODID=DUMPPOSTINGPOSITION:tableid.PERIODID 
           AND    MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID=-1399999789   
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
         SET    POSTINGTYPEID = MGCM.GCMID
         FROM   MGCM 
         WHERE  DUMPPOSTINGPOSITION:tableid.POSTINGTYPE =MGCM.GCMCODE AND MGCM.GCMTYPEID=-1399999868  
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Finds the order detail whose item code equals ROLECODE, whose head has the row's
                // party and branch, and whose head effective range covers the whole posting range.
                // For example, a head running from 1 Jan to 31 Dec covers a posting from 1 Mar to
                // 30 Jun. Only rows without a detail id yet are touched.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
      SET    MMDETAILID = TMMDETAIL.DOCUMENTDETAILID  
      FROM   TMMDETAIL,TMMHEAD,MITEM,MBIZTRANSACTIONTYPE 
      WHERE  DUMPPOSTINGPOSITION:tableid.PARTYID = TMMHEAD.PARTYID  
      AND    DUMPPOSTINGPOSITION:tableid.PARTYBRANCHID = TMMHEAD.PARTYBRANCHID  
      AND    TMMHEAD.DOCUMENTID=TMMDETAIL.DOCUMENTID  
      AND    TMMDETAIL.ITEMID=MITEM.ITEMID  
      AND    DUMPPOSTINGPOSITION:tableid.ROLECODE=MITEM.ITEMCODE 
      AND    ISNULL(DUMPPOSTINGPOSITION:tableid.MMDETAILID,-1)=-1
      AND    TMMHEAD.BIZTRANSACTIONTYPEID=MBIZTRANSACTIONTYPE.BIZTRANSACTIONTYPEID
      AND    MBIZTRANSACTIONTYPE.BIZTRANSACTIONCLASSID IN(-1799999905)--SALE ORDER 
      AND    TMMHEAD.EFFECTIVEFROM<=CAST(DUMPPOSTINGPOSITION:tableid.POSTINGFROMDATE AS DATE) AND TMMHEAD.EFFECTIVETO>=CAST(DUMPPOSTINGPOSITION:tableid.POSTINGTODATE AS DATE)  
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Links each row to the latest existing posting of the same employee and order
                // detail that starts before the new posting's from date. The NOT EXISTS drops any
                // candidate that has a later posting still before that date. With postings from 1
                // Jan and 1 Apr and a new from date of 1 Jun, the 1 Apr posting is chosen. Rows of
                // the two posting types in the NOT IN get no link.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
         SET    PREVIOUSPOSTINGPOSITIONID = post.POSTINGPOSITIONID
         FROM   TPOSTINGPOSITION post,TMMDETAIL detail,TMMHEAD head 
         WHERE  post.EMPLOYEEID =DUMPPOSTINGPOSITION:tableid.EMPLOYEEID 
         AND    post.MMDETAILID=DUMPPOSTINGPOSITION:tableid.MMDETAILID 
                AND post.MMDETAILID = detail.DOCUMENTDETAILID
                AND detail.DOCUMENTID = head.DOCUMENTID
                AND head.PARTYID = DUMPPOSTINGPOSITION:tableid.PARTYID
                AND post.FROMDATE < CAST(DUMPPOSTINGPOSITION:tableid.POSTINGFROMDATE AS DATE)
                AND NOT EXISTS (SELECT 1 FROM TPOSTINGPOSITION later
                                WHERE later.EMPLOYEEID = post.EMPLOYEEID
                                AND later.MMDETAILID = post.MMDETAILID
                                AND later.FROMDATE > post.FROMDATE
                                AND later.FROMDATE < CAST(DUMPPOSTINGPOSITION:tableid.POSTINGFROMDATE AS DATE))
                AND head.PARTYBRANCHID = DUMPPOSTINGPOSITION:tableid.PARTYBRANCHID  and DUMPPOSTINGPOSITION:tableid.POSTINGTYPEID NOT IN( -1199999698,-1199999694)--NEW POST ,TEMP POST 
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Matches an existing posting that has the same employee, order detail,
                // transaction type and exact from and to dates. Its id and version are copied, and
                // the save loop later reads a non-zero id as "already exists".
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid 
       SET    POSTINGPOSITIONID = TPOSTINGPOSITION.POSTINGPOSITIONID,VERSION=TPOSTINGPOSITION.VERSION 
       FROM   TPOSTINGPOSITION  
       WHERE  DUMPPOSTINGPOSITION:tableid.EMPLOYEEID = TPOSTINGPOSITION.EMPLOYEEID 
       AND  DUMPPOSTINGPOSITION:tableid.MMDETAILID = TPOSTINGPOSITION.MMDETAILID
       AND  DUMPPOSTINGPOSITION:tableid.BIZTRANSACTIONTYPEID = TPOSTINGPOSITION.BIZTRANSACTIONTYPEID 
       AND  CAST(DUMPPOSTINGPOSITION:tableid.POSTINGFROMDATE AS DATE) = TPOSTINGPOSITION.FROMDATE
       AND  CAST(DUMPPOSTINGPOSITION:tableid.POSTINGTODATE AS DATE  ) = TPOSTINGPOSITION.TODATE
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Numbers the rows 1..n by ascending ID. For example, IDs 7, 8 and 9 get SLNO 1, 2
                // and 3.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid
           SET    SLNO = SUB.SLNO
           FROM   (SELECT ID,Row_number() OVER(ORDER BY id)SLNO
                   FROM   DUMPPOSTINGPOSITION:tableid)SUB WHERE SUB.ID=DUMPPOSTINGPOSITION:tableid.ID 
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Turns the status text into its numeric code. For example, "HOLD" becomes 4. Text
                // outside the six listed words has no ELSE branch and leaves POSTINGSTATUSID null.
                updatedump = @"UPDATE DUMPPOSTINGPOSITION:tableid
        SET    POSTINGSTATUSID =CASE POSTINGSTATUS 
                                           WHEN 'PLANNED' THEN 0  
                                           WHEN 'APPROVED' THEN 1  
                                           WHEN 'INPROGRESS' THEN 2 
                                           WHEN 'CLOSED' THEN 3 
                                           WHEN 'HOLD' THEN 4 
                                           WHEN 'DROP' THEN 5 END 
";
                updatedump = _CommonFunctionDAL.ChangedByNamedParam(updatedump, ParameterDumpToTable, ValueDumpToTable);
                _GenericDAL.ExceuteQuery(updatedump, LoginDTO, null);
                _GenericDAL.Commit();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // This run's log folder is created only if missing. The GUID name makes it new for
                // each run.
                DamageFilePath = _CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/PostingPositionDump/" + FolderName + "/";
                if (!Directory.Exists(DamageFilePath))
                {
                    Directory.CreateDirectory(DamageFilePath);
                }
                // The header is written first, so PostingPositionDump.txt holds at least this text
                // even when every validation passes.
                string LogHeader = "Log generated On:- " + System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\nLock Code:- PostingPositionDump\r\nLock Description:- PostingPositionDump Validation Before Importing\r\nFor Database:- " + LoginDTO.DatabaseName + "\r\nLock Created By:- " + LoginDTO.UserCode + "\r\n";
                _LogFrameDAL.WriteLog(DamageFilePath, "PostingPositionDump.txt", LogHeader, false);

                string wherecondition = "";


                string exceuteSelectQuery = "";



                // The validation rules for this import are the LockValidation rows of one lock,
                // run in SlNo order. Each Expression is a SELECT against the run's table. Any
                // returned row counts as a failure, but all rules still run so the log lists every
                // problem at once.
                List<LockValidation> _LockValidations = _GenericDAL.GetCondition<LockValidation>("Lock.Id", -1799998200, OperationType.Equalto, LoginDTO, -1, -1, null).OrderBy(x => x.SlNo).ToList();
                for (int i = 0; i < _LockValidations.Count; i++)
                {
                    wherecondition = _LockValidations[i].Expression;
                    wherecondition = _CommonFunctionDAL.ChangedByNamedParam(wherecondition, ParameterDumpToTable, ValueDumpToTable);

                    IList lstResult = _GenericDAL.ExceuteSelectQuery(wherecondition, LoginDTO, -1, -1, null);

                    if (lstResult.Count > 0)
                    {
                        _LogFrameDAL.WriteLog(DamageFilePath, "PostingPositionDump.txt", "\r\n\r\n", false);
                        ResultItemValidation = true;

                        ArrayList columnname = new ArrayList();
                        // Column names come from the schema of the same query and serve as the
                        // heading for the failing rows.
                        columnname = _ApplicationConnection.GetTableSchema(wherecondition, LoginDTO);

                        string columnname1 = "";
                        for (int ii = 0; ii < columnname.Count; ii++)
                        {
                            // Every value is padded to 30 characters. Longer values are not cut,
                            // so a 40-character value pushes the following columns to the right.
                            columnname1 = columnname1 + columnname[ii].ToString().PadRight(30);
                        }
                        _LogFrameDAL.WriteLog(DamageFilePath, "PostingPositionDump.txt", (i + 1) + "." + _LockValidations[i].Description + "\r\n\r\n", false);
                        _LogFrameDAL.WriteLog(DamageFilePath, "PostingPositionDump.txt", columnname1 + "\r\n", false);

                        // A one-column result is handled as a list of single values. A wider
                        // result is handled as an object[] for each row.
                        if (columnname.Count == 1)
                        {
                            foreach (object typecode in lstResult)
                            {
                                string rowwise = "";
                                if (typecode != null)
                                {
                                    rowwise = rowwise + typecode.ToString().PadRight(30);
                                }
                                else
                                {
                                    // In the one-column form a null value is written as "NULL"
                                    // with no padding. The multi-column branch writes "Null"
                                    // padded to 30 instead.
                                    rowwise = rowwise + "NULL";
                                }
                                _LogFrameDAL.WriteLog(DamageFilePath, "PostingPositionDump.txt", rowwise, false);
                            }
                        }

                        else
                        {
                            foreach (object typecode in lstResult)
                            {
                                Console.WriteLine(typecode);
                                object[] rowObjects = (object[])typecode;

                                string rowwise = "";
                                // A row whose value count differs from the number of schema
                                // columns stops the whole import with an exception, not just this
                                // rule.
                                if (columnname.Count != rowObjects.Length)
                                {
                                    throw new MethodNotAllowedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0181);
                                }

                                for (int jj = 0; jj < rowObjects.Length; jj++)
                                {


                                    if (rowObjects[jj] != null)
                                    {
                                        rowwise = rowwise + rowObjects[jj].ToString().PadRight(30);
                                    }

                                    else
                                    {
                                        rowwise = rowwise + "Null".PadRight(30);
                                    }
                                }

                                _LogFrameDAL.WriteLog(DamageFilePath, "PostingPositionDump.txt", rowwise, false);
                            }
                        }
                    }

                }
                // On failure, the source file is copied into the log folder, the status is set to
                // 3 with an end time, and the validation log folder is mailed. The empty return
                // then tells PostingPositionCsvAsynch to skip its own copy and result mail. The
                // final cleanup leaves status 3 alone.
                if (ResultItemValidation == true)
                {
                    _GenericDAL.Commit();
                    System.IO.File.Copy(filePath, ResolveInFolder(DamageFilePath, FileName), true);
                    insertstamentstatus = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=3,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                    _GenericDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    insertstamentstatus = insertstamentstatus.Replace(":importstatusid", LastInsertId.ToString());
                    _GenericDAL1.ExceuteQuery(insertstamentstatus, LoginDTO, null);
                    _GenericDAL1.Commit();
                    // A null exception makes GenerateMailError use its short "Validation Failed"
                    // body.
                    GenerateMailError(LoginDTO, "PostingPositionDump validation Failed", -1399999340, null, DamageFilePath, "");


                    return "";


                }
                _GenericDAL.Commit();
                stopwatch.Stop();
                long target1 = stopwatch.ElapsedMilliseconds;

                // cacheTiming covers only the opening of the next DAL session.
                stopwatch = Stopwatch.StartNew();
                stopwatch.Start();
                _GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                stopwatch.Stop();
                long cacheTiming = stopwatch.ElapsedMilliseconds;


                stopwatch = Stopwatch.StartNew();
                stopwatch.Start();


                // ISNULL gives -1 for "no previous posting" and 0 for "no existing posting". The
                // save loop treats a posting id of 0 as a new record. ORDER BY ID keeps the rows
                // in load order, so they line up with the CSV records read below.
                string consignmentorddetail = @"SELECT OUID AS OUID,
        PERIODID AS PERIODID,
        EMPLOYEEID AS EMPLOYEEID,
        PARTYID   AS PARTYID,
        PARTYBRANCHID  AS PARTYBRANCHID,
        WORKTYPEID AS WORKTYPEID,
        BIZTRANSACTIONTYPEID  AS BIZTRANSACTIONTYPEID,
        POSTINGTYPEID  AS POSTINGTYPEID,
        MMDETAILID  AS MMDETAILID,
        ISNULL(PREVIOUSPOSTINGPOSITIONID,-1)  AS PREVIOUSPOSTINGPOSITIONID,
        isnull(POSTINGPOSITIONID,0) AS POSTINGPOSITIONID ,     
        VERSION AS   VERSION,
        POSTINGNUMBER AS   POSTINGNUMBER,
        CAST(POSTINGDATE AS DATE) AS   POSTINGDATE,
        CAST(POSTINGFROMDATE AS DATE) POSTINGFROMDATE,
        CAST(POSTINGTODATE AS DATE) POSTINGTODATE,
         POSTINGSTATUSID AS POSTINGSTATUSID,
         REMARKS AS REMARKS
 FROM   DUMPPOSTINGPOSITION:tableid ORDER BY ID 
";


                consignmentorddetail = _CommonFunctionDAL.ChangedByNamedParam(consignmentorddetail, ParameterDumpToTable, ValueDumpToTable);
                Lp = _GenericDAL.ExceuteSelectQuery<DumpPostingPositionImportDTO>(consignmentorddetail, LoginDTO, -1, -1, null).ToList();

                // The file is read a second time only to count records and keep the headers. Field
                // values come from the dump rows in Lp, paired by position through index. The
                // pairing holds because DumpFileNew added exactly one dump row per record using
                // the same reader setup. Any extra record would run past the end of Lp.
                using (CsvReader csvReaders = new CsvReader(new StreamReader(filePath), true))
                {
                    int fieldCount = csvReaders.FieldCount;

                    string[] headers = csvReaders.GetFieldHeaders();
                    TableHeader = headers;
                    int index = 0;
                    while (csvReaders.ReadNextRecord())
                    {
                        PostingPositionDTO c = new PostingPositionDTO();

                        c.OUId = Lp[index].OUID;
                        c.PeriodId = Lp[index].PERIODID;
                        c.BIZTransactionTypeId = Lp[index].BIZTRANSACTIONTYPEID;
                        c.PostingPositionPostingNumber = Lp[index].POSTINGNUMBER;
                        c.PostingPositionPostingDate = Lp[index].POSTINGDATE;
                        c.PostingPositionReferenceNumber = "";

                        // Reference numbers are left empty, and both reference dates copy the
                        // posting date.
                        c.PostingPositionReferenceDate = c.PostingPositionPostingDate;
                        c.PostingPositionPartyReferenceNumber = "";
                        c.PostingPositionPartyReferenceDate = c.PostingPositionPostingDate;

                        c.EmployeeId = Lp[index].EMPLOYEEID;
                        c.MMDetailId = Lp[index].MMDETAILID;
                        c.WorkTypeId = Lp[index].WORKTYPEID;
                        c.PartyId = Lp[index].PARTYID;
                        c.PartyBranchId = Lp[index].PARTYBRANCHID;
                        // Next posting and shift pattern are set to -1, meaning no link. The
                        // previous posting comes from the dump lookup.
                        c.NextPostingPositionId = -1;
                        c.PreviousPostingPositionId = Lp[index].PREVIOUSPOSTINGPOSITIONID;
                        // The planned range and the actual range both start out as the posting
                        // range given in the file.
                        c.PostingPositionPlanFromDate = Lp[index].POSTINGFROMDATE;
                        c.PostingPositionPlanToDate = Lp[index].POSTINGTODATE;
                        c.PostingPositionFromDate = Lp[index].POSTINGFROMDATE;
                        c.PostingPositionToDate = Lp[index].POSTINGTODATE;
                        // A far-future date for exit and re-entry values that are not yet set.
                        c.PostingPositionPlannedExitDate = new DateTime(9999, 12, 31);
                        c.PostingPositionPlannedReentryDate = new DateTime(9999, 12, 31);
                        c.PostingPositionActualExitDate = new DateTime(9999, 12, 31);
                        c.PostingPositionActualReentryDate = new DateTime(9999, 12, 31);
                        // Status codes from the CASE above run from 0 to 5, which fits in a byte.
                        c.PostingPositionPostingStatus = Convert.ToByte(Lp[index].POSTINGSTATUSID);
                        c.PostingPositionRemarks = Lp[index].REMARKS;

                        c.ShiftPatternId = -1;

                        c.PostingTypeId = Lp[index].POSTINGTYPEID;

                        c.PostingPositionId = Lp[index].POSTINGPOSITIONID;
                        c.PostingPositionVersion = Convert.ToInt16(Lp[index].VERSION);


                        _Lo.Add(c);
                        index++;
                    }

                }
                // The per-record log starts with a blank line. Each outcome adds its own line
                // followed by a blank line.
                string logheader = "\r\n";
                stopwatch.Stop();
                long generalTiming = stopwatch.ElapsedMilliseconds;
                // Total is the sum of the three measured spans. For example, 1200 ms + 5 ms + 300
                // ms gives 1505.
                long totalTime = target1 + cacheTiming + generalTiming;
                _LogFrameDAL.WriteLog(DamageFilePath, "Timing.txt", "Total Document " + _Lo.Count, false);
                _LogFrameDAL.WriteLog(DamageFilePath, "Timing.txt", "DumpToValidation " + target1, false);
                _LogFrameDAL.WriteLog(DamageFilePath, "Timing.txt", "CacheFormation " + cacheTiming, false);
                _LogFrameDAL.WriteLog(DamageFilePath, "Timing.txt", "GenralTiming " + generalTiming, false);
                _LogFrameDAL.WriteLog(DamageFilePath, "Timing.txt", "Total " + totalTime, false);
                // TOTALDOCUMENT is set before any save, from the number of records built. The
                // counter in the loop can then be compared with it while the import runs.
                insertstamentstatus = "UPDATE MIMPORTSTATUS set TOTALDOCUMENT=:totaldocument where IMPORTSTATUSID=:importstatusid";
                _GenericDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                insertstamentstatus = insertstamentstatus.Replace(":totaldocument", _Lo.Count.ToString());
                insertstamentstatus = insertstamentstatus.Replace(":importstatusid", LastInsertId.ToString());
                _GenericDAL1.ExceuteQuery(insertstamentstatus, LoginDTO, null);
                _GenericDAL1.Commit();
                for (int i = 0; i < _Lo.Count; i++)
                {
                    // Overwrites the working OU and period on the shared LoginDTO for each record,
                    // so each Save runs in that record's OU and period. After the loop, the
                    // caller's LoginDTO keeps the values of the last record.
                    LoginDTO.WorkOUId = _Lo[i].OUId;
                    LoginDTO.WorkPeriodId = _Lo[i].PeriodId;
                    string No = _Lo[i].PostingPositionPostingNumber;

                    try
                    {
                        // A record that matched an existing posting is skipped only when IsSkip is
                        // 1. With any other IsSkip value it is passed to Save along with its
                        // existing id and version.
                        if (_Lo[i].PostingPositionId != 0 && IsSkip==1)
                        {
                            logheader = logheader + "Record  Already Exist for " + No + " so skipped..\r\n\r\n";
                        }

                        else
                        {
                            // The text returned by Save is written straight into the per-record
                            // log line.
                            logheader = logheader + "Record  saved for " + No + "with " + _IPostingPositionBLL.Save(_Lo[i], LoginDTO, null) + "\r\n\r\n";
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failed record is logged and the loop moves on to the next one. Only
                        // the inner exception's message is kept when there is one.
                        // PostingPositionCsvAsynch looks for the "Record not saved for " wording
                        // to choose its error mail.
                        if (ex.InnerException != null)
                        {
                            logheader = logheader + "Record not saved for " + No + " because of " + ex.InnerException.Message + "\r\n\r\n";
                        }
                        else
                        {
                            logheader = logheader + "Record not saved for " + No + " because of " + ex.Message + "\r\n\r\n";
                        }



                    }
                    finally
                    {
                        // The counter rises for every record, whether it was saved, skipped or
                        // failed. After 10 records with 2 failures, IMPORTEDDOCUMENT shows 10. The
                        // update runs through _ApplicationConnection, not through the session
                        // opened beside it.
                        insertstamentstatus = "UPDATE MIMPORTSTATUS set IMPORTEDDOCUMENT=IMPORTEDDOCUMENT+1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                        _GenericDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                        insertstamentstatus = insertstamentstatus.Replace(":importstatusid", LastInsertId.ToString());
                        _ApplicationConnection.Executequery(insertstamentstatus, LoginDTO);
                        _GenericDAL1.Commit();
                    }

                }

                // Writes the whole per-record log to IMPORT.txt in the run folder, where
                // PostingPositionCsvAsynch reads it back.
                _CommonFunctionDAL.WriteJosnToFile(logheader, DamageFilePath + "\\IMPORT.txt");

                return DamageFilePath;


            }
            catch (Exception exp)
            {
                // Only the open sessions are rolled back. Each earlier step already committed its
                // own work and keeps it.
                if (_GenericDAL != null)
                {
                    _GenericDAL.Rollback();
                }
                if (_GenericDAL1 != null)
                {
                    _GenericDAL1.Rollback();
                }
                throw exp;
            }
            finally
            {
                // Runs on success, on validation failure and on exceptions alike. The nested
                // try/finally makes sure the mutex is released even when dropping the table or
                // updating the status throws.
                try
                {
                // drop temp file
                string desttable = "DROP TABLE DUMPPOSTINGPOSITION:tableid";
                desttable = desttable.Replace(":tableid", TableId);
                // TableId is still empty if the run failed before the table name was made, and
                // then no table is dropped.
                if (TableId != "")
                {
                    _ApplicationConnection.Executequery(desttable, LoginDTO);
                }

                // The IMPORTSTATUS<>3 condition keeps the validation-failure state. Successful
                // runs and runs that threw both end at status 1 with an end time.
                string _updatestatus = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid and IMPORTSTATUS<>3";
                _GenericDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                _updatestatus = _updatestatus.Replace(":importstatusid", LastInsertId.ToString());
                _GenericDAL1.ExceuteQuery(_updatestatus, LoginDTO, null);
                _GenericDAL1.Commit();
                }
                finally
                {

                // References are cleared, and the mutex taken at the start of the run is released
                // last.
                _IPostingPositionBLL = null;
                _CommonFunctionDAL = null;
                Lp = null;
                _Lo = null;
                _LogFrameDAL = null;
                LogFilePath = "";
                DamageFilePath = "";
                FolderName = "";
                _sessionMutex.ReleaseMutex();
                }
            }
        }





        /// <summary>
        /// Copies the CSV into the run's dump table in one SqlBulkCopy pass. Each record becomes
        /// one row of 14 string columns, matched to the dump table by explicit column mappings. No
        /// conversion or checking happens here; dates, codes and statuses are resolved later by the
        /// UPDATEs in PostingPositionCsvImport.
        /// </summary>
        private void DumpFileNew(string FilePath, string FileName, LoginDTO LoginDTO, string TableId, string OuCode, string PeriodCode)
        {
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();
            ApplicationConnection conn = new ApplicationConnection();
            try
            {
                // Every column is a string, so dates and codes reach the dump table exactly as
                // they appear in the file.
                DataTable dt = new DataTable();
                string[] headers = null;
                using (CsvReader csvReaders = new CsvReader(new StreamReader(FilePath), true))
                {
                    headers = csvReaders.GetFieldHeaders();
                    int fieldCount = csvReaders.FieldCount;

                    dt.Columns.Add("employeecode", typeof(string));
                    dt.Columns.Add("partycode", typeof(string));
                    dt.Columns.Add("partybranchcode", typeof(string));
                    dt.Columns.Add("rolecode", typeof(string));
                    dt.Columns.Add("postingfromdate", typeof(string));
                    dt.Columns.Add("postingtodate", typeof(string));
                    dt.Columns.Add("biztransactiontypecode", typeof(string));
                    dt.Columns.Add("postingnumber", typeof(string));
                    dt.Columns.Add("postingdate", typeof(string));
                    dt.Columns.Add("postingtype", typeof(string));
                    dt.Columns.Add("postingstatus", typeof(string));
                    dt.Columns.Add("remarks", typeof(string));
                    dt.Columns.Add("oucode", typeof(string));
                    dt.Columns.Add("periodcode", typeof(string));



                    while (csvReaders.ReadNextRecord())
                    {
                        string employeecode = "";
                        string partycode = "";
                        string partybranchcode = "";
                        string rolecode = "";
                        string postingfromdate = "";
                        string postingtodate = "";
                        // Each record starts from these defaults. A column missing from the file
                        // leaves an empty string, except for the transaction type, which stays
                        // NOTGIVEN and triggers the CASE in the transaction type lookup.
                        string biztransactiontypecode = "NOTGIVEN";
                        string postingnumber = "";
                        string postingdate = "";
                        string postingtype = "";
                        string postingstatus = "";
                        string remarks = "";
                        // OU and period codes default to the login's working OU and period. An
                        // oucode or periodcode column in the file overrides them for each record.
                        string oucode = OuCode;
                        string periodcode = PeriodCode;
                        for (int i = 0; i < fieldCount; i++)
                        {
                            // Headers are compared in lower case, so "EmployeeCode" and
                            // "EMPLOYEECODE" both match. "Employee Code" with a space does not
                            // match and is ignored. If a header appears twice, the later column
                            // wins.
                            if (headers[i].ToString().ToLower() == "employeecode")
                            {
                                employeecode = Convert.ToString(csvReaders[i]);
                            }

                            if (headers[i].ToString().ToLower() == "partycode")
                            {
                                partycode = Convert.ToString(csvReaders[i]);
                            }

                            if (headers[i].ToString().ToLower() == "partybranchcode")
                            {
                                partybranchcode = Convert.ToString(csvReaders[i]);
                            }

                            // worktypecode is accepted as another name for rolecode, and fromdate
                            // and todate likewise stand for the posting from and to dates.
                            if (headers[i].ToString().ToLower() == "rolecode" || headers[i].ToString().ToLower() == "worktypecode")
                            {
                                rolecode = Convert.ToString(csvReaders[i]);
                            }
                            if (headers[i].ToString().ToLower() == "postingfromdate" || headers[i].ToString().ToLower() == "fromdate")
                            {
                                postingfromdate = Convert.ToString(csvReaders[i]);
                            }


                            if (headers[i].ToString().ToLower() == "postingtodate" || headers[i].ToString().ToLower() == "todate")
                            {
                                postingtodate = Convert.ToString(csvReaders[i]);
                            }

                            if (headers[i].ToString().ToLower() == "biztransactiontypecode")
                            {
                                biztransactiontypecode = Convert.ToString(csvReaders[i]);
                            }

                            if (headers[i].ToString().ToLower() == "postingnumber")
                            {
                                postingnumber = Convert.ToString(csvReaders[i]);
                            }
                            if (headers[i].ToString().ToLower() == "postingdate")
                            {
                                postingdate = Convert.ToString(csvReaders[i]);
                            }

                            if (headers[i].ToString().ToLower() == "postingtype")
                            {
                                postingtype = Convert.ToString(csvReaders[i]);
                            }

                            if (headers[i].ToString().ToLower() == "postingstatus")
                            {
                                postingstatus = Convert.ToString(csvReaders[i]);
                            }


                            if (headers[i].ToString().ToLower() == "remarks")
                            {
                                remarks = Convert.ToString(csvReaders[i]);
                            }


                            if (headers[i].ToString().ToLower() == "oucode")
                            {
                                oucode = Convert.ToString(csvReaders[i]);
                            }


                            if (headers[i].ToString().ToLower() == "periodcode")
                            {
                                periodcode = Convert.ToString(csvReaders[i]);
                            }





                        }

                        // Values are passed in the same order as the columns were added above. A
                        // change to one list therefore needs the same change in the other.
                        dt.Rows.Add(employeecode, partycode, partybranchcode, rolecode, postingfromdate, postingtodate, biztransactiontypecode, postingnumber, postingdate, postingtype, postingstatus, remarks, oucode, periodcode);

                    }
                }


                // The connection string is built from the login's server configuration, not from
                // the DAL sessions. The bulk copy therefore runs on its own connection and is not
                // part of any open session.
                ServerConfigDTO _newdbconn = conn.MakeDBConnection(LoginDTO);
                string constring = conn.FormConnectionString(_newdbconn.ServerIP, _newdbconn.DbType, _newdbconn.DatabaseName, _newdbconn.DatabaseUserId, _newdbconn.DatabasePassword, _newdbconn.DatabasePort, "");

                string constringtarget = constring;
                using (SqlBulkCopy copy = new SqlBulkCopy(constringtarget))
                {
                    // The destination is the per-run table created just before this method is
                    // called, so the table must exist before this runs.
                    copy.DestinationTableName = "DUMPPOSTINGPOSITION" + TableId;

                    copy.ColumnMappings.Add("employeecode", "EMPLOYEECODE");
                    copy.ColumnMappings.Add("partycode", "PARTYCODE");
                    copy.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    copy.ColumnMappings.Add("rolecode", "ROLECODE");
                    copy.ColumnMappings.Add("postingfromdate", "POSTINGFROMDATE");
                    copy.ColumnMappings.Add("postingtodate", "POSTINGTODATE");
                    copy.ColumnMappings.Add("biztransactiontypecode", "BIZTRANSACTIONTYPECODE");
                    copy.ColumnMappings.Add("postingnumber", "POSTINGNUMBER");
                    copy.ColumnMappings.Add("postingdate", "POSTINGDATE");
                    copy.ColumnMappings.Add("postingtype", "POSTINGTYPE");
                    copy.ColumnMappings.Add("postingstatus", "POSTINGSTATUS");
                    copy.ColumnMappings.Add("remarks", "REMARKS");
                    copy.ColumnMappings.Add("oucode", "OUCODE");
                    copy.ColumnMappings.Add("periodcode", "PERIODCODE");

                    // A BatchSize of 0 sends all rows to the server as a single batch.
                    copy.BatchSize = 0;
                    copy.WriteToServer(dt);
                    copy.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Joins a file name to a base folder and returns the full path, throwing if the result
        /// falls outside that folder. With base "/logs/AttachmentFolder/" and name "a.csv", the
        /// result is "/logs/AttachmentFolder/a.csv". With "../a.csv", the result is "/logs/a.csv",
        /// and the prefix check rejects it. A null name becomes "", which resolves to the folder
        /// itself.
        /// </summary>
        private static string ResolveInFolder(string BaseFolder, string FileName)
        {
            string root = Path.GetFullPath(BaseFolder);
            // A trailing separator is added when missing. Without it, a sibling folder such as
            // "/logs/AttachmentFolder2" would also pass the prefix check against
            // "/logs/AttachmentFolder".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root = root + Path.DirectorySeparatorChar;
            }
            // Path.Combine returns the name unchanged when it is rooted. An absolute name is then
            // checked against the folder like any other.
            string fullPath = Path.GetFullPath(Path.Combine(root, FileName ?? ""));
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new MethodNotAllowedException("Invalid file name>>" + FileName);
            }
            return fullPath;
        }

        #region error
        /// <summary>
        /// Sends the import mail with a body built from the exception, or a short validation notice
        /// when no exception is given. Path and FileName are passed through to GenerateMail
        /// unchanged.
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                string Body = "";
                if (Error != null)
                {
                    Body = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                    {
                        // Adding the inner exception to the string uses its ToString form. The
                        // mail therefore carries its type, message and stack trace, not just the
                        // message.
                        Body = Body + "Inner Exception: " + Error.InnerException + "\r\n\r\n\r\n";
                    }
                }
                else
                {
                    Body = "Hi\r\nValidation Failed\r\n";
                }


                _CommonFunctionDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, Body, Path, FileName);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                _CommonFunctionDAL = null;
            }
        }
        #endregion
        #region Task Status
        /// <summary>
        /// Logs how the background import ended. An error is checked first, so a run that both
        /// failed and reports cancelled is logged as an error.
        /// </summary>
        private void getresultPostingPosition_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            LoggingDTO loggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    loggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error, null);
                }
                else if (e.Cancelled)
                {
                    loggingDTO.Write("PostingPosition Import Cancelled", FrameworkEnumDTO.LogLevel.Info, null);
                }
                else
                {
                    loggingDTO.Write("PostingPosition Import  Finsihed>>", FrameworkEnumDTO.LogLevel.Info, null);
                }
            }
            catch (Exception exp)
            {
                // A failure inside the handler is logged at Info level and then rethrown.
                loggingDTO.Write(exp.Message, FrameworkEnumDTO.LogLevel.Info, null);
                throw exp;
            }
        }
        #endregion


    }
}
