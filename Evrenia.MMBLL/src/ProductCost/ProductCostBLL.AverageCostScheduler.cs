/*
 * Runs the average product cost posting in the background. The public entry starts a worker
 * through AsyncFunc and returns at once. The worker runs a SQL cursor that calls a costing
 * procedure for each qualifying stock document modified from the start of today onward, then sends
 * a mail about the outcome. A completion handler logs whether the run failed, was cancelled or
 * finished. The methods share no fields, and the login object passed to the public entry is handed
 * on to the worker.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Omu.ValueInjecter;
using AsyncFunc;
namespace Evrenia.MMBLL.ProductCost
{
    /// <summary>
    /// ProductCostBLL
    /// </summary>
    public partial class ProductCostBLL : IProductCostBLL
    {
        #region Public Functions


        /// <summary>
        /// Returns true as soon as the worker has been started, so true means only that the run was
        /// launched, not that costs were posted; the result of the run shows up in the completion
        /// handler's log and in the mail the worker sends.
        /// </summary>
        public bool AverageProductCostSchedulerBasis(LoginDTO LoginDTO)
        {
           
            LoggingDTO myLogging = new LoggingDTO();
            try
            {
                AsyncFunc<LoginDTO, string> done123 = new AsyncFunc<LoginDTO, string>(AverageProductCostSchedulerBasisAsynch);
                // The handler is subscribed before InvokeAsync so it is attached before the worker
                // can finish.
                done123.Completed += new AsyncFuncCompletedEventHandler<string>(AverageProductCostSchedulerBasisAsync_Completed);
                myLogging.Write("Calling Average Product Cost Scheduler Asynchronously", FrameworkEnumDTO.LogLevel.Debug);
                done123.InvokeAsync(LoginDTO);
                myLogging.Write("Called Average Product Cost Scheduler Asynchronously", FrameworkEnumDTO.LogLevel.Debug);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                
                myLogging = null;            
            }
        }

        /// <summary>
        /// Its return text is the completion result; on any exception it sends a failure mail
        /// carrying the exception and then rethrows it.
        /// </summary>
        private string AverageProductCostSchedulerBasisAsynch(LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _IApplicationMailwithoutAlertDAL = new CommonFunctionFrameDAL();
            string frmdt = "";

            ApplicationConnection ProductApplicationConnection = new ApplicationConnection();
            try
            {
                // The day is formatted without a time part, so comparisons against it start at
                // midnight of the current day. Month names use the invariant culture.
                frmdt = DateTime.Now.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                LoginDTO.IsValidationRequired = 1;
                // The cursor selects documents whose transaction class has a stock post type other
                // than 3 and a value-affecting code of 0 or 1, as the inline notes describe, and
                // executes the costing procedure once per document, one after another.
                string strsql = @"DECLARE @DOCUMENTID INT
       DECLARE CUR CURSOR FOR
         SELECT   A.DOCUMENTID
         FROM   TMMHEAD A,
                MBIZTRANSACTIONTYPE B,
                MBIZTRANSACTIONCLASS C
         WHERE  A.BIZTRANSACTIONTYPEID = B.BIZTRANSACTIONTYPEID
                AND B.BIZTRANSACTIONCLASSID = C.BIZTRANSACTIONCLASSID     
                AND A.MODIFIEDON >= ':fromdate'
                AND A.MODIFIEDON >= ':todate'
                AND C.STOCKPOSTTYPE NOT IN ( 3 )--(0  - INWARD  1  - OUTWARD 2  - NO POST 3  - IN/OUT 4  - IN/OUT/WASTE ),
                AND C.STOCKVALUEAFFECTING IN( 0, 1 )-- 0-COSTAFFECTING,1-COSTED,2-NONE
       OPEN CUR

       FETCH NEXT FROM CUR INTO @DOCUMENTID
       WHILE @@FETCH_STATUS = 0
         BEGIN
             EXEC PROCPRODUCTCOSTINSERTUPDATEDURINGTRANSACTION @DOCUMENTID
             FETCH NEXT FROM CUR INTO @DOCUMENTID
         END
       CLOSE CUR
       DEALLOCATE CUR 
";
                // This is plain text substitution: each placeholder already sits inside quotes, so
                // it becomes a quoted day literal, and both placeholders receive the same day
                // string.
                strsql=strsql.Replace(":fromdate", frmdt); 
                strsql =strsql.Replace(":todate", frmdt);
                ProductApplicationConnection.Executequery(strsql, LoginDTO);


                // This mail is reached only when the query returns without an exception; the
                // success and failure mails differ in their message text and numeric code.
                _IApplicationMailwithoutAlertDAL.GenerateMail(LoginDTO, "Average Cost posting done for date:" + frmdt, -1399999344, null, "", "", "");
                return "Posted..";
            }
            catch (Exception Ex)
            {
                _IApplicationMailwithoutAlertDAL.GenerateMail(LoginDTO, "Average Cost posting not done for date:" + frmdt, -1399999343, Ex, "", "", "");
                throw Ex;
            }
        }

        /// <summary>
        /// Exactly one branch runs and the error is checked first: a failure is logged at Error
        /// level with its message, while cancellation or success is logged at Debug level.
        /// </summary>
        private void AverageProductCostSchedulerBasisAsync_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            LoggingDTO myLogging = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    myLogging.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    myLogging.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Debug);
                }
                else
                {
                    myLogging.Write("Average Product Cost  Finsihed>>", FrameworkEnumDTO.LogLevel.Debug);
                }
            }
            catch (Exception ex)
            {
                myLogging.Write(ex.Message, FrameworkEnumDTO.LogLevel.Debug);
                throw ex;
            }
            finally
            {
                 myLogging = null;
              }
        }
        #endregion
    }
}
