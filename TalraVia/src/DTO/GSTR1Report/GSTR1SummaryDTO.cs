/*
 * Element type of GSTR1ReportHeadDTO.gstr18. It holds four decimal totals, nil_amt, expt_amt,
 * ngsup_amt and cmpd_amt, plus a GSTId. The totals start at 0 and are never summed or checked
 * here.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1SummaryDTO
    {
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        private decimal NIL_AMT;

        public decimal nil_amt
        {
            get { return NIL_AMT; }
            set { NIL_AMT = value; }
        }
        private decimal EXPT_AMT;

        public decimal expt_amt
        {
            get { return EXPT_AMT; }
            set { EXPT_AMT = value; }
        }
        private decimal NGSUP_AMT;

        public decimal ngsup_amt
        {
            get { return NGSUP_AMT; }
            set { NGSUP_AMT = value; }
        }
        private decimal CMPD_AMT;

        public decimal cmpd_amt
        {
            get { return CMPD_AMT; }
            set { CMPD_AMT = value; }
        }

    }
}
