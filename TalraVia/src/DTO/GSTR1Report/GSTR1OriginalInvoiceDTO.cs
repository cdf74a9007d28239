/*
 * Shared row type for inv10a1, inv10a2, inv10b1 and inv10b2 in GSTR1ReportHeadDTO. It has etin,
 * operiod and pos strings, GSTId and num ints, and txval, rt and four tax amounts as decimals. It
 * has no invoice number or ctin.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1OriginalInvoiceDTO
    {
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        /// <summary>
        /// etin, operiod and pos are stored as given and read null until set; no format or length
        /// is checked.
        /// </summary>
        private string ETIN;

        public string etin
        {
            get { return ETIN; }
            set { ETIN = value; }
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

        private int NUM;

        public int num
        {
            get { return NUM; }
            set { NUM = value; }
        }


        /// <summary>
        /// txval and the four amounts are independent decimals. Nothing derives iamt from txval and
        /// rt, so a caller who sets txval must also set the amounts.
        /// </summary>
        private decimal taxablevalue;

        public decimal txval
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }
        private decimal iamount;

        public decimal iamt
        {
            get { return iamount; }
            set { iamount = value; }
        }
        private decimal irate;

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
