/*
 * Holds the header of a duty and tax report as a flat set of settable values plus three child
 * lists. Most properties only store and return their backing field. Two groups of setters do more.
 * Currency turns TotalNetValue and DutyAmount into words through a per-instance helper. Six of the
 * byte-coded setters write a matching name string taken from an enum. These derived strings are
 * computed only when their setter runs, so callers must assign the amounts before Currency, and
 * later changes to the amounts or names are not kept in step.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.LogisticsDAL.Poco.Reporting;
namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Every property is virtual and has a public setter, so any layer that builds this object may
    /// assign members in any order; only the derived text fields depend on that order.
    /// </summary>
    public class MMHeadDutyTaxReport
    {
        private int id;
        private BIZTransactionTypeReport biztransactiontype;
        private OrganizationUnitReport organizationunit;
        /// <summary>
        /// Stored as a plain number rather than a linked report object, unlike the organization
        /// unit and party references around it.
        /// </summary>
        private Int32 periodid;
        /// <summary>
        /// Date fields are value types: one never assigned reads as DateTime.MinValue, not null, so
        /// a report cannot tell an unset date from a real one by a null check.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        private string referencenumber;
        private DateTime referencedate;
        private PartyReport party;
        private PartyBranchReport partybranch;
        private PartyReport partyagent;
        private ContactReport partycontact;
        private AddressReport billtoaddress;
        private AddressReport shiptoaddress;
        private StoreReport store;
        private StoreReport fromstore;
        private StoreReport tostore;
        private DepartmentReport department;
        private MAllocationReport allocation;
        /// <summary>
        /// The totals from here down are stored as given; no property in this class sums the detail
        /// lines or derives the net value from the basic value and the plus and minus amounts.
        /// </summary>
        private double totalquantity;
        private double totalpacks;
        private double totalitembasicvalue;
        private double totalitemamountplus;
        private double totalitemamountminus;
        private double totalotheramountplus;
        private double totalotheramountminus;
        /// <summary>
        /// Feeds TotalNetValueInWords, but only at the moment Currency is assigned.
        /// </summary>
        private double totalnetvalue;
        private double roundoff;
        private double valuevalue;
        private double costvalue;
        private double realisationvalue;
        private CurrencyReport currency;
        private double currencyconversion;
        /// <summary>
        /// The FC amounts are kept apart from the base amounts; CurrencyConversion is stored but
        /// nothing here multiplies or divides by it, so the caller must fill both sets.
        /// </summary>
        private double totalitembasicvaluefc;
        private double totalitemamountplusfc;
        private double totalitemamountminusfc;
        private double totalotheramountplusfc;
        private double totalotheramountminusfc;
        private double totalnetvaluefc;
        private double roundofffc;
        private double valuefc;
        private double totalgrossweight;
        private double totaltareweight;
        private double totalnetweight;
        private Int16 nooforginalcopy;
        private Int16 noofcopytaken;
        private PaymentTermReport paymentterm;
        private string paymenttermsremarks;
        private string modeofpaymentname;
        private string remarks;
        private UserReport incharge;
        private string specialinstruction;
        private string isaccountpostname;
        private TransactionTypeReport taxtransactiontype;
        private TransactionTypeReport dutytransactiontype;
        private string shipmenttypename;
        private PartyReport transporter;
        private VehicleReport vehicle;
        private double vehicleemptyweight;
        private double vehicleloadweight;
        private double vehiclenetweight;
        private UserReport driver;
        private string modeofdeliveryname;
        private string deliveryterms;
        private string deliveryinstructions;
        private string lrnumber;
        private DateTime lrdate;
        private string iscapitalusename;
        private string naturename;
        private CountryReport country;
        private PortReport fromport;
        private PortReport toport;
        private UserReport merchandiser;
        private ParameterSetReport parameterset;
        private string season;
        /// <summary>
        /// The three list fields start as null and are never created here, so code reading
        /// MMDetailArray, MMChargesHeaderArray or DutyTaxViewHeaderArray must handle null before
        /// iterating.
        /// </summary>
        private IList<MMDetailDutyTaxReport> mmdetail;
        private IList<MMChargesReport> mmchargesheader;
        private AddressReport partybranchaddress;
        private AddressReport ouaddress;
        /// <summary>
        /// Byte codes for six enum-backed settings; for each, the property setter fills a matching
        /// Name string, while the Status byte further down has no such pair.
        /// </summary>
        private byte modeofpayment;
        private byte isaccountpost;
        private byte shipmenttype;
        private byte modeofdelivery;
        private byte iscapitaluse;
        private byte nature;
        private LotReport lot;
        /// <summary>
        /// Public fields, not properties: they are not virtual, carry no logic, and are overwritten
        /// each time Currency is set; between those times they keep whatever was last written, even
        /// if the amounts change.
        /// </summary>
        public string TotalNetValueInWords;
        private double dutyamount;
        /// <summary>
        /// Filled from DutyAmount in the same Currency setter, so it stays null until a non-null
        /// currency is assigned.
        /// </summary>
        public string DutyAmountInWords;
        private byte status;
        private short version;
        private UserReport createdby;
        private DateTime createdon;
        private UserReport modifiedby;
        private DateTime modifiedon;
        /// <summary>
        /// A helper created fresh for each report object at construction; the Currency setter is
        /// its only user in this class.
        /// </summary>
        private ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
        private IList<DutyTaxView> dutytaxviewheader;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual BIZTransactionTypeReport BIZTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }
        public virtual OrganizationUnitReport OrganizationUnit
        {
            get { return organizationunit; }
            set { organizationunit = value; }
        }
        public virtual Int32 PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        public virtual DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public virtual string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        public virtual PartyReport Party
        {
            get { return party; }
            set { party = value; }
        }
        public virtual PartyBranchReport PartyBranch
        {
            get { return partybranch; }
            set { partybranch = value; }
        }
        public virtual PartyReport PartyAgent
        {
            get { return partyagent; }
            set { partyagent = value; }
        }
        public virtual ContactReport PartyContact
        {
            get { return partycontact; }
            set { partycontact = value; }
        }
        public virtual AddressReport BillToAddress
        {
            get { return billtoaddress; }
            set { billtoaddress = value; }
        }
        public virtual AddressReport ShipToAddress
        {
            get { return shiptoaddress; }
            set { shiptoaddress = value; }
        }
        public virtual StoreReport Store
        {
            get { return store; }
            set { store = value; }
        }
        public virtual StoreReport FromStore
        {
            get { return fromstore; }
            set { fromstore = value; }
        }
        public virtual StoreReport ToStore
        {
            get { return tostore; }
            set { tostore = value; }
        }
        public virtual DepartmentReport Department
        {
            get { return department; }
            set { department = value; }
        }
        public virtual MAllocationReport Allocation
        {
            get { return allocation; }
            set { allocation = value; }
        }
        public virtual double TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }
        public virtual double TotalPacks
        {
            get { return totalpacks; }
            set { totalpacks = value; }
        }
        public virtual double TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }
        public virtual double TotalItemAmountPlus
        {
            get { return totalitemamountplus; }
            set { totalitemamountplus = value; }
        }
        public virtual double TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }
        public virtual double TotalOtherAmountPlus
        {
            get { return totalotheramountplus; }
            set { totalotheramountplus = value; }
        }
        public virtual double TotalOtherAmountMinus
        {
            get { return totalotheramountminus; }
            set { totalotheramountminus = value; }
        }
        public virtual double TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }
        public virtual double RoundOff
        {
            get { return roundoff; }
            set { roundoff = value; }
        }
        /// <summary>
        /// The backing field is named valuevalue; inside a setter, value is the incoming argument.
        /// </summary>
        public virtual double Value
        {
            get { return valuevalue; }
            set { valuevalue = value; }
        }
        public virtual double CostValue
        {
            get { return costvalue; }
            set { costvalue = value; }
        }
        public virtual double RealisationValue
        {
            get { return realisationvalue; }
            set { realisationvalue = value; }
        }
        /// <summary>
        /// Assigning a currency also refreshes both amount-in-words fields, using the currency's
        /// Code. Example: with TotalNetValue already 1250.5 and DutyAmount 0, setting Currency
        /// passes the text of 1250.5 and of 0 to ChangeToWords. If TotalNetValue were set to 1250.5
        /// only afterwards, the words would still describe 0.
        /// </summary>
        public virtual CurrencyReport Currency
        {
            get { return currency; }
            set
            {
                // The field is stored first, so the currency is kept even if a ChangeToWords call
                // below throws.
                currency = value;
                // A null currency clears the words. Convert.ToString(double) formats with the
                // current culture. The decimal separator and very small or large values (exponent
                // form) therefore depend on the thread's culture when the text is produced.
                TotalNetValueInWords = value == null ? null : Common.ChangeToWords(System.Convert.ToString(TotalNetValue), value.Code);
                // Runs after TotalNetValueInWords is written, so a failure here leaves the
                // net-value words updated but the duty words stale.
                DutyAmountInWords = value == null ? null : Common.ChangeToWords(System.Convert.ToString(DutyAmount), value.Code);
            }
        }
        public virtual double CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }
        public virtual double TotalItemBasicValueFC
        {
            get { return totalitembasicvaluefc; }
            set { totalitembasicvaluefc = value; }
        }
        public virtual double TotalItemAmountPlusFC
        {
            get { return totalitemamountplusfc; }
            set { totalitemamountplusfc = value; }
        }
        public virtual double TotalItemAmountMinusFC
        {
            get { return totalitemamountminusfc; }
            set { totalitemamountminusfc = value; }
        }
        public virtual double TotalOtherAmountPlusFC
        {
            get { return totalotheramountplusfc; }
            set { totalotheramountplusfc = value; }
        }
        public virtual double TotalOtherAmountMinusFC
        {
            get { return totalotheramountminusfc; }
            set { totalotheramountminusfc = value; }
        }
        public virtual double TotalNetValueFC
        {
            get { return totalnetvaluefc; }
            set { totalnetvaluefc = value; }
        }
        public virtual double RoundOffFC
        {
            get { return roundofffc; }
            set { roundofffc = value; }
        }
        public virtual double ValueFC
        {
            get { return valuefc; }
            set { valuefc = value; }
        }
        public virtual double TotalGrossWeight
        {
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }
        public virtual double TotalTareWeight
        {
            get { return totaltareweight; }
            set { totaltareweight = value; }
        }
        public virtual double TotalNetWeight
        {
            get { return totalnetweight; }
            set { totalnetweight = value; }
        }
        public virtual Int16 NoOfOrginalCopy
        {
            get { return nooforginalcopy; }
            set { nooforginalcopy = value; }
        }
        public virtual Int16 NoOfCopyTaken
        {
            get { return noofcopytaken; }
            set { noofcopytaken = value; }
        }
        public virtual PaymentTermReport PaymentTerm
        {
            get { return paymentterm; }
            set { paymentterm = value; }
        }
        public virtual string PaymentTermsRemarks
        {
            get { return paymenttermsremarks; }
            set { paymenttermsremarks = value; }
        }
        /// <summary>
        /// Set indirectly by the ModeOfPayment setter but also publicly writable, so a direct
        /// assignment can leave it naming a different mode than the stored byte.
        /// </summary>
        public virtual string ModeofPaymentName
        {
            get { return modeofpaymentname; }
            set { modeofpaymentname = value; }
        }
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public virtual UserReport Incharge
        {
            get { return incharge; }
            set { incharge = value; }
        }
        public virtual string SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }
        /// <summary>
        /// Written by the IsAccountPost setter; a later direct assignment replaces that derived
        /// name.
        /// </summary>
        public virtual string IsAccountPostName
        {
            get { return isaccountpostname; }
            set { isaccountpostname = value; }
        }
        public virtual TransactionTypeReport TaxTransactionType
        {
            get { return taxtransactiontype; }
            set { taxtransactiontype = value; }
        }
        public virtual TransactionTypeReport DutyTransactionType
        {
            get { return dutytransactiontype; }
            set { dutytransactiontype = value; }
        }
        public virtual string ShipmentTypeName
        {
            get { return shipmenttypename; }
            set { shipmenttypename = value; }
        }
        public virtual PartyReport Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }
        public virtual VehicleReport Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }
        /// <summary>
        /// Vehicle weights, like the totals, are independent stored values; VehicleNetWeight is not
        /// derived here from the empty and load weights.
        /// </summary>
        public virtual double VehicleEmptyWeight
        {
            get { return vehicleemptyweight; }
            set { vehicleemptyweight = value; }
        }
        public virtual double VehicleLoadWeight
        {
            get { return vehicleloadweight; }
            set { vehicleloadweight = value; }
        }
        public virtual double VehicleNetWeight
        {
            get { return vehiclenetweight; }
            set { vehiclenetweight = value; }
        }
        public virtual UserReport Driver
        {
            get { return driver; }
            set { driver = value; }
        }
        public virtual string ModeOfDeliveryName
        {
            get { return modeofdeliveryname; }
            set { modeofdeliveryname = value; }
        }
        public virtual string DeliveryTerms
        {
            get { return deliveryterms; }
            set { deliveryterms = value; }
        }
        public virtual string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }
        public virtual string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }
        public virtual DateTime LRDate
        {
            get { return lrdate; }
            set { lrdate = value; }
        }
        public virtual string IsCapitalUseName
        {
            get { return iscapitalusename; }
            set { iscapitalusename = value; }
        }
        public virtual string NatureName
        {
            get { return naturename; }
            set { naturename = value; }
        }
        public virtual CountryReport Country
        {
            get { return country; }
            set { country = value; }
        }
        public virtual PortReport FromPort
        {
            get { return fromport; }
            set { fromport = value; }
        }
        public virtual PortReport ToPort
        {
            get { return toport; }
            set { toport = value; }
        }
        public virtual UserReport Merchandiser
        {
            get { return merchandiser; }
            set { merchandiser = value; }
        }
        public virtual ParameterSetReport ParameterSet
        {
            get { return parameterset; }
            set { parameterset = value; }
        }
        public virtual string Season
        {
            get { return season; }
            set { season = value; }
        }
        /// <summary>
        /// Returns the stored list reference itself, so callers who add to it change this report's
        /// contents.
        /// </summary>
        public virtual IList<MMDetailDutyTaxReport> MMDetailArray
        {
            get { return mmdetail; }
            set { mmdetail = value; }
        }
        public virtual IList<MMChargesReport> MMChargesHeaderArray
        {
            get { return mmchargesheader; }
            set { mmchargesheader = value; }
        }
        public virtual AddressReport PartyBranchAddress
        {
            get { return partybranchaddress; }
            set { partybranchaddress = value; }
        }
        public virtual AddressReport OUAddress
        {
            get { return ouaddress; }
            set { ouaddress = value; }
        }
        /// <summary>
        /// The setter casts the byte to the ModeOfPayment enum and keeps its name. Example: a value
        /// matching a declared member yields that member's name; a byte with no matching member
        /// still casts without error, and ToString then yields its digits, such as "7".
        /// </summary>
        public virtual byte ModeOfPayment
        {
            get { return modeofpayment; }
            set { modeofpayment = value; ModeofPaymentName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfPayment)modeofpayment).ToString(); }
        }
        /// <summary>
        /// Same cast-and-name pattern as ModeOfPayment, using the IsAccountPost enum.
        /// </summary>
        public virtual byte IsAccountPost
        {
            get { return isaccountpost; }
            set { isaccountpost = value; IsAccountPostName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsAccountPost)isaccountpost).ToString(); }
        }
        /// <summary>
        /// Same cast-and-name pattern with the ShipmentType enum; reading ShipmentTypeName before
        /// this setter runs gives null.
        /// </summary>
        public virtual byte ShipmentType
        {
            get { return shipmenttype; }
            set { shipmenttype = value; ShipmentTypeName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ShipmentType)shipmenttype).ToString(); }
        }
        /// <summary>
        /// ModeOfDeliveryName is replaced on every assignment, including re-assigning the same
        /// code.
        /// </summary>
        public virtual byte ModeOfDelivery
        {
            get { return modeofdelivery; }
            set { modeofdelivery = value; ModeOfDeliveryName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfDelivery)modeofdelivery).ToString(); }
        }
        /// <summary>
        /// Uses the IsCapitalUse enum to fill IsCapitalUseName.
        /// </summary>
        public virtual byte IsCapitalUse
        {
            get { return iscapitaluse; }
            set { iscapitaluse = value; IsCapitalUseName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsCapitalUse)iscapitaluse).ToString(); }
        }
        /// <summary>
        /// Unlike its neighbours, this property casts to DocumentNature rather than to an enum
        /// named after the property, so a new nature code must exist in that enum to get a readable
        /// NatureName.
        /// </summary>
        public virtual byte Nature
        {
            get { return nature; }
            set { nature = value; NatureName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.DocumentNature)nature).ToString(); }
        }
        public virtual LotReport Lot
        {
            get { return lot; }
            set { lot = value; }
        }
        /// <summary>
        /// Changing DutyAmount after Currency does not update DutyAmountInWords; reassign Currency
        /// to refresh it.
        /// </summary>
        public virtual double DutyAmount
        {
            get { return dutyamount; }
            set { dutyamount = value; }
        }
        /// <summary>
        /// Stored as a raw byte with no name field, unlike the six enum-backed codes above.
        /// </summary>
        public virtual byte Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// Kept as given; nothing here increments it on change.
        /// </summary>
        public virtual short Version
        {
            get { return version; }
            set { version = value; }
        }
        public virtual UserReport CreatedBy
        {
            get { return createdby; }
            set { createdby = value; }
        }
        public virtual DateTime CreatedOn
        {
            get { return createdon; }
            set { createdon = value; }
        }
        public virtual UserReport ModifiedBy
        {
            get { return modifiedby; }
            set { modifiedby = value; }
        }
        public virtual DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }
        /// <summary>
        /// Another child list, null until assigned like the other two.
        /// </summary>
        public virtual IList<DutyTaxView> DutyTaxViewHeaderArray
        {
            get { return dutytaxviewheader; }
            set { dutytaxviewheader = value; }
        }
    }
}
