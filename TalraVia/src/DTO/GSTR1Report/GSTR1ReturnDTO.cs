/*
 * Element type of GSTR1ReportHeadDTO.return2. It holds a gstin string, fp and gt as decimals, and
 * a GSTId. The values are stored as given, with no scale or range check.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1ReturnDTO
    {
        private string GSTTINUMBER;

        public string gstin
        {
            get { return GSTTINUMBER; }
            set { GSTTINUMBER = value; }
        }
        private decimal FP;

        public decimal fp
        {
            get { return FP; }
            set { FP = value; }
        }
        private decimal GT;

        public decimal gt
        {
            get { return GT; }
            set { GT = value; }
        }
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
    }
}
