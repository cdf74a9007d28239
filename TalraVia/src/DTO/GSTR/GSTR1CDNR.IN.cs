/*
 * Groups credit and debit notes by counterparty. ctin and cfs are plain text, GSTId is a numeric
 * key, and nt is a list of GSTR1CDNNTDTO notes that is null until assigned.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.GSTR
{
    public class GSTR1CDNRArrayDTO
    {
        private string CTIN;
        public string ctin
        {
            get { return CTIN; }
            set { CTIN = value; }
        }

        private string CFS;
        public string cfs
        {
            get { return CFS; }
            set { CFS = value; }
        }

        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }

        private IList<GSTR1CDNNTDTO> NT;
        public IList<GSTR1CDNNTDTO> nt
        {
            get { return NT; }
            set { NT = value; }
        }
    }
}
