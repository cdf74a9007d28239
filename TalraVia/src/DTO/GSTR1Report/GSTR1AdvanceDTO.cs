/*
 * Element type of GSTR1ReportHeadDTO.adv: operiod and pos are strings, ad_amt, rt, iamt, camt,
 * samt and csamt are decimals, and GSTId and num are ints. Property names differ from their
 * backing fields, so anything binding by member name sees the lowercase property names. Unset
 * members read null or 0.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1AdvanceDTO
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
        private string OPERIOD;

        public string operiod
        {
            get { return OPERIOD; }
            set { OPERIOD = value; }
        }
        private string POS;

        public string pos
        {
            get { return POS; }
            set { POS = value; }
        }
        private decimal AD_AMT;

        public decimal ad_amt
        {
            get { return AD_AMT; }
            set { AD_AMT = value; }
        }
        private decimal iamount;

        public decimal iamt
        {
            get { return iamount; }
            set { iamount = value; }
        }
        private decimal irate;

        /// <summary>
        /// rt reads and writes the irate field. It is stored as given with no scaling: 18 stays 18
        /// and 0.18 stays 0.18, and no amount here is computed from it.
        /// </summary>
        public decimal rt
        {
            get { return irate; }
            set { irate = value; }
        }
        private decimal camount;

        public decimal camt
        {
            get { return camount; }
            set { camount = value; }
        }
        private decimal samount;

        public decimal samt
        {
            get { return samount; }
            set { samount = value; }
        }
        private decimal csamount;

        public decimal csamt
        {
            get { return csamount; }
            set { csamount = value; }
        }

    }
}
