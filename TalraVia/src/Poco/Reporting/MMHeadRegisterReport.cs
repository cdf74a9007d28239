/*
 * Holds the header values of one register document for reporting: identifiers and dates, the
 * parties, stores and people involved, amount and weight totals, transport and insurance details,
 * and audit fields. Nearly every member is a get/set pair over a private field, so the object
 * carries only what a loader assigns and computes nothing from it. The one linked path is the
 * Currency setter. It stores the currency, reads TotalNetValue, turns it into a string and passes
 * it with the currency's Code to a per-object ICommonFunctionFrameDAL, which fills
 * TotalNetValueInWords. Because of that, a loader must assign TotalNetValue before Currency.
 */
using Evrenia.AdminDAL.Poco.Reporting;

using System;
using System.Xml.Serialization;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// One header row of the materials-management register report. Apart from Currency, every
    /// member only stores and returns a value, with no checks, so it keeps whatever the loader
    /// supplies, including nulls, zero dates and totals that do not add up.
    /// </summary>
    public class MMHeadRegisterReport
    {
        /// <summary>
        /// Unset DateTime fields stay at DateTime.MinValue and unset numbers stay at zero, so a
        /// report cannot tell a missing date or amount from a real one.
        /// </summary>
        private int id;
        /// <summary>
        /// BIZTransactionType uses BIZTransactionTypeReport, while TaxTransactionType and
        /// DutyTransactionType use TransactionTypeReport, so an object of one type cannot be
        /// assigned to the other.
        /// </summary>
        private BIZTransactionTypeReport biztransactiontype;
        private OrganizationUnitReport organizationunit;
        /// <summary>
        /// PeriodId is a bare Int32 with no linked object and stays 0 until assigned; nothing
        /// checks it against DocumentDate.
        /// </summary>
        private Int32 periodid;
        /// <summary>
        /// DocumentDate and ReferenceDate are independent, so a reference date later than the
        /// document date is stored as given.
        /// </summary>
        private DateTime documentdate;
        private String documentnumber;
        private String referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// Party, PartyAgent and Transporter share the PartyReport type, and nothing stops the same
        /// party from appearing in more than one of them.
        /// </summary>
        private Evrenia.AccountsDAL.Poco.Reporting.PartyReport party;
        /// <summary>
        /// PartyBranch and PartyBranchAddress are stored separately, and setting one does not fill
        /// or check the other.
        /// </summary>
        private Evrenia.AccountsDAL.Poco.Reporting.PartyBranchReport partybranch;
        private Evrenia.FrameworkDAL.Poco.Reporting.ContactReport partycontact;
        private Evrenia.AccountsDAL.Poco.Reporting.PartyReport partyagent;
        /// <summary>
        /// Store, FromStore and ToStore are three independent StoreReport references; nothing
        /// requires FromStore and ToStore to differ or Store to match either one.
        /// </summary>
        private StoreReport store;
        private StoreReport fromstore;
        private StoreReport tostore;
        private DepartmentReport department;
        private MAllocationReport allocation;
        /// <summary>
        /// These totals are Double, so sums of fractions are not exact; 0.1 + 0.2 is not exactly
        /// 0.3 as a Double, and exact equality checks on these totals can fail.
        /// </summary>
        private Double totalquantity;
        private Double totalpacks;
        /// <summary>
        /// The item and other plus/minus totals are stored as given. TotalNetValue is not computed
        /// from them, so with basic 100, plus 18 and minus 10, the net stays whatever the loader
        /// set and does not become 108.
        /// </summary>
        private Double totalitembasicvalue;
        private Double totalitemamountplus;
        private Double totalitemamountminus;
        private Double totalotheramountplus;
        private Double totalotheramountminus;
        private Double totalnetvalue;
        /// <summary>
        /// RoundOff is kept apart from TotalNetValue and BillValue; nothing adds it into either
        /// one.
        /// </summary>
        private Double roundoff;
        private Double valuevalue;
        /// <summary>
        /// CostValue and RealisationValue use the lowercase double alias, which is the same
        /// System.Double type as the Double fields around them.
        /// </summary>
        private double costvalue;
        private double realisationvalue;
        private CurrencyReport currency;
        /// <summary>
        /// CurrencyConversion is never applied here: with TotalNetValue 1000 and CurrencyConversion
        /// 2, TotalNetValueFC keeps its own assigned value, or 0 if it was never set.
        /// </summary>
        private Double currencyconversion;
        private Double totalitembasicvaluefc;
        private Double totalitemamountplusfc;
        private Double totalitemamountminusfc;
        private Double totalotheramountplusfc;
        private Double totalotheramountminusfc;
        private Double totalnetvaluefc;
        private Double roundofffc;
        private Double valuefc;
        /// <summary>
        /// TotalNetWeight is not computed from TotalGrossWeight minus TotalTareWeight; gross 120
        /// and tare 20 do not give 100 unless the loader sets it.
        /// </summary>
        private Double totalgrossweight;
        private Double totaltareweight;
        private Double totalnetweight;
        private Int16 nooforginalcopy;
        private Int16 noofcopytaken;
        private PaymentTermReport paymentterms;
        /// <summary>
        /// Byte codes such as this one hold only 0 to 255, so a loader holding a wider integer must
        /// cast or convert it before assigning.
        /// </summary>
        private Byte modeofpayment;
        /// <summary>
        /// Each numeric code here and its *name enum field are stored independently. Nothing keeps
        /// a code and its enum in step, so a loader must fill both.
        /// </summary>
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfPayment modeofpaymentname;
        private String remarks;
        /// <summary>
        /// Incharge uses EmployeeReport, while Driver, Merchandiser, CreatedBy and ModifiedBy use
        /// UserReport, so a loader must build the matching type for each.
        /// </summary>
        private Evrenia.PayrollDAL.Poco.Reporting.EmployeeReport incharge;
        private String specialinstruction;
        private Byte isaccountpost;
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsAccountPost isaccountpostname;
        private TransactionTypeReport taxtransactiontype;
        private TransactionTypeReport dutytransactiontype;
        private Byte shipmenttype;
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ShipmentType shipmenttypename;
        private Evrenia.AccountsDAL.Poco.Reporting.PartyReport transporter;
        private Evrenia.LogisticsDAL.Poco.Reporting.VehicleReport vehicle;
        /// <summary>
        /// The three vehicle weights are independent; VehicleNetWeight is not computed from
        /// VehicleLoadWeight minus VehicleEmptyWeight.
        /// </summary>
        private Double vehicleemptyweight;
        private Double vehicleloadweight;
        private Double vehiclenetweight;
        private Evrenia.FrameworkDAL.Poco.Reporting.UserReport driver;
        private Byte modeofdelivery;
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfDelivery modeofdeliveryname;
        private String lrnumber;
        private DateTime lrdate;
        private int tripid;
        private String deliveryterms;
        private String deliveryinstructions;
        private Byte iscapitaluse;
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsCapitalUse iscapitalusename;
        private Byte nature;
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.DocumentNature naturename;
        private Evrenia.FrameworkDAL.Poco.Reporting.CountryReport country;
        private Evrenia.FrameworkDAL.Poco.Reporting.PortReport fromport;
        private Evrenia.FrameworkDAL.Poco.Reporting.PortReport toport;
        private Evrenia.FrameworkDAL.Poco.Reporting.UserReport merchandiser;
        private Evrenia.FrameworkDAL.Poco.Reporting.ParameterSetReport parameterset;
        /// <summary>
        /// DocumentChargesId, InsuranceId, TripId and ShipToAddressId are bare ints that default to
        /// 0, so an unset id cannot be told from a stored 0.
        /// </summary>
        private int documentchargesid;
        private string season;
        private Evrenia.FrameworkDAL.Poco.Reporting.UserReport createdby;
        private DateTime createdon;
        private Evrenia.FrameworkDAL.Poco.Reporting.UserReport modifiedby;
        private DateTime modifiedon;
        private Byte status;
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.Status statusname;
        /// <summary>
        /// Version is an Int16 stored as given; nothing here increments it when other members
        /// change.
        /// </summary>
        private Int16 version;
        private int insuranceid;
        private Evrenia.FrameworkDAL.Poco.Reporting.AddressReport partybranchaddress;
        private Evrenia.FrameworkDAL.Poco.Reporting.AddressReport ouaddress;
        /// <summary>
        /// MaterialReceiptStatus has no paired enum field, unlike Status, so only the raw byte is
        /// available to a report.
        /// </summary>
        private Byte materialreceiptstatus;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        private string partymaterialnumber;
        private DateTime partymaterialdate;
        private string partyaccountednumber;
        private DateTime partyaccounteddate;
        private String containerno;
        private Double billvalue;
        /// <summary>
        /// FinalBillValue and the Final* amounts sit beside BillValue and the Total* amounts with
        /// no link between them; setting one side leaves the other unchanged.
        /// </summary>
        private Double finalbillvalue;
        private Int16 amendmentslno;
        private Double finalitembasicvalue;
        private Double finalnetvalue;
        private Double finalitembasicvaluefc;
        private Double finalnetvaluefc;
        /// <summary>
        /// OrginalDocument holds an MMHeadSimpleReport, not another MMHeadRegisterReport, so the
        /// linked document carries only what that type defines.
        /// </summary>
        private MMHeadSimpleReport orginaldocument;
        private Evrenia.FrameworkDAL.Poco.Reporting.ContactReport contact;
        /// <summary>
        /// OpenName, OpenPhone and OpenMail are plain strings kept apart from Contact and
        /// PartyContact; filling one does not fill the other.
        /// </summary>
        private String openname;
        private String openphone;
        private String openmail;
        /// <summary>
        /// AdvanceAmount is a decimal while the other amounts are Double, so mixing them in
        /// arithmetic needs an explicit conversion.
        /// </summary>
        private decimal advanceamount;



        /// <summary>
        /// ShipToAddressId and ShipToAddress are not kept in step: an id of 5 with a null address,
        /// or an address with a different id of its own, is stored as given.
        /// </summary>
        private int shiptoaddressid;
        private Evrenia.FrameworkDAL.Poco.Reporting.AddressReport shiptoaddress;

        #region - Entity Properties Add For Insurance Policy for Delivery Payment type - 

        private string insurancepolicynumber;
        /// <summary>
        /// InsuranceEndDate is not checked to fall after InsuranceStartDate, and both stay at
        /// DateTime.MinValue until set.
        /// </summary>
        private DateTime insurancestartdate;
        private DateTime insuranceenddate;
        #endregion 
        /// <summary>
        /// Each party number/date pair here (material, accounted, reference) is independent, so a
        /// number with no date leaves that date at DateTime.MinValue.
        /// </summary>
        public virtual string PartyMaterialNumber { get { return partymaterialnumber; } set { partymaterialnumber = value; } }
        public virtual DateTime PartyMaterialDate { get { return partymaterialdate; } set { partymaterialdate = value; } }
        public virtual string PartyAccountedNumber { get { return partyaccountednumber; } set { partyaccountednumber = value; } }
        public virtual DateTime PartyAccountedDate { get { return partyaccounteddate; } set { partyaccounteddate = value; } }
        public virtual string ContainerNo { get { return containerno; } set { containerno = value; } }
        public virtual string PartyReferenceNumber { get { return partyreferencenumber; } set { partyreferencenumber = value; } }
        public virtual DateTime PartyReferenceDate { get { return partyreferencedate; } set { partyreferencedate = value; } }

        public virtual Byte MaterialReceiptStatus { get { return materialreceiptstatus; } set { materialreceiptstatus = value; } }

        /*Calculation Assignment: To do calculation in c#, Common function object assigning...*/
        Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
        /// <summary>
        /// Id is virtual, like nearly every property here, so a subclass can override it; it reads
        /// 0 on a new object.
        /// </summary>
        public virtual int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public virtual BIZTransactionTypeReport BIZTransactionType
        {
            get { return this.biztransactiontype; }
            set { this.biztransactiontype = value; }
        }
        public virtual OrganizationUnitReport OrganizationUnit
        {
            get { return this.organizationunit; }
            set { this.organizationunit = value; }
        }
        public virtual Int32 PeriodId
        {
            get { return this.periodid; }
            set { this.periodid = value; }
        }
        public virtual DateTime DocumentDate
        {
            get { return this.documentdate; }
            set { this.documentdate = value; }
        }
        public virtual String DocumentNumber
        {
            get { return this.documentnumber; }
            set { this.documentnumber = value; }
        }
        public virtual String ReferenceNumber
        {
            get { return this.referencenumber; }
            set { this.referencenumber = value; }
        }
        public virtual DateTime ReferenceDate
        {
            get { return this.referencedate; }
            set { this.referencedate = value; }
        }
        public virtual Evrenia.AccountsDAL.Poco.Reporting.PartyReport Party
        {
            get { return this.party; }
            set { this.party = value; }
        }
        public virtual Evrenia.AccountsDAL.Poco.Reporting.PartyBranchReport PartyBranch
        {
            get { return this.partybranch; }
            set { this.partybranch = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.ContactReport PartyContact
        {
            get { return this.partycontact; }
            set { this.partycontact = value; }
        }
        public virtual Evrenia.AccountsDAL.Poco.Reporting.PartyReport PartyAgent
        {
            get { return this.partyagent; }
            set { this.partyagent = value; }
        }
        public virtual StoreReport Store
        {
            get { return this.store; }
            set { this.store = value; }
        }
        public virtual StoreReport FromStore
        {
            get { return this.fromstore; }
            set { this.fromstore = value; }
        }
        public virtual StoreReport ToStore
        {
            get { return this.tostore; }
            set { this.tostore = value; }
        }
        public virtual DepartmentReport Department
        {
            get { return this.department; }
            set { this.department = value; }
        }
        public virtual MAllocationReport Allocation
        {
            get { return this.allocation; }
            set { this.allocation = value; }
        }
        /// <summary>
        /// TotalQuantity and TotalPacks are separate values; nothing ties the pack count to the
        /// quantity.
        /// </summary>
        public virtual Double TotalQuantity
        {
            get { return this.totalquantity; }
            set { this.totalquantity = value; }
        }
        public virtual Double TotalPacks
        {
            get { return this.totalpacks; }
            set { this.totalpacks = value; }
        }
        public virtual Double TotalItemBasicValue
        {
            get { return this.totalitembasicvalue; }
            set { this.totalitembasicvalue = value; }
        }
        public virtual Double TotalItemAmountPlus
        {
            get { return this.totalitemamountplus; }
            set { this.totalitemamountplus = value; }
        }
        public virtual Double TotalItemAmountMinus
        {
            get { return this.totalitemamountminus; }
            set { this.totalitemamountminus = value; }
        }
        public virtual Double TotalOtherAmountPlus
        {
            get { return this.totalotheramountplus; }
            set { this.totalotheramountplus = value; }
        }
        public virtual Double TotalOtherAmountMinus
        {
            get { return this.totalotheramountminus; }
            set { this.totalotheramountminus = value; }
        }
        /// <summary>
        /// Currency reads this value when it is assigned, so this must be set before Currency for
        /// the worded amount to match.
        /// </summary>
        public virtual Double TotalNetValue
        {
            // The Currency setter reads TotalNetValue through this virtual property, so a subclass
            // override of it changes the amount that is turned into words.
            get { return this.totalnetvalue; }
            set { this.totalnetvalue = value; }
        }
        /// <summary>
        /// BillValue is not derived from TotalNetValue or RoundOff, and it does not feed
        /// TotalNetValueInWords; only TotalNetValue does.
        /// </summary>
        public virtual Double BillValue
        {
            get { return this.billvalue; }
            set { this.billvalue = value; }
        }
        public virtual Double RoundOff
        {
            get { return this.roundoff; }
            set { this.roundoff = value; }
        }
        /// <summary>
        /// The backing field is named valuevalue, since the name value is taken by the setter's
        /// implicit parameter.
        /// </summary>
        public virtual Double Value
        {
            get { return this.valuevalue; }
            set { this.valuevalue = value; }
        }
        public virtual double CostValue
        {
            get { return this.costvalue; }
            set { this.costvalue = value; }
        }
        public virtual double RealisationValue
        {
            get { return this.realisationvalue; }
            set { this.realisationvalue = value; }
        }


        /// <summary>
        /// This is a public field, not a virtual property, and it is written only as a side effect
        /// of the Currency setter. A mapper or proxy that sets properties will not fill it on its
        /// own.
        /// </summary>
        public String TotalNetValueInWords;
        /// <summary>
        /// Setting this also rewrites TotalNetValueInWords. See the notes inside the setter on
        /// order and null.
        /// </summary>
        public virtual CurrencyReport Currency
        {
            // The getter returns the stored currency only; reading it does not rebuild the words.
            get
            {
                return this.currency;
            }
            // Assigning null sets TotalNetValueInWords to null without calling ChangeToWords. The
            // amount string comes from Convert.ToString(Double), which uses the current culture,
            // so 1234.5 can become "1234.5" or "1234,5". To refresh the words after a later
            // change, assign Currency again: if TotalNetValue is 500 when Currency is set and
            // later becomes 750, the words still come from "500" until Currency is reassigned.
            set
            {
                // The field is assigned before the words are built, so if ChangeToWords throws,
                // Currency has already changed while TotalNetValueInWords keeps its previous text.
                this.currency = value;
                // The words are built from TotalNetValue as it stands at the moment Currency is
                // assigned, so TotalNetValue must be set first; if it is set later, the words keep
                // the old amount (zero on a fresh object) and do not refresh.
                this.TotalNetValueInWords = value == null ? null : Common.ChangeToWords(Convert.ToString(this.TotalNetValue), value.Code);
            }
        }
        public virtual Double CurrencyConversion
        {
            get { return this.currencyconversion; }
            set { this.currencyconversion = value; }
        }
        /// <summary>
        /// Each FC total matches a plain total by name only. None is computed from its partner or
        /// from CurrencyConversion, and none feeds TotalNetValueInWords.
        /// </summary>
        public virtual Double TotalItemBasicValueFC
        {
            get { return this.totalitembasicvaluefc; }
            set { this.totalitembasicvaluefc = value; }
        }
        public virtual Double TotalItemAmountPlusFC
        {
            get { return this.totalitemamountplusfc; }
            set { this.totalitemamountplusfc = value; }
        }
        public virtual Double TotalItemAmountMinusFC
        {
            get { return this.totalitemamountminusfc; }
            set { this.totalitemamountminusfc = value; }
        }
        public virtual Double TotalOtherAmountPlusFC
        {
            get { return this.totalotheramountplusfc; }
            set { this.totalotheramountplusfc = value; }
        }
        public virtual Double TotalOtherAmountMinusFC
        {
            get { return this.totalotheramountminusfc; }
            set { this.totalotheramountminusfc = value; }
        }
        public virtual Double TotalNetValueFC
        {
            get { return this.totalnetvaluefc; }
            set { this.totalnetvaluefc = value; }
        }
        public virtual Double RoundOffFC
        {
            get { return this.roundofffc; }
            set { this.roundofffc = value; }
        }
        public virtual Double ValueFC
        {
            get { return this.valuefc; }
            set { this.valuefc = value; }
        }
        public virtual Double TotalGrossWeight
        {
            get { return this.totalgrossweight; }
            set { this.totalgrossweight = value; }
        }
        public virtual Double TotalTareWeight
        {
            get { return this.totaltareweight; }
            set { this.totaltareweight = value; }
        }
        public virtual Double TotalNetWeight
        {
            get { return this.totalnetweight; }
            set { this.totalnetweight = value; }
        }
        /// <summary>
        /// The spelling Orginal is kept in this name and in OrginalDocument, and bindings rely on
        /// it as written.
        /// </summary>
        public virtual Int16 NoOfOrginalCopy
        {
            get { return this.nooforginalcopy; }
            set { this.nooforginalcopy = value; }
        }
        /// <summary>
        /// NoOfOrginalCopy and NoOfCopyTaken are Int16 (range -32768 to 32767), and NoOfCopyTaken
        /// is not checked against NoOfOrginalCopy.
        /// </summary>
        public virtual Int16 NoOfCopyTaken
        {
            get { return this.noofcopytaken; }
            set { this.noofcopytaken = value; }
        }
        /// <summary>
        /// PaymentTerms is an object reference with no paired code, while ModeOfPayment is a raw
        /// byte with its own enum; nothing checks the two against each other.
        /// </summary>
        public virtual PaymentTermReport PaymentTerms
        {
            get { return this.paymentterms; }
            set { this.paymentterms = value; }
        }
        public virtual Byte ModeOfPayment
        {
            get { return this.modeofpayment; }
            set { this.modeofpayment = value; }
        }
        /// <summary>
        /// The casing is ModeofPaymentName, not ModeOfPaymentName, and any binding by name must
        /// match it exactly.
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfPayment ModeofPaymentName
        {
            get { return this.modeofpaymentname; }
            set { this.modeofpaymentname = value; }
        }
        public virtual String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
        public virtual Evrenia.PayrollDAL.Poco.Reporting.EmployeeReport Incharge
        {
            get { return this.incharge; }
            set { this.incharge = value; }
        }
        public virtual String SpecialInstruction
        {
            get { return this.specialinstruction; }
            set { this.specialinstruction = value; }
        }
        /// <summary>
        /// IsAccountPost is a byte, not a bool, so any value from 0 to 255 is accepted;
        /// IsAccountPostName must be set on its own.
        /// </summary>
        public virtual Byte IsAccountPost
        {
            get { return this.isaccountpost; }
            set { this.isaccountpost = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsAccountPost IsAccountPostName
        {
            get { return this.isaccountpostname; }
            set { this.isaccountpostname = value; }
        }
        public virtual TransactionTypeReport TaxTransactionType
        {
            get { return this.taxtransactiontype; }
            set { this.taxtransactiontype = value; }
        }
        public virtual TransactionTypeReport DutyTransactionType
        {
            get { return this.dutytransactiontype; }
            set { this.dutytransactiontype = value; }
        }
        public virtual Byte ShipmentType
        {
            get { return this.shipmenttype; }
            set { this.shipmenttype = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ShipmentType ShipmentTypeName
        {
            get { return this.shipmenttypename; }
            set { this.shipmenttypename = value; }
        }
        public virtual Evrenia.AccountsDAL.Poco.Reporting.PartyReport Transporter
        {
            get { return this.transporter; }
            set { this.transporter = value; }
        }
        public virtual Evrenia.LogisticsDAL.Poco.Reporting.VehicleReport Vehicle
        {
            get { return this.vehicle; }
            set { this.vehicle = value; }
        }
        public virtual Double VehicleEmptyWeight
        {
            get { return this.vehicleemptyweight; }
            set { this.vehicleemptyweight = value; }
        }
        public virtual Double VehicleLoadWeight
        {
            get { return this.vehicleloadweight; }
            set { this.vehicleloadweight = value; }
        }
        public virtual Double VehicleNetWeight
        {
            get { return this.vehiclenetweight; }
            set { this.vehiclenetweight = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.UserReport Driver
        {
            get { return this.driver; }
            set { this.driver = value; }
        }
        public virtual Byte ModeOfDelivery
        {
            get { return this.modeofdelivery; }
            set { this.modeofdelivery = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfDelivery ModeOfDeliveryName
        {
            get { return this.modeofdeliveryname; }
            set { this.modeofdeliveryname = value; }
        }
        /// <summary>
        /// LRNumber and LRDate are independent, so a number without a date leaves LRDate at
        /// DateTime.MinValue.
        /// </summary>
        public virtual String LRNumber
        {
            get { return this.lrnumber; }
            set { this.lrnumber = value; }
        }
        public virtual DateTime LRDate
        {
            get { return this.lrdate; }
            set { this.lrdate = value; }
        }
        public virtual int TripId
        {
            get { return this.tripid; }
            set { this.tripid = value; }
        }
        public virtual String DeliveryTerms
        {
            get { return this.deliveryterms; }
            set { this.deliveryterms = value; }
        }
        public virtual String DeliveryInstructions
        {
            get { return this.deliveryinstructions; }
            set { this.deliveryinstructions = value; }
        }
        /// <summary>
        /// IsCapitalUse is also a byte rather than a bool, accepts 0 to 255, and is not kept in
        /// step with IsCapitalUseName.
        /// </summary>
        public virtual Byte IsCapitalUse
        {
            get { return this.iscapitaluse; }
            set { this.iscapitaluse = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsCapitalUse IsCapitalUseName
        {
            get { return this.iscapitalusename; }
            set { this.iscapitalusename = value; }
        }
        public virtual Byte Nature
        {
            get { return this.nature; }
            set { this.nature = value; }
        }
        /// <summary>
        /// NatureName uses the DocumentNature enum, whose name does not follow the Nature stem, so
        /// a search for the enum type must use DocumentNature.
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.DocumentNature NatureName
        {
            get { return this.naturename; }
            set { this.naturename = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.CountryReport Country
        {
            get { return this.country; }
            set { this.country = value; }
        }
        /// <summary>
        /// FromPort and ToPort are independent, and neither is checked against Country.
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.PortReport FromPort
        {
            get { return this.fromport; }
            set { this.fromport = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.PortReport ToPort
        {
            get { return this.toport; }
            set { this.toport = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.UserReport Merchandiser
        {
            get { return this.merchandiser; }
            set { this.merchandiser = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.ParameterSetReport ParameterSet
        {
            get { return this.parameterset; }
            set { this.parameterset = value; }
        }
        public virtual int DocumentChargesId
        {
            get { return this.documentchargesid; }
            set { this.documentchargesid = value; }
        }
        public virtual String Season
        {
            get { return this.season; }
            set { this.season = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.UserReport CreatedBy
        {
            get { return this.createdby; }
            set { this.createdby = value; }
        }
        /// <summary>
        /// Nothing here stamps CreatedOn or ModifiedOn with the current time, or keeps ModifiedOn
        /// at or after CreatedOn; both hold whatever the loader assigns.
        /// </summary>
        public virtual DateTime CreatedOn
        {
            get { return this.createdon; }
            set { this.createdon = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.UserReport ModifiedBy
        {
            get { return this.modifiedby; }
            set { this.modifiedby = value; }
        }
        public virtual DateTime ModifiedOn
        {
            get { return this.modifiedon; }
            set { this.modifiedon = value; }
        }
        /// <summary>
        /// Status is the raw byte and StatusName must be assigned separately, as with the other
        /// code and enum pairs in this class.
        /// </summary>
        public virtual Byte Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.Status StatusName
        {
            get { return this.statusname; }
            set { this.statusname = value; }
        }
        public virtual Int16 Version
        {
            get { return this.version; }
            set { this.version = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.AddressReport PartyBranchAddress
        {
            get { return this.partybranchaddress; }
            set { this.partybranchaddress = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.AddressReport OUAddress
        {
            get { return this.ouaddress; }
            set { this.ouaddress = value; }
        }
        public virtual int InsuranceId
        {
            get { return this.insuranceid; }
            set { this.insuranceid = value; }
        }
        /// <summary>
        /// AmendmentSlNo is an Int16 stored as given; nothing here increments it or relates it to
        /// Version.
        /// </summary>
        public virtual Int16 AmendmentSlNo
        {
            get { return this.amendmentslno; }
            set { this.amendmentslno = value; }
        }
        public virtual double FinalItemBasicValue
        {
            get { return this.finalitembasicvalue; }
            set { this.finalitembasicvalue = value; }
        }
        public virtual double FinalNetValue
        {
            get { return this.finalnetvalue; }
            set { this.finalnetvalue = value; }
        }
        public virtual double FinalItemBasicValueFC
        {
            get { return this.finalitembasicvaluefc; }
            set { this.finalitembasicvaluefc = value; }
        }
        public virtual double FinalNetValueFC
        {
            get { return this.finalnetvaluefc; }
            set { this.finalnetvaluefc = value; }
        }
        public virtual double FinalBillValue
        {
            get { return this.finalbillvalue; }
            set { this.finalbillvalue = value; }
        }


        public virtual MMHeadSimpleReport OrginalDocument { get { return this.orginaldocument; } set { orginaldocument = value; } }

        /// <summary>
        /// AdvanceAmount reads 0m until set. A loader converting a Double into it with
        /// Convert.ToDecimal gets an OverflowException for magnitudes beyond decimal's range of
        /// about 7.9e28.
        /// </summary>
        public virtual decimal AdvanceAmount { get { return this.advanceamount; } set { advanceamount = value; } }

        public virtual Evrenia.FrameworkDAL.Poco.Reporting.ContactReport Contact
        {
            get { return this.contact; }
            set { this.contact = value; }
        }

        public virtual string OpenName { get { return this.openname; } set { openname = value; } }
        public virtual string OpenPhone { get { return this.openphone; } set { openphone = value; } }
        public virtual string OpenMail { get { return this.openmail; } set { openmail = value; } }

        public virtual int ShipToAddressId { get { return this.shiptoaddressid; } set { shiptoaddressid = value; } }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.AddressReport ShipToAddress
        {
            get { return this.shiptoaddress; }
            set { this.shiptoaddress = value; }
        }

        /// <summary>
        /// InsurancePolicyNumber is null until set, while the insurance dates fall back to
        /// DateTime.MinValue, so a report can show dates with no policy number.
        /// </summary>
        public virtual string InsurancePolicyNumber { get { return this.insurancepolicynumber; } set { this.insurancepolicynumber = value; } }
        public virtual DateTime InsuranceStartDate { get { return this.insurancestartdate; } set { this.insurancestartdate = value; } }
        public virtual DateTime InsuranceEndDate { get { return this.insuranceenddate; } set { this.insuranceenddate = value; } }
        /// <summary>
        /// BasicAfterDisc is not virtual, unlike its neighbours, so a proxy cannot intercept it.
        /// </summary>
        private double basicafterdisc;

        /// <summary>
        /// BasicAfterDisc is stored as given. It is not derived from TotalItemBasicValue or
        /// TotalItemAmountMinus, and none of the Final* values read it.
        /// </summary>
        public double BasicAfterDisc
        {
            get { return basicafterdisc; }
            set { basicafterdisc = value; }
        }

    }
}
