/*
 * Carries one purchase line as flat fields: buyer and supplier details, a purchase-side and a
 * second invoice number and date, BOE number, date and value, country and port codes, the item
 * with quantity, rate and value, tax rates and amounts, ITC amounts per tax, and original-invoice
 * fields, each reached through a pass-through property.
 */
using System;

namespace TalraVia.DTO.GSTRawPurchase
{
    public class GSTRawPurchaseDTO
    {
        #region Public Variables
        /// <summary>
        /// PurchaseGSTIN and SupplierGSTIN are separate strings with no format check; either may be
        /// null.
        /// </summary>
        private string purchasegstin;
        private string sublocationcode;
        private string suppliergstin;
        /// <summary>
        /// Two invoice identities are kept: PurchaseInvoiceType, PurchaseInvoiceDate and
        /// PurchaseInvoiceNumber, and a second InvoiceNumber and InvoiceDate; nothing links or
        /// compares them.
        /// </summary>
        private string purchaseinvoicetype;
        private DateTime purchaseinvoicedate;
        private string purchaseinvoicenumber;
        private string invoicenumber;
        private DateTime invoicedate;
        /// <summary>
        /// InvoiceValue is stored as given, not summed from Value, TaxableValue or the tax amounts.
        /// </summary>
        private decimal invoicevalue;
        private string pos;
        /// <summary>
        /// IsReverse is a decimal here, whereas the sales DTO uses int and the notes and advance
        /// DTOs byte, so copying this value into those types needs an explicit cast.
        /// </summary>
        private decimal isreverse;
        private string ecomgstin;
        private string boenumber;
        /// <summary>
        /// BOEDate, like the other DateTime fields, reads as DateTime.MinValue until set, so a line
        /// without BOE data still carries that date.
        /// </summary>
        private DateTime boedate;
        private decimal boevalue;
        /// <summary>
        /// CountryCode and PortCode are free strings with no check.
        /// </summary>
        private string countrycode;
        private int slno;
        private int itemid;
        private int skuid;
        private string itemcode;
        private string itemname;
        private string hsnsac;
        private decimal quantity;
        private string uom;
        /// <summary>
        /// Declared without an access modifier, so C# makes it private, the same as its neighbours.
        /// </summary>
        decimal rate;
        /// <summary>
        /// Backs the Value property; a field called value would be hidden inside the setter by its
        /// implicit value parameter.
        /// </summary>
        private decimal pvalue;
        private decimal othercharges;
        private decimal discount;
        /// <summary>
        /// AssessableValue and TaxableValue are independent of Value, OtherCharges and Discount;
        /// assigning those leaves both at 0 until set.
        /// </summary>
        private decimal assessablevalue;
        private decimal taxablevalue;
        private decimal taxrate;
        /// <summary>
        /// Percentage and amount fields are not tied together: TaxableValue 1000 with
        /// CGSTPercentage 9 leaves CGSTAmount at 0 until a caller stores 90.
        /// </summary>
        private decimal igstpercentage;
        private decimal igstamount;
        private decimal cgstpercentage;
        private decimal cgstamount;
        private decimal sgstpercentage;
        private decimal sgstamount;
        private decimal cesspercentage;
        private decimal cessamount;
        /// <summary>
        /// ITCType is a decimal rather than an integer type, so it accepts fractional values such
        /// as 1.5.
        /// </summary>
        private decimal itctype;
        /// <summary>
        /// The four ITC amounts are stored apart from the tax amounts; IGSTITC is not capped at or
        /// copied from IGSTAmount.
        /// </summary>
        private decimal igstitc;
        private decimal cgstitc;
        private decimal sgstitc;
        private decimal cessitc;
        /// <summary>
        /// The original-invoice fields stay null or DateTime.MinValue unless assigned, which is how
        /// a line without an original invoice reads.
        /// </summary>
        private string originalinvoicenumber;
        private DateTime originalinvoicedate;
        private string originalsuppliergstin;
        /// <summary>
        /// Nature, ItemNature and Status are ints here, matching the sales DTO but wider than the
        /// bytes in the notes DTO.
        /// </summary>
        private int nature;
        private int itemnature;
        private int status;
        /// <summary>
        /// Declared last but exposed near the top of the property list, beside SupplierGSTIN and
        /// CountryCode.
        /// </summary>
        private string suppliercode;
        private string suppliername;
        private string portcode;

        #endregion
        #region Public Properties
        /// <summary>
        /// Every property is a plain get and set over one field, so setting one never changes
        /// another.
        /// </summary>
        public string PurchaseGSTIN
        {
            get { return purchasegstin; }
            set { purchasegstin = value; }
        }
        public string SubLocationCode
        {
            get { return sublocationcode; }
            set { sublocationcode = value; }
        }
        public string SupplierGSTIN
        {
            get { return suppliergstin; }
            set { suppliergstin = value; }
        }
        public string SupplierCode
        {
            get { return suppliercode; }
            set { suppliercode = value; }
        }
        public string SupplierName
        {
            get { return suppliername; }
            set { suppliername = value; }
        }
        public string PurchaseInvoiceType
        {
            get { return purchaseinvoicetype; }
            set { purchaseinvoicetype = value; }
        }
        public DateTime PurchaseInvoiceDate
        {
            get { return purchaseinvoicedate; }
            set { purchaseinvoicedate = value; }
        }
        public string PurchaseInvoiceNumber
        {
            get { return purchaseinvoicenumber; }
            set { purchaseinvoicenumber = value; }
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
        public string POS
        {
            get { return pos; }
            set { pos = value; }
        }
        public decimal IsReverse
        {
            get { return isreverse; }
            set { isreverse = value; }
        }
        public string ECOMGSTIN
        {
            get { return ecomgstin; }
            set { ecomgstin = value; }
        }
        public string BOENumber
        {
            get { return boenumber; }
            set { boenumber = value; }
        }
        public DateTime BOEDate
        {
            get { return boedate; }
            set { boedate = value; }
        }
        public decimal BOEValue
        {
            get { return boevalue; }
            set { boevalue = value; }
        }
        public string CountryCode
        {
            get { return countrycode; }
            set { countrycode = value; }
        }
        public string PortCode
        {
            get { return portcode; }
            set { portcode = value; }
        }
        /// <summary>
        /// SLNO, ItemId and SKUId are ints with no range check; an unset line number reads as 0.
        /// </summary>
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
        public int SKUId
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
        /// Quantity and Rate stay independent of Value: Quantity 4 at Rate 250 does not make Value
        /// 1000.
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
        public decimal Value
        {
            get { return pvalue; }
            set { pvalue = value; }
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
        /// <summary>
        /// Read and written as decimal, so an int code converts implicitly when set but needs a
        /// cast to get an int back.
        /// </summary>
        public decimal ITCType
        {
            get { return itctype; }
            set { itctype = value; }
        }
        public decimal IGSTITC
        {
            get { return igstitc; }
            set { igstitc = value; }
        }
        public decimal CGSTITC
        {
            get { return cgstitc; }
            set { cgstitc = value; }
        }
        public decimal SGSTITC
        {
            get { return sgstitc; }
            set { sgstitc = value; }
        }
        public decimal CESSITC
        {
            get { return cessitc; }
            set { cessitc = value; }
        }
        public string OriginalInvoiceNumber
        {
            get { return originalinvoicenumber; }
            set { originalinvoicenumber = value; }
        }
        public DateTime OriginalInvoiceDate
        {
            get { return originalinvoicedate; }
            set { originalinvoicedate = value; }
        }
        public string OriginalSupplierGSTIN
        {
            get { return originalsuppliergstin; }
            set { originalsuppliergstin = value; }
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
