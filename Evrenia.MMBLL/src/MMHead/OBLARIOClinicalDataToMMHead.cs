/*
 * Starts one or all of six import routines in the background, then reports each routine's outcome
 * by saving an event log entry and sending an email. MMHeadAsynchClinicalImport checks the type
 * code and puts it, with the login, into a posting DTO. It then starts MMHeadClinicalAsynch
 * through an AsyncFunc wrapper and returns true at once; the string result arrives later through
 * the Completed event, handled by getresultMMHead_Completed. MMHeadClinicalAsynch calls the import
 * method that matches the code, which returns a folder path or an empty string. For each run it
 * commits an event log entry, then reads IMPORT.txt from that folder to choose between an error
 * mail and a finished mail.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Event;
using TalraVia;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHead
{
    #region MMHead IMPORT

    public partial class OBLARIOClinicalDataToMMHead
    {
        /// <summary>
        /// Returns true once the background call has been started, so it never tells the caller
        /// whether the import worked. Type 0 to 5 runs one section of MMHeadClinicalAsynch and -1
        /// runs all six. Anything above 5 throws MethodNotAllowedException before any work starts.
        /// A value below -1 passes this check, matches no section and ends with an empty result.
        /// </summary>
        public bool MMHeadAsynchClinicalImport(int Type, LoginDTO LoginDTO)
        {
            // Used only for the two Info entries written around the asynchronous start.
            LoggingDTO LoggingDTO = new LoggingDTO();
            // Carries Type and LoginDTO to the background method as its single argument, because
            // the wrapped Func takes one parameter.
            MMHeadClincalAsyncPostingDTO MMHeadClincalAsyncPostingDTO = new MMHeadClincalAsyncPostingDTO();

            try
            {

                // Example: Type 6 throws here; Type 5 passes and runs only the advance refund
                // section; Type -1 passes and runs every section.
                if (Type > 5)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Type not supported..Supported 0 to 4 or -1..");
                }

                // Set on the LoginDTO that is then stored in the posting DTO, so the DAL and mail
                // calls in the background run receive it with this flag set.
                LoginDTO.IsValidationRequired = 1;
                MMHeadClincalAsyncPostingDTO.Type = Type;
                MMHeadClincalAsyncPostingDTO.LoginDTO = LoginDTO;
                // Wraps MMHeadClinicalAsynch so it runs through AsyncFunc; its string result, the
                // last section's folder path or an empty string, comes back through Completed.
                AsyncFunc<TalraVia.DTO.MMHead.MMHeadClincalAsyncPostingDTO, string> DelegateYesAsynchPosting = new AsyncFunc<TalraVia.DTO.MMHead.MMHeadClincalAsyncPostingDTO, string>(new Func<MMHeadClincalAsyncPostingDTO, string>(MMHeadClinicalAsynch));
                // Subscribed before InvokeAsync so the handler is already attached when the
                // background run finishes.
                DelegateYesAsynchPosting.Completed += new AsyncFuncCompletedEventHandler<String>(getresultMMHead_Completed);
                LoggingDTO.Write("Calling MMHead Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                // Starts the run with the posting DTO; this method does not read any result
                // afterwards.
                DelegateYesAsynchPosting.InvokeAsync(MMHeadClincalAsyncPostingDTO);
                LoggingDTO.Write("Called MMHead Import Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                return true;
            }
            catch (Exception ex)
            {
                // Rethrows the type-check failure, or any failure while wiring up and starting the
                // call, to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Runs the sections chosen by Type in a fixed order: IP (0), OP (1), IP cancellation (2),
        /// OP cancellation (3), advance (4) and advance refund (5). Because -1 matches every
        /// condition, all six run one after another. Each section overwrites EventName and
        /// Address1, so the return value is the path from the last section that ran. If that
        /// section's import came back empty, or no section ran, the result is an empty string.
        /// </summary>
        public string MMHeadClinicalAsynch(MMHeadClincalAsyncPostingDTO MMHeadClincalAsyncPostingDTO)
        {
            // Each section assigns a new DAL here, so the catch block can roll back only the one
            // created last; entries already committed by earlier sections stay saved.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAO = null;
            // Shared by all sections for converting DTOs to POCOs, reading IMPORT.txt and sending
            // mail.
            ICommonFunctionFrameDAL ICommonFunctionFrameDAOObj = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillDTO = new FillFrameDLLEventLogDTO();
            // Holds the path returned by the current section's import method. An empty string is
            // logged as a validation failure and skips the IMPORT.txt check and both mails.
            String Address1 = "";
            // Replaced from the posting DTO at the start of the try. If that DTO is null, the
            // exception there leaves this empty LoginDTO, and an empty EventName, for the error
            // mail in the catch.
            LoginDTO LoginDTO = new LoginDTO();
            // Set at the start of each section and used in event log text, mail subjects and the
            // catch's error subject, so a failure names the section that was running.
            String EventName = "";
            try
            {

                LoginDTO = MMHeadClincalAsyncPostingDTO.LoginDTO;

                // Type 0 or -1: the section driven by POST_ERP_IP_FIN_DATA.
                if (MMHeadClincalAsyncPostingDTO.Type == 0 || MMHeadClincalAsyncPostingDTO.Type == -1)
                {
                    EventName = "OBLARIO CLINICAL IP";

                    // Example: a non-empty return makes the next branch log a completed import and
                    // then read IMPORT.txt from that folder; an empty string logs a validation
                    // failure and sends no mail.
                    Address1 = POST_ERP_IP_FIN_DATA(LoginDTO);

                    // Both branches open a DAL, save one EventLog converted from the filled DTO
                    // and commit. They differ only in the description text; the title passed to
                    // FillEventLog is the same in both.
                    if (Address1 != "")
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Built from the login's user id, machine IP and WorkOUId, with the
                        // remaining id arguments passed as -1.
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import Completed Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        // SaveWithoutEvent followed by Commit writes the entry at once,
                        // independent of what later sections do.
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    else
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Uses the same title as the success entry; only the description says the
                        // import failed due to validation.
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import failed due to validation Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    // Mail is sent only when a folder path came back, since IMPORT.txt is read
                    // from that folder.
                    if (Address1 != "")
                    {
                        // Reads the import log written in the returned folder; its text decides
                        // which mail goes out.
                        String strErrorContent = ICommonFunctionFrameDAOObj.GetStringFromFile(Address1 + "\\IMPORT.txt");
                        // A single occurrence of "Record not saved for " anywhere in the log is
                        // enough to send the error mail instead of the finished mail.
                        if (strErrorContent.Contains("Record not saved for "))
                        {
                            try
                            {
                                // Mail failures are swallowed so a failed send neither stops the
                                // later sections nor reaches the catch below, which would report
                                // the whole run as failed.
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Error............", -1399999347, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            try
                            {
                                // The finished mail passes a different code argument from the
                                // error mail, the same one given to FillEventLog above.
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Finished", -1399999348, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
                // Type 1 or -1: the same steps as the first section, driven by
                // POST_ERP_OP_FIN_DATA.
                if (MMHeadClincalAsyncPostingDTO.Type == 1 || MMHeadClincalAsyncPostingDTO.Type == -1)
                {
                    EventName = "OBLARIO CLINICAL OP";

                    // Replaces the previous section's path when Type is -1, so only the latest
                    // section's path is returned.
                    Address1 = POST_ERP_OP_FIN_DATA(LoginDTO);

                    if (Address1 != "")
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import Completed Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    else
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import failed due to validation Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    if (Address1 != "")
                    {
                        String strErrorContent = ICommonFunctionFrameDAOObj.GetStringFromFile(Address1 + "\\IMPORT.txt");
                        if (strErrorContent.Contains("Record not saved for "))
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Error............", -1399999347, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Finished", -1399999348, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
                // Type 2 or -1: the same steps, driven by POST_ERP_IP_FIN_DATA_CANC.
                if (MMHeadClincalAsyncPostingDTO.Type == 2 || MMHeadClincalAsyncPostingDTO.Type == -1)
                {
                    EventName = "OBLARIO CLINICAL IP CANCELLATION";

                    Address1 = POST_ERP_IP_FIN_DATA_CANC(LoginDTO);

                    if (Address1 != "")
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import Completed Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    else
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import failed due to validation Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    if (Address1 != "")
                    {
                        String strErrorContent = ICommonFunctionFrameDAOObj.GetStringFromFile(Address1 + "\\IMPORT.txt");
                        if (strErrorContent.Contains("Record not saved for "))
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Error............", -1399999347, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Finished", -1399999348, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
                // Type 3 or -1: the same steps, driven by POST_ERP_OP_FIN_DATA_CANC.
                if (MMHeadClincalAsyncPostingDTO.Type == 3 || MMHeadClincalAsyncPostingDTO.Type == -1)
                {
                    EventName = "OBLARIO CLINICAL OP CANCELLATION";

                    Address1 = POST_ERP_OP_FIN_DATA_CANC(LoginDTO);

                    if (Address1 != "")
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import Completed Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    else
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import failed due to validation Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    if (Address1 != "")
                    {
                        String strErrorContent = ICommonFunctionFrameDAOObj.GetStringFromFile(Address1 + "\\IMPORT.txt");
                        if (strErrorContent.Contains("Record not saved for "))
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Error............", -1399999347, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Finished", -1399999348, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
                // Type 4 or -1: the same steps, driven by POST_BI_ADV_HDR_DTL.
                if (MMHeadClincalAsyncPostingDTO.Type == 4 || MMHeadClincalAsyncPostingDTO.Type == -1)
                {
                    EventName = "OBLARIO CLINICAL ADVANCE";

                    Address1 = POST_BI_ADV_HDR_DTL(LoginDTO);

                    if (Address1 != "")
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import Completed Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    else
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import failed due to validation Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    if (Address1 != "")
                    {
                        String strErrorContent = ICommonFunctionFrameDAOObj.GetStringFromFile(Address1 + "\\IMPORT.txt");
                        if (strErrorContent.Contains("Record not saved for "))
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Error............", -1399999347, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Finished", -1399999348, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
                // Type 5 or -1: the same steps, driven by BI_REFUND_ERP. This is the last section,
                // so for -1 its path is the returned value.
                if (MMHeadClincalAsyncPostingDTO.Type == 5 || MMHeadClincalAsyncPostingDTO.Type == -1)
                {
                    EventName = "OBLARIO ADVANCE REFUND";

                    Address1 = BI_REFUND_ERP(LoginDTO);

                    if (Address1 != "")
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import Completed Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    else
                    {
                        GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        EventLogDTO EventLogDTOObj = FillDTO.FillEventLog(EventName + " Import Completed Successfully..", "", -1, LoginDTO.UserId, "", "", EventName + " Import failed due to validation Please check attached log", LoginDTO.MachineIP, -1399999348, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                        var ev1 = ICommonFunctionFrameDAOObj.GenericConversionDToToPoco<EventLog>(EventLogDTOObj);
                        GenericLazyLoadingDAO.SaveWithoutEvent<EventLog>(ev1, LoginDTO);
                        GenericLazyLoadingDAO.Commit();
                    }
                    if (Address1 != "")
                    {
                        String strErrorContent = ICommonFunctionFrameDAOObj.GetStringFromFile(Address1 + "\\IMPORT.txt");
                        if (strErrorContent.Contains("Record not saved for "))
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Error............", -1399999347, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            try
                            {
                                ICommonFunctionFrameDAOObj.GenerateMail(LoginDTO, EventName + " Finished", -1399999348, null, "Hi" + Environment.NewLine + "PFA", Address1, "");
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }

                }

                // The value is read before the finally block runs, so setting Address1 to null
                // there does not change what is returned.
                return Address1;
            }
            catch (Exception ex)
            {
                // Null when the failure happened before any section created a DAL, for example
                // inside the first import method that ran.
                if (GenericLazyLoadingDAO != null)
                {
                    // Rolls back only the last DAL created; commits already made by earlier
                    // sections are not undone here.
                    GenericLazyLoadingDAO.Rollback();
                }
                // Reports the failure by mail under the name of the section that was running, then
                // rethrows to whoever invoked this method.
                GenerateMailError(LoginDTO, EventName + " failed to complete", -1399999347, ex, "", "");
                throw ex;
            }
            finally
            {
                // Clears the locals on every exit path, including after the return and after the
                // rethrow.
                GenericLazyLoadingDAO = null;
                ICommonFunctionFrameDAOObj = null;
                FillDTO = null;
                Address1 = null;
            }
        }
    }

    #endregion
}
