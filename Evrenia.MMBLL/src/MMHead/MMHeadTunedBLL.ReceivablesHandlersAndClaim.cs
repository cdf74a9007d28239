/*
 * Runs the sales invoice claim generation in the background and reports on background work through
 * logs and mail. GenerateSalesInvoiceClaim packs its criteria and login into one
 * BillPassingAsyncDTO, starts GenerateSalesInvoiceClaimAsync through an AsyncFunc delegate with a
 * completion handler attached, and returns at once. A completion handler logs whether its job
 * failed, was cancelled or finished. A mail helper builds a success or error message for a subject
 * and sends it through CommonFunctionFrameDAL.GenerateMail.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.MMBLL;
using Evrenia.MMBLL.MMHead;
using TalraVia.DTO.MMHead;
using AsyncFunc;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
        /// <summary>
        /// Error is checked before Cancelled, so a failed run is logged at Error level even if it
        /// was also flagged as cancelled; only a run with neither is logged as finished.
        /// </summary>
        private  void getresultMMheadAsyncSaveForGenerateInvoiceForReceivablesPayables_Completed(Object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Info, null);
                }
                else
                {
                    LoggingDTO.Write("List MMHead Post Finsihed>>", FrameworkEnumDTO.LogLevel.Info, null);
                }
            }
            catch (Exception exp)
            {
                LoggingDTO.Write(exp.Message, FrameworkEnumDTO.LogLevel.Info, null);
                throw exp;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        /// <summary>
        /// With Error null and Subject "Invoice Run" the body is "Hi", a line break, then "Invoice
        /// Run Completed Sucessfully"; with an error it adds Error.Message and, when present, the
        /// inner exception's full ToString text.
        /// </summary>
        private  void GenerateMailGenerateInvoiceForReceivablesPayables(LoginDTO LoginDTO, String Subject, int EventTypeId,
    Exception Error = null)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String Message = "";
                if (Error == null)
                {
                    Message = "Hi" + "\r\n" + Subject + " Completed Sucessfully";
                }
                else
                {
                    Message = "Hi" + "\r\n" + Subject + " error occured" + "\r\n\r\n" + "Error Message: "
                        + Error.Message + "\r\n\r\n";
                    if (Error.InnerException != null)
                    {
                        Message += "Inner Exception: " + Error.InnerException.ToString() + "\r\n\r\n\r\n";
                    }
                }
                CommonFunctionFrameDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, Message, "", "");
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns true as soon as the job has been started, not when it ends; the job's result or
        /// failure reaches only the Completed handler.
        /// </summary>
        public bool GenerateSalesInvoiceClaim(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {                
                AsyncFunc<BillPassingAsyncDTO, bool>
                    GenerateSalesInvoiceClaimAsyncDelegate
                    = new AsyncFunc<BillPassingAsyncDTO, bool>(GenerateSalesInvoiceClaimAsync);
                // The handler is attached before InvokeAsync so that a job that completes quickly
                // still raises it.
                GenerateSalesInvoiceClaimAsyncDelegate.Completed += new
                    AsyncFuncCompletedEventHandler<bool>(
                        getresultMMheadAsyncSaveForGenerateSalesInvoiceTimeSheet_Completed);

                LoggingDTO.Write("Calling MMHead Save Event Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                // AsyncFunc passes a single argument, so both inputs travel together in this one
                // DTO.
                BillPassingAsyncDTO BillPassingAsyncDTO = new BillPassingAsyncDTO();
                BillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                BillPassingAsyncDTO.LoginDTO = LoginDTO;
              
                GenerateSalesInvoiceClaimAsyncDelegate.InvokeAsync(BillPassingAsyncDTO);
                LoggingDTO.Write("Called MMhead Save Asynchronously", FrameworkEnumDTO.LogLevel.Info, null);
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
    }
}
