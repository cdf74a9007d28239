/*
 * Element type of GSTR1ReportHeadDTO.num. doc_num (backed by DOCUMENTNAME), fro_m, t_o and doc_typ
 * are strings, and GSTId, num, totnum, cancel and net_issue are ints.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1NUMSUMTO
    {
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        private int NUM;

        public int num
        {
            get { return NUM; }
            set { NUM = value; }
        }
        private string DOCUMENTNAME;

        public string doc_num
        {
            get { return DOCUMENTNAME; }
            set { DOCUMENTNAME = value; }
        }
        private string fromnumber;

        public string fro_m
        {
            get { return fromnumber; }
            set { fromnumber = value; }
        }
        private string tonumber;

        public string t_o
        {
            get { return tonumber; }
            set { tonumber = value; }
        }
        private int totalnumber;

        /// <summary>
        /// totnum, cancel and net_issue are stored separately. None is computed from the others or
        /// from fro_m and t_o, which are strings and are never parsed.
        /// </summary>
        public int totnum
        {
            get { return totalnumber; }
            set { totalnumber = value; }
        }
        private int CANCEL;

        public int cancel
        {
            get { return CANCEL; }
            set { CANCEL = value; }
        }
        private int NET;

        public int net_issue
        {
            get { return NET; }
            set { NET = value; }
        }
        private string DOC_TYP;

        public string doc_typ
        {
            get { return DOC_TYP; }
            set { DOC_TYP = value; }
        }


    }
}
