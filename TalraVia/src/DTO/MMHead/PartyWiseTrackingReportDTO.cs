/*
 * Defines four plain data holders. They are a party-wise row comparing DC and MIN quantities with
 * totals, a wide invoice-generation row covering contract, pricing, period and party details, a
 * per-item consumption row with current stock, and a claim line with quantity, bill value and
 * recovery figures. The first two derive from ReportPaginationDTO, so they also carry whatever
 * that base class declares. No class computes anything; every property reads or writes a private
 * field. Fields with initializers start at -1 or an empty string instead of the type default.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Per-party DCQuantity and MINQuantity sit beside their Difference and Percentage, plus
    /// TotalDCQuantity, TotalMINQuantity and TotalDifference. All of these are stored values, so
    /// reassigning DCQuantity or MINQuantity leaves Difference unchanged.
    /// </summary>
    public class PartyWiseTrackingReportDTO : ReportPaginationDTO
    {
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private decimal dcquantity;
        public decimal DCQuantity
        {
            get { return dcquantity; }
            set { dcquantity = value; }
        }

        private decimal minquantity;
        public decimal MINQuantity
        {
            get { return minquantity; }
            set { minquantity = value; }
        }

        /// <summary>
        /// Difference and Percentage are set by the caller. For example, a row given DCQuantity 100
        /// and MINQuantity 80 still reads Difference 0 and Percentage 0 until those two are
        /// assigned.
        /// </summary>
        private decimal difference;
        public decimal Difference
        {
            get { return difference; }
            set { difference = value; }
        }

        private decimal percentage;
        public decimal Percentage
        {
            get { return percentage; }
            set { percentage = value; }
        }

        /// <summary>
        /// The Total fields live on each row and are not summed from the per-party fields by this
        /// class.
        /// </summary>
        private decimal totaldcquantity;
        public decimal TotalDCQuantity
        {
            get { return totaldcquantity; }
            set { totaldcquantity = value; }
        }

        private decimal totalminquantity;
        public decimal TotalMINQuantity
        {
            get { return totalminquantity; }
            set { totalminquantity = value; }
        }

        private decimal totaldifference;
        public decimal TotalDifference
        {
            get { return totaldifference; }
            set { totaldifference = value; }
        }

    }

    /// <summary>
    /// A flattened invoice-generation row that joins document header, contract and price plan
    /// settings, billing period, item line and party details. Like the other classes here, it only
    /// stores values.
    /// </summary>
    public class InvoiceGeneratedReportDTO : ReportPaginationDTO
    {
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        /// <summary>
        /// DocumentId, BizTypeId and DocumentDetailId name the source document and its line, and
        /// each defaults to 0 when unset.
        /// </summary>
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int biztypeid;
        public int BizTypeId
        {
            get { return biztypeid; }
            set { biztypeid = value; }
        }

        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        private DateTime referencedate;
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private string partyreferencenumber;
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        /// <summary>
        /// PartyReferenceDate, RevisionDate, EffectiveFrom, EffectiveTo, ApplicableFrom,
        /// ApplicableTo and ProcessedTill are all non-nullable DateTime, so any of them left unset
        /// reads DateTime.MinValue.
        /// </summary>
        private DateTime partyreferencedate;
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        private string revisionnumber;
        public string RevisionNumber
        {
            get { return revisionnumber; }
            set { revisionnumber = value; }
        }

        private DateTime revisiondate;
        public DateTime RevisionDate
        {
            get { return revisiondate; }
            set { revisiondate = value; }
        }

        private DateTime effectivefrom;
        public DateTime EffectiveFrom
        {
            get { return effectivefrom; }
            set { effectivefrom = value; }
        }

        private DateTime effectiveto;
        public DateTime EffectiveTo
        {
            get { return effectiveto; }
            set { effectiveto = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private decimal fcrate;
        public decimal FCRate
        {
            get { return fcrate; }
            set { fcrate = value; }
        }

        /// <summary>
        /// IsSeparateBill is a byte rather than a bool, so it can hold any value from 0 to 255. The
        /// class does not limit it to 0 and 1.
        /// </summary>
        private byte isseparatebill;
        public byte IsSeparateBill
        {
            get { return isseparatebill; }
            set { isseparatebill = value; }
        }

        private int contracttypeid;
        public int ContractTypeId
        {
            get { return contracttypeid; }
            set { contracttypeid = value; }
        }

        private DateTime applicablefrom;
        public DateTime ApplicableFrom
        {
            get { return applicablefrom; }
            set { applicablefrom = value; }
        }

        private DateTime applicableto;
        public DateTime ApplicableTo
        {
            get { return applicableto; }
            set { applicableto = value; }
        }

        private DateTime processedtill;
        public DateTime ProcessedTill
        {
            get { return processedtill; }
            set { processedtill = value; }
        }

        /// <summary>
        /// BillingType, Frequency, PriceType, PrePostType and PartialPeriod are free strings, and
        /// no set of allowed values is enforced here.
        /// </summary>
        private string billingtype;
        public string BillingType
        {
            get { return billingtype; }
            set { billingtype = value; }
        }

        private string frequency;
        public string Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        private string pricetype;
        public string PriceType
        {
            get { return pricetype; }
            set { pricetype = value; }
        }

        private string preposttype;
        public string PrePostType
        {
            get { return preposttype; }
            set { preposttype = value; }
        }

        private string partialperiod;
        public string PartialPeriod
        {
            get { return partialperiod; }
            set { partialperiod = value; }
        }

        private int priceplanid;
        public int PricePlanId
        {
            get { return priceplanid; }
            set { priceplanid = value; }
        }

        /// <summary>
        /// SlNo is Int16 here, unlike the int SlNo in the other rows, so values above 32767 cannot
        /// be assigned without narrowing.
        /// </summary>
        private Int16 slno;
        public Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        /// <summary>
        /// ItemCode and ItemName read the fields itemcode and itemname declared further down, which
        /// C# allows. The initializers there make both start as empty strings rather than null.
        /// </summary>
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

        private int skuid;
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string productdescription;
        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }

        /// <summary>
        /// TransactionQuantity is paired with TransactionUOMId and TransactionCurrencyId, but the
        /// quantity is never converted between units here.
        /// </summary>
        private decimal transactionquantity;
        public decimal TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }

        private int transactionuomid;
        public int TransactionUOMId
        {
            get { return transactionuomid; }
            set { transactionuomid = value; }
        }

        /// <summary>
        /// RateConversionType, RateConversion and CurrencyConversion are stored as given, and this
        /// class never multiplies Rate by either conversion.
        /// </summary>
        private string rateconversiontype;
        public string RateConversionType
        {
            get { return rateconversiontype; }
            set { rateconversiontype = value; }
        }

        private decimal rateconversion;
        public decimal RateConversion
        {
            get { return rateconversion; }
            set { rateconversion = value; }
        }

        private int transactioncurrencyid;
        public int TransactionCurrencyId
        {
            get { return transactioncurrencyid; }
            set { transactioncurrencyid = value; }
        }

        private decimal currencyconversion;
        public decimal CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }

        private decimal rate;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// AccountId and DetailChargesId are plain ints that default to 0, and nothing here ties
        /// them to the document ids above.
        /// </summary>
        private int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        private int detailchargesid;
        public int DetailChargesId
        {
            get { return detailchargesid; }
            set { detailchargesid = value; }
        }

        /// <summary>
        /// PeriodFromDate, PeriodToDate, PrevProcessedTill and NoOfDays are independent. NoOfDays
        /// is not computed from the two period dates, so setting both dates leaves it at 0 until it
        /// is assigned.
        /// </summary>
        private DateTime periodfromdate;
        public DateTime PeriodFromDate
        {
            get { return periodfromdate; }
            set { periodfromdate = value; }
        }

        private DateTime periodtodate;
        public DateTime PeriodToDate
        {
            get { return periodtodate; }
            set { periodtodate = value; }
        }

        private DateTime prevprocessedtill;
        public DateTime PrevProcessedTill
        {
            get { return prevprocessedtill; }
            set { prevprocessedtill = value; }
        }

        private int noofdays;
        public int NoOfDays
        {
            get { return noofdays; }
            set { noofdays = value; }
        }
        /// <summary>
        /// BillToAddressId and ShipToAddressId start at -1, not 0, so a fresh instance reads -1 for
        /// both until a caller sets them.
        /// </summary>
        private int billtoaddressid = -1;
        public int BillToAddressId
        {
            get { return billtoaddressid; }
            set { billtoaddressid = value; }
        }

        private int shiptoaddressid = -1;
        public int ShipToAddressId
        {
            get { return shiptoaddressid; }
            set { shiptoaddressid = value; }
        }

        /// <summary>
        /// itemcode and itemname back the ItemCode and ItemName properties declared earlier. They
        /// are placed among the party fields but serve only those two properties.
        /// </summary>
        private string itemcode = "";
        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private string itemname = "";
        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private string partybranchcode;
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        private string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        private string pricefixtype;
        public string PriceFixType
        {
            get { return pricefixtype; }
            set { pricefixtype = value; }
        }

        /// <summary>
        /// ItemBasicValue, ItemMinus and BasicAfterDisc are three stored decimals, and
        /// BasicAfterDisc is not computed from the other two. With ItemBasicValue 500 and ItemMinus
        /// 50, BasicAfterDisc still reads 0 until it is set.
        /// </summary>
        private decimal itembasicvalue;
        public decimal ItemBasicValue
        {
            get { return itembasicvalue; }
            set { itembasicvalue = value; }
        }

        private decimal itemminus;
        public decimal ItemMinus
        {
            get { return itemminus; }
            set { itemminus = value; }
        }

        private decimal basicafterdisc;
        public decimal BasicAfterDisc
        {
            get { return basicafterdisc; }
            set { basicafterdisc = value; }
        }

    }

    /// <summary>
    /// Holds per-item consumption figures alongside OuId, ItemId and SkuId. TotalConsumption,
    /// AvgConsumption, DayAvgConsumption and CurrentStock are stored rather than derived, and each
    /// defaults to 0.
    /// </summary>
    public class ConsumptionDTO
    {
        private int ouid;
        public int OuId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private int skuid;
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private decimal totalconsumption;
        public decimal TotalConsumption
        {
            get { return totalconsumption; }
            set { totalconsumption = value; }
        }

        /// <summary>
        /// AvgConsumption and DayAvgConsumption are not divided out of TotalConsumption here; each
        /// holds whatever the caller assigns.
        /// </summary>
        private decimal avgconsumption;
        public decimal AvgConsumption
        {
            get { return avgconsumption; }
            set { avgconsumption = value; }
        }

        private decimal dayavgconsumption;
        public decimal DayAvgConsumption
        {
            get { return dayavgconsumption; }
            set { dayavgconsumption = value; }
        }

        private decimal currentstock;
        public decimal CurrentStock
        {
            get { return currentstock; }
            set { currentstock = value; }
        }

    }

    /// <summary>
    /// A claim line holding ids for party, branch, allocation, employee, activity, currency and
    /// reference detail, with Qty, BillValue and recovery figures. TempDocumentDetailId and
    /// PayPeriodId start at -1 rather than 0, and every other member keeps its type default.
    /// </summary>
    public class MMToClaimDTO
    {
        private int tempdocumentdetailid = -1;
        public int TempDocumentDetailId
        {
            get { return tempdocumentdetailid; }
            set { tempdocumentdetailid = value; }
        }
        private int payperiodid = -1;
        public int PayPeriodId
        {
            get { return payperiodid; }
            set { payperiodid = value; }
        }

        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private int referencedocumentdetailid;
        public int ReferenceDocumentDetailId
        {
            get { return referencedocumentdetailid; }
            set { referencedocumentdetailid = value; }
        }

        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private int allocationid;
        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        private int employeeid;
        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }

        private int activityid;
        public int ActivityId
        {
            get { return activityid; }
            set { activityid = value; }
        }

        private int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        /// <summary>
        /// Qty and BillValue are separate decimals, and no rate is derived from them here.
        /// </summary>
        private decimal qty;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }

        private decimal billvalue;
        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }

        /// <summary>
        /// RecoveryValue is not computed from RecoveryPercent and BillValue. With BillValue 1000
        /// and RecoveryPercent 10, it still reads 0 until it is assigned.
        /// </summary>
        private decimal recoverypercent;
        public decimal RecoveryPercent
        {
            get { return recoverypercent; }
            set { recoverypercent = value; }
        }

        private decimal recoveryvalue;
        public decimal RecoveryValue
        {
            get { return recoveryvalue; }
            set { recoveryvalue = value; }
        }

    }
}
