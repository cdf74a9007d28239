/*
 * Holds one row of a material tracking and pending-order report as a flat set of read/write
 * properties. The row covers the source document and party, item and schedule quantities, FC and
 * base rates and values, and the linked DO, invoice, instrument, voucher and allocation details.
 * Every property is a plain get/set over its own private field, except DODocumentDate and
 * RequiredDeliveryDate, whose setters replace a year-1 date with 1800-01-01. No property reads or
 * checks another, so pending quantities, values and totals hold only what the caller assigns, in
 * any order. Pagination members come from the ReportPaginationDTO base class.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.OrderPendingStatus
{
    /// <summary>
    /// Built through the default constructor, so until a setter runs every number field is 0, every
    /// string is null and every DateTime is 0001-01-01, including the two dates whose setters
    /// substitute 1800-01-01.
    /// </summary>
    public class MaterialTrackingReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// An int key that starts at 0, so this class alone cannot tell an unassigned row from a
        /// document whose id really is 0.
        /// </summary>
        private int documentid;
        private string documentnumber;
        private DateTime documentdate;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        private string partycode;
        private string partyname;
        /// <summary>
        /// Line sequence within the document, paired with the item fields below; nothing here keeps
        /// it unique or positive.
        /// </summary>
        private int slno;
        private string itemcode;
        private string itemdescription;
        private string uomcode;
        private DateTime scheduledate;
        /// <summary>
        /// The schedule, order and pending quantities are independent decimals, so a pending figure
        /// of 10 is not checked against an order of 8 or a schedule of 5.
        /// </summary>
        private decimal schedulequantity;
        private decimal orderquantity;
        private decimal pendingquantity;
        /// <summary>
        /// These two totals are declared with the header fields but exposed through the last two
        /// properties of the class.
        /// </summary>
        private decimal totalnetvalue;
        private decimal dototalnetvalue;

        /// <summary>
        /// The FC group keeps its rate-per as a string, while its rate, value and gross are
        /// decimals.
        /// </summary>
        private decimal fcrate;
        private string fcrateper;
        private decimal fcvalue;
        private decimal fcgross;
        private string currency;
        /// <summary>
        /// Stored as given; no value in this class is multiplied or divided by it to turn an FC
        /// amount into a base amount.
        /// </summary>
        private decimal currencyconversion;
        private decimal rate;
        private string baserateper;
        private decimal basevalue;
        private decimal basegross;
        private string dodocumentnumber;
        /// <summary>
        /// One of the two dates whose setter rewrites a year-1 value; see DODocumentDate.
        /// </summary>
        private DateTime dodocumentdate;
        private string dopartyreferencenumber;
        private DateTime dopartyreferencedate;
        private decimal doquantity;
        private decimal dovalue;
        private decimal dovaluefc;
        private decimal pendingdovalue;
        /// <summary>
        /// Separate from pendingquantity and invoicependingquantity; the three are never reconciled
        /// here.
        /// </summary>
        private decimal dopendingquantity;
        private string invoicenumber;
        private DateTime invoicedate;
        private string invoicepartyreferencenumber;
        private DateTime invoicepartyreferencedate;
        private decimal invoicequantity;
        private decimal invoicevalue;
        private decimal invoicependingquantity;
        private string transactiontypecode;
        private string transactiontypename;
        private string formtype;
        private string formnumber;
        private string commodity;
        private decimal itemdocumentvalue;
        private decimal itemdocumentcostvalue;
        private decimal itemdocumentrealisationvalue;
        private decimal itemvaluefc;
        private decimal documentvalue;
        private decimal documentcostvalue;
        private decimal documentrealisationvalue;
        private decimal documentvaluefc;
        private string status;
        /// <summary>
        /// The other date with year-1 substitution in its setter.
        /// </summary>
        private DateTime requireddeliverydate;
        private string stockposttype;
        private int skuid;
        private string skucode;
        private string skuname;
        private int allocationid;
        private string allocationame;
        /// <summary>
        /// Backs AllocationName; the field is spelled allocationame, so a search for the property's
        /// lowercase name will not find it.
        /// </summary>
        private string allocationdescription;
        private string instrumentnumber;
        private DateTime instrumentdate;
        private decimal instrumentamount;
        private string instrumentvouchernumber;
        private DateTime instrumentvoucherdate;
        private string instrumentvouchernarration;
        private string intervoucherinstrumentnumber;
        private DateTime intervoucherinstrumentdate;
        private decimal intervoucherinstrumentamount;
        /// <summary>
        /// Two independent ints with no relation enforced between them.
        /// </summary>
        private int age;
        private int age1;
        private string code;
        private string name;
        private string thirddnnumber;
        private DateTime thirddndate;
        private string voucherreferencenumber;
        private DateTime voucherreferencedate;
        private string invoicetype;
        /// <summary>
        /// An int, unlike invoicetype just above it, which is a string.
        /// </summary>
        private int allocationtype;
        private string allocationvouchernumber;
        private DateTime allocationvoucherdate;
        private string allocationreferencenumber;
        private DateTime allocationreferencedate;
        private decimal allocationdebit;
        private decimal allocationcredit;
        private decimal totalamount;
        /// <summary>
        /// Declared last among the fields, but its property sits among the allocation properties.
        /// </summary>
        private int voucherid;
        /// <summary>
        /// Returns and stores age unchanged; negative values are accepted.
        /// </summary>
        public int Age
        {
            get { return age; }
            set { age = value; }
        }
        public int Age1
        {
            get { return age1; }
            set { age1 = value; }
        }
        /// <summary>
        /// Code and Name are generic slots that sit apart from PartyCode, ItemCode and SkuCode and
        /// are set independently of them.
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string InstrumentNumber
        {
            get { return instrumentnumber; }
            set { instrumentnumber = value; }
        }
        public DateTime InstrumentDate
        {
            get { return instrumentdate; }
            set { instrumentdate = value; }
        }
        public decimal InstrumentAmount
        {
            get { return instrumentamount; }
            set { instrumentamount = value; }
        }
        public string InstrumentVoucherNumber
        {
            get { return instrumentvouchernumber; }
            set { instrumentvouchernumber = value; }
        }
        public DateTime InstrumentVoucherDate
        {
            get { return instrumentvoucherdate; }
            set { instrumentvoucherdate = value; }
        }
        public string InstrumentVoucherNarration
        {
            get { return instrumentvouchernarration; }
            set { instrumentvouchernarration = value; }
        }
        /// <summary>
        /// The inter-voucher instrument date has no year-1 substitution, so an unassigned value
        /// reads back as 0001-01-01.
        /// </summary>
        public DateTime InterVoucherInstrumentDate
        {
            get { return intervoucherinstrumentdate; }
            set { intervoucherinstrumentdate = value; }
        }
        public string InterVoucherInstrumentNumber
        {
            get { return intervoucherinstrumentnumber; }
            set { intervoucherinstrumentnumber = value; }
        }
        public decimal InterVoucherInstrumentAmount
        {
            get { return intervoucherinstrumentamount; }
            set { intervoucherinstrumentamount = value; }
        }
        /// <summary>
        /// Pass-through for documentid; 0 when never set.
        /// </summary>
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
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
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public DateTime ScheduleDate
        {
            get { return scheduledate; }
            set { scheduledate = value; }
        }
        public decimal ScheduleQuantity
        {
            get { return schedulequantity; }
            set { schedulequantity = value; }
        }
        public decimal OrderQuantity
        {
            get { return orderquantity; }
            set { orderquantity = value; }
        }
        /// <summary>
        /// Not computed from OrderQuantity or ScheduleQuantity; for example, an order of 100 with
        /// 40 scheduled still reads 0 here until a caller assigns 60.
        /// </summary>
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }
        public decimal FCRate
        {
            get { return fcrate; }
            set { fcrate = value; }
        }
        /// <summary>
        /// Kept as text, so callers that need a numeric divisor must parse it themselves.
        /// </summary>
        public string FCRatePer
        {
            get { return fcrateper; }
            set { fcrateper = value; }
        }
        public decimal FCValue
        {
            get { return fcvalue; }
            set { fcvalue = value; }
        }
        public decimal FCGross
        {
            get { return fcgross; }
            set { fcgross = value; }
        }
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        /// <summary>
        /// Only carried; BaseValue is not derived from FCValue times this value, and both hold
        /// whatever was assigned.
        /// </summary>
        public decimal CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public string BaseRatePer
        {
            get { return baserateper; }
            set { baserateper = value; }
        }
        public decimal BaseValue
        {
            get { return basevalue; }
            set { basevalue = value; }
        }
        public decimal BaseGross
        {
            get { return basegross; }
            set { basegross = value; }
        }
        public string DODocumentNumber
        {
            get { return dodocumentnumber; }
            set { dodocumentnumber = value; }
        }
        /// <summary>
        /// A caller may read this back as 1800-01-01 where it assigned default(DateTime), because
        /// the setter below changes the stored value.
        /// </summary>
        public DateTime DODocumentDate
        {
            get { return dodocumentdate; }
            set
            {
                // The test is on Year alone, so any day in year 1 qualifies, not only 0001-01-01:
                // assigning 0001-06-15 also stores 1800-01-01, along with its time of day being
                // dropped.
                if (value.Year == 1)
                {
                    // The literal is parsed by Convert.ToDateTime on every such assignment and
                    // gives midnight with an unspecified DateTimeKind.
                    dodocumentdate = Convert.ToDateTime("1800-01-01");
                }
                else
                {
                    // Every other year is stored unchanged, so 1800-01-01 is not a floor: a date
                    // in year 2 or year 1799 reads back exactly as set.
                    dodocumentdate = value;
                }
            }
        }
        public string DOPartyReferenceNumber
        {
            get { return dopartyreferencenumber; }
            set { dopartyreferencenumber = value; }
        }
        /// <summary>
        /// Unlike DODocumentDate, this setter has no year-1 rule, so default(DateTime) reads back
        /// as 0001-01-01.
        /// </summary>
        public DateTime DOPartyReferenceDate
        {
            get { return dopartyreferencedate; }
            set { dopartyreferencedate = value; }
        }
        public decimal DOQuantity
        {
            get { return doquantity; }
            set { doquantity = value; }
        }
        public decimal DOValue
        {
            get { return dovalue; }
            set { dovalue = value; }
        }
        public decimal DOValueFC
        {
            get { return dovaluefc; }
            set { dovaluefc = value; }
        }
        public decimal PendingDOValue
        {
            get { return pendingdovalue; }
            set { pendingdovalue = value; }
        }
        /// <summary>
        /// Independent of DOQuantity and PendingDOValue; neither setter updates it.
        /// </summary>
        public decimal DOPendingQuantity
        {
            get { return dopendingquantity; }
            set { dopendingquantity = value; }
        }
        public string InvoiceNumber
        {
            get { return invoicenumber; }
            set { invoicenumber = value; }
        }
        /// <summary>
        /// No year-1 substitution, so this and the other invoice date read back as 0001-01-01 when
        /// never set.
        /// </summary>
        public DateTime InvoiceDate
        {
            get { return invoicedate; }
            set { invoicedate = value; }
        }
        public string InvoicePartyReferenceNumber
        {
            get { return invoicepartyreferencenumber; }
            set { invoicepartyreferencenumber = value; }
        }
        public DateTime InvoicePartyReferenceDate
        {
            get { return invoicepartyreferencedate; }
            set { invoicepartyreferencedate = value; }
        }
        public decimal InvoiceQuantity
        {
            get { return invoicequantity; }
            set { invoicequantity = value; }
        }
        public decimal InvoiceValue
        {
            get { return invoicevalue; }
            set { invoicevalue = value; }
        }
        /// <summary>
        /// Separate from PendingQuantity and DOPendingQuantity, with no link between the three.
        /// </summary>
        public decimal InvoicePendingQuantity
        {
            get { return invoicependingquantity; }
            set { invoicependingquantity = value; }
        }
        public string TransactionTypeCode
        {
            get { return transactiontypecode; }
            set { transactiontypecode = value; }
        }
        public string TransactionTypeName
        {
            get { return transactiontypename; }
            set { transactiontypename = value; }
        }
        public string FormType
        {
            get { return formtype; }
            set { formtype = value; }
        }
        public string FormNumber
        {
            get { return formnumber; }
            set { formnumber = value; }
        }
        public string Commodity
        {
            get { return commodity; }
            set { commodity = value; }
        }
        /// <summary>
        /// The item-level value, cost and realisation figures are not summed into the
        /// document-level ones further down.
        /// </summary>
        public decimal ItemDocumentValue
        {
            get { return itemdocumentvalue; }
            set { itemdocumentvalue = value; }
        }
        public decimal ItemDocumentCostValue
        {
            get { return itemdocumentcostvalue; }
            set { itemdocumentcostvalue = value; }
        }
        public decimal ItemDocumentRealisationValue
        {
            get { return itemdocumentrealisationvalue; }
            set { itemdocumentrealisationvalue = value; }
        }
        public decimal ItemValueFC
        {
            get { return itemvaluefc; }
            set { itemvaluefc = value; }
        }
        /// <summary>
        /// Not derived from the item values; it holds only what the caller sets.
        /// </summary>
        public decimal DocumentValue
        {
            get { return documentvalue; }
            set { documentvalue = value; }
        }
        public decimal DocumentCostValue
        {
            get { return documentcostvalue; }
            set { documentcostvalue = value; }
        }
        public decimal DocumentRealisationValue
        {
            get { return documentrealisationvalue; }
            set { documentrealisationvalue = value; }
        }
        public decimal DocumentValueFC
        {
            get { return documentvaluefc; }
            set { documentvaluefc = value; }
        }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// Applies the same year-1 rule as DODocumentDate, so a default-valued delivery date is
        /// stored as 1800-01-01.
        /// </summary>
        public DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set
            {
                // As above, any date whose Year is 1 is caught, whatever its month, day or time.
                if (value.Year == 1)
                {
                    // Same literal and parse as for DODocumentDate, so both substituted dates
                    // compare equal.
                    requireddeliverydate = Convert.ToDateTime("1800-01-01");
                }
                else
                {
                    // Dates in year 2 or later are stored as given, including dates earlier than
                    // 1800.
                    requireddeliverydate = value;
                }
            }
        }
        public string StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        /// <summary>
        /// Reads and writes the field spelled allocationame.
        /// </summary>
        public string AllocationName
        {
            get { return allocationame; }
            set { allocationame = value; }
        }
        public string AllocationDescription
        {
            get { return allocationdescription; }
            set { allocationdescription = value; }
        }
        /// <summary>
        /// Backed by voucherid; 0 when never set.
        /// </summary>
        public int VoucherId
        {
            get { return voucherid; }
            set { voucherid = value; }
        }
        public string ThirdDNNumber
        {
            get { return thirddnnumber; }
            set { thirddnnumber = value; }
        }
        /// <summary>
        /// No year-1 substitution; reads back as 0001-01-01 when unset.
        /// </summary>
        public DateTime ThirdDNDate
        {
            get { return thirddndate; }
            set { thirddndate = value; }
        }
        public string VoucherReferenceNumber
        {
            get { return voucherreferencenumber; }
            set { voucherreferencenumber = value; }
        }
        /// <summary>
        /// The allocation and voucher reference properties are interleaved rather than kept in
        /// field order, but each still maps to its own field.
        /// </summary>
        public DateTime AllocationReferenceDate
        {
            get { return allocationreferencedate; }
            set { allocationreferencedate = value; }
        }
        public string AllocationReferenceNumber
        {
            get { return allocationreferencenumber; }
            set { allocationreferencenumber = value; }
        }
        /// <summary>
        /// Backs voucherreferencedate and keeps any value unchanged, year 1 included.
        /// </summary>
        public DateTime VoucherReferenceDate
        {
            get { return voucherreferencedate; }
            set { voucherreferencedate = value; }
        }
        public string AllocationVoucherNumber
        {
            get { return allocationvouchernumber; }
            set { allocationvouchernumber = value; }
        }
        public DateTime AllocationVoucherDate
        {
            get { return allocationvoucherdate; }
            set { allocationvoucherdate = value; }
        }
        /// <summary>
        /// Not computed from AllocationDebit and AllocationCredit; a debit of 50 and a credit of 20
        /// leave this at 0 until assigned.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalamount; }
            set { totalamount = value; }
        }
        /// <summary>
        /// Debit and credit are separate decimals; setting one never clears or nets against the
        /// other.
        /// </summary>
        public decimal AllocationDebit
        {
            get { return allocationdebit; }
            set { allocationdebit = value; }
        }
        public decimal AllocationCredit
        {
            get { return allocationcredit; }
            set { allocationcredit = value; }
        }
        public string InvoiceType
        {
            get { return invoicetype; }
            set { invoicetype = value; }
        }
        /// <summary>
        /// An int code, while InvoiceType is free text.
        /// </summary>
        public int AllocationType
        {
            get { return allocationtype; }
            set { allocationtype = value; }
        }
        /// <summary>
        /// Exposes the totalnetvalue field declared with the header fields; it is not derived from
        /// the line values.
        /// </summary>
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }
        /// <summary>
        /// Exposes dototalnetvalue and is independent of DOValue and PendingDOValue.
        /// </summary>
        public decimal DOTotalNetValue
        {
            get { return dototalnetvalue; }
            set { dototalnetvalue = value; }
        }
    }
}
