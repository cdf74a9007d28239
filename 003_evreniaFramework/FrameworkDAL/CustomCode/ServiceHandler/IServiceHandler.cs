using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.AdminDAL.DTO.XmlToJson;

namespace Evrenia.FrameworkDAL.CustomCode.ServiceHandler
{
    /// <summary>
    /// Calls the web services of other applications with a JSON body.
    /// </summary>
    public interface IServiceHandler
    {
        /// <summary>
        /// Sends { LoginDTO, Data } as JSON with the method to the address; returns the service's
        /// JSON answer read into the response. An error answer throws with its text.
        /// </summary>
        ResponseStandardDTO CallServiceJsonWithLogin(string Url, string Method, LoginDTO LoginDTO, object Data);
        /// <summary>As CallServiceJsonWithLogin.</summary>
        ResponseStandardDTO CallServiceWithLoginDTOReporting(string Url, string Method, LoginDTO LoginDTO, object Data);
        /// <summary>Sends the data as JSON with the method to the address; returns the answer, also on failure.</summary>
        string GetGlobalServiceCall(string Url, string Method, LoginDTO LoginDTO, object Data);
    }
}
