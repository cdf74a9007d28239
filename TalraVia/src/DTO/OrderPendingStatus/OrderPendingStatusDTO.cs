/*
 * Carries one row of a pending-order report: order document and party details, item and schedule
 * quantities, fc and base amounts, the related DO document and invoice figures, duty and tax
 * amounts, pack and weight totals, delivery terms, and SKU, allocation and lot references. It
 * extends ReportPaginationDTO, so each row also carries whatever that base class defines. Each
 * property reads and writes one private field. The exception is the DateTime setters of every date
 * except PreDocumentDate, which replace any value whose year is 1 with a fixed fallback date
 * before storing it. Nothing is calculated here, so pending quantities and values are only what
 * the caller assigns.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.OrderPendingStatus
{
    /// <summary>
    /// Inheriting ReportPaginationDTO lets a row of this type be passed wherever that base type is
    /// expected; the base members are not repeated here.
    /// </summary>
    public class OrderPendingStatusDTO : ReportPaginationDTO
    {
        private int documentid;
        private string documentnumber;
        /// <summary>
        /// The nine DateTime fields start as DateTime.MinValue. The year-1 substitution runs only
        /// inside the setters, so a date that is never assigned still reads back as year 1, not as
        /// the fallback date.
        /// </summary>
        private System.DateTime documentdate;
        private string predocumentnumber;
        private System.DateTime predocumentdate;
        private string partyreferencenumber;
        private System.DateTime partyreferencedate;
        private string partycode;
        private string partyname;
        private int slno;
        private string itemcode;
        private string itemdescription;
        private string uomcode;
        private System.DateTime scheduledate;
        private decimal schedulequantity;
        private decimal orderquantity;
        private decimal pendingquantity;
        /// <summary>
        /// The fc and base prefixes mark two matching sets: rate, rate-per text, value, plus,
        /// minus, gross, other plus and other minus. Nothing here converts one set into the other
        /// using currencyconversion.
        /// </summary>
        private decimal fcrate;
        private string fcrateper;
        private decimal fcvalue;
        private decimal fcplus;
        private decimal fcminus;
        private decimal fcgross;
        private decimal fcotherplus;
        private decimal fcotherminus;
        private string currency;
        private decimal currencyconversion;
        private decimal baserate;
        private string baserateper;
        private decimal basevalue;
        private decimal baseplus;
        private decimal baseminus;
        private decimal basegross;
        private decimal baseotherplus;
        private decimal baseotherminus;
        /// <summary>
        /// The do* fields describe a linked DO document, its quantities and values, and pending
        /// figures stored exactly as given.
        /// </summary>
        private string dodocumentnumber;
        private System.DateTime dodocumentdate;
        private string dopartyreferencenumber;
        private System.DateTime dopartyreferencedate;
        private decimal doquantity;
        private decimal dovalue;
        private decimal dovaluefc;
        private decimal pendingdovalue;
        private decimal dopendingquantity;
        /// <summary>
        /// The invoice fields follow the DO group's layout: number, dates, quantity, value and a
        /// pending quantity.
        /// </summary>
        private string invoicenumber;
        private System.DateTime invoicedate;
        private string invoicepartyreferencenumber;
        private System.DateTime invoicepartyreferencedate;
        private decimal invoicequantity;
        private decimal invoicevalue;
        private decimal invoicependingquantity;
        /// <summary>
        /// Discount, duty, tax and others are separate stored amounts. No calculation here ties
        /// dutyable or taxable to the percent fields.
        /// </summary>
        private decimal discount;
        private decimal dutyable;
        private decimal dutyinputpercent;
        private decimal exciseduty;
        private decimal additionalduty;
        private decimal taxable;
        private decimal taxinputpercent;
        private decimal tax;
        private decimal others;
        private string transactiontypecode;
        private string transactiontypename;
        private string formtype;
        private string formnumber;
        private string commodity;
        private string chargenature;
        private decimal inputvalue;
        private decimal calculatedvalue;
        /// <summary>
        /// Per-item pack and weight figures come first, then document totals. Gross, net and tare
        /// are independent fields, so nothing enforces gross equalling net plus tare.
        /// </summary>
        private decimal itempackquantity;
        private decimal itemgrossweight;
        private decimal itemnetweight;
        private decimal itemtareweight;
        private decimal totalpacks;
        private decimal totalgrossweight;
        private decimal totaltareweight;
        private decimal totalnetweight;
        /// <summary>
        /// Item-level and document-level values each come as plain, cost, realisation and fc
        /// variants, all stored independently of one another.
        /// </summary>
        private decimal itemdocumentvalue;
        private decimal itemdocumentcostvalue;
        private decimal itemdocumentrealisationvalue;
        private decimal itemvaluefc;
        private decimal documentvalue;
        private decimal documentcostvalue;
        private decimal documentrealisationvalue;
        private decimal documentvaluefc;
        /// <summary>
        /// The port and country delivery modes each have their own int day count.
        /// </summary>
        private string modeofdeliveryport;
        private string modeofdeliverycountry;
        private int numberofdaysport;
        private int numberofdayscountry;
        private string status;
        private System.DateTime requireddeliverydate;
        private int gracedays;
        /// <summary>
        /// shipmentype is the backing field of the ShipmentType property.
        /// </summary>
        private string shipmentype;
        private string documentnature;
        private string construction;
        private decimal totalends;
        private string stockposttype;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// allocationame is the backing field of the AllocationName property.
        /// </summary>
        private int allocationid;
        private string allocationame;
        private string allocationdescription;
        private int lotid;
        private string lotnumber;
        private string indentnumber;
        /// <summary>
        /// Type and SubType are int here, and this class does not interpret their values.
        /// </summary>
        private int type;
        private int subtype;
        /// <summary>
        /// partyid, dcid, invoiceid and itemid hold numeric ids alongside the code and number
        /// strings above, and nothing keeps the two in agreement.
        /// </summary>
        private int partyid;
        private int dcid;
        private int invoiceid;
        private int itemid;

        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }

        /// <summary>
        /// PreDocumentDate is the one date setter without the year-1 substitution, so assigning
        /// DateTime.MinValue stores it unchanged.
        /// </summary>
        public System.DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }

        /// <summary>
        /// DocumentId is a numeric key; DocumentNumber and DocumentDate are kept separately and not
        /// checked against it.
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

        public System.DateTime DocumentDate
        {
            get { return documentdate; }
            // Any value whose Year is 1 is replaced by the date parsed from the string literal,
            // and any time of day it carried is lost. Every other year is stored as is. For
            // example, assigning default(DateTime) leaves the fallback date, while assigning a
            // year-2 value keeps that value. Convert.ToDateTime parses the literal on every such
            // assignment using the current culture, and the result has DateTimeKind.Unspecified.
            set { if (value.Year != 1) { documentdate = value; } else { documentdate = System.Convert.ToDateTime("1800-01-01"); } }
        }

        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        public System.DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            // Same year-1 rule as DocumentDate. A party reference date that is never set still
            // reads as year 1, because only the setter substitutes.
            set { if (value.Year != 1) { partyreferencedate = value; } else { partyreferencedate = System.Convert.ToDateTime("1800-01-01"); } }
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

        public System.DateTime ScheduleDate
        {
            get { return scheduledate; }
            // ScheduleDate gets the same year-1 fallback. After any assignment, comparisons should
            // expect the fallback date rather than DateTime.MinValue.
            set { if (value.Year != 1) { scheduledate = value; } else { scheduledate = System.Convert.ToDateTime("1800-01-01"); } }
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
        /// PendingQuantity is stored, not computed from OrderQuantity, ScheduleQuantity or the DO
        /// and invoice quantities.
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
        /// FCRatePer and BaseRatePer are free text, so the unit a rate applies to is neither parsed
        /// nor validated here.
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

        public decimal FCPlus
        {
            get { return fcplus; }
            set { fcplus = value; }
        }

        public decimal FCMinus
        {
            get { return fcminus; }
            set { fcminus = value; }
        }

        public decimal FCGross
        {
            get { return fcgross; }
            set { fcgross = value; }
        }

        public decimal FCOtherPlus
        {
            get { return fcotherplus; }
            set { fcotherplus = value; }
        }

        public decimal FCOtherMinus
        {
            get { return fcotherminus; }
            set { fcotherminus = value; }
        }

        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        /// <summary>
        /// CurrencyConversion is only stored; no property multiplies fc amounts by it to produce
        /// base amounts.
        /// </summary>
        public decimal CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }

        public decimal BaseRate
        {
            get { return baserate; }
            set { baserate = value; }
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

        public decimal BasePlus
        {
            get { return baseplus; }
            set { baseplus = value; }
        }

        public decimal BaseMinus
        {
            get { return baseminus; }
            set { baseminus = value; }
        }

        public decimal BaseGross
        {
            get { return basegross; }
            set { basegross = value; }
        }

        public decimal BaseOtherPlus
        {
            get { return baseotherplus; }
            set { baseotherplus = value; }
        }

        public decimal BaseOtherMinus
        {
            get { return baseotherminus; }
            set { baseotherminus = value; }
        }

        public string DODocumentNumber
        {
            get { return dodocumentnumber; }
            set { dodocumentnumber = value; }
        }

        public System.DateTime DODocumentDate
        {
            get { return dodocumentdate; }
            // DODocumentDate applies the same year-1 fallback as DocumentDate.
            set { if (value.Year != 1) { dodocumentdate = value; } else { dodocumentdate = System.Convert.ToDateTime("1800-01-01"); } }
        }

        public string DOPartyReferenceNumber
        {
            get { return dopartyreferencenumber; }
            set { dopartyreferencenumber = value; }
        }

        public System.DateTime DOPartyReferenceDate
        {
            get { return dopartyreferencedate; }
            // DOPartyReferenceDate applies the same year-1 fallback.
            set { if (value.Year != 1) { dopartyreferencedate = value; } else { dopartyreferencedate = System.Convert.ToDateTime("1800-01-01"); } }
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

        /// <summary>
        /// PendingDOValue and DOPendingQuantity are separate stored figures; neither is derived
        /// from DOValue or DOQuantity.
        /// </summary>
        public decimal PendingDOValue
        {
            get { return pendingdovalue; }
            set { pendingdovalue = value; }
        }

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

        public System.DateTime InvoiceDate
        {
            get { return invoicedate; }
            // InvoiceDate follows the year-1 fallback, and any time of day on a year-1 value is
            // discarded along with it.
            set { if (value.Year != 1) { invoicedate = value; } else { invoicedate = System.Convert.ToDateTime("1800-01-01"); } }
        }

        public string InvoicePartyReferenceNumber
        {
            get { return invoicepartyreferencenumber; }
            set { invoicepartyreferencenumber = value; }
        }

        public System.DateTime InvoicePartyReferenceDate
        {
            get { return invoicepartyreferencedate; }
            // InvoicePartyReferenceDate also swaps year-1 values for the fallback date.
            set { if (value.Year != 1) { invoicepartyreferencedate = value; } else { invoicepartyreferencedate = System.Convert.ToDateTime("1800-01-01"); } }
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
        /// InvoicePendingQuantity is stored as given, independent of InvoiceQuantity and
        /// OrderQuantity.
        /// </summary>
        public decimal InvoicePendingQuantity
        {
            get { return invoicependingquantity; }
            set { invoicependingquantity = value; }
        }

        public decimal Discount
        {
            get { return discount; }
            set { discount = value; }
        }

        public decimal Dutyable
        {
            get { return dutyable; }
            set { dutyable = value; }
        }

        public decimal DutyInputPercent
        {
            get { return dutyinputpercent; }
            set { dutyinputpercent = value; }
        }

        public decimal ExciseDuty
        {
            get { return exciseduty; }
            set { exciseduty = value; }
        }

        public decimal AdditionalDuty
        {
            get { return additionalduty; }
            set { additionalduty = value; }
        }

        public decimal Taxable
        {
            get { return taxable; }
            set { taxable = value; }
        }

        public decimal TaxInputPercent
        {
            get { return taxinputpercent; }
            set { taxinputpercent = value; }
        }

        public decimal Tax
        {
            get { return tax; }
            set { tax = value; }
        }

        public decimal Others
        {
            get { return others; }
            set { others = value; }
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

        public string ChargeNature
        {
            get { return chargenature; }
            set { chargenature = value; }
        }

        public decimal InputValue
        {
            get { return inputvalue; }
            set { inputvalue = value; }
        }

        public decimal CalculatedValue
        {
            get { return calculatedvalue; }
            set { calculatedvalue = value; }
        }

        public decimal ItemPackQuantity
        {
            get { return itempackquantity; }
            set { itempackquantity = value; }
        }

        public decimal ItemGrossWeight
        {
            get { return itemgrossweight; }
            set { itemgrossweight = value; }
        }

        public decimal ItemNetWeight
        {
            get { return itemnetweight; }
            set { itemnetweight = value; }
        }

        public decimal ItemTareWeight
        {
            get { return itemtareweight; }
            set { itemtareweight = value; }
        }

        /// <summary>
        /// TotalPacks is decimal, so fractional pack counts can be stored and are not rejected.
        /// </summary>
        public decimal TotalPacks
        {
            get { return totalpacks; }
            set { totalpacks = value; }
        }

        public decimal TotalGrossWeight
        {
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }

        public decimal TotalNetWeight
        {
            get { return totalnetweight; }
            set { totalnetweight = value; }
        }

        public decimal TotalTareWeight
        {
            get { return totaltareweight; }
            set { totaltareweight = value; }
        }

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

        public string ModeOfDeliveryPort
        {
            get { return modeofdeliveryport; }
            set { modeofdeliveryport = value; }
        }

        public string ModeOfDeliveryCountry
        {
            get { return modeofdeliverycountry; }
            set { modeofdeliverycountry = value; }
        }

        /// <summary>
        /// The day counts are int with no range check, so negative values are accepted.
        /// </summary>
        public int NumberOfDaysPort
        {
            get { return numberofdaysport; }
            set { numberofdaysport = value; }
        }

        public int NumberOfDaysCountry
        {
            get { return numberofdayscountry; }
            set { numberofdayscountry = value; }
        }

        /// <summary>
        /// Status is free text; this class enforces no set of allowed values.
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public System.DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            // RequiredDeliveryDate uses the same year-1 fallback. GraceDays is never added to it
            // anywhere in this class.
            set { if (value.Year != 1) { requireddeliverydate = value; } else { requireddeliverydate = System.Convert.ToDateTime("1800-01-01"); } }
        }

        public int GraceDays
        {
            get { return gracedays; }
            set { gracedays = value; }
        }

        /// <summary>
        /// Reads and writes the shipmentype field.
        /// </summary>
        public string ShipmentType
        {
            get { return shipmentype; }
            set { shipmentype = value; }
        }

        public string DocumentNature
        {
            get { return documentnature; }
            set { documentnature = value; }
        }

        public string Construction
        {
            get { return construction; }
            set { construction = value; }
        }

        public decimal TotalEnds
        {
            get { return totalends; }
            set { totalends = value; }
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
        /// Reads and writes the allocationame field.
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

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        /// <summary>
        /// Type is int here, wider than the byte PlanType and Type in DocumentNestingPlanDTO.
        /// Copying a value there needs a cast, and the value must fit 0 to 255.
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public int SubType
        {
            get { return subtype; }
            set { subtype = value; }
        }

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        public int DCId
        {
            get { return dcid; }
            set { dcid = value; }
        }

        public int InvoiceId
        {
            get { return invoiceid; }
            set { invoiceid = value; }
        }

        /// <summary>
        /// ItemId is separate from ItemCode and ItemDescription; setting one does not update the
        /// others.
        /// </summary>
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
    }
}
