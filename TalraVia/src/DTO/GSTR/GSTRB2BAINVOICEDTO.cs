/*
 * Holds one invoice record with an original invoice number and date beside the current ones, each
 * exposed through a lowercase property that reads and writes an uppercase private field, plus a
 * list of GSTR1B2BAAmountDTO items.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.GSTR
{
    public class GSTRB2BAINVOICEDTO
    {
        private string INVOICENUMBER;
        private string INVOICEDATE;
        private string ORIGINALINVOICENUMBER;
        private string ORIGINALINVOICEDATE;
        private string POS;
        private string INVOICETYPE;
        private string ETIN;
        private decimal INVOICEVALUE;
        private string RCHRG;
        /// <summary>
        /// Null until itms is set; the setter stores the caller's list reference, so later changes
        /// to that list show through this object.
        /// </summary>
        private IList<GSTR1B2BAAmountDTO> ITMS;

        public string rchrg
        {
            get { return RCHRG; }
            set { RCHRG = value; }
        }
        public string inum
        {
            get { return INVOICENUMBER; }
            set { INVOICENUMBER = value; }
        }
        public string idt
        {
            get { return INVOICEDATE; }
            set { INVOICEDATE = value; }
        }
        public string oinum
        {
            get { return ORIGINALINVOICENUMBER; }
            set { ORIGINALINVOICENUMBER = value; }
        }
        public string oidt
        {
            get { return ORIGINALINVOICEDATE; }
            set { ORIGINALINVOICEDATE = value; }
        }
        public string pos
        {
            get { return POS; }
            set { POS = value; }
        }
        public string inv_typ
        {
            get { return INVOICETYPE; }
            set { INVOICETYPE = value; }
        }
        public string etin
        {
            get { return ETIN; }
            set { ETIN = value; }
        }
        /// <summary>
        /// val keeps whatever decimal it is given; nothing here sums the itms entries into it, so
        /// the two can disagree.
        /// </summary>
        public decimal val
        {
            get { return INVOICEVALUE; }
            set { INVOICEVALUE = value; }
        }
        public IList<GSTR1B2BAAmountDTO> itms
        {
            get { return ITMS; }
            set { ITMS = value; }
        }
    }
}
