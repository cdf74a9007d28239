/*
 * Holds the header of one pending document for reporting, together with the list of its pending
 * detail lines. Most properties only store their value in a private field. A few setters also
 * write derived text: each coded byte (payment mode, account posting, shipment type, delivery
 * mode, capital use and nature) writes its enum member name into a matching Name property.
 * Currency and TotalNetValue both refresh TotalNetValueInWords through a helper that each instance
 * creates. These derived values are written only at set time, so a direct assignment to a Name
 * property or to the words field lasts only until its source is set again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Evrenia.DevadminDAL.DTO.Enum;

using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.PayrollDAL.Poco.Reporting;
using Evrenia.LogisticsDAL.Poco.Reporting;
using Evrenia.CostingDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Report row for one pending transaction document: header totals in base and foreign currency,
    /// parties, stores, transport data and its pending detail lines. Several setters fill a
    /// readable name or text alongside the raw value, so the order in which properties are assigned
    /// matters.
    /// </summary>
    public class MMHeadWithDetailPendingReport
    {
        /// <summary>
        /// Stays 0 until a loader assigns it; the class creates no identity of its own.
        /// </summary>
        private int id;
        #region Entity
        /// <summary>
        /// Every reference to another report object starts as null and is never created here, so a
        /// report must check each one before reading through it.
        /// </summary>
        private BIZTransactionTypeReport biztransactiontype;
        private OrganizationUnitReport organizationunit;
        /// <summary>
        /// Only the period's id is kept, not a period object, so showing the period needs a
        /// separate lookup.
        /// </summary>
        private int periodid;
        /// <summary>
        /// Any DateTime field that is never assigned holds DateTime.MinValue, so a report prints
        /// that earliest date rather than a blank.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        private string referencenumber;
        private DateTime referencedate;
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
        /// The totals are held as given. None is summed from MMDetailArray or checked against
        /// another total here.
        /// </summary>
        private Double totalquantity;
        private Double totalpacks;
        private Double totalitembasicvalue;
        private Double totalitemamountplus;
        private Double totalitemamountminus;
        private Double totalotheramountplus;
        private Double totalotheramountminus;
        /// <summary>
        /// With currency, this is one of the two inputs that TotalNetValueInWords is built from.
        /// </summary>
        private Double totalnetvalue;
        private Double roundoff;
        private Double valuevalue;
        /// <summary>
        /// Named valuevalue because inside a setter the word value is the incoming parameter, so a
        /// field called value would be hidden there.
        /// </summary>
        private Double costvalue;
        private Double realisationvalue;
        /// <summary>
        /// The TotalNetValue setter reads this field to decide whether to refresh the words; while
        /// it is null, that refresh is skipped.
        /// </summary>
        private CurrencyReport currency;
        /// <summary>
        /// Stored only. The FC totals below are not worked out from the base totals with this rate,
        /// so the caller supplies both sets.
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
        /// Net weight is stored as given, not computed as gross minus tare, so the three weights
        /// can disagree.
        /// </summary>
        private Double totalgrossweight;
        private Double totaltareweight;
        private Double totalnetweight;
        /// <summary>
        /// Both copy counts are Int16 and are never checked against each other here.
        /// </summary>
        private Int16 nooforginalcopy;
        private Int16 noofcopytaken;
        private PaymentTermReport paymentterms;
        /// <summary>
        /// Raw code; modeofpaymentname is written from it by the ModeOfPayment setter.
        /// </summary>
        private Byte modeofpayment;
        private String modeofpaymentname;
        private String remarks;
        private UserReport incharge;
        private String specialinstruction;
        private Byte isaccountpost;
        private String isaccountpostname;
        private TransactionTypeReport taxtransactiontype;
        private TransactionTypeReport dutytransactiontype;
        private Byte shipmenttype;
        private String shipmenttypename;
        private PartyReport transporter;
        private VehicleReport vehicle;
        /// <summary>
        /// The vehicle weights are independent fields; vehiclenetweight is not load minus empty
        /// here.
        /// </summary>
        private Double vehicleemptyweight;
        private Double vehicleloadweight;
        private Double vehiclenetweight;
        private UserReport driver;
        private Byte modeofdelivery;
        private String modeofdeliveryname;
        private String lrnumber;
        private DateTime lrdate;
        private int tripid;
        private string deliveryterms;
        private string deliveryinstructions;
        private byte iscapitaluse;
        private string iscapitalusename;
        private byte nature;
        private string naturename;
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
        private Byte status;
        /// <summary>
        /// Typed as the Status enum rather than as a string, unlike the other Name fields.
        /// </summary>
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.Status statusname;
        private Int16 version;
        #region Child Entities
        /// <summary>
        /// Null until MMDetailArray is assigned; the class never creates a list itself.
        /// </summary>
        private IList<MMDetailPendingReport> mmdetail;
        #endregion
        /// <summary>
        /// These fields come after the child entity region but are still inside the Entity region
        /// and are set like any other.
        /// </summary>
        private Double totalitemgrossvalue;
        private Double totalitemgrossvaluefc;
        private CountryReport tocountry;
        private Double documentrealisationvaluefc;
        #endregion
        /// <summary>
        /// Each instance creates its own helper, used only by the Currency setter to write the net
        /// total in words.
        /// </summary>
        ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();

        #region Simple Properties

        /// <summary>
        /// Plain store; nothing here compares ids, so two instances with the same Id remain
        /// separate objects.
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
        #region Entity Properties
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
        public virtual ContactReport PartyContact
        {
            get { return partycontact; }
            set { partycontact = value; }
        }
        public virtual PartyReport PartyAgent
        {
            get { return partyagent; }
            set { partyagent = value; }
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
        public virtual Double TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }
        public virtual Double TotalPacks
        {
            get { return totalpacks; }
            set { totalpacks = value; }
        }
        public virtual Double TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }
        public virtual Double TotalItemAmountPlus
        {
            get { return totalitemamountplus; }
            set { totalitemamountplus = value; }
        }
        public virtual Double TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }
        public virtual Double TotalOtherAmountPlus
        {
            get { return totalotheramountplus; }
            set { totalotheramountplus = value; }
        }
        public virtual Double TotalOtherAmountMinus
        {
            get { return totalotheramountminus; }
            set { totalotheramountminus = value; }
        }
        public virtual Double TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value;
            // The words are refreshed only when a currency is already set. With Currency still
            // null, this setter leaves TotalNetValueInWords as it was, and the Currency setter
            // fills it later from the stored total. Example: setting 1250.5 and then a currency
            // passes "1250.5" to the helper once. Setting the currency first passes "0", and then
            // this setter passes "1250.5", so both orders end with the same words.
            if (currency != null)
                TotalNetValueInWords = Common.ChangeToWords(Convert.ToString(totalnetvalue), currency.Code);
            }
        }
        public virtual Double RoundOff
        {
            get { return roundoff; }
            set { roundoff = value; }
        }
        /// <summary>
        /// Value
        /// </summary>
        public virtual Double Value
        {
            get { return valuevalue; }
            set { valuevalue = value; }
        }
        public virtual Double CostValue
        {
            get { return costvalue; }
            set { costvalue = value; }
        }
        public virtual Double RealisationValue
        {
            get { return realisationvalue; }
            set { realisationvalue = value; }
        }
        /// <summary>
        /// Filled when Currency is assigned, and refreshed whenever TotalNetValue is assigned while
        /// a currency is set.
        /// </summary>
        public string TotalNetValueInWords ;
        /// <summary>
        /// Assigning a currency writes the current total in words; a null Currency clears the words.
        /// </summary>
        public virtual CurrencyReport Currency
        {
            // Returns the stored object. Changing its Code afterwards does not refresh the words,
            // because only the two setters recompute them.
            get { return currency; }
            set { currency = value;
            // The total goes to the helper as a string made with the current culture, and the
            // currency code picks the wording.
            TotalNetValueInWords = value == null ? null : Common.ChangeToWords(Convert.ToString(TotalNetValue), value.Code);
            }
        }
        /// <summary>
        /// Stored only; no FC amount in this class is multiplied or divided by it.
        /// </summary>
        public virtual Double CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }
        public virtual Double TotalItemBasicValueFC
        {
            get { return totalitembasicvaluefc; }
            set { totalitembasicvaluefc = value; }
        }
        public virtual Double TotalItemAmountPlusFC
        {
            get { return totalitemamountplusfc; }
            set { totalitemamountplusfc = value; }
        }
        public virtual Double TotalItemAmountMinusFC
        {
            get { return totalitemamountminusfc; }
            set { totalitemamountminusfc = value; }
        }
        public virtual Double TotalOtherAmountPlusFC
        {
            get { return totalotheramountplusfc; }
            set { totalotheramountplusfc = value; }
        }
        public virtual Double TotalOtherAmountMinusFC
        {
            get { return totalotheramountminusfc; }
            set { totalotheramountminusfc = value; }
        }
        /// <summary>
        /// No words are produced for the foreign-currency total; only TotalNetValue feeds
        /// TotalNetValueInWords.
        /// </summary>
        public virtual Double TotalNetValueFC
        {
            get { return totalnetvaluefc; }
            set { totalnetvaluefc = value; }
        }
        public virtual Double RoundOffFC
        {
            get { return roundofffc; }
            set { roundofffc = value; }
        }
         /// <summary>
         /// Foreign-currency counterpart of Value, also stored as given.
         /// </summary>
         public virtual Double ValueFC
        {
            get { return valuefc; }
            set { valuefc = value; }
        }
        public virtual Double TotalGrossWeight
        {
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }
        public virtual Double TotalTareWeight
        {
            get { return totaltareweight; }
            set { totaltareweight = value; }
        }
        public virtual Double TotalNetWeight
        {
            get { return totalnetweight; }
            set { totalnetweight = value; }
        }
        /// <summary>
        /// Stored as given, with no check that it is zero or more.
        /// </summary>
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
        public virtual PaymentTermReport PaymentTerms
        {
            get { return paymentterms; }
            set { paymentterms = value; }
        }
        /// <summary>
        /// Setting the code also sets ModeofPaymentName. A byte with no matching enum member gives
        /// its digits as the name, for example 7 gives "7".
        /// </summary>
        public virtual Byte ModeOfPayment
        {
            get { return modeofpayment; }
            set { modeofpayment = value;
            // The byte is cast to the enum with no range check, so every value from 0 to 255 is
            // accepted and none throws.
            ModeofPaymentName = ((Gb4EnumDTO.ModeOfPayment)modeofpayment).ToString();
            }
        }
        /// <summary>
        /// Overwritten whenever ModeOfPayment is set, so a name assigned directly lasts only until
        /// the code is next set.
        /// </summary>
        public virtual String ModeofPaymentName
        {
            get { return modeofpaymentname; }
            set { modeofpaymentname = value; }
        }
        public virtual String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public virtual UserReport Incharge
        {
            get { return incharge; }
            set { incharge = value; }
        }
        public virtual String SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }
        /// <summary>
        /// Keeps IsAccountPostName in step with the code, the same way as ModeOfPayment.
        /// </summary>
        public virtual Byte IsAccountPost
        {
            get { return isaccountpost; }
            set { isaccountpost = value;
            // A loader that fills both the code and the name should set the code first; otherwise
            // the name it sets is replaced here.
            IsAccountPostName = ((Gb4EnumDTO.IsAccountPost)isaccountpost).ToString();
            }
        }
        public virtual String IsAccountPostName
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
        /// <summary>
        /// Keeps ShipmentTypeName in step with the code. Unknown values give the number as text.
        /// </summary>
        public virtual Byte ShipmentType
        {
            get { return shipmenttype; }
            set { shipmenttype = value;
            // Same cast-and-name step as ModeOfPayment; ShipmentTypeName stays null until this
            // setter runs or the name is set directly.
            ShipmentTypeName = ((Gb4EnumDTO.ShipmentType)shipmenttype).ToString();
            }
        }
        public virtual String ShipmentTypeName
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
        /// Vehicle Empty Weight
        /// </summary>
        public virtual Double VehicleEmptyWeight
        {
            get { return vehicleemptyweight; }
            set { vehicleemptyweight = value; }
        }
        /// <summary>
        /// Vehicle Loaded with Items Actual WEight
        /// </summary>
        public virtual Double VehicleLoadWeight
        {
            get { return vehicleloadweight; }
            set { vehicleloadweight = value; }
        }
        /// <summary>
        /// Stored as given and not worked out from VehicleLoadWeight and VehicleEmptyWeight here.
        /// </summary>
        public virtual Double VehicleNetWeight
        {
            get { return vehiclenetweight; }
            set { vehiclenetweight = value; }
        }
        public virtual UserReport Driver
        {
            get { return driver; }
            set { driver = value; }
        }
        /// <summary>
        /// Keeps ModeOfDeliveryName in step with the code.
        /// </summary>
        public virtual Byte ModeOfDelivery
        {
            get { return modeofdelivery; }
            set { modeofdelivery = value;
            // Writes the enum member name for the code, or its digits when no member matches.
            ModeOfDeliveryName = ((Gb4EnumDTO.ModeOfDelivery)modeofdelivery).ToString();
            }
        }
        public virtual String ModeOfDeliveryName
        {
            get { return modeofdeliveryname; }
            set { modeofdeliveryname = value; }
        }
        /// <summary>
        /// Lorry Receipt Number
        /// </summary>
        public virtual String LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }
        /// <summary>
        /// Lorry Receipt Date
        /// </summary>
        public virtual DateTime LRDate
        {
            get { return lrdate; }
            set { lrdate = value; }
        }
        /// <summary>
        /// Only the trip's id is kept, and 0 is its value when nothing is assigned.
        /// </summary>
        public virtual int TripId
        {
            get { return tripid; }
            set { tripid = value; }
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
        ///<summary>
        /// Capital Use
        /// </summary>
        public virtual byte IsCapitalUse
        {
            get { return iscapitaluse; }
            set
            {
                iscapitaluse = value;
                // Same cast-and-name step; IsCapitalUseName reflects the code only from the last
                // time this setter ran.
                IsCapitalUseName = ((Gb4EnumDTO.IsCapitalUse)iscapitaluse).ToString();
            }
        }
        ///<summary>
        /// Capital Use Name
        /// </summary>
        public virtual string IsCapitalUseName
        {
            get { return iscapitalusename; }
            set { iscapitalusename = value; }
        }
        ///<summary>
        /// Document Nature
        /// </summary>
        public virtual byte Nature
        {
            get { return nature; }
            set
            {
                nature = value;
                // Uses the DocumentNature enum, whose name differs from the property name, to
                // build NatureName.
                NatureName = ((Gb4EnumDTO.DocumentNature)nature).ToString();
            }
        }
        ///<summary>
        /// Document Nature Name
        /// </summary>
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
        /// <summary>
        /// Parameter Set
        /// </summary>
        public virtual ParameterSetReport ParameterSet
        {
            get { return parameterset; }
            set { parameterset = value; }
        }
        /// <summary>
        /// Charges Document 
        /// </summary>
        public virtual int DocumentChargesId
        {
            // Only an id is kept here, and it is 0 when unassigned.
            get { return documentchargesid; }
            set { documentchargesid = value; }
        }
        public virtual string Season
        {
            get { return season; }
            set { season = value; }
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
        /// Unlike the other coded fields, this setter does not fill StatusName, so StatusName has
        /// to be set separately and can disagree with Status.
        /// </summary>
        public virtual Byte Status
        {
            get { return status; }
            // Only the field changes, with no side effect.
            set { status = value;
            }
        }
        /// <summary>
        /// Holds the enum value itself rather than a string, so a report shows the enum member's
        /// name only when it formats the value.
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.Status StatusName
        {
            get { return statusname; }
            set { statusname = value; }
        }
        public virtual Int16 Version
        {
            // Int16, so it holds values up to 32767; nothing here increments it.
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Pending detail lines of this document. Stays null until it is assigned, so check for
        /// null before iterating.
        /// </summary>
        public virtual IList<MMDetailPendingReport> MMDetailArray
        {
            // Returns the list the caller assigned, not a copy, so changes made through either
            // reference show up in both.
            get { return mmdetail; }
            set { mmdetail = value; }
        }
        #endregion
        #region Child Collections
        #endregion
        /// <summary>
        /// Stored as given; it is not derived from TotalItemBasicValue or the item plus and minus
        /// amounts here.
        /// </summary>
        public virtual Double TotalItemGrossValue
        {
            get { return totalitemgrossvalue; }
            set { totalitemgrossvalue = value; }
        }

        public virtual Double TotalItemGrossValueFC
        {
            get { return totalitemgrossvaluefc; }
            set { totalitemgrossvaluefc = value; }
        }
        
        /// <summary>
        /// A field separate from Country, with no check that the two differ or agree.
        /// </summary>
        public virtual CountryReport ToCountry
        {
            get { return tocountry; }
            set { tocountry = value; }
        }
        /// <summary>
        /// Has no link to RealisationValue or CurrencyConversion here; both realisation values are
        /// supplied independently.
        /// </summary>
        public virtual Double DocumentRealisationValueFC
        {
            get { return documentrealisationvaluefc; }
            set { documentrealisationvaluefc = value; }
        }
    }
}
