/*
 * Plain data holders for large business-to-consumer invoices, in original and amended form, each
 * grouped by place of supply. A place-of-supply object holds pos, a numeric GSTId and an inv list,
 * and each invoice in that list holds its own itms list, so the data nests as place, then
 * invoices, then items. No member checks or computes anything. Every property reads and writes its
 * backing field directly, and lists stay null until a caller assigns them. Dates are kept as text
 * in whatever form they were given, so the dd-mm-yyyy format is not enforced.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.GSTR

{
    /// <summary>
    /// Invoice row for the unamended case, which has no original-invoice fields, unlike
    /// GSTR1B2CLAINVDTO below.
    /// </summary>
    public class GSTR1B2CLINVOICEDTO
    {

        /// <summary>
        /// Invoice Number
        /// </summary>
        private string INVOICENUMBER;
        public string inum
        {
            get { return INVOICENUMBER; }
            set { INVOICENUMBER = value; }
        }

        /// <summary>
        /// Invoice Date (dd-mm-yyyy)
        /// </summary>
        private string INVOICEDATE;
        public string idt
        {
            get { return INVOICEDATE; }
            set { INVOICEDATE = value; }
        }

        /// <summary>
        /// Ecommerce GSTIN
        /// </summary>
        private string ETIN;
        public string etin
        {
            get { return ETIN; }
            set { ETIN = value; }
        }

        /// <summary>
        /// Invoice value
        /// </summary>
        private decimal INVOICEVALUE;
        public decimal val
        {
            get { return INVOICEVALUE; }
            set { INVOICEVALUE = value; }
        }

        /// <summary>
        /// Null until assigned, so a reader must check it before enumerating. Its items are
        /// GSTR1B2BCLAMTDTO, a different element type from the itms of the amended invoice.
        /// </summary>
        private IList<GSTR1B2BCLAMTDTO> ITMS;
        public IList<GSTR1B2BCLAMTDTO> itms
        {
            get { return ITMS; }
            set { ITMS = value; }
        }
    }

    /// <summary>
    /// Amended invoice row with the same fields as GSTR1B2CLINVOICEDTO plus oinum and oidt, which
    /// hold the number and date of the invoice being replaced.
    /// </summary>
    public class GSTR1B2CLAINVDTO
    {

        /// <summary>
        /// Invoice Number
        /// </summary>
        private string INVOICENUMBER;
        public string inum
        {
            get { return INVOICENUMBER; }
            set { INVOICENUMBER = value; }
        }

        /// <summary>
        /// Invoice Date (dd-mm-yyyy)
        /// </summary>
        private string INVOICEDATE;
        public string idt
        {
            get { return INVOICEDATE; }
            set { INVOICEDATE = value; }
        }

        /// <summary>
        /// Original Invocie Number
        /// </summary>
        private string ORIGINALINVOICENUMBER;
        public string oinum
        {
            get { return ORIGINALINVOICENUMBER; }
            set { ORIGINALINVOICENUMBER = value; }
        }

        /// <summary>
        /// Original Invocie Date(dd-mm-yyyy)
        /// </summary>
        private string ORIGINALINVOICEDATE;
        public string oidt
        {
            get { return ORIGINALINVOICEDATE; }
            set { ORIGINALINVOICEDATE = value; }
        }

        /// <summary>
        /// Ecommerce GSTIN
        /// </summary>
        private string ETIN;
        public string etin
        {
            get { return ETIN; }
            set { ETIN = value; }
        }

        /// <summary>
        /// Invoice value
        /// </summary>
        private decimal INVOICEVALUE;
        /// <summary>
        /// Kept as decimal, so a money value such as 1250.50 is held exactly, without binary
        /// rounding.
        /// </summary>
        public decimal val
        {
            get { return INVOICEVALUE; }
            set { INVOICEVALUE = value; }
        }

        private IList<GSTR1B2CLAAmountDTO> ITMS;
        public IList<GSTR1B2CLAAmountDTO> itms
        {
            get { return ITMS; }
            set { ITMS = value; }
        }
    }

    /// <summary>
    /// Groups amended invoices under one place of supply; GSTR1B2CLPOSDTO below does the same for
    /// unamended invoices.
    /// </summary>
    public class GSTR1B2CLAPOSDTO
    {

        /// <summary>
        /// Place Of Supply
        /// </summary>
        private string POS;
        public string pos
        {
            get { return POS; }
            set { POS = value; }
        }

        /// <summary>
        /// Defaults to 0 when never set, and that reads the same as an explicit 0.
        /// </summary>
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }


        private IList<GSTR1B2CLAINVDTO> INV;
        public IList<GSTR1B2CLAINVDTO> inv
        {
            get { return INV; }
            set { INV = value; }
        }
    }

    public class GSTR1B2CLPOSDTO
    {

        /// <summary>
        /// Place Of Supply
        /// </summary>
        private string POS;
        public string pos
        {
            get { return POS; }
            set { POS = value; }
        }

        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }

        private IList<GSTR1B2CLINVOICEDTO> INV;
        public IList<GSTR1B2CLINVOICEDTO> inv
        {
            get { return INV; }
            set { INV = value; }
        }
    }
}
