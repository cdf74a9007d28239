/*
 * Response wrapper holding a status and an untyped payload. KnownType lets DataContractSerializer
 * send ResponseObject as a List<IndentReport>; any other undeclared payload type fails
 * serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evrenia.FrameworkDAL.DTO.Enum;
using TalraVia.Poco.Reporting;

namespace TalraVia.DTO.Response
{
    [DataContract]
    [KnownType(typeof(List<IndentReport>))]
    public class IndentReportResponseDTO
    {
        [DataMember]
        public FrameworkEnumDTO.ResponseStatus Status;
        [DataMember]
        public object ResponseObject;
    }
}
