/*
 * Holds one header row of a report together with its list of MMDetailRegisterReport detail rows.
 * It is a plain object of virtual get/set properties over private fields. Almost every property
 * stores and returns exactly what the caller supplies, so totals, weights, codes and the detail
 * list are never recomputed from one another. The only shared behaviour is in the Currency setter.
 * It reads TotalNetValue at that moment and fills the public TotalNetValueInWords field through a
 * CommonFunctionFrameDAL instance that each object creates for itself. Callers must therefore
 * assign TotalNetValue before Currency.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.LogisticsDAL.Poco.Reporting;
using Evrenia.DevadminDAL.DTO.Enum;

#region Class Claim & EndClaim

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// There is no constructor, so until a caller assigns them every reference property is null,
    /// every numeric property is 0 and every DateTime is DateTime.MinValue. Only the Common field
    /// is given a value when an instance is created.
    /// </summary>
    public class MMHeadRegisterWithDetailReport
    {
        #region Private Declaration
        private int id;
        private BIZTransactionTypeReport biztransactiontype;
        private OrganizationUnitReport organizationunit;
        /// <summary>
        /// Integer keys such as this one, documentchargesid and tripid read as 0 when never
        /// assigned, and nothing here tells that apart from a real 0.
        /// </summary>
        private int periodid;
        /// <summary>
        /// Every DateTime field, including referencedate, lrdate, createdon and modifiedon, starts
        /// at DateTime.MinValue. A reader cannot tell an unset date from that value without its own
        /// check.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        private string referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// The same report types are reused for several roles: PartyReport for party, partyagent
        /// and transporter, and StoreReport for store, fromstore and tostore. Each field keeps its
        /// own reference, so one object may be assigned to more than one of them.
        /// </summary>
        private PartyReport party;
        private PartyBranchReport partybranch;
        private ContactReport partycontact;
        private PartyReport partyagent;
        private StoreReport store;
        private StoreReport fromstore;
        private StoreReport tostore;
        private DepartmentReport department;
        private MAllocationReport allocation;
        /// <summary>
        /// These totals are binary doubles with no rounding applied here. For example 0.1 + 0.2 is
        /// stored as 0.30000000000000004. Any rounding figure is kept separately in roundoff and is
        /// not applied to the others.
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
        /// <summary>
        /// Named valuevalue because inside a property setter the identifier value already means the
        /// incoming argument. A field called value would have to be written this.value in the Value
        /// setter.
        /// </summary>
        private double valuevalue;
        private double costvalue;
        private double realisationvalue;
        /// <summary>
        /// Assigning this through the Currency property also rewrites TotalNetValueInWords. Writing
        /// the field directly from inside the class would skip that step.
        /// </summary>
        private CurrencyReport currency;
        /// <summary>
        /// Stored only. No total or FC field in this class is multiplied or divided by it.
        /// </summary>
        private double currencyconversion;
        /// <summary>
        /// Each FC-suffixed field is an independent copy of its non-FC partner. Setting
        /// TotalItemBasicValue, for instance, leaves TotalItemBasicValueFC untouched.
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
        /// The three weights are stored as given. Nothing checks that gross equals tare plus net:
        /// values 100, 10 and 80 are all accepted together.
        /// </summary>
        private double totalgrossweight;
        private double totaltareweight;
        private double totalnetweight;
        /// <summary>
        /// Short counts hold -32768 to 32767, and a caller converting a larger int into them must
        /// handle overflow before assigning.
        /// </summary>
        private short nooforginalcopy;
        private short noofcopytaken;
        private PaymentTermReport paymentterms;
        /// <summary>
        /// Each byte code, such as this one, isaccountpost, shipmenttype, modeofdelivery,
        /// iscapitaluse, nature and status, sits beside an enum-typed field. The two members of a
        /// pair are set independently, so they can disagree unless the caller fills both.
        /// </summary>
        private byte modeofpayment;
        /// <summary>
        /// Declared without an access modifier, which in a C# class means private. The enum fields
        /// and mmdetail below are private in the same way.
        /// </summary>
        Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfPayment modeofpaymentname;
        private string remarks;
        private UserReport incharge;
        private string specialinstruction;
        private byte isaccountpost;
        Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsAccountPost isaccountpostname;
        private TransactionTypeReport taxtransactiontype;
        private TransactionTypeReport dutytransactiontype;
        private byte shipmenttype;
        Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ShipmentType shipmenttypename;
        private PartyReport transporter;
        private VehicleReport vehicle;
        /// <summary>
        /// The three vehicle weights are independent like the document totals. Setting empty and
        /// load weight does not produce a net weight here.
        /// </summary>
        private double vehicleemptyweight;
        private double vehicleloadweight;
        private double vehiclenetweight;
        private UserReport driver;
        private byte modeofdelivery;
        Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfDelivery modeofdeliveryname;
        private string lrnumber;
        private DateTime lrdate;
        private int tripid;
        private string deliveryterms;
        private string deliveryinstructions;
        private byte iscapitaluse;
        Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsCapitalUse iscapitalusename;
        private byte nature;
        Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.DocumentNature naturename;
        private CountryReport country;
        private PortReport fromport;
        private PortReport toport;
        private UserReport merchandiser;
        private ParameterSetReport parameterset;
        private int documentchargesid;
        private string season;
        private UserReport createdby;
        private DateTime createdon;
        private UserReport modifiedby;
        private DateTime modifiedon;
        private byte status;
        Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.Status statusname;
        private short version;
        /// <summary>
        /// Stays null until MMDetailArray is assigned, so code reading the detail rows must test
        /// for null before enumerating.
        /// </summary>
        IList<MMDetailRegisterReport> mmdetail;
        /// <summary>
        /// A public field, not a virtual property, so it cannot be overridden and anyone can
        /// overwrite it directly. Its only automatic update is in the Currency setter, which makes
        /// it a snapshot of TotalNetValue taken when Currency was last assigned.
        /// </summary>
        public string TotalNetValueInWords;
        /// <summary>
        /// Gross value totals are stored in the same way as the earlier totals, with an FC
        /// counterpart that is set on its own.
        /// </summary>
        private double totalitemgrossvalue;
        private double totalitemgrossvaluefc;
        private CountryReport tocountry;
        private double documentrealisationvaluefc;
        /// <summary>
        /// Short like version, so the same -32768 to 32767 range applies to amendment serial
        /// numbers.
        /// </summary>
        private short amendmentslno;
        /// <summary>
        /// Created once per instance by the field initialiser, before any property can be set, so
        /// the Currency setter can always call it. Building many report rows builds as many
        /// CommonFunctionFrameDAL objects. The field is typed to the interface, but the concrete
        /// class is fixed here.
        /// </summary>
        private Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL Common = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
        #endregion

        #region Public Declaration

        #region Virtual Properties
        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id
        {
            // Like nearly every property below, this getter returns the backing field unchanged
            // and the setter stores the value with no validation.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// BIZTransactionType
        /// </summary>
        public virtual BIZTransactionTypeReport BIZTransactionType
        {
            get { return biztransactiontype; }
            set { biztransactiontype = value; }
        }

        /// <summary>
        /// OrganizationUnit
        /// </summary>
        public virtual OrganizationUnitReport OrganizationUnit
        {
            get { return organizationunit; }
            set { organizationunit = value; }
        }

        /// <summary>
        /// PeriodId
        /// </summary>
        public virtual int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        /// <summary>
        /// DocumentDate
        /// </summary>
        public virtual DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        /// <summary>
        /// DocumentNumber
        /// </summary>
        public virtual string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        /// <summary>
        /// ReferenceNumber
        /// </summary>
        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>
        /// ReferenceDate
        /// </summary>
        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        /// <summary>
        /// Party
        /// </summary>
        public virtual PartyReport Party
        {
            // Returns whatever reference was last assigned, or null. Report code reading members
            // of Party, PartyAgent or Transporter must allow for a missing party.
            get { return party; }
            set { party = value; }
        }

        /// <summary>
        /// PartyBranch
        /// </summary>
        public virtual PartyBranchReport PartyBranch
        {
            get { return partybranch; }
            set { partybranch = value; }
        }

        /// <summary>
        /// PartyContact
        /// </summary>
        public virtual ContactReport PartyContact
        {
            get { return partycontact; }
            set { partycontact = value; }
        }

        /// <summary>
        /// PartyAgent
        /// </summary>
        public virtual PartyReport PartyAgent
        {
            get { return partyagent; }
            set { partyagent = value; }
        }

        /// <summary>
        /// Store
        /// </summary>
        public virtual StoreReport Store
        {
            get { return store; }
            set { store = value; }
        }

        /// <summary>
        /// FromStore
        /// </summary>
        public virtual StoreReport FromStore
        {
            get { return fromstore; }
            set { fromstore = value; }
        }

        /// <summary>
        /// ToStore
        /// </summary>
        public virtual StoreReport ToStore
        {
            get { return tostore; }
            set { tostore = value; }
        }

        /// <summary>
        /// Department
        /// </summary>
        public virtual DepartmentReport Department
        {
            get { return department; }
            set { department = value; }
        }

        /// <summary>
        /// Allocation
        /// </summary>
        public virtual MAllocationReport Allocation
        {
            get { return allocation; }
            set { allocation = value; }
        }

        /// <summary>
        /// TotalQuantity
        /// </summary>
        public virtual double TotalQuantity
        {
            // Not derived from MMDetailArray. A caller that changes the detail rows must update
            // this and the other totals itself.
            get { return totalquantity; }
            set { totalquantity = value; }
        }

        /// <summary>
        /// TotalPacks
        /// </summary>
        public virtual double TotalPacks
        {
            get { return totalpacks; }
            set { totalpacks = value; }
        }

        /// <summary>
        /// TotalItemBasicValue
        /// </summary>
        public virtual double TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }

        /// <summary>
        /// TotalItemAmountPlus
        /// </summary>
        public virtual double TotalItemAmountPlus
        {
            get { return totalitemamountplus; }
            set { totalitemamountplus = value; }
        }

        /// <summary>
        /// TotalItemAmountMinus
        /// </summary>
        public virtual double TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }

        /// <summary>
        /// TotalOtherAmountPlus
        /// </summary>
        public virtual double TotalOtherAmountPlus
        {
            get { return totalotheramountplus; }
            set { totalotheramountplus = value; }
        }

        /// <summary>
        /// TotalOtherAmountMinus
        /// </summary>
        public virtual double TotalOtherAmountMinus
        {
            get { return totalotheramountminus; }
            set { totalotheramountminus = value; }
        }

        /// <summary>
        /// TotalNetValue
        /// </summary>
        public virtual double TotalNetValue
        {
            // Assigning a new net value after Currency has been set does not refresh
            // TotalNetValueInWords. Set this first, or set Currency again afterwards.
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }

        /// <summary>
        /// RoundOff
        /// </summary>
        public virtual double RoundOff
        {
            get { return roundoff; }
            // RoundOff is kept apart from TotalNetValue. Neither setter adds one to the other, and
            // the words text is built from TotalNetValue alone.
            set { roundoff = value; }
        }

        /// <summary>
        /// Value
        /// </summary>
        public virtual double Value
        {
            // Reads and writes the valuevalue field. The odd field name only avoids clashing with
            // the setter's implicit value argument.
            get { return valuevalue; }
            set { valuevalue = value; }
        }

        /// <summary>
        /// CostValue
        /// </summary>
        public virtual double CostValue
        {
            get { return costvalue; }
            set { costvalue = value; }
        }

        /// <summary>
        /// RealisationValue
        /// </summary>
        public virtual double RealisationValue
        {
            get { return realisationvalue; }
            set { realisationvalue = value; }
        }

        /// <summary>
        /// Currency
        /// </summary>
        public virtual CurrencyReport Currency
        {
            get { return currency; }
            // Stores the currency first, then derives the words text from the current
            // TotalNetValue.
            set { currency = value;
                // A null currency clears the words to null without calling Common, which avoids
                // reading Code from a null reference. Otherwise TotalNetValue goes through
                // Convert.ToString, which uses the current culture, and is passed with value.Code
                // to ChangeToWords. If TotalNetValue is still its default 0 at this point,
                // ChangeToWords receives "0". Under a culture with a comma decimal separator,
                // 1234.5 is passed as "1234,5".
                TotalNetValueInWords = value == null ? null : Common.ChangeToWords(Convert.ToString(TotalNetValue), value.Code);
            } 
        }

        /// <summary>
        /// CurrencyConversion
        /// </summary>
        public virtual double CurrencyConversion
        {
            // Stored for display only. Setting it does not recalculate any FC total or the words
            // text.
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }

        /// <summary>
        /// TotalItemBasicValueFC
        /// </summary>
        public virtual double TotalItemBasicValueFC
        {
            get { return totalitembasicvaluefc; }
            set { totalitembasicvaluefc = value; }
        }

        /// <summary>
        /// TotalItemAmountPlusFC
        /// </summary>
        public virtual double TotalItemAmountPlusFC
        {
            get { return totalitemamountplusfc; }
            set { totalitemamountplusfc = value; }
        }

        /// <summary>
        /// TotalItemAmountMinusFC
        /// </summary>
        public virtual double TotalItemAmountMinusFC
        {
            get { return totalitemamountminusfc; }
            set { totalitemamountminusfc = value; }
        }

        /// <summary>
        /// TotalOtherAmountPlusFC
        /// </summary>
        public virtual double TotalOtherAmountPlusFC
        {
            get { return totalotheramountplusfc; }
            set { totalotheramountplusfc = value; }
        }

        /// <summary>
        /// TotalOtherAmountMinusFC
        /// </summary>
        public virtual double TotalOtherAmountMinusFC
        {
            get { return totalotheramountminusfc; }
            set { totalotheramountminusfc = value; }
        }

        /// <summary>
        /// TotalNetValueFC
        /// </summary>
        public virtual double TotalNetValueFC
        {
            // Independent of TotalNetValue and not used by the Currency setter. Only the non-FC
            // net value feeds TotalNetValueInWords.
            get { return totalnetvaluefc; }
            set { totalnetvaluefc = value; }
        }

        /// <summary>
        /// RoundOffFC
        /// </summary>
        public virtual double RoundOffFC
        {
            get { return roundofffc; }
            set { roundofffc = value; }
        }

        /// <summary>
        /// ValueFC
        /// </summary>
        public virtual double ValueFC
        {
            get { return valuefc; }
            set { valuefc = value; }
        }

        /// <summary>
        /// TotalGrossWeight
        /// </summary>
        public virtual double TotalGrossWeight
        {
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }

        /// <summary>
        /// TotalTareWeight
        /// </summary>
        public virtual double TotalTareWeight
        {
            get { return totaltareweight; }
            set { totaltareweight = value; }
        }

        /// <summary>
        /// TotalNetWeight
        /// </summary>
        public virtual double TotalNetWeight
        {
            get { return totalnetweight; }
            // A stored figure. It is not computed from TotalGrossWeight and TotalTareWeight.
            set { totalnetweight = value; }
        }
        
        /// <summary>
        /// NoOfOrginalCopy
        /// </summary>
        public virtual short NoOfOrginalCopy
        {
            get { return nooforginalcopy; }
            set { nooforginalcopy = value; }
        }

        /// <summary>
        /// NoOfCopyTaken
        /// </summary>
        public virtual short NoOfCopyTaken
        {
            get { return noofcopytaken; }
            set { noofcopytaken = value; }
        }

        /// <summary>
        /// PaymentTerms
        /// </summary>
        public virtual PaymentTermReport PaymentTerms
        {
            get { return paymentterms; }
            set { paymentterms = value; }
        }

        /// <summary>
        /// ModeOfPayment
        /// </summary>
        public virtual byte ModeOfPayment
        {
            // Changing this byte code leaves ModeofPaymentName as it was. The two are separate
            // fields that callers keep in step.
            get { return modeofpayment; }
            set { modeofpayment = value; }
        }

        /// <summary>
        /// ModeofPaymentName
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfPayment ModeofPaymentName
        {
            // Note the lower-case "of" in ModeofPaymentName, unlike ModeOfPayment and
            // ModeOfDeliveryName. Binding or reflection code must use this exact spelling.
            get { return modeofpaymentname; }
            set { modeofpaymentname = value; }
        }

        /// <summary>
        /// Remarks
        /// </summary>
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// Incharge
        /// </summary>
        public virtual UserReport Incharge
        {
            get { return incharge; }
            set { incharge = value; }
        }

        /// <summary>
        /// SpecialInstruction
        /// </summary>
        public virtual string SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }

        /// <summary>
        /// IsAccountPost
        /// </summary>
        public virtual byte IsAccountPost
        {
            get { return isaccountpost; }
            // Same pairing rule as ModeOfPayment: IsAccountPostName is not updated when this byte
            // changes.
            set { isaccountpost = value; }
        }

        /// <summary>
        /// IsAccountPostName
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsAccountPost IsAccountPostName
        {
            get { return isaccountpostname; }
            set { isaccountpostname = value; }
        }

        /// <summary>
        /// TaxTransactionType
        /// </summary>
        public virtual TransactionTypeReport TaxTransactionType
        {
            get { return taxtransactiontype; }
            set { taxtransactiontype = value; }
        }

        /// <summary>
        /// DutyTransactionType
        /// </summary>
        public virtual TransactionTypeReport DutyTransactionType
        {
            get { return dutytransactiontype; }
            set { dutytransactiontype = value; }
        }

        /// <summary>
        /// ShipmentType
        /// </summary>
        public virtual byte ShipmentType
        {
            get { return shipmenttype; }
            // ShipmentTypeName is a separate enum field and is not set from this byte.
            set { shipmenttype = value; }
        }

        /// <summary>
        /// ShipmentTypeName
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ShipmentType ShipmentTypeName
        {
            get { return shipmenttypename; }
            set { shipmenttypename = value; }
        }

        /// <summary>
        /// Transporter
        /// </summary>
        public virtual PartyReport Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }

        /// <summary>
        /// Vehicle
        /// </summary>
        public virtual VehicleReport Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }

        /// <summary>
        /// VehicleEmptyWeight
        /// </summary>
        public virtual double VehicleEmptyWeight
        {
            get { return vehicleemptyweight; }
            set { vehicleemptyweight = value; }
        }

        /// <summary>
        /// VehicleLoadWeight
        /// </summary>
        public virtual double VehicleLoadWeight
        {
            get { return vehicleloadweight; }
            set { vehicleloadweight = value; }
        }

        /// <summary>
        /// VehicleNetWeight
        /// </summary>
        public virtual double VehicleNetWeight
        {
            // Stored as given. VehicleLoadWeight minus VehicleEmptyWeight is not worked out here,
            // so 5000 and 2000 can sit beside any net figure.
            get { return vehiclenetweight; }
            set { vehiclenetweight = value; }
        }

        /// <summary>
        /// Driver
        /// </summary>
        public virtual UserReport Driver
        {
            get { return driver; }
            set { driver = value; }
        }

        /// <summary>
        /// ModeOfDelivery
        /// </summary>
        public virtual byte ModeOfDelivery
        {
            get { return modeofdelivery; }
            // ModeOfDeliveryName does not follow this byte automatically.
            set { modeofdelivery = value; }
        }

        /// <summary>
        /// ModeOfDeliveryName
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfDelivery ModeOfDeliveryName
        {
            get { return modeofdeliveryname; }
            set { modeofdeliveryname = value; }
        }

        /// <summary>
        /// LRNumber
        /// </summary>
        public virtual string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }

        /// <summary>
        /// LRDate
        /// </summary>
        public virtual DateTime LRDate
        {
            get { return lrdate; }
            // Returns DateTime.MinValue when no LR date was assigned.
            set { lrdate = value; }
        }

        /// <summary>
        /// TripId
        /// </summary>
        public virtual int TripId
        {
            get { return tripid; }
            set { tripid = value; }
        }

        /// <summary>
        /// DeliveryTerms
        /// </summary>
        public virtual string DeliveryTerms
        {
            get { return deliveryterms; }
            set { deliveryterms = value; }
        }

        /// <summary>
        /// DeliveryInstructions
        /// </summary>
        public virtual string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }

        /// <summary>
        /// IsCapitalUse
        /// </summary>
        public virtual byte IsCapitalUse
        {
            get { return iscapitaluse; }
            // Paired with IsCapitalUseName. Each must be set on its own.
            set { iscapitaluse = value; }
        }

        /// <summary>
        /// IsCapitalUseName
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsCapitalUse IsCapitalUseName
        {
            get { return iscapitalusename; }
            set { iscapitalusename = value; }
        }

        /// <summary>
        /// Nature
        /// </summary>
        public virtual byte Nature
        {
            get { return nature; }
            // NatureName is of type DocumentNature and is stored separately from this byte.
            set { nature = value; }
        }

        /// <summary>
        /// NatureName
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.DocumentNature NatureName
        {
            get { return naturename; }
            set { naturename = value; }
        }

        /// <summary>
        /// Country
        /// </summary>
        public virtual CountryReport Country
        {
            get { return country; }
            set { country = value; }
        }

        /// <summary>
        /// FromPort
        /// </summary>
        public virtual PortReport FromPort
        {
            get { return fromport; }
            set { fromport = value; }
        }

        /// <summary>
        /// ToPort
        /// </summary>
        public virtual PortReport ToPort
        {
            get { return toport; }
            set { toport = value; }
        }

        /// <summary>
        /// Merchandiser
        /// </summary>
        public virtual UserReport Merchandiser
        {
            get { return merchandiser; }
            set { merchandiser = value; }
        }

        /// <summary>
        /// ParameterSet
        /// </summary>
        public virtual ParameterSetReport ParameterSet
        {
            get { return parameterset; }
            set { parameterset = value; }
        }

        /// <summary>
        /// DocumentChargesId
        /// </summary>
        public virtual int DocumentChargesId
        {
            get { return documentchargesid; }
            set { documentchargesid = value; }
        }

        /// <summary>
        /// Season
        /// </summary>
        public virtual string Season
        {
            get { return season; }
            set { season = value; }
        }

        /// <summary>
        /// CreatedBy
        /// </summary>
        public virtual UserReport CreatedBy
        {
            get { return createdby; }
            set { createdby = value; }
        }

        /// <summary>
        /// CreatedOn
        /// </summary>
        public virtual DateTime CreatedOn
        {
            // Like every DateTime here, it reads DateTime.MinValue until assigned, which report
            // output may show as the year 1.
            get { return createdon; }
            set { createdon = value; }
        }

        /// <summary>
        /// ModifiedBy
        /// </summary>
        public virtual UserReport ModifiedBy
        {
            get { return modifiedby; }
            set { modifiedby = value; }
        }

        /// <summary>
        /// ModifiedOn
        /// </summary>
        public virtual DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }
        
        /// <summary>
        /// Status
        /// </summary>
        public virtual byte Status
        {
            get { return status; }
            // StatusName is not derived from this byte, so a caller setting one should set the
            // other.
            set { status = value; }
        }

        /// <summary>
        /// StatusName
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.Status StatusName
        {
            get { return statusname; }
            set { statusname = value; }
        }

        /// <summary>
        /// Version
        /// </summary>
        public virtual short Version
        {
            get { return version; }
            // Short, so it holds up to 32767. The class does not increment it when other
            // properties change.
            set { version = value; }
        }

        /// <summary>
        /// MMDetailArray
        /// </summary>
        public virtual IList<MMDetailRegisterReport> MMDetailArray
        {
            // The setter keeps the list reference it is given. Rows later added to or removed from
            // that list by the caller are visible through this property, and the header totals are
            // not updated to match.
            get { return mmdetail; }
            set { mmdetail = value; }
        }

        /// <summary>
        /// TotalItemGrossValue
        /// </summary>
        public virtual double TotalItemGrossValue
        {
            // Gross value and its FC counterpart are stored without being tied to
            // TotalItemBasicValue or to the detail rows.
            get { return totalitemgrossvalue; }
            set { totalitemgrossvalue = value; }
        }

        /// <summary>
        /// TotalItemGrossValueFC
        /// </summary>
        public virtual double TotalItemGrossValueFC
        {
            get { return totalitemgrossvaluefc; }
            set { totalitemgrossvaluefc = value; }
        }

        /// <summary>
        /// ToCountry
        /// </summary>
        public virtual CountryReport ToCountry
        {
            get { return tocountry; }
            // Kept separately from Country. The two may refer to the same CountryReport object or
            // to different ones.
            set { tocountry = value; }
        }

        /// <summary>
        /// DocumentRealisationValueFC
        /// </summary>
        public virtual double DocumentRealisationValueFC
        {
            get { return documentrealisationvaluefc; }
            // An FC value with no non-FC partner in this class. It is stored as given, with no
            // link to RealisationValue or CurrencyConversion.
            set { documentrealisationvaluefc = value; }
        }

        /// <summary>
        /// AmendmentSlNo
        /// </summary>
        public virtual short AmendmentSlNo
        {
            get { return amendmentslno; }
            // Read and written like Version, within the same short range, and not changed by any
            // other property.
            set { amendmentslno = value; }
        }
        #endregion
        #endregion
    }
}
#endregion
