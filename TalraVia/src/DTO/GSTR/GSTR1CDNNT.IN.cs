using System;

using System.Collections.Generic;

namespace TalraVia.DTO.GSTR
{
    /// <summary>
    /// One original credit or debit note to a registered recipient. It has no original-note fields,
    /// unlike the amendment form.
    /// </summary>
    public class GSTR1CDNNTDTO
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
        /// Invoice Date (DD-MMM-YYYY) or (dd-mm-yyyy).
        /// </summary>
        private string INVOICEDATE;
        /// <summary>
        /// Two date formats are accepted as text, with no normalising here.
        /// </summary>
        public string idt
        {
            get { return INVOICEDATE; }
            set { INVOICEDATE = value; }
        }

        /// <summary>
        /// Credit Debit Note Number
        /// </summary>
        private string NOTENUMBER;
        public string nt_num
        {
            get { return NOTENUMBER; }
            set { NOTENUMBER = value; }
        }

        /// <summary>
        /// Credit Debit Note Date (DD-MMM-YYYY) or (dd-mm-yyyy).
        /// </summary>
        private string NOTEDATE;
        public string nt_dt
        {
            get { return NOTEDATE; }
            set { NOTEDATE = value; }
        }

        /// <summary>
        /// Credit Debit Note Type
        /// </summary>
        private string NTTY;
        /// <summary>
        /// Note type code as text. No value is checked here.
        /// </summary>
        public string ntty
        {
            get { return NTTY; }
            set { NTTY = value; }
        }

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
        /// Invoice value
        /// </summary>
        private decimal INVOICEVALUE;
        public decimal val
        {
            get { return INVOICEVALUE; }
            set { INVOICEVALUE = value; }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private IList<GSTR1CDNAMTDTO> ITMS;
        public IList<GSTR1CDNAMTDTO> itms
        {
            get { return ITMS; }
            set { ITMS = value; }
        }
    }
}
