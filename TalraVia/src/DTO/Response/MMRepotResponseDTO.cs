/*
 * Status-plus-payload wrapper whose KnownType declares MMReportDTO. MMReportDTO has no
 * DataContract attribute, so DataContractSerializer writes its public IndentReport list as a plain
 * type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evrenia.FrameworkDAL.DTO.Enum;

namespace TalraVia.DTO.Response
{
    [DataContract]
    [KnownType(typeof(MMReportDTO))]
    public class MMRepotResponseDTO
    {
        [DataMember]
        public FrameworkEnumDTO.ResponseStatus Status;
        [DataMember]
        public object ResponseObject;
    }
    public class MMReportDTO
    {
        public IList<TalraVia.Poco.Reporting.IndentReport> IndentReport { get; set; }
    }
}
