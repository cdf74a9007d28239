using System;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evrenia.FrameworkBLL.FileUplaod.Alfresco
{
    /// <summary>
    /// Links to the documents kept in the document store (Alfresco) at the common config key
    /// AlfrescoUrl, signed in as AlfrescoUser with AlfrescoPassword. A ticket is kept for the
    /// process and reused.
    /// </summary>
    public class AlfrescoFileUpload : IAlfrescoFileUpload
    {
        static string ticket;
        static readonly object ticketLock = new object();

        public string GetAlfrescoToken(bool value = false)
        {
            lock (ticketLock)
            {
                if (ticket == null || value)
                {
                    string body = JsonConvert.SerializeObject(new { userId = FrameworkSettings.CommonConfig("AlfrescoUser"), password = FrameworkSettings.CommonConfig("AlfrescoPassword") });
                    string answer;
                    if (!ServiceHandler.Send(BaseUrl() + "/alfresco/api/-default-/public/authentication/versions/1/tickets", "POST", "application/json", body, out answer))
                    {
                        throw new InvalidOperationException("The document store refused the sign-in: " + answer);
                    }
                    ticket = (string)JObject.Parse(answer)["entry"]["id"];
                }
                return ticket;
            }
        }

        /// <summary>Index is the caller's row; the link does not depend on it.</summary>
        public string GetAlfrescoViewUrl(string CmsId, int Index, string Token)
        {
            return BaseUrl() + "/alfresco/api/-default-/public/alfresco/versions/1/nodes/" + Uri.EscapeDataString(CmsId ?? "")
                + "/content?attachment=false&alf_ticket=" + Uri.EscapeDataString(Token ?? "");
        }

        static string BaseUrl()
        {
            string url = FrameworkSettings.CommonConfig("AlfrescoUrl");
            if (string.IsNullOrEmpty(url))
            {
                throw new InvalidOperationException("No AlfrescoUrl in the CommonConfig section of the settings.");
            }
            return url.TrimEnd('/');
        }
    }
}
