/*
 * Carries run parameters as strings only: code and name, start and end times, a from/to date pair
 * and four option values. Because every member is text, the object does no parsing or formatting.
 * Any conversion to the DateTime and int forms of the same-named members of MRPRunPorcessAsynchDTO
 * happens outside it.
 */
namespace TalraVia.DTO.MRPRun
{
    public class MRPRunEventPostDTO
    {
        public string MRPCode
        {
            get { return this.mrpcode; }
            set { this.mrpcode = value; }
        }

        public string MRPName
        {
            get { return this.mrpname; }
            set { this.mrpname = value; }
        }

        /// <summary>
        /// Strings with no format enforced; they stay null until set.
        /// </summary>
        public string StartTime
        {
            get { return this.starttime; }
            set { this.starttime = value; }
        }

        public string EndTime
        {
            get { return this.endtime; }
            set { this.endtime = value; }
        }

        public string FromDate
        {
            get { return this.fromdate; }
            set { this.fromdate = value; }
        }

        public string ToDate
        {
            get { return this.todate; }
            set { this.todate = value; }
        }

        public string TypeofRun
        {
            get { return this.typeofrun; }
            set { this.typeofrun = value; }
        }
        public string IncludeException
        {
            get { return this.includeexception; }
            set { this.includeexception = value; }
        }
        public string IncludeSafetyStock
        {
            // Backed by the field includesaetystock, the same field name MRPRunPorcessAsynchDTO
            // uses for its IncludeSafetyStock.
            get { return this.includesaetystock; }
            set { this.includesaetystock = value; }
        }
        public string MasterPlanMethod
        {
            get { return this.masterplanmethod; }
            set { this.masterplanmethod = value; }
        }

        private string mrpcode;
        private string mrpname;
        private string starttime;
        private string endtime;
        private string fromdate;
        private string todate;
        private string typeofrun;
        private string includeexception;
        private string includesaetystock;
        private string masterplanmethod;

    }
}
