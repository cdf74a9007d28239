/*
 * Imports routings from an uploaded CSV file. The rows are bulk-copied into a scratch table made
 * for each run, names are resolved to ids with SQL joins, configured validation queries are run,
 * and each item's rows are built into a routing and saved one at a time. RoutingAsynchImport
 * queues RoutingCsvAsynch as a background call and returns at once. RoutingCsvAsynch runs
 * RoutingCsvImport, writes an event log entry and mails the result, while
 * getresultRouting_Completed only logs how the background call ended. RoutingCsvImport tracks
 * progress in one MIMPORTSTATUS row and writes its logs under a fresh folder, which it returns, or
 * an empty string when validation fails. A static mutex lets only one RoutingCsvImport run at a
 * time in the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using AsmbFrmCmn= Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using System.ServiceModel;
using System.Data;
using System.IO;
using System.Data.SqlClient;

using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Collections;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Routing;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using System.Threading;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.FrameworkDAL.Poco.Lock;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using AsyncFunc;
using EventLog = Evrenia.FrameworkDAL.Poco.Event.EventLog;
namespace Evrenia.MMBLL.Routing
{
    /// <summary>
    /// Holds no instance state besides the static mutex; every method builds its own DAL, logging
    /// and helper objects, so runs coordinate only through that mutex.
    /// </summary>
    public class RoutingDumpImport
    {
        /// <summary>
        /// Unnamed, so it is local to this process and shared by every instance. RoutingCsvImport
        /// waits on it before creating the status row and scratch table, and releases it in its
        /// innermost finally, so a second import blocks until the first finishes. A Mutex must be
        /// released by the thread that acquired it, which holds because both calls sit in the same
        /// method call.
        /// </summary>
        private static Mutex _sessionMutex = new Mutex();
        /// <summary>
        /// Packs the arguments into a RoutingAsynchDTO and starts RoutingCsvAsynch in the
        /// background through AsyncFunc. getresultRouting_Completed is subscribed before
        /// InvokeAsync so the handler is attached by the time the call can end. Returns true as
        /// soon as the call is queued; the import's outcome reaches users only through the event
        /// log, the mails and the completion log, never through this return value.
        /// </summary>
        public bool RoutingAsynchImport(string FileName, int IsSkip, LoginDTO LoginDTO)
        {
            RoutingAsynchDTO RoutingAsynchDTO = new RoutingAsynchDTO();
            LoggingDTO LoggingDTO = new LoggingDTO();

            try
            {
                RoutingAsynchDTO.FileName = FileName;
                RoutingAsynchDTO.LoginDTO = LoginDTO;
                RoutingAsynchDTO.IsSkip = IsSkip;
                AsyncFunc<RoutingAsynchDTO, string> Routing = new AsyncFunc<RoutingAsynchDTO, string>(RoutingCsvAsynch);
                Routing.Completed += new AsyncFuncCompletedEventHandler<string>(getresultRouting_Completed);
                LoggingDTO.Write("Calling MMHead Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                Routing.InvokeAsync(RoutingAsynchDTO);
                LoggingDTO.Write("Called MMHead Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);

                return true;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Background body of an import. Turns on validation in the login context, runs
        /// RoutingCsvImport, then records an event log entry and mails the log folder, using the
        /// error subject and event code when any record failed. On an exception it rolls back, logs
        /// a failure entry, mails the error with the uploaded file and rethrows, so the exception
        /// leaves the background call.
        /// </summary>
        public string RoutingCsvAsynch(RoutingAsynchDTO RoutingAsynchDTO)
        {
            string errorPath = "";
            IGenericLazyLoadingFrameDAL DALEventLog = null;
            Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Uploaded files are read from LogPath/AttachmentFolder/, the same folder
                // RoutingCsvImport reads the CSV from. It is set before the import so the catch
                // block can attach the original file to the error mail.
                errorPath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                RoutingAsynchDTO.LoginDTO.IsValidationRequired = 1;
                string path = RoutingCsvImport(RoutingAsynchDTO.FileName, RoutingAsynchDTO.IsSkip, RoutingAsynchDTO.LoginDTO);
                // An empty path means validation failed, and RoutingCsvImport has already copied
                // the file, set the status and sent its own mail. A non-empty path is the log
                // folder, and the uploaded file is copied into it, overwriting any copy, so it
                // sits beside the logs.
                if (path != "")
                {
                    File.Copy(errorPath + RoutingAsynchDTO.FileName, path + RoutingAsynchDTO.FileName, true);
                }
                // Reached in both cases, so an empty path from a failed validation is still
                // recorded with the 'Completed Successfully' text. The entry is saved and
                // committed in a session of its own.
                DALEventLog = new GenericNhibernateLazyLoadingFrameDAL(RoutingAsynchDTO.LoginDTO, false, false);
                EventLogDTO EventLogDTO = FillEventLogDTO.FillEventLog("Routing Import Completed Successfully..", "", -1, RoutingAsynchDTO.LoginDTO.UserId, "", "", "Routing Import Completed with Please check attached log", RoutingAsynchDTO.LoginDTO.MachineIP, (int)ForFrameApplicationCode.MMRoutingImport, -1, -1, -1, -1, RoutingAsynchDTO.LoginDTO.WorkOUId, RoutingAsynchDTO.LoginDTO);
                var EventLog = CommonFunction.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                DALEventLog.SaveWithoutEvent(EventLog, RoutingAsynchDTO.LoginDTO);
                DALEventLog.Commit();
                if (path != "")
                {
                     // IMPORT.txt is the per-record log from RoutingCsvImport. One 'Record not
                     // saved for ' line is enough to send the mail under the error subject and
                     // event code; otherwise the finished mail is sent. In both cases the log
                     // folder is handed to GenerateMail.
                     string textcontent= CommonFunction.GetStringFromFile(path +"\\IMPORT.txt");
                    if (textcontent.Contains("Record not saved for "))
                    {
                        CommonFunction.GenerateMail(RoutingAsynchDTO.LoginDTO,  "Routing Import Error............", (int)ForFrameApplicationCode.MMRoutingImportError, null, "Hi\r\nPFA", path, "");

                    }
                    else
                    {
                        CommonFunction.GenerateMail(RoutingAsynchDTO.LoginDTO, "Routing Import Finished", (int)ForFrameApplicationCode.MMRoutingImport, null, "Hi\r\nPFA", path, "");

                    }
                }
                return path;
            }
            catch (Exception Ex)
            {
                // DALEventLog is still null if the failure came from RoutingCsvImport or the file
                // copy, because it is only assigned afterwards; it is non-null only for failures
                // from the success-entry session onward.
                if (DALEventLog != null)
                {
                    DALEventLog.Rollback();
                }
                // The failure entry is written in a fresh session. If writing it also fails, that
                // second exception is dropped after a rollback, so the original Ex is the one
                // mailed and rethrown.
                try
                {
                    DALEventLog = new GenericNhibernateLazyLoadingFrameDAL(RoutingAsynchDTO.LoginDTO, false, false);
                    EventLogDTO EventLogDTO = new EventLogDTO();
                    // Uses the inner exception's message when there is one; only one level is
                    // unwrapped.
                    if (Ex.InnerException != null)
                    {
                        EventLogDTO = FillEventLogDTO.FillEventLog("Routing Import failed to complete  due to " + Ex.InnerException.Message, "", -1, RoutingAsynchDTO.LoginDTO.UserId, "", "", " Routing Import Completed UnSuccessfully", RoutingAsynchDTO.LoginDTO.MachineIP, (int)ForFrameApplicationCode.MMRoutingImportError, -1, -1, -1, -1, RoutingAsynchDTO.LoginDTO.WorkOUId, RoutingAsynchDTO.LoginDTO);
                    }
                    else
                    {
                        EventLogDTO = FillEventLogDTO.FillEventLog("Routing Import failed to complete  due to " + Ex.Message, "", -1, RoutingAsynchDTO.LoginDTO.UserId, "", "", "Routing Import Completed UnSuccessfully", RoutingAsynchDTO.LoginDTO.MachineIP, (int)ForFrameApplicationCode.MMRoutingImportError, -1, -1, -1, -1, RoutingAsynchDTO.LoginDTO.WorkOUId, RoutingAsynchDTO.LoginDTO);
                    }
                    var EventLog = CommonFunction.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                    DALEventLog.SaveWithoutEvent(EventLog, RoutingAsynchDTO.LoginDTO);
                    DALEventLog.Commit();
                }
                catch (Exception)
                {
                    if (DALEventLog != null)
                    {
                        DALEventLog.Rollback();
                    }
                }
                // Passes the attachment folder and uploaded file name so the original CSV goes
                // with the error mail. GenerateMailError rethrows its own failures, in which case
                // that exception replaces Ex.
                GenerateMailError(RoutingAsynchDTO.LoginDTO, "Routing Import failed to complete", (int)ForFrameApplicationCode.MMRoutingImportError, Ex, errorPath, RoutingAsynchDTO.FileName);
                throw Ex;
            }
            finally
            {
                FillEventLogDTO = null;
                CommonFunction = null;

            }
        }
        /// <summary>
        /// Synchronous import of one CSV file, run under the static mutex. The steps are: create
        /// the MIMPORTSTATUS row, create and fill a scratch table named DUMPROUTING plus a hex
        /// GUID, resolve names to ids with a chain of UPDATE joins, run the configured validation
        /// queries, then group rows by item into RoutingDTOs and save each through RoutingBLL.
        /// Returns the log folder path, or an empty string if validation failed. Exceptions outside
        /// the per-record saves roll back DALEG and are rethrown, and the finally drops the scratch
        /// table and releases the mutex.
        /// </summary>
        public string RoutingCsvImport(string FileName, int IsSkip, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL DALEG = null;
            IGenericLazyLoadingFrameDAL DALEventLog = null;
            ILogFrameDAL Log = new LogFrameDAL();
            ApplicationConnection CommonApplication = new ApplicationConnection();
            string TableId = "";
            // Stays 0 until the status insert returns its id.
            int importstatusid = 0;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            string filePath = "";
            string logPath = "";
            List<RoutingDumpImportDTO> dataDTOs = new List<RoutingDumpImportDTO>();
            string query = "";
            IRoutingBLL IManufacturingOrderBLL = new RoutingBLL();
            try
            {
                Stopwatch stopWatchDumpValidation = Stopwatch.StartNew();
                stopWatchDumpValidation.Start();
                LoginDTO.IsTransactionBeginRequired = 2; ;
                // Blocks until no other RoutingCsvImport in this process holds the mutex; the
                // matching ReleaseMutex is in the innermost finally.
                _sessionMutex.WaitOne();
                filePath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                string DestinationPath = filePath + FileName;
                var routingdtos = new List<RoutingDTO>();
                string query1 = "";
                // The status insert must hand back the new IMPORTSTATUSID. SQL Server uses OUTPUT
                // Inserted and getdate(); any other database type uses RETURNING ... INTO :id and
                // sysdate.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    query1 = "insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,\r\n" +
                "TOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)\r\n" +
                "Output Inserted.IMPORTSTATUSID values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,getdate(),:tenantid)";
                }
                else
                {
                    query1 = "insert into MIMPORTSTATUS(OUID,ENTITYID,ISPREPROCESS,IMPORTTYPE,IMPORTSUBTYPEID,IMPORTFILENAME,\r\n" +
                     "TOTALDOCUMENT,IMPORTEDDOCUMENT,IMPORTSTATUS,CREATEDBYID,CREATEDON,TENANTID)\r\n" +
                      "values(:ouid,:entityid,:ispreprocess,':importtype',:importsubtypeid,':importfilename',0,0,0,:userid,sysdate,:tenantid)" +
                     "  RETURNING IMPORTSTATUSID INTO :id";
                }

                // The quoted ':importtype' and ':importfilename' placeholders show the values are
                // placed into the SQL text, so the file name's single quotes are doubled first:
                // a'b.csv becomes a''b.csv and the literal stays closed. Names and values pair by
                // position, so both arrays must keep the same order.
                string[] paramname1 = { "ouid", "entityid", "ispreprocess", "importtype", "importsubtypeid", "importfilename", "userid", "tenantid" };
                object[] paramvalue1 = { LoginDTO.WorkOUId, -1899997952, 1, 0, 1, FileName?.Replace("'", "''"), LoginDTO.UserId, LoginDTO.ClientId };

                query1 = CommonFunction.ChangedByNamedParam(query1, paramname1, paramvalue1);
                // The returned int is kept as importstatusid and put into every later
                // MIMPORTSTATUS update with a plain string Replace.
                importstatusid = CommonApplication.ExecutequeryForEventLog(query1, LoginDTO);
                // The start time is set in its own committed session right after the insert, using
                // the returned id.
                query1 = "UPDATE MIMPORTSTATUS set STARTDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                DALEventLog = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                query1 = query1.Replace(":importstatusid", importstatusid.ToString());
                DALEventLog.ExceuteQuery(query1, LoginDTO, null);
                DALEventLog.Commit();


                // A GUID without hyphens is 32 hex characters, giving a table name of DUMPROUTING
                // followed by those characters, so each run gets its own scratch table. The
                // finally block drops the table only once this is non-empty.
                TableId = Guid.NewGuid().ToString();
                TableId = TableId.Replace("-", "");

                // Shared by the scratch-table DDL, the join updates, the validation expressions
                // and the final select. :tableid completes the scratch table name, :ouid picks the
                // organization unit, and :preiodid passes the work period to any expression that
                // uses it.
                string[] paramname = { "tableid", "ouid", "preiodid" };
                object[] paramvalue = { TableId, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                DALEG = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                query = "";
                // SELECT INTO with a condition that is never true copies DUMPROUTING's columns
                // into the new table with no rows, so the scratch table matches the layout that
                // the bulk copy maps onto.
                query = "SELECT * INTO DUMPROUTING:tableid from DUMPROUTING where 1<>1";
                query = CommonFunction.ChangedByNamedParam(query, paramname, paramvalue);
                DALEG.ExceuteQuery(query, LoginDTO, null);
                DALEG.Commit();
                // Called after the table's creation is committed, because the bulk copy uses its
                // own connection and needs the table to exist.
                DumpFileToTable(DestinationPath, FileName, LoginDTO, TableId);

                string querydump = "";
                // Each resolve step below runs in a new session and commits on its own. UPDATE ...
                // FROM only touches rows that find a match, so an unknown code or name leaves that
                // row's id column as the bulk copy left it.
                DALEG = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Resolves ITEMID and ITEMNAME from the item code. Through the join with the :ouid
                // organization unit, it also writes that unit's currency into OUCURRENCYID on
                // every matched row.
                querydump = "UPDATE DUMPROUTING:tableid  \r\n" +
            "            SET ITEMID = MITEM.ITEMID,\r\n" +
            "                ITEMNAME = MITEM.ITEMNAME,\r\n" +
            "                OUCURRENCYID = MORGANIZATIONUNIT.currencyid\r\n" +
            "            FROM MITEM, MORGANIZATIONUNIT\r\n" +
            "            WHERE DUMPROUTING:tableid.ITEMCODE = MITEM.ITEMCODE AND MORGANIZATIONUNIT.OUID=:ouid\r\n";

                querydump = CommonFunction.ChangedByNamedParam(querydump, paramname, paramvalue);
                DALEG.ExceuteQuery(querydump, LoginDTO, null);
                DALEG.Commit();

                DALEG = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // The process is matched by exact PROCESSNAME, not by code.
                querydump = "UPDATE DUMPROUTING:tableid  \r\n" +
         "         SET    PROCESSID = MPROCESS.PROCESSID  \r\n" +
        "        \r\n" +
        "         FROM   MPROCESS   \r\n" +
        "         WHERE  DUMPROUTING:tableid.PROCESSNAME = MPROCESS.PROCESSNAME\r\n";

                querydump = CommonFunction.ChangedByNamedParam(querydump, paramname, paramvalue);
                DALEG.ExceuteQuery(querydump, LoginDTO, null);
                DALEG.Commit();


                DALEG = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // The work center is likewise matched by exact name.
                querydump = "UPDATE DUMPROUTING:tableid  \r\n" +
         "         SET    WORKCENTERID = MWORKCENTER.WORKCENTERID  \r\n" +
        "        \r\n" +
        "         FROM   MWORKCENTER   \r\n" +
        "         WHERE  DUMPROUTING:tableid.WORKCENTERNAME = MWORKCENTER.WORKCENTERNAME\r\n";

                querydump = CommonFunction.ChangedByNamedParam(querydump, paramname, paramvalue);
                DALEG.ExceuteQuery(querydump, LoginDTO, null);
                DALEG.Commit();

                DALEG = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // The subcontract party is matched on MPARTY.PARTYNAME. PARTYID must be filled
                // here first, because the next step finds the branch through it.
                querydump = "UPDATE DUMPROUTING:tableid  \r\n" +
         "         SET    PARTYID = MPARTY.PARTYID  \r\n" +
        "        \r\n" +
        "         FROM   MPARTY   \r\n" +
        "         WHERE  DUMPROUTING:tableid.SUBCONTRACTPARTY = MPARTY.PARTYNAME\r\n";

                querydump = CommonFunction.ChangedByNamedParam(querydump, paramname, paramvalue);
                DALEG.ExceuteQuery(querydump, LoginDTO, null);
                DALEG.Commit();


                DALEG = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Takes each resolved party's branch of type 0 along with its currency; rows
                // without a PARTYID get no branch.
                querydump = "UPDATE DUMPROUTING:tableid  \r\n" +
        "        SET    PARTYBRANCHID = MPARTYBRANCH.PARTYBRANCHID,  \r\n" +
        "               PARTYBRANCHCURRENCYID = MPARTYBRANCH.CURRENCYID  \r\n" +
        "        FROM   MPARTYBRANCH  \r\n" +
        "        WHERE  MPARTYBRANCH.PARTYBRANCHTYPE=0   \r\n" +
        "        AND    DUMPROUTING:tableid.PARTYID=MPARTYBRANCH.PARTYID\r\n";

                querydump = CommonFunction.ChangedByNamedParam(querydump, paramname, paramvalue);
                DALEG.ExceuteQuery(querydump, LoginDTO, null);
                DALEG.Commit();

                DALEG = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Fills ROUTINGID and VERSION from an existing routing for the resolved item. It
                // depends on ITEMID from the first step, and rows for items with no routing keep
                // these columns as loaded.
                querydump = "UPDATE DUMPROUTING:tableid  \r\n" +
        "      SET    ROUTINGID = MROUTING.ROUTINGID,  \r\n" +
        "             VERSION = MROUTING.VERSION  \r\n" +
        "      FROM   MROUTING  \r\n" +
        "      WHERE  1=1   \r\n" +
        "      AND    DUMPROUTING:tableid.ITEMID=MROUTING.ITEMID\r\n";

                querydump = CommonFunction.ChangedByNamedParam(querydump, paramname, paramvalue);
                DALEG.ExceuteQuery(querydump, LoginDTO, null);
                DALEG.Commit();


                DALEG = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // Each run writes into its own LogPath/ROUTINGDUMP/<new GUID>/ folder. This path
                // is what the method returns on success and what the validation-failure mail
                // receives.
                logPath = CommonFunction.ReadValueFromCommonConfig("LogPath") + "/ROUTINGDUMP/" + Guid.NewGuid().ToString() + "/";
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
                string logstring = "";
                logstring = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n" +
                    "Lock Code:- " + "RoutingDump" + "\r\n" +
                    "Lock Description:- " + "Routing Validation Before Importing" + "\r\n" +
                    "For Database:- " + LoginDTO.DatabaseName + "\r\n" +
                    "Lock Created By:- " + LoginDTO.UserCode + "\r\n";
                // The header starts RoutingValidation.txt; every later validation line is appended
                // to the same file.
                Log.WriteLog(logPath, "RoutingValidation.txt", logstring, false);
                string query2 = "";
                string query3 = "";
                // Validation rules are LockValidation rows whose Lock.Id equals the fixed number
                // here, run in SlNo order. Each Expression is a select query using the same named
                // placeholders, and any row it returns counts as a validation error for that rule.
                var Locks = DALEG.GetCondition<LockValidation>("Lock.Id", -1799998053, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equals, LoginDTO);
                Locks = Locks.OrderBy(x => x.SlNo).ToList();
                bool isvalidationError = false;
                // Every rule runs even after one fails, so the log lists all failing rules before
                // the method stops.
                for (int i = 0; i < Locks.Count; i++)
                {
                    query3 = Locks[i].Expression;
                    query3 = CommonFunction.ChangedByNamedParam(query3, paramname, paramvalue);
                    // The result rows are untyped; their shape depends on how many columns the
                    // expression selects, which is handled below.
                    IList Docs = DALEG.ExceuteSelectQuery(query3, LoginDTO);
                    if (Docs.Count > 0)
                    {
                        Log.WriteLog(logPath, "RoutingValidation.txt", "\r\n\r\n", false);
                        isvalidationError = true;
                        ArrayList schema = new ArrayList();
                        // Column names come from running the same query through GetTableSchema,
                        // padded to 30 characters so the values line up beneath them.
                        schema = CommonApplication.GetTableSchema(query3, LoginDTO);
                        string schemaString = "";
                        for (int j = 0; j < schema.Count; j++)
                        {
                            schemaString = schemaString + schema[j].ToString().PadRight(30);
                        }
                        // The rule number is its 1-based position in SlNo order; for example, the
                        // third rule logs as '3.' followed by its description.
                        Log.WriteLog(logPath, "RoutingValidation.txt", (i + 1).ToString() + "." + Locks[i].Description + "\r\n\r\n", false);
                        Log.WriteLog(logPath, "RoutingValidation.txt", schemaString + "\r\n", false);
                        // With one column, each result item is a single value written as its own
                        // line, with NULL for a null. With several columns, each item must be an
                        // object array as wide as the schema, or MethodNotAllowedException ends
                        // the import through the outer catch.
                        if (schema.Count == 1)
                        {
                            foreach (var items in Docs)
                            {
                                string itemString = "";
                                if (items != null)
                                {
                                    itemString = itemString + items.ToString().PadRight(30);
                                }
                                else
                                {
                                    itemString = itemString + "NULL";
                                }
                                Log.WriteLog(logPath, "RoutingValidation.txt", itemString, false);
                            }
                        }
                        else
                        {
                            foreach (var data in Docs)
                            {
                                System.Console.WriteLine(data);
                                Object[] Columns = (Object[])data;
                                string rowString = "";
                                if (schema.Count != Columns.Length)
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                }
                                for (int j = 0; j < Columns.Length; j++)
                                {
                                    if (Columns[j] != null)
                                    {
                                        rowString = rowString + Columns[j].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        rowString = rowString + "Null".PadRight(30);
                                    }
                                }
                                Log.WriteLog(logPath, "RoutingValidation.txt", rowString, false);
                            }

                        }
                    }
                }
                // On any validation failure no routings are built. The CSV is copied beside the
                // log, the status row gets IMPORTSTATUS 3 and an end time, and the log folder is
                // mailed. The empty return tells RoutingCsvAsynch to skip its file copy and result
                // mail.
                if (isvalidationError)
                {
                    DALEG.Commit();
                    File.Copy(DestinationPath, logPath + FileName, true);
                    query1 = "UPDATE MIMPORTSTATUS set IMPORTSTATUS=3,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                    DALEventLog = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                    query1 = query1.Replace(":importstatusid", importstatusid.ToString());

                    DALEventLog.ExceuteQuery(query1, LoginDTO, null);
                    DALEventLog.Commit();
                    GenerateMailError(LoginDTO, "Routing validation Failed", (int)ForFrameApplicationCode.MMRoutingImportError, null, logPath, "");
                    return "";

                }


                // This first measurement covers everything from entry to here: the status row,
                // bulk load, resolves and validation.
                stopWatchDumpValidation.Stop();
                long DumpToValidationMilliseconds = stopWatchDumpValidation.ElapsedMilliseconds;

                // Maps text columns to codes. LOCATIONTYPE 'SUBCONTRACT' gives 1 and any other
                // text gives 0; TIMEUOM 'Sec', 'MIN', 'Hours', 'Days' and 'Weeks' give 0 to 4, and
                // anything else gives NULL. Ordering by Id fixes the order in which detail lines
                // are added below.
                query = "SELECT ID AS Id, \r\n" +
                        "       ROUTINGID AS RoutingId, \r\n" +
                        "       VERSION AS RoutingVersion, \r\n" +
                        "       FROMDATE AS FromDate, \r\n" +
                        "       SLNO AS SlNo, \r\n" +
                        "       STAGE AS Stage, \r\n" +
                        "       CASE \r\n" +
                        "         WHEN LOCATIONTYPE = 'SUBCONTRACT' THEN 1 \r\n" +
                        "         ELSE 0 \r\n" +
                        "       END LocationType, \r\n" +
                        "       CASE TIMEUOM \r\n" +
                        "         WHEN 'Sec' THEN 0 \r\n" +
                        "         WHEN 'MIN' THEN 1 \r\n" +
                        "         WHEN 'Hours' THEN 2 \r\n" +
                        "         WHEN 'Days' THEN 3 \r\n" +
                        "         WHEN 'Weeks' THEN 4 \r\n" +
                        "       END AS LeadTimeUom, \r\n" +
                        "       SETUPTIME AS SetupTime, \r\n" +
                        "       CYCLETIME as CycleTime, \r\n" +
                        "       ITEMID AS ItemId, \r\n" +
                        "       ITEMCODE as ItemCode, \r\n" +
                        "       ITEMNAME AS ItemName, \r\n" +
                        "       PROCESSID AS ProcessId, \r\n" +
                        "       PROCESSNAME AS ProcessName,             \r\n" +
                        "       WORKCENTERID AS WorkcenterId, \r\n" +
                        "       PARTYID AS PartyId, \r\n" +
                        "       PARTYBRANCHID AS PartyBranchId, \r\n" +
                        "       OUCURRENCYID AS CurrencyId \r\n" +
                        "       FROM   DUMPROUTING:tableid \r\n" +
                        "        where 1=1  \r\n" +
                        "        order by Id asc\r\n";

                query = CommonFunction.ChangedByNamedParam(query, paramname, paramvalue);

                dataDTOs = DALEG.ExceuteSelectQuery<RoutingDumpImportDTO>(query, LoginDTO);
                // Restarted so that record formation is timed separately from the validation
                // stage.
                stopWatchDumpValidation = Stopwatch.StartNew();
                stopWatchDumpValidation.Start();
                // Keeps one header row per distinct ItemId: the first one in Id order. For
                // example, rows for items A, A, B, A give two routings, A with three detail lines
                // and B with one.
                var UniqueRoutingDumpImportDTOs = dataDTOs
            .GroupBy(Current => new { Current.ItemId })
             .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                for (int i = 0; i < UniqueRoutingDumpImportDTOs.Count; i++)
                {
                    // Collects every row of the current item, in the order of dataDTOs, to become
                    // that routing's detail lines.
                    var dataDTOs1 = dataDTOs.FindAll(DTO =>
                    {
                        return DTO.ItemId == UniqueRoutingDumpImportDTOs[i].ItemId;
                    });
                    var routingdto = new RoutingDTO();
                    routingdto.RoutingId = UniqueRoutingDumpImportDTOs[i].RoutingId;
                    routingdto.RoutingVersion = Convert.ToInt16(UniqueRoutingDumpImportDTOs[i].RoutingVersion);
                    routingdto.RoutingStatus = 1;
                    routingdto.RoutingCode = UniqueRoutingDumpImportDTOs[i].ItemCode;
                    // Names longer than 100 characters are cut to their first 50. A 120-character
                    // name becomes 50 characters, while a 100-character one is kept whole.
                    // ItemName must not be null here.
                    routingdto.RoutingName = UniqueRoutingDumpImportDTOs[i].ItemName.Length > 100 ? UniqueRoutingDumpImportDTOs[i].ItemName.Substring(0, 50) : UniqueRoutingDumpImportDTOs[i].ItemName;
                    routingdto.ItemId = UniqueRoutingDumpImportDTOs[i].ItemId;
                    routingdto.ItemCode = UniqueRoutingDumpImportDTOs[i].ItemCode;
                    routingdto.RoutingIsFlexibleRouting = (int)FrameworkEnumDTO.YesNo.Yes;
                    routingdto.CategoryId = -1;
                    routingdto.SubCategoryId = -1;
                    routingdto.ModelId = -1;
                    routingdto.ProcessId = -1;
                    routingdto.ItemGroupId = -1;
                    routingdto.UpdateorEdit = (int)FrameworkEnumDTO.YesNo.Yes;
                    routingdto.IsBORPost = (int)FrameworkEnumDTO.YesNo.Yes;

                    var rvrsuites = new List<RoutingVersionDTO>();
                    var rvrsuite = new RoutingVersionDTO();
                    // Each routing gets exactly one version, valid from the header row's FromDate
                    // to 31 Dec 9999; FromDate on the item's other rows plays no part.
                    rvrsuite.RoutingVersionFromDate = Convert.ToDateTime(UniqueRoutingDumpImportDTOs[i].FromDate);
                    rvrsuite.RoutingVersionToDate = new DateTime(9999, 12, 31);
                    rvrsuite.ItemId = -1;
                    rvrsuite.SKUId = -1;
                    rvrsuite.NestingPlanId = -1;
                    rvrsuite.IsSKUPosting = (int)FrameworkEnumDTO.YesNo.No;
                    rvrsuite.IsStageOrProcess = 0;
                    rvrsuite.IsLastProcessWIP = (int)FrameworkEnumDTO.YesNo.Yes;
                    var rvrsuitedets = new List<RoutingVersionDetailDTO>();
                    // Adds one detail line per CSV row of the item. Stage fills both stage and
                    // step. SETUPTIME becomes both the fixed and the processing lead time, and
                    // CYCLETIME both the variable and the manufacturing lead time; the other
                    // fields get fixed defaults.
                    for (int j = 0; j < dataDTOs1.Count; j++)
                    {
                        var rvrsuitedet = new RoutingVersionDetailDTO();
                        rvrsuitedet.RoutingVersionDetailSlNo = Convert.ToInt16(dataDTOs1[j].SlNo);
                        rvrsuitedet.RoutingVersionDetailId = 0;
                        rvrsuitedet.RoutingVersionDetailStage = dataDTOs1[j].Stage;
                        rvrsuitedet.RoutingVersionDetailStep = dataDTOs1[j].Stage;
                        rvrsuitedet.RoutingVersionDetailLocationType = Convert.ToByte(dataDTOs1[j].LocationType);
                        rvrsuitedet.ProcessId = dataDTOs1[j].ProcessId;
                        rvrsuitedet.ProcessName = dataDTOs1[j].ProcessName;
                        rvrsuitedet.WorkCenterId = dataDTOs1[j].WorkcenterId;
                        rvrsuitedet.PartyBranchPartyBranchPartyId = dataDTOs1[j].PartyId;
                        rvrsuitedet.PartyBranchId = dataDTOs1[j].PartyBranchId;
                        rvrsuitedet.RoutingVersionDetailLeadTimeUOM = Convert.ToByte(dataDTOs1[j].LeadTimeUom);
                        rvrsuitedet.RoutingVersionDetailPreProcessingLeadTime = 0d;
                        rvrsuitedet.RoutingVersionDetailLeadTimeLotSize = 1d;
                        rvrsuitedet.RoutingVersionDetailFixedLeadTime = Convert.ToDouble(dataDTOs1[j].SetupTime);
                        rvrsuitedet.RoutingVersionDetailVariableLeadTime = Convert.ToDouble(dataDTOs1[j].CycleTime);
                        rvrsuitedet.RoutingVersionDetailPostProcessingLeadTime = 0d;
                        rvrsuitedet.RoutingVersionDetailVariableQuantity = 1d;
                        rvrsuitedet.RoutingVersionDetailProcessingLeadTime = Convert.ToDouble(dataDTOs1[j].SetupTime);
                        rvrsuitedet.RoutingVersionDetailManufacturingLeadTime = Convert.ToDouble(dataDTOs1[j].CycleTime);
                        rvrsuitedet.RoutingVersionDetailRateType = 0;
                        rvrsuitedet.RoutingVersionDetailStandaredRate = 1d;
                        rvrsuitedet.RatePerUOMId = -1;
                        rvrsuitedet.RoutingVersionDetailConversion = 1d;
                        rvrsuitedet.OutputSKUId = 0;
                        rvrsuitedet.RoutingVersionDetailBatchType = 0;
                        rvrsuitedet.LotTypeId = -1;
                        rvrsuitedet.ParameterSetId = -1;
                        rvrsuitedet.RoutingVersionDetailPackDetailsRequired = (int)FrameworkEnumDTO.YesNo.No;
                        rvrsuitedet.RoutingVersionDetailNetWeight = 0d;
                        rvrsuitedet.RoutingVersionDetailSplits = 1;
                        rvrsuitedet.RoutingVersionDetailMinimumSplitDuration = 0d;
                        rvrsuitedet.RoutingVersionDetailPredecessor = "";
                        rvrsuitedet.RejectionPercentage = 0;
                        rvrsuitedet.CurrencyId = dataDTOs1[j].CurrencyId;


                        rvrsuitedets.Add(rvrsuitedet);
                    }
                    rvrsuite.RoutingVersionDetailArray = rvrsuitedets;
                    rvrsuites.Add(rvrsuite);
                    routingdto.RoutingVersionArray = rvrsuites;
                    routingdtos.Add(routingdto);

                }
                stopWatchDumpValidation.Stop();
                long RecordFormationMilliseconds = stopWatchDumpValidation.ElapsedMilliseconds;
                // Timing.txt records the routing count and the two stage durations in
                // milliseconds.
                Log.WriteLog(logPath, "Timing.txt", "Total Document " + routingdtos.Count, false);
                Log.WriteLog(logPath, "Timing.txt", "DumpToValidation " + DumpToValidationMilliseconds.ToString(), false);
                Log.WriteLog(logPath, "Timing.txt", "Record Formation " + RecordFormationMilliseconds.ToString(), false);
                DALEG.Commit();


                // TOTALDOCUMENT is the number of routings, that is distinct items, not CSV rows:
                // 40 rows over 7 items record 7.
                query1 = "UPDATE MIMPORTSTATUS set TOTALDOCUMENT=:totaldocument where IMPORTSTATUSID=:importstatusid";
                DALEventLog = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                query1 = query1.Replace(":totaldocument", routingdtos.Count.ToString());
                query1 = query1.Replace(":importstatusid", importstatusid.ToString());

                DALEventLog.ExceuteQuery(query1, LoginDTO, null);
                DALEventLog.Commit();

                string textlog = "";

                // Each routing is saved on its own. A failure is caught and written to the text
                // log, with the inner message when there is one, and the loop moves on, so one bad
                // routing does not stop the rest.
                for (int i = 0; i < routingdtos.Count; i++)
                {
                    string RoutingCode = routingdtos[i].RoutingCode;
                    try
                    {
                        string SerializeFile = CommonFunction.SerializeJosn(routingdtos[i]);

                        // Lines begin with 'Record  saved for ' or 'Record not saved for ';
                        // RoutingCsvAsynch searches IMPORT.txt for the latter to choose the error
                        // mail.
                        textlog = textlog + "Record  saved for " + RoutingCode + "with " + IManufacturingOrderBLL.RoutingSave(routingdtos[i], LoginDTO) + "\r\n\r\n";



                    }
                    catch (Exception ex)
                    {
                        if (ex.InnerException != null)
                        {
                            textlog = textlog + "Record not saved for " + RoutingCode + " because of " + ex.InnerException.Message + "\r\n\r\n";

                        }
                        else
                        {
                            textlog = textlog + "Record not saved for " + RoutingCode + " because of " + ex.Message + "\r\n\r\n";

                        }

                    }
                    finally
                    {
                        // Runs after every attempt, saved or not, so IMPORTEDDOCUMENT counts
                        // routings processed rather than saved, and the end time moves forward
                        // with each one.
                        query1 = "UPDATE MIMPORTSTATUS set IMPORTEDDOCUMENT=IMPORTEDDOCUMENT+1,IMPORTENDDATEANDTIME=getdate() where IMPORTSTATUSID=:importstatusid";
                        DALEventLog = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                        query1 = query1.Replace(":importstatusid", importstatusid.ToString());
                        CommonApplication.Executequery(query1, LoginDTO);
                        DALEventLog.Commit();


                    }
                }
                // IMPORT.txt is written only after the whole loop, so it does not exist if the run
                // fails earlier.
                CommonFunction.WriteJosnToFile(textlog, logPath + "\\" + "IMPORT.txt");
                return logPath;
            }
            catch (Exception ex)
            {
                // Only DALEG is rolled back; status updates and resolve steps already committed
                // stay in place, and the exception goes on to the caller.
                if (DALEG != null)
                {
                    DALEG.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Cleanup runs on every exit. The scratch table is dropped only when TableId was
                // set, and the inner finally releases the mutex even if the drop throws, so later
                // imports are not left waiting.
                try
                {
                string query1 = "DROP TABLE DUMPROUTING:tableid";
                query1 = query1.Replace(":tableid", TableId);
                if (TableId != "")
                {
                    CommonApplication.Executequery(query1, LoginDTO);
                }
                DALEG = null;
                DALEventLog = null;
                Log = null;
                CommonApplication = null;
                TableId = "";
                importstatusid = 0;
                CommonFunction = null;
                filePath = "";
                logPath = "";
                dataDTOs = null;
                query = "";

                IManufacturingOrderBLL = null;
                }
                finally
                {
                _sessionMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Reads the CSV at FilePath, which has a header row, and copies it into
        /// DUMPROUTING&lt;TableId&gt; with SqlBulkCopy. Each record is reduced to eleven known
        /// columns by matching header names without regard to case.
        /// </summary>
        private void DumpFileToTable(string FilePath, string FileName, LoginDTO LoginDTO, string TableId)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            ApplicationConnection CommonApplication = new ApplicationConnection();
            try
            {
                DataTable datatable = new DataTable();
                string[] headers = null;
                // CsvReader is told the first line holds headers, so GetFieldHeaders returns them
                // and ReadNextRecord starts at the first data line.
                using (LumenWorks.Framework.IO.Csv.CsvReader csv = new LumenWorks.Framework.IO.Csv.CsvReader(new StreamReader(FilePath), true))
                {
                    headers = csv.GetFieldHeaders();
                    int fieldCount = csv.FieldCount;
                    datatable.Columns.Add("ITEMCODE", typeof(string));
                    datatable.Columns.Add("FROMDATE", typeof(string));
                    datatable.Columns.Add("SLNO", typeof(int));
                    datatable.Columns.Add("STAGE", typeof(string));
                    datatable.Columns.Add("LOCATIONTYPE", typeof(string));
                    datatable.Columns.Add("PROCESSNAME", typeof(string));
                    datatable.Columns.Add("WORKCENTERNAME", typeof(string));
                    datatable.Columns.Add("SUBCONTRACTPARTY", typeof(string));
                    datatable.Columns.Add("TIMEUOM", typeof(string));
                    datatable.Columns.Add("SETUPTIME", typeof(Decimal));
                    datatable.Columns.Add("CYCLETIME", typeof(Decimal));



                    // Each field starts as empty text, SlNo as 1 and the times as 0. A missing
                    // column, or an empty SLNO, SETUPTIME or CYCLETIME, keeps that default; a
                    // non-numeric value makes Convert throw and the whole import fails.
                    while (csv.ReadNextRecord())
                    {
                        string ItemCode = "";
                        string FromDate = "";
                        int SlNo = 1;
                        string Stage = "";
                        string LocationType = "";
                        string ProcessName = "";
                        string WorkcenterName = "";
                        string SubcontractParty = "";
                        string TimeUOM = "";
                        Decimal SetupTime = 0;
                        Decimal CycleTime = 0;
                        // Headers are compared in lower case. 'location type', 'process name',
                        // 'workcenter name' and 'subcontract party' are accepted with or without
                        // the space. Columns with other headers are ignored, and if a header
                        // repeats, the later column's value wins.
                        for (int i = 0; i < fieldCount; i++)
                        {

                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                ItemCode = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "fromdate")
                            {
                                FromDate = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "slno")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    SlNo = Convert.ToInt32(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "stage")
                            {
                                Stage = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "location type" || headers[i].ToString().ToLower() == "locationtype")
                            {
                                LocationType = Convert.ToString(csv[i]);
                            }

                            if (headers[i].ToString().ToLower() == "process name" || headers[i].ToString().ToLower() == "processname")
                            {
                                ProcessName = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "workcenter name" || headers[i].ToString().ToLower() == "workcentername")
                            {
                                WorkcenterName = Convert.ToString(csv[i]);
                            }

                            if (headers[i].ToString().ToLower() == "subcontract party" || headers[i].ToString().ToLower() == "subcontractparty")
                            {
                                SubcontractParty = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "timeuom")
                            {
                                TimeUOM = Convert.ToString(csv[i]);
                            }

                            if (headers[i].ToString().ToLower() == "setuptime")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    SetupTime = Convert.ToDecimal(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "cycletime")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    CycleTime = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                            }


                        }
                        // Values are passed in the order the columns were declared above, which
                        // this positional Rows.Add depends on.
                        datatable.Rows.Add(ItemCode, FromDate, SlNo, Stage, LocationType, ProcessName, WorkcenterName, SubcontractParty, TimeUOM, SetupTime, CycleTime);

                    }
                }
            



                // The connection string is built from the login's server settings, so the bulk
                // copy runs on its own connection, outside any DAL session.
                ServerConfigDTO databaseServerDTO = CommonApplication.MakeDBConnection(LoginDTO);
                string connString = CommonApplication.FormConnectionString(databaseServerDTO.ServerIP, databaseServerDTO.DbType, databaseServerDTO.DatabaseName, databaseServerDTO.DatabaseUserId, databaseServerDTO.DatabasePassword, databaseServerDTO.DatabasePort, "");

                string destinationConnectionString = connString;
                // Columns are mapped by name, so only these eleven are written; the scratch
                // table's other columns, such as the ids filled later, are left to their defaults.
                // BatchSize 0 sends all rows in a single batch.
                using (SqlBulkCopy bcp = new SqlBulkCopy(destinationConnectionString))
                {
                    bcp.DestinationTableName = "DUMPROUTING" + TableId;
                    bcp.ColumnMappings.Add("ITEMCODE", "ITEMCODE");
                    bcp.ColumnMappings.Add("FROMDATE", "FROMDATE");
                    bcp.ColumnMappings.Add("SLNO", "SLNO");
                    bcp.ColumnMappings.Add("STAGE", "STAGE");
                    bcp.ColumnMappings.Add("LOCATIONTYPE", "LOCATIONTYPE");
                    bcp.ColumnMappings.Add("PROCESSNAME", "PROCESSNAME");
                    bcp.ColumnMappings.Add("WORKCENTERNAME", "WORKCENTERNAME");
                    bcp.ColumnMappings.Add("SUBCONTRACTPARTY", "SUBCONTRACTPARTY");
                    bcp.ColumnMappings.Add("TIMEUOM", "TIMEUOM");
                    bcp.ColumnMappings.Add("SETUPTIME", "SETUPTIME");
                    bcp.ColumnMappings.Add("CYCLETIME", "CYCLETIME");
                    bcp.BatchSize = 0;
                    bcp.WriteToServer(datatable);
                    bcp.Close();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds the mail text and passes it, with Path and FileName, to GenerateMail. With an
        /// exception, the body holds its message and the full ToString of its inner exception. With
        /// null, as after a failed validation, the body only says validation failed. Any mail
        /// failure is rethrown.
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                string msg = "";
                if (Error != null)
                {
                    msg = "Hi\r\n" + Subject + " error occured\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                    {
                        msg = msg + "Inner Exception: " + Error.InnerException.ToString() + "\r\n\r\n\r\n";
                    }
                }
                else
                {

                    msg = "Hi\r\nValidation Failed\r\n";
                }
                CommonFunction.GenerateMail(LoginDTO, Subject, EventTypeId, null, msg, Path, FileName);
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
        /// Called when the background RoutingCsvAsynch ends, and only writes a log line. Error is
        /// checked before Cancelled, so a reported error always takes precedence.
        /// </summary>
        private void getresultRouting_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Routing Import Cancelled", FrameworkEnumDTO.LogLevel.Info);
                }
                else
                {
                    LoggingDTO.Write("Routing Import  Finsihed>>", FrameworkEnumDTO.LogLevel.Info);
                }
            }
            catch (Exception ex)
            {
                LoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Info);
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
    }
}
