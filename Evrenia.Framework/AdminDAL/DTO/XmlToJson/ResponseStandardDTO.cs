using System;

namespace Evrenia.AdminDAL.DTO.XmlToJson
{
    /// <summary>
    /// The answer of a service that a queued message was posted to.
    /// </summary>
    public class ResponseStandardDTO
    {
    }
}
