/*
 * Pairs a report-calling request with the login it runs under, as two references that start null
 * and are stored exactly as given.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Report;

namespace TalraVia.DTO.MRPRun
{
    public class MrpPurchaseScheduleReportAsynchDTO
    {
        ReportCallingDTO reportcallingdto;

        public ReportCallingDTO ReportCallingDTO { get { return this.reportcallingdto; } set { this.reportcallingdto = value; } }

        LoginDTO logindto;

        public LoginDTO LoginDTO { get { return this.logindto; } set { this.logindto = value; } }
    }
}
