/*
 * Bundles the inputs for one run: a plan id, a DateTime range, the caller's LoginDTO and six int
 * option flags. The option fields start from set defaults, so a caller only needs to assign the
 * ones that differ. The class accepts any values and does not check that FromDate precedes ToDate
 * or that a flag holds 0 or 1.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.MRPRun
{
    public class MRPRunPorcessAsynchDTO
    {
        public int MRPId
        {
            get { return this.mrpid; }
            set { this.mrpid = value; }
        }
        public DateTime FromDate
        {
            get { return this.fromdate; }
            set { this.fromdate = value; }
        }

        public DateTime ToDate
        {
            get { return this.todate; }
            set { this.todate = value; }
        }
        /// <summary>
        /// Holds the reference as given; it is null until assigned.
        /// </summary>
        public LoginDTO LoginDTO
        {
            get { return this.logindto; }
            set { this.logindto = value; }
        }
        public int TypeofRun
        {
            get { return this.typeofrun; }
            set { this.typeofrun = value; }
        }
        public int IncludeException
        {
            get { return this.includeexception; }
            set { this.includeexception = value; }
        }
        public int IncludeSafetyStock
        {
            get { return this.includesaetystock; }
            set { this.includesaetystock = value; }
        }
        public int MasterPlanMethod
        {
            get { return this.masterplanmethod; }
            set { this.masterplanmethod = value; }
        }
        public int IsPeggingRequired
        {
            get { return this.ispeggingrequired; }
            set { this.ispeggingrequired = value; }
        }
        public int IsStockPostRequired
        {
            get { return this.isstockpostrequired; }
            set { this.isstockpostrequired = value; }
        }

        private int mrpid;
        private DateTime fromdate;
        private DateTime todate;
        private LoginDTO logindto;
        /// <summary>
        /// Defaults are TypeofRun 1, IncludeException and IncludeSafetyStock 0, MasterPlanMethod 0
        /// from the int default, and IsPeggingRequired and IsStockPostRequired 1.
        /// </summary>
        private int typeofrun=1;
        private int includeexception = 0;
        private int includesaetystock = 0;
        private int masterplanmethod;
        private int ispeggingrequired = 1;
        private int isstockpostrequired = 1;
    }
}
