using System;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.FrameworkDAL.DTO.Report
{
    /// <summary>
    /// What a report is called with: the report, its format (the report file the report server
    /// renders), the report's address on that server and the criteria it runs with.
    /// </summary>
    [Serializable]
    public class ReportCallingDTO
    {
        public int ReportId { get; set; }
        public int ReportFormatId { get; set; }
        public string ReportUri { get; set; }
        public CriteriaDTO CriteriaDTO { get; set; }
    }
}
