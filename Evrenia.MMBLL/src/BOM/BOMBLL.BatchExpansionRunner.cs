/*
 * Runs the BOM explosion batch posting for the signed-in user, then sends a completion mail and
 * saves and commits an event log record through a new lazy-loading data session. The posting call
 * runs first, so the mail and event record are produced only if it returns without throwing. Any
 * exception is written to the error log, mailed with the exception attached, and rethrown to the
 * caller.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using LumenWorks.Framework.IO.Csv;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using System.Web;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Data.OleDb;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkDAL.CustomCode;

namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
        /// <summary>
        /// Returns true only when every step succeeds; failure reaches the caller as an exception,
        /// never as false.
        /// </summary>
        private bool BomExpansionBatchPostingAsync(LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO iloneventLog = new FillFrameDLLEventLogDTO();

            Evrenia.FrameworkDAL.DTO.Logging.LoggingDTO myLog = new LoggingDTO();
            try
            {

                GetBOMExplosionDetailsBatchPosting(LoginDTO);


                iCommonFunctionFrameDAL.GenerateMail(LoginDTO, "Bom Batch Expansion Posting", -1399999822, null, "", "", "");

                // The session is created only after the posting and the mail succeed, so an
                // earlier failure leaves it null and nothing is saved or committed.
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                EventLogDTO iloneventDTO = iloneventLog.FillEventLog("BOM Batch Post Done Suceessfully..", "", -1,
                        LoginDTO.UserId, "", "", "Bom Batch Posting Completed", LoginDTO.MachineIP, -1399999822,
                        -1, -1, -1, -1,
                        LoginDTO.WorkOUId, LoginDTO);



                // The filled event DTO is converted to the EventLog type that the session saves.
                EventLog iloneventPoco = iCommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(iloneventDTO);
                iGenericLazyLoadingFrameDAL.SaveWithoutEvent(iloneventPoco, LoginDTO);

                iGenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (OverflowException ex)
            {
                // Overflow failures get the same handling as the general case below: logged,
                // mailed with the exception, then rethrown.
                myLog.Write(ex.Message, FrameworkEnumDTO.LogLevel.ERROR, null);
                iCommonFunctionFrameDAL.GenerateMail(LoginDTO, "Bom Expansion Posting", -1399999822, ex, "", "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                myLog.Write(ex.Message, FrameworkEnumDTO.LogLevel.ERROR, null);
                iCommonFunctionFrameDAL.GenerateMail(LoginDTO, "Bom Expansion Posting", -1399999822, ex, "", "", "");
                throw ex;
            }
            finally
            {
                // Runs on both the success and failure paths, dropping every local reference.
                iCommonFunctionFrameDAL = null;
                iGenericLazyLoadingFrameDAL = null;
                iloneventLog = null;
                myLog = null;
            }
        }
    }
}
