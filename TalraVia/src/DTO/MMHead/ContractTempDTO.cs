/*
 * Holds one flattened contract record that puts document header values (numbers, dates, party,
 * revision, effective period) together with a single line's item, quantity, rate, currency, charge
 * and period-tracking values. Every member is a private field behind a get/set property that
 * returns and stores the value unchanged, with no validation, cross-field checks or events, so
 * callers must keep related values consistent themselves. Defaults come only from the field
 * initializers: some ids start at -1, byte codes at 0, decimals at zero and unset dates at
 * DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// A plain mutable class with the implicit parameterless constructor, so a new instance holds
    /// exactly the initializer values below until a caller sets properties; with no Equals
    /// override, two instances compare by reference, not by their field values.
    /// </summary>
    public class ContractTempDTO
    {
        /// <summary>
        /// Date fields with no initializer, such as this one, hold DateTime.MinValue until set, so
        /// a reader cannot tell a date that was never assigned from one set to DateTime.MinValue on
        /// purpose.
        /// </summary>
        private DateTime documentdate;
        /// <summary>
        /// String fields start as null unless they have an initializer; only itemcode and itemname
        /// start as the empty string, so reading any of the others needs a null check.
        /// </summary>
        private string documentnumber;
        private int documentid;
        private int biztypeid;
        private string referencenumber;
        private DateTime referencedate;
        private int partyid;
        private int partybranchid;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        private string revisionnumber;
        private DateTime revisiondate;
        private DateTime effectivefrom;
        private DateTime effectiveto;
        /// <summary>
        /// Byte flags and codes default to 0 and hold only 0 to 255; the property adds no further
        /// range check, so any byte is stored as given.
        /// </summary>
        private byte isseparatebill = 0;
        private int contracttypeid;
        private int documentdetailid;
        private DateTime applicablefrom;
        private DateTime applicableto;
        private DateTime processedtill;
        private byte billingtype = 0;
        private byte frequency = 0;
        private byte pricetype = 0;
        private byte preposttype = 0;
        private byte partialperiod = 0;
        private int priceplanid;
        /// <summary>
        /// A short limits the serial number to -32768..32767; adding 1 to 32767 in an unchecked
        /// context wraps to -32768 before it is assigned.
        /// </summary>
        private short slno = 0;
        /// <summary>
        /// These two address ids, and the tax, duty, payment-term and terms-set ids further down,
        /// start at -1 rather than 0, so a fresh instance holds -1 in those six while other ids
        /// such as itemid hold 0; a test for an unset value has to check the right one of the two.
        /// </summary>
        private int billtoaddressid = -1;
        private int shiptoaddressid = -1;
        private int itemid;
        private string itemcode = "";
        private string itemname = "";
        private int skuid;
        private string productdescription;
        /// <summary>
        /// default(decimal) is 0, so quantity, rates and conversion factors start at zero; dividing
        /// a decimal by RateConversion or CurrencyConversion before either is set would throw
        /// DivideByZeroException.
        /// </summary>
        private decimal transactionquantity = default(decimal);
        private int transactionuomid;
        private decimal fcrate = default(decimal);
        private byte rateconversiontype = 0;
        private decimal rateconversion = default(decimal);
        private int transactioncurrencyid;
        private decimal currencyconversion = default(decimal);
        private decimal rate = default(decimal);
        private string remarks;
        private int accountid;
        private int detailchargesid;
        /// <summary>
        /// The period dates are independent fields: nothing here keeps FromDate before ToDate or
        /// ties NoOfDays to the span between them, so setting FromDate and ToDate three days apart
        /// still leaves NoOfDays at 0 until it is assigned.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        private DateTime prevprocessedtill;
        private int noofdays = 0;
        private int inchargeid;
        private int taxtransactiontypeid = -1;
        private int dutytransactiontypeid = -1;
        private int paymenttermid = -1;
        private int termssetid = -1;

        /// <summary>
        /// Each property is a pass-through: the getter returns its backing field and the setter
        /// overwrites it, so a value read back after a set is the same value, or for strings the
        /// same reference.
        /// </summary>
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public int DocumentId { get { return documentid; } set { documentid = value; } }
        public int BizTypeId { get { return biztypeid; } set { biztypeid = value; } }
        public string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        public int PartyId { get { return partyid; } set { partyid = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public string PartyReferenceNumber { get { return partyreferencenumber; } set { partyreferencenumber = value; } }
        public DateTime PartyReferenceDate { get { return partyreferencedate; } set { partyreferencedate = value; } }
        public string RevisionNumber { get { return revisionnumber; } set { revisionnumber = value; } }
        public DateTime RevisionDate { get { return revisiondate; } set { revisiondate = value; } }
        public DateTime EffectiveFrom { get { return effectivefrom; } set { effectivefrom = value; } }
        public DateTime EffectiveTo { get { return effectiveto; } set { effectiveto = value; } }
        public int DocumentDetailId { get { return documentdetailid; } set { documentdetailid = value; } }
        /// <summary>
        /// FCRate and Rate are separate decimals; setting one changes neither the other nor
        /// RateConversion or CurrencyConversion.
        /// </summary>
        public decimal FCRate { get { return fcrate; } set { fcrate = value; } }
        public byte IsSeparateBill { get { return isseparatebill; } set { isseparatebill = value; } }
        public int ContractTypeId { get { return contracttypeid; } set { contracttypeid = value; } }
        public DateTime ApplicableFrom { get { return applicablefrom; } set { applicablefrom = value; } }
        public DateTime ApplicableTo { get { return applicableto; } set { applicableto = value; } }
        public DateTime ProcessedTill { get { return processedtill; } set { processedtill = value; } }
        public byte BillingType { get { return billingtype; } set { billingtype = value; } }
        public byte Frequency { get { return frequency; } set { frequency = value; } }
        public byte PriceType { get { return pricetype; } set { pricetype = value; } }
        public byte PrePostType { get { return preposttype; } set { preposttype = value; } }
        public byte PartialPeriod { get { return partialperiod; } set { partialperiod = value; } }
        public int PricePlanId { get { return priceplanid; } set { priceplanid = value; } }
        public short SlNo { get { return slno; } set { slno = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public int SkuId { get { return skuid; } set { skuid = value; } }
        public string ProductDescription { get { return productdescription; } set { productdescription = value; } }
        public decimal TransactionQuantity { get { return transactionquantity; } set { transactionquantity = value; } }
        public int TransactionUOMId { get { return transactionuomid; } set { transactionuomid = value; } }
        public byte RateConversionType { get { return rateconversiontype; } set { rateconversiontype = value; } }
        public decimal RateConversion { get { return rateconversion; } set { rateconversion = value; } }
        public int TransactionCurrencyId { get { return transactioncurrencyid; } set { transactioncurrencyid = value; } }
        public decimal CurrencyConversion { get { return currencyconversion; } set { currencyconversion = value; } }
        public decimal Rate { get { return rate; } set { rate = value; } }
        public string Remarks { get { return remarks; } set { remarks = value; } }
        public int AccountId { get { return accountid; } set { accountid = value; } }
        public int DetailChargesId { get { return detailchargesid; } set { detailchargesid = value; } }
        public DateTime FromDate { get { return fromdate; } set { fromdate = value; } }
        public DateTime ToDate { get { return todate; } set { todate = value; } }
        public DateTime PrevProcessedTill { get { return prevprocessedtill; } set { prevprocessedtill = value; } }
        public int NoOfDays { get { return noofdays; } set { noofdays = value; } }
        public int BillToAddressId { get { return billtoaddressid; } set { billtoaddressid = value; } }
        public int ShipToAddressId { get { return shiptoaddressid; } set { shiptoaddressid = value; } }
        public int InChargeId { get { return inchargeid; } set { inchargeid = value; } }
        public int TaxTransactionTypeId { get { return taxtransactiontypeid; } set { taxtransactiontypeid = value; } }
        public int DutyTransactionTypeId { get { return dutytransactiontypeid; } set { dutytransactiontypeid = value; } }
        public int PaymentTermId { get { return paymenttermid; } set { paymenttermid = value; } }
        public int TermsSetId { get { return termssetid; } set { termssetid = value; } }
    }
}
