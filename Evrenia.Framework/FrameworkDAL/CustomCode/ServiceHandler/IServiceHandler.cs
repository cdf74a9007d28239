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
        /// <summary>Calls the service at the address with the method and the data as JSON; returns its answer, throws on an error answer.</summary>
        string CallThirdPartyhttpsService(string Url, string Method, LoginDTO LoginDTO, object Data = null);
        /// <summary>As CallThirdPartyhttpsService, on the named service of the Norlevan partner (NorlevanServiceUrl of the settings).</summary>
        string CallThirdPartyNorlevanService(string ServiceName, string Method, LoginDTO LoginDTO, object Data);
    }
}
