/*
 * Holds the header of one business document for reporting: the parties, stores and addresses
 * involved, its totals in base and foreign currency, weights, transport and export details, a duty
 * amount, charge and duty/tax line lists, and audit fields. Nearly every member is a virtual
 * get/set pair over a private field and does no work. A few setters also fill in text: each byte
 * code setter writes a matching *Name string from an enum name, and the Currency setter writes the
 * net value and duty amount in words through a shared helper. The words are built from values
 * already set, so DutyAmount and TotalNetValue must be assigned before Currency.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.LogisticsDAL.Poco.Reporting;
using Evrenia.DevadminDAL.DTO.Enum;
namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Works as a plain report object: it has no validation and no persistence logic of its own,
    /// and the only values it computes are the display strings that some setters fill in.
    /// </summary>
    public class MMHeadItemLevelDutyTaxReport
    {
        /// <summary>
        /// Each private field backs the virtual property of the same name. The getters return the
        /// field as stored, and the setters store the value with no check.
        /// </summary>
        private int id;
        private BIZTransactionTypeReport biztransactiontype;
        private OrganizationUnitReport organizationunit;
        private int periodid;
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
        /// Base-currency totals are stored exactly as supplied. TotalNetValue is not computed here
        /// from the basic value and the plus and minus amounts, so callers must keep these figures
        /// consistent with each other.
        /// </summary>
        private double totalquantity;
        private double totalpacks;
        private double totalitembasicvalue;
        private double totalitemamountplus;
        private double totalitemamountminus;
        private double totalotheramountplus;
        private double totalotheramountminus;
        private double totalnetvalue;
        private double roundoff;
        private double valuevalue;
        private double costvalue;
        private double realisationvalue;
        private CurrencyReport currency;
        private double currencyconversion;
        /// <summary>
        /// Foreign-currency copies of the totals above. They are not derived from
        /// CurrencyConversion inside this class, so each must be set on its own.
        /// </summary>
        private double totalitembasicvaluefc;
        private double totalitemamountplusfc;
        private double totalitemamountminusfc;
        private double totalotheramountplusfc;
        private double totalotheramountminusfc;
        private double totalnetvaluefc;
        private double roundofffc;
        private double valuefc;
        /// <summary>
        /// The gross, tare and net weights are independent fields, and nothing checks that net
        /// equals gross minus tare.
        /// </summary>
        private double totalgrossweight;
        private double totaltareweight;
        private double totalnetweight;
        private short nooforginalcopy;
        private short noofcopytaken;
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
        /// <summary>
        /// The three vehicle weights are also stored as given, with no arithmetic between them.
        /// </summary>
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
        private AddressReport partybranchaddress;
        private AddressReport ouaddress;
        /// <summary>
        /// Raw byte codes for the fields whose display text sits in the matching *name string
        /// fields above. Those strings are filled only when a value goes through the byte
        /// property's setter.
        /// </summary>
        private byte modeofpayment;
        private byte isaccountpost;
        private byte shipmenttype;
        private byte modeofdelivery;
        private byte iscapitaluse;
        private byte nature;
        private double dutyamount;
        private byte status;
        private short version;
        private UserReport createdby;
        private DateTime createdon;
        private UserReport modifiedby;
        private DateTime modifiedon;
        /// <summary>
        /// Each instance builds its own helper when it is constructed. Within this class, only the
        /// Currency setter calls it.
        /// </summary>
        private ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();

        /// <summary>
        /// Does nothing, so every field keeps its default: numbers are 0, DateTime fields are
        /// DateTime.MinValue, and references, lists and *Name strings are null. The byte setters
        /// have not run, so a code of 0 has no Name text until it is assigned.
        /// </summary>
        public MMHeadItemLevelDutyTaxReport()
        { 
        } 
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
        public virtual int PeriodId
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
        /// <summary>
        /// A plain setter. Changing this value after Currency has been set does not refresh
        /// TotalNetValueInWords.
        /// </summary>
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
        /// Backed by valuevalue. A field named value would be hidden inside the setter by its
        /// implicit value parameter.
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
        /// Passes Convert.ToString of each amount, together with value.Code, to
        /// Common.ChangeToWords and stores the results. Convert.ToString formats the double with
        /// the current culture, so 1234.5 becomes "1234.5" under a dot-decimal culture but "1234,5"
        /// under a comma-decimal one. The helper therefore receives different text depending on the
        /// culture.
        /// </summary>
        public virtual CurrencyReport Currency
        {
            get { return currency; }
            set 
            {
                currency = value;
                // Words are computed from TotalNetValue and DutyAmount as they stand at this
                // moment, so both must be assigned before Currency; setting either afterwards
                // leaves the words text stale. Passing null clears the words.
                TotalNetValueInWords = value == null ? null : Common.ChangeToWords(Convert.ToString(TotalNetValue), value.Code);
                DutyAmountInWords = value == null ? null : Common.ChangeToWords(Convert.ToString(DutyAmount), value.Code);
            }
        }
        /// <summary>
        /// Stored only. No FC total in this class is multiplied or divided by this rate.
        /// </summary>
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
        public virtual short NoOfOrginalCopy
        {
            get { return nooforginalcopy; }
            set { nooforginalcopy = value; }
        } 
        public virtual short NoOfCopyTaken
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
        /// Also written by the ModeOfPayment setter. Whichever of the two is assigned last sets the
        /// text.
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
        /// An auto-property with no initial list, so it is null until a caller assigns one.
        /// </summary>
        public virtual IList<MMChargesReport> MMChargesHeaderArray { get; set; }
      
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
        /// Each of these setters stores the byte, then casts it to its enum and saves the enum's
        /// ToString into the paired Name property. A byte that matches no named member does not
        /// throw: for example, if 9 is undefined the Name becomes "9". Assigning the Name property
        /// afterwards overrides this text until the byte is set again.
        /// </summary>
        public virtual byte ModeOfPayment { get { return modeofpayment; } set { modeofpayment = value; ModeofPaymentName = ((Gb4EnumDTO.ModeOfPayment)modeofpayment).ToString(); } }
        public virtual byte IsAccountPost { get { return isaccountpost; } set { isaccountpost = value; IsAccountPostName = ((Gb4EnumDTO.IsAccountPost)isaccountpost).ToString(); } }
        public virtual byte ShipmentType { get { return shipmenttype; } set { shipmenttype = value; ShipmentTypeName = ((Gb4EnumDTO.ShipmentType)shipmenttype).ToString(); } }
        public virtual byte ModeOfDelivery { get { return modeofdelivery; } set { modeofdelivery = value; ModeOfDeliveryName = ((Gb4EnumDTO.ModeOfDelivery)modeofdelivery).ToString(); } }
        public virtual byte IsCapitalUse { get { return iscapitaluse; } set { iscapitaluse = value; IsCapitalUseName = ((Gb4EnumDTO.IsCapitalUse)iscapitaluse).ToString(); } }
        /// <summary>
        /// Follows the same pattern, but the cast uses the DocumentNature enum, so NatureName holds
        /// a member name from that enum.
        /// </summary>
        public virtual byte Nature { get { return nature; } set { nature = value; NatureName = ((Gb4EnumDTO.DocumentNature)nature).ToString(); } }
        /// <summary>
        /// An auto-property with no default, so it is null until assigned.
        /// </summary>
        public virtual LotReport Lot { get; set; }
        /// <summary>
        /// A public field rather than a property, so it is not virtual. Only the Currency setter
        /// writes it, and it stays null until Currency is assigned.
        /// </summary>
        public string TotalNetValueInWords;
        /// <summary>
        /// A plain setter. DutyAmountInWords is only produced from this value when Currency is
        /// assigned afterwards.
        /// </summary>
        public virtual double DutyAmount
        {
            get { return dutyamount; }
            set { dutyamount = value; }
        }
        /// <summary>
        /// Written only by the Currency setter, from the DutyAmount value at that moment. It is
        /// null before that or when Currency is set to null.
        /// </summary>
        public string DutyAmountInWords;
        /// <summary>
        /// Unlike the other byte codes, Status has no paired Name string and is stored as a bare
        /// byte.
        /// </summary>
        public virtual byte Status
        {
            get { return status; }
            set { status = value; }
        }     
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
        /// An auto-property that starts as null, like MMChargesHeaderArray. Callers must assign a
        /// list before adding lines to it.
        /// </summary>
        public virtual IList<DutyTaxView> DutyTaxViewHeaderArray { get; set;}
    }
}
