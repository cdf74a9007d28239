/*
 * Carries one row of receipt data as flat fields: seller and customer GSTINs, POS, receipt number,
 * type and date, tax rate with IGST, CGST, SGST and cess percentage and amount pairs, and
 * adjusted-invoice details, each behind a property that gets and sets its private field with no
 * checks.
 */
using System;

namespace TalraVia.DTO.GSTRawAdvance
{
    public class GSTRawAdvanceDTO
    {
        #region Public Variable
        private string salesgstin;
        private string sublocationcode;
        /// <summary>
        /// A byte limits the category to 0 through 255; an unset category reads as 0.
        /// </summary>
        private byte gstadvancecategory;
        private string customergstin;
        private string pos;
        private string receiptnumber;
        private string receipttype;
        /// <summary>
        /// An unset DateTime reads as DateTime.MinValue, so a missing receipt date cannot be told
        /// apart from that value.
        /// </summary>
        private DateTime receiptdate;
        private decimal advancereceived;
        private decimal taxablevalue;
        /// <summary>
        /// Rates and amounts are independent fields: setting TaxableValue to 1000 and
        /// IGSTPercentage to 18 leaves IGSTAmount at 0 until a caller stores 180 in it, since
        /// nothing here computes one from the other.
        /// </summary>
        private decimal taxrate;
        private decimal igstpercentage;
        private decimal igstamount;
        private decimal cgstpercentage;
        private decimal cgstamount;
        private decimal sgstpercentage;
        private decimal sgstamount;
        private decimal cesspercentage;
        private decimal cessamount;
        private string adjustedinvoicenumber;
        /// <summary>
        /// Read and written through the AsjustedInvoiceType property, whose spelling any caller
        /// must match exactly.
        /// </summary>
        private string asjustedinvoicetype;
        /// <summary>
        /// Shares the DateTime.MinValue default, so a row with no adjusted invoice still reports
        /// that date.
        /// </summary>
        private DateTime adjustedinvoicedate;
        private decimal adjustedinvoiceamount;
        /// <summary>
        /// AdvanceAdjusted and AdvanceReceived are stored separately; no balance between them is
        /// kept or checked here.
        /// </summary>
        private decimal advanceadjusted;
        /// <summary>
        /// Status is an int here but a byte in GSTRawNotesDTO, so copying from this type into that
        /// one needs an explicit cast.
        /// </summary>
        private int status;
        /// <summary>
        /// IsReverse is a byte; the notes DTO also uses byte, the sales DTO an int and the purchase
        /// DTO a decimal.
        /// </summary>
        private byte isreverse;
        #endregion
        #region Public Properties
        /// <summary>
        /// SalesGSTIN and CustomerGSTIN are not checked for length or format, and either may be
        /// null.
        /// </summary>
        public string SalesGSTIN
        {
            get { return salesgstin; }
            set { salesgstin = value; }
        }
        public string SubLocationCode
        {
            get { return sublocationcode; }
            set { sublocationcode = value; }
        }
        public byte GSTAdvanceCategory
        {
            get { return gstadvancecategory; }
            set { gstadvancecategory = value; }
        }
        public string CustomerGSTIN
        {
            get { return customergstin; }
            set { customergstin = value; }
        }
        public string POS
        {
            get { return pos; }
            set { pos = value; }
        }
        public string ReceiptNumber
        {
            get { return receiptnumber; }
            set { receiptnumber = value; }
        }
        public string ReceiptType
        {
            get { return receipttype; }
            set { receipttype = value; }
        }
        public DateTime ReceiptDate
        {
            get { return receiptdate; }
            set { receiptdate = value; }
        }
        public decimal AdvanceReceived
        {
            get { return advancereceived; }
            set { advancereceived = value; }
        }
        public decimal TaxableValue
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }
        public decimal TaxRate
        {
            get { return taxrate; }
            set { taxrate = value; }
        }
        public decimal IGSTPercentage
        {
            get { return igstpercentage; }
            set { igstpercentage = value; }
        }
        public decimal IGSTAmount
        {
            get { return igstamount; }
            set { igstamount = value; }
        }
        public decimal CGSTPercentage
        {
            get { return cgstpercentage; }
            set { cgstpercentage = value; }
        }
        public decimal CGSTAmount
        {
            get { return cgstamount; }
            set { cgstamount = value; }
        }
        public decimal SGSTPercentage
        {
            get { return sgstpercentage; }
            set { sgstpercentage = value; }
        }
        public decimal SGSTAmount
        {
            get { return sgstamount; }
            set { sgstamount = value; }
        }
        public decimal CESSPercentage
        {
            get { return cesspercentage; }
            set { cesspercentage = value; }
        }
        public decimal CESSAmount
        {
            get { return cessamount; }
            set { cessamount = value; }
        }
        public string AdjustedInvoiceNumber
        {
            get { return adjustedinvoicenumber; }
            set { adjustedinvoicenumber = value; }
        }
        public string AsjustedInvoiceType
        {
            get { return asjustedinvoicetype; }
            set { asjustedinvoicetype = value; }
        }
        public DateTime AdjustedInvoiceDate
        {
            get { return adjustedinvoicedate; }
            set { adjustedinvoicedate = value; }
        }
        public decimal AdjustedInvoiceAmount
        {
            get { return adjustedinvoiceamount; }
            set { adjustedinvoiceamount = value; }
        }
        public decimal AdvanceAdjusted
        {
            get { return advanceadjusted; }
            set { advanceadjusted = value; }
        }
        public int Status
        {
            get { return status; }
            set { status = value; }
        }
        public byte IsReverse
        {
            get { return isreverse; }
            set { isreverse = value; }
        }
        #endregion
    }
}
