/*
 * Accepts delivery-order and stock-transfer postings from WMS and runs them in the background.
 * Each public Save method first checks an encrypted session token against the developer's secret
 * key. It then resolves the user named in the token into a LoginDTO, starts a worker on AsyncFunc
 * and returns a receipt text straight away. The worker (DOWMSAsynchProcess or
 * StockTransferWMSAsynchProcess) does the posting, mails the outcome and rethrows failures so the
 * matching Completed handler logs them. A failure before the hand-off is mailed through
 * GenerateMailAsynch under a reset LoginDTO and rethrown to the caller; the MMHeadAsyncWMSDTO,
 * holding the payload and the built LoginDTO, is what each request passes to its worker.
 */
using System;
using AsyncFunc;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MMBLL.MMHead;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Logging;
using TalraVia.DTO.MMHead;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Report;
using Evrenia.FrameworkDAL.DTO.Developer;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
         /// <summary>
         /// Mail event types of the WMS postings; both raise the WMS posting mail event the GRN
         /// posting (MMHeadBLL.DetailPicklistAndGrnWms) uses.
         /// </summary>
         public enum DevEventsEnum
         {
             /// <summary>
             /// Both members hold the same value, so casting either one gives the same EventTypeId
             /// in the mails below.
             /// </summary>
             WMSPostingError = -1399999375,
             WMSStockTransferPostingError = -1399999375
         }

         #region Delivary Order  To WMS Stock Transfer
         /// <summary>
         /// On success this only queues DOWMSAsynchProcess and returns, so the reply means the
         /// request was accepted, not that it was posted; the outcome arrives by mail to the user's
         /// primary address. Any failure up to the hand-off, including a bad or expired session, is
         /// mailed and rethrown.
         /// </summary>
         public string SaveDOTOMMWMS(PostToMMFromSimpleDTO PostToMMFromSimpleDTO, string SessionId, Int32 DeveloperId, string ConnectionName)
         {
             LoggingDTO Logging = new LoggingDTO();
             MMHeadAsyncWMSDTO MMHeadAsyncWMSDTO = new MMHeadAsyncWMSDTO();
             ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             LoginDTO LoginDTO = new LoginDTO();
             IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
             IList<DeveloperDTO> DeveloperDTOs = null;
             ApplicationConnection ApplicationConnection = new ApplicationConnection();
             try
             {
                 LoginDTO.IsValidationRequired = (Int32)Login.IsValidation.Yes;
                 LoginDTO.DatabaseName = ConnectionName;
                 // Only the first returned row's secret key is used below; an empty result stops
                 // the request before any decryption is attempted.
                 string SqlQuery = "select Secretkey as DeveloperSecretKey from MDEVELOPER where DEVELOPERID=" + DeveloperId.ToString();
                 GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                 DeveloperDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<DeveloperDTO>(SqlQuery, LoginDTO);
                 if (DeveloperDTOs.Count == 0)
                 {
                     throw new MethodNotAllowedException("No Developer found..Contact Administrator..");
                 }
                 // Resolved before validation so ServerId and ServerConfigId can be copied into
                 // the LoginDTO once the user is known.
                 ServerConfigDTO ServerConfigDTO = ApplicationConnection.DatabaseConnectionObject(ConnectionName);

                 #region Session Validation
                 // The token is layered: Base64 on the outside, then encrypted with the key
                 // derived from the developer's secret. The decrypted text holds two Base64 parts
                 // joined by the separator below.
                 string DecryptKey = CommonFunctionFrameDAL.DecryptMd5(DeveloperDTOs[0].DeveloperSecretKey);
                 SessionId = CommonFunctionFrameDAL.Base64Decode(SessionId);
                 string ValidationKey = CommonFunctionFrameDAL.DecryptDataWithSecureKey(SessionId, DecryptKey);
                 string[] ValuArray = { "!@#$%^&*" };
                 // StringSplitOptions.None keeps empty parts, so decrypted text 'A!@#$%^&*B' gives
                 // ['A','B'] and any parts after the second are ignored; fewer than two parts
                 // means the separator was missing.
                 string[] CombinedValues = ValidationKey.Split(ValuArray, StringSplitOptions.None);
                 if (CombinedValues.Length < 2)
                 {
                     throw new MethodNotAllowedException("SessionId Invalid..Pl revalidate..");
                 }
                 string DateTimeData = CommonFunctionFrameDAL.Base64Decode(CombinedValues[1]);
                 // The expiry text is parsed with the hi-IN date format and compared with the
                 // server's local time, and a value equal to now still counts as valid. Text that
                 // cannot be parsed makes Convert.ToDateTime throw, which lands in the catch below
                 // just like the explicit checks.
                 DateTime SessionExpireTime = Convert.ToDateTime(DateTimeData, CultureInfo.GetCultureInfo("hi-IN").DateTimeFormat);
                 if (SessionExpireTime >= DateTime.Now)
                 {
                     //do nothing
                 }
                 else
                 {
                     throw new MethodNotAllowedException("Session Expired..Revalidate..It was Valid till " + DateTimeData);
                 }
                 // The first part decodes to 'clientId;clientCode;connectionName', so
                 // '12;U01;Prod' gives ClientId 12 and user code U01. Fields beyond the third are
                 // ignored, and a non-numeric clientId makes Convert.ToInt32 throw.
                 string Userinfo = CommonFunctionFrameDAL.Base64Decode(CombinedValues[0]);
                 string[] UserInfoArray = Userinfo.Split(';');
                 if (UserInfoArray.Length < 3)
                 {
                     throw new MethodNotAllowedException("SessionId Invalid..Pl revalidate..");
                 }
                 Int32 ClientId = -1;
                 string ClientCode = "";
                 string ClientConnectionName = "";

                 ClientId = Convert.ToInt32(UserInfoArray[0]);
                 ClientCode = UserInfoArray[1];
                 ClientConnectionName = UserInfoArray[2];
                 // Binds the token to one connection; both sides are lowered first, so 'prod' in
                 // the token matches 'Prod' passed in.
                 if (ClientConnectionName.ToLower() != ConnectionName.ToLower())
                 {
                     throw new MethodNotAllowedException("Session Connection Name is invalid.." + ClientConnectionName + " " + ConnectionName);
                 }
                 // The Like lookup can return several users, so FindUserByExactCode narrows the
                 // list to the exact code before the LoginDTO is filled.
                 IList<FrameworkDAL.Poco.User.User> UserInfos = GenericLazyLoadingFrameDAL.GetCondition<FrameworkDAL.Poco.User.User>("Code", ClientCode, CommonCriteria.OperationType.Like, LoginDTO);
                 FrameworkDAL.Poco.User.User UserInfo = FindUserByExactCode(UserInfos, ClientCode);
                 if (UserInfo == null)
                 {
                     throw new MethodNotAllowedException("User not found with Code " + ClientCode);
                 }
                 // These fields are the identity the background posting runs under; the primary
                 // mail set here is both the address named in the reply and the one the result
                 // mails use.
                 LoginDTO.UserId = UserInfo.Id;
                 LoginDTO.UserCode = UserInfo.Code;
                 LoginDTO.WorkOUId = UserInfo.WorkOuId;
                 LoginDTO.WorkPeriodId = UserInfo.WorkPeriodId;
                 LoginDTO.WorkPartyBranchId = UserInfo.WorkPartyBranchId;
                 LoginDTO.UserPrimaryMailId = UserInfo.PrimaryMail;
                 LoginDTO.ClientId = ClientId;
                 LoginDTO.ServerId = ServerConfigDTO.ServerId;
                 LoginDTO.ServerConfigId = ServerConfigDTO.ServerConfigId;
                 LoginDTO.SourceType = (Byte)FormTypeMetaData.FormType.None;
                 // The validation reads end here; this DAL instance is not used again after
                 // Commit.
                 GenericLazyLoadingFrameDAL.Commit();
                 #endregion
                 // Payload and LoginDTO travel in one MMHeadAsyncWMSDTO because AsyncFunc hands a
                 // single argument to the worker.
                 MMHeadAsyncWMSDTO.PostToMMFromSimpleDTO = PostToMMFromSimpleDTO;
                 MMHeadAsyncWMSDTO.LoginDTO = LoginDTO;
                 AsyncFunc<MMHeadAsyncWMSDTO, string> asyncFunc = new AsyncFunc<MMHeadAsyncWMSDTO, string>(DOWMSAsynchProcess);
                 // The handler is attached before InvokeAsync, so it is in place before the work
                 // can finish.
                 asyncFunc.Completed += DOWMSAsynchProcess_Completed;
                 Logging.Write("Calling DO TO MM Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                 asyncFunc.InvokeAsync(MMHeadAsyncWMSDTO);
                 // Returned as soon as the work is queued; the GUID is created for this reply text
                 // only, and the posting result follows later by mail.
                 return "Request recived with token " + System.Guid.NewGuid().ToString() + " After completion mail will be sent to " + LoginDTO.UserPrimaryMailId;
             }
             catch (Exception Ex)
             {
                 // This catch runs for any failure before the hand-off, so LoginDTO may be only
                 // partly filled. These resets give the mail a fixed identity, with UserId,
                 // WorkOUId and WorkPeriodId all -1.
                 LoginDTO.DatabaseName = ConnectionName;
                 LoginDTO.IsValidationRequired = 1;
                 LoginDTO.WorkPeriodId = -1;
                 LoginDTO.WorkOUId = -1;
                 LoginDTO.SourceType = (Byte)FormTypeMetaData.FormType.None;
                 LoginDTO.UserId = -1;
                 WMSMailSendingDTO MailDTO = new WMSMailSendingDTO();
                 MailDTO.EventTypeId = (Int32)Evrenia.MMBLL.MMHead.MMHeadBLL.DevEventsEnum.WMSPostingError;
                 MailDTO.Subject = "GET DO WMS POST Before Actual Service Call ERROR>";
                 MailDTO.LoginDTO = LoginDTO;
                 MailDTO.Error = Ex;
                 // The request payload is serialized into the mail body so the rejected input can
                 // be read there.
                 MailDTO.Message = CommonFunctionFrameDAL.SerializeJosn(PostToMMFromSimpleDTO);

                 // The mail goes through GenerateMailAsynch on a separate AsyncFunc, reusing the
                 // GRN posting's Completed handler; the exception is then rethrown to the caller.
                 AsyncFunc<WMSMailSendingDTO, string> asyncFunc = new AsyncFunc<WMSMailSendingDTO, string>(this.GenerateMailAsynch);
                 asyncFunc.Completed += GrnWMSAsynchProcess_Completed;
                 Logging.Write("Mail Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                 asyncFunc.InvokeAsync(MailDTO);
                 throw Ex;
             }
             finally
             {
                 // Nulling these locals does not affect objects already handed to the worker,
                 // which holds its own reference to the MMHeadAsyncWMSDTO and the LoginDTO inside
                 // it.
                 Logging = null;
                 MMHeadAsyncWMSDTO = null;
                 CommonFunctionFrameDAL = null;
                 LoginDTO = null;
                 GenericLazyLoadingFrameDAL = null;
                 DeveloperDTOs = null;
                 ApplicationConnection = null;
             }
         }

         /// <summary>
         /// Worker run by AsyncFunc. It serializes the payload first so a failure mail can carry
         /// it, posts through MapMMHeadBLL.DOPostToMM, and mails either the returned message or the
         /// exception under WMSPostingError. The rethrow lets DOWMSAsynchProcess_Completed see the
         /// failure; if serialization itself fails, the failure mail carries empty detail.
         /// </summary>
         private string DOWMSAsynchProcess(MMHeadAsyncWMSDTO MMHeadAsyncWMSDTO)
         {
             MapMMHeadBLL MapMMHeadBLL = new MapMMHeadBLL();
             ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             string ObjectDetail = "";
             try
             {
                 ObjectDetail = CommonFunctionFrameDAL.SerializeJosn(MMHeadAsyncWMSDTO.PostToMMFromSimpleDTO);
                 string ReturnMessage = MapMMHeadBLL.DOPostToMM(MMHeadAsyncWMSDTO.PostToMMFromSimpleDTO, MMHeadAsyncWMSDTO.LoginDTO);
                 CommonFunctionFrameDAL.GenerateMail(MMHeadAsyncWMSDTO.LoginDTO, "GET DO WMS POST Success", (Int32)Evrenia.MMBLL.MMHead.MMHeadBLL.DevEventsEnum.WMSPostingError, null, "Record saved with: " + ReturnMessage, "", "");
                 return ReturnMessage;
             }
             catch (Exception ex)
             {
                 CommonFunctionFrameDAL.GenerateMail(MMHeadAsyncWMSDTO.LoginDTO, "GET DO WMS POST Failed", (Int32)Evrenia.MMBLL.MMHead.MMHeadBLL.DevEventsEnum.WMSPostingError, ex, ObjectDetail, "", "");
                 throw ex;
             }
             finally
             {
                 MapMMHeadBLL = null;
             }
         }
         /// <summary>
         /// Runs when DOWMSAsynchProcess ends and only writes a log line. The error check comes
         /// before the cancelled check, so a run that both failed and was flagged cancelled is
         /// logged as an error.
         /// </summary>
         private void DOWMSAsynchProcess_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
         {
             LoggingDTO Logging = new LoggingDTO();
             try
             {
                 if (e.Error != null)
                 {
                     Logging.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                 }
                 else if (e.Cancelled)
                 {
                     Logging.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Info);
                 }
                 else
                 {
                     Logging.Write("DO WMS Post Finsihed>>", FrameworkEnumDTO.LogLevel.Info);
                 }
             }
             catch (Exception ex)
             {
                 Logging.Write(ex.Message, FrameworkEnumDTO.LogLevel.Info);
                 throw ex;
             }
             finally
             {
                 Logging = null;
             }
         }
         /// <summary>
         /// Returns the first user whose Code equals ClientCode under ordinal, case-sensitive
         /// comparison, so 'u01' does not match 'U01'. Returns null for an empty list or when
         /// nothing matches exactly, and the callers turn that into a 'User not found' error.
         /// </summary>
         private static FrameworkDAL.Poco.User.User FindUserByExactCode(IList<FrameworkDAL.Poco.User.User> UserInfos, string ClientCode)
         {
             foreach (FrameworkDAL.Poco.User.User UserInfo in UserInfos)
             {
                 if (string.Equals(UserInfo.Code, ClientCode, StringComparison.Ordinal))
                 {
                     return UserInfo;
                 }
             }
             return null;
         }
         #endregion

         #region  Save Stock Transtafer WMS
         /// <summary>
         /// Same validation and hand-off as SaveDOTOMMWMS, but the WMSStockTransferDTO list is
         /// queued for StockTransferWMSAsynchProcess and failure mails use
         /// WMSStockTransferPostingError.
         /// </summary>
         public string SaveStockTransferWMS(List<WMSStockTransferDTO> WMSStockTransferDTOs, string SessionId, Int32 DeveloperId, string ConnectionName)
         {
             LoggingDTO Logging = new LoggingDTO();
             MMHeadAsyncWMSDTO MMHeadAsyncWMSDTO = new MMHeadAsyncWMSDTO();
             ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             LoginDTO LoginDTO = new LoginDTO();
             IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
             IList<DeveloperDTO> DeveloperDTOs = null;
             ApplicationConnection ApplicationConnection = new ApplicationConnection();
             try
             {
                 LoginDTO.IsValidationRequired = (Int32)Login.IsValidation.Yes;
                 LoginDTO.DatabaseName = ConnectionName;
                 string SqlQuery = "select Secretkey as DeveloperSecretKey from MDEVELOPER where DEVELOPERID=" + DeveloperId.ToString();
                 GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                 // Only the first row's secret is used; when no row comes back,
                 // MethodNotAllowedException stops the request and the catch below mails it.
                 DeveloperDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<DeveloperDTO>(SqlQuery, LoginDTO);
                 if (DeveloperDTOs.Count == 0)
                 {
                     throw new MethodNotAllowedException("No Developer found..Contact Administrator..");
                 }
                 ServerConfigDTO ServerConfigDTO = ApplicationConnection.DatabaseConnectionObject(ConnectionName);

                 #region Session Validation
                 string DecryptKey = CommonFunctionFrameDAL.DecryptMd5(DeveloperDTOs[0].DeveloperSecretKey);
                 SessionId = CommonFunctionFrameDAL.Base64Decode(SessionId);
                 // Decrypts the Base64-decoded token with the key derived from the developer's
                 // secret; the result must contain the separator to yield both the user info and
                 // the expiry.
                 string ValidationKey = CommonFunctionFrameDAL.DecryptDataWithSecureKey(SessionId, DecryptKey);
                 string[] ValuArray = { "!@#$%^&*" };
                 string[] CombinedValues = ValidationKey.Split(ValuArray, StringSplitOptions.None);
                 if (CombinedValues.Length < 2)
                 {
                     throw new MethodNotAllowedException("SessionId Invalid..Pl revalidate..");
                 }
                 string DateTimeData = CommonFunctionFrameDAL.Base64Decode(CombinedValues[1]);
                 // Expiry is read with the hi-IN date format and checked against local server
                 // time; the token stays valid up to and including that instant.
                 DateTime SessionExpireTime = Convert.ToDateTime(DateTimeData, CultureInfo.GetCultureInfo("hi-IN").DateTimeFormat);
                 if (SessionExpireTime >= DateTime.Now)
                 {
                     //do nothing
                 }
                 else
                 {
                     throw new MethodNotAllowedException("Session Expired..Revalidate..It was Valid till " + DateTimeData);
                 }
                 string Userinfo = CommonFunctionFrameDAL.Base64Decode(CombinedValues[0]);
                 // Needs at least clientId, clientCode and connection name, in that order; a
                 // clientId that is not an integer throws in Convert.ToInt32.
                 string[] UserInfoArray = Userinfo.Split(';');
                 if (UserInfoArray.Length < 3)
                 {
                     throw new MethodNotAllowedException("SessionId Invalid..Pl revalidate..");
                 }
                 Int32 ClientId = -1;
                 string ClientCode = "";
                 string ClientConnectionName = "";

                 ClientId = Convert.ToInt32(UserInfoArray[0]);
                 ClientCode = UserInfoArray[1];
                 ClientConnectionName = UserInfoArray[2];
                 // The case-insensitive match ties the token to the connection it was issued for.
                 if (ClientConnectionName.ToLower() != ConnectionName.ToLower())
                 {
                     throw new MethodNotAllowedException("Session Connection Name is invalid.." + ClientConnectionName + " " + ConnectionName);
                 }
                 IList<FrameworkDAL.Poco.User.User> UserInfos = GenericLazyLoadingFrameDAL.GetCondition<FrameworkDAL.Poco.User.User>("Code", ClientCode, CommonCriteria.OperationType.Like, LoginDTO);
                 // Keeps only the user whose code matches exactly among the Like results.
                 FrameworkDAL.Poco.User.User UserInfo = FindUserByExactCode(UserInfos, ClientCode);
                 if (UserInfo == null)
                 {
                     throw new MethodNotAllowedException("User not found with Code " + ClientCode);
                 }
                 LoginDTO.UserId = UserInfo.Id;
                 LoginDTO.UserCode = UserInfo.Code;
                 LoginDTO.WorkOUId = UserInfo.WorkOuId;
                 LoginDTO.WorkPeriodId = UserInfo.WorkPeriodId;
                 LoginDTO.WorkPartyBranchId = UserInfo.WorkPartyBranchId;
                 LoginDTO.UserPrimaryMailId = UserInfo.PrimaryMail;
                 LoginDTO.ClientId = ClientId;
                 LoginDTO.ServerId = ServerConfigDTO.ServerId;
                 LoginDTO.ServerConfigId = ServerConfigDTO.ServerConfigId;
                 LoginDTO.SourceType = (Byte)FormTypeMetaData.FormType.None;
                 GenericLazyLoadingFrameDAL.Commit();
                 #endregion
                 // Only the stock-transfer list is set on the DTO; the worker reads
                 // WMSStockTransferDTOs and the LoginDTO from it.
                 MMHeadAsyncWMSDTO.WMSStockTransferDTOs = WMSStockTransferDTOs;
                 MMHeadAsyncWMSDTO.LoginDTO = LoginDTO;
                 AsyncFunc<MMHeadAsyncWMSDTO, string> asyncFunc = new AsyncFunc<MMHeadAsyncWMSDTO, string>(StockTransferWMSAsynchProcess);
                 asyncFunc.Completed += StockTransferAsynchProcess_Completed;
                 Logging.Write("StockTransfer Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                 asyncFunc.InvokeAsync(MMHeadAsyncWMSDTO);
                 // As on the delivery-order path, this returns before the save happens; the save
                 // result is mailed later.
                 return "Request recived with token " + System.Guid.NewGuid().ToString() + " After completion mail will be sent to " + LoginDTO.UserPrimaryMailId;
             }
             catch (Exception Ex)
             {
                 // Reset so the failure mail goes out under a fixed identity, whichever step
                 // failed.
                 LoginDTO.DatabaseName = ConnectionName;
                 LoginDTO.IsValidationRequired = 1;
                 LoginDTO.WorkPeriodId = -1;
                 LoginDTO.WorkOUId = -1;
                 LoginDTO.SourceType = (Byte)FormTypeMetaData.FormType.None;
                 LoginDTO.UserId = -1;
                 WMSMailSendingDTO MailDTO = new WMSMailSendingDTO();
                 MailDTO.EventTypeId = (Int32)Evrenia.MMBLL.MMHead.MMHeadBLL.DevEventsEnum.WMSStockTransferPostingError;
                 MailDTO.Subject = "GET STOCK TRANSFER WMS POST Before Actual Service Call ERROR>";
                 MailDTO.LoginDTO = LoginDTO;
                 MailDTO.Error = Ex;
                 // The whole transfer list goes into the mail body for inspection.
                 MailDTO.Message = CommonFunctionFrameDAL.SerializeJosn(WMSStockTransferDTOs);

                 AsyncFunc<WMSMailSendingDTO, string> asyncFunc = new AsyncFunc<WMSMailSendingDTO, string>(this.GenerateMailAsynch);
                 asyncFunc.Completed += GrnWMSAsynchProcess_Completed;
                 Logging.Write("Mail Event Asynchronously", FrameworkEnumDTO.LogLevel.Info);
                 asyncFunc.InvokeAsync(MailDTO);
                 throw Ex;
             }
             finally
             {
                 Logging = null;
                 MMHeadAsyncWMSDTO = null;
                 CommonFunctionFrameDAL = null;
                 LoginDTO = null;
                 GenericLazyLoadingFrameDAL = null;
                 DeveloperDTOs = null;
                 ApplicationConnection = null;
             }
         }

         /// <summary>
         /// Worker for stock transfers. FormStockTransferWMS builds one MMHeadDTO from the WMS
         /// lines under the ST_WMS_Posting form-type event, and MMHeadTunedBLL.Save stores it. The
         /// save's result string is both mailed and returned. Because the method is public, it can
         /// also be called directly, and then it runs on the caller's thread.
         /// </summary>
         public string StockTransferWMSAsynchProcess(MMHeadAsyncWMSDTO MMHeadAsyncWMSDTO)
         {
             MapMMHeadBLL MapMMHeadBLL = new MapMMHeadBLL();
             ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             MMHeadDTO MMHeadDTO = new MMHeadDTO();
             IMMHeadTunedBLL MMHeadTunedBLL = new MMHeadTunedBLL();
             string ObjectDetail = "";
             try
             {
                 ObjectDetail = CommonFunctionFrameDAL.SerializeJosn(MMHeadAsyncWMSDTO.WMSStockTransferDTOs);
                 MMHeadDTO = FormStockTransferWMS((Int32)DevObjectEvents.STFormTypeEvents.ST_WMS_Posting, MMHeadAsyncWMSDTO.WMSStockTransferDTOs, MMHeadAsyncWMSDTO.LoginDTO);
                 string Result = MMHeadTunedBLL.Save(MMHeadDTO, MMHeadAsyncWMSDTO.LoginDTO, null, false, -1, 0);
                 // The success mail reuses the stock-transfer event type, so success and failure
                 // mails share one event and differ only in subject and body.
                 CommonFunctionFrameDAL.GenerateMail(MMHeadAsyncWMSDTO.LoginDTO, "Stock Transfer WMS POST Success", (Int32)Evrenia.MMBLL.MMHead.MMHeadBLL.DevEventsEnum.WMSStockTransferPostingError, null, "Record saved with: " + Result, "", "");
                 return Result;

             }
             catch (Exception ex)
             {
                 // The failure mail carries the serialized list, or empty text if serialization
                 // was what failed. When run through AsyncFunc, rethrowing hands the error to
                 // StockTransferAsynchProcess_Completed.
                 CommonFunctionFrameDAL.GenerateMail(MMHeadAsyncWMSDTO.LoginDTO, "Stock Transfer WMS POST Failed", (Int32)Evrenia.MMBLL.MMHead.MMHeadBLL.DevEventsEnum.WMSStockTransferPostingError, ex, ObjectDetail, "", "");
                 throw ex;
             }
             finally
             {
                 MapMMHeadBLL = null;
             }
         }

         /// <summary>
         /// Log-only completion handler for the stock-transfer worker, checking error first, then
         /// cancellation, then logging success.
         /// </summary>
         private void StockTransferAsynchProcess_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
         {
             LoggingDTO Logging = new LoggingDTO();
             try
             {
                 if (e.Error != null)
                 {
                     Logging.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                 }
                 else if (e.Cancelled)
                 {
                     Logging.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Info);
                 }
                 else
                 {
                     Logging.Write("DO WMS Post Finsihed>>", FrameworkEnumDTO.LogLevel.Info);
                 }
             }
             catch (Exception ex)
             {
                 Logging.Write(ex.Message, FrameworkEnumDTO.LogLevel.Info);
                 throw ex;
             }
             finally
             {
                 Logging = null;
             }
         }
         #endregion
    }
}
