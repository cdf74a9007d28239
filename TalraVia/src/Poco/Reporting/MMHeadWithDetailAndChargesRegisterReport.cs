/*
 * Holds one register-report row: a document header with its parties, stores, totals in local and
 * foreign currency, weights, transport and audit fields, plus its line items in MMDetailArray and
 * its charge headers in MMChargesHeaderArray. Almost every property simply reads or writes its
 * private field. Six byte-coded setters (ModeOfPayment, IsAccountPost, ShipmentType,
 * ModeOfDelivery, IsCapitalUse and Nature) also cast the byte to a Gb4EnumDTO enum and store its
 * ToString text in a paired name property. The Currency setter is the only member that calls out:
 * it passes TotalNetValue and the currency code to CommonFunctionFrameDAL.ChangeToWords and stores
 * the result in the public field TotalNetValueInWords. Because of that, TotalNetValue has to be
 * assigned before Currency for the words to match the figure.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.LogisticsDAL.Poco.Reporting;
using Evrenia.DevadminDAL.DTO.Enum;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Register report row for one document with its line items and charges. Several setters also
    /// fill a readable companion property, so the order in which fields are assigned matters to
    /// what ends up on the report.
    /// </summary>
    public class MMHeadWithDetailAndChargesRegisterReport
    {
        #region Variables
        /// <summary>
        /// Document key; the class declares no constructor, so it stays 0 until a caller assigns
        /// it.
        /// </summary>
        private int id;
        private BIZTransactionTypeReport biztransactiontype;
        private OrganizationUnitReport organizationunit;
        /// <summary>
        /// Plain integer key, unlike most neighbouring fields, which hold report objects; it is 0
        /// until set.
        /// </summary>
        private int periodid;
        /// <summary>
        /// A DateTime that is never assigned stays at DateTime.MinValue, so an unset document date
        /// shows as 01/01/0001 rather than as a blank.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        private string referencenumber;
        /// <summary>
        /// Same default as documentdate: MinValue when no reference date is supplied.
        /// </summary>
        private DateTime referencedate;
        /// <summary>
        /// Reference-typed fields such as this party start as null, so report code that reads their
        /// members needs the object to have been assigned.
        /// </summary>
        private PartyReport party;
        private PartyBranchReport partybranch;
        private ContactReport partycontact;
        private PartyReport partyagent;
        private StoreReport store;
        /// <summary>
        /// fromstore and tostore are separate from store; nothing here makes them depend on each
        /// other or on store.
        /// </summary>
        private StoreReport fromstore;
        private StoreReport tostore;
        private DepartmentReport department;
        private MAllocationReport allocation;
        /// <summary>
        /// Stored as double, so totals built from fractions can carry binary rounding; for example
        /// 0.1 plus 0.2 is held as 0.30000000000000004.
        /// </summary>
        private double totalquantity;
        private double totalpacks;
        private double totalitembasicvalue;
        private double totalitemamountplus;
        private double totalitemamountminus;
        private double totalotheramountplus;
        private double totalotheramountminus;
        /// <summary>
        /// The Currency setter reads this field, through TotalNetValue, to build
        /// TotalNetValueInWords.
        /// </summary>
        private double totalnetvalue;
        /// <summary>
        /// Round-off is kept apart from totalnetvalue; no member here adds or subtracts it from the
        /// net total.
        /// </summary>
        private double roundoff;
        private double valuevalue;
        private double costvalue;
        private double realisationvalue;
        private CurrencyReport currency;
        /// <summary>
        /// Only stored; no member here multiplies or divides by it.
        /// </summary>
        private double currencyconversion;
        /// <summary>
        /// The FC fields from here on mirror the local-currency totals above, and each one is
        /// filled on its own by whoever builds the row.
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
        /// Gross, tare and net weights are independent fields; nothing checks that net equals gross
        /// minus tare, so 100 gross and 20 tare need not come with 80 net.
        /// </summary>
        private double totalgrossweight;
        private double totaltareweight;
        private double totalnetweight;
        /// <summary>
        /// Counts are shorts, so the largest value they can hold is 32767.
        /// </summary>
        private short nooforginalcopy;
        private short noofcopytaken;
        private PaymentTermReport paymentterms;
        /// <summary>
        /// Each byte code in this class is paired with a name field that its setter writes; a byte
        /// allows codes 0 to 255.
        /// </summary>
        private byte modeofpayment;
        private string modeofpaymentname;
        private string remarks;
        private UserReport incharge;
        private string specialinstruction;
        private byte isaccountpost;
        private string isaccountpostname;
        private TransactionTypeReport taxtransactiontype;
        private TransactionTypeReport dutytransactiontype;
        private byte shipmenttype;
        private string shipmenttypename;
        private PartyReport transporter;
        private VehicleReport vehicle;
        /// <summary>
        /// Like the item weights, the three vehicle weights are stored independently and are not
        /// derived from one another.
        /// </summary>
        private double vehicleemptyweight;
        private double vehicleloadweight;
        private double vehiclenetweight;
        private UserReport driver;
        private byte modeofdelivery;
        private string modeofdeliveryname;
        private string lrnumber;
        /// <summary>
        /// MinValue when no lorry-receipt date is assigned, like the other dates.
        /// </summary>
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
        /// <summary>
        /// Unlike the other coded bytes, this one has a separate typed counterpart, statusname,
        /// which is not written by its setter.
        /// </summary>
        private byte status;
        /// <summary>
        /// Holds an enum value rather than a string; left unassigned it is the enum's zero value.
        /// </summary>
        private Gb4EnumDTO.Status statusname;
        private short version;
        /// <summary>
        /// Both collection fields start as null; code that loops over them needs a null check or an
        /// assigned list.
        /// </summary>
        private IList<MMDetailReport> mmdetail;
        private IList<MMChargesReport> mmchargesheader;
        /// <summary>
        /// A public field, not a property, so it is not virtual like the members below. The
        /// Currency setter writes it, and it stays null until Currency is given a non-null value or
        /// a caller sets it directly.
        /// </summary>
        public string TotalNetValueInWords;
        /// <summary>
        /// Gross totals sit after the collections in the field list but follow the same plain
        /// pattern as the other totals.
        /// </summary>
        private double totalitemgrossvalue;
        private double totalitemgrossvaluefc;
        private CountryReport tocountry;
        /// <summary>
        /// Has no local-currency twin among these fields apart from realisationvalue; the two are
        /// set separately.
        /// </summary>
        private double documentrealisationvaluefc;
        #endregion

        #region Virtual Variables
        /// <summary>
        /// Helper used only by the Currency setter to turn the net total into words; one instance
        /// is created per report row.
        /// </summary>
        ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
        #endregion

        #region Virtual Properties
        /// <summary>
        /// All scalar members are plain pass-through properties; virtual so a mapping layer can
        /// proxy them.
        /// </summary>
        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public virtual BIZTransactionTypeReport BIZTransactionType
        {
            get
            {
                return biztransactiontype;
            }
            set
            {
                biztransactiontype = value;
            }
        }
        public virtual OrganizationUnitReport OrganizationUnit
        {
            get
            {
                return organizationunit;
            }
            set
            {
                organizationunit = value;
            }
        }
        public virtual int PeriodId
        {
            get
            {
                return periodid;
            }
            set
            {
                periodid = value;
            }
        }
        public virtual DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                documentdate = value;
            }
        }
        public virtual string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }
        public virtual string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }
        public virtual DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }
        public virtual PartyReport Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }
        public virtual PartyBranchReport PartyBranch
        {
            get
            {
                return partybranch;
            }
            set
            {
                partybranch = value;
            }
        }
        public virtual ContactReport PartyContact
        {
            get
            {
                return partycontact;
            }
            set
            {
                partycontact = value;
            }
        }
        public virtual PartyReport PartyAgent
        {
            get
            {
                return partyagent;
            }
            set
            {
                partyagent = value;
            }
        }
        public virtual StoreReport Store
        {
            get
            {
                return store;
            }
            set
            {
                store = value;
            }
        }
        public virtual StoreReport FromStore
        {
            get
            {
                return fromstore;
            }
            set
            {
                fromstore = value;
            }
        }
        public virtual StoreReport ToStore
        {
            get
            {
                return tostore;
            }
            set
            {
                tostore = value;
            }
        }
        public virtual DepartmentReport Department
        {
            get
            {
                return department;
            }
            set
            {
                department = value;
            }
        }
        public virtual MAllocationReport Allocation
        {
            get
            {
                return allocation;
            }
            set
            {
                allocation = value;
            }
        }
        public virtual double TotalQuantity
        {
            get
            {
                return totalquantity;
            }
            set
            {
                totalquantity = value;
            }
        }
        public virtual double TotalPacks
        {
            get
            {
                return totalpacks;
            }
            set
            {
                totalpacks = value;
            }
        }
        public virtual double TotalItemBasicValue
        {
            get
            {
                return totalitembasicvalue;
            }
            set
            {
                totalitembasicvalue = value;
            }
        }
        public virtual double TotalItemAmountPlus
        {
            get
            {
                return totalitemamountplus;
            }
            set
            {
                totalitemamountplus = value;
            }
        }
        public virtual double TotalItemAmountMinus
        {
            get
            {
                return totalitemamountminus;
            }
            set
            {
                totalitemamountminus = value;
            }
        }
        public virtual double TotalOtherAmountPlus
        {
            get
            {
                return totalotheramountplus;
            }
            set
            {
                totalotheramountplus = value;
            }
        }
        public virtual double TotalOtherAmountMinus
        {
            get
            {
                return totalotheramountminus;
            }
            set
            {
                totalotheramountminus = value;
            }
        }
        /// <summary>
        /// TotalNetValueInWords is computed from this value only when Currency is set, so assign
        /// this before Currency, otherwise the words describe whatever total was held at that
        /// moment, zero on a fresh row.
        /// </summary>
        public virtual double TotalNetValue
        {
            get
            {
                return totalnetvalue;
            }
            set
            {
                // Changing the total after Currency is set does not refresh the words. For
                // example, setting a total of 500, then Currency, then a total of 750 leaves words
                // for 500 until Currency is assigned again.
                totalnetvalue = value;
            }
        }
        public virtual double RoundOff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
            }
        }
        /// <summary>
        /// Backed by a field named valuevalue because "value" is the setter's implicit parameter
        /// name.
        /// </summary>
        public virtual double Value
        {
            get
            {
                return valuevalue;
            }
            set
            {
                // The field name avoids a clash with the contextual keyword value; the property
                // itself is named Value.
                valuevalue = value;
            }
        }
        public virtual double CostValue
        {
            get
            {
                return costvalue;
            }
            set
            {
                // Cost and realisation values are stored as given; nothing here relates either one
                // to the totals.
                costvalue = value;
            }
        }
        public virtual double RealisationValue
        {
            get
            {
                return realisationvalue;
            }
            set
            {
                realisationvalue = value;
            }
        }
        /// <summary>
        /// Setting the currency also recomputes TotalNetValueInWords from the current TotalNetValue
        /// and the currency's Code.
        /// </summary>
        public virtual CurrencyReport Currency
        {
            get
            {
                return currency;
            }
            set
            {
                // The field is replaced before the null check, so assigning null clears the
                // currency while the earlier words stay as they were.
                currency = value;
                // When no currency is assigned the words are left as they were.
                // Convert.ToString on a double uses the current culture, so the decimal separator
                // passed in can vary by machine culture; for example 1250.5 may pass as "1250,5".
                if (value != null)
                    TotalNetValueInWords = Common.ChangeToWords(Convert.ToString(TotalNetValue), value.Code);
            }
        }
        /// <summary>
        /// Rate between the foreign currency and local currency; the FC totals below are kept
        /// separately and are not recalculated from it here.
        /// </summary>
        public virtual double CurrencyConversion
        {
            get
            {
                return currencyconversion;
            }
            set
            {
                // A new rate does not change any FC total or the words; it is stored only.
                currencyconversion = value;
            }
        }
        public virtual double TotalItemBasicValueFC
        {
            get
            {
                return totalitembasicvaluefc;
            }
            set
            {
                totalitembasicvaluefc = value;
            }
        }
        public virtual double TotalItemAmountPlusFC
        {
            get
            {
                return totalitemamountplusfc;
            }
            set
            {
                totalitemamountplusfc = value;
            }
        }
        public virtual double TotalItemAmountMinusFC
        {
            get
            {
                return totalitemamountminusfc;
            }
            set
            {
                totalitemamountminusfc = value;
            }
        }
        public virtual double TotalOtherAmountPlusFC
        {
            get
            {
                return totalotheramountplusfc;
            }
            set
            {
                totalotheramountplusfc = value;
            }
        }
        public virtual double TotalOtherAmountMinusFC
        {
            get
            {
                return totalotheramountminusfc;
            }
            set
            {
                totalotheramountminusfc = value;
            }
        }
        /// <summary>
        /// Net total in foreign currency; the amount in words is built from TotalNetValue, not from
        /// this.
        /// </summary>
        public virtual double TotalNetValueFC
        {
            get
            {
                return totalnetvaluefc;
            }
            set
            {
                // Setting this does not touch TotalNetValueInWords, which is built from the
                // local-currency TotalNetValue.
                totalnetvaluefc = value;
            }
        }
        public virtual double RoundOffFC
        {
            get
            {
                return roundofffc;
            }
            set
            {
                roundofffc = value;
            }
        }
        public virtual double ValueFC
        {
            get
            {
                return valuefc;
            }
            set
            {
                // Foreign-currency counterpart of Value, stored without conversion.
                valuefc = value;
            }
        }
        public virtual double TotalGrossWeight
        {
            get
            {
                return totalgrossweight;
            }
            set
            {
                totalgrossweight = value;
            }
        }
        public virtual double TotalTareWeight
        {
            get
            {
                return totaltareweight;
            }
            set
            {
                totaltareweight = value;
            }
        }
        public virtual double TotalNetWeight
        {
            get
            {
                return totalnetweight;
            }
            set
            {
                // Stored as given, not computed from TotalGrossWeight minus TotalTareWeight.
                totalnetweight = value;
            }
        }
        public virtual short NoOfOrginalCopy
        {
            get
            {
                return nooforginalcopy;
            }
            set
            {
                nooforginalcopy = value;
            }
        }
        public virtual short NoOfCopyTaken
        {
            get
            {
                return noofcopytaken;
            }
            set
            {
                noofcopytaken = value;
            }
        }
        public virtual PaymentTermReport PaymentTerms
        {
            get
            {
                return paymentterms;
            }
            set
            {
                paymentterms = value;
            }
        }
        /// <summary>
        /// Stored as a byte code; the setter also fills ModeofPaymentName with the enum member
        /// name.
        /// </summary>
        public virtual byte ModeOfPayment
        {
            get
            {
                return modeofpayment;
            }
            set
            {
                // The code is stored first and the name is then derived from the stored field, so
                // right after this setter runs the code and the name agree.
                modeofpayment = value;
                // Casting a byte to an enum never throws; a code with no matching member gives its
                // digits, so 7 becomes "7".
                ModeofPaymentName = ((Gb4EnumDTO.ModeOfPayment)modeofpayment).ToString();
            }
        }
        /// <summary>
        /// Normally written by the ModeOfPayment setter; assigning it directly is overwritten the
        /// next time ModeOfPayment is set.
        /// </summary>
        public virtual string ModeofPaymentName
        {
            get
            {
                return modeofpaymentname;
            }
            set
            {
                // A direct assignment here is kept until ModeOfPayment is set again, which
                // overwrites it with the enum text.
                modeofpaymentname = value;
            }
        }
        public virtual string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }
        public virtual UserReport Incharge
        {
            get
            {
                return incharge;
            }
            set
            {
                incharge = value;
            }
        }
        public virtual string SpecialInstruction
        {
            get
            {
                return specialinstruction;
            }
            set
            {
                specialinstruction = value;
            }
        }
        /// <summary>
        /// Byte code; the setter also stores its IsAccountPost enum name in IsAccountPostName.
        /// </summary>
        public virtual byte IsAccountPost
        {
            get
            {
                return isaccountpost;
            }
            set
            {
                isaccountpost = value;
                // Same cast-and-ToString pattern as ModeOfPayment: any byte is accepted, and the
                // name reflects whatever member, if any, that enum defines for the code.
                IsAccountPostName = ((Gb4EnumDTO.IsAccountPost)isaccountpost).ToString();
            }
        }
        public virtual string IsAccountPostName
        {
            get
            {
                return isaccountpostname;
            }
            set
            {
                // Can be overwritten by hand, but the next IsAccountPost assignment replaces it
                // again.
                isaccountpostname = value;
            }
        }
        public virtual TransactionTypeReport TaxTransactionType
        {
            get
            {
                return taxtransactiontype;
            }
            set
            {
                taxtransactiontype = value;
            }
        }
        public virtual TransactionTypeReport DutyTransactionType
        {
            get
            {
                return dutytransactiontype;
            }
            set
            {
                dutytransactiontype = value;
            }
        }
        /// <summary>
        /// Byte code; the setter also fills ShipmentTypeName from the ShipmentType enum, with
        /// unmatched codes giving their digits.
        /// </summary>
        public virtual byte ShipmentType
        {
            get
            {
                return shipmenttype;
            }
            set
            {
                shipmenttype = value;
                // The name comes from the stored shipmenttype field rather than directly from
                // value; both hold the same byte at this point.
                ShipmentTypeName = ((Gb4EnumDTO.ShipmentType)shipmenttype).ToString();
            }
        }
        public virtual string ShipmentTypeName
        {
            get
            {
                return shipmenttypename;
            }
            set
            {
                // Like the other name properties, it is left null until its code setter runs or it
                // is assigned directly.
                shipmenttypename = value;
            }
        }
        public virtual PartyReport Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
            }
        }
        public virtual VehicleReport Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
            }
        }
        public virtual double VehicleEmptyWeight
        {
            get
            {
                return vehicleemptyweight;
            }
            set
            {
                vehicleemptyweight = value;
            }
        }
        public virtual double VehicleLoadWeight
        {
            get
            {
                return vehicleloadweight;
            }
            set
            {
                vehicleloadweight = value;
            }
        }
        public virtual double VehicleNetWeight
        {
            get
            {
                return vehiclenetweight;
            }
            set
            {
                // Stored as given; nothing here ties it to VehicleLoadWeight minus
                // VehicleEmptyWeight.
                vehiclenetweight = value;
            }
        }
        public virtual UserReport Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
            }
        }
        /// <summary>
        /// Byte code; the setter also fills ModeOfDeliveryName from the ModeOfDelivery enum.
        /// </summary>
        public virtual byte ModeOfDelivery
        {
            get
            {
                return modeofdelivery;
            }
            set
            {
                modeofdelivery = value;
                // Derives the delivery-mode text the same way as the other coded setters, so a
                // mapper that sets only the code still gets a name.
                ModeOfDeliveryName = ((Gb4EnumDTO.ModeOfDelivery)modeofdelivery).ToString();
            }
        }
        public virtual string ModeOfDeliveryName
        {
            get
            {
                return modeofdeliveryname;
            }
            set
            {
                modeofdeliveryname = value;
            }
        }
        public virtual string LRNumber
        {
            get
            {
                return lrnumber;
            }
            set
            {
                lrnumber = value;
            }
        }
        public virtual DateTime LRDate
        {
            get
            {
                return lrdate;
            }
            set
            {
                // DateTime.MinValue stays here when no lorry-receipt date is supplied.
                lrdate = value;
            }
        }
        public virtual int TripId
        {
            get
            {
                return tripid;
            }
            set
            {
                tripid = value;
            }
        }
        public virtual string DeliveryTerms
        {
            get
            {
                return deliveryterms;
            }
            set
            {
                deliveryterms = value;
            }
        }
        public virtual string DeliveryInstructions
        {
            get
            {
                return deliveryinstructions;
            }
            set
            {
                deliveryinstructions = value;
            }
        }
        /// <summary>
        /// Byte code; the setter also fills IsCapitalUseName from the IsCapitalUse enum.
        /// </summary>
        public virtual byte IsCapitalUse
        {
            get
            {
                return iscapitaluse;
            }
            set
            {
                iscapitaluse = value;
                // A code with no member in IsCapitalUse still gives a string and does not throw.
                IsCapitalUseName = ((Gb4EnumDTO.IsCapitalUse)iscapitaluse).ToString();
            }
        }
        public virtual string IsCapitalUseName
        {
            get
            {
                return iscapitalusename;
            }
            set
            {
                iscapitalusename = value;
            }
        }
        /// <summary>
        /// Byte code mapped through the DocumentNature enum, whose name differs from the
        /// property's; the setter stores that name in NatureName.
        /// </summary>
        public virtual byte Nature
        {
            get
            {
                return nature;
            }
            set
            {
                nature = value;
                // The enum used here is DocumentNature, so its member names, not the property
                // name, decide what NatureName shows.
                NatureName = ((Gb4EnumDTO.DocumentNature)nature).ToString();
            }
        }
        public virtual string NatureName
        {
            get
            {
                return naturename;
            }
            set
            {
                // Overwritten whenever Nature is set, so a value assigned here before Nature is
                // lost.
                naturename = value;
            }
        }
        public virtual CountryReport Country
        {
            get
            {
                return country;
            }
            set
            {
                country = value;
            }
        }
        public virtual PortReport FromPort
        {
            get
            {
                return fromport;
            }
            set
            {
                fromport = value;
            }
        }
        public virtual PortReport ToPort
        {
            get
            {
                return toport;
            }
            set
            {
                toport = value;
            }
        }
        public virtual UserReport Merchandiser
        {
            get
            {
                return merchandiser;
            }
            set
            {
                merchandiser = value;
            }
        }
        public virtual ParameterSetReport ParameterSet
        {
            get
            {
                return parameterset;
            }
            set
            {
                parameterset = value;
            }
        }
        public virtual int DocumentChargesId
        {
            get
            {
                return documentchargesid;
            }
            set
            {
                // Integer key only; the charge rows themselves live in MMChargesHeaderArray.
                documentchargesid = value;
            }
        }
        public virtual string Season
        {
            get
            {
                return season;
            }
            set
            {
                season = value;
            }
        }
        public virtual UserReport CreatedBy
        {
            get
            {
                return createdby;
            }
            set
            {
                createdby = value;
            }
        }
        public virtual DateTime CreatedOn
        {
            get
            {
                return createdon;
            }
            set
            {
                // Audit timestamps have no default other than DateTime.MinValue; none is filled
                // from the clock here.
                createdon = value;
            }
        }
        public virtual UserReport ModifiedBy
        {
            get
            {
                return modifiedby;
            }
            set
            {
                modifiedby = value;
            }
        }
        public virtual DateTime ModifiedOn
        {
            get
            {
                return modifiedon;
            }
            set
            {
                modifiedon = value;
            }
        }
        /// <summary>
        /// Unlike the other coded fields, setting Status does not update StatusName; the two are
        /// assigned independently and can disagree.
        /// </summary>
        public virtual byte Status
        {
            get
            {
                return status;
            }
            set
            {
                // Only the byte is stored; StatusName must be set separately, so a row can carry
                // one status code and a different status name.
                status = value;
            }
        }
        /// <summary>
        /// Holds the enum value itself rather than a string, so the report formats it.
        /// </summary>
        public virtual Gb4EnumDTO.Status StatusName
        {
            get
            {
                return statusname;
            }
            set
            {
                // The enum value is stored as given; the display text comes from whatever later
                // formats it.
                statusname = value;
            }
        }
        public virtual short Version
        {
            get
            {
                return version;
            }
            set
            {
                // A short, so versions above 32767 cannot be held.
                version = value;
            }
        }
        /// <summary>
        /// Line items of the document; may be null when not loaded, since no default list is
        /// created.
        /// </summary>
        public virtual IList<MMDetailReport> MMDetailArray
        {
            get
            {
                // Returns the list reference held by the row, not a copy, so adding or removing
                // items through it changes this row's details.
                return mmdetail;
            }
            set
            {
                // Stores the caller's list reference directly; later changes the caller makes to
                // that list appear here too.
                mmdetail = value;
            }
        }
        /// <summary>
        /// Charge headers of the document; also null until assigned.
        /// </summary>
        public virtual IList<MMChargesReport> MMChargesHeaderArray
        {
            get
            {
                return mmchargesheader;
            }
            set
            {
                // Same reference handling as MMDetailArray: the list is neither copied nor checked
                // for null.
                mmchargesheader = value;
            }
        }
        public virtual double TotalItemGrossValue
        {
            get
            {
                return totalitemgrossvalue;
            }
            set
            {
                // Gross value is stored as given and is not checked against basic value plus or
                // minus amounts.
                totalitemgrossvalue = value;
            }
        }
        public virtual double TotalItemGrossValueFC
        {
            get
            {
                return totalitemgrossvaluefc;
            }
            set
            {
                // Foreign-currency twin of TotalItemGrossValue, set on its own.
                totalitemgrossvaluefc = value;
            }
        }
        public virtual CountryReport ToCountry
        {
            get
            {
                return tocountry;
            }
            set
            {
                // Separate from Country; both are plain references and may be null.
                tocountry = value;
            }
        }
        /// <summary>
        /// Realisation value of the whole document in foreign currency, separate from the
        /// local-currency RealisationValue.
        /// </summary>
        public virtual double DocumentRealisationValueFC
        {
            get
            {
                return documentrealisationvaluefc;
            }
            set
            {
                // Stored as given; it is not derived from RealisationValue and CurrencyConversion.
                documentrealisationvaluefc = value;
            }
        }
        #endregion
    }
}
