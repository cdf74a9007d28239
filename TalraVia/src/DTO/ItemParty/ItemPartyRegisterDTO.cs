/*
 * Holds one row of an item-party register report. It adds party, item, process, currency, document
 * and rate-period details, plus rate, discount, duty, tax and cost figures, to whatever
 * ReportPaginationDTO provides. Every property is a plain read and write wrapper over a private
 * field with no logic. Per-row amounts, totals and percentages are each stored as given, and none
 * is derived from another.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    /// <summary>
    /// Inherits from ReportPaginationDTO, so an instance carries that base's members as well as the
    /// row fields below. The row fields neither read nor change those members.
    /// </summary>
    public class ItemPartyRegisterDTO : ReportPaginationDTO
    {
        private int partyid;
        private string partycode;
        private string partyname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemdescription;
        private int rateperuomid;
        private string uomcode;
        private int currencyid;
        private string currencycode;
        /// <summary>
        /// EffectiveFrom and EffectiveTo default to DateTime.MinValue. Nothing checks that
        /// EffectiveFrom is not after EffectiveTo, so consumers must handle an unset or reversed
        /// range.
        /// </summary>
        private DateTime effectivefrom;
        private DateTime effectiveto;
        /// <summary>
        /// Money, percentage, lead-day and lot-size values are decimal and start at 0. A percentage
        /// and its amount, such as DiscountPercentage and Discount, are separate fields, so setting
        /// one leaves the other untouched. For example, a Rate of 100 with DiscountPercentage 10
        /// still shows Discount 0 until a caller sets it to 10.
        /// </summary>
        private decimal rate;
        private decimal discountpercentage;
        private decimal discount;
        private decimal dutypercentage;
        private decimal dutyamount;
        private decimal dutyclaimpercentage;
        private decimal dutyclaimamount;
        private decimal taxpercentage;
        private decimal taxamount;
        private decimal taxclaimpercentage;
        private decimal taxclaimamount;
        private decimal cost;
        private decimal leaddays;
        private decimal lotsize;
        /// <summary>
        /// Version is an int here, while ItemPartyDTO keeps ItemPartyVersion as a short. Copying
        /// from this class into that one needs an explicit cast, which wraps values above 32767 in
        /// an unchecked context.
        /// </summary>
        private int version;

        private decimal netcost;
        private decimal amountplus;
        private decimal amountminus;
        private decimal inputvalue;
        /// <summary>
        /// The Total fields sit beside the per-row NetCost, AmountPlus and AmountMinus but are not
        /// summed from them in this class. Whatever fills the report must compute and set them.
        /// </summary>
        private decimal totalnetcost;
        private decimal totalamountplus;
        private decimal totalamountminus;
        private string itempartycode;
        private string itempartyname;
        private decimal conversionrate;
        /// <summary>
        /// Status and PartyStatus are strings here, unlike the byte status fields on ItemPartyDTO,
        /// so mapping between the two classes needs a conversion chosen by the caller.
        /// </summary>
        private string status;
        private string partystatus;
        private string processcode;
        private string processname;
        private string documentnumber;
        /// <summary>
        /// DocumentNumber stays null and DocumentDate stays DateTime.MinValue until a caller sets
        /// them.
        /// </summary>
        private DateTime documentdate;

        public string ItemPartyCode { get { return itempartycode; } set { itempartycode = value; } }
        public string ItemPartyName { get { return itempartyname; } set { itempartyname = value; } }

        public decimal ConversionRate { get { return conversionrate; } set { conversionrate = value; } }
        public string Status { get { return status; } set { status = value; } }

        public string PartyStatus { get { return partystatus; } set { partystatus = value; } }
        public string ProcessCode { get { return processcode; } set { processcode = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }
        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public decimal TotalNetCost { get { return totalnetcost; } set { totalnetcost = value; } }
        public decimal TotalAmountPlus { get { return totalamountplus; } set { totalamountplus = value; } }

        public decimal TotalAmountMinus { get { return totalamountminus; } set { totalamountminus = value; } }
        public decimal NetCost { get { return netcost; } set { netcost = value; } }
        public decimal AmountPlus { get { return amountplus; } set { amountplus = value; } }

        public decimal AmountMinus { get { return amountminus; } set { amountminus = value; } }
        public decimal InputValue { get { return inputvalue; } set { inputvalue = value; } }

        public int PartyId { get { return partyid; } set { partyid = value; } }
        public string PartyCode { get { return partycode; } set { partycode = value; } }
        public string PartyName { get { return partyname; } set { partyname = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public string ItemDescription { get { return itemdescription; } set { itemdescription = value; } }
        public int RatePerUOMId { get { return rateperuomid; } set { rateperuomid = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public string CurrencyCode { get { return currencycode; } set { currencycode = value; } }
        public DateTime EffectiveFrom { get { return effectivefrom; } set { effectivefrom = value; } }
        public DateTime EffectiveTo { get { return effectiveto; } set { effectiveto = value; } }
        public decimal Rate { get { return rate; } set { rate = value; } }
        public decimal DiscountPercentage { get { return discountpercentage; } set { discountpercentage = value; } }
        public decimal Discount { get { return discount; } set { discount = value; } }
        public decimal DutyPercentage { get { return dutypercentage; } set { dutypercentage = value; } }
        public decimal DutyAmount { get { return dutyamount; } set { dutyamount = value; } }
        public decimal DutyClaimPercentage { get { return dutyclaimpercentage; } set { dutyclaimpercentage = value; } }
        public decimal DutyClaimAmount { get { return dutyclaimamount; } set { dutyclaimamount = value; } }
        public decimal TaxPercentage { get { return taxpercentage; } set { taxpercentage = value; } }
        public decimal TaxAmount { get { return taxamount; } set { taxamount = value; } }
        public decimal TaxClaimPercentage { get { return taxclaimpercentage; } set { taxclaimpercentage = value; } }
        public decimal TaxClaimAmount { get { return taxclaimamount; } set { taxclaimamount = value; } }
        public decimal Cost { get { return cost; } set { cost = value; } }
        public decimal LeadDays { get { return leaddays; } set { leaddays = value; } }
        public decimal LotSize { get { return lotsize; } set { lotsize = value; } }
        public int Version { get { return version; } set { version = value; } }
    }
}
