/*
 * Element type of GSTR1ReportHeadDTO.etinsum. It has the same property names and types as
 * GSTR1ReportRevereseDTO minus shnum, shdt, onum, odt and operiod. Because it is a separate class,
 * rows cannot be passed between the two without copying member by member. Unset strings read null
 * and numbers read 0.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1ReportETINSummaryDTO
    {
        private string CTIN;

        public string ctin
        {
            get { return CTIN; }
            set { CTIN = value; }
        }
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        private string INVOICENUMBER;

        public string inum
        {
            get { return INVOICENUMBER; }
            set { INVOICENUMBER = value; }
        }
        private string INVOICEDATE;

        /// <summary>
        /// idt is a string backed by INVOICEDATE. The date is neither parsed nor validated, so its
        /// format depends entirely on whoever fills it.
        /// </summary>
        public string idt
        {
            get { return INVOICEDATE; }
            set { INVOICEDATE = value; }
        }
        private string POS;

        public string pos
        {
            get { return POS; }
            set { POS = value; }
        }
        private string SPLY_TY;

        public string sply_ty
        {
            get { return SPLY_TY; }
            set { SPLY_TY = value; }
        }
        private string ETIN;

        public string etin
        {
            get { return ETIN; }
            set { ETIN = value; }
        }
        private string RCHRG;

        /// <summary>
        /// rchrg is a string rather than a bool, so any text is accepted and no value is enforced.
        /// </summary>
        public string rchrg
        {
            get { return RCHRG; }
            set { RCHRG = value; }
        }
        private decimal INVOICEVALUE;

        /// <summary>
        /// val is backed by INVOICEVALUE and is unrelated to txval here. A row with val 1180 and
        /// txval 0 is accepted as is.
        /// </summary>
        public decimal val
        {
            get { return INVOICEVALUE; }
            set { INVOICEVALUE = value; }
        }
        /// <summary>
        /// num is an int that reads 0 when never set, so 0 cannot be told apart from a missing
        /// value.
        /// </summary>
        private int NUM;

        public int num
        {
            get { return NUM; }
            set { NUM = value; }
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
