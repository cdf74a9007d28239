/*
 * Checks one or two semicolon-separated upload names against the attachment folder under the
 * configured LogPath. When preprocessing is requested, it runs them through CSV preprocessing into
 * GUID-prefixed copies. It then packs the names and flags into an MMHeadAsyncImportDTO and starts
 * MMHeadCsvAsynch in the background. That method checks the names again, calls MMHeadCsvImport,
 * copies the inputs into the returned log folder, writes a success or failure event-log row in its
 * own NHibernate transaction, and sends mail. EnsureInsideFolder is the guard both methods share,
 * so that no name resolves outside the attachment folder.
 */
using System;
using System.Linq;

using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;

using Evrenia.FrameworkDAL.Poco.Event;

using TalraVia.DTO.MMHead;


using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;

// Added For error Management
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using System.IO;
using AsyncFunc;



namespace Evrenia.MMBLL.MMHeadImport
{
    public partial class MMHeadImportusingDump
    {


        #region MMHsead Import
        /// <summary>
        /// Returns true once the background task has been started, so the import's outcome never
        /// reaches this caller. Only name, count and existence problems found here are thrown back.
        /// IsPreProcess 1 means the files are first run through CSVFileProcessing.
        /// </summary>
        public bool MMHeadAsynchImport(String FileName, Int32 IsPreProcess, Int32 IsSkip, Int32 Type, LoginDTO LoginDTO, Int32 ApprovalDuringImport = 0)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICSVFileProcessing CSVFileProcessing = new CSVFileProcessing();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            String LogPath = "";
            try
            {
                String tempfilename = FileName;
                // Every file name below is joined to this folder by plain string concatenation, so
                // names must be relative to it.
                LogPath = CommonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // Every part is checked before any file is read or copied, e.g. "a.csv;../b.csv"
                // throws on the second part.
                foreach (var part in FileName.Split(';'))
                {
                    EnsureInsideFolder(LogPath, part);
                }

                // Stays "" when there is no usable second file; MMHeadCsvAsynch tests for that
                // value to skip the second copy.
                String filesecond = "";
                if (IsPreProcess == 1)
                {
                    var filesplt = FileName.Split(';');
                    if (filesplt.Length > 2)
                    {
                        throw new MethodNotAllowedException("only two files processing supported..");
                    }
                    if (filesplt.Length == 1)
                    {
                        // The GUID with its dashes removed gives a unique prefix, so the processed
                        // copy is written beside the uploaded file instead of over it.
                        var tempnote = Guid.NewGuid().ToString();
                        tempnote = tempnote.Replace("-", "");
                        // ProcessCSV is given an empty second name here and returns the path of
                        // the processed CSV, which is then copied into the attachment folder.
                        var csvfilepath = CSVFileProcessing.ProcessCSV(Type, FileName, "", LoginDTO);
                        // FileName now names the prefixed copy, so the import reads the processed
                        // file; tempfilename still holds the list as uploaded.
                        FileName = tempnote + FileName;
                        File.Copy(csvfilepath, LogPath + FileName, true);
                        var cvpath = LogPath + FileName;
                        if (File.Exists(cvpath) == false)
                        {
                            throw new MethodNotAllowedException("File No found in Path>>" + cvpath);
                        }
                    }
                    else
                    {
                        for (var i = 0; i < filesplt.Length; i++)
                        {
                            if (i == 0)
                            {
                                var tempnote = Guid.NewGuid().ToString();
                                tempnote = tempnote.Replace("-", "");
                                // Reading filesplt[i + 1] is within bounds because this branch
                                // runs only when there are exactly two parts.
                                var csvfilepath = CSVFileProcessing.ProcessCSV(Type, filesplt[i], filesplt[i + 1], LoginDTO);
                                FileName = tempnote + filesplt[i];
                                File.Copy(csvfilepath, LogPath + FileName, true);
                                var cvpath = LogPath + FileName;
                                if (File.Exists(cvpath) == false)
                                {
                                    throw new MethodNotAllowedException("File No found in Path>>" + cvpath);
                                }
                            }
                            else
                            {
                                // The second file is converted with ProcessCSVAllocation only for
                                // Type 3 or 7; for any other Type, filesecond stays "" and only
                                // the first file is imported.
                                if (Type == 3 || Type == 7)
                                {
                                    String csvfilepath = "";
                                    var tempnote = Guid.NewGuid().ToString();
                                    tempnote = tempnote.Replace("-", "");
                                    csvfilepath = CSVFileProcessing.ProcessCSVAllocation(1, filesplt[i], LoginDTO);
                                    filesecond = tempnote + filesplt[i];
                                    File.Copy(csvfilepath, LogPath + filesecond, true);
                                    var cvpath = LogPath + filesecond;
                                    if (File.Exists(cvpath) == false)
                                    {
                                        throw new MethodNotAllowedException("File No found in Path>>" + cvpath);
                                    }

                                }
                            }
                        }
                    }
                }

                else
                {
                    var filesplt = FileName.Split(';');
                    if (filesplt.Length > 2)
                    {
                        throw new MethodNotAllowedException("only two files processing supported..");
                    }
                    if (filesplt.Length == 1)
                    {
                        // Without preprocessing, a single name is used exactly as given.
                        var cvpath = LogPath + FileName;
                        if (File.Exists(cvpath) == false)
                        {
                            throw new MethodNotAllowedException("File No found in Path>>" + cvpath);
                        }
                    }
                    else
                    {
                        for (var i = 0; i < filesplt.Length; i++)
                        {
                            if (i == 0)
                            {
                                // In the two-file case, FileName is cut down to its first part, so
                                // the DTO no longer carries the ';'.
                                FileName = filesplt[i];
                                var cvpath = LogPath + FileName;
                                if (File.Exists(cvpath) == false)
                                {
                                    throw new MethodNotAllowedException("File No found in Path>>" + cvpath);
                                }
                            }
                            else
                            {
                                filesecond = filesplt[i];
                                var cvpath = LogPath + filesecond;
                                if (File.Exists(cvpath) == false)
                                {
                                    throw new MethodNotAllowedException("File No found in Path>>" + cvpath);
                                }
                            }
                        }
                    }
                }



                MMHeadAsyncImportDTO MMHeadAsyncImportDTO = new MMHeadAsyncImportDTO();
                MMHeadAsyncImportDTO.FileName = FileName;
                MMHeadAsyncImportDTO.SecondFileName = filesecond;
                MMHeadAsyncImportDTO.LoginDTO = LoginDTO;
                MMHeadAsyncImportDTO.IsSkip = IsSkip;
                MMHeadAsyncImportDTO.ApprovalDuringImport = ApprovalDuringImport;

                // ImportIsPreprocess is the inverse of IsPreProcess: IsPreProcess 1 gives 0, and
                // any other value gives 1. For example, IsPreProcess 0 yields ImportIsPreprocess 1
                // and ImportSubTypeId -1.
                if (IsPreProcess == 1)
                {
                    MMHeadAsyncImportDTO.ImportIsPreprocess = 0;
                }
                else
                {
                    MMHeadAsyncImportDTO.ImportIsPreprocess = 1;
                }
                if (IsPreProcess == 1)
                {
                    MMHeadAsyncImportDTO.ImportSubTypeId = Type;
                }
                else
                {
                    MMHeadAsyncImportDTO.ImportSubTypeId = -1;
                }

                // Keeps the original semicolon-separated list, captured before FileName could be
                // replaced by a prefixed name.
                MMHeadAsyncImportDTO.ImportFileNames = tempfilename;
                // The Completed handler is attached before InvokeAsync, so it is in place before
                // the task can finish.
                AsyncFunc<MMHeadAsyncImportDTO, String> task = new AsyncFunc<MMHeadAsyncImportDTO, String>(new Func<MMHeadAsyncImportDTO, String>(MMHeadCsvAsynch));
                task.Completed += new AsyncFuncCompletedEventHandler<String>(getresultMMHead_Completed);
                LoggingDTO.Write("Calling MMHead Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                task.InvokeAsync(MMHeadAsyncImportDTO);
                LoggingDTO.Write("Called MMHead Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                return true;
            }
            catch (Exception exception)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                // Rethrows validation errors such as MethodNotAllowedException to the caller; no
                // background task has started at that point.
                throw exception;
            }
            finally
            {
                CSVFileProcessing = null;
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericLazyLoadingFrameDAL = null;

                LogPath = "";
            }
        }
        /// <summary>
        /// Runs as the background body started by MMHeadAsynchImport. It returns the log folder
        /// path from MMHeadCsvImport, or "" when that call returns no folder.
        /// </summary>
        public string MMHeadCsvAsynch(MMHeadAsyncImportDTO MMHeadAsyncImportDTO)
        {
            String LogPath = "";
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                 LogPath = CommonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                // The names are checked again here because this method is public and takes them
                // straight from the DTO.
                EnsureInsideFolder(LogPath, MMHeadAsyncImportDTO.FileName);
                if (!String.IsNullOrEmpty(MMHeadAsyncImportDTO.SecondFileName))
                {
                    EnsureInsideFolder(LogPath, MMHeadAsyncImportDTO.SecondFileName);
                }
                // Sets the flag on the same LoginDTO object the caller passed in, before the
                // import uses it.
                MMHeadAsyncImportDTO.LoginDTO.IsValidationRequired = 1;
                String LogFilePath = MMHeadCsvImport(MMHeadAsyncImportDTO.FileName, MMHeadAsyncImportDTO.SecondFileName, MMHeadAsyncImportDTO.IsSkip, MMHeadAsyncImportDTO.ImportIsPreprocess, MMHeadAsyncImportDTO.ImportSubTypeId, MMHeadAsyncImportDTO.ImportFileNames, MMHeadAsyncImportDTO.LoginDTO, MMHeadAsyncImportDTO.ApprovalDuringImport);

                // An empty LogFilePath skips both the copying of the inputs and the result mail
                // below.
                if (LogFilePath != "")
                {
                    // Copies the imported files next to the import log, overwriting any earlier
                    // copies with the same name.
                    File.Copy(LogPath + MMHeadAsyncImportDTO.FileName, LogFilePath + MMHeadAsyncImportDTO.FileName, true);
                    if (MMHeadAsyncImportDTO.SecondFileName != "")
                    {
                        File.Copy(LogPath + MMHeadAsyncImportDTO.SecondFileName, LogFilePath + MMHeadAsyncImportDTO.SecondFileName, true);
                    }
                }
                // A fresh DAL is opened after the import, so the event-log row is saved and
                // committed in its own transaction.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                // The code -1399999670 passed here is the same one the success mail uses below.
                EventLogDTO EventLogDTO = FillEventLogDTO.FillEventLog("MMHead Import Completed Successfully..", "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed with Please check attached log", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                EventLog EventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(EventLog, MMHeadAsyncImportDTO.LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                if (LogFilePath != "")
                {
                    // If IMPORT.txt in the log folder contains "Record not saved for ", the error
                    // mail is sent; otherwise the finished mail is sent. Both attach LogFilePath.
                    String str = CommonFunctionFrameDAL.GetStringFromFile(LogFilePath + @"\IMPORT.txt");
                    if (str.Contains("Record not saved for "))
                    {
                        CommonFunctionFrameDAL.GenerateMail(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import Error............", -1399999499, null, "Hi\r\nPFA", LogFilePath, "");
                    }
                    else
                    {
                        CommonFunctionFrameDAL.GenerateMail(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import Finished", -1399999670, null, "Hi\r\nPFA", LogFilePath, "");
                    }
                }
                return LogFilePath;
            }
            catch (Exception exception)
            {
                // Rolls back the event-log transaction when the failure happened after it was
                // opened.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                // The failure is logged inside its own try, so an error while logging is swallowed
                // after a rollback and the original exception is the one rethrown.
                try
                {
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(MMHeadAsyncImportDTO.LoginDTO, false, false);
                    EventLogDTO EventLogDTO = new EventLogDTO();
                    // The inner exception's message is used whenever one is present; otherwise the
                    // outer message is used.
                    if (exception.InnerException != null)
                    {
                        EventLogDTO = FillEventLogDTO.FillEventLog("MMHead Import failed to complete  due to " + exception.InnerException.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", " MMHead Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    }
                    else
                    {
                        EventLogDTO = FillEventLogDTO.FillEventLog("MMHead Import failed to complete  due to " + exception.Message, "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "", "MMHead Import Completed UnSuccessfully", MMHeadAsyncImportDTO.LoginDTO.MachineIP, -1399999670, -1, -1, -1, -1, MMHeadAsyncImportDTO.LoginDTO.WorkOUId, MMHeadAsyncImportDTO.LoginDTO);
                    }
                    EventLog EventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                    GenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(EventLog, MMHeadAsyncImportDTO.LoginDTO);
                    GenericLazyLoadingFrameDAL.Commit();
                }
                catch (Exception)
                {
                    if (GenericLazyLoadingFrameDAL != null)
                    {
                        GenericLazyLoadingFrameDAL.Rollback();
                    }
                }
                // The error mail is sent whether or not the failure log was saved, and it refers
                // to the input file in the attachment folder, not the log folder.
                GenerateMailError(MMHeadAsyncImportDTO.LoginDTO, "MMHead Import failed to complete", -1399999499, exception, LogPath, MMHeadAsyncImportDTO.FileName);
                throw exception;
            }
            finally
            {
                FillEventLogDTO = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Throws MethodNotAllowedException when folder + name, once normalized, falls outside
        /// folder. For example, folder ".../AttachmentFolder/" with name "../x.csv" resolves to the
        /// parent folder and is rejected.
        /// </summary>
        private static void EnsureInsideFolder(String folder, String name)
        {
            String basePath = Path.GetFullPath(folder);
            // The trailing separator stops a sibling such as "AttachmentFolderX" from passing the
            // prefix test.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves ".." segments before the comparison; a null name is treated as
            // "", which resolves to the folder itself.
            String fullPath = Path.GetFullPath(folder + (name ?? ""));
            // The comparison ignores case, so names differing from the folder only by letter case
            // still count as inside.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new MethodNotAllowedException("Invalid file name>>" + name);
            }
        }
        #endregion
    }
}
