#region NameSpaces

using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Logging;
using TalraVia.IDAL;
using Evrenia.MMBLL.Head;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.DevAdminDAL;
using TalraVia.DTO.MMHead;
using Evrenia.CRMDAL.IDAL;
using Evrenia.AdminBLL;
using Evrenia.AdminDAL.IDAL;
using Evrenia.MMBLL.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using AsyncFunc;


#endregion

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {

        #region Multi MMhead Posting and Generate Proforma Invoice

        //** Async Call Back Function after Method Completed

        private void getresultGenerateProformaInvoice_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    objLoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled)
                {
                    objLoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.INFO, null);
                }
                else
                {
                    objLoggingDTO.Write("Multi MMhead  Finsihed>>", FrameworkEnumDTO.LogLevel.INFO, null);
                }
            }
            catch (Exception ex)
            {
                // A failure while logging is written at INFO level and then rethrown from the
                // completion callback.
                objLoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.INFO, null);

                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }

        //** This Method is Asynchornous Method Function for Call Save Method

        private bool MMHeadAsyncSaveForGenerateProformaInvoice(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                MMHeadAsyncDTO objMMHeadAsyncDTO = new MMHeadAsyncDTO();
                objMMHeadAsyncDTO.MMHeadDTOs = MMHeadDTOs;
                objMMHeadAsyncDTO.LoginDTO = LoginDTO;


                //** Created a Async Method with call back function

                AsyncFunc<MMHeadAsyncDTO, bool> MMheadAsync = new AsyncFunc<MMHeadAsyncDTO, bool>(MMheadAsynchProcessForGenerateProformaInvoice);
                // The handler is attached before InvokeAsync so a job that finishes quickly still
                // has its outcome logged.
                MMheadAsync.Completed += getresultMMheadAsyncSaveForGenerateProformaInvoice_Completed;

                objLoggingDTO.Write("Calling List MMHead Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                MMheadAsync.InvokeAsync(objMMHeadAsyncDTO);
                // True means the batch was handed to the background job, not that any record was
                // saved.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }

        //This Method Only Implement Save Method if more Mmhead for Invoke Asynchronously

        private bool MMheadAsynchProcessForGenerateProformaInvoice(MMHeadAsyncDTO MMHeadAsyncDTO)
        {
            try
            {
                // Records are saved one by one in list order; an exception stops the loop, so
                // records before it stay saved and later ones are skipped, and the error surfaces
                // in the Completed handler.
                for (int i = 0; i < MMHeadAsyncDTO.MMHeadDTOs.Count; i++)
                {
                    // Each record goes through the same Save used elsewhere, with a null third
                    // argument, false, -1 and 0 fixed for every record in the batch.
                    Save(MMHeadAsyncDTO.MMHeadDTOs[i], MMHeadAsyncDTO.LoginDTO, null, false, -1, 0);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // ** Async Call Back Function after Method Completed

        private void getresultMMheadAsyncSaveForGenerateProformaInvoice_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                // Error is checked before Cancelled, so a job that both failed and was cancelled
                // is logged as an error.
                if (e.Error != null)
                {
                    objLoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled)
                {
                    objLoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.INFO, null);
                }
                else
                {
                    objLoggingDTO.Write("List MMHead Post Finsihed>>", FrameworkEnumDTO.LogLevel.INFO, null);
                }
            }
            catch (Exception ex)
            {
                objLoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.INFO, null);

                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }
        /// <summary>
        /// Builds a plain-text body and passes it to the framework mail sender; the Subject text
        /// doubles as the process name inside the body.
        /// </summary>
        private void GenerateMail(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error = null)
        {
            ICommonFunctionFrameDAL objCF = new CommonFunctionFrameDAL();
            try
            {
                string Body = "";
                if (Error == null)
                {
                    // With Subject "Invoice Posting" the body reads "Hi", a line break, then
                    // "Invoice Posting Completed Sucessfully".
                    Body = "Hi" + "\r\n" + Subject + " Completed Sucessfully";
                }
                else
                {
                    Body = "Hi" + "\r\n" + Subject + " error occured" + "\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                    // Only the first inner exception is appended, in its full ToString form, which
                    // includes its stack trace.
                    if (Error.InnerException != null)
                    {
                        Body = Body + "Inner Exception: " + Convert.ToString(Error.InnerException) + "\r\n\r\n\r\n";
                    }
                }

                // The null and two empty strings are passed as-is for every mail built here.
                objCF.GenerateMail(LoginDTO, Subject, EventTypeId, null, Body, "", "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCF = null;
            }
        }

        #endregion

        public bool GenerateSalesInvoiceTimeSheet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                // The caller returns true as soon as the work is queued; failures in
                // GenerateSalesInvoiceTimeSheetAsync reach only the Completed handler, not this
                // caller.
                AsyncFunc<BillPassingAsyncDTO, bool> SalesInvoiceTimeSheetAsync = new AsyncFunc<BillPassingAsyncDTO, bool>(GenerateSalesInvoiceTimeSheetAsync);
                SalesInvoiceTimeSheetAsync.Completed += getresultMMheadAsyncSaveForGenerateSalesInvoiceTimeSheet_Completed;
                objLoggingDTO.Write("Calling MMHead Save Event Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                // The criteria and login are packed into one object because AsyncFunc takes a
                // single argument.
                BillPassingAsyncDTO objBillPassingAsyncDTO = new BillPassingAsyncDTO();
                objBillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                objBillPassingAsyncDTO.LoginDTO = LoginDTO;
                SalesInvoiceTimeSheetAsync.InvokeAsync(objBillPassingAsyncDTO);

                // This entry means the job was started, not that it finished; the completion is
                // logged by the Completed handler.
                objLoggingDTO.Write("Called MMhead Save Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }
    }
}
