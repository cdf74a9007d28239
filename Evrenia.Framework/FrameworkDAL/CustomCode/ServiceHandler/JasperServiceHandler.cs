using System;
using System.IO;
using System.Web;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace Evrenia.FrameworkDAL.CustomCode.ServiceHandler
{
    /// <summary>
    /// Has the report server render a report and keeps the file it sends back.
    /// </summary>
    public class JasperServiceHandler
    {
        /// <summary>
        /// Calls the report address (Url, the report server's address of the settings and the
        /// report file) with Method, sending the criteria and login as JSON and the other values
        /// as they are, and writes the answer into FileName of FolderPath. An error answer of
        /// the server throws with its text.
        /// </summary>
        public void CallJasperService(string Url, string Method, string CriteriaJson, string LoginJson, string DataMethod, string ReportUri, string ReportName,
            string FolderPath, string FileName, int ReportFormatId, int ReportId, int ObjectId, int NoOfCopies, int DocumentId)
        {
            string parameters = "criteria=" + HttpUtility.UrlEncode(CriteriaJson) + "&login=" + HttpUtility.UrlEncode(LoginJson)
                + "&method=" + HttpUtility.UrlEncode(DataMethod) + "&reportUri=" + HttpUtility.UrlEncode(ReportUri)
                + "&reportName=" + HttpUtility.UrlEncode(ReportName) + "&reportFormatId=" + ReportFormatId + "&reportId=" + ReportId
                + "&objectId=" + ObjectId + "&noOfCopies=" + NoOfCopies + "&documentId=" + DocumentId;
            bool get = string.Equals(Method, "GET", StringComparison.OrdinalIgnoreCase);
            string answer;
            byte[] file;
            if (!ServiceHandler.Send(get ? Url + (Url.Contains("?") ? "&" : "?") + parameters : Url, Method,
                "application/x-www-form-urlencoded", get ? null : parameters, out answer, out file))
            {
                throw new NotAcceptableException("The report server refused " + ReportName + ": " + answer);
            }
            Directory.CreateDirectory(FolderPath);
            File.WriteAllBytes(Path.Combine(FolderPath, FileName), file);
        }
    }
}
