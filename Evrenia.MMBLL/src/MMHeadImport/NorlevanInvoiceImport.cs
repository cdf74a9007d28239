/*
 * Moves transaction data from an external service, called with POST, into the ERP through CSV
 * files, with one pair of methods for each kind of transaction. Each public entry method wraps its
 * worker in an AsyncFunc, attaches the shared completion handler, starts the worker and returns at
 * once, so the caller sees only an acceptance text. Every worker runs the same steps in order:
 * read configuration, find its job by a fixed web service id, read FROMDATE and TODATE for that
 * job, commit, post the range, write the reply as CSV, run Bulk_Import, load the MBULKICE
 * settings, run MMHeadCsvImport and judge the outcome from IMPORT.txt. Workers share no state;
 * each creates its own helpers and opens a fresh data access object for each database stage. A
 * mail reports every outcome, and only a clean import moves MJOBDEFINE.LASTRUNTIME forward.
 */
namespace Evrenia.MMBLL.MMHeadImport
{
    using Evrenia.AccountsDAL.DTO.PartyOU;
    using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
    using Evrenia.FrameworkDAL.DTO.Enum;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.DTO.Logging;
    using TalraVia.DTO.NorlevanApi;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using AsyncFunc;
    using Evrenia.FrameworkDAL.Poco.Job;

    /// <summary>
    /// Pulls transactions from the Norlevan API for a date range stored per job, writes them to a
    /// CSV, runs the ERP bulk import on it, mails the outcome and, on success, records the job's
    /// last run date. Each kind of transaction has a public method that starts the work in the
    /// background and a second method that does it.
    /// </summary>
    public class NorlevanInvoiceImport
    {
        /// <summary>
        /// Not read or written by any method here.
        /// </summary>
        List<PartyOUDTO> PartyOUDTOs = new List<PartyOUDTO>();

        /// <summary>
        /// Function to Sales Import From Norlevan Api POST method
        /// </summary>
        public string SalesImportApiBased(LoginDTO LoginDTO)
        {
            // This logger records only the start of the background call; anything the worker logs
            // or mails happens on its own thread after this method has returned.
            LoggingDTO Logging = new LoggingDTO();

            // Only failures while creating, wiring or starting the wrapper, or while building the
            // reply text, land in this catch; errors inside the import itself never reach it.
            try
            {
                // Runs the import on a background thread and returns at once; the caller only gets
                // the acceptance text, and the result arrives by mail.
                AsyncFunc<LoginDTO, string> SalesWoInsert = new AsyncFunc<LoginDTO, string>(SalesImportApiBasedAsync);
                    // The completion handler only logs; errors from the background work surface
                    // there through e.Error after the import method has already mailed them.
                    SalesWoInsert.Completed += new AsyncFuncCompletedEventHandler<string>(this.getresultCompleted);

                    // The two debug lines bracket InvokeAsync, so a log that shows the first
                    // without the second points at a failure while starting the background call.
                    Logging.Write("Calling Norlevan Sales Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                    // LoginDTO is the worker's only input; from here on the worker's return value
                    // and any exception it throws go only to getresultCompleted.
                    SalesWoInsert.InvokeAsync(LoginDTO);
                    // Written as soon as the call has been started, which can be before the worker
                    // has done any real work.
                    Logging.Write("Called Norlevan Sales Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                // The returned text names the mail address the result goes to; it does not mean
                // the import succeeded.
                return "Request accpeted mail will be sent on completion to:" + LoginDTO.UserPrimaryMailId;
            }
            catch (Exception ex)
            {
                // The exception goes straight back to the caller; no mail is sent for a failure at
                // this stage, because only the worker sends mails.
                throw ex;
            }
        }

        /// <summary>
        /// Does the whole sales import in one pass: read the date range, call the API, write the
        /// CSV, import it twice and mail the result. Throws on any failure after sending an error
        /// mail.
        /// </summary>
        public string SalesImportApiBasedAsync(LoginDTO LoginDTO)
        {
            // Created before the try block so the finally block can always clear it; it carries
            // out the single POST to the service.
            IServiceHandler ServiceHandler = new ServiceHandler();
            // Starts empty and becomes the full endpoint address once the configured base address
            // has the method name appended.
            string name = "";
            // Holds the key read from configuration; it travels inside the request body, not as a
            // separate argument to the service call.
            string authKey = "";
            // Filled only after both dates have been read, so a failed date lookup never reaches
            // the service call.
            NorlevanSaleRequestDTO NorlevanSaleRequest = new NorlevanSaleRequestDTO();
            // This one helper reads configuration, parses JSON, reads IMPORT.txt and sends every
            // mail, including the error mail in the catch block. The LogPath read just below runs
            // before the try block, so a failure in that read is not mailed and goes straight to
            // the async wrapper.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Replaced by the deserialized reply before any of its fields are read.
            NorlevanSaleResponseDTO norlevanSaleResponse = new NorlevanSaleResponseDTO();
            // Stays null until the first data access object is created; the catch block relies on
            // that null to skip Rollback when the failure came earlier, such as in a configuration
            // read.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Becomes true only in the success-mail branch, and together with JobId it decides
            // whether LASTRUNTIME is written.
            bool hasRecords = false;
            // Stays empty unless the service answers with a result of true; after that it holds
            // the per-run folder the CSV is written to.
            string CSVFilepathWithOverWrite = string.Empty;
            // Each Bulk_Import call on this object takes only the CSV file name and returns a
            // string that is passed on to MMHeadCsvImport.
            BulkIceImport objBulkDump = new BulkIceImport();
            // Attachment folder under the configured log path; each CSV is copied there as well as
            // written to its own folder.
            string LogPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
            // MMHeadCsvImport on this object returns the folder whose files, IMPORT.txt among
            // them, describe how the import went.
            MMHeadImportusingDump ObjDumpImport = new MMHeadImportusingDump();
            // Two bulk import ids are used for sales: the first also selects the MBULKICE settings
            // below, the second is only passed to Bulk_Import.
            int BulkiceId = -1500000000;
            // Passed only to the second Bulk_Import call; no MBULKICE settings are read for this
            // id.
            int BulkiceId_FC = -1499999990;
            // Reused for two statements: the MBULKICE settings query and, after a clean import,
            // the LASTRUNTIME update.
            string Sql_Query = string.Empty;
            // Empty until the MBULKICE query runs; after that only SkipOverWrite from its first
            // row is used.
            IList<BulkIceImportDTO> ResultantList = new List<BulkIceImportDTO>();
            // Stays empty until MMHeadCsvImport returns, and is passed to every mail, including
            // the error mail when the failure comes before that call.
            string Filepath = string.Empty;

            // Taken once at the start, so a run that crosses midnight still records the day it
            // began.
            string CurrDatetime = DateTime.Now.ToString("dd-MMM-yyyy");
            // Everything from the configuration reads to the LASTRUNTIME update runs inside this
            // block, so any failure in it is rolled back, mailed and rethrown.
            try
            {
                // The base address comes from configuration on each run; the worker adds its own
                // method name to it below.
                name = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApi");
                // Read from configuration on each run; an empty setting is sent as it is, since
                // nothing here checks it.
                authKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApiAuthKey");
                // Each worker appends a different method name to the same base setting, so all
                // imports go to one service and differ only in the last part of the address.
                name = name + "Get_SalesTransaction";
                // This first data access object serves the job lookup and both date queries, and
                // it is committed right after them.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The job is found by a fixed web service id; each import method uses its own id,
                // and only the first matching job is used.
                IList<Jobdefine> JobdefineList = IGenericLazyLoadingFrameDAL.GetCondition<Jobdefine>("WebService.Id", -1399991671, OperationType.Equal, LoginDTO, 0, 0, null);
                // Both dates are replaced before the request is built; every path that would leave
                // one unset throws first.
                string fromdate = "";
                string todate = "";
                // JobId stays -1 only when no job is found, and that path throws, so whenever the
                // LASTRUNTIME check is reached JobId already holds the job's id.
                int JobId = -1;
                // With no job for this web service id the run stops with an exception before any
                // call to the service.
                if (JobdefineList.Count > 0)
                {
                    // When several jobs share the web service id, the first one returned supplies
                    // both the dates and the id used for the LASTRUNTIME update.
                    JobId = JobdefineList[0].Id;
                    // The date is read as style 126 into varchar(10), which keeps just yyyy-mm-dd,
                    // for example 2024-03-05; that is the form sent to the API.
                    IList LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),FROMDATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1,null);
                    // A job with no row in Z_JOB_VS_RUN_DATE cannot run, because the API call
                    // needs both dates.
                    if (LastRunList.Count > 0)
                    {
                        // Only the first column of the first row is used, turned into text with
                        // ToString.
                        fromdate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Thrown inside the try block, so this method's own catch handles it: the
                        // data access object is rolled back, the error mail goes out with an empty
                        // Filepath, and the exception is rethrown.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for sales Job..Please check..");
                    }
                    // FROMDATE and TODATE come from two separate queries on the same row set; if
                    // several rows exist for a job, each takes the first row returned.
                    LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),TODATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1,null);
                    // The same filter found a row just before, so this branch fails only if that
                    // row is gone by the second query.
                    if (LastRunList.Count > 0)
                    {
                        // As with FROMDATE, only the first row returned is used.
                        todate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Handled like the FROMDATE case: rollback, error mail, rethrow.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for sales Job..Please check..");
                    }
                }
                else
                {
                    // The message names the job kind, so the error mail says which import found no
                    // job.
                    throw new MethodNotAllowedException("Job is not found for Norlevan Sales Import..Please check..");
                }

                // The read of the job and its dates is committed before the API call, so no
                // database work stays open while waiting on the service.
                IGenericLazyLoadingFrameDAL.Commit();
                // authKey, FromDate and ToDate are the only fields set; the rest of the request
                // stays as constructed.
                NorlevanSaleRequest.authKey = authKey;
                // Both dates are passed on as the text read from the table, without parsing.
                NorlevanSaleRequest.FromDate = fromdate;
                NorlevanSaleRequest.ToDate = todate;
                // The endpoint name is the configured base address with the method name appended,
                // so the "NorlevanApi" setting must end with whatever separator the service
                // expects.
                string Result = ServiceHandler.CallThirdPartyNorlevanService(name, "POST", LoginDTO, NorlevanSaleRequest);
                // A null result value would make the ToLower call below throw, which also ends in
                // the catch block with an error mail.
                norlevanSaleResponse = commonFunctionFrameDAL.JsonDeserializerString<NorlevanSaleResponseDTO>(Result);
                // Only a result of "true" in any letter case leads on to the CSV and the import;
                // any other value goes to "No Data Found", which is thrown and so sends the error
                // mail through the catch block.
                if (norlevanSaleResponse.result.ToLower() == "true")
                {
                        // Each run writes into its own new folder under LogPath/Norlevan, so the
                        // Exists check only matters if the Guid folder somehow already exists.
                        CSVFilepathWithOverWrite = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/Norlevan/" + System.Guid.NewGuid().ToString() + "/";
                        // Directory.CreateDirectory also creates any missing parent folders, so
                        // the Norlevan folder under LogPath need not exist before the first run.
                        if (!Directory.Exists(CSVFilepathWithOverWrite))
                        {
                            Directory.CreateDirectory(CSVFilepathWithOverWrite);
                        }
                        // The whole CSV is built in memory before anything is written, so the file
                        // appears at once with all its rows.
                        StringBuilder sb = new StringBuilder();
                        // The header names must match the bulk import template for this job, in
                        // the same order as the values written per row.
                        sb = new StringBuilder();

                        // The header text is fixed here; renaming a field in the response type
                        // does not change it.
                        string strLineValue = "ouCode,number,wo_Date,billType,slNo,customerName,project,centreName,subCentreName,subCategory,patientCount,testCount,itemCode,itemName,paymentMode,gross_Amount,";

                        // The header ends in balance with no trailing comma, so it names 22
                        // columns, while each data row, ending in a comma, splits into 22 values
                        // plus an empty 23rd field.
                        strLineValue = strLineValue + "discount,refund,cancelled,received_Amount,net_Amount,balance\r\n";

                        // When result is true but the transaction list is empty, the file holds
                        // only this header line and still goes through both bulk imports and the
                        // outcome check.
                        sb.Append(strLineValue);

                        // One CSV row per transaction, with the columns in the same order as the
                        // header above; the bulk import template for this job depends on that
                        // order.
                        for (int j = 0; j <= norlevanSaleResponse.load_Sales_Transactions.Count - 1; j++)
                        {
                            // Convert.ToString turns a null value into an empty string, so a
                            // missing plain field leaves an empty slot instead of throwing.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].ouCode)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].number)).Append(",");
                            // The date is copied as the service delivered it, without parsing or
                            // reformatting.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].wo_Date)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].billType)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].slNo)).Append(",");
                            // Customer name, project and item name are always wrapped in double
                            // quotes here, whether or not they hold a comma, so a comma inside
                            // them stays within one field.
                            sb.Append(Convert.ToString("\"" + norlevanSaleResponse.load_Sales_Transactions[j].customerName + "\"")).Append(",");
                            sb.Append(Convert.ToString("\"" + norlevanSaleResponse.load_Sales_Transactions[j].project + "\"")).Append(",");
                            // centreName, subCentreName and subCategory are written bare; in this
                            // file only customerName, project and itemName are quoted.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].centreName)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].subCentreName)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].subCategory)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].patientCount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].testCount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].itemCode)).Append(",");
                            // Quoted in the same way as customerName, so a null item name also
                            // becomes an empty quoted field.
                            sb.Append(Convert.ToString("\"" + norlevanSaleResponse.load_Sales_Transactions[j].itemName + "\"")).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].paymentMode)).Append(",");
                            // The amount columns from gross_Amount to balance are written in the
                            // same order as the header names them.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].gross_Amount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].discount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].refund)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].cancelled)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].received_Amount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].net_Amount)).Append(",");
                            // Every value, the last one included, is followed by a comma, so each
                            // data row ends with a separator after the balance column.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_Sales_Transactions[j].balance)).Append(",");

                            // AppendLine adds Environment.NewLine, which is "\r\n" on .NET
                            // Framework under Windows, matching the header's line ending.
                            sb.AppendLine();
                            string s = sb.ToString();
                        }
                        // Guid.ToString gives 36 characters, so each file name is 45 characters
                        // long: the Guid followed by the 9 characters of Final.csv.
                        string file = Guid.NewGuid().ToString() + "Final.csv";

                        // The file name is a new Guid plus "Final.csv" inside a folder that is
                        // itself named by a new Guid, so two runs never write to the same file.
                        File.WriteAllText(CSVFilepathWithOverWrite + "\\" + file, sb.ToString());
                        // The copy in the attachment folder gets the same file name, and
                        // Bulk_Import receives only that name, not the full path; File.Copy throws
                        // if a file of that name is already there.
                        File.Copy(CSVFilepathWithOverWrite + "\\" + file, LogPath + "\\" + file);
                        // The same CSV is imported twice, once under each bulk import id, and both
                        // results are handed on to MMHeadCsvImport.
                        string CSVFilepathWithOverWrite_Header = objBulkDump.Bulk_Import(1, BulkiceId, file, "", "", "", "", LoginDTO);
                        // The second call gets the same file name with the other id; its return
                        // string becomes the second argument of MMHeadCsvImport.
                        string CSVFilepathWithOverWrite_Header_FC = objBulkDump.Bulk_Import(1, BulkiceId_FC, file, "", "", "", "", LoginDTO);

                        // A fresh data access object is opened here because the one used to read
                        // the job dates was already committed.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // The comma join returns one row per MBULKICEDETAIL row for this id; when
                        // there are several, only the first is used below.
                        Sql_Query = @" SELECT A.BULKICEID as  BulkIceId,
           A.BULKICECODE as BulkIceCode,
           A.BULKICENAME as BulkIceName,
           A.NUMBEROFFILES as NumberOfFiles,
           A.TOTYPE as ToType,
           A.CUSTOMPROCEDURENAME as CustomeProcedure,
           B.FILETEMPLATE as FileTemplate,
           B.TEMPTABLENAME as TempTableName,
           A.SKIPOVERWRITE as SkipOverWrite,
           A.APPROVALDURINGIMPORT as ApprovalDuringImport 
    FROM   MBULKICE A,
           MBULKICEDETAIL B
    WHERE  1 = 1
           AND A.BULKICEID = B.BULKICEID
           and a.BULKICEID= :bulkiceid";
                        // The id is put straight into the SQL text in place of ":bulkiceid"; it is
                        // a fixed integer, so the text stays a plain number.
                        Sql_Query = Sql_Query.Replace(":bulkiceid", BulkiceId.ToString());
                        // The query runs after both Bulk_Import calls, so the settings are read
                        // only after the file has been handed to the bulk import.
                        ResultantList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BulkIceImportDTO>(Sql_Query, LoginDTO,-1,-1,null);

                        // Without at least one MBULKICE row joined to MBULKICEDETAIL for this id
                        // there is no SkipOverWrite setting to pass on, so the run stops with an
                        // exception.
                        if (ResultantList.Count == 0)
                        {
                            // Bulk_Import has already run for both ids when this is thrown; the
                            // catch block rolls back only the data access object held in this
                            // method.
                            throw new MethodNotAllowedException("There is no data found in BulkIce..Pl check..");
                        }

                        // MMHeadCsvImport returns a folder; the outcome of the import is read from
                        // the files written there.
                        Filepath = ObjDumpImport.MMHeadCsvImport(CSVFilepathWithOverWrite_Header, CSVFilepathWithOverWrite_Header_FC, ResultantList[0].SkipOverWrite, 1, -2100000000, CSVFilepathWithOverWrite_Header, LoginDTO, 0);

                        // Starts as null and is filled on the next line from the folder
                        // MMHeadCsvImport returned.
                        string[] files = null;
                        // Directory.GetFiles lists only the files directly in the folder, so an
                        // IMPORT.txt in a subfolder is not seen; a missing folder throws and ends
                        // in the error mail.
                        files = Directory.GetFiles(Filepath);
                        // The == comparison is ordinal and case-sensitive, so a file named
                        // import.txt leaves this false and leads to the "report missing" error
                        // mail.
                        bool ImportFileFound = false;
                        int ErrorCount = 0;
                        foreach (string result_file in files)
                        {
                            // Only the file named exactly "IMPORT.txt" decides success; the loop
                            // stops at the first match, so ErrorCount is at most 1.
                            if (Path.GetFileName(result_file) == "IMPORT.txt")
                            {
                                // The whole report is read into one string before it is searched.
                                string Head = commonFunctionFrameDAL.GetStringFromFile(result_file);
                                // The text "Record not saved for " anywhere in IMPORT.txt marks
                                // the whole run as failed, even if other records were saved.
                                if (Head.Contains("Record not saved for "))
                                {
                                    ErrorCount++;
                                }
                                // Set even when the failure text is present, so the three-way
                                // branch below can tell a failed import from a missing report.
                                ImportFileFound = true;
                                break;
                            }
                        }

                        // Three outcomes: no IMPORT.txt, IMPORT.txt with a failure line, or
                        // IMPORT.txt without one; only the last sends the success mail and lets
                        // LASTRUNTIME be updated.
                        if (!ImportFileFound)
                        {
                            // Mail template ids differ by outcome: the same id is used for every
                            // error mail and another for the success mail, in all import methods
                            // of this class.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Sales Invoice Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        else if (ErrorCount == 0)
                        {
                            // This success branch is the only place hasRecords is set, so both
                            // error branches leave LASTRUNTIME alone.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Sales Invoice Import Success  ", -1399999268, null, "Hi\r\nPFA", Filepath, "");
                            // With hasRecords true and JobId already set, the update block after
                            // this if statement will run.
                            hasRecords = true;
                        }
                        else
                        {
                            // A report with failures raises no exception; after this mail the
                            // method still commits, skips the update and returns "Processed..".
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Sales Invoice Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }

                        // This commit closes the data access object that ran the settings query;
                        // the mails above do not depend on it.
                        IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // A result other than true creates no folder and no file, so nothing is
                    // written under LogPath for it.
                    throw new MethodNotAllowedException("No Data Found");
                }


                // LASTRUNTIME moves forward only after a clean import, so a failed or partial run
                // leaves the job's last run date as it was.
                if (JobId != -1 && hasRecords)
                {
                    // A third data access object, separate from the one that ran the settings
                    // query and was just committed.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // The date goes inside quotes in the SQL text as dd-MMM-yyyy, taken from the
                    // local clock when the method started; for example 05-Mar-2024 gives
                    // LASTRUNTIME='05-Mar-2024'.
                    Sql_Query = @"Update MJOBDEFINE set LASTRUNTIME=':lastruntime' where JOBID=:jobid";
                    // The format MMM uses the current culture's abbreviated month name, so the
                    // text placed here follows the culture of the process.
                    Sql_Query = Sql_Query.Replace(":lastruntime", CurrDatetime);
                    // JobId is written as a plain integer; a job id of 42, for example, gives
                    // WHERE JOBID=42.
                    Sql_Query = Sql_Query.Replace(":jobid", JobId.ToString());
                    // If this update fails, the catch block rolls back this third object and sends
                    // an error mail, although the success mail has already gone out.
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql_Query, LoginDTO, null);
                    // LASTRUNTIME is committed only here; neither the earlier commits nor the
                    // success mail write it.
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                // The text reaches only the completion handler, which logs a fixed message rather
                // than this value.
                return "Processed..";
            }
            catch (Exception ex)
            {
                // The data access object is null only if the failure happened before it was
                // created; otherwise the latest one opened is rolled back, which may be a fresh
                // one with no pending work.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Rollback undoes only work pending on the latest data access object; the
                    // earlier ones were already committed.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }

                // The error mail carries the exception and whatever result folder was known;
                // Filepath is still empty if the failure came before MMHeadCsvImport.
                commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Sales Invoice Import Error ", -1399999267, ex, "", Filepath, "");

                // The exception is rethrown after the mail, so the async wrapper's completion
                // handler sees it in e.Error and logs it as fatal.
                throw ex;
            }
            finally
            {
                // Clearing the locals ends their use in this call; nothing is disposed here.
                ServiceHandler = null;
                // name is set back to empty rather than null, unlike most of the other references
                // cleared here.
                name = "";
                NorlevanSaleRequest = null;
                commonFunctionFrameDAL = null;
                norlevanSaleResponse = null;
                // finally runs after the catch block, so the Rollback there has already used this
                // reference before it is cleared.
                IGenericLazyLoadingFrameDAL = null;
                Sql_Query = null;
                ResultantList = null;
            }
        }

        /// <summary>
        /// Function to Purchase Invoice Import From Norlevan Api POST method
        /// </summary>
        public string PurchaseInvoiceImportApiBased(LoginDTO LoginDTO)
        {
            // Used only for the two debug writes around the start of the purchase invoice worker.
            LoggingDTO Logging = new LoggingDTO();

            // As in the sales entry point, only failures in starting the wrapper reach this catch;
            // the worker reports its own errors by mail.
            try
            {
                // The wrapper variable keeps the name SalesWoInsert but runs the purchase invoice
                // worker.
                AsyncFunc<LoginDTO, string> SalesWoInsert = new AsyncFunc<LoginDTO, string>(PurchaseInvoiceImportApiBasedAsync);
                    // The shared handler writes the same log text for every import kind, so its
                    // entries do not say which import ended.
                    SalesWoInsert.Completed += new AsyncFuncCompletedEventHandler<string>(this.getresultCompleted);

                    // Logged at debug level, so the message appears only when that level is
                    // enabled.
                    Logging.Write("Calling Norlevan Purchase Invoice Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                    // From this call on, the purchase invoice worker runs apart from the caller's
                    // request.
                    SalesWoInsert.InvokeAsync(LoginDTO);
                    // This line can be written before the worker has done anything.
                    Logging.Write("Called Norlevan Purchase Invoice Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                // Every entry point returns this same text; the mail address comes from the login
                // that started the run.
                return "Request accpeted mail will be sent on completion to:" + LoginDTO.UserPrimaryMailId;
            }
            catch (Exception ex)
            {
                // Rethrown to the caller without a mail, since mails come only from the worker.
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the sales import, for purchase invoices, with one bulk import id and no
        /// second file.
        /// </summary>
        public string PurchaseInvoiceImportApiBasedAsync(LoginDTO LoginDTO)
        {
            // Created before the try block so the finally block can always clear it.
            IServiceHandler ServiceHandler = new ServiceHandler();
            string name = "";
            string authKey = "";
            // The same request type is reused by most of the later workers, since they send the
            // same three fields.
            NorlevanPurchaseInvoiceRequestDTO NorlevanPurchaseInvoiceRequest = new NorlevanPurchaseInvoiceRequestDTO();
            // Used for configuration, JSON parsing, reading IMPORT.txt and every mail, including
            // the one in the catch block.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Replaced by the deserialized reply before any field is read.
            NorlevanPurchaseInvoiceResponseDTO norlevanPurchaseInvoiceResponse = new NorlevanPurchaseInvoiceResponseDTO();
            // Stays null until the first data access object exists, which lets the catch block
            // skip Rollback for early failures.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Set only on the success-mail branch; it gates the LASTRUNTIME update.
            bool hasRecords = false;
            string CSVFilepathWithOverWrite = string.Empty;
            // Its Bulk_Import is called once in this worker.
            BulkIceImport objBulkDump = new BulkIceImport();
            string LogPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
            // Returns the result folder that holds IMPORT.txt.
            MMHeadImportusingDump ObjDumpImport = new MMHeadImportusingDump();
            // Bulk import id for purchase invoices; it is used both for Bulk_Import and to read
            // SkipOverWrite.
            int BulkiceId = -1499999998;
            // Reused for the MBULKICE settings query and the LASTRUNTIME update.
            string Sql_Query = string.Empty;
            IList<BulkIceImportDTO> ResultantList = new List<BulkIceImportDTO>();
            // Empty until MMHeadCsvImport returns; the error mail carries whatever value it holds
            // at the time of failure.
            string Filepath = string.Empty;

            // Taken before any work, so the stored date is the day the run began even if the
            // import ends after midnight.
            string CurrDatetime = DateTime.Now.ToString("dd-MMM-yyyy");
            // Every failure from here to the update is rolled back, mailed and rethrown by the
            // catch below.
            try
            {
                name = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApi");
                authKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApiAuthKey");
                // The method name for purchase invoices is added to the shared base address.
                name = name + "Get_PurchaseTransaction";
                // Opened for the job lookup and the two date queries, and committed before the
                // service call.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Web service id that picks the purchase invoice job.
                IList<Jobdefine> JobdefineList = IGenericLazyLoadingFrameDAL.GetCondition<Jobdefine>("WebService.Id", -1399991669, OperationType.Equal, LoginDTO, 0, 0, null);
                string fromdate = "";
                string todate = "";
                // JobId is -1 only on the path that throws, so the update check later always sees
                // a real id.
                int JobId = -1;
                if (JobdefineList.Count > 0)
                {
                    // With several jobs on this web service id, the first one returned supplies
                    // the dates and the id to update.
                    JobId = JobdefineList[0].Id;
                    // Style 126 trimmed to ten characters gives the yyyy-mm-dd text sent as
                    // FromDate.
                    IList LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),FROMDATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1,null);
                    if (LastRunList.Count > 0)
                    {
                        // Only the first column of the first row is used.
                        fromdate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Caught by this method's own catch, which rolls back, sends the error
                        // mail with an empty Filepath and rethrows.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Purchase Invoice Job..Please check..");
                    }
                    // A second query on the same filter reads TODATE; both dates come from the
                    // first row each query returns.
                    LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),TODATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1,null);
                    if (LastRunList.Count > 0)
                    {
                        todate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Reached only if the row found for FROMDATE is gone by this second query.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Purchase Invoice Job..Please check..");
                    }
                }
                else
                {
                    // No job means no service call and no file; the error mail names the purchase
                    // invoice job.
                    throw new MethodNotAllowedException("Job is not found for Norlevan Purchase Invoice Import..Please check..");
                }
                // Committed before the POST, so no database work is held open while waiting for
                // the service.
                IGenericLazyLoadingFrameDAL.Commit();
                NorlevanPurchaseInvoiceRequest.authKey = authKey;
                NorlevanPurchaseInvoiceRequest.FromDate = fromdate;
                NorlevanPurchaseInvoiceRequest.ToDate = todate;
                // The address is the base setting plus Get_PurchaseTransaction; any failure in the
                // call ends in the error mail.
                string Result = ServiceHandler.CallThirdPartyNorlevanService(name, "POST", LoginDTO, NorlevanPurchaseInvoiceRequest);
                // A null result value would make the ToLower check below throw and end in the
                // error mail.
                norlevanPurchaseInvoiceResponse = commonFunctionFrameDAL.JsonDeserializerString<NorlevanPurchaseInvoiceResponseDTO>(Result);
                // Any result other than "true" is treated as no data and mailed as an error.
                if (norlevanPurchaseInvoiceResponse.result.ToLower() == "true")
                {
                        // A new Guid folder per run keeps each CSV apart from earlier runs.
                        CSVFilepathWithOverWrite = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/Norlevan/" + System.Guid.NewGuid().ToString() + "/";
                        if (!Directory.Exists(CSVFilepathWithOverWrite))
                        {
                            // Creates any missing parent folders as well.
                            Directory.CreateDirectory(CSVFilepathWithOverWrite);
                        }
                        // The CSV is assembled in memory and written in one step after the loop.
                        StringBuilder sb = new StringBuilder();
                        sb = new StringBuilder();

                        // slNo comes first and customerName second here, unlike the sales layout,
                        // which begins with ouCode.
                        string strLineValue = "slNo,customerName,ouCode,date,number,refNo,refDate,partyRefnumber,partyrefdate,materialId,materialName,department,qty,productRate,totalAmount,";

                        // The header has 24 names and no trailing comma, while each row gives 24
                        // values plus an empty 25th field because of its trailing comma.
                        strLineValue = strLineValue + "center,subCenter,subCategory,gst,igst,cgst,sgst,maker,checker\r\n";

                        // With an empty transaction list the file holds only this header and still
                        // goes to the bulk import.
                        sb.Append(strLineValue);
                        // The loop runs Count times; a null list would throw on Count and end in
                        // the error mail.
                        for (int j = 0; j <= norlevanPurchaseInvoiceResponse.load_Purchase_Transactions.Count - 1; j++)
                        {
                            // Convert.ToString writes a null slNo as an empty field.
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].slNo)).Append(",");
                            // Customer name is quoted only when it holds a comma; a null name
                            // throws here and ends the run with an error mail.
                            if (norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].customerName.Contains(","))
                            {
                                // For example a customer name North, Unit 2 is written as that
                                // text inside double quotes, so its comma stays within one field.
                                sb.Append("\"" + Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].customerName) + "\"").Append(",");
                            }
                            else
                            {
                                // A name without a comma is written bare, so an empty name gives
                                // an empty field.
                                sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].customerName)).Append(",");
                            }

                            // Plain fields from ouCode onward are written in the header's order
                            // without quoting.
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].ouCode)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].date)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].number)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].refNo)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].refDate)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].partyRefnumber)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].partyRefDate)).Append(",");
                            // materialId is written bare, just before the material name that gets
                            // the comma check.
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].materialId)).Append(",");
                            // Material name follows the same rule: quoted only if it contains a
                            // comma, and it must not be null.
                            if (norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].materialName.Contains(","))
                            {
                                // Wrapped in quotes as one field, for example Gauze, Sterile
                                // becomes that text in quotes.
                                sb.Append("\"" + Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].materialName) + "\"").Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].materialName)).Append(",");
                            }
                            // department is written bare; only customerName, materialName, maker
                            // and checker get the comma check in this file.
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].department)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].qty)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].productRate)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].totalAmount)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].center)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].subCenter)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].subCategory)).Append(",");
                            // The four tax fields gst, igst, cgst and sgst follow in the same
                            // order as the header.
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].gst)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].igst)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].cgst)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].sgst)).Append(",");
                            // Maker and checker may be missing, so null becomes an empty field
                            // before the comma check that would otherwise throw.
                            if(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].maker==null)
                            {
                                // Changes the item in the response object itself; the object
                                // belongs to this run only.
                                norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].maker = "";
                            }
                            if (norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].checker == null)
                            {
                                // After both defaults the two fields are never null, so the
                                // Contains calls below cannot throw.
                                norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].checker = "";
                            }
                            // Quoting only on a comma means a value holding a double quote or a
                            // line break is written as it is.
                            if (norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].maker.Contains(","))
                            {
                                // A maker value with a comma is wrapped in quotes so it stays one
                                // field.
                                sb.Append(Convert.ToString("\"" + norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].maker + "\"")).Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].maker)).Append(",");
                            }
                            // The checker field gets the same test as maker and is the last value
                            // in the row.
                            if (norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].checker.Contains(","))

                            {
                                sb.Append(Convert.ToString("\"" + norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].checker + "\"")).Append(",");
                            }
                            else
                            {
                                // Followed by a comma like every other value, which gives the row
                                // its empty trailing field.
                                sb.Append(Convert.ToString(norlevanPurchaseInvoiceResponse.load_Purchase_Transactions[j].checker)).Append(",");
                            }

                            // Ends the row; the next item starts on a new line in the same
                            // builder.
                            sb.AppendLine();
                            string s = sb.ToString();
                        }
                        // Guid plus Final.csv, 45 characters in all, unique for each run.
                        string file = Guid.NewGuid().ToString() + "Final.csv";

                        // File.WriteAllText without an encoding argument writes UTF-8 with no byte
                        // order mark.
                        File.WriteAllText(CSVFilepathWithOverWrite + "\\" + file, sb.ToString());
                        // LogPath already ends in /AttachmentFolder/, so the joined target has a
                        // slash and a backslash before the name, which Windows path handling reads
                        // as one separator.
                        File.Copy(CSVFilepathWithOverWrite + "\\" + file, LogPath + "\\" + file);
                        // Only one Bulk_Import here, so MMHeadCsvImport gets an empty string for
                        // the second file.
                        string CSVFilepathWithOverWrite_Header = objBulkDump.Bulk_Import(1, BulkiceId, file, "", "", "", "", LoginDTO);

                        // A fresh data access object, because the first one was committed before
                        // the service call.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // The same settings query as in the other workers, filtered by this
                        // worker's id.
                        Sql_Query = @" SELECT A.BULKICEID as  BulkIceId,
           A.BULKICECODE as BulkIceCode,
           A.BULKICENAME as BulkIceName,
           A.NUMBEROFFILES as NumberOfFiles,
           A.TOTYPE as ToType,
           A.CUSTOMPROCEDURENAME as CustomeProcedure,
           B.FILETEMPLATE as FileTemplate,
           B.TEMPTABLENAME as TempTableName,
           A.SKIPOVERWRITE as SkipOverWrite,
           A.APPROVALDURINGIMPORT as ApprovalDuringImport 
    FROM   MBULKICE A,
           MBULKICEDETAIL B
    WHERE  1 = 1
           AND A.BULKICEID = B.BULKICEID
           and a.BULKICEID= :bulkiceid";
                        // The id is a fixed negative integer, so the replaced text is a plain
                        // number with its minus sign.
                        Sql_Query = Sql_Query.Replace(":bulkiceid", BulkiceId.ToString());
                        // Only SkipOverWrite from the first returned row is used afterwards.
                        ResultantList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BulkIceImportDTO>(Sql_Query, LoginDTO,-1,-1,null);

                        // Without settings for this id the run stops; Bulk_Import has already been
                        // called by this point.
                        if (ResultantList.Count == 0)
                        {
                            throw new MethodNotAllowedException("There is no data found in BulkIce..Pl check..");
                        }

                        // The second argument is empty because purchase invoices have a single
                        // file.
                        Filepath = ObjDumpImport.MMHeadCsvImport(CSVFilepathWithOverWrite_Header, "", ResultantList[0].SkipOverWrite, 1, -2100000000, CSVFilepathWithOverWrite_Header, LoginDTO, 0);

                        // Filled on the next line from the result folder.
                        string[] files = null;
                        // Only files directly in the folder are listed; a missing folder throws
                        // and ends in the error mail.
                        files = Directory.GetFiles(Filepath);
                        bool ImportFileFound = false;
                        int ErrorCount = 0;
                        // The loop stops at the first exact match, so at most one report is read.
                        foreach (string result_file in files)
                        {
                            // The name match is exact and case-sensitive.
                            if (Path.GetFileName(result_file) == "IMPORT.txt")
                            {
                                // The report is read whole into one string.
                                string Head = commonFunctionFrameDAL.GetStringFromFile(result_file);
                                // Any failure line in IMPORT.txt marks the whole import as failed
                                // and keeps the job's last run date unchanged.
                                if (Head.Contains("Record not saved for "))
                                {
                                    ErrorCount++;
                                }
                                // Marks the report as found whether or not it contains the failure
                                // text.
                                ImportFileFound = true;
                                break;
                            }
                        }

                        // No report in the folder counts as a failure, and no exception is raised
                        // for it.
                        if (!ImportFileFound)
                        {
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Purchase Invoice Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        else if (ErrorCount == 0)
                        {
                            // The success mail is the only path that allows the LASTRUNTIME
                            // update.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Purchase Invoice Import Success  ", -1399999268, null, "Hi\r\nPFA", Filepath, "");
                            hasRecords = true;
                        }
                        else
                        {
                            // A report with failures is mailed as an error, but the method still
                            // returns "Processed..".
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Purchase Invoice Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }

                        // Commits the data access object that ran the settings query.
                        IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // Caught below like any other failure: rollback, error mail, rethrow.
                    throw new MethodNotAllowedException("No Data Found");
                }

                // LASTRUNTIME moves only after a clean import.
                if (JobId != -1 && hasRecords)
                {
                    // A separate data access object is used just for the update.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql_Query = @"Update MJOBDEFINE set LASTRUNTIME=':lastruntime' where JOBID=:jobid";
                    // The date text is placed inside the quotes of the SQL statement.
                    Sql_Query = Sql_Query.Replace(":lastruntime", CurrDatetime);
                    // The job id is placed as a bare number in the WHERE clause.
                    Sql_Query = Sql_Query.Replace(":jobid", JobId.ToString());
                    // Runs only after the success mail; a failure here still leads to the error
                    // mail.
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql_Query, LoginDTO, null);
                    // Commits the LASTRUNTIME change.
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                // Returned to the completion handler only.
                return "Processed..";
            }
            catch (Exception ex)
            {
                // Null only when the failure came before the first data access object was created.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Undoes only the work pending on the latest data access object.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // The error mail gets the exception and whatever Filepath was known.
                commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Purchase Invoice Import Error ", -1399999267, ex, "", Filepath, "");

                // The rethrown exception reaches the completion handler, which logs its message as
                // fatal.
                throw ex;
            }
            finally
            {

                // Clearing these references disposes nothing.
                ServiceHandler = null;
                name = "";
                NorlevanPurchaseInvoiceRequest = null;
                commonFunctionFrameDAL = null;
                norlevanPurchaseInvoiceResponse = null;
                IGenericLazyLoadingFrameDAL = null;
                Sql_Query = null;
                ResultantList = null;
            }
        }

        /// <summary>
        /// Function to GRN Import From Norlevan Api POST method
        /// </summary>
        public string GrnImportApiBased(LoginDTO LoginDTO)
        {
            // Used only for the two debug writes around the start of the GRN worker.
            LoggingDTO Logging = new LoggingDTO();

            // Only failures in starting the background call reach this catch.
            try
            {
                // The wrapper variable keeps the name SalesWoInsert but runs the GRN worker.
                AsyncFunc<LoginDTO, string> SalesWoInsert = new AsyncFunc<LoginDTO, string>(GrnImportApiBasedAsynch);
                    // The same shared handler as every other import.
                    SalesWoInsert.Completed += new AsyncFuncCompletedEventHandler<string>(this.getresultCompleted);

                    // Debug-level line before the worker is started.
                    Logging.Write("Calling Norlevan GRN Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                    // The GRN worker runs apart from the caller from here on.
                    SalesWoInsert.InvokeAsync(LoginDTO);
                    // Can be written before the worker has done anything.
                    Logging.Write("Called Norlevan GRN Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                // The same acceptance text as the other entry points.
                return "Request accpeted mail will be sent on completion to:" + LoginDTO.UserPrimaryMailId;
            }
            catch (Exception ex)
            {
                // Rethrown without a mail.
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the purchase invoice import, for goods receipts, reusing the purchase
        /// invoice request type for the date range.
        /// </summary>
        public string GrnImportApiBasedAsynch(LoginDTO LoginDTO)
        {
            // Created before try so the finally block can clear it.
            IServiceHandler ServiceHandler = new ServiceHandler();
            string name = "";
            string authKey = "";
            // The GRN endpoint takes the same authKey, FromDate and ToDate fields, so the purchase
            // invoice request type is reused.
            NorlevanPurchaseInvoiceRequestDTO norlevanPurchaseInvoiceRequest = new NorlevanPurchaseInvoiceRequestDTO();
            // The one helper for configuration, JSON, the report file and all mails.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Replaced by the deserialized reply before use.
            NorlevanGRNResponseDTO norlevanGrnResponse = new NorlevanGRNResponseDTO();
            // Null until the first data access object exists; the catch block checks this before
            // Rollback.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Set only by the success mail branch.
            bool hasRecords = false;
            string CSVFilepathWithOverWrite = string.Empty;
            // Its Bulk_Import runs once here.
            BulkIceImport objBulkDump = new BulkIceImport();
            string LogPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
            // Provides the result folder through MMHeadCsvImport.
            MMHeadImportusingDump ObjDumpImport = new MMHeadImportusingDump();
            // Bulk import id for goods receipts.
            int BulkiceId = -1499999992;
            // Reused for the settings query and the update.
            string Sql_Query = string.Empty;
            IList<BulkIceImportDTO> ResultantList = new List<BulkIceImportDTO>();
            // Empty until MMHeadCsvImport returns.
            string Filepath = string.Empty;

            // Fixed at the start of the run; MMM follows the current culture's month names.
            string CurrDatetime = DateTime.Now.ToString("dd-MMM-yyyy");
            try
            {
                name = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApi");
                authKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApiAuthKey");
                // The GRN method name is added to the shared base address.
                name = name + "Get_GRN_Details";
                // Used for the job lookup and both date queries.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Web service id that picks the GRN job.
                IList<Jobdefine> JobdefineList = IGenericLazyLoadingFrameDAL.GetCondition<Jobdefine>("WebService.Id", -1399991667, OperationType.Equal, LoginDTO, 0, 0, null);
                string fromdate = "";
                string todate = "";
                // Reaches the update check only with a real job id, since the no-job path throws.
                int JobId = -1;
                if (JobdefineList.Count > 0)
                {
                    // The first job returned for this web service id is used.
                    JobId = JobdefineList[0].Id;
                    // Reads FROMDATE as yyyy-mm-dd text.
                    IList LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),FROMDATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1,null);
                    if (LastRunList.Count > 0)
                    {
                        fromdate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Caught by the catch below, which mails and rethrows.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Grn Job..Please check..");
                    }
                    // Reads TODATE with the same filter; the first row is used.
                    LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),TODATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        todate = LastRunList[0].ToString();
                    }
                    else
                    {
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Grn Job..Please check..");
                    }
                }
                else
                {
                    // No job stops the run before the service call.
                    throw new MethodNotAllowedException("Job is not found for Norlevan Grn Import..Please check..");
                }
                // Committed before the POST so nothing stays open during the call.
                IGenericLazyLoadingFrameDAL.Commit();
                norlevanPurchaseInvoiceRequest.authKey = authKey;
                norlevanPurchaseInvoiceRequest.FromDate = fromdate;
                norlevanPurchaseInvoiceRequest.ToDate = todate;
                // The request type here is the purchase invoice one, filled with the same three
                // fields.
                string Result = ServiceHandler.CallThirdPartyNorlevanService(name, "POST", LoginDTO, norlevanPurchaseInvoiceRequest);
                // A null result value would make the check below throw and end in the error mail.
                norlevanGrnResponse = commonFunctionFrameDAL.JsonDeserializerString<NorlevanGRNResponseDTO>(Result);
                // Only a result of true in any letter case goes on to the CSV.
                if (norlevanGrnResponse.result.ToLower() == "true")
                {
                        // Each run writes into a new Guid folder.
                        CSVFilepathWithOverWrite = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/Norlevan/" + System.Guid.NewGuid().ToString() + "/";
                        if (!Directory.Exists(CSVFilepathWithOverWrite))
                        {
                            // Parent folders are created as needed.
                            Directory.CreateDirectory(CSVFilepathWithOverWrite);
                        }
                        StringBuilder sb = new StringBuilder();
                        // The whole file is built in memory before it is written.
                        sb = new StringBuilder();

                        // Same columns as the purchase invoice CSV, so the GRN template must
                        // accept this layout.
                        string strLineValue = "slNo,customerName,ouCode,date,number,refNo,refDate,partyRefnumber,partyrefdate,materialId,materialName,department,qty,productRate,totalAmount,";

                        // 24 header names; each row adds a trailing comma and so has an empty 25th
                        // field.
                        strLineValue = strLineValue + "center,subCenter,subCategory,gst,igst,cgst,sgst,maker,checker\r\n";

                        // An empty list still produces a header-only file that goes to the bulk
                        // import.
                        sb.Append(strLineValue);
                        // A null list would throw on Count and end in the error mail.
                        for (int j = 0; j <= norlevanGrnResponse.load_GRN_Data.Count - 1; j++)
                        {
                            // A null slNo becomes an empty field through Convert.ToString.
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].slNo)).Append(",");
                            // Customer and material names must not be null here; only maker and
                            // checker get an empty default below.
                            if (norlevanGrnResponse.load_GRN_Data[j].customerName.Contains(","))
                            {
                                // A name holding a comma is wrapped in quotes so it stays one
                                // field.
                                sb.Append("\"" + Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].customerName) + "\"").Append(",");
                            }
                            else
                            {
                                // Written bare when it holds no comma.
                                sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].customerName)).Append(",");
                            }

                            // ouCode and the fields after it are written bare, in the header's
                            // order.
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].ouCode)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].date)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].number)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].refNo)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].refDate)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].partyRefnumber)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].partyRefDate)).Append(",");
                            // materialId precedes the quoted-if-needed material name.
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].materialId)).Append(",");
                            if (norlevanGrnResponse.load_GRN_Data[j].materialName.Contains(","))
                            {
                                // A material name with a comma is wrapped in quotes.
                                sb.Append("\"" + Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].materialName) + "\"").Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].materialName)).Append(",");
                            }
                            // department gets no comma check in this file.
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].department)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].qty)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].productRate)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].totalAmount)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].center)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].subCenter)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].subCategory)).Append(",");
                            // Tax fields follow in the header's order.
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].gst)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].igst)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].cgst)).Append(",");
                            sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].sgst)).Append(",");
                            // Null maker or checker becomes an empty field so the comma check
                            // below does not throw.
                            if (norlevanGrnResponse.load_GRN_Data[j].maker == null)
                            {
                                // Sets the field on the response item, which exists only for this
                                // run.
                                norlevanGrnResponse.load_GRN_Data[j].maker = "";
                            }
                            if (norlevanGrnResponse.load_GRN_Data[j].checker == null)
                            {
                                // With both defaults set, the Contains calls below cannot throw.
                                norlevanGrnResponse.load_GRN_Data[j].checker = "";
                            }
                            if (norlevanGrnResponse.load_GRN_Data[j].maker.Contains(","))
                            {
                                // Quoted only if the maker value holds a comma.
                                sb.Append(Convert.ToString("\"" + norlevanGrnResponse.load_GRN_Data[j].maker + "\"")).Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].maker)).Append(",");
                            }
                            if (norlevanGrnResponse.load_GRN_Data[j].checker.Contains(","))

                            {
                                // The last value in the row, followed by the usual trailing comma.
                                sb.Append(Convert.ToString("\"" + norlevanGrnResponse.load_GRN_Data[j].checker + "\"")).Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanGrnResponse.load_GRN_Data[j].checker)).Append(",");
                            }

                            // Ends the row.
                            sb.AppendLine();
                            string s = sb.ToString();
                        }
                        // A new Guid file name for each run.
                        string file = Guid.NewGuid().ToString() + "Final.csv";

                        // Written as UTF-8 without a byte order mark, the default of
                        // File.WriteAllText.
                        File.WriteAllText(CSVFilepathWithOverWrite + "\\" + file, sb.ToString());
                        // Copied under the same name into the attachment folder.
                        File.Copy(CSVFilepathWithOverWrite + "\\" + file, LogPath + "\\" + file);
                        // The single Bulk_Import call for goods receipts; its result is passed
                        // twice to MMHeadCsvImport.
                        string CSVFilepathWithOverWrite_Header = objBulkDump.Bulk_Import(1, BulkiceId, file, "", "", "", "", LoginDTO);

                        // A fresh data access object for the settings query.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // The same settings query, filtered by the GRN id.
                        Sql_Query = @" SELECT A.BULKICEID as  BulkIceId,
           A.BULKICECODE as BulkIceCode,
           A.BULKICENAME as BulkIceName,
           A.NUMBEROFFILES as NumberOfFiles,
           A.TOTYPE as ToType,
           A.CUSTOMPROCEDURENAME as CustomeProcedure,
           B.FILETEMPLATE as FileTemplate,
           B.TEMPTABLENAME as TempTableName,
           A.SKIPOVERWRITE as SkipOverWrite,
           A.APPROVALDURINGIMPORT as ApprovalDuringImport 
    FROM   MBULKICE A,
           MBULKICEDETAIL B
    WHERE  1 = 1
           AND A.BULKICEID = B.BULKICEID
           and a.BULKICEID= :bulkiceid";
                        // The fixed id replaces the placeholder as plain text.
                        Sql_Query = Sql_Query.Replace(":bulkiceid", BulkiceId.ToString());
                        // Only the first row's SkipOverWrite is used.
                        ResultantList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BulkIceImportDTO>(Sql_Query, LoginDTO, -1, -1, null);

                        // No settings row stops the run after Bulk_Import has already been called.
                        if (ResultantList.Count == 0)
                        {
                            throw new MethodNotAllowedException("There is no data found in BulkIce..Pl check..");
                        }

                        // A single file is imported, so the second argument is empty.
                        Filepath = ObjDumpImport.MMHeadCsvImport(CSVFilepathWithOverWrite_Header, "", ResultantList[0].SkipOverWrite, 1, -2100000000, CSVFilepathWithOverWrite_Header, LoginDTO, 0);

                        string[] files = null;
                        // Lists only the top-level files of the result folder.
                        files = Directory.GetFiles(Filepath);
                        bool ImportFileFound = false;
                        int ErrorCount = 0;
                        // Stops at the first file named exactly IMPORT.txt.
                        foreach (string result_file in files)
                        {
                            if (Path.GetFileName(result_file) == "IMPORT.txt")
                            {
                                // Reads the whole report into one string.
                                string Head = commonFunctionFrameDAL.GetStringFromFile(result_file);
                                // One failure line is enough to mark the run as failed.
                                if (Head.Contains("Record not saved for "))
                                {
                                    ErrorCount++;
                                }
                                // Set whether or not the report contains failures.
                                ImportFileFound = true;
                                break;
                            }
                        }

                        // A missing report is mailed as an error without raising an exception.
                        if (!ImportFileFound)
                        {
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan GRN Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        else if (ErrorCount == 0)
                        {
                            // Only this branch lets LASTRUNTIME move.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan GRN Import Success  ", -1399999268, null, "Hi\r\nPFA", Filepath, "");
                            hasRecords = true;
                        }
                        else
                        {
                            // The run still returns "Processed.." after this error mail.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan GRN Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        // Commits the settings query's data access object.
                        IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // Handled by the catch below.
                    throw new MethodNotAllowedException("No Data Found");
                }

                // The job's last run date is updated only after a clean import.
                if (JobId != -1 && hasRecords)
                {
                    // A separate data access object for the update.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql_Query = @"Update MJOBDEFINE set LASTRUNTIME=':lastruntime' where JOBID=:jobid";
                    // The date text goes inside the SQL quotes.
                    Sql_Query = Sql_Query.Replace(":lastruntime", CurrDatetime);
                    // The job id goes in as a bare number.
                    Sql_Query = Sql_Query.Replace(":jobid", JobId.ToString());
                    // A failure here ends in the error mail after the success mail has already
                    // gone out.
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql_Query, LoginDTO, null);
                    // Commits LASTRUNTIME.
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                // Returned to the completion handler only.
                return "Processed..";
            }
            catch (Exception ex)
            {
                // Null only for failures before the first data access object existed.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Rolls back only the latest data access object.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // The error mail carries the exception and any known result folder.
                commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan GRN Import Error ", -1399999267, ex, "", Filepath, "");

                // The completion handler logs the rethrown exception as fatal.
                throw ex;
            }
            finally
            {

                // These assignments only clear the locals; nothing is disposed.
                ServiceHandler = null;
                name = "";
                norlevanPurchaseInvoiceRequest = null;
                commonFunctionFrameDAL = null;
                norlevanGrnResponse = null;
                IGenericLazyLoadingFrameDAL = null;
                Sql_Query = null;
                ResultantList = null;
            }
        }

        /// <summary>
        /// Function to PurchaseOrder Import From Norlevan Api POST method
        /// </summary>
        public string PurchaseOrderImportApiBased(LoginDTO LoginDTO)
        {
            // Used only for the debug writes around starting the purchase order worker.
            LoggingDTO Logging = new LoggingDTO();

            // Only failures in starting the call reach this catch.
            try
            {
                // The variable keeps the name SalesWoInsert but wraps the purchase order worker.
                AsyncFunc<LoginDTO, string> SalesWoInsert = new AsyncFunc<LoginDTO, string>(PurchaseOrderImportApiBasedAsynch);
                    // Shared completion handler for all imports.
                    SalesWoInsert.Completed += new AsyncFuncCompletedEventHandler<string>(this.getresultCompleted);

                    // Debug-level line before the start.
                    Logging.Write("Calling Norlevan Purchase Order Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                    // The purchase order worker runs apart from the caller from here on.
                    SalesWoInsert.InvokeAsync(LoginDTO);
                    // Can be logged before the worker has started any work.
                    Logging.Write("Called Norlevan Purchase Order Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                // The same acceptance text as every entry point.
                return "Request accpeted mail will be sent on completion to:" + LoginDTO.UserPrimaryMailId;
            }
            catch (Exception ex)
            {
                // Rethrown to the caller with no mail.
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the GRN import, for purchase orders.
        /// </summary>
        public string PurchaseOrderImportApiBasedAsynch(LoginDTO LoginDTO)
        {
            // Created before try for the finally block.
            IServiceHandler ServiceHandler = new ServiceHandler();
            string name = "";
            string authKey = "";
            // The purchase invoice request type carries the three fields for this call too.
            NorlevanPurchaseInvoiceRequestDTO norlevanPurchaseInvoiceRequest = new NorlevanPurchaseInvoiceRequestDTO();
            // Serves configuration, JSON, the report file and every mail.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Replaced by the deserialized reply before any field is read.
            NorlevanPurchaseOrderResponseDTO norlevanPurchaseOrderResponse = new NorlevanPurchaseOrderResponseDTO();
            // Null until the first data access object is created.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Set only on the success mail path.
            bool hasRecords = false;
            string CSVFilepathWithOverWrite = string.Empty;
            // Its Bulk_Import runs once here.
            BulkIceImport objBulkDump = new BulkIceImport();
            string LogPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
            // Returns the result folder.
            MMHeadImportusingDump ObjDumpImport = new MMHeadImportusingDump();
            // Bulk import id for purchase orders.
            int BulkiceId = -1499999994;
            // Reused for the settings query and the update.
            string Sql_Query = string.Empty;
            IList<BulkIceImportDTO> ResultantList = new List<BulkIceImportDTO>();
            // Empty until MMHeadCsvImport returns.
            string Filepath = string.Empty;

            // MMM follows the current culture's month names, so the stored text depends on the
            // process culture.
            string CurrDatetime = DateTime.Now.ToString("dd-MMM-yyyy");
            try
            {
                name = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApi");
                authKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApiAuthKey");
                // The purchase order method name is added to the base address.
                name = name + "Get_PO_Details";
                // Opened for the job lookup and date queries.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Web service id that picks the purchase order job.
                IList<Jobdefine> JobdefineList = IGenericLazyLoadingFrameDAL.GetCondition<Jobdefine>("WebService.Id", -1399991666, OperationType.Equal, LoginDTO, 0, 0, null);
                string fromdate = "";
                string todate = "";
                // The no-job path throws, so -1 never reaches the update check.
                int JobId = -1;
                if (JobdefineList.Count > 0)
                {
                    // Uses the first job returned.
                    JobId = JobdefineList[0].Id;
                    // FROMDATE read as yyyy-mm-dd text.
                    IList LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),FROMDATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        fromdate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Caught below: rollback, error mail, rethrow.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Purchase Order Job..Please check..");
                    }
                    // TODATE read from the first row of the same filter.
                    LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),TODATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        todate = LastRunList[0].ToString();
                    }
                    else
                    {
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Purchase Order Job..Please check..");
                    }
                }
                else
                {
                    // Stops the run before any service call.
                    throw new MethodNotAllowedException("Job is not found for Norlevan Purchase Order Import..Please check..");
                }
                // Committed before the POST.
                IGenericLazyLoadingFrameDAL.Commit();
                norlevanPurchaseInvoiceRequest.authKey = authKey;
                norlevanPurchaseInvoiceRequest.FromDate = fromdate;
                norlevanPurchaseInvoiceRequest.ToDate = todate;
                // Any failure in the call ends in the error mail.
                string Result = ServiceHandler.CallThirdPartyNorlevanService(name, "POST", LoginDTO, norlevanPurchaseInvoiceRequest);
                // A null result value would make the check below throw.
                norlevanPurchaseOrderResponse = commonFunctionFrameDAL.JsonDeserializerString<NorlevanPurchaseOrderResponseDTO>(Result);
                // A result of true in any case leads on to the CSV.
                if (norlevanPurchaseOrderResponse.result.ToLower() == "true")
                {
                        // A new Guid folder for each run.
                        CSVFilepathWithOverWrite = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/Norlevan/" + System.Guid.NewGuid().ToString() + "/";
                        if (!Directory.Exists(CSVFilepathWithOverWrite))
                        {
                            // Parent folders are created too.
                            Directory.CreateDirectory(CSVFilepathWithOverWrite);
                        }
                        StringBuilder sb = new StringBuilder();
                        // The CSV is kept in memory until the loop ends.
                        sb = new StringBuilder();

                        // Same column layout as purchase invoices and goods receipts.
                        string strLineValue = "slNo,customerName,ouCode,date,number,refNo,refDate,partyRefnumber,partyrefdate,materialId,materialName,department,qty,productRate,totalAmount,";

                        // 24 header names with no trailing comma; rows end in a comma and so carry
                        // an empty 25th field.
                        strLineValue = strLineValue + "center,subCenter,subCategory,gst,igst,cgst,sgst,maker,checker\r\n";

                        // A header-only file is produced when the list is empty.
                        sb.Append(strLineValue);
                        // A null list would throw on Count.
                        for (int j = 0; j <= norlevanPurchaseOrderResponse.load_PO_Data.Count - 1; j++)
                        {
                            // Null slNo gives an empty field.
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].slNo)).Append(",");
                            // Customer and material names are quoted only when they contain a
                            // comma, and must not be null.
                            if (norlevanPurchaseOrderResponse.load_PO_Data[j].customerName.Contains(","))
                            {
                                // Wrapped in quotes when it holds a comma.
                                sb.Append("\"" + Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].customerName) + "\"").Append(",");
                            }
                            else
                            {
                                // Written bare otherwise.
                                sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].customerName)).Append(",");
                            }

                            // Plain fields follow in the header's order.
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].ouCode)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].date)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].number)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].refNo)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].refDate)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].partyRefnumber)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].partyRefDate)).Append(",");
                            // materialId comes right before the material name.
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].materialId)).Append(",");
                            if (norlevanPurchaseOrderResponse.load_PO_Data[j].materialName.Contains(","))
                            {
                                // Quoted when the material name holds a comma.
                                sb.Append("\"" + Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].materialName) + "\"").Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].materialName)).Append(",");
                            }
                            // department is written bare with no comma check.
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].department)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].qty)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].productRate)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].totalAmount)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].center)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].subCenter)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].subCategory)).Append(",");
                            // Tax fields in the header's order.
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].gst)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].igst)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].cgst)).Append(",");
                            sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].sgst)).Append(",");
                            // Null maker or checker becomes empty before the comma check.
                            if (norlevanPurchaseOrderResponse.load_PO_Data[j].maker == null)
                            {
                                // Sets the empty default on this run's response item.
                                norlevanPurchaseOrderResponse.load_PO_Data[j].maker = "";
                            }
                            if (norlevanPurchaseOrderResponse.load_PO_Data[j].checker == null)
                            {
                                // With both defaults, the Contains calls below cannot throw.
                                norlevanPurchaseOrderResponse.load_PO_Data[j].checker = "";
                            }
                            if (norlevanPurchaseOrderResponse.load_PO_Data[j].maker.Contains(","))
                            {
                                // A maker with a comma is quoted.
                                sb.Append(Convert.ToString("\"" + norlevanPurchaseOrderResponse.load_PO_Data[j].maker + "\"")).Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].maker)).Append(",");
                            }
                            if (norlevanPurchaseOrderResponse.load_PO_Data[j].checker.Contains(","))

                            {
                                // The last field of the row.
                                sb.Append(Convert.ToString("\"" + norlevanPurchaseOrderResponse.load_PO_Data[j].checker + "\"")).Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanPurchaseOrderResponse.load_PO_Data[j].checker)).Append(",");
                            }

                            // Ends the row.
                            sb.AppendLine();
                            string s = sb.ToString();
                        }
                        // New Guid file name.
                        string file = Guid.NewGuid().ToString() + "Final.csv";

                        // UTF-8 without a byte order mark by default.
                        File.WriteAllText(CSVFilepathWithOverWrite + "\\" + file, sb.ToString());
                        // Copied to the attachment folder under the same name.
                        File.Copy(CSVFilepathWithOverWrite + "\\" + file, LogPath + "\\" + file);
                        // The single bulk import call for purchase orders.
                        string CSVFilepathWithOverWrite_Header = objBulkDump.Bulk_Import(1, BulkiceId, file, "", "", "", "", LoginDTO);

                        // A fresh data access object for the settings query.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Filtered by the purchase order id.
                        Sql_Query = @" SELECT A.BULKICEID as  BulkIceId,
           A.BULKICECODE as BulkIceCode,
           A.BULKICENAME as BulkIceName,
           A.NUMBEROFFILES as NumberOfFiles,
           A.TOTYPE as ToType,
           A.CUSTOMPROCEDURENAME as CustomeProcedure,
           B.FILETEMPLATE as FileTemplate,
           B.TEMPTABLENAME as TempTableName,
           A.SKIPOVERWRITE as SkipOverWrite,
           A.APPROVALDURINGIMPORT as ApprovalDuringImport 
    FROM   MBULKICE A,
           MBULKICEDETAIL B
    WHERE  1 = 1
           AND A.BULKICEID = B.BULKICEID
           and a.BULKICEID= :bulkiceid";
                        // The id replaces the placeholder as plain text.
                        Sql_Query = Sql_Query.Replace(":bulkiceid", BulkiceId.ToString());
                        // Only the first row's SkipOverWrite is used.
                        ResultantList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BulkIceImportDTO>(Sql_Query, LoginDTO, -1, -1, null);

                        // No settings stops the run after Bulk_Import has run.
                        if (ResultantList.Count == 0)
                        {
                            throw new MethodNotAllowedException("There is no data found in BulkIce..Pl check..");
                        }

                        // A single file is imported, so the second argument is empty.
                        Filepath = ObjDumpImport.MMHeadCsvImport(CSVFilepathWithOverWrite_Header, "", ResultantList[0].SkipOverWrite, 1, -2100000000, CSVFilepathWithOverWrite_Header, LoginDTO, 0);

                        string[] files = null;
                        // Only top-level files are listed.
                        files = Directory.GetFiles(Filepath);
                        bool ImportFileFound = false;
                        int ErrorCount = 0;
                        // The loop stops at the first exact IMPORT.txt.
                        foreach (string result_file in files)
                        {
                            if (Path.GetFileName(result_file) == "IMPORT.txt")
                            {
                                // Reads the whole report.
                                string Head = commonFunctionFrameDAL.GetStringFromFile(result_file);
                                // One failure line fails the whole run.
                                if (Head.Contains("Record not saved for "))
                                {
                                    ErrorCount++;
                                }
                                // Set whether or not failures were found.
                                ImportFileFound = true;
                                break;
                            }
                        }

                        // A missing report gives an error mail but no exception.
                        if (!ImportFileFound)
                        {
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Purchase Order Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        else if (ErrorCount == 0)
                        {
                            // The only branch that allows the LASTRUNTIME update.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Purchase Order Import Success  ", -1399999268, null, "Hi\r\nPFA", Filepath, "");
                            hasRecords = true;
                        }
                        else
                        {
                            // The method still returns "Processed.." after this.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Purchase Order Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        // Commits the settings query's data access object.
                        IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // Handled by the catch below.
                    throw new MethodNotAllowedException("No Data Found");
                }

                // The job's last run date is updated only after a clean import.
                if (JobId != -1 && hasRecords)
                {
                    // A separate data access object for the update.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql_Query = @"Update MJOBDEFINE set LASTRUNTIME=':lastruntime' where JOBID=:jobid";
                    // Date text inside the SQL quotes.
                    Sql_Query = Sql_Query.Replace(":lastruntime", CurrDatetime);
                    // Job id as a bare number.
                    Sql_Query = Sql_Query.Replace(":jobid", JobId.ToString());
                    // A failure here comes after the success mail.
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql_Query, LoginDTO, null);
                    // Commits LASTRUNTIME.
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                // Seen only by the completion handler.
                return "Processed..";
            }
            catch (Exception ex)
            {
                // Null only for very early failures.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Rolls back the latest data access object only.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // Mails the exception with any known result folder.
                commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Purchase Order Import Error ", -1399999267, ex, "", Filepath, "");

                // Reaches the completion handler's error log.
                throw ex;
            }
            finally
            {

                // Only clears the locals.
                ServiceHandler = null;
                name = "";
                norlevanPurchaseInvoiceRequest = null;
                commonFunctionFrameDAL = null;
                norlevanPurchaseOrderResponse = null;
                IGenericLazyLoadingFrameDAL = null;
                Sql_Query = null;
                ResultantList = null;
            }
        }

        /// <summary>
        /// Function to Work Order Import From Norlevan Api POST method
        /// </summary>
        public string WorkOrderImportApiBased(LoginDTO LoginDTO)
        {
            // Used only around starting the work order worker.
            LoggingDTO Logging = new LoggingDTO();

            // Only start-up failures reach this catch.
            try
            {
                // The variable keeps the name SalesWoInsert but wraps the work order worker.
                AsyncFunc<LoginDTO, string> SalesWoInsert = new AsyncFunc<LoginDTO, string>(WorkOrderImportApiBasedAsynch);
                    // Shared completion handler.
                    SalesWoInsert.Completed += new AsyncFuncCompletedEventHandler<string>(this.getresultCompleted);

                    // Debug-level line before the start.
                    Logging.Write("Calling Norlevan Work Order Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                    // The work order worker runs apart from the caller from here on.
                    SalesWoInsert.InvokeAsync(LoginDTO);
                    // Can appear before the worker has begun.
                    Logging.Write("Called Norlevan Work Order Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                // Same acceptance text as the others.
                return "Request accpeted mail will be sent on completion to:" + LoginDTO.UserPrimaryMailId;
            }
            catch (Exception ex)
            {
                // Rethrown without a mail.
                throw ex;
            }
        }

        /// <summary>
        /// Same flow for work orders, with extra cleaning of material name and department.
        /// </summary>
        public string WorkOrderImportApiBasedAsynch(LoginDTO LoginDTO)
        {
            // Created before try for the finally block.
            IServiceHandler ServiceHandler = new ServiceHandler();
            string name = "";
            string authKey = "";
            // The purchase invoice request type carries the three fields here too.
            NorlevanPurchaseInvoiceRequestDTO norlevanPurchaseInvoiceRequest = new NorlevanPurchaseInvoiceRequestDTO();
            // Serves configuration, JSON, the report and every mail.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Replaced by the deserialized reply before use.
            NorlevanWorkOrderResponseDTO norlevanWorkOrderResponse = new NorlevanWorkOrderResponseDTO();
            // Null until the first data access object is created.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Set only on the success mail path.
            bool hasRecords = false;
            string CSVFilepathWithOverWrite = string.Empty;
            // Its Bulk_Import runs once.
            BulkIceImport objBulkDump = new BulkIceImport();
            string LogPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
            // Returns the result folder.
            MMHeadImportusingDump ObjDumpImport = new MMHeadImportusingDump();
            // Bulk import id for work orders.
            int BulkiceId = -1499999984;
            // Reused for the settings query and the update.
            string Sql_Query = string.Empty;
            IList<BulkIceImportDTO> ResultantList = new List<BulkIceImportDTO>();
            // Empty until MMHeadCsvImport returns.
            string Filepath = string.Empty;

            // MMM depends on the current culture.
            string CurrDatetime = DateTime.Now.ToString("dd-MMM-yyyy");
            try
            {
                name = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApi");
                authKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApiAuthKey");
                // The work order method name is added to the base address.
                name = name + "Get_WO_Details";
                // Opened for the job lookup and date queries.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Web service id that picks the work order job.
                IList<Jobdefine> JobdefineList = IGenericLazyLoadingFrameDAL.GetCondition<Jobdefine>("WebService.Id", -1399991661, OperationType.Equal, LoginDTO, 0, 0, null);
                string fromdate = "";
                string todate = "";
                // Never -1 at the update check, since the no-job path throws.
                int JobId = -1;
                if (JobdefineList.Count > 0)
                {
                    // Uses the first job returned.
                    JobId = JobdefineList[0].Id;
                    // FROMDATE as yyyy-mm-dd text.
                    IList LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),FROMDATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        fromdate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Caught below: rollback, error mail, rethrow.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Work Order Job..Please check..");
                    }
                    // TODATE from the first row.
                    LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),TODATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        todate = LastRunList[0].ToString();
                    }
                    else
                    {
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Work Order Job..Please check..");
                    }
                }
                else
                {
                    // Stops before the service call.
                    throw new MethodNotAllowedException("Job is not found for Norlevan Work Order Import..Please check..");
                }

                // Committed before the POST.
                IGenericLazyLoadingFrameDAL.Commit();
                norlevanPurchaseInvoiceRequest.authKey = authKey;
                norlevanPurchaseInvoiceRequest.FromDate = fromdate;
                norlevanPurchaseInvoiceRequest.ToDate = todate;
                // Failures in the call end in the error mail.
                string Result = ServiceHandler.CallThirdPartyNorlevanService(name, "POST", LoginDTO, norlevanPurchaseInvoiceRequest);
                // A null result value would make the check below throw.
                norlevanWorkOrderResponse = commonFunctionFrameDAL.JsonDeserializerString<NorlevanWorkOrderResponseDTO>(Result);
                // Only a result of true in any case continues.
                if (norlevanWorkOrderResponse.result.ToLower() == "true")
                {
                        // A new Guid folder per run.
                        CSVFilepathWithOverWrite = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/Norlevan/" + System.Guid.NewGuid().ToString() + "/";
                        if (!Directory.Exists(CSVFilepathWithOverWrite))
                        {
                            // Parent folders are created as needed.
                            Directory.CreateDirectory(CSVFilepathWithOverWrite);
                        }
                        StringBuilder sb = new StringBuilder();
                        // The CSV is held in memory until written.
                        sb = new StringBuilder();

                        // Column order differs from the purchase files: customerName comes after
                        // number here, and the rows below follow this order.
                        string strLineValue = "slNo,ouCode,date,number,customerName,refNo,refDate,partyRefnumber,partyrefdate,materialId,materialName,department,qty,productRate,totalAmount,";

                        // 24 names and no trailing comma; rows have an empty 25th field from their
                        // trailing comma.
                        strLineValue = strLineValue + "center,subCenter,subCategory,gst,igst,cgst,sgst,maker,checker\r\n";

                        // An empty list still gives a header-only file.
                        sb.Append(strLineValue);

                        // A null list would throw on Count.
                        for (int j = 0; j <= norlevanWorkOrderResponse.load_WO_Data.Count - 1; j++)
                        {
                            // slNo, ouCode, date and number come first, matching the header.
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].slNo)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].ouCode)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].date)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].number)).Append(",");
                            // customerName sits in fifth place in this file and must not be null.
                            if (norlevanWorkOrderResponse.load_WO_Data[j].customerName.Contains(","))
                            {
                                // Quoted when it holds a comma.
                                sb.Append("\"" + Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].customerName) + "\"").Append(",");
                            }
                            else
                            {
                                // Bare otherwise.
                                sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].customerName)).Append(",");
                            }

                            // refNo through materialId are written bare in the header's order.
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].refNo)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].refDate)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].partyRefnumber)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].partyRefDate)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].materialId)).Append(",");
                            // A missing material name is written as an empty field instead of
                            // failing.
                            if (norlevanWorkOrderResponse.load_WO_Data[j].materialName != null)
                            {
                                // Carriage returns and line feeds are removed so the name cannot
                                // split a CSV row; once both are gone the "\r\n" replace finds
                                // nothing.
                                norlevanWorkOrderResponse.load_WO_Data[j].materialName = norlevanWorkOrderResponse.load_WO_Data[j].materialName.Replace("\r", "");
                                norlevanWorkOrderResponse.load_WO_Data[j].materialName = norlevanWorkOrderResponse.load_WO_Data[j].materialName.Replace("\n", "");
                                norlevanWorkOrderResponse.load_WO_Data[j].materialName = norlevanWorkOrderResponse.load_WO_Data[j].materialName.Replace("\r\n", "");
                                // Double quotes are removed, so wrapping the name in quotes below
                                // cannot be broken by a quote inside it.
                                norlevanWorkOrderResponse.load_WO_Data[j].materialName = norlevanWorkOrderResponse.load_WO_Data[j].materialName.Replace("\"", "");
                                // For example a name made of A, a line break, then B and a quoted
                                // x ends up as AB x after the replaces and is written bare, since
                                // it holds no comma.
                                if (norlevanWorkOrderResponse.load_WO_Data[j].materialName.Contains(","))
                                {
                                    // A cleaned name with a comma is wrapped in quotes.
                                    sb.Append("\"" + Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].materialName) + "\"").Append(",");
                                }
                                else
                                {
                                    // A cleaned name without a comma is written as it is.
                                    sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].materialName)).Append(",");
                                }
                            }
                            else
                            {
                                // Writes an empty field, so the row keeps the same number of
                                // columns as when a name is present.
                                sb.Append(Convert.ToString("")).Append(",");
                            }
                            // Department is quoted when it holds a comma; unlike material name it
                            // gets no null check.
                            if (norlevanWorkOrderResponse.load_WO_Data[j].department.Contains(","))
                            {
                                // Wrapped in quotes when the department holds a comma.
                                sb.Append("\"" + Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].department) + "\"").Append(",");
                            }
                            else
                            {
                                // Written bare otherwise.
                                sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].department)).Append(",");
                            }
                            // qty through sgst follow in the header's order.
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].qty)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].productRate)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].totalAmount)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].center)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].subCenter)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].subCategory)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].gst)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].igst)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].cgst)).Append(",");
                            sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].sgst)).Append(",");
                            // Null maker or checker becomes an empty field before the comma check.
                            if (norlevanWorkOrderResponse.load_WO_Data[j].maker == null)
                            {
                                // Sets the default on this run's response item.
                                norlevanWorkOrderResponse.load_WO_Data[j].maker = "";
                            }
                            if (norlevanWorkOrderResponse.load_WO_Data[j].checker == null)
                            {
                                // With both defaults, the Contains calls below cannot throw.
                                norlevanWorkOrderResponse.load_WO_Data[j].checker = "";
                            }
                            if (norlevanWorkOrderResponse.load_WO_Data[j].maker.Contains(","))
                            {
                                // Quoted when the maker value holds a comma.
                                sb.Append(Convert.ToString("\"" + norlevanWorkOrderResponse.load_WO_Data[j].maker + "\"")).Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].maker)).Append(",");
                            }
                            if (norlevanWorkOrderResponse.load_WO_Data[j].checker.Contains(","))

                            {
                                // Last field of the row.
                                sb.Append(Convert.ToString("\"" + norlevanWorkOrderResponse.load_WO_Data[j].checker + "\"")).Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(norlevanWorkOrderResponse.load_WO_Data[j].checker)).Append(",");
                            }

                            // Ends the row.
                            sb.AppendLine();
                            string s = sb.ToString();
                        }
                        // New Guid file name.
                        string file = Guid.NewGuid().ToString() + "Final.csv";

                        // UTF-8 without a byte order mark by default.
                        File.WriteAllText(CSVFilepathWithOverWrite + "\\" + file, sb.ToString());
                        // Copied to the attachment folder under the same name.
                        File.Copy(CSVFilepathWithOverWrite + "\\" + file, LogPath + "\\" + file);
                        // The single bulk import call for work orders.
                        string CSVFilepathWithOverWrite_Header = objBulkDump.Bulk_Import(1, BulkiceId, file, "", "", "", "", LoginDTO);

                        // A fresh data access object for the settings query.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Filtered by the work order id.
                        Sql_Query = @" SELECT A.BULKICEID as  BulkIceId,
           A.BULKICECODE as BulkIceCode,
           A.BULKICENAME as BulkIceName,
           A.NUMBEROFFILES as NumberOfFiles,
           A.TOTYPE as ToType,
           A.CUSTOMPROCEDURENAME as CustomeProcedure,
           B.FILETEMPLATE as FileTemplate,
           B.TEMPTABLENAME as TempTableName,
           A.SKIPOVERWRITE as SkipOverWrite,
           A.APPROVALDURINGIMPORT as ApprovalDuringImport 
    FROM   MBULKICE A,
           MBULKICEDETAIL B
    WHERE  1 = 1
           AND A.BULKICEID = B.BULKICEID
           and a.BULKICEID= :bulkiceid";
                        // The id replaces the placeholder as plain text.
                        Sql_Query = Sql_Query.Replace(":bulkiceid", BulkiceId.ToString());
                        // Only the first row's SkipOverWrite is used.
                        ResultantList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BulkIceImportDTO>(Sql_Query, LoginDTO, -1, -1, null);

                        // Missing settings stop the run after Bulk_Import has run.
                        if (ResultantList.Count == 0)
                        {
                            throw new MethodNotAllowedException("There is no data found in BulkIce..Pl check..");
                        }

                        // A single file is imported, so the second argument is empty.
                        Filepath = ObjDumpImport.MMHeadCsvImport(CSVFilepathWithOverWrite_Header, "", ResultantList[0].SkipOverWrite, 1, -2100000000, CSVFilepathWithOverWrite_Header, LoginDTO, 0);

                        string[] files = null;
                        // Only top-level files are listed.
                        files = Directory.GetFiles(Filepath);
                        bool ImportFileFound = false;
                        int ErrorCount = 0;
                        // Stops at the first exact IMPORT.txt.
                        foreach (string result_file in files)
                        {
                            if (Path.GetFileName(result_file) == "IMPORT.txt")
                            {
                                // Reads the whole report.
                                string Head = commonFunctionFrameDAL.GetStringFromFile(result_file);
                                // One failure line fails the run.
                                if (Head.Contains("Record not saved for "))
                                {
                                    ErrorCount++;
                                }
                                // Set whether or not failures were found.
                                ImportFileFound = true;
                                break;
                            }
                        }

                        // A missing report gives an error mail but no exception.
                        if (!ImportFileFound)
                        {
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Work Order Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        else if (ErrorCount == 0)
                        {
                            // The only branch that allows the update.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Work Order Import Success  ", -1399999268, null, "Hi\r\nPFA", Filepath, "");
                            hasRecords = true;
                        }
                        else
                        {
                            // The method still returns "Processed.." after this.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Work Order Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }

                        // Commits the settings query's data access object.
                        IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // Handled by the catch below.
                    throw new MethodNotAllowedException("No Data Found");
                }

                // The job's last run date is updated only after a clean import.
                if (JobId != -1 && hasRecords)
                {
                    // A separate data access object for the update.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql_Query = @"Update MJOBDEFINE set LASTRUNTIME=':lastruntime' where JOBID=:jobid";
                    // Date text inside the SQL quotes.
                    Sql_Query = Sql_Query.Replace(":lastruntime", CurrDatetime);
                    // Job id as a bare number.
                    Sql_Query = Sql_Query.Replace(":jobid", JobId.ToString());
                    // A failure here comes after the success mail.
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql_Query, LoginDTO, null);
                    // Commits LASTRUNTIME.
                    IGenericLazyLoadingFrameDAL.Commit();
                }

                // Seen only by the completion handler.
                return "Processed..";
            }
            catch (Exception ex)
            {
                // Null only for very early failures.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Rolls back only the latest data access object.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // Mails the exception with any known result folder.
                commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Work Order Import Error ", -1399999267, ex, "", Filepath, "");

                // Logged as fatal by the completion handler.
                throw ex;
            }
            finally
            {

                // Only clears the locals.
                ServiceHandler = null;
                name = "";
                norlevanPurchaseInvoiceRequest = null;
                commonFunctionFrameDAL = null;
                norlevanWorkOrderResponse = null;
                IGenericLazyLoadingFrameDAL = null;
                Sql_Query = null;
                ResultantList = null;
            }
        }

        /// <summary>
        /// Function to Consumption Detail Import From Norlevan Api POST method
        /// </summary>
        public string ConsumptionDetailImportApiBased(LoginDTO LoginDTO)
        {
            // Used only around starting the consumption worker.
            LoggingDTO Logging = new LoggingDTO();

            // Only start-up failures reach this catch.
            try
            {
                // The variable keeps the name SalesWoInsert but wraps the consumption worker.
                AsyncFunc<LoginDTO, string> SalesWoInsert = new AsyncFunc<LoginDTO, string>(ConsumptionDetailImportApiBasedAsynch);
                    // Shared completion handler.
                    SalesWoInsert.Completed += new AsyncFuncCompletedEventHandler<string>(this.getresultCompleted);

                    // Debug-level line before the start.
                    Logging.Write("Calling Norlevan Consumption Detail Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                    // The consumption worker runs apart from the caller from here on.
                    SalesWoInsert.InvokeAsync(LoginDTO);
                    // Can appear before any work is done.
                    Logging.Write("Called Norlevan Consumption Detail Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                // Same acceptance text as the others.
                return "Request accpeted mail will be sent on completion to:" + LoginDTO.UserPrimaryMailId;
            }
            catch (Exception ex)
            {
                // Rethrown without a mail.
                throw ex;
            }
        }

        /// <summary>
        /// Same flow for consumption details, with a short column set.
        /// </summary>
        public string ConsumptionDetailImportApiBasedAsynch(LoginDTO LoginDTO)
        {
            // Created before try for the finally block.
            IServiceHandler ServiceHandler = new ServiceHandler();
            string name = "";
            string authKey = "";
            // Sends the same three fields as the purchase invoice request.
            NorlevanPurchaseInvoiceRequestDTO norlevanPurchaseInvoiceRequest = new NorlevanPurchaseInvoiceRequestDTO();
            // Serves configuration, JSON, the report and every mail.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Replaced by the deserialized reply before use.
            NorlevanConsumptionDetailResponseDTO norlevanConsumptionDetailResponse = new NorlevanConsumptionDetailResponseDTO();
            // Null until the first data access object is created.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Set only on the success mail path.
            bool hasRecords = false;
            string CSVFilepathWithOverWrite = string.Empty;
            // Its Bulk_Import runs once.
            BulkIceImport objBulkDump = new BulkIceImport();
            string LogPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
            // Returns the result folder.
            MMHeadImportusingDump ObjDumpImport = new MMHeadImportusingDump();
            // Bulk import id for consumption.
            int BulkiceId = -1499999982;
            // Reused for the settings query and the update.
            string Sql_Query = string.Empty;
            IList<BulkIceImportDTO> ResultantList = new List<BulkIceImportDTO>();
            // Empty until MMHeadCsvImport returns.
            string Filepath = string.Empty;

            // MMM depends on the current culture.
            string CurrDatetime = DateTime.Now.ToString("dd-MMM-yyyy");
            try
            {
                name = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApi");
                authKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApiAuthKey");
                // The consumption method name is added to the base address.
                name = name + "Get_Consumption_Details";
                // Opened for the job lookup and date queries.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Web service id that picks the consumption job.
                IList<Jobdefine> JobdefineList = IGenericLazyLoadingFrameDAL.GetCondition<Jobdefine>("WebService.Id", -1399991660, OperationType.Equal, LoginDTO, 0, 0, null);
                string fromdate = "";
                string todate = "";
                // Never -1 at the update check, since the no-job path throws.
                int JobId = -1;
                if (JobdefineList.Count > 0)
                {
                    // Uses the first job returned.
                    JobId = JobdefineList[0].Id;
                    // FROMDATE as yyyy-mm-dd text.
                    IList LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),FROMDATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        fromdate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Caught below: rollback, error mail, rethrow.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Consumption Job..Please check..");
                    }
                    // TODATE from the first row.
                    LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),TODATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        todate = LastRunList[0].ToString();
                    }
                    else
                    {
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Consumption Job..Please check..");
                    }
                }
                else
                {
                    // Stops before the service call.
                    throw new MethodNotAllowedException("Job is not found for Norlevan Consumption Import..Please check..");
                }
                // Committed before the POST.
                IGenericLazyLoadingFrameDAL.Commit();
                norlevanPurchaseInvoiceRequest.authKey = authKey;
                norlevanPurchaseInvoiceRequest.FromDate = fromdate;
                norlevanPurchaseInvoiceRequest.ToDate = todate;
                // Failures in the call end in the error mail.
                string Result = ServiceHandler.CallThirdPartyNorlevanService(name, "POST", LoginDTO, norlevanPurchaseInvoiceRequest);
                // A null result value would make the check below throw.
                norlevanConsumptionDetailResponse = commonFunctionFrameDAL.JsonDeserializerString<NorlevanConsumptionDetailResponseDTO>(Result);
                // Only a result of true in any case continues.
                if (norlevanConsumptionDetailResponse.result.ToLower() == "true")
                {
                        // A new Guid folder per run.
                        CSVFilepathWithOverWrite = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/Norlevan/" + System.Guid.NewGuid().ToString() + "/";
                        if (!Directory.Exists(CSVFilepathWithOverWrite))
                        {
                            // Parent folders are created as needed.
                            Directory.CreateDirectory(CSVFilepathWithOverWrite);
                        }
                        StringBuilder sb = new StringBuilder();
                        // Held in memory until written.
                        sb = new StringBuilder();

                        // Header spells "consuption_Number" to match the response field written
                        // last in each row.
                        string strLineValue = "date,labName,materialName,materialCode,units,amount,";

                        // Eight header names with no trailing comma; each row gives eight values
                        // and an empty ninth field.
                        strLineValue = strLineValue + "department,consuption_Number\r\n";

                        // An empty list still gives a header-only file.
                        sb.Append(strLineValue);
                        // A null list would throw on Count.
                        for (int j = 0; j <= norlevanConsumptionDetailResponse.load_Consumption_Data.Count - 1; j++)
                        {
                            // The date leads the row, as in the header.
                            sb.Append(Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].date)).Append(",");
                            // Lab name, material name and department are quoted only when they
                            // contain a comma, and none of them may be null.
                            if (norlevanConsumptionDetailResponse.load_Consumption_Data[j].labName.Contains(","))
                            {
                                // A lab name holding a comma is wrapped in quotes.
                                sb.Append("\"" + Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].labName) + "\"").Append(",");
                            }
                            else
                            {
                                // Bare otherwise; a null lab name would already have thrown at the
                                // Contains check.
                                sb.Append(Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].labName)).Append(",");
                            }


                            if (norlevanConsumptionDetailResponse.load_Consumption_Data[j].materialName.Contains(","))
                            {
                                // Quoted when the material name holds a comma.
                                sb.Append("\"" + Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].materialName) + "\"").Append(",");
                            }
                            else
                            {
                                // Bare otherwise.
                                sb.Append(Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].materialName)).Append(",");
                            }
                            // materialCode comes after materialName in this file.
                            sb.Append(Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].materialCode)).Append(",");
                            // units and amount are written bare.
                            sb.Append(Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].units)).Append(",");
                            sb.Append(Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].amount)).Append(",");
                           
                            if (norlevanConsumptionDetailResponse.load_Consumption_Data[j].department.Contains(","))
                            {
                                // Quoted when the department holds a comma.
                                sb.Append("\"" + Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].department) + "\"").Append(",");
                            }
                            else
                            {
                                // Bare otherwise.
                                sb.Append(Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].department)).Append(",");
                            }

                            // The trailing comma after the last value follows the same pattern as
                            // the other CSV files.
                            sb.Append(Convert.ToString(norlevanConsumptionDetailResponse.load_Consumption_Data[j].consuption_Number)).Append(",");
                            

                            // Ends the row.
                            sb.AppendLine();
                            string s = sb.ToString();
                        }
                        // New Guid file name.
                        string file = Guid.NewGuid().ToString() + "Final.csv";

                        // UTF-8 without a byte order mark by default.
                        File.WriteAllText(CSVFilepathWithOverWrite + "\\" + file, sb.ToString());
                        // Copied to the attachment folder under the same name.
                        File.Copy(CSVFilepathWithOverWrite + "\\" + file, LogPath + "\\" + file);
                        // The single bulk import call for consumption.
                        string CSVFilepathWithOverWrite_Header = objBulkDump.Bulk_Import(1, BulkiceId, file, "", "", "", "", LoginDTO);

                        // A fresh data access object for the settings query.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Filtered by the consumption id.
                        Sql_Query = @" SELECT A.BULKICEID as  BulkIceId,
           A.BULKICECODE as BulkIceCode,
           A.BULKICENAME as BulkIceName,
           A.NUMBEROFFILES as NumberOfFiles,
           A.TOTYPE as ToType,
           A.CUSTOMPROCEDURENAME as CustomeProcedure,
           B.FILETEMPLATE as FileTemplate,
           B.TEMPTABLENAME as TempTableName,
           A.SKIPOVERWRITE as SkipOverWrite,
           A.APPROVALDURINGIMPORT as ApprovalDuringImport 
    FROM   MBULKICE A,
           MBULKICEDETAIL B
    WHERE  1 = 1
           AND A.BULKICEID = B.BULKICEID
           and a.BULKICEID= :bulkiceid";
                        // The id replaces the placeholder as plain text.
                        Sql_Query = Sql_Query.Replace(":bulkiceid", BulkiceId.ToString());
                        // Only the first row's SkipOverWrite is used.
                        ResultantList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BulkIceImportDTO>(Sql_Query, LoginDTO, -1, -1, null);

                        // Missing settings stop the run after Bulk_Import has run.
                        if (ResultantList.Count == 0)
                        {
                            throw new MethodNotAllowedException("There is no data found in BulkIce..Pl check..");
                        }

                        // A single file is imported, so the second argument is empty.
                        Filepath = ObjDumpImport.MMHeadCsvImport(CSVFilepathWithOverWrite_Header, "", ResultantList[0].SkipOverWrite, 1, -2100000000, CSVFilepathWithOverWrite_Header, LoginDTO, 0);

                        string[] files = null;
                        // Only top-level files are listed.
                        files = Directory.GetFiles(Filepath);
                        bool ImportFileFound = false;
                        int ErrorCount = 0;
                        // Stops at the first exact IMPORT.txt.
                        foreach (string result_file in files)
                        {
                            if (Path.GetFileName(result_file) == "IMPORT.txt")
                            {
                                // Reads the whole report.
                                string Head = commonFunctionFrameDAL.GetStringFromFile(result_file);
                                // One failure line fails the run.
                                if (Head.Contains("Record not saved for "))
                                {
                                    ErrorCount++;
                                }
                                // Set whether or not failures were found.
                                ImportFileFound = true;
                                break;
                            }
                        }

                        // A missing report gives an error mail but no exception.
                        if (!ImportFileFound)
                        {
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Consumption Detail Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        else if (ErrorCount == 0)
                        {
                            // The only branch that allows the update.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Consumption Detail Import Success  ", -1399999268, null, "Hi\r\nPFA", Filepath, "");
                            hasRecords = true;
                        }
                        else
                        {
                            // The method still returns "Processed.." after this.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Consumption Detail Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        // Commits the settings query's data access object.
                        IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // Handled by the catch below.
                    throw new MethodNotAllowedException("No Data Found");
                }

                // The job's last run date is updated only after a clean import.
                if (JobId != -1 && hasRecords)
                {
                    // A separate data access object for the update.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql_Query = @"Update MJOBDEFINE set LASTRUNTIME=':lastruntime' where JOBID=:jobid";
                    // Date text inside the SQL quotes.
                    Sql_Query = Sql_Query.Replace(":lastruntime", CurrDatetime);
                    // Job id as a bare number.
                    Sql_Query = Sql_Query.Replace(":jobid", JobId.ToString());
                    // A failure here comes after the success mail.
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql_Query, LoginDTO, null);
                    // Commits LASTRUNTIME.
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                // Seen only by the completion handler.
                return "Processed..";
            }
            catch (Exception ex)
            {
                // Null only for very early failures.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Rolls back only the latest data access object.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // Mails the exception with any known result folder.
                commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Consumption Detail Import Error ", -1399999267, ex, "", Filepath, "");

                // Logged as fatal by the completion handler.
                throw ex;
            }
            finally
            {

                // Only clears the locals.
                ServiceHandler = null;
                name = "";
                norlevanPurchaseInvoiceRequest = null;
                commonFunctionFrameDAL = null;
                norlevanConsumptionDetailResponse = null;
                IGenericLazyLoadingFrameDAL = null;
                Sql_Query = null;
                ResultantList = null;
            }
        }

        /// <summary>
        /// Function to Stock Transfer Import From Norlevan Api POST method
        /// </summary>
        public string StockTransferImportApiBased(LoginDTO LoginDTO)
        {
            // Used only around starting the stock transfer worker.
            LoggingDTO Logging = new LoggingDTO();

            // Only start-up failures reach this catch.
            try
            {
                // The variable keeps the name SalesWoInsert but wraps the stock transfer worker.
                AsyncFunc<LoginDTO, string> SalesWoInsert = new AsyncFunc<LoginDTO, string>(StockTransferImportApiBasedAsynch);
                    // Shared completion handler.
                    SalesWoInsert.Completed += new AsyncFuncCompletedEventHandler<string>(this.getresultCompleted);

                    // Debug-level line before the start.
                    Logging.Write("Calling Norlevan Stock Transfer Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                    // The stock transfer worker runs apart from the caller from here on.
                    SalesWoInsert.InvokeAsync(LoginDTO);
                    // Can appear before any work is done.
                    Logging.Write("Called Norlevan Stock Transfer Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                // Same acceptance text as the others.
                return "Request accpeted mail will be sent on completion to:" + LoginDTO.UserPrimaryMailId;
            }
            catch (Exception ex)
            {
                // Rethrown without a mail.
                throw ex;
            }
        }

        /// <summary>
        /// Same flow for stock transfers between labs.
        /// </summary>
        public string StockTransferImportApiBasedAsynch(LoginDTO LoginDTO)
        {
            // Created before try for the finally block.
            IServiceHandler ServiceHandler = new ServiceHandler();
            string name = "";
            string authKey = "";
            // Sends the same three fields as the purchase invoice request.
            NorlevanPurchaseInvoiceRequestDTO norlevanPurchaseInvoiceRequest = new NorlevanPurchaseInvoiceRequestDTO();
            // Serves configuration, JSON, the report and every mail.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Replaced by the deserialized reply before use.
            NorlevanStockTransferResponseDTO norlevanStockTransferResponse = new NorlevanStockTransferResponseDTO();
            // Null until the first data access object is created.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Set only on the success mail path.
            bool hasRecords = false;
            string CSVFilepathWithOverWrite = string.Empty;
            // Its Bulk_Import runs once.
            BulkIceImport objBulkDump = new BulkIceImport();
            string LogPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
            // Returns the result folder.
            MMHeadImportusingDump ObjDumpImport = new MMHeadImportusingDump();
            // Bulk import id for stock transfers.
            int BulkiceId = -1499999980;
            // Reused for the settings query and the update.
            string Sql_Query = string.Empty;
            IList<BulkIceImportDTO> ResultantList = new List<BulkIceImportDTO>();
            // Empty until MMHeadCsvImport returns.
            string Filepath = string.Empty;

            // MMM depends on the current culture.
            string CurrDatetime = DateTime.Now.ToString("dd-MMM-yyyy");
            try
            {
                name = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApi");
                authKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApiAuthKey");
                // The stock transfer method name is added to the base address.
                name = name + "Get_Stock_Transfer_Details";
                // Opened for the job lookup and date queries.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Web service id that picks the stock transfer job.
                IList<Jobdefine> JobdefineList = IGenericLazyLoadingFrameDAL.GetCondition<Jobdefine>("WebService.Id", -1399991659, OperationType.Equal, LoginDTO, 0, 0, null);
                string fromdate = "";
                string todate = "";
                // Never -1 at the update check, since the no-job path throws.
                int JobId = -1;
                if (JobdefineList.Count > 0)
                {
                    // Uses the first job returned.
                    JobId = JobdefineList[0].Id;
                    // FROMDATE as yyyy-mm-dd text.
                    IList LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),FROMDATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        fromdate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Caught below: rollback, error mail, rethrow.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Stock Transfer Job..Please check..");
                    }
                    // TODATE from the first row.
                    LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),TODATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1, null);
                    if (LastRunList.Count > 0)
                    {
                        todate = LastRunList[0].ToString();
                    }
                    else
                    {
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Stock Transfer Job..Please check..");
                    }
                }
                else
                {
                    // Stops before the service call.
                    throw new MethodNotAllowedException("Job is not found for Norlevan Stock Transfer Import..Please check..");
                }
                // Committed before the POST.
                IGenericLazyLoadingFrameDAL.Commit();
                norlevanPurchaseInvoiceRequest.authKey = authKey;
                norlevanPurchaseInvoiceRequest.FromDate = fromdate;
                norlevanPurchaseInvoiceRequest.ToDate = todate;
                // Failures in the call end in the error mail.
                string Result = ServiceHandler.CallThirdPartyNorlevanService(name, "POST", LoginDTO, norlevanPurchaseInvoiceRequest);
                // A null result value would make the check below throw.
                norlevanStockTransferResponse = commonFunctionFrameDAL.JsonDeserializerString<NorlevanStockTransferResponseDTO>(Result);
                // Only a result of true in any case continues.
                if (norlevanStockTransferResponse.result.ToLower() == "true")
                {
                        // A new Guid folder per run.
                        CSVFilepathWithOverWrite = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/Norlevan/" + System.Guid.NewGuid().ToString() + "/";
                        if (!Directory.Exists(CSVFilepathWithOverWrite))
                        {
                            // Parent folders are created as needed.
                            Directory.CreateDirectory(CSVFilepathWithOverWrite);
                        }
                        StringBuilder sb = new StringBuilder();
                        // Held in memory until written.
                        sb = new StringBuilder();

                        // materialCode comes before materialName here, the reverse of the
                        // consumption file.
                        string strLineValue = "date,sender_Lab,receiver_Lab,materialCode,materialName,units,amount,";

                        // Nine header names with no trailing comma; each row gives nine values and
                        // an empty tenth field.
                        strLineValue = strLineValue + "department,transfer_Note_Number\r\n";

                        // An empty list still gives a header-only file.
                        sb.Append(strLineValue);
                        // A null list would throw on Count.
                        for (int j = 0; j <= norlevanStockTransferResponse.load_Stock_Transfer_Data.Count - 1; j++)
                        {
                            // The date leads the row, as in the header.
                            sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].date)).Append(",");
                            // Sender lab, receiver lab, material name and department are quoted
                            // only when they contain a comma, and none may be null.
                            if (norlevanStockTransferResponse.load_Stock_Transfer_Data[j].sender_Lab.Contains(","))
                            {
                                // A sender lab name with a comma is wrapped in quotes.
                                sb.Append("\"" + Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].sender_Lab) + "\"").Append(",");
                            }
                            else
                            {
                                // Bare otherwise.
                                sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].sender_Lab)).Append(",");
                            }


                            if (norlevanStockTransferResponse.load_Stock_Transfer_Data[j].receiver_Lab.Contains(","))
                            {
                                // The receiver lab gets the same test.
                                sb.Append("\"" + Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].receiver_Lab) + "\"").Append(",");
                            }
                            else
                            {
                                // Bare otherwise.
                                sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].receiver_Lab)).Append(",");
                            }
                            // materialCode is written bare, before the material name.
                            sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].materialCode)).Append(",");

                            if (norlevanStockTransferResponse.load_Stock_Transfer_Data[j].materialName.Contains(","))
                            {
                                // Quoted when the material name holds a comma.
                                sb.Append("\"" + Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].materialName) + "\"").Append(",");
                            }
                            else
                            {
                                // Bare otherwise.
                                sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].materialName)).Append(",");
                            }

                            // units and amount are written bare.
                            sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].units)).Append(",");
                            sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].amount)).Append(",");

                            if (norlevanStockTransferResponse.load_Stock_Transfer_Data[j].department.Contains(","))
                            {
                                // Quoted when the department holds a comma.
                                sb.Append("\"" + Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].department) + "\"").Append(",");
                            }
                            else
                            {
                                // Bare otherwise.
                                sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].department)).Append(",");
                            }

                            // The transfer note number is the last value and carries the trailing
                            // comma.
                            sb.Append(Convert.ToString(norlevanStockTransferResponse.load_Stock_Transfer_Data[j].transfer_Note_Number)).Append(",");


                            // Ends the row.
                            sb.AppendLine();
                            string s = sb.ToString();
                        }
                        // New Guid file name.
                        string file = Guid.NewGuid().ToString() + "Final.csv";

                        // UTF-8 without a byte order mark by default.
                        File.WriteAllText(CSVFilepathWithOverWrite + "\\" + file, sb.ToString());
                        // Copied to the attachment folder under the same name.
                        File.Copy(CSVFilepathWithOverWrite + "\\" + file, LogPath + "\\" + file);
                        // The single bulk import call for stock transfers.
                        string CSVFilepathWithOverWrite_Header = objBulkDump.Bulk_Import(1, BulkiceId, file, "", "", "", "", LoginDTO);

                        // A fresh data access object for the settings query.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Filtered by the stock transfer id.
                        Sql_Query = @" SELECT A.BULKICEID as  BulkIceId,
           A.BULKICECODE as BulkIceCode,
           A.BULKICENAME as BulkIceName,
           A.NUMBEROFFILES as NumberOfFiles,
           A.TOTYPE as ToType,
           A.CUSTOMPROCEDURENAME as CustomeProcedure,
           B.FILETEMPLATE as FileTemplate,
           B.TEMPTABLENAME as TempTableName,
           A.SKIPOVERWRITE as SkipOverWrite,
           A.APPROVALDURINGIMPORT as ApprovalDuringImport 
    FROM   MBULKICE A,
           MBULKICEDETAIL B
    WHERE  1 = 1
           AND A.BULKICEID = B.BULKICEID
           and a.BULKICEID= :bulkiceid";
                        // The id replaces the placeholder as plain text.
                        Sql_Query = Sql_Query.Replace(":bulkiceid", BulkiceId.ToString());
                        // Only the first row's SkipOverWrite is used.
                        ResultantList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BulkIceImportDTO>(Sql_Query, LoginDTO, -1, -1, null);

                        // Missing settings stop the run after Bulk_Import has run.
                        if (ResultantList.Count == 0)
                        {
                            throw new MethodNotAllowedException("There is no data found in BulkIce..Pl check..");
                        }

                        // A single file is imported, so the second argument is empty.
                        Filepath = ObjDumpImport.MMHeadCsvImport(CSVFilepathWithOverWrite_Header, "", ResultantList[0].SkipOverWrite, 1, -2100000000, CSVFilepathWithOverWrite_Header, LoginDTO, 0);

                        string[] files = null;
                        // Only top-level files are listed.
                        files = Directory.GetFiles(Filepath);
                        bool ImportFileFound = false;
                        int ErrorCount = 0;
                        // Stops at the first exact IMPORT.txt.
                        foreach (string result_file in files)
                        {
                            if (Path.GetFileName(result_file) == "IMPORT.txt")
                            {
                                // Reads the whole report.
                                string Head = commonFunctionFrameDAL.GetStringFromFile(result_file);
                                // One failure line fails the run.
                                if (Head.Contains("Record not saved for "))
                                {
                                    ErrorCount++;
                                }
                                // Set whether or not failures were found.
                                ImportFileFound = true;
                                break;
                            }
                        }

                        // A missing report gives an error mail but no exception.
                        if (!ImportFileFound)
                        {
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Stock Transfer Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        else if (ErrorCount == 0)
                        {
                            // The only branch that allows the update.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Stock Transfer Import Success  ", -1399999268, null, "Hi\r\nPFA", Filepath, "");
                            hasRecords = true;
                        }
                        else
                        {
                            // The method still returns "Processed.." after this.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Stock Transfer Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        // Commits the settings query's data access object.
                        IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // Handled by the catch below.
                    throw new MethodNotAllowedException("No Data Found");
                }

                // The job's last run date is updated only after a clean import.
                if (JobId != -1 && hasRecords)
                {
                    // A separate data access object for the update.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql_Query = @"Update MJOBDEFINE set LASTRUNTIME=':lastruntime' where JOBID=:jobid";
                    // Date text inside the SQL quotes.
                    Sql_Query = Sql_Query.Replace(":lastruntime", CurrDatetime);
                    // Job id as a bare number.
                    Sql_Query = Sql_Query.Replace(":jobid", JobId.ToString());
                    // A failure here comes after the success mail.
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql_Query, LoginDTO, null);
                    // Commits LASTRUNTIME.
                    IGenericLazyLoadingFrameDAL.Commit();
                }
                // Seen only by the completion handler.
                return "Processed..";
            }
            catch (Exception ex)
            {
                // Null only for very early failures.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Rolls back only the latest data access object.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                // Mails the exception with any known result folder.
                commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Stock Transfer Import Error ", -1399999267, ex, "", Filepath, "");

                // Logged as fatal by the completion handler.
                throw ex;
            }
            finally
            {

                // Only clears the locals.
                ServiceHandler = null;
                name = "";
                norlevanPurchaseInvoiceRequest = null;
                commonFunctionFrameDAL = null;
                norlevanStockTransferResponse = null;
                IGenericLazyLoadingFrameDAL = null;
                Sql_Query = null;
                ResultantList = null;
            }
        }

        /// <summary>
        /// Function to Sales FC Import From Norlevan Api POST method
        /// </summary>
        public string Sales_FC_ImportApiBased(LoginDTO LoginDTO)
        {
            // Used only around starting the Sales FC worker.
            LoggingDTO Logging = new LoggingDTO();

            // Only start-up failures reach this catch.
            try
            {
                // The variable keeps the name SalesWoInsert but wraps the Sales FC worker.
                AsyncFunc<LoginDTO, string> SalesWoInsert = new AsyncFunc<LoginDTO, string>(Sales_FC_Import_ApiBasedBasedAsync);
                    // Shared completion handler.
                    SalesWoInsert.Completed += new AsyncFuncCompletedEventHandler<string>(this.getresultCompleted);

                    // Debug-level line before the start.
                    Logging.Write("Calling Norlevan Sales FC Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                    // The Sales FC worker runs apart from the caller from here on.
                    SalesWoInsert.InvokeAsync(LoginDTO);
                    // Can appear before any work is done.
                    Logging.Write("Called Norlevan Sales FC Api Event Asynchronously", FrameworkEnumDTO.LogLevel.Debugging, null);

                // Same acceptance text as the others.
                return "Request accpeted mail will be sent on completion to:" + LoginDTO.UserPrimaryMailId;
            }
            catch (Exception ex)
            {
                // Rethrown without a mail.
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the sales import, for the FC data; it also imports the one CSV under two
        /// bulk import ids.
        /// </summary>
        public string Sales_FC_Import_ApiBasedBasedAsync(LoginDTO LoginDTO)
        {
            // Created before try for the finally block.
            IServiceHandler ServiceHandler = new ServiceHandler();
            string name = "";
            string authKey = "";
            // Uses the sales request type, like the sales worker.
            NorlevanSaleRequestDTO NorlevanSaleRequest = new NorlevanSaleRequestDTO();
            // Serves configuration, JSON, the report and every mail.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Replaced by the deserialized reply before use.
            Norlevan_Sale_FC_ResponseDTO norlevanSaleResponse = new Norlevan_Sale_FC_ResponseDTO();
            // Null until the first data access object is created.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            // Set only on the success mail path.
            bool hasRecords = false;
            string CSVFilepathWithOverWrite = string.Empty;
            // Its Bulk_Import runs twice here, once for each id.
            BulkIceImport objBulkDump = new BulkIceImport();
            string LogPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
            // Returns the result folder.
            MMHeadImportusingDump ObjDumpImport = new MMHeadImportusingDump();
            // Unlike the sales import, here the first id both imports and selects the MBULKICE
            // settings, while the second id only feeds the second file.
            int BulkiceId = -1499999976;
            // Passed only to the second Bulk_Import call; no settings are read for it.
            int BulkiceId_NonFC = -1499999974;
            // Reused for the settings query and the update.
            string Sql_Query = string.Empty;
            IList<BulkIceImportDTO> ResultantList = new List<BulkIceImportDTO>();
            // Empty until MMHeadCsvImport returns.
            string Filepath = string.Empty;

            // MMM depends on the current culture.
            string CurrDatetime = DateTime.Now.ToString("dd-MMM-yyyy");
            try
            {
                name = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApi");
                authKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("NorlevanApiAuthKey");
                // The FC method name is added to the base address.
                name = name + "Get_FC_Details";
                // Opened for the job lookup and date queries.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Web service id that picks the Sales FC job.
                IList<Jobdefine> JobdefineList = IGenericLazyLoadingFrameDAL.GetCondition<Jobdefine>("WebService.Id", -1399991649, OperationType.Equal, LoginDTO, 0, 0, null);
                string fromdate = "";
                string todate = "";
                // Never -1 at the update check, since the no-job path throws.
                int JobId = -1;
                if (JobdefineList.Count > 0)
                {
                    // Uses the first job returned.
                    JobId = JobdefineList[0].Id;
                    // FROMDATE as yyyy-mm-dd text.
                    IList LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),FROMDATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1,null);
                    if (LastRunList.Count > 0)
                    {
                        fromdate = LastRunList[0].ToString();
                    }
                    else
                    {
                        // Caught below: rollback, error mail, rethrow.
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Sales FC Job..Please check..");
                    }
                    // TODATE from the first row.
                    LastRunList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery("select convert(varchar(10),TODATE,126)from Z_JOB_VS_RUN_DATE where Jobid =" + JobId.ToString(), LoginDTO, -1, -1,null);
                    if (LastRunList.Count > 0)
                    {
                        todate = LastRunList[0].ToString();
                    }
                    else
                    {
                        throw new MethodNotAllowedException("Entry is not found for Z_JOB_VS_RUN_DATE table for Sales FC Job..Please check..");
                    }
                }
                else
                {
                    // The text says "Stock Sales FC"; the job looked up is still the one for Sales
                    // FC.
                    throw new MethodNotAllowedException("Job is not found for Norlevan Stock Sales FC Import..Please check..");
                }

                // Committed before the POST.
                IGenericLazyLoadingFrameDAL.Commit();
                NorlevanSaleRequest.authKey = authKey;
                NorlevanSaleRequest.FromDate = fromdate;
                NorlevanSaleRequest.ToDate = todate;
                // Failures in the call end in the error mail.
                string Result = ServiceHandler.CallThirdPartyNorlevanService(name, "POST", LoginDTO, NorlevanSaleRequest);
                // A null result value would make the check below throw.
                norlevanSaleResponse = commonFunctionFrameDAL.JsonDeserializerString<Norlevan_Sale_FC_ResponseDTO>(Result);
                // Only a result of true in any case continues.
                if (norlevanSaleResponse.result.ToLower() == "true")
                {
                        // A new Guid folder per run.
                        CSVFilepathWithOverWrite = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/Norlevan/" + System.Guid.NewGuid().ToString() + "/";
                        if (!Directory.Exists(CSVFilepathWithOverWrite))
                        {
                            // Parent folders are created as needed.
                            Directory.CreateDirectory(CSVFilepathWithOverWrite);
                        }
                        StringBuilder sb = new StringBuilder();
                        // Held in memory until written.
                        sb = new StringBuilder();

                        // Same header as the sales file, so both can share the same template
                        // layout.
                        string strLineValue = "ouCode,number,wo_Date,billType,slNo,customerName,project,centreName,subCentreName,subCategory,patientCount,testCount,itemCode,itemName,paymentMode,gross_Amount,";

                        // 22 header names with no trailing comma; rows carry an empty 23rd field.
                        strLineValue = strLineValue + "discount,refund,cancelled,received_Amount,net_Amount,balance\r\n";

                        // An empty list still gives a header-only file, imported under both ids.
                        sb.Append(strLineValue);
                        // A null list would throw on Count.
                        for (int j = 0; j <= norlevanSaleResponse.load_FC_Datas.Count - 1; j++)
                        {
                            // Plain fields are written bare; a null value becomes an empty field.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].ouCode)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].number)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].wo_Date)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].billType)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].slNo)).Append(",");
                            // Customer name, project and item name are always quoted, as in the
                            // sales import.
                            sb.Append(Convert.ToString("\"" + norlevanSaleResponse.load_FC_Datas[j].customerName + "\"")).Append(",");
                            sb.Append(Convert.ToString("\"" + norlevanSaleResponse.load_FC_Datas[j].project + "\"")).Append(",");
                            // centreName through itemCode are written bare.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].centreName)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].subCentreName)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].subCategory)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].patientCount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].testCount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].itemCode)).Append(",");
                            // Always quoted, so a null item name gives an empty quoted field.
                            sb.Append(Convert.ToString("\"" + norlevanSaleResponse.load_FC_Datas[j].itemName + "\"")).Append(",");
                            // paymentMode and the amount columns follow in the header's order.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].paymentMode)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].gross_Amount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].discount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].refund)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].cancelled)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].received_Amount)).Append(",");
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].net_Amount)).Append(",");
                            // balance is the last value and carries the trailing comma.
                            sb.Append(Convert.ToString(norlevanSaleResponse.load_FC_Datas[j].balance)).Append(",");
                           
                            // Ends the row.
                            sb.AppendLine();
                            string s = sb.ToString();
                        }
                        // New Guid file name.
                        string file = Guid.NewGuid().ToString() + "Final.csv";

                        // UTF-8 without a byte order mark by default.
                        File.WriteAllText(CSVFilepathWithOverWrite + "\\" + file, sb.ToString());
                        // Copied to the attachment folder under the same name.
                        File.Copy(CSVFilepathWithOverWrite + "\\" + file, LogPath + "\\" + file);
                        // The first call uses the id that also selects the settings below.
                        string CSVFilepathWithOverWrite_Header_FC = objBulkDump.Bulk_Import(1, BulkiceId, file, "", "", "", "", LoginDTO);
                        // The second call reuses the same file under the other id.
                        string CSVFilepathWithOverWrite_Header_NonFC = objBulkDump.Bulk_Import(1, BulkiceId_NonFC, file, "", "", "", "", LoginDTO);

                        // A fresh data access object for the settings query.
                        IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Filtered by the first of the two ids.
                        Sql_Query = @" SELECT A.BULKICEID as  BulkIceId,
           A.BULKICECODE as BulkIceCode,
           A.BULKICENAME as BulkIceName,
           A.NUMBEROFFILES as NumberOfFiles,
           A.TOTYPE as ToType,
           A.CUSTOMPROCEDURENAME as CustomeProcedure,
           B.FILETEMPLATE as FileTemplate,
           B.TEMPTABLENAME as TempTableName,
           A.SKIPOVERWRITE as SkipOverWrite,
           A.APPROVALDURINGIMPORT as ApprovalDuringImport 
    FROM   MBULKICE A,
           MBULKICEDETAIL B
    WHERE  1 = 1
           AND A.BULKICEID = B.BULKICEID
           and a.BULKICEID= :bulkiceid";
                        // Only the first id is placed in the query.
                        Sql_Query = Sql_Query.Replace(":bulkiceid", BulkiceId.ToString());
                        // Only the first row's SkipOverWrite is used.
                        ResultantList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BulkIceImportDTO>(Sql_Query, LoginDTO, -1, -1, null);

                        // Missing settings stop the run after both Bulk_Import calls have run.
                        if (ResultantList.Count == 0)            
                        {
                            throw new MethodNotAllowedException("There is no data found in BulkIce..Pl check..");
                        }

                        // The FC result goes first and the non-FC result second, the reverse
                        // naming of the sales import's pair.
                        Filepath = ObjDumpImport.MMHeadCsvImport(CSVFilepathWithOverWrite_Header_FC, CSVFilepathWithOverWrite_Header_NonFC, ResultantList[0].SkipOverWrite, 1, -2100000000, CSVFilepathWithOverWrite_Header_FC, LoginDTO, 0);

                        string[] files = null;
                        // Only top-level files are listed.
                        files = Directory.GetFiles(Filepath);
                        bool ImportFileFound = false;
                        int ErrorCount = 0;
                        // Stops at the first exact IMPORT.txt.
                        foreach (string result_file in files)
                        {
                            if (Path.GetFileName(result_file) == "IMPORT.txt")
                            {
                                // Reads the whole report.
                                string Head = commonFunctionFrameDAL.GetStringFromFile(result_file);
                                // One failure line fails the run.
                                if (Head.Contains("Record not saved for "))
                                {
                                    ErrorCount++;
                                }
                                // Set whether or not failures were found.
                                ImportFileFound = true;
                                break;
                            }
                        }

                        // A missing report gives an error mail but no exception.
                        if (!ImportFileFound)
                        {
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Sales Invoice FC Import Error ", -1399999267,null, "Hi\r\nPFA", Filepath, "");
                        }
                        else if (ErrorCount == 0)
                        {
                            // The only branch that allows the update.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Sales Invoice FC Import Success  ", -1399999268, null, "Hi\r\nPFA", Filepath, "");
                            hasRecords = true;
                        }
                        else
                        {
                            // The method still returns "Processed.." after this.
                            commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Sales Invoice FC Import Error ", -1399999267, null, "Hi\r\nPFA", Filepath, "");
                        }
                        // Commits the settings query's data access object.
                        IGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // Handled by the catch below.
                    throw new MethodNotAllowedException("No Data Found");
                }

                // The job's last run date is updated only after a clean import.
                if (JobId != -1 && hasRecords)
                {
                    // A separate data access object for the update.
                    IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Sql_Query = @"Update MJOBDEFINE set LASTRUNTIME=':lastruntime' where JOBID=:jobid";
                    // Date text inside the SQL quotes.
                    Sql_Query = Sql_Query.Replace(":lastruntime", CurrDatetime);
                    // Job id as a bare number.
                    Sql_Query = Sql_Query.Replace(":jobid", JobId.ToString());
                    // A failure here comes after the success mail.
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(Sql_Query, LoginDTO, null);
                    // Commits LASTRUNTIME.
                    IGenericLazyLoadingFrameDAL.Commit();
                }

                // Seen only by the completion handler.
                return "Processed..";
            }
            catch (Exception ex)
            {
                // Null only for very early failures.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Rolls back only the latest data access object.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }

                // The subject on an exception is the plain sales error subject, not the FC one
                // used for the import result mails.
                commonFunctionFrameDAL.GenerateMail(LoginDTO, "Norlevan Sales Invoice Import Error ", -1399999267,ex, "", Filepath, "");

                // Logged as fatal by the completion handler.
                throw ex;
            }
            finally
            {
                // Only clears the locals.
                ServiceHandler = null;
                name = "";
                NorlevanSaleRequest = null;
                commonFunctionFrameDAL = null;
                norlevanSaleResponse = null;
                IGenericLazyLoadingFrameDAL = null;
                Sql_Query = null;
                ResultantList = null;
            }
        }
        /// <summary>
        /// Shared completion handler for every background import: logs an error as fatal, a cancel
        /// or a finish as debug.
        /// </summary>
        private void getresultCompleted(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            // A new logger is created for each completion, since the handler keeps no state
            // between calls.
            LoggingDTO Logging = new LoggingDTO();
            // Covers only the logging itself; the import's own outcome arrives already settled in
            // e.
            try
            {
                // e.Error holds the exception the import method rethrew after mailing it.
                if (e.Error != null)
                {
                    // Only the message is logged, not the stack or the inner exception; the full
                    // details went out earlier in the worker's error mail.
                    Logging.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Fatal, null);
                }
                else if (e.Cancelled)
                {
                    // Nothing in this class cancels a run, so this branch depends entirely on the
                    // AsyncFunc wrapper.
                    Logging.Write("Invoice Import Cancelled", FrameworkEnumDTO.LogLevel.Debugging, null);
                }
                else
                {
                    // The same text is written for every import kind and every result string, so
                    // this entry does not say which import finished.
                    Logging.Write("Invoice Import  Finsihed>>", FrameworkEnumDTO.LogLevel.Debugging, null);
                }
            }
            catch (Exception ex)
            {
                // A failure while logging is itself logged at debug level before it is rethrown.
                Logging.Write(ex.Message, FrameworkEnumDTO.LogLevel.Debugging, null);
                // Rethrowing from the handler means a logging failure surfaces on the thread that
                // raised the completion event.
                throw ex;
            }
        }
    }
}
