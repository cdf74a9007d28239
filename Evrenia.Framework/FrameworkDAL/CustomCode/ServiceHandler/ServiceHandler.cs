/*
 * Sends HTTP requests through HttpWebRequest and reads their answers as text. The public methods
 * differ in what they serialize and in how they treat an error status: CallServiceJsonWithLogin
 * and CallThirdPartyhttpsService throw NotAcceptableException, while GetGlobalServiceCall returns
 * the answer either way. The Norlevan call builds its address from the settings and hands it on.
 * Every call ends in the static Send, whose byte overload JasperServiceHandler also uses.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.AdminDAL.DTO.XmlToJson;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Newtonsoft.Json;

namespace Evrenia.FrameworkDAL.CustomCode.ServiceHandler
{
    /// <summary>
    /// Calls the web services of other applications with a JSON body.
    /// </summary>
    public class ServiceHandler : IServiceHandler
    {
        public ResponseStandardDTO CallServiceJsonWithLogin(string Url, string Method, LoginDTO LoginDTO, object Data)
        {
            string answer;
            // The anonymous object serializes as {"LoginDTO": ..., "Data": ...}.
            if (!Send(Url, Method, "application/json", JsonConvert.SerializeObject(new { LoginDTO, Data }), out answer))
            {
                throw new NotAcceptableException("The service " + Url + " refused the call: " + answer);
            }
            // A blank answer gives an empty response object instead of deserializing nothing.
            return string.IsNullOrWhiteSpace(answer) ? new ResponseStandardDTO() : JsonConvert.DeserializeObject<ResponseStandardDTO>(answer);
        }

        public ResponseStandardDTO CallServiceWithLoginDTOReporting(string Url, string Method, LoginDTO LoginDTO, object Data)
        {
            return CallServiceJsonWithLogin(Url, Method, LoginDTO, Data);
        }

        public string GetGlobalServiceCall(string Url, string Method, LoginDTO LoginDTO, object Data)
        {
            string answer;
            // Send's result is ignored, so an error answer comes back as plain text. LoginDTO is
            // not sent.
            Send(Url, Method, "application/json", JsonConvert.SerializeObject(Data), out answer);
            return answer;
        }

        public string CallThirdPartyhttpsService(string Url, string Method, LoginDTO LoginDTO, object Data = null)
        {
            string answer;
            // A string is sent as it is, not quoted again as JSON, and null sends no body.
            if (!Send(Url, Method, "application/json", Data == null ? null : (Data as string ?? JsonConvert.SerializeObject(Data)), out answer))
            {
                throw new NotAcceptableException("The service " + Url + " refused the call: " + answer);
            }
            return answer;
        }

        public string CallThirdPartyNorlevanService(string ServiceName, string Method, LoginDTO LoginDTO, object Data)
        {
            string url = Connection.FrameworkSettings.CommonConfig("NorlevanServiceUrl");
            if (string.IsNullOrEmpty(url))
            {
                throw new InvalidOperationException("No NorlevanServiceUrl in the CommonConfig section of the settings.");
            }
            return CallThirdPartyhttpsService(url.TrimEnd('/') + "/" + ServiceName, Method, LoginDTO, Data);
        }

        /// <summary>
        /// Sends the body and reads the answer; false where the service answered with an error
        /// status (its answer is still read). A failure to reach the service throws.
        /// </summary>
        internal static bool Send(string Url, string Method, string ContentType, string Body, out string Answer)
        {
            byte[] bytes;
            // Text callers have no use for the raw bytes.
            return Send(Url, Method, ContentType, Body, out Answer, out bytes);
        }

        internal static bool Send(string Url, string Method, string ContentType, string Body, out string Answer, out byte[] Bytes)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = Method;
            // A body is written only when one is given and Method is not "GET".
            if (Body != null && Method != "GET")
            {
                // ContentLength counts UTF-8 bytes, not characters, so "é" counts 2.
                byte[] content = Encoding.UTF8.GetBytes(Body);
                request.ContentType = ContentType;
                request.ContentLength = content.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(content, 0, content.Length);
                }
            }
            HttpWebResponse response;
            bool success = true;
            try
            {
                // GetResponse throws WebException for an error status.
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException Ex) when (Ex.Response != null)
            {
                // An error status still carries a response, which is read like a success. A
                // WebException without a response, such as an unreachable host, is not caught and
                // propagates.
                response = (HttpWebResponse)Ex.Response;
                success = false;
            }
            using (response)
            using (MemoryStream memory = new MemoryStream())
            {
                // Disposing the response afterwards also closes this stream.
                response.GetResponseStream().CopyTo(memory);
                Bytes = memory.ToArray();
                // The text is decoded as UTF-8 whatever charset the server names, and Bytes keeps
                // the raw content for binary answers such as report files.
                Answer = Encoding.UTF8.GetString(Bytes);
            }
            return success;
        }
    }
}
