using System;

using System.Collections.Generic;
namespace TalraVia.DTO.GSTR
{
    /// <summary>
    /// Amended credit or debit note to an unregistered recipient. There is no ctin, so notes are
    /// not grouped per recipient and each carries its own GSTId.
    /// </summary>
    public class GSTR1CDNURADTO
    {
        /// <summary>
        /// Local database key. It is not a return field.
        /// </summary>
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }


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
        /// <summary>
        /// Date kept as dd-mm-yyyy text.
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
        /// Credit Debit Note Date (dd-mm-yyyy)
        /// </summary>
        private string NOTEDATE;
        public string nt_dt
        {
            get { return NOTEDATE; }
            set { NOTEDATE = value; }
        }

        /// <summary>
        /// Original Credit Debit Note Number (Required for DBN - gross off DBN number to be reported)
        /// </summary>
        private string ORIGINALNOTENUMBER;
        /// <summary>
        /// Identifies the note being amended. It must match the number filed earlier.
        /// </summary>
        public string ont_num
        {
            get { return ORIGINALNOTENUMBER; }
            set { ORIGINALNOTENUMBER = value; }
        }

        /// <summary>
        /// Original Credit Debit Note Date - Required for DBN
        /// </summary>
        private string ORIGINALNOTEDATE;
        public string ont_dt
        {
            get { return ORIGINALNOTEDATE; }
            set { ORIGINALNOTEDATE = value; }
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
        /// <summary>
        /// Note value as decimal.
        /// </summary>
        public decimal val
        {
            get { return INVOICEVALUE; }
            set { INVOICEVALUE = value; }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private IList<GSTR1CDNURAITEMDTO> ITMS;
        public IList<GSTR1CDNURAITEMDTO> itms
        {
            get { return ITMS; }
            set { ITMS = value; }
        }
    }

    /// <summary>
    /// Original credit or debit note to an unregistered recipient. It still carries ont_num and
    /// ont_dt, unlike the registered-recipient form.
    /// </summary>
    public class GSTR1CDNURDTO
    {
        /// <summary>
        /// Local database key. It is not a return field.
        /// </summary>
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }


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
        /// Credit Debit Note Number
        /// </summary>
        private string NOTENUMBER;
        public string nt_num
        {
            get { return NOTENUMBER; }
            set { NOTENUMBER = value; }
        }

        /// <summary>
        /// Credit Debit Note Date (dd-mm-yyyy)
        /// </summary>
        private string NOTEDATE;
        public string nt_dt
        {
            get { return NOTEDATE; }
            set { NOTEDATE = value; }
        }

        /// <summary>
        /// Original Credit Debit Note Number
        /// </summary>
        private string ORIGINALNOTENUMBER;
        /// <summary>
        /// Original note number, as for the amendment form.
        /// </summary>
        public string ont_num
        {
            get { return ORIGINALNOTENUMBER; }
            set { ORIGINALNOTENUMBER = value; }
        }

        /// <summary>
        /// Original Credit Debit Note Date
        /// </summary>
        private string ORIGINALNOTEDATE;
        public string ont_dt
        {
            get { return ORIGINALNOTEDATE; }
            set { ORIGINALNOTEDATE = value; }
        }

        /// <summary>
        /// Credit Debit Note Type
        /// </summary>
        private string NTTY;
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
        private IList<GSTR1CDNURITEMDTO> ITMS;
        public IList<GSTR1CDNURITEMDTO> itms
        {
            get { return ITMS; }
            set { ITMS = value; }
        }
    }
}
