/*
 * Row type for inv7a1, inv7a2, inv7b1 and inv7b2 in GSTR1ReportHeadDTO. It has pos and etin
 * strings, a GSTId, and txval, rt and four amounts as decimals. It carries no ctin or invoice
 * number, so its rows have no per-invoice identity.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1Section7SummaryDTO
    {
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        private string POS;

        public string pos
        {
            get { return POS; }
            set { POS = value; }
        }
        private string ETIN;

        public string etin
        {
            get { return ETIN; }
            set { ETIN = value; }
        }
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
        /// <summary>
        /// rt holds irate as given. With txval 200 and rt 5, camt and samt still stay 0 until a
        /// caller sets them.
        /// </summary>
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
