/*
 * Carries one note line as flat fields: the note header (nature, number, date, type, value), the
 * party, the invoice it refers to, shipping data, reverse and pre-GST markers, status strings, an
 * item line with quantity, rate, value, charges, discount and tax splits, and original-document
 * fields, each behind a pass-through property.
 */
using System;

namespace TalraVia.DTO.GSTRawNotes
{
    public class GSTRawNotesDTO
    {
        #region Public Variable
        private string ourgstin;
        private string sublocationcode;
        /// <summary>
        /// NoteNature is a free string while Nature below is a byte; the two are separate fields
        /// and setting one does not change the other.
        /// </summary>
        private string notenature;
        private string notenumber;
        /// <summary>
        /// NoteDate, InvoiceDate, ShippingDate and OriginalDate default to DateTime.MinValue, so a
        /// note without a shipping or original document still reports that value rather than null.
        /// </summary>
        private DateTime notedate;
        private string notetype;
        /// <summary>
        /// NoteValue and InvoiceValue are stored as given and are not derived from Value,
        /// TaxableValue or the tax amounts.
        /// </summary>
        private decimal notevalue;
        private string partycode;
        private string partyname;
        private string partygstin;
        private string invoicetype;
        private string invoicenumber;
        private DateTime invoicedate;
        private decimal invoicevalue;
        private string shippingnumber;
        private DateTime shippingdate;
        private string pos;
        /// <summary>
        /// IsReverse and IsPreGSTInvoice are bytes, so any value from 0 to 255 is accepted, not
        /// just 0 and 1.
        /// </summary>
        private byte isreverse;
        private byte ispregstinvoice;
        /// <summary>
        /// InvoiceStatus, FilingStatus and Reason are free strings with no allowed-value check,
        /// unlike the byte Status at the end.
        /// </summary>
        private string invoicestatus;
        private string filingstatus;
        private string reason;
        /// <summary>
        /// SlNo, ItemId and SkuId are declared as Int32, the same type as int in the other raw
        /// DTOs.
        /// </summary>
        private Int32 slno;
        private Int32 itemid;
        private Int32 skuid;
        private string itemcode;
        private string itemname;
        private string hsnsac;
        /// <summary>
        /// Quantity and Rate are stored separately from Value; a Quantity of 10 at Rate 25 does not
        /// set Value to 250.
        /// </summary>
        private decimal quantity;
        private string uom;
        /// <summary>
        /// Declared without an access modifier, which in C# makes it private like the fields around
        /// it.
        /// </summary>
        decimal rate;
        /// <summary>
        /// A field named value would be hidden by the setter's implicit value parameter, so the
        /// Value property is backed by value1 instead.
        /// </summary>
        private decimal value1;
        private decimal othercharges;
        private decimal discount;
        /// <summary>
        /// AssessableValue and TaxableValue are separate fields; with Value 1000, OtherCharges 50
        /// and Discount 100, nothing here combines them, so AssessableValue stays 0 until a caller
        /// assigns it.
        /// </summary>
        private decimal assessablevalue;
        private decimal taxablevalue;
        /// <summary>
        /// TaxRate and the percentage fields are independent: a TaxRate of 18 does not fill
        /// IGSTPercentage or CGSTPercentage and SGSTPercentage.
        /// </summary>
        private decimal taxrate;
        private decimal igstpercentage;
        private decimal igstamount;
        private decimal cgstpercentage;
        private decimal cgstamount;
        private decimal sgstpercentage;
        /// <summary>
        /// Each amount field keeps whatever decimal it is given, so negative or unrounded values
        /// pass through unchanged.
        /// </summary>
        private decimal sgstamount ;
        private decimal cesspercentage;
        private decimal cessamount;
        /// <summary>
        /// OriginalNumber, OriginalDate and OriginalCustomerGSTIN read as null, DateTime.MinValue
        /// and null unless set, which is how an unset original document reads.
        /// </summary>
        private string originalnumber;
        private DateTime originaldate;
        private string originalcustomergstin;
        /// <summary>
        /// Nature and ItemNature are bytes here but ints in GSTRawSalesDTO and GSTRawPurchaseDTO;
        /// copying from those types into this one needs explicit casts.
        /// </summary>
        private byte nature;
        private byte itemnature;
        /// <summary>
        /// Status is a byte here and an int in the sales, purchase and advance DTOs.
        /// </summary>
        private byte status;
        #endregion
        #region Public Properties
        /// <summary>
        /// Every property here is a plain get and set over its field, so assigning one property
        /// never affects another.
        /// </summary>
        public string OurGSTIN
        {
            get { return ourgstin; }
            set { ourgstin = value; }
        }
        public string SubLocationCode
        {
            get { return sublocationcode; }
            set { sublocationcode = value; }
        }
        public string NoteNature
        {
            get { return notenature; }
            set { notenature = value; }
        }
        public string NoteNumber
        {
            get { return notenumber; }
            set { notenumber = value; }
        }
        public DateTime NoteDate
        {
            get { return notedate; }
            set { notedate = value; }
        }
        public string NoteType
        {
            get { return notetype; }
            set { notetype = value; }
        }
        public decimal NoteValue
        {
            get { return notevalue; }
            set { notevalue = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        public string PartyGSTIN
        {
            get { return partygstin; }
            set { partygstin = value; }
        }
        public string InvoiceType
        {
            get { return invoicetype; }
            set { invoicetype = value; }
        }
        public string InvoiceNumber
        {
            get { return invoicenumber; }
            set { invoicenumber = value; }
        }
        public DateTime InvoiceDate
        {
            get { return invoicedate; }
            set { invoicedate = value; }
        }
        public decimal InvoiceValue
        {
            get { return invoicevalue; }
            set { invoicevalue = value; }
        }
        public string ShippingNumber
        {
            get { return shippingnumber; }
            set { shippingnumber = value; }
        }
        public DateTime ShippingDate
        {
            get { return shippingdate; }
            set { shippingdate = value; }
        }
        public string POS
        {
            get { return pos; }
            set { pos = value; }
        }
        public byte IsReverse
        {
            get { return isreverse; }
            set { isreverse = value; }
        }
        public byte IsPreGSTInvoice
        {
            get { return ispregstinvoice; }
            set { ispregstinvoice = value; }
        }
        public string InvoiceStatus
        {
            get { return invoicestatus; }
            set { invoicestatus = value; }
        }
        public string FilingStatus
        {
            get { return filingstatus; }
            set { filingstatus = value; }
        }
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }
        public Int32 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public Int32 ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public Int32 SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// HSNSAC and UOM are free strings; no code here checks their length or content.
        /// </summary>
        public string HSNSAC
        {
            get { return hsnsac; }
            set { hsnsac = value; }
        }
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public decimal Value
        {
            get { return value1; }
            set { value1 = value; }
        }
        public decimal OtherCharges
        {
            get { return othercharges; }
            set { othercharges = value; }
        }
        public decimal Discount
        {
            get { return discount; }
            set { discount = value; }
        }
        public decimal AssessableValue
        {
            get { return assessablevalue; }
            set { assessablevalue = value; }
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
        public string OriginalNumber
        {
            get { return originalnumber; }
            set { originalnumber = value; }
        }
        public DateTime OriginalDate
        {
            get { return originaldate; }
            set { originaldate = value; }
        }
        public string OriginalCustomerGSTIN
        {
            get { return originalcustomergstin; }
            set { originalcustomergstin = value; }
        }
        public byte Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        public byte ItemNature
        {
            get { return itemnature; }
            set { itemnature = value; }
        }
        public byte Status
        {
            get { return status; }
            set { status = value; }
        }
        #endregion
    }
}
