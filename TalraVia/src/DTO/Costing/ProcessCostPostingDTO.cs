/*
 * Holds four text values for a process-cost posting in private fields. Each value is read and
 * written unchanged through its property, with no checks.
 */
namespace TalraVia.DTO.Costing
{
    public class ProcessCostPostingDTO
    {
        private string starttime;        
        private string endtime;
        private string costanalysisname;
        private string organizationunitname;

        /// <summary>
        /// StartTime and EndTime stay strings, so any text or null passes, and nothing here parses
        /// them or checks their order.
        /// </summary>
        public string StartTime
        {
            get { return starttime; }
            set { starttime = value; }
        }

        public string EndTime
        {
            get { return endtime; }
            set { endtime = value; }
        }
        public string CostAnalysisName
        {
            get { return costanalysisname; }
            set { costanalysisname = value; }
        }
        public string OrganizationUnitName
        {
            get { return organizationunitname; }
            set { organizationunitname = value; }
        }
    }
}
