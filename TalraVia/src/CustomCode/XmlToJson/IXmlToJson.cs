/*
 * Conversion returns bool for a server path. Queue processing takes a JsonQueuePostDTO and returns
 * a ResponseStandardDTO.
 */
using Evrenia.AdminDAL.DTO.XmlToJson;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.XmlToJson
{
    public interface IXmlToJson
    {
        bool XmlToJsonConversion(string ServerPath, LoginDTO LoginDTO);

        ResponseStandardDTO JsonQueueProcess(JsonQueuePostDTO JsonQueuePostDTO, LoginDTO LoginDTO);
    }
}
