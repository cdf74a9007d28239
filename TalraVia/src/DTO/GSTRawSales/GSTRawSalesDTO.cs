/*
 * Carries one sales line as flat fields: seller, customer and POS, the invoice number, date and
 * value, shipping, port and country data, the item with quantity, rate and value, tax rates and
 * amounts, and original-invoice fields, each behind a pass-through property.
 */
using System;

namespace TalraVia.DTO.GSTRawSales
{
    public class GSTRawSalesDTO
    {
        #region Public Variables
        /// <summary>
        /// SalesGSTIN and CustomerGSTIN are unchecked strings; an unset one reads as null.
        /// </summary>
        private string  salesgstin;
        private string sublocationcode;
        private string invoicetype;
        private string invoicenumber;
        private DateTime invoicedate;
        private decimal invoicevalue;
        private string customergstin;
        private string pos;
        /// <summary>
        /// IsReverse is an int here, exposed as Isreverse; any int is accepted, not only 0 and 1.
        /// </summary>
        private int isreverse;
        private string ecomgstin;
        private string shippingnumber;
        /// <summary>
        /// ShippingDate, InvoiceDate and OriginalInvoiceDate read as DateTime.MinValue until set,
        /// so a missing date cannot be told apart from that value.
        /// </summary>
        private DateTime shippingdate;
        private string countrycode;
        /// <summary>
        /// SLNO, ItemId and Skuid are ints; an unset line number reads as 0.
        /// </summary>
        private int slno ;
        private int itemid;
        private int skuid;
        private string itemcode;
        private string itemname;
        private string hsnsac;
        private decimal quantity;
        private string uom;
        /// <summary>
        /// Declared with no access modifier, which C# treats as private like the surrounding
        /// fields.
        /// </summary>
        decimal rate;
        /// <summary>
        /// Backs Value; a field named value would be hidden in the setter by the implicit value
        /// parameter.
        /// </summary>
        private decimal mvalue;
        private decimal othercharges;
        private decimal discount;
        /// <summary>
        /// AssessableValue and TaxableValue are not computed from Value, OtherCharges or Discount;
        /// each stays 0 until a caller assigns it.
        /// </summary>
        private decimal assessablevalue;
        private decimal taxablevalue;
        private decimal taxrate;
        /// <summary>
        /// Amounts are not derived from percentages: TaxableValue 2000 with IGSTPercentage 12
        /// leaves IGSTAmount at 0 until 240 is stored.
        /// </summary>
        private decimal igstpercentage;
        private decimal igstamount;
        private decimal cgstpercentage;
        private decimal cgstamount;
        private decimal sgstpercentage;
        private decimal sgstamount;
        /// <summary>
        /// Exposed as CessPercentage and CessAmount, cased differently from the CESS names in the
        /// other raw DTOs, so mapping code must use each class's own spelling.
        /// </summary>
        private decimal cesspercentage;
        private decimal cessamount;
        /// <summary>
        /// Exposed as originalInvoiceNumber and originalInvoiceDate with a lowercase first letter,
        /// and originalcustomergstin as OriginalCustomerGSTIn; callers must use these exact names.
        /// </summary>
        private string originalinvoicenumber;
        private DateTime originalinvoicedate;
        private string originalcustomergstin;
        /// <summary>
        /// Nature, ItemNature and Status are ints; copying them into the notes DTO's byte fields
        /// needs an explicit cast, which throws in a checked context for values above 255.
        /// </summary>
        private int nature;
        private int itemnature;
        private int status;

        /// <summary>
        /// CustomerCode, CustomerName and PortCode are declared after the other fields but exposed
        /// among the customer and shipping properties.
        /// </summary>
        private string customercode;
        private string customername;
        private string portcode;

        #endregion
        #region Public Properties
        /// <summary>
        /// Every property is a direct get and set over one field, so assigning one has no effect on
        /// any other and no input is rejected.
        /// </summary>
        public string SalesGSTIN
        {
            get { return salesgstin; }
            set { salesgstin = value; }
        }
        /// <summary>
        /// Named SublocationCode here, while the advance, notes and purchase DTOs use
        /// SubLocationCode.
        /// </summary>
        public string SublocationCode
        {
            get { return sublocationcode; }
            set { sublocationcode = value; }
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
        public string CustomerCode
        {
            get { return customercode; }
            set { customercode = value; }
        }
        public string CustomerName
        {
            get { return customername; }
            set { customername = value; }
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
        public int Isreverse
        {
            get { return isreverse; }
            set { isreverse = value; }
        }
        public string EcomGSTIN
        {
            get { return ecomgstin; }
            set { ecomgstin = value; }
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
        public string PortCode
        {
            get { return portcode; }
            set { portcode = value; }
        }    
        public string CountryCode
        {
            get { return countrycode; }
            set { countrycode = value; }
        }
        public int SLNO
        {
            get { return slno; }
            set { slno = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public int Skuid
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
        public string HSNSAC
        {
            get { return hsnsac; }
            set { hsnsac = value; }
        }
        /// <summary>
        /// Quantity and Rate do not feed Value: Quantity 3 at Rate 100 leaves Value at 0 unless 300
        /// is stored.
        /// </summary>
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
        /// <summary>
        /// Value, InvoiceValue and the tax amounts are independent, so their totals can differ
        /// unless the caller keeps them aligned.
        /// </summary>
        public decimal Value
        {
            get { return mvalue; }
            set { mvalue = value; }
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
        public decimal CessPercentage
        {
            get { return cesspercentage; }
            set { cesspercentage = value; }
        }
        public decimal CessAmount
        {
            get { return cessamount; }
            set { cessamount = value; }
        }
        public string originalInvoiceNumber
        {
            get { return originalinvoicenumber; }
            set { originalinvoicenumber = value; }
        }
        public DateTime originalInvoiceDate
        {
            get { return originalinvoicedate; }
            set { originalinvoicedate = value; }
        }
        public string OriginalCustomerGSTIn
        {
            get { return originalcustomergstin; }
            set { originalcustomergstin = value; }
        }
        public int Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        public int ItemNature
        {
            get { return itemnature; }
            set { itemnature = value; }
        }
        public int Status
        {
            get { return status; }
            set { status = value; }
        }
        #endregion
    }
}
