/*
 * Invoice row with the same layout as GSTR1ReportRevereseDTO, except that it has inv_typ (backed
 * by INVOICETYPE) in place of sply_ty and lacks shnum, shdt, onum, odt and operiod. It is a
 * separate class, so its rows cannot go into the lists typed with GSTR1ReportRevereseDTO without
 * copying. Every member is a plain stored value.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1ReportReverseNoDTO
    {

        /// <summary>
        /// ctin is a string that reads null until set; no format or length is checked.
        /// </summary>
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
        private string RCHRG;

        public string rchrg
        {
            get { return RCHRG; }
            set { RCHRG = value; }
        }
        /// <summary>
        /// inv_typ is free text with no list of allowed values, so any string a caller stores is
        /// kept.
        /// </summary>
        private string INVOICETYPE;

        public string inv_typ
        {
            get { return INVOICETYPE; }
            set { INVOICETYPE = value; }
        }
        private string ETIN;

        public string etin
        {
            get { return ETIN; }
            set { ETIN = value; }
        }
        /// <summary>
        /// val is backed by INVOICEVALUE and does not change when txval or the tax amounts change.
        /// </summary>
        private decimal INVOICEVALUE;

        public decimal val
        {
            get { return INVOICEVALUE; }
            set { INVOICEVALUE = value; }
        }
        private int NUM;

        public int num
        {
            get { return NUM; }
            set { NUM = value; }
        }
        /// <summary>
        /// txval, rt and the four amounts are independent decimals that read 0 until set. Nothing
        /// computes one from another.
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
