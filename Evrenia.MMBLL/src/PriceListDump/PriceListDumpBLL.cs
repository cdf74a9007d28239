/*
 * Imports price lists from CSV files in the configured attachment folder. Each row is keyed either
 * by an organization unit code or by an organization group code, and group codes are expanded into
 * the group's member units. An entry method checks the file and starts a worker through AsyncFunc;
 * the worker runs the CSV import, records an event and mails the resulting log folder. The import
 * bulk-copies the CSV into a raw staging table, copies it in sorted order into a working table,
 * fills IDs and sequence numbers with separately committed UPDATE statements, runs stored
 * validation queries, and then either writes a failure report or calls DUMPPRICELISTTOTABLE once
 * per unit. A static mutex lets only one import stage run at a time in the process, and both
 * GUID-named tables are dropped in finally blocks.
 */
using LumenWorks.Framework.IO.Csv;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Evrenia.AdminDAL.DTO.OrganizationUnit;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.FrameworkDAL.LoggingDAL;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.Poco.Lock;
using TalraVia.DTO.PriceList;
using AsyncFunc;
using EventLog = Evrenia.FrameworkDAL.Poco.Event.EventLog;
using LogLevel = Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel;

namespace Evrenia.MMBLL.PriceListDump
{
    /// <summary>
    /// Business logic for importing price lists from CSV files
    /// </summary>
    public class PriceListDumpBLL : IPriceListDumpBLL
    {
        /// <summary>
        /// Attachment folder path. Each entry and import method rebuilds it from the LogPath
        /// setting plus "/AttachmentFolder/". As an instance field it is shared by every call made
        /// on the same object, including the AsyncFunc worker.
        /// </summary>
        string gserverpath = "";

        /// <summary>
        /// Helper used for config reads, substituting named markers in SQL text, converting events
        /// and sending mail. DumpFileNew and DumpFileOuGroupNew create their own local instance and
        /// do not use this one.
        /// </summary>
        Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

        /// <summary>
        /// Logger used only for the debug and fatal lines written around starting the asynchronous
        /// call and inside its completion handler.
        /// </summary>
        LoggingDTO LoggingDTO = new LoggingDTO();

        /// <summary>
        /// Builds the EventLogDTO objects that the worker methods convert to EventLog and save, for
        /// both the success and the failure outcome.
        /// </summary>
        IFillFrameDLLEventLogDTO Fill = new FillFrameDLLEventLogDTO();

        /// <summary>
        /// An unnamed static mutex, so it serialises PriceListCsvImport and
        /// PriceListOUGroupCsvImport across all instances, but only within this process. A Mutex
        /// belongs to the thread that acquired it, so WaitOne and ReleaseMutex must stay in the
        /// same method on the same thread. Both import methods release it in their finally block.
        /// </summary>
        private static Mutex _sessionMutex = new Mutex();

        /// <summary>
        /// Appends a file name to a folder path and makes sure the result stays within that folder
        /// </summary>
        /// <param name="FolderPath"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        private static string GetPathInsideFolder(string FolderPath, string FileName)
        {
            // Resolves the folder to an absolute path and uses the current directory when the
            // folder is null or empty. Relative config values and ".." segments are then compared
            // in the same normalised form as the candidate path.
            string FullFolder = Path.GetFullPath(string.IsNullOrEmpty(FolderPath) ? "." : FolderPath);
            // The trailing separator stops a sibling folder from passing the prefix test. Without
            // it, a folder resolved to "C:\logs\Attach" would also accept "C:\logs\AttachX\a.csv".
            if (!FullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                FullFolder = FullFolder + Path.DirectorySeparatorChar;
            }
            // Plain concatenation, not Path.Combine, so FolderPath must already end with a
            // separator. Every caller here passes a folder built with a trailing "/". Example:
            // "logs/AttachmentFolder/" plus "p.csv" gives "logs/AttachmentFolder/p.csv".
            string CombinedPath = FolderPath + FileName;
            string FullPath = Path.GetFullPath(string.IsNullOrEmpty(CombinedPath) ? "." : CombinedPath);
            // Case-insensitive prefix test on the resolved path. Example: FileName "../x.csv"
            // resolves to the parent of the attachment folder, fails the test, and throws
            // MethodNotAllowedException before any file is touched.
            if (!FullPath.StartsWith(FullFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new MethodNotAllowedException("Invalid file name>>" + FileName);
            }
            // Returns the combined string as built, not the resolved full path, so callers keep
            // the relative or mixed-separator form they passed in.
            return CombinedPath;
        }

        #region PriceListImport

        /// <summary>
        ///PriceListImport function is to import price from list
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool PriceListAsynchImport(string FileName, LoginDTO LoginDTO)
        {
            // Checks the file location and starts PriceListCsvAsynch through AsyncFunc. Returns
            // true after InvokeAsync returns. The outcome of the import is reported through
            // getresultPriceList_Completed, the event log and mail, not through this return value.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDTO = null;
            try
            {
                // The session is opened before any check, so a failure in the config read, the
                // path check or the file test can roll it back in the catch block.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                PriceListAsyncImportDTO PriceListAsyncImportDTO = new PriceListAsyncImportDTO();
                PriceListAsyncImportDTO.FileName = FileName;
                PriceListAsyncImportDTO.LoginDTO = LoginDTO;

                // Rebuilds the shared folder path from the LogPath config value on every call, so
                // a changed setting takes effect on the next import.
                gserverpath = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";

                // Throws for a name that leaves the attachment folder, so the existence test below
                // only ever sees paths inside it.
                string Fpath = GetPathInsideFolder(gserverpath, FileName);
                if (File.Exists(Fpath) == false)
                {
                    // A missing file fails here, synchronously, so the caller receives the
                    // exception directly instead of a background failure mail.
                    throw new MethodNotAllowedException("File No found in Path>>" + Fpath);
                }
                // The wrapped worker receives the DTO carrying the file name and login. It returns
                // the log folder path, or an empty string when validation failed.
                AsyncFunc<PriceListAsyncImportDTO, string> ExecutePriceListAsyncImport = new AsyncFunc<PriceListAsyncImportDTO, string>(PriceListCsvAsynch);
                // The completion handler is attached before InvokeAsync, so it is already
                // registered when the work finishes.
                ExecutePriceListAsyncImport.Completed += new AsyncFuncCompletedEventHandler<string>(getresultPriceList_Completed);
                LoggingDTO.Write("Calling PriceList Import Event Asynchronously", LogLevel.Debug, null);
                ExecutePriceListAsyncImport.InvokeAsync(PriceListAsyncImportDTO);
                LoggingDTO.Write("Called PriceList Import Event Asynchronously", LogLevel.Debug, null);
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back the up-front session and rethrows. No worker has been started if the
                // failure came from the config read, the path check or the missing file.
                if (GenericLazyLoadingFrameDTO != null)
                {
                    GenericLazyLoadingFrameDTO.Rollback();
                }
                throw ex;
            }

        }

        /// <summary>
        /// PriceListCsvAsynch function runs the price list import and records the result
        /// </summary>
        /// <param name="PriceListAsyncImportDTO"></param>
        /// <returns></returns>
        public string PriceListCsvAsynch(PriceListAsyncImportDTO PriceListAsyncImportDTO)
        {
            // Runs on the AsyncFunc worker. Returns the folder from PriceListCsvImport, or an
            // empty string only after a non-custom validation failure, for which
            // PriceListCsvImport has already sent its own mail. PriceListLogHead is declared
            // outside the try so the catch block can pass the attachment folder to the error mail.
            string PriceListLogHead = "";

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDTO = null;
            try
            {
                // This first session is only ever rolled back in the catch block. It is replaced
                // by a new one before the success event is saved.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(PriceListAsyncImportDTO.LoginDTO, false, false);

                PriceListLogHead = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // Sets the flag on the caller's LoginDTO object itself, not on a copy, so every
                // later reader of that object, including the import below, sees the value 1.
                PriceListAsyncImportDTO.LoginDTO.IsValidationRequired = 1;
                // Blocks on the static mutex inside PriceListCsvImport, so from here on concurrent
                // imports in this process run one after another.
                string VPriceListLogHead = PriceListCsvImport(PriceListAsyncImportDTO.FileName, PriceListAsyncImportDTO.LoginDTO);
                // An empty result means the non-custom validation-failure path. In that case
                // nothing is copied here and no completion mail is sent.
                if (VPriceListLogHead != "")
                {
                    // Copies the source CSV from the attachment folder into the returned log
                    // folder and overwrites any copy already there, so the folder holds the input
                    // beside its log files. Both paths go through GetPathInsideFolder, so a name
                    // that leaves either folder throws here.
                    File.Copy(GetPathInsideFolder(PriceListLogHead, PriceListAsyncImportDTO.FileName), GetPathInsideFolder(VPriceListLogHead, PriceListAsyncImportDTO.FileName), true);
                }
                // A fresh session holds the success event, so saving and committing it does not
                // depend on any session used earlier in this method.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(PriceListAsyncImportDTO.LoginDTO, false, false);
                // The success text is written whenever PriceListCsvImport returns, including the
                // empty result after a validation failure. Only an exception leads to the failure
                // branch.
                var EventLogDTO = Fill.FillEventLog("PriceList Import Completed Successfully..", "", -1, PriceListAsyncImportDTO.LoginDTO.UserId, "", "", "PriceList Import Completed with Please check attached log", PriceListAsyncImportDTO.LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, -1, -1, -1, -1, PriceListAsyncImportDTO.LoginDTO.WorkOUId, PriceListAsyncImportDTO.LoginDTO);
                var Event = CommonFunctionDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazyLoadingFrameDTO.SaveWithoutEvent(Event, PriceListAsyncImportDTO.LoginDTO);
                // Committed before the mail is sent. If GenerateMail then throws, the catch block
                // records a failure event as well, so both events end up stored.
                GenericLazyLoadingFrameDTO.Commit();

                if (VPriceListLogHead != "")
                {


                    // Sends a fixed "PFA" body with the log folder as the path argument.
                    // GenerateMail is called directly here, not through GenerateMailError.
                    CommonFunctionDAL.GenerateMail(PriceListAsyncImportDTO.LoginDTO, "PriceList Import Finished", (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, null, "Hi" + System.Environment.NewLine + "PFA", VPriceListLogHead, "");

                }
                return VPriceListLogHead;
            }
            catch (Exception ex)
            {
                // Rolls back whichever session was current when the failure happened: the first
                // one, or the event session if the failure came after it was created.
                if (GenericLazyLoadingFrameDTO != null)
                { GenericLazyLoadingFrameDTO.Rollback(); }
                // The failure event goes into its own new session. Any error while recording it is
                // swallowed after a rollback, so the error mail and the rethrow below still
                // happen.
                try
                {
                    GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(PriceListAsyncImportDTO.LoginDTO, false, false);
                    EventLogDTO EventLogDTO = new EventLogDTO();
                    // Uses the inner exception's message when one exists, otherwise the outer
                    // message. Only one of the two is written into the event text.
                    if (ex.InnerException != null)
                    {
                        EventLogDTO = Fill.FillEventLog("PriceList Import failed to complete  due to " + ex.InnerException.Message, "", -1, PriceListAsyncImportDTO.LoginDTO.UserId, "", "", " MMHead Import Completed UnSuccessfully", PriceListAsyncImportDTO.LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, -1, -1, -1, -1, PriceListAsyncImportDTO.LoginDTO.WorkOUId, PriceListAsyncImportDTO.LoginDTO);
                    }
                    else
                    {
                        EventLogDTO = Fill.FillEventLog("PriceList Import failed to complete  due to " + ex.Message, "", -1, PriceListAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed UnSuccessfully", PriceListAsyncImportDTO.LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, -1, -1, -1, -1, PriceListAsyncImportDTO.LoginDTO.WorkOUId, PriceListAsyncImportDTO.LoginDTO);
                    }
                    var Event = CommonFunctionDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                    GenericLazyLoadingFrameDTO.SaveWithoutEvent(Event, PriceListAsyncImportDTO.LoginDTO);
                    GenericLazyLoadingFrameDTO.Commit();
                }
                catch (Exception)
                {
                    if (GenericLazyLoadingFrameDTO != null)
                    { GenericLazyLoadingFrameDTO.Rollback(); }
                }

                // Mails the error with the attachment folder and the original file name as path
                // and file arguments, then rethrows the original exception object. If the mail
                // itself throws, that exception is propagated and the rethrow is never reached.
                GenerateMailError(PriceListAsyncImportDTO.LoginDTO, "PriceList Import failed to complete", (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, ex, PriceListLogHead, PriceListAsyncImportDTO.FileName);
                throw ex;
            }
        }

        /// <summary>
        /// PriceListCsvImport function is used to Import the PriceList
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string PriceListCsvImport(string FileName, LoginDTO LoginDTO)
        {
            // Loads the CSV into a working table, resolves codes to IDs, numbers the rows, runs
            // the stored validation expressions, and then either reports failures or imports per
            // organization unit. Returns the log folder path, or an empty string when validation
            // fails for a file whose name lacks "PricingCustomImport". The call blocks until no
            // other import in this process holds the mutex.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDTO;
            ILogFrameDAL LogFrameDAL = new LogFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            // Suffix of the working table returned by DumpFileNew. It stays empty if that call
            // fails, and the finally block uses the empty value to skip the DROP.
            string RandonNumber = "";
            IList<OrganizationUnitDTO> OrganizationUnitList = null;
            Stopwatch stopwatch;
            try
            {
                // The stopwatch starts before the mutex wait, so the timing written later includes
                // any time spent queued behind another import.
                stopwatch = Stopwatch.StartNew();
                stopwatch.Start();
                // Set before the mutex wait and before any session below is created, so every
                // session in this method is built from a LoginDTO that already carries this value.
                LoginDTO.IsTransactionBeginRequired = 2;
                // Held from before the dump tables are created until after the per-unit calls. Two
                // imports in this process therefore never interleave their lookups, validations or
                // stored-procedure calls.
                _sessionMutex.WaitOne();
                gserverpath = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // The name is checked again here because this method is public and can be reached
                // without going through the asynchronous entry method.
                var FileNamePath = GetPathInsideFolder(gserverpath, FileName);
                // Creates and fills the working table and returns its 32-character hex suffix.
                // Every query below puts that suffix in place of the :secondid marker.
                RandonNumber = DumpFileNew(FileNamePath, FileName, LoginDTO);
                // Marker names and values for ChangedByNamedParam, paired by position: ouid with
                // WorkOUId, preiodid with WorkPeriodId, secondid with the table suffix. The lookup
                // queries use only :secondid; the validation expressions loaded later may use any
                // of the three.
                var DumpParameters = new string[] { "ouid", "preiodid", "secondid" };
                var DumpValues = new object[] { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, RandonNumber };
                string LookupUpdateQuery = "";
                // Each lookup step gets its own session and commit, so the updates persist one at
                // a time. Their order matters, because later steps read columns filled by earlier
                // ones.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Sets OUID by matching OUCODE against the unit master. The UPDATE ... FROM join
                // touches matching rows only, so a row with an unknown code keeps the value it was
                // copied with.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
              SET    OUID = MORGANIZATIONUNIT.ouid 
              FROM   MORGANIZATIONUNIT 
              WHERE  DUMPPRICELIST:secondid.OUCODE = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE  
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                // ExceuteQuery runs the substituted text, and the commit makes the OUID values
                // visible to the separate sessions that follow.
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                // ITEMID has to be filled before the SKU step, which joins on it.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // An item code missing from MITEM leaves that row's ITEMID unchanged, and the SKU
                // step then cannot join that row either.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid 
         SET    ITEMID = MITEM.ITEMID       
         FROM   MITEM  
         WHERE  DUMPPRICELIST:secondid.ITEMCODE = MITEM.ITEMCODE 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // For items flagged for SKU tracking or price points, SKUID is forced to -1. All
                // other items are matched to MSKU by a composite code. Example: ITEMCODE "A1" with
                // SKUCODE "RED" matches SKUCODE "A1-RED"; with SKUCODE NULL and MRP 250 it matches
                // "A1-250". The MRP branch is taken when SKUCODE is NULL or empty. A CSV row always
                // carries a string here, empty when the cell or column is blank.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid 
        SET    SKUID = CASE WHEN  (MITEM.ISSKUTRACKINGAPPLICABLE=1 OR MITEM.ISPRICEPOINTAPPLICABLE=1)THEN -1 ELSE  MSKU.SKUID END       
        FROM   MSKU  ,MITEM 
        WHERE  1=1
               AND DUMPPRICELIST:secondid.ITEMID=MITEM.ITEMID
               AND MSKU.ITEMID=MITEM.ITEMID
               AND  CASE WHEN   NULLIF(DUMPPRICELIST:secondid.SKUCODE,'') IS NOT NULL 
                   THEN (DUMPPRICELIST:secondid.ITEMCODE+'-'+ DUMPPRICELIST:secondid.SKUCODE)  
                   ELSE (DUMPPRICELIST:secondid.ITEMCODE+'-'+ CAST(DUMPPRICELIST:secondid.MRP AS VARCHAR(10))) END =MSKU.SKUCODE 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                // Stores the composite SKU key for every row, whether or not a SKU was found,
                // using the same NULLIF rule as the SKU match, so an empty SKUCODE falls back to
                // the MRP form.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The dense rank further down groups rows on ACTUALSKUCODE, so this column must be
                // filled before that step runs.
                LookupUpdateQuery = @" UPDATE DUMPPRICELIST:secondid 
                    SET
               ACTUALSKUCODE =  CASE WHEN   NULLIF(DUMPPRICELIST:secondid.SKUCODE,'') IS NOT NULL 
                                THEN (DUMPPRICELIST:secondid.ITEMCODE+'-'+ DUMPPRICELIST:secondid.SKUCODE)  
                                ELSE (DUMPPRICELIST:secondid.ITEMCODE+'-'+ CAST(DUMPPRICELIST:secondid.MRP AS VARCHAR(10))) END  
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();


                // Fills PRICELISTTYPEID from the code column that the bulk copy loaded from the
                // CSV's pricelisttype header. The dense rank and SLNO steps below both depend on
                // it.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid 
       SET    PRICELISTTYPEID = MPRICELISTTYPE.PRICELISTTYPEID 
       FROM   MPRICELISTTYPE  
       WHERE  DUMPPRICELIST:secondid.PRICELISTTYPECODE = MPRICELISTTYPE.PRICELISTTYPECODE  
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Numbers rows 1, 2, 3 and so on in ID order. The IDs were assigned in the sort
                // order of the dump insert, so ROWSLNO follows that order. Example: IDs 11, 12 and
                // 15 become 1, 2 and 3.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
      SET    ROWSLNO = SUB.ROWSLNO
      FROM   (SELECT ID,Row_number() OVER(ORDER BY id)ROWSLNO
              FROM   DUMPPRICELIST:secondid)SUB WHERE SUB.ID=DUMPPRICELIST:secondid.ID 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Fills CHARGEID from CHARGECODE, which holds the CSV's charge column. A charge
                // code with no match leaves the row as it was.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
       SET    CHARGEID = MCHARGE.CHARGEID
       FROM   MCHARGE  
       WHERE  DUMPPRICELIST:secondid.CHARGECODE = MCHARGE.CHARGECODE 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();


                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Both end-date rewrites run before the dense rank, which casts WITHEFFECTTO to
                // date.
                LookupUpdateQuery = @"update DUMPPRICELIST:secondid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-12-99'";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Whether this literal also matches other capitalisations such as "31-DEC-99"
                // depends on the column's collation.
                LookupUpdateQuery = @"update DUMPPRICELIST:secondid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-dEC-99'";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();


                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Gives the same number, with no gaps, to every row sharing item code, composite
                // SKU key, start date, end date and price list type. Example: if the lowest key is
                // A1/A1-RED from 1-Apr to 31-Dec-9999 with type 3, its two rows both get 1, and a
                // row starting 1-May gets 2. OUID is not part of the key, so identical keys in
                // different units share a number.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
     SET    CALCULATEDPRICELISTID = SUB.CALCULATEDPRICELISTID
     FROM   (SELECT ID,DENSE_RANK() OVER(ORDER BY ITEMCODE,ACTUALSKUCODE,cast(WITHEFFECTFROM as date),cast(WITHEFFECTTO as date),PRICELISTTYPEID)CALCULATEDPRICELISTID
             FROM   DUMPPRICELIST:secondid)SUB WHERE SUB.ID=DUMPPRICELIST:secondid.ID 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                // If any row's date text cannot be cast to date, the statement fails with a
                // conversion error and the whole import stops here.
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Replaces the CSV's SLNO with a sequence within each group of rows that share
                // OUID, ITEMID, SKUID and PRICELISTTYPEID, in ID order. Example: three such rows
                // with IDs 4, 7 and 9 get 1, 2 and 3. Rows with NULL in a partition column are
                // grouped together.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
        SET    SLNO = SUB.SLNO
        FROM  (SELECT ID,
                      Row_number() OVER(PARTITION BY OUid, Itemid, skuid, PRICELISTTYPEID ORDER BY ID) SLNO
               FROM   DUMPPRICELIST:secondid)SUB
        WHERE  1 = 1
               AND DUMPPRICELIST:secondid.ID = SUB.ID 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                // This session runs the lock-validation queries. It is committed only when none of
                // them returns rows.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Every run writes into a new GUID-named subfolder under LogPath/PriceListDUMP, so
                // repeated or concurrent runs never share log files.
                string LogFolder = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/PriceListDUMP/" + Guid.NewGuid().ToString() + "/";
                if (!Directory.Exists(LogFolder))
                {
                    Directory.CreateDirectory(LogFolder);
                }

                // Header text for BulkPriceList.txt. The timestamp uses the server's local clock
                // in day-month-year order.
                string msg = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n";
                msg = msg + "Lock Code:- BULKPRICELISTIMPORT\r\n";
                msg = msg + "Lock Description:- Bulk PriceList Validation Before Importing\r\n";
                msg = msg + "For Database:- " + LoginDTO.DatabaseName + "\r\n";
                msg = msg + "Lock Created By:- " + LoginDTO.UserCode + "\r\n";

                LogFrameDAL.WriteLog(LogFolder, "BulkPriceList.txt", msg, false);
                string query = "";
                string querya = "";
                List<LockValidation> LockExpressionsList;
                // To retrieve the list from database:
                LockExpressionsList = (List<LockValidation>)GenericLazyLoadingFrameDTO.GetCondition<LockValidation>("Lock.Id", (int)Evrenia.FrameworkDAL.DTO.Enum.LockConstant.LockConstants.BULKPRICELISTIMPORTLOCKVALIDATION, OperationType.Equal, LoginDTO);
                // Target for a copy of the input file, used only when a check fails. Building it
                // here makes a name that leaves the folder throw before any validation runs.
                string LogFolderFilePath = GetPathInsideFolder(LogFolder, FileName);
                // Sorted by SlNo so the checks run, and appear in the report, in a fixed order.
                // The report numbers them by position in this list (1, 2, 3 ...), not by SlNo.
                LockExpressionsList = LockExpressionsList.OrderBy(x => x.SlNo).ToList();
                bool Logvalidation = false;
                for (int i = 0; i < LockExpressionsList.Count; i++)
                {
                    querya = LockExpressionsList[i].Expression;
                    // Substitutes the :ouid, :preiodid and :secondid markers, so an expression can
                    // refer to the current unit, period and working table.
                    querya = CommonFunctionDAL.ChangedByNamedParam(querya, DumpParameters, DumpValues);
                    var DataTable = GenericLazyLoadingFrameDTO.ExceuteSelectQuery(querya, LoginDTO, -1, -1);
                    // Any returned row marks the whole file as failed. The loop still continues,
                    // so the report lists every failing check and not just the first one.
                    if (DataTable.Count > 0)
                    {
                        LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", "\r\n\r\n", false);
                        Logvalidation = true;
                        ArrayList ColumnName = new ArrayList();
                        // Column names come from a separate schema call on the same query text.
                        // They head the block and decide whether result items are read as single
                        // values or as arrays.
                        ColumnName = ApplicationConnection.GetTableSchema(querya, LoginDTO);
                        var ColString = "";
                        for (int j = 0; j < ColumnName.Count; j++)
                        {
                            // Each name is left-aligned in a 30-character column. PadRight never
                            // truncates, so a longer value pushes the following columns to the
                            // right.
                            ColString = ColString + ColumnName[j].ToString().PadRight(30);
                        }
                        LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", (i + 1).ToString() + "." + LockExpressionsList[i].Description + "\r\n\r\n", false);
                        LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", ColString + "\r\n", false);
                        // With one column, each result item is a single value. With more columns,
                        // each item is an object array holding one element per column.
                        if (ColumnName.Count == 1)
                        {
                            foreach (object Str in DataTable)
                            {


                                var TestStr = "";
                                if (Str != null)
                                {
                                    TestStr = TestStr + Str.ToString().PadRight(30);

                                }
                                else
                                {
                                    // A null single value is written as "NULL" without padding,
                                    // while a null cell in a multi-column row is written as "Null"
                                    // padded to 30 characters.
                                    TestStr = TestStr + "NULL";

                                }
                                LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", TestStr, false);
                            }
                        }
                        else
                        {
                            foreach (object Str in DataTable)
                            {
                                Console.WriteLine(Str);

                                // The cast assumes every multi-column result item is an object
                                // array. Any other item type throws InvalidCastException and ends
                                // the import.
                                object[] TestObject = (object[])Str;
                                var TestStr = "";
                                // A row whose width differs from the schema's column count stops
                                // the whole import with the UNIB0181 message, instead of writing a
                                // misaligned line.
                                if (ColumnName.Count != TestObject.Length)
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                }
                                for (int p = 0; p < TestObject.Length; p++)
                                {
                                    if (TestObject[p] != null)
                                    {
                                        TestStr = TestStr + TestObject[p].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        TestStr = TestStr + "Null".PadRight(30);
                                    }
                                }

                                LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", TestStr, false);
                            }

                        }

                    }

                }

                // On validation failure the input is copied beside the report and no data reaches
                // the stored procedure. The working table is still dropped in the finally block.
                if (Logvalidation == true)
                {
                    File.Copy(FileNamePath, LogFolderFilePath, true);
                    // A file whose name contains "PricingCustomImport" returns the folder, so the
                    // calling worker copies the file and sends the "PFA" mail. Any other file gets
                    // the failure mail here and returns an empty string.
                    if (FileName.Contains("PricingCustomImport"))
                    {
                        return LogFolder;
                    }
                    else
                    {
                        GenerateMailError(LoginDTO, "Bulk PirceList validation Failed", (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, null, LogFolder, "");
                        return "";
                    }
                }
                else
                {
                    // Commits the validation session before the import loop, which uses a new
                    // session and direct connection calls.
                    GenericLazyLoadingFrameDTO.Commit();

                    stopwatch.Stop();
                    var elapsed_time = stopwatch.ElapsedMilliseconds;
                    // Writes the milliseconds from method start up to the end of validation,
                    // including any mutex wait, to Timing.txt in the same log folder.
                    LogFrameDAL.WriteLog(LogFolder, "Timing.txt", "Total Timimng Before Import " + elapsed_time.ToString(), false);

                    string ImportLog = "";
                    GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // One entry for each distinct OUID and OUCODE pair, sorted by OUID. A code
                    // that matched no unit keeps its copied OUID and still forms its own pair.
                    string QueryString = @"SELECT DISTINCT OUID as OrganizationUnitId,OUCODE as OrganizationUnitCode FROM  DUMPPRICELIST:tableid order by OUID
";
                    // Plain Replace on :tableid instead of ChangedByNamedParam. The suffix is a
                    // GUID without hyphens, so it only adds hex digits to the table name.
                    QueryString = QueryString.Replace(":tableid", RandonNumber.ToString());
                    OrganizationUnitList = GenericLazyLoadingFrameDTO.ExceuteSelectQuery<OrganizationUnitDTO>(QueryString, LoginDTO, -1, -1);
                    for (int l = 0; l < OrganizationUnitList.Count; l++)
                    {
                        try
                        {
                            // The procedure call is built by text replacement: unit ID, user ID
                            // and, inside quotes, the table suffix. Example: unit 12 and user 5
                            // give "exec DUMPPRICELISTTOTABLE 12,5,'<suffix>'".
                            QueryString = @"exec  DUMPPRICELISTTOTABLE @OUID,@USERID,'@TABLEID' ";
                            QueryString = QueryString.Replace("@OUID", OrganizationUnitList[l].OrganizationUnitId.ToString());
                            QueryString = QueryString.Replace("@USERID", LoginDTO.UserId.ToString());
                            QueryString = QueryString.Replace("@TABLEID", RandonNumber.ToString());
                            // Runs through ApplicationConnection directly rather than through the
                            // open DAL session.
                            ApplicationConnection.Executequery(QueryString, LoginDTO);
                            ImportLog = ImportLog + "Record saved for OUCODE " + OrganizationUnitList[l].OrganizationUnitCode + System.Environment.NewLine;
                        }
                        catch (Exception ex)
                        {
                            // A failing unit is logged, with the inner message when one exists,
                            // and the loop moves on. One bad unit does not stop the others, and
                            // the method still returns the folder.
                            if (ex.InnerException != null)
                            {
                                ImportLog = ImportLog + "Record not saved for " + OrganizationUnitList[l].OrganizationUnitCode + " because of " + ex.InnerException.Message + System.Environment.NewLine + System.Environment.NewLine;
                            }
                            else
                            {
                                ImportLog = ImportLog + "Record not saved for " + OrganizationUnitList[l].OrganizationUnitCode + " because of " + ex.Message + System.Environment.NewLine + System.Environment.NewLine;
                            }
                        }
                    }

                    GenericLazyLoadingFrameDTO.Commit();

                    // Writes the per-unit results, such as "Record saved for OUCODE U01" or
                    // "Record not saved for U02 because of ...", to IMPORT.txt in the log folder.
                    CommonFunctionDAL.WriteJosnToFile(ImportLog, LogFolder + "\\IMPORT.txt");
                    return LogFolder;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success, on validation failure and on error alike. It drops the working
                // table whenever DumpFileNew returned a suffix.
                OrganizationUnitList = null;
                string Query = @"DROP TABLE DUMPPRICELIST:tableid
";
                Query = Query.Replace(":tableid", RandonNumber);
                if (RandonNumber != "")
                {
                    ApplicationConnection.Executequery(Query, LoginDTO);
                }
                // Must run on the thread that called WaitOne. A Mutex released by a thread that
                // does not own it throws ApplicationException.
                _sessionMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// function is used to Dump the File
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="FileName"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        private string DumpFileNew(string FilePath, string FileName, LoginDTO LoginDTO)
        {
            // Loads the CSV into two GUID-suffixed copies of DUMPPRICELIST: a raw table filled by
            // SqlBulkCopy, and a working table filled from it in sorted order with identity values
            // preserved. Returns the working table's suffix. The raw table is dropped in finally,
            // while the working table is left for the caller. The local CommonFunctionDAL hides
            // the field of the same name.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            // Suffix of the raw bulk-copy table. RandonNumber names the working table that is
            // returned to the caller.
            string RandonNumber1 = "";
            string RandonNumber = "";
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDTO = null;
            try
            {
                //To dump the Database
                RandonNumber1 = Guid.NewGuid().ToString();
                RandonNumber1 = RandonNumber1.Replace("-", "");
                RandonNumber = Guid.NewGuid().ToString();
                RandonNumber = RandonNumber.Replace("-", "");
                string[] Parameters = new string[] { "newid", "secondid" };
                Object[] Values = new object[] { RandonNumber1, RandonNumber };
                //Create the dump Tables
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // SELECT INTO with a condition that is never true copies DUMPPRICELIST's columns,
                // types and identity property into a new, empty table.
                string query1 = "Select * into DUMPPRICELIST:newid from DUMPPRICELIST where 1<>1";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The working table is created the same way. Its identity column is the one later
                // filled with explicit values.
                query1 = "Select * into DUMPPRICELIST:secondid from DUMPPRICELIST where 1<>1";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                //Create the DataTable 
                DataTable dt = new DataTable();
                string[] headers = null;

                // With hasHeaders set to true, CsvReader consumes the first line as field headers,
                // and the reads below index the remaining records by position.
                using (var csv = new CsvReader(new StreamReader(FilePath), true))
                {
                    // Header names are compared after ToLower, so "ItemCode", "ITEMCODE" and
                    // "itemcode" all map to the same field.
                    headers = csv.GetFieldHeaders();
                    int fieldCount = csv.FieldCount;
                    // These DataTable column names are the bulk-copy source names. Their order
                    // must match the order of the values passed to dt.Rows.Add for each record.
                    dt.Columns.Add("ITEMCODE", typeof(string));
                    dt.Columns.Add("SKUCODE", typeof(string));
                    dt.Columns.Add("WITHEFFECTFROM", typeof(string));
                    dt.Columns.Add("WITHEFFECTTO", typeof(string));
                    dt.Columns.Add("MRP", typeof(double));
                    dt.Columns.Add("SLNO", typeof(int));
                    dt.Columns.Add("PRICELISTTYPE", typeof(string));
                    dt.Columns.Add("RATE", typeof(double));
                    dt.Columns.Add("DISCOUNT", typeof(double));
                    dt.Columns.Add("CHARGE", typeof(string));
                    dt.Columns.Add("REMARKS", typeof(string));
                    dt.Columns.Add("DISCOUNTPERCENT", typeof(string));
                    dt.Columns.Add("OUCODE", typeof(string));
                    dt.Columns.Add("ITEMCOST", typeof(double));
                    dt.Columns.Add("BASICPURCHASERATE", typeof(double));
                    dt.Columns.Add("BASICSALESRATE", typeof(double));
                    dt.Columns.Add("BASICTRANSFERRATE", typeof(double));
                    dt.Columns.Add("DETAILNETRATE", typeof(double));
                    // Presence flags for the five optional rate columns, set once from the header
                    // row. An absent rate column gets -2100000000 in every row instead of 0, so a
                    // missing column and a zero cell are stored differently.
                    bool HasItemCost = false;
                    bool HasBasicPurchaseRate = false;
                    bool HasBasicSalesRate = false;
                    bool HasBasicTransferRate = false;
                    bool HasDetailNetRate = false;

                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "itemcost")
                        {
                            HasItemCost = true;
                            break;
                        }
                    }
                    for (int j = 0; j < fieldCount; j++)
                    {
                        // Each rate has two accepted header names, and either one sets the flag.
                        // Example: "PurchaseRate" counts the same as "BasicPurchaseRate".
                        if (headers[j].ToString().ToLower() == "basicpurchaserate" || headers[j].ToString().ToLower() == "purchaserate")
                        {
                            HasBasicPurchaseRate = true;
                            break;
                        }
                    }
                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "basicsalesrate" || headers[j].ToString().ToLower() == "salesrate")
                        {
                            HasBasicSalesRate = true;
                            break;
                        }
                    }
                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "basictransferrate" || headers[j].ToString().ToLower() == "transferrate")
                        {
                            HasBasicTransferRate = true;
                            break;
                        }
                    }
                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "detailnetrate" || headers[j].ToString().ToLower() == "netrate")
                        {
                            HasDetailNetRate = true;
                            break;
                        }
                    }


                    // Builds one DataTable row per CSV record by testing every header for each
                    // record.
                    while (csv.ReadNextRecord())
                    {
                        // Per-record defaults: strings start empty and numbers start at 0. A
                        // column missing from the file leaves these defaults, except for the five
                        // rate columns handled after the scan.
                        string ITEMCODE = "";
                        string SKUCODE = "";
                        string WITHEFFECTFROM = "";
                        string WITHEFFECTTO = "";
                        double MRP = 0;
                        int SLNO = 0;
                        string PRICELISTTYPE = "";
                        double RATE = 0;
                        double DISCOUNT = 0;
                        string CHARGE = "";
                        string REMARKS = "";
                        double DISCOUNTPERCENT = 0;
                        string OUCODE = "";
                        double ITEMCOST = 0;
                        double BASICPURCHASERATE = 0;
                        double BASICSALESRATE = 0;
                        double BASICTRANSFERRATE = 0;
                        double DETAILNETRATE = 0;

                        // Each header is tested against every known name without an else, so when
                        // a name appears twice the later column wins. The same holds for a file
                        // that has both "purchaserate" and "basicpurchaserate".
                        for (int i = 0; i < fieldCount; i++)
                        {
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                ITEMCODE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                SKUCODE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "witheffectfrom")
                            {
                                WITHEFFECTFROM = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "witheffectto")
                            {
                                WITHEFFECTTO = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "mrp")
                            {
                                MRP = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "slno")
                            {
                                // A non-integer SLNO such as "1.5" throws here. The stored value
                                // is later replaced by the per-group sequence in the import
                                // method.
                                SLNO = Convert.ToInt32(csv[i]); ;
                            }
                            if (headers[i].ToString().ToLower() == "pricelisttype")
                            {
                                PRICELISTTYPE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "rate")
                            {
                                RATE = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "discount")
                            {
                                DISCOUNT = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "charge")
                            {
                                CHARGE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "remarks")
                            {
                                REMARKS = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "discountpercent")
                            {
                                // An empty discountpercent cell is accepted and leaves the value
                                // at 0.
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    DISCOUNTPERCENT = Convert.ToDouble(csv[i]);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "oucode")
                            {
                                OUCODE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemcost")
                            {
                                ITEMCOST = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "basicpurchaserate" || headers[i].ToString().ToLower() == "purchaserate")
                            {
                                BASICPURCHASERATE = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "basicsalesrate" || headers[i].ToString().ToLower() == "salesrate")
                            {
                                BASICSALESRATE = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "basictransferrate" || headers[i].ToString().ToLower() == "transferrate")
                            {
                                BASICTRANSFERRATE = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "detailnetrate" || headers[i].ToString().ToLower() == "netrate")
                            {
                                DETAILNETRATE = Convert.ToDouble(csv[i]);
                            }

                        }
                        // Driven by the header flags rather than by each cell, so the value
                        // appears in every record of a file without the column and is never
                        // substituted when the column exists.
                        if (HasItemCost == false)
                        {
                            ITEMCOST = -2100000000;
                        }
                        if (HasBasicPurchaseRate == false)
                        {
                            BASICPURCHASERATE = -2100000000;
                        }
                        if (HasBasicSalesRate == false)
                        {
                            BASICSALESRATE = -2100000000;
                        }
                        if (HasBasicTransferRate == false)
                        {
                            BASICTRANSFERRATE = -2100000000;
                        }
                        if (HasDetailNetRate == false)
                        {
                            DETAILNETRATE = -2100000000;
                        }
                        // Values are positional and must follow the column order defined above.
                        dt.Rows.Add(ITEMCODE, SKUCODE, WITHEFFECTFROM, WITHEFFECTTO, MRP, SLNO, PRICELISTTYPE, RATE, DISCOUNT, CHARGE, REMARKS, DISCOUNTPERCENT, OUCODE, ITEMCOST, BASICPURCHASERATE, BASICSALESRATE, BASICTRANSFERRATE, DETAILNETRATE);
                    }
                }

                //Object Server Connection
                ServerConfigDTO serverConfigDTO = new ServerConfigDTO();
                // The bulk copy needs a plain connection string, built here from the login's
                // server configuration rather than taken from a DAL session.
                serverConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);
                string ServerConnection = ApplicationConnection.FormConnectionString(serverConfigDTO.ServerIP, serverConfigDTO.DbType, serverConfigDTO.DatabaseName, serverConfigDTO.DatabaseUserId, serverConfigDTO.DatabasePassword, serverConfigDTO.DatabasePort);
                string connString = ServerConnection;

                // SqlBulkCopy opens its own connection, so this load is not part of any DAL
                // transaction. Rolling back a session later does not remove these rows.
                using (SqlBulkCopy bulkcopy = new SqlBulkCopy(connString))
                {
                    // Concatenates the same prefix and suffix that ChangedByNamedParam substituted
                    // for :newid, so it names the raw table created above.
                    bulkcopy.DestinationTableName = "DUMPPRICELIST" + RandonNumber1;


                    //Map the CSV columns with that of the database table
                    bulkcopy.ColumnMappings.Add("ITEMCODE", "ITEMCODE");
                    bulkcopy.ColumnMappings.Add("SKUCODE", "SKUCODE");
                    bulkcopy.ColumnMappings.Add("WITHEFFECTFROM", "WITHEFFECTFROM");
                    bulkcopy.ColumnMappings.Add("WITHEFFECTTO", "WITHEFFECTTO");
                    bulkcopy.ColumnMappings.Add("MRP", "MRP");
                    bulkcopy.ColumnMappings.Add("SLNO", "SLNO");
                    // Two columns are renamed on the way in, PRICELISTTYPE to PRICELISTTYPECODE
                    // and CHARGE to CHARGECODE, because those are the columns the lookup updates
                    // read.
                    bulkcopy.ColumnMappings.Add("PRICELISTTYPE", "PRICELISTTYPECODE");
                    bulkcopy.ColumnMappings.Add("RATE", "RATE");
                    bulkcopy.ColumnMappings.Add("DISCOUNT", "DISCOUNT");
                    bulkcopy.ColumnMappings.Add("CHARGE", "CHARGECODE");
                    bulkcopy.ColumnMappings.Add("REMARKS", "REMARKS");
                    bulkcopy.ColumnMappings.Add("DISCOUNTPERCENT", "DISCOUNTPERCENT");
                    bulkcopy.ColumnMappings.Add("OUCODE", "OUCODE");
                    bulkcopy.ColumnMappings.Add("ITEMCOST", "ITEMCOST");
                    bulkcopy.ColumnMappings.Add("BASICPURCHASERATE", "BASICPURCHASERATE");
                    bulkcopy.ColumnMappings.Add("BASICSALESRATE", "BASICSALESRATE");
                    bulkcopy.ColumnMappings.Add("BASICTRANSFERRATE", "BASICTRANSFERRATE");
                    bulkcopy.ColumnMappings.Add("DETAILNETRATE", "DETAILNETRATE");

                    //Write from the source to the destination.
                    bulkcopy.BatchSize = 0;

                    // BatchSize 0 sends all rows as one batch, so a row the server rejects fails
                    // the whole load.
                    bulkcopy.WriteToServer(dt);
                    bulkcopy.Close();
                }
                //to Insert all the dump into table
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // #DUMPPRICELIST is a local temporary table that exists only on the connection
                // that created it. The statements that fill and read it must therefore all run in
                // this one session.
                query1 = "Select * into #DUMPPRICELIST from DUMPPRICELIST:newid where 1<>1";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);

                // Rewrites the short end date in the raw table before copying, so the date casts
                // in the sorted insert see the four-digit year.
                query1 = @"update DUMPPRICELIST:newid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-12-99'";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);

                // Inserted with ORDER BY and without an ID column, so the temp table's identity
                // values are generated in this sort order. The later ROWSLNO and SLNO numbering
                // follows that order. A date that cannot be cast fails this statement.
                query1 = @"INSERT Into #DUMPPRICELIST
            (ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE) 
            select ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE 
            from DUMPPRICELIST:newid
            order by OUID,itemcode, CASE WHEN   DUMPPRICELIST:newid.SKUCODE IS NOT NULL 
                       THEN (DUMPPRICELIST:newid.ITEMCODE+'-'+ DUMPPRICELIST:newid.SKUCODE)  
                       ELSE (DUMPPRICELIST:newid.ITEMCODE+'-'+ CAST(DUMPPRICELIST:newid.MRP AS VARCHAR(10))) END,cast(DUMPPRICELIST:newid.WITHEFFECTFROM as date),cast(DUMPPRICELIST:newid.WITHEFFECTTO as date)  
";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);


                // IDENTITY_INSERT lets the ID values from the temp table be stored in the working
                // table unchanged. It is switched off again in the same batch, because only one
                // table per session may have it on at a time.
                query1 = @"SET IDENTITY_INSERT DUMPPRICELIST:secondid ON
                                    INSERT Into DUMPPRICELIST:secondid
                                    (ID,ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE) 
                                    select ID,ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE 
                                    from #DUMPPRICELIST
                                    SET IDENTITY_INSERT DUMPPRICELIST:secondid OFF 
";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);
                // A single commit covers the temp table, the end-date rewrite and both inserts.
                GenericLazyLoadingFrameDTO.Commit();
                // The raw table is dropped by the finally block on this successful path as well.
                return RandonNumber;
            }
            catch (Exception ee)
            {
                // Rolls back the session open at the point of failure, then rethrows to the import
                // method.
                if (GenericLazyLoadingFrameDTO != null)
                {
                    GenericLazyLoadingFrameDTO.Rollback();
                }
                throw ee;
            }//Drop Table
            finally
            {
                // The drop runs on both success and failure. RandonNumber1 is assigned in the
                // method's first statement, so the empty check only skips the drop when GUID
                // creation itself failed.
                string Query = @"DROP TABLE DUMPPRICELIST:tableid
";
                Query = Query.Replace(":tableid", RandonNumber1);
                if (RandonNumber1 != "")
                {
                    ApplicationConnection.Executequery(Query, LoginDTO);
                }
            }
        }

        /// <summary>
        /// To handle the error and send it by mail while importing
        /// </summary>
        /// <param name="LoginDTO"></param>
        /// <param name="Subject"></param>
        /// <param name="EventTypeId"></param>
        /// <param name="Error"></param>
        /// <param name="Path"></param>
        /// <param name="FileName"></param>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            // Builds a plain-text body and passes it to GenerateMail together with Path and
            // FileName. With an exception, the body holds its message and, if present, the full
            // inner exception text, which includes its type and stack trace. With null, it reads
            // "Validation Failed".
            try
            {
                string msg = "";
                if (Error != null)
                {
                    msg = "Hi" + System.Environment.NewLine + Subject + " error occured" + System.Environment.NewLine + System.Environment.NewLine + "Error Message: " + Error.Message + System.Environment.NewLine + System.Environment.NewLine;
                    if (Error.InnerException != null)
                    {
                        msg = msg + "Inner Exception: " + Error.InnerException + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine;
                    }
                }
                else
                {
                    msg = "Hi" + System.Environment.NewLine + "Validation Failed" + System.Environment.NewLine;
                }


                CommonFunctionDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, msg, Path, FileName);
            }
            catch (Exception ex)
            {
                // Mail failures propagate to the caller. In the worker's catch block this
                // exception then takes the place of the import's original one.
                throw ex;

            }
        }

        /// <summary>
        ///  getresultPriceList this is reflect the event to client asynchronously for update status in client side
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getresultPriceList_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            // Logs the outcome of the asynchronous import: the error message at Fatal level when
            // e.Error is set, otherwise a Debug line for cancellation or completion. Error is
            // checked first, so a call that both failed and was cancelled is logged as an error.
            try
            {
                if (e.Error != null)
                {

                    LoggingDTO.Write(e.Error.Message, LogLevel.Fatal, null);
                }
                else if (e.Cancelled == true)
                {
                    LoggingDTO.Write("PriceList Import Cancelled", LogLevel.Debug, null);
                }
                else
                {
                    LoggingDTO.Write("PriceList Import  Finsihed>>", LogLevel.Debug, null);
                }
            }
            catch (Exception ex)
            {
                // An exception raised while logging is written at Debug level and then rethrown
                // out of the event handler.
                LoggingDTO.Write(ex.Message, LogLevel.Debug, null);
                throw ex;
            }

        }

        public bool ImportPriceListFromGb3ToGb4(PriceListAsyncImportDTO PriceListAsyncImportDTO, LoginDTO LoginDTO)
        {
            // Fetches price list JSON from WebUri, strips its wrapper, converts it to CSV in the
            // attachment folder and starts the import through PriceListAsynchImport. Returns false
            // only when the response holds no entries, and true once the import has been started.
            ServiceHandler ServiceFunction = new ServiceHandler();//Used for calling GB3 service
            try
            {
                string JosnString = ServiceFunction.CallThirdPartyhttpsService(PriceListAsyncImportDTO.WebUri, "GET", LoginDTO);
                // The marker is written with single quotes and switched to double quotes, so it
                // reads {"entries":{"entry": for the replacement.
                string Sub = "{'entries':{'entry':";
                Sub = Sub.Replace("'", "\"");
                // Removes the opening wrapper and then every "}}" in the text, not only the
                // closing pair. Example: {"entries":{"entry":[{"a":1}]}} becomes [{"a":1}].
                JosnString = JosnString.Replace(Sub, "");
                JosnString = JosnString.Replace("}}", "");
                string SubEnd = "{'entries':{";
                SubEnd = SubEnd.Replace("'", "\"");
                // An empty response {"entries":{}} has no "entry" prefix, loses its "}}", and then
                // equals this marker exactly. That is the only case that returns false.
                if (SubEnd != JosnString)
                {
                    // Every other remaining text, whatever its shape, goes to
                    // WriteJsonStringToCsv, which produces the CSV content written below.
                    var CSVString = CommonFunctionDAL.WriteJsonStringToCsv(JosnString);

                    var RandomL = Guid.NewGuid().ToString();
                    RandomL = RandomL.Replace("-", "");
                    gserverpath = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                    // The name combines a timestamp with a hyphen-free GUID, so each call writes a
                    // fresh file and the name contains no path separators.
                    var FileName = "PriceListImport" + DateTime.Now.ToString("dd-MMM-yyyyHHmmssss") + RandomL + ".csv";
                    string Fpath = gserverpath + FileName;
                    CommonFunctionDAL.WriteJosnToFile(CSVString, Fpath);

                    // Starts the import of the file just written. Its return value is not checked,
                    // and any exception it throws is rethrown from this method.
                    PriceListAsynchImport(FileName, LoginDTO);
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
            finally
            {
                ServiceFunction = null;
            }
        }

        #endregion


        #region PriceListImport

        /// <summary>
        ///PriceListImport function is to import price from list
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool PriceListOuGroupAsynchImport(string FileName, LoginDTO LoginDTO)
        {
            // Same flow as PriceListAsynchImport, but it starts PriceListCsvOUGroupAsynch, which
            // expects an ougroupcode column instead of oucode.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDTO = null;
            try
            {
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                PriceListAsyncImportDTO PriceListAsyncImportDTO = new PriceListAsyncImportDTO();
                PriceListAsyncImportDTO.FileName = FileName;
                PriceListAsyncImportDTO.LoginDTO = LoginDTO;

                gserverpath = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";

                // The same folder check as the per-unit import, so a name that leaves the
                // attachment folder fails before any work starts.
                string Fpath = GetPathInsideFolder(gserverpath, FileName);
                if (File.Exists(Fpath) == false)
                {
                    throw new MethodNotAllowedException("File No found in Path>>" + Fpath);
                }
                // Shares getresultPriceList_Completed with the per-unit import, so the completion
                // log lines do not show which kind of import finished.
                AsyncFunc<PriceListAsyncImportDTO, string> ExecutePriceListAsyncImport = new AsyncFunc<PriceListAsyncImportDTO, string>(PriceListCsvOUGroupAsynch);
                ExecutePriceListAsyncImport.Completed += new AsyncFuncCompletedEventHandler<string>(getresultPriceList_Completed);
                LoggingDTO.Write("Calling PriceList Import Event Asynchronously", LogLevel.Debug, null);
                ExecutePriceListAsyncImport.InvokeAsync(PriceListAsyncImportDTO);
                LoggingDTO.Write("Called PriceList Import Event Asynchronously", LogLevel.Debug, null);
                return true;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDTO != null)
                {
                    GenericLazyLoadingFrameDTO.Rollback();
                }
                throw ex;
            }

        }

        /// <summary>
        /// PriceListCsvOUGroupAsynch function runs the price list import by organization group and records the result
        /// </summary>
        /// <param name="PriceListAsyncImportDTO"></param>
        /// <returns></returns>
        public string PriceListCsvOUGroupAsynch(PriceListAsyncImportDTO PriceListAsyncImportDTO)
        {
            // Mirrors PriceListCsvAsynch step for step but calls PriceListOUGroupCsvImport. The
            // event and mail texts are identical, so they do not show which kind of import ran.
            string PriceListLogHead = "";

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDTO = null;
            try
            {
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(PriceListAsyncImportDTO.LoginDTO, false, false);

                PriceListLogHead = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // As in the per-unit worker, this changes the caller's LoginDTO object itself
                // before the import reads it.
                PriceListAsyncImportDTO.LoginDTO.IsValidationRequired = 1;
                string VPriceListLogHead = PriceListOUGroupCsvImport(PriceListAsyncImportDTO.FileName, PriceListAsyncImportDTO.LoginDTO);
                if (VPriceListLogHead != "")
                {
                    // After a custom-import validation failure this overwrites the copy the import
                    // already made into the log folder.
                    File.Copy(GetPathInsideFolder(PriceListLogHead, PriceListAsyncImportDTO.FileName), GetPathInsideFolder(VPriceListLogHead, PriceListAsyncImportDTO.FileName), true);
                }
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(PriceListAsyncImportDTO.LoginDTO, false, false);
                // Written whenever the import returns without throwing, including its empty result
                // after a validation failure.
                var EventLogDTO = Fill.FillEventLog("PriceList Import Completed Successfully..", "", -1, PriceListAsyncImportDTO.LoginDTO.UserId, "", "", "PriceList Import Completed with Please check attached log", PriceListAsyncImportDTO.LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, -1, -1, -1, -1, PriceListAsyncImportDTO.LoginDTO.WorkOUId, PriceListAsyncImportDTO.LoginDTO);
                var Event = CommonFunctionDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazyLoadingFrameDTO.SaveWithoutEvent(Event, PriceListAsyncImportDTO.LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                if (VPriceListLogHead != "")
                {


                    CommonFunctionDAL.GenerateMail(PriceListAsyncImportDTO.LoginDTO, "PriceList Import Finished", (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, null, "Hi" + System.Environment.NewLine + "PFA", VPriceListLogHead, "");

                }
                return VPriceListLogHead;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDTO != null)
                { GenericLazyLoadingFrameDTO.Rollback(); }
                // The failure event is recorded in a separate session, and any error while doing
                // so is swallowed so the mail and rethrow below still run.
                try
                {
                    GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(PriceListAsyncImportDTO.LoginDTO, false, false);
                    EventLogDTO EventLogDTO = new EventLogDTO();
                    if (ex.InnerException != null)
                    {
                        EventLogDTO = Fill.FillEventLog("PriceList Import failed to complete  due to " + ex.InnerException.Message, "", -1, PriceListAsyncImportDTO.LoginDTO.UserId, "", "", " MMHead Import Completed UnSuccessfully", PriceListAsyncImportDTO.LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, -1, -1, -1, -1, PriceListAsyncImportDTO.LoginDTO.WorkOUId, PriceListAsyncImportDTO.LoginDTO);
                    }
                    else
                    {
                        EventLogDTO = Fill.FillEventLog("PriceList Import failed to complete  due to " + ex.Message, "", -1, PriceListAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed UnSuccessfully", PriceListAsyncImportDTO.LoginDTO.MachineIP, (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, -1, -1, -1, -1, PriceListAsyncImportDTO.LoginDTO.WorkOUId, PriceListAsyncImportDTO.LoginDTO);
                    }
                    var Event = CommonFunctionDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                    GenericLazyLoadingFrameDTO.SaveWithoutEvent(Event, PriceListAsyncImportDTO.LoginDTO);
                    GenericLazyLoadingFrameDTO.Commit();
                }
                catch (Exception)
                {
                    if (GenericLazyLoadingFrameDTO != null)
                    { GenericLazyLoadingFrameDTO.Rollback(); }
                }

                // If sending this mail throws, that exception replaces the original one for the
                // caller.
                GenerateMailError(PriceListAsyncImportDTO.LoginDTO, "PriceList Import failed to complete", (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, ex, PriceListLogHead, PriceListAsyncImportDTO.FileName);
                throw ex;
            }
        }

        /// <summary>
        /// PriceListOUGroupCsvImport function is used to Import the PriceList by organization group
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string PriceListOUGroupCsvImport(string FileName, LoginDTO LoginDTO)
        {
            // Same pipeline as PriceListCsvImport, run over a working table from
            // DumpFileOuGroupNew whose rows are already expanded from group codes to member units.
            // It differs in four ways: an extra OUGROUPID lookup, a price list number keyed by
            // unit instead of by type, a sequence partitioned by that number, and a separate lock
            // for the validation expressions.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDTO;
            ILogFrameDAL LogFrameDAL = new LogFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            string RandonNumber = "";
            IList<OrganizationUnitDTO> OrganizationUnitList = null;
            Stopwatch stopwatch;
            try
            {
                stopwatch = Stopwatch.StartNew();
                stopwatch.Start();
                // Set before the mutex wait and before any session is created, as in the per-unit
                // import.
                LoginDTO.IsTransactionBeginRequired = 2;
                // Shares the same static mutex as the per-unit import, so a group import and a
                // unit import never overlap within this process.
                _sessionMutex.WaitOne();
                gserverpath = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                var FileNamePath = GetPathInsideFolder(gserverpath, FileName);
                // Returns the suffix of a working table that holds one row per member unit for
                // each CSV row.
                RandonNumber = DumpFileOuGroupNew(FileNamePath, FileName, LoginDTO);
                var DumpParameters = new string[] { "ouid", "preiodid", "secondid" };
                var DumpValues = new object[] { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, RandonNumber };
                string LookupUpdateQuery = "";
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // OUID was already copied from the group detail during the dump. This update sets
                // it again from the OUCODE taken from the unit master.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
              SET    OUID = MORGANIZATIONUNIT.ouid 
              FROM   MORGANIZATIONUNIT 
              WHERE  DUMPPRICELIST:secondid.OUCODE = MORGANIZATIONUNIT.ORGANIZATIONUNITCODE  
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Fills OUGROUPID from the group code carried on every expanded row. A row whose
                // group code matched nothing keeps the value it was copied with.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid 
              SET    OUGROUPID = MORGANIZATIONGROUP.ORGANIZATIONGROUPID 
              FROM   MORGANIZATIONGROUP  
              WHERE  DUMPPRICELIST:secondid.OUGROUPCODE = MORGANIZATIONGROUP.ORGANIZATIONGROUPCODE 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();


                // ITEMID has to be filled before the SKU step, which joins on it.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid 
         SET    ITEMID = MITEM.ITEMID       
         FROM   MITEM  
         WHERE  DUMPPRICELIST:secondid.ITEMCODE = MITEM.ITEMCODE 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                // Uses the SKU rule of the per-unit import, so it needs ITEMID from the previous
                // step.
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid 
        SET    SKUID = CASE WHEN  (MITEM.ISSKUTRACKINGAPPLICABLE=1 OR MITEM.ISPRICEPOINTAPPLICABLE=1)THEN -1 ELSE  MSKU.SKUID END       
        FROM   MSKU  ,MITEM 
        WHERE  1=1
               AND DUMPPRICELIST:secondid.ITEMID=MITEM.ITEMID
               AND MSKU.ITEMID=MITEM.ITEMID
               AND  CASE WHEN   NULLIF(DUMPPRICELIST:secondid.SKUCODE,'') IS NOT NULL 
                   THEN (DUMPPRICELIST:secondid.ITEMCODE+'-'+ DUMPPRICELIST:secondid.SKUCODE)  
                   ELSE (DUMPPRICELIST:secondid.ITEMCODE+'-'+ CAST(DUMPPRICELIST:secondid.MRP AS VARCHAR(10))) END =MSKU.SKUCODE 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // ACTUALSKUCODE feeds the dense rank below, so it must be filled first.
                LookupUpdateQuery = @" UPDATE DUMPPRICELIST:secondid 
                    SET
               ACTUALSKUCODE =  CASE WHEN   NULLIF(DUMPPRICELIST:secondid.SKUCODE,'') IS NOT NULL 
                                THEN (DUMPPRICELIST:secondid.ITEMCODE+'-'+ DUMPPRICELIST:secondid.SKUCODE)  
                                ELSE (DUMPPRICELIST:secondid.ITEMCODE+'-'+ CAST(DUMPPRICELIST:secondid.MRP AS VARCHAR(10))) END  
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();


                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid 
       SET    PRICELISTTYPEID = MPRICELISTTYPE.PRICELISTTYPEID 
       FROM   MPRICELISTTYPE  
       WHERE  DUMPPRICELIST:secondid.PRICELISTTYPECODE = MPRICELISTTYPE.PRICELISTTYPECODE  
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // In this variant the working table generated its own IDs on insert, so ROWSLNO
                // follows the order in which that insert stored the rows.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
      SET    ROWSLNO = SUB.ROWSLNO
      FROM   (SELECT ID,Row_number() OVER(ORDER BY id)ROWSLNO
              FROM   DUMPPRICELIST:secondid)SUB WHERE SUB.ID=DUMPPRICELIST:secondid.ID 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
       SET    CHARGEID = MCHARGE.CHARGEID
       FROM   MCHARGE  
       WHERE  DUMPPRICELIST:secondid.CHARGECODE = MCHARGE.CHARGECODE 
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();


                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Both end-date rewrites run before the dense rank casts WITHEFFECTTO to date. A
                // value that still cannot be converted fails the statement.
                LookupUpdateQuery = @"update DUMPPRICELIST:secondid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-12-99'";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                LookupUpdateQuery = @"update DUMPPRICELIST:secondid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-dEC-99'";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();


                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Numbers rows by unit, item code, composite SKU key and dates, without the price
                // list type. Example: the same item, SKU and dates for units 10 and 11 get two
                // different numbers, while two rows for unit 10 that differ only in type share
                // one.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
    SET    CALCULATEDPRICELISTID = SUB.CALCULATEDPRICELISTID
    FROM   (SELECT ID,DENSE_RANK() OVER(ORDER BY OUID,ITEMCODE,ACTUALSKUCODE,cast(WITHEFFECTFROM as date),cast(WITHEFFECTTO as date))CALCULATEDPRICELISTID
            FROM   DUMPPRICELIST:secondid)SUB WHERE SUB.ID=DUMPPRICELIST:secondid.ID  
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Partitioned by the number just computed instead of PRICELISTTYPEID, so SLNO
                // counts rows within each unit's price list. Example: two rows for unit 10 sharing
                // item, SKU and number get 1 and 2 in ID order.
                LookupUpdateQuery = @"UPDATE DUMPPRICELIST:secondid
        SET    SLNO = SUB.SLNO
        FROM  (SELECT ID,
                      Row_number() OVER(PARTITION BY OUid, Itemid, skuid, CALCULATEDPRICELISTID ORDER BY ID) SLNO
               FROM   DUMPPRICELIST:secondid)SUB
        WHERE  1 = 1
               AND DUMPPRICELIST:secondid.ID = SUB.ID  
";
                LookupUpdateQuery = CommonFunctionDAL.ChangedByNamedParam(LookupUpdateQuery, DumpParameters, DumpValues);
                GenericLazyLoadingFrameDTO.ExceuteQuery(LookupUpdateQuery, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // A new GUID folder per run, so group and unit imports never write into the same
                // report.
                string LogFolder = CommonFunctionDAL.ReadValueFromCommonConfig("LogPath") + "/PriceListDUMP/" + Guid.NewGuid().ToString() + "/";
                if (!Directory.Exists(LogFolder))
                {
                    Directory.CreateDirectory(LogFolder);
                }

                string msg = "Log generated On:- " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n";
                msg = msg + "Lock Code:- BULKPRICELISTIMPORT\r\n";
                msg = msg + "Lock Description:- Bulk PriceList Validation Before Importing\r\n";
                msg = msg + "For Database:- " + LoginDTO.DatabaseName + "\r\n";
                msg = msg + "Lock Created By:- " + LoginDTO.UserCode + "\r\n";

                LogFrameDAL.WriteLog(LogFolder, "BulkPriceList.txt", msg, false);
                string query = "";
                string querya = "";
                List<LockValidation> LockExpressionsList;
                // To retrieve the list from database:
                LockExpressionsList = (List<LockValidation>)GenericLazyLoadingFrameDTO.GetCondition<LockValidation>("Lock.Id", (int)Evrenia.FrameworkDAL.DTO.Enum.LockConstant.LockConstants.BULKPRICELISTOUGROUPIMPORTLOCKVALIDATION, OperationType.Equal, LoginDTO);
                string LogFolderFilePath = GetPathInsideFolder(LogFolder, FileName);
                LockExpressionsList = LockExpressionsList.OrderBy(x => x.SlNo).ToList();
                bool Logvalidation = false;
                for (int i = 0; i < LockExpressionsList.Count; i++)
                {
                    querya = LockExpressionsList[i].Expression;
                    querya = CommonFunctionDAL.ChangedByNamedParam(querya, DumpParameters, DumpValues);
                    // Any returned row marks the file as failed, but the loop keeps going so every
                    // failing check is reported.
                    var DataTable = GenericLazyLoadingFrameDTO.ExceuteSelectQuery(querya, LoginDTO, -1, -1);
                    if (DataTable.Count > 0)
                    {
                        LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", "\r\n\r\n", false);
                        Logvalidation = true;
                        ArrayList ColumnName = new ArrayList();
                        ColumnName = ApplicationConnection.GetTableSchema(querya, LoginDTO);
                        var ColString = "";
                        for (int j = 0; j < ColumnName.Count; j++)
                        {
                            ColString = ColString + ColumnName[j].ToString().PadRight(30);
                        }
                        LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", (i + 1).ToString() + "." + LockExpressionsList[i].Description + "\r\n\r\n", false);
                        LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", ColString + "\r\n", false);
                        if (ColumnName.Count == 1)
                        {
                            foreach (object Str in DataTable)
                            {


                                var TestStr = "";
                                if (Str != null)
                                {
                                    TestStr = TestStr + Str.ToString().PadRight(30);

                                }
                                else
                                {
                                    TestStr = TestStr + "NULL";

                                }
                                LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", TestStr, false);
                            }
                        }
                        else
                        {
                            foreach (object Str in DataTable)
                            {
                                Console.WriteLine(Str);

                                object[] TestObject = (object[])Str;
                                var TestStr = "";
                                // A result row whose width differs from the schema stops the
                                // import with the UNIB0181 message.
                                if (ColumnName.Count != TestObject.Length)
                                {
                                    throw new MethodNotAllowedException(ExceptionMessages.UNIB0181);
                                }
                                for (int p = 0; p < TestObject.Length; p++)
                                {
                                    if (TestObject[p] != null)
                                    {
                                        TestStr = TestStr + TestObject[p].ToString().PadRight(30);
                                    }
                                    else
                                    {
                                        TestStr = TestStr + "Null".PadRight(30);
                                    }
                                }

                                LogFrameDAL.WriteLog(LogFolder, "PriceListValidation.txt", TestStr, false);
                            }

                        }

                    }

                }

                // Outcome handling matches PriceListCsvImport: report and input copy on failure,
                // per-unit stored-procedure calls otherwise.
                if (Logvalidation == true)
                {
                    File.Copy(FileNamePath, LogFolderFilePath, true);
                    if (FileName.Contains("PricingCustomImport"))
                    {
                        return LogFolder;
                    }
                    else
                    {
                        GenerateMailError(LoginDTO, "Bulk PirceList validation Failed", (int)Evrenia.FrameworkDAL.DTO.Enum.EventTypeConstants.EventTypeConstant.MMHead, null, LogFolder, "");
                        return "";
                    }
                }
                else
                {
                    GenericLazyLoadingFrameDTO.Commit();

                    stopwatch.Stop();
                    var elapsed_time = stopwatch.ElapsedMilliseconds;
                    LogFrameDAL.WriteLog(LogFolder, "Timing.txt", "Total Timimng Before Import " + elapsed_time.ToString(), false);

                    string ImportLog = "";
                    GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    string QueryString = @"SELECT DISTINCT OUID as OrganizationUnitId,OUCODE as OrganizationUnitCode FROM  DUMPPRICELIST:tableid order by OUID
";
                    QueryString = QueryString.Replace(":tableid", RandonNumber.ToString());
                    // Each unit produced by the group expansion becomes its own entry. A group of
                    // three units therefore leads to three procedure calls and three log lines.
                    OrganizationUnitList = GenericLazyLoadingFrameDTO.ExceuteSelectQuery<OrganizationUnitDTO>(QueryString, LoginDTO, -1, -1);
                    for (int l = 0; l < OrganizationUnitList.Count; l++)
                    {
                        try
                        {
                            QueryString = @"exec  DUMPPRICELISTTOTABLE @OUID,@USERID,'@TABLEID' ";
                            QueryString = QueryString.Replace("@OUID", OrganizationUnitList[l].OrganizationUnitId.ToString());
                            QueryString = QueryString.Replace("@USERID", LoginDTO.UserId.ToString());
                            QueryString = QueryString.Replace("@TABLEID", RandonNumber.ToString());
                            ApplicationConnection.Executequery(QueryString, LoginDTO);
                            ImportLog = ImportLog + "Record saved for OUCODE " + OrganizationUnitList[l].OrganizationUnitCode + System.Environment.NewLine;
                        }
                        catch (Exception ex)
                        {
                            // A failing unit is logged and skipped while the remaining units are
                            // still processed.
                            if (ex.InnerException != null)
                            {
                                ImportLog = ImportLog + "Record not saved for " + OrganizationUnitList[l].OrganizationUnitCode + " because of " + ex.InnerException.Message + System.Environment.NewLine + System.Environment.NewLine;
                            }
                            else
                            {
                                ImportLog = ImportLog + "Record not saved for " + OrganizationUnitList[l].OrganizationUnitCode + " because of " + ex.Message + System.Environment.NewLine + System.Environment.NewLine;
                            }
                        }
                    }

                    GenericLazyLoadingFrameDTO.Commit();

                    CommonFunctionDAL.WriteJosnToFile(ImportLog, LogFolder + "\\IMPORT.txt");
                    return LogFolder;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The working table is dropped whenever DumpFileOuGroupNew returned a suffix, and
                // the mutex is then released on the same thread that acquired it.
                OrganizationUnitList = null;
                string Query = @"DROP TABLE DUMPPRICELIST:tableid
";
                Query = Query.Replace(":tableid", RandonNumber);
                if (RandonNumber != "")
                {
                    ApplicationConnection.Executequery(Query, LoginDTO);
                }
                _sessionMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// function is used to Dump the File
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="FileName"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        private string DumpFileOuGroupNew(string FilePath, string FileName, LoginDTO LoginDTO)
        {
            // Same two-table load as DumpFileNew, except that the CSV carries ougroupcode instead
            // of oucode and each row is multiplied by the group's member units on its way to the
            // working table. The working table assigns its own identity values instead of
            // receiving explicit ones.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            string RandonNumber1 = "";
            string RandonNumber = "";
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDTO = null;
            try
            {
                //To dump the Database
                RandonNumber1 = Guid.NewGuid().ToString();
                RandonNumber1 = RandonNumber1.Replace("-", "");
                RandonNumber = Guid.NewGuid().ToString();
                RandonNumber = RandonNumber.Replace("-", "");
                string[] Parameters = new string[] { "newid", "secondid" };
                Object[] Values = new object[] { RandonNumber1, RandonNumber };
                //Create the dump Tables
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The raw table copies DUMPPRICELIST's structure, empty, through a condition that
                // is never true.
                string query1 = "Select * into DUMPPRICELIST:newid from DUMPPRICELIST where 1<>1";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                query1 = "Select * into DUMPPRICELIST:secondid from DUMPPRICELIST where 1<>1";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);
                GenericLazyLoadingFrameDTO.Commit();

                //Create the DataTable 
                DataTable dt = new DataTable();
                string[] headers = null;

                using (var csv = new CsvReader(new StreamReader(FilePath), true))
                {
                    headers = csv.GetFieldHeaders();
                    int fieldCount = csv.FieldCount;
                    dt.Columns.Add("ITEMCODE", typeof(string));
                    dt.Columns.Add("SKUCODE", typeof(string));
                    dt.Columns.Add("WITHEFFECTFROM", typeof(string));
                    dt.Columns.Add("WITHEFFECTTO", typeof(string));
                    dt.Columns.Add("MRP", typeof(double));
                    dt.Columns.Add("SLNO", typeof(int));
                    dt.Columns.Add("PRICELISTTYPE", typeof(string));
                    dt.Columns.Add("RATE", typeof(double));
                    dt.Columns.Add("DISCOUNT", typeof(double));
                    dt.Columns.Add("CHARGE", typeof(string));
                    dt.Columns.Add("REMARKS", typeof(string));
                    dt.Columns.Add("DISCOUNTPERCENT", typeof(string));
                    // OUGROUPCODE takes the place of OUCODE. A file that also has an oucode column
                    // still loads, but that column is ignored because no header test matches it
                    // here.
                    dt.Columns.Add("OUGROUPCODE", typeof(string));
                    dt.Columns.Add("ITEMCOST", typeof(double));
                    dt.Columns.Add("BASICPURCHASERATE", typeof(double));
                    dt.Columns.Add("BASICSALESRATE", typeof(double));
                    dt.Columns.Add("BASICTRANSFERRATE", typeof(double));
                    dt.Columns.Add("DETAILNETRATE", typeof(double));
                    bool HasItemCost = false;
                    bool HasBasicPurchaseRate = false;
                    bool HasBasicSalesRate = false;
                    bool HasBasicTransferRate = false;
                    bool HasDetailNetRate = false;

                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "itemcost")
                        {
                            HasItemCost = true;
                            break;
                        }
                    }
                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "basicpurchaserate" || headers[j].ToString().ToLower() == "purchaserate")
                        {
                            HasBasicPurchaseRate = true;
                            break;
                        }
                    }
                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "basicsalesrate" || headers[j].ToString().ToLower() == "salesrate")
                        {
                            HasBasicSalesRate = true;
                            break;
                        }
                    }
                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "basictransferrate" || headers[j].ToString().ToLower() == "transferrate")
                        {
                            HasBasicTransferRate = true;
                            break;
                        }
                    }
                    for (int j = 0; j < fieldCount; j++)
                    {
                        if (headers[j].ToString().ToLower() == "detailnetrate" || headers[j].ToString().ToLower() == "netrate")
                        {
                            HasDetailNetRate = true;
                            break;
                        }
                    }


                    while (csv.ReadNextRecord())
                    {
                        string ITEMCODE = "";
                        string SKUCODE = "";
                        string WITHEFFECTFROM = "";
                        string WITHEFFECTTO = "";
                        double MRP = 0;
                        int SLNO = 0;
                        string PRICELISTTYPE = "";
                        double RATE = 0;
                        double DISCOUNT = 0;
                        string CHARGE = "";
                        string REMARKS = "";
                        double DISCOUNTPERCENT = 0;
                        string OUGROUPCODE = "";
                        double ITEMCOST = 0;
                        double BASICPURCHASERATE = 0;
                        double BASICSALESRATE = 0;
                        double BASICTRANSFERRATE = 0;
                        double DETAILNETRATE = 0;

                        for (int i = 0; i < fieldCount; i++)
                        {
                            if (headers[i].ToString().ToLower() == "itemcode")
                            {
                                ITEMCODE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "skucode")
                            {
                                SKUCODE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "witheffectfrom")
                            {
                                WITHEFFECTFROM = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "witheffectto")
                            {
                                WITHEFFECTTO = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "mrp")
                            {
                                MRP = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "slno")
                            {
                                SLNO = Convert.ToInt32(csv[i]); ;
                            }
                            if (headers[i].ToString().ToLower() == "pricelisttype")
                            {
                                PRICELISTTYPE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "rate")
                            {
                                RATE = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "discount")
                            {
                                DISCOUNT = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "charge")
                            {
                                CHARGE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "remarks")
                            {
                                REMARKS = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "discountpercent")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    DISCOUNTPERCENT = Convert.ToDouble(csv[i]);
                                }
                            }
                            if (headers[i].ToString().ToLower() == "ougroupcode")
                            {
                                OUGROUPCODE = Convert.ToString(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "itemcost")
                            {
                                ITEMCOST = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "basicpurchaserate" || headers[i].ToString().ToLower() == "purchaserate")
                            {
                                BASICPURCHASERATE = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "basicsalesrate" || headers[i].ToString().ToLower() == "salesrate")
                            {
                                BASICSALESRATE = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "basictransferrate" || headers[i].ToString().ToLower() == "transferrate")
                            {
                                BASICTRANSFERRATE = Convert.ToDouble(csv[i]);
                            }
                            if (headers[i].ToString().ToLower() == "detailnetrate" || headers[i].ToString().ToLower() == "netrate")
                            {
                                DETAILNETRATE = Convert.ToDouble(csv[i]);
                            }

                        }
                        // As in DumpFileNew, a rate column absent from the header gets -2100000000
                        // in every record.
                        if (HasItemCost == false)
                        {
                            ITEMCOST = -2100000000;
                        }
                        if (HasBasicPurchaseRate == false)
                        {
                            BASICPURCHASERATE = -2100000000;
                        }
                        if (HasBasicSalesRate == false)
                        {
                            BASICSALESRATE = -2100000000;
                        }
                        if (HasBasicTransferRate == false)
                        {
                            BASICTRANSFERRATE = -2100000000;
                        }
                        if (HasDetailNetRate == false)
                        {
                            DETAILNETRATE = -2100000000;
                        }
                        dt.Rows.Add(ITEMCODE, SKUCODE, WITHEFFECTFROM, WITHEFFECTTO, MRP, SLNO, PRICELISTTYPE, RATE, DISCOUNT, CHARGE, REMARKS, DISCOUNTPERCENT, OUGROUPCODE, ITEMCOST, BASICPURCHASERATE, BASICSALESRATE, BASICTRANSFERRATE, DETAILNETRATE);
                    }
                }

                //Object Server Connection
                ServerConfigDTO serverConfigDTO = new ServerConfigDTO();
                serverConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);
                string ServerConnection = ApplicationConnection.FormConnectionString(serverConfigDTO.ServerIP, serverConfigDTO.DbType, serverConfigDTO.DatabaseName, serverConfigDTO.DatabaseUserId, serverConfigDTO.DatabasePassword, serverConfigDTO.DatabasePort);
                string connString = ServerConnection;

                using (SqlBulkCopy bulkcopy = new SqlBulkCopy(connString))
                {
                    // Names the raw table created from the :newid marker, by the same prefix and
                    // suffix.
                    bulkcopy.DestinationTableName = "DUMPPRICELIST" + RandonNumber1;


                    //Map the CSV columns with that of the database table
                    bulkcopy.ColumnMappings.Add("ITEMCODE", "ITEMCODE");
                    bulkcopy.ColumnMappings.Add("SKUCODE", "SKUCODE");
                    bulkcopy.ColumnMappings.Add("WITHEFFECTFROM", "WITHEFFECTFROM");
                    bulkcopy.ColumnMappings.Add("WITHEFFECTTO", "WITHEFFECTTO");
                    bulkcopy.ColumnMappings.Add("MRP", "MRP");
                    bulkcopy.ColumnMappings.Add("SLNO", "SLNO");
                    bulkcopy.ColumnMappings.Add("PRICELISTTYPE", "PRICELISTTYPECODE");
                    bulkcopy.ColumnMappings.Add("RATE", "RATE");
                    bulkcopy.ColumnMappings.Add("DISCOUNT", "DISCOUNT");
                    bulkcopy.ColumnMappings.Add("CHARGE", "CHARGECODE");
                    bulkcopy.ColumnMappings.Add("REMARKS", "REMARKS");
                    bulkcopy.ColumnMappings.Add("DISCOUNTPERCENT", "DISCOUNTPERCENT");
                    // OUGROUPCODE is carried into the raw table so the expansion below can join on
                    // it.
                    bulkcopy.ColumnMappings.Add("OUGROUPCODE", "OUGROUPCODE");
                    bulkcopy.ColumnMappings.Add("ITEMCOST", "ITEMCOST");
                    bulkcopy.ColumnMappings.Add("BASICPURCHASERATE", "BASICPURCHASERATE");
                    bulkcopy.ColumnMappings.Add("BASICSALESRATE", "BASICSALESRATE");
                    bulkcopy.ColumnMappings.Add("BASICTRANSFERRATE", "BASICTRANSFERRATE");
                    bulkcopy.ColumnMappings.Add("DETAILNETRATE", "DETAILNETRATE");

                    //Write from the source to the destination.
                    bulkcopy.BatchSize = 0;

                    bulkcopy.WriteToServer(dt);
                    bulkcopy.Close();
                }
                //to Insert all the dump into table
                GenericLazyLoadingFrameDTO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Local temporary table, visible only on this session's connection, so all
                // statements that use it run here.
                query1 = "Select * into #DUMPPRICELIST from DUMPPRICELIST:newid where 1<>1";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);

                // Rewrites the short end date in the raw table before the expansion copies the
                // rows.
                query1 = @"update DUMPPRICELIST:newid set WITHEFFECTTO='31-Dec-9999' where WITHEFFECTTO='31-12-99'";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);

                // LEFT JOINs expand each CSV row into one row per unit in its group, taking OUCODE
                // from the unit master and OUID from the group detail. Example: group G1 with
                // units U1 and U2 turns one row into two. An unknown group code, or a group with
                // no detail rows, keeps a single row with NULL OUCODE and OUID.
                query1 = @"INSERT Into #DUMPPRICELIST
          (ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE,OUGROUPCODE) 
          select A.ROWSLNO,A.ITEMCODE,A.SKUCODE,A.WITHEFFECTFROM,A.WITHEFFECTTO,A.MRP,A.SLNO,A.PRICELISTTYPECODE,A.RATE,A.DISCOUNT,A.CHARGECODE,A.CALCULATEDPRICELISTID,A.ITEMID,A.SKUID,A.PRICELISTTYPEID,A.CHARGEID,A.ACTUALSKUCODE,A.PRICELISTID,A.PRICELISTIDDETAILID,A.REMARKS,A.DISCOUNTPERCENT,D.ORGANIZATIONUNITCODE AS OUCODE,C.OUID,A.ITEMCOST,A.BASICPURCHASERATE,A.BASICSALESRATE,A.BASICTRANSFERRATE,A.DETAILNETRATE,A.OUGROUPCODE 
          from DUMPPRICELIST:newid a 
           LEFT OUTER JOIN MORGANIZATIONGROUP b ON(a.OUGROUPCODE=b.ORGANIZATIONGROUPCODE)
           LEFT OUTER JOIN MORGANIZATIONGROUPDETAIL c ON(b.ORGANIZATIONGROUPID=c.ORGANIZATIONGROUPID )
           LEFT OUTER JOIN MORGANIZATIONUNIT D ON(C.OUID=D.OUID)
          where 1=1         
          order by  c.OUid, ITEMCODE,SKUCODE, PRICELISTTYPECODE,a.WITHEFFECTFROM,a.WITHEFFECTTO 
";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);


                // No ID column is listed, so the working table generates new identity values here
                // rather than copying those of the temp table.
                query1 = @"INSERT Into DUMPPRICELIST:secondid
                                   (ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE,OUGROUPCODE) 
                                   select ROWSLNO,ITEMCODE,SKUCODE,WITHEFFECTFROM,WITHEFFECTTO,MRP,SLNO,PRICELISTTYPECODE,RATE,DISCOUNT,CHARGECODE,CALCULATEDPRICELISTID,ITEMID,SKUID,PRICELISTTYPEID,CHARGEID,ACTUALSKUCODE,PRICELISTID,PRICELISTIDDETAILID,REMARKS,DISCOUNTPERCENT,OUCODE,OUID,ITEMCOST,BASICPURCHASERATE,BASICSALESRATE,BASICTRANSFERRATE,DETAILNETRATE,OUGROUPCODE 
                                   from #DUMPPRICELIST
";
                query1 = CommonFunctionDAL.ChangedByNamedParam(query1, Parameters, Values);
                GenericLazyLoadingFrameDTO.ExceuteQuery(query1, LoginDTO);
                // One commit covers the temp table, the end-date rewrite and both inserts.
                GenericLazyLoadingFrameDTO.Commit();
                return RandonNumber;
            }
            catch (Exception ee)
            {
                // Rolls back the session open at the failure and rethrows to the import method.
                if (GenericLazyLoadingFrameDTO != null)
                {
                    GenericLazyLoadingFrameDTO.Rollback();
                }
                throw ee;
            }//Drop Table
            finally
            {
                string Query = @"DROP TABLE DUMPPRICELIST:tableid
";
                // The raw table is dropped on both success and failure, since its suffix is
                // assigned in the method's first statement.
                Query = Query.Replace(":tableid", RandonNumber1);
                if (RandonNumber1 != "")
                {
                    ApplicationConnection.Executequery(Query, LoginDTO);
                }
            }
        }

        #endregion


    }
}
