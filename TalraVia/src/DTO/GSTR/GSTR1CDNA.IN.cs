using System;

using System.Collections.Generic;
namespace TalraVia.DTO.GSTR
{
    /// <summary>
    /// Amended credit and debit notes issued to one registered recipient, identified by ctin.
    /// </summary>
    public class GSTR1CDNAARRAYDTO
    {
        /// <summary>
        /// The recipient's GST identification number. Every note in nt belongs to this recipient.
        /// </summary>
        private string CTIN;
        public string ctin
        {
            get { return CTIN; }
            set { CTIN = value; }
        }

        /// <summary>
        /// Filing-status flag for the recipient, kept as text as received or sent.
        /// </summary>
        private string CFS;
        public string cfs
        {
            get { return CFS; }
            set { CFS = value; }
        }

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
        /// Null until assigned.
        /// </summary>
        private IList<GSTR1CDNANTARRAYDTO> NT;
        public IList<GSTR1CDNANTARRAYDTO> nt
        {
            get { return NT; }
            set { NT = value; }
        }
    }

    /// <summary>
    /// One amended credit or debit note. Alongside the current note number and date, it carries the
    /// number and date of the note being corrected.
    /// </summary>
    public class GSTR1CDNANTARRAYDTO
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
        /// Two date formats are accepted as text. The code does no normalising, so the caller
        /// decides which format is sent.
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
        /// Note type code. It tells credit and debit notes apart, and no value is checked here.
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
        private IList<GSTR1CDNAAMTDTO> ITMS;
        public IList<GSTR1CDNAAMTDTO> itms
        {
            get { return ITMS; }
            set { ITMS = value; }
        }
    }

}
