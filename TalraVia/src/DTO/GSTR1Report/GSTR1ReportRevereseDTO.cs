/*
 * Widest invoice row, shared by ten lists in GSTR1ReportHeadDTO: inv, invn, inv5a, inv5b, inv6a,
 * inv6b, inv6c, inv9a, inv9b and inv9c. It carries twelve string members, seven decimals and two
 * ints, all plain fields behind get/set properties. Because one class serves every one of these
 * lists, a list may leave members unset. Strings then read null and numbers read 0, so a 0 amount
 * cannot be told from a missing one.
 */
namespace TalraVia.DTO.GSTR1Report
{
    public class GSTR1ReportRevereseDTO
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

        public string idt
        {
            get { return INVOICEDATE; }
            set { INVOICEDATE = value; }
        }
        /// <summary>
        /// shnum and shdt are strings that are stored as given and never parsed.
        /// </summary>
        private string SHNUM;

        public string shnum
        {
            get { return SHNUM; }
            set { SHNUM = value; }
        }
        private string SHDT;

        public string shdt
        {
            get { return SHDT; }
            set { SHDT = value; }
        }
        /// <summary>
        /// onum and odt form a second number-and-date pair beside inum and idt. Both pairs are free
        /// text, and nothing here links or compares them.
        /// </summary>
        private string ONUM;

        public string onum
        {
            get { return ONUM; }
            set { ONUM = value; }
        }
        private string ODT;

        public string odt
        {
            get { return ODT; }
            set { ODT = value; }
        }
        /// <summary>
        /// operiod is a string with no format check. The inv10 rows carry it too, but in a
        /// different class.
        /// </summary>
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
        private string RCHRG;

        public string rchrg
        {
            get { return RCHRG; }
            set { RCHRG = value; }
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
        /// <summary>
        /// val is backed by INVOICEVALUE and is stored separately from txval. Neither is computed
        /// from the other or from the amounts.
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
        /// rt holds irate exactly as set. With rt 18 and txval 100, iamt stays whatever the caller
        /// stored, not 18.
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
