using System;

namespace Evrenia.FrameworkDAL.DTO.Report
{
    /// <summary>
    /// What a report is called with.
    /// </summary>
    [Serializable]
    public class ReportCallingDTO
    {
    }
}
