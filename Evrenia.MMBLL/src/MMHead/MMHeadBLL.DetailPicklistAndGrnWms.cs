/*
 * Authenticates a web request from an encrypted session token and then posts a GRN in the
 * background, and separately serves detail picklist rows as JSON. SaveGRNWMS reads the developer's
 * secret key and uses it to decrypt the token. It checks the token's expiry and connection name,
 * then fills a LoginDTO from the token's user. It then hands the request to GrnWMSAsynchProcess
 * through AsyncFunc and returns at once. The background method calls MapMMHeadBLL.PostToMM and
 * mails the outcome, and GrnWMSAsynchProcess_Completed logs how each asynchronous call ended.
 */
using System;
using AsyncFunc;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using AM = Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using TalraVia.CustomCode.MMHead;
using TAA = Evrenia.FrameworkDAL.Poco;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using GM = Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AccountsDAL.DTO;
using System.Data.Common;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Poco.Code;
using LogLevel = Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel;
namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {

        /// <summary>
        /// The paging values and criteria go unchanged to the DAL call, and the list it returns is
        /// serialized to a JSON string. The finally block only clears local references, so it does
        /// not affect the string already returned.
        /// </summary>
        public string MMHeadDocumentDetailPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            List<MMHeadDetailPicklistDTO> MMHeadDetailPicklistDTOList = null;
            string contentlist = "";
            GM.CommonFunction.ICommonFunctionFrameDAL CommonFunction = new GM.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                MMHeadDetailPicklistDTOList = MMHeadDAL.MMHeadDocumentDetailPicklist(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);

                contentlist = CommonFunction.SerializeJosn(MMHeadDetailPicklistDTOList);
                return contentlist;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

                MMHeadDAL = null;
                MMHeadDetailPicklistDTOList = null;
                contentlist = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Returns an acknowledgement before posting finishes. Any failure before the hand-off
        /// sends an error mail and rethrows to the caller.
        /// </summary>
        public string SaveGRNWMS(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, string SessionId, int DeveloperId, string ConnectionName)
        {
            FrameworkDAL.DTO.Logging.LoggingDTO Logging = new FrameworkDAL.DTO.Logging.LoggingDTO();
            MMHeadAsyncWMSDTO MMHeadAsyncWMSDTO = new MMHeadAsyncWMSDTO();

            GM.CommonFunction.ICommonFunctionFrameDAL Commonfunction = new GM.CommonFunction.CommonFunctionFrameDAL();

            LoginDTO LoginDTO = new LoginDTO();
            GM.IGenericLazyLoadingFrameDAL Session = null;


            IList<FrameworkDAL.DTO.Developer.DeveloperDTO> DeveloperList = null;
            FrameworkDAL.Connection.ApplicationConnection ApplicationConnection = new FrameworkDAL.Connection.ApplicationConnection();
            try
            {
                LoginDTO.IsValidationRequired = 1;
                LoginDTO.DatabaseName = ConnectionName;
                #region Get Developer and ConnectionName and Validate SessionTime
                // The developer's stored secret key is the basis of the token decryption key, so
                // an unknown developer id stops the request here.
                string query = "select Secretkey as DeveloperSecretKey from MDEVELOPER where DEVELOPERID=" + DeveloperId.ToString();
                Session = new GM.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                DeveloperList = Session.ExceuteSelectQuery<FrameworkDAL.DTO.Developer.DeveloperDTO>(query, LoginDTO, -1, -1, null);
                if (DeveloperList.Count == 0)
                {
                    throw new MethodNotAllowedException("No Developer found..Contact Administrator..");
                }

                FrameworkDAL.DTO.ServerConfig.ServerConfigDTO ServerConfigDTO = ApplicationConnection.DatabaseConnectionObject(ConnectionName);
                // The token is base64-decoded and then decrypted with the key that DecryptMd5
                // returns for the stored secret. The result must hold two parts joined by the
                // separator literal; without it the split yields one element and the token is
                // rejected.
                string sessionkey = Commonfunction.DecryptMd5(DeveloperList[0].DeveloperSecretKey);
                SessionId = Commonfunction.Base64Decode(SessionId);
                string Decrypted = Commonfunction.DecryptDataWithSecureKey(SessionId, sessionkey);
                string[] DecryptedArray = { "!@#$%^&*" };
                string[] decrypted = Decrypted.Split(DecryptedArray, StringSplitOptions.None);
                if (decrypted.Length < 2)
                {
                    throw new MethodNotAllowedException("SessionId Invalid..Pl revalidate..");
                }
                // The second part is a base64 expiry time, parsed with the hi-IN date format and
                // compared with local DateTime.Now. A token is accepted up to and including that
                // moment.
                string Time = Commonfunction.Base64Decode(decrypted[1]);
                DateTime dtime = Convert.ToDateTime(Time, System.Globalization.CultureInfo.GetCultureInfo("hi-IN").DateTimeFormat);
                if (dtime >= DateTime.Now)
                {
                }
                else
                {
                    throw new MethodNotAllowedException("Session Expired..Revalidate..It was Valid till " + Time);

                }

                #endregion
                // The first part decodes to semicolon-separated client id, user code and
                // connection name, in that order. For example "42;U01;Main" gives ClientId 42 and
                // user U01. Fields after the third are ignored, and a non-numeric client id makes
                // Convert.ToInt32 throw.
                string Decrypted1 = Commonfunction.Base64Decode(decrypted[0]);

                string[] array1 = Decrypted1.Split(';');
                if (array1.Length < 3)
                {
                    throw new MethodNotAllowedException("SessionId Invalid..Pl revalidate..");
                }
                int ClientId = -1;
                string UserCode = "";
                string connectionname = "";
                ClientId = Convert.ToInt32(array1[0]);
                UserCode = array1[1];
                connectionname = array1[2];

                // The comparison ignores case, so a token naming "main" is accepted for a request
                // to "MAIN".
                if (connectionname.ToLower() != ConnectionName.ToLower())
                {
                    throw new MethodNotAllowedException("Session Connection Name is invalid.." + connectionname + " " + ConnectionName);
                }
                #region Get User and Its WokOUId and WorkPeriodId
                // Only the first user with this exact code is used to fill the organisation unit,
                // period, branch and mail address.
                IList<FrameworkDAL.Poco.User.User> UserList = Session.GetCondition<FrameworkDAL.Poco.User.User>("Code", UserCode, AM.OperationType.Equal, LoginDTO, 0, 0, null);
                if (UserList.Count == 0)
                {
                    throw new MethodNotAllowedException("User not found with Code " + UserCode);
                }
                LoginDTO.UserId = UserList[0].Id;
                LoginDTO.UserCode = UserList[0].Code;
                LoginDTO.WorkOUId = UserList[0].WorkOuId;
                LoginDTO.WorkPeriodId = UserList[0].WorkPeriodId;
                LoginDTO.WorkPartyBranchId = UserList[0].WorkPartyBranchId;
                LoginDTO.UserPrimaryMailId = UserList[0].PrimaryMail;
                #endregion

                LoginDTO.ClientId = ClientId;
                LoginDTO.ServerId = ServerConfigDTO.ServerId;
                LoginDTO.ServerConfigId = ServerConfigDTO.ServerConfigId;
                LoginDTO.SourceType = (byte)SourceType.WEBAPI;
                Session.Commit();
                #region Call Async Process To Save In InvestmentHead & return
                MMHeadAsyncWMSDTO.PostToMMFromSimpleDTO = PostToMMFromSimpleDTO;
                MMHeadAsyncWMSDTO.LoginDTO = LoginDTO;
                // InvokeAsync returns without waiting, so the reply below can go out while
                // PostToMM is still running.
                AsyncFunc<MMHeadAsyncWMSDTO, string> GrnWMSAsynch = new AsyncFunc<MMHeadAsyncWMSDTO, string>(GrnWMSAsynchProcess);
                GrnWMSAsynch.Completed += new AsyncFuncCompletedEventHandler<string>(GrnWMSAsynchProcess_Completed);
                Logging.Write("Calling NCR Posting " + "Event Asynchronously", LogLevel.Debug);
                GrnWMSAsynch.InvokeAsync(MMHeadAsyncWMSDTO);
                // The GUID exists only in this reply text; it is neither stored nor passed to the
                // background work.
                return "Request recived with token " + Guid.NewGuid().ToString() + " After completion mail will be sent to " + LoginDTO.UserPrimaryMailId;
                #endregion
            }
            catch (Exception ex)
            {
                // Ids are reset to -1 because the failure may happen before the user was resolved.
                // The mail carries the exception and the serialized request, and it is sent
                // asynchronously before the original exception is rethrown.
                LoginDTO.DatabaseName = ConnectionName;
                LoginDTO.IsValidationRequired = 1;
                LoginDTO.WorkPeriodId = -1;
                LoginDTO.WorkOUId = -1;
                LoginDTO.SourceType = (byte)SourceType.WEBAPI;
                LoginDTO.UserId = -1;
                WMSMailSendingDTO WMSMailSendingDTO = new WMSMailSendingDTO();
                WMSMailSendingDTO.EventTypeId = -1399999375;
                WMSMailSendingDTO.Subject = "GET GRN WMS POST Before Actual Service Call ERROR>";
                WMSMailSendingDTO.LoginDTO = LoginDTO;
                WMSMailSendingDTO.Error = ex;
                WMSMailSendingDTO.Message = Commonfunction.SerializeJosn(PostToMMFromSimpleDTO);
                AsyncFunc<WMSMailSendingDTO, string> MailSend = new AsyncFunc<WMSMailSendingDTO, string>(GenerateMailAsynch);
                MailSend.Completed += new AsyncFuncCompletedEventHandler<string>(GrnWMSAsynchProcess_Completed);
                Logging.Write("Mail " + "Event Asynchronously", LogLevel.Debug);
                MailSend.InvokeAsync(WMSMailSendingDTO);
                throw ex;
            }
            finally
            {
                Logging = null;
                MMHeadAsyncWMSDTO = null;
                Commonfunction = null;



                // Clearing these locals does not affect the background call, because the DTO it
                // received still holds its own reference to the LoginDTO.
                LoginDTO = null;
                Session = null;

                DeveloperList = null;
                ApplicationConnection = null;
            }
        }
        /// <summary>
        /// The request is serialized before posting so that the failure mail can include it even
        /// when PostToMM throws. Success mails the PostToMM response, and failure mails the
        /// exception and then rethrows.
        /// </summary>
        private string GrnWMSAsynchProcess(MMHeadAsyncWMSDTO MMHeadAsyncWMSDTO)
        {
            MapMMHeadBLL MapMMHeadBLL = new MapMMHeadBLL();
            ICommonFunctionFrameDAL Commonfunction = new CommonFunctionFrameDAL();
            string contentlist = "";
            try
            {
                contentlist = Commonfunction.SerializeJosn(MMHeadAsyncWMSDTO.PostToMMFromSimpleDTO);
                string PostResponse = MapMMHeadBLL.PostToMM(MMHeadAsyncWMSDTO.PostToMMFromSimpleDTO, MMHeadAsyncWMSDTO.LoginDTO);
                Commonfunction.GenerateMail(MMHeadAsyncWMSDTO.LoginDTO, "GET GRN WMS POST Success", -1399999375, null, "Record saved with: " + PostResponse, "", "");
                return PostResponse;
            }
            catch (Exception ex)
            {
                Commonfunction.GenerateMail(MMHeadAsyncWMSDTO.LoginDTO, "GET GRN WMS POST Failed", -1399999375, ex, contentlist, "", "");
                throw ex;
            }
            finally
            {
                MapMMHeadBLL = null;
                Commonfunction = null;
            }
        }
        /// <summary>
        /// Serves both the posting call and the error-mail call, so the finished message is logged
        /// for either one. Errors are logged at Error level, while cancellation and completion are
        /// logged at Debug.
        /// </summary>
        private void GrnWMSAsynchProcess_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            FrameworkDAL.DTO.Logging.LoggingDTO Logging = new FrameworkDAL.DTO.Logging.LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    Logging.Write(e.Error.Message, LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    Logging.Write("Process Cancelled", LogLevel.Debug);
                }
                else
                {
                    Logging.Write("GRN Post Finsihed>>", LogLevel.Debug);
                }
            }
            catch (Exception ex)
            {
                Logging.Write(ex.Message, LogLevel.Debug);
                throw ex;
            }
            finally
            {
                Logging = null;
            }
        }

    }

}
