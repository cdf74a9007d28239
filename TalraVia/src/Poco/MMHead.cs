    using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    using System;
    using System.Collections.Generic;
    using Evrenia.AccountsDAL.Poco;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.DevadminDAL.Poco;
    using Evrenia.FrameworkDAL.Poco.Address;
    using Evrenia.FrameworkDAL.Poco.Country;
    using Evrenia.FrameworkDAL.Poco.Gcm;
    using Evrenia.FrameworkDAL.Poco.Parameter;
    using Evrenia.FrameworkDAL.Poco.Port;
    using Evrenia.FrameworkDAL.Poco.User;
    using Evrenia.LogisticsDAL.Poco;
    using Evrenia.MarketingDAL.Poco;
    using Evrenia.PayrollDAL.Poco;


    /// <summary> Object class for MMHead.</summary>
    public class MMHead : GB4Transaction
    {

        #region <Properties>
        /// <summary>Primary key</summary>
        private int id;
        /// <summary>property for Id</summary>
        public virtual int Id
        {
            // Each property is virtual, so a subclass may override the getter and setter. The
            // stored field is then reached only through that override.
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>Object reference to BIZTransactionType</summary>
        private BIZTransactionType biztransactiontype;
        /// <summary>property for BizTransactionType</summary>
        public virtual BIZTransactionType BizTransactionType
        {
            // This may be null. Code reading its members should check for null first.
            get { return this.biztransactiontype; }
            set { this.biztransactiontype = value; }
        }

        /// <summary>Object reference to OrganizationUnit</summary>
        private OrganizationUnit ou;
        /// <summary>property for OU</summary>
        public virtual OrganizationUnit OU
        {
            // This may be null until assigned.
            get { return this.ou; }
            set { this.ou = value; }
        }

        /// <summary>property for PeriodId</summary>
        /// <summary>Used to store the period id</summary>
        private int periodid;
        /// <summary>
        /// This is stored as a plain id, not as an object reference, so nothing here checks that
        /// the period exists.
        /// </summary>
        public virtual int PeriodId
        {
            // Zero is the int default, so an unset period reads as 0.
            get { return periodid; }
            set { periodid = value; }
        }

        /// <summary>property for Date</summary>
        private DateTime date;
        /// <summary>
        /// Unassigned, this holds DateTime.MinValue, not null, because DateTime is a value type.
        /// The same applies to every other DateTime field on this header.
        /// </summary>
        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>Used to store the number</summary>
        private string number;
        /// <summary>property for Number</summary>
        public virtual string Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>Used to store the reference number</summary>
        private string referencenumber;
        /// <summary>property for ReferenceNumber</summary>
        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        /// <summary>Used to store the reference date</summary>
        private DateTime referencedate;
        /// <summary>property for ReferenceDate</summary>
        public virtual DateTime ReferenceDate
        {
            // When no reference date is set, this reads as DateTime.MinValue. Callers that treat
            // an absent date as null need to test for that value.
            get { return referencedate; }
            set { referencedate = value; }
        }

        /// <summary>Object reference to Party</summary>
        private Party party;
        /// <summary>property for Party</summary>
        public virtual Party Party
        {
            // This may be null. Other party-related references on this header are set separately
            // and not checked against it.
            get { return this.party; }
            set { this.party = value; }
        }
        /// <summary>Object reference to PartyBranch</summary>
        private PartyBranch partybranch;
        /// <summary>property for PartyBranch</summary>
        public virtual PartyBranch PartyBranch
        {
            // Nothing here checks that this branch belongs to Party.
            get { return this.partybranch; }
            set { this.partybranch = value; }
        }

        /// <summary>Object reference to Contact</summary>
        private Contact partycontact;
        /// <summary>property for PartyContact</summary>
        public virtual Contact PartyContact
        {
            get { return this.partycontact; }
            set { this.partycontact = value; }
        }

        /// <summary>Used to store the party reference number</summary>
        private string partyreferencenumber;
        /// <summary>property for PartyReferenceNumber</summary>
        public virtual string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        /// <summary>Used to store the party reference date</summary>
        private DateTime partyreferencedate;
        /// <summary>property for PartyReferenceDate</summary>
        public virtual DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        /// <summary>Object reference to Party</summary>
        private Party partyagent;
        /// <summary>property for PartyAgent</summary>
        public virtual Party PartyAgent
        {
            get { return this.partyagent; }
            set { this.partyagent = value; }
        }

        /// <summary>Object reference to Party</summary>
        private Party subledgerlink;
        /// <summary>property for SubLedgerLink</summary>
        public virtual Party SubLedgerLink
        {
            get { return this.subledgerlink; }
            set { this.subledgerlink = value; }
        }

        /// <summary>Object reference to Address</summary>
        private Address billtoaddress;
        /// <summary>property for BillToAddress</summary>
        public virtual Address BillToAddress
        {
            get { return this.billtoaddress; }
            set { this.billtoaddress = value; }
        }

        /// <summary>Object reference to Address</summary>
        private Address shiptoaddress;
        /// <summary>property for ShipToAddress</summary>
        public virtual Address ShipToAddress
        {
            get { return this.shiptoaddress; }
            set { this.shiptoaddress = value; }
        }

        /// <summary>Object reference to Store</summary>
        private Store store;
        /// <summary>property for Store</summary>
        public virtual Store Store
        {
            get { return this.store; }
            set { this.store = value; }
        }

        /// <summary>Object reference to Store</summary>
        private Store fromstore;
        /// <summary>property for FromStore</summary>
        public virtual Store FromStore
        {
            // FromStore and ToStore may be equal or null. No rule between them is applied here.
            get { return this.fromstore; }
            set { this.fromstore = value; }
        }

        /// <summary>Object reference to Store</summary>
        private Store tostore;
        /// <summary>property for ToStore</summary>
        public virtual Store ToStore
        {
            get { return this.tostore; }
            set { this.tostore = value; }
        }

        /// <summary>Object reference to Department</summary>
        private Department department;
        /// <summary>property for Department</summary>
        public virtual Department Department
        {
            get { return this.department; }
            set { this.department = value; }
        }

        /// <summary>Object reference to MAllocation</summary>
        private MAllocation allocation;
        /// <summary>property for Allocation</summary>
        public virtual MAllocation Allocation
        {
            get { return this.allocation; }
            set { this.allocation = value; }
        }

        /// <summary>Used to store the total quantity</summary>
        private double totalquantity;
        /// <summary>property for TotalQuantity</summary>
        public virtual double TotalQuantity
        {
            // This is held as double, so sums of fractional quantities can carry small binary
            // rounding errors. For example, 0.1 + 0.2 gives 0.30000000000000004.
            get { return totalquantity; }
            set { totalquantity = value; }
        }

        /// <summary>Used to store the total packs</summary>
        private double totalpacks;
        /// <summary>property for TotalPacks</summary>
        public virtual double TotalPacks
        {
            get { return totalpacks; }
            set { totalpacks = value; }
        }

        /// <summary>Used to store the total item basic value</summary>
        private double totalitembasicvalue;
        /// <summary>property for TotalItemBasicValue</summary>
        public virtual double TotalItemBasicValue
        {
            // This is a double total. Nothing in this class recomputes it from the item lines, so
            // it stays whatever was last assigned.
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }

        /// <summary>Used to store the total item amount plus</summary>
        private double totalitemamountplus;
        /// <summary>property for TotalItemAmountPlus</summary>
        public virtual double TotalItemAmountPlus
        {
            get { return totalitemamountplus; }
            set { totalitemamountplus = value; }
        }

        /// <summary>Used to store the total item amount minus</summary>
        private double totalitemamountminus;
        /// <summary>property for TotalItemAmountMinus</summary>
        public virtual double TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }

        /// <summary>Used to store the total other amount plus</summary>
        private double totalotheramountplus;
        /// <summary>property for TotalOtherAmountPlus</summary>
        public virtual double TotalOtherAmountPlus
        {
            get { return totalotheramountplus; }
            set { totalotheramountplus = value; }
        }

        /// <summary>Used to store the total other amount minus</summary>
        private double totalotheramountminus;
        /// <summary>property for TotalOtherAmountMinus</summary>
        public virtual double TotalOtherAmountMinus
        {
            get { return totalotheramountminus; }
            set { totalotheramountminus = value; }
        }

        /// <summary>Used to store the total net value</summary>
        private double totalnetvalue;
        /// <summary>property for TotalNetValue</summary>
        public virtual double TotalNetValue
        {
            // Nothing here derives the net value from the plus and minus totals or from RoundOff.
            // Each is stored independently, so they only agree if the code that fills them keeps
            // them in step.
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }

        /// <summary>Used to store the round off</summary>
        private double roundoff;
        /// <summary>property for RoundOff</summary>
        public virtual double RoundOff
        {
            // This is stored separately from the totals it adjusts and is not applied by this
            // class.
            get { return roundoff; }
            set { roundoff = value; }
        }

        /// <summary>Used to store the value</summary>
        private double valuevalue;
        /// <summary>property for Value</summary>
        public virtual double Value
        {
            // This is a stored double with no link to the other totals here.
            get { return valuevalue; }
            set { valuevalue = value; }
        }

        /// <summary>Used to store the cost value</summary>
        private double costvalue;
        /// <summary>property for CostValue</summary>
        public virtual double CostValue
        {
            get { return costvalue; }
            set { costvalue = value; }
        }

        /// <summary>Used to store the realisation value</summary>
        private double realisationvalue;
        /// <summary>property for RealisationValue</summary>
        public virtual double RealisationValue
        {
            get { return realisationvalue; }
            set { realisationvalue = value; }
        }

        /// <summary>Object reference to Currency</summary>
        private Currency currency;
        /// <summary>property for Currency</summary>
        public virtual Currency Currency
        {
            get { return this.currency; }
            set { this.currency = value; }
        }

        /// <summary>Used to store the currency conversion</summary>
        private double currencyconversion;
        /// <summary>property for CurrencyConversion</summary>
        public virtual double CurrencyConversion
        {
            // This is a plain multiplier stored as double. Nothing here applies it to produce the
            // FC totals or checks them against the home-currency totals. A zero left at its
            // default would make any division by it give infinity.
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }

        /// <summary>Used to store the total item basic value fc</summary>
        private double totalitembasicvaluefc;
        /// <summary>property for TotalItemBasicValueFC</summary>
        public virtual double TotalItemBasicValueFC
        {
            // This foreign-currency total is stored on its own and is not derived from the
            // home-currency figure in this class.
            get { return totalitembasicvaluefc; }
            set { totalitembasicvaluefc = value; }
        }

        /// <summary>Used to store the total item amount plus fc</summary>
        private double totalitemamountplusfc;
        /// <summary>property for TotalItemAmountPlusFC</summary>
        public virtual double TotalItemAmountPlusFC
        {
            get { return totalitemamountplusfc; }
            set { totalitemamountplusfc = value; }
        }

        /// <summary>Used to store the total item amount minus fc</summary>
        private double totalitemamountminusfc;
        /// <summary>property for TotalItemAmountMinusFC</summary>
        public virtual double TotalItemAmountMinusFC
        {
            get { return totalitemamountminusfc; }
            set { totalitemamountminusfc = value; }
        }

        /// <summary>Used to store the total other amount plus fc</summary>
        private double totalotheramountplusfc;
        /// <summary>property for TotalOtherAmountPlusFC</summary>
        public virtual double TotalOtherAmountPlusFC
        {
            get { return totalotheramountplusfc; }
            set { totalotheramountplusfc = value; }
        }

        /// <summary>Used to store the total other amount minus fc</summary>
        private double totalotheramountminusfc;
        /// <summary>property for TotalOtherAmountMinusFC</summary>
        public virtual double TotalOtherAmountMinusFC
        {
            get { return totalotheramountminusfc; }
            set { totalotheramountminusfc = value; }
        }

        /// <summary>Used to store the total net value fc</summary>
        private double totalnetvaluefc;
        /// <summary>property for TotalNetValueFC</summary>
        public virtual double TotalNetValueFC
        {
            // This is set independently of TotalNetValue. No conversion is applied here.
            get { return totalnetvaluefc; }
            set { totalnetvaluefc = value; }
        }

        /// <summary>Used to store the round off fc</summary>
        private double roundofffc;
        /// <summary>property for RoundOffFC</summary>
        public virtual double RoundOffFC
        {
            get { return roundofffc; }
            set { roundofffc = value; }
        }

        /// <summary>Used to store the value fc</summary>
        private double valuefc;
        /// <summary>property for ValueFC</summary>
        public virtual double ValueFC
        {
            get { return valuefc; }
            set { valuefc = value; }
        }

        /// <summary>Used to store the total gross weight</summary>
        private double totalgrossweight;
        /// <summary>property for TotalGrossWeight</summary>
        public virtual double TotalGrossWeight
        {
            // Gross, tare and net weights are three independent fields. Net is not computed as
            // gross minus tare here. For example, a gross of 120 and a tare of 20 only gives a net
            // of 100 if the caller sets it that way.
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }

        /// <summary>Used to store the total tare weight</summary>
        private double totaltareweight;
        /// <summary>property for TotalTareWeight</summary>
        public virtual double TotalTareWeight
        {
            get { return totaltareweight; }
            set { totaltareweight = value; }
        }

        /// <summary>Used to store the total net weight</summary>
        private double totalnetweight;
        /// <summary>property for TotalNetWeight</summary>
        public virtual double TotalNetWeight
        {
            // This is stored as given and is not checked against the gross and tare weights.
            get { return totalnetweight; }
            set { totalnetweight = value; }
        }

        /// <summary>Used to store the no of orginal copy</summary>
        private short nooforginalcopy;
        /// <summary>property for NoOfOrginalCopy</summary>
        public virtual short NoOfOrginalCopy
        {
            // This is a short, so it holds values up to 32767. Assigning a larger int needs a
            // cast, which wraps silently outside a checked context.
            get { return nooforginalcopy; }
            set { nooforginalcopy = value; }
        }

        /// <summary>Used to store the no of copy taken</summary>
        private short noofcopytaken;
        /// <summary>property for NoOfCopyTaken</summary>
        public virtual short NoOfCopyTaken
        {
            // This is a short like NoOfOrginalCopy. Nothing here keeps the copies taken within the
            // original copy count.
            get { return noofcopytaken; }
            set { noofcopytaken = value; }
        }

        /// <summary>Object reference to PaymentTerm</summary>
        private PaymentTerm paymentterm;
        /// <summary>property for PaymentTerm</summary>
        public virtual PaymentTerm PaymentTerm
        {
            get { return this.paymentterm; }
            set { this.paymentterm = value; }
        }

        /// <summary>Used to store the payment terms remarks</summary>
        private string paymenttermsremarks;
        /// <summary>property for PaymentTermsRemarks</summary>
        public virtual string PaymentTermsRemarks
        {
            get { return paymenttermsremarks; }
            set { paymenttermsremarks = value; }
        }

        /// <summary>Used to store the mode of payment</summary>
        private byte modeofpayment;
        /// <summary>property for ModeOfPayment</summary>
        public virtual byte ModeOfPayment
        {
            // This is a byte code from 0 to 255. Its meaning is not defined in this class, and 0
            // is what an unset value reads as.
            get { return modeofpayment; }
            set { modeofpayment = value; }
        }

        /// <summary>Used to store the remarks</summary>
        private string remarks;
        /// <summary>property for Remarks</summary>
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>Object reference to Employee</summary>
        private Employee incharge;
        /// <summary>property for Incharge</summary>
        public virtual Employee Incharge
        {
            get { return this.incharge; }
            set { this.incharge = value; }
        }

        /// <summary>Used to store the special instruction</summary>
        private string specialinstruction;
        /// <summary>property for SpecialInstruction</summary>
        public virtual string SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }

        /// <summary>Used to store the is account post</summary>
        private byte isaccountpost;
        /// <summary>property for IsAccountPost</summary>
        public virtual byte IsAccountPost
        {
            // This flag is stored as a byte rather than bool, so any value from 0 to 255 is
            // accepted. Code testing it should compare against the exact value it expects, not
            // just non-zero.
            get { return isaccountpost; }
            set { isaccountpost = value; }
        }

        /// <summary>Object reference to TransactionType</summary>
        private TransactionType taxtransactiontype;
        /// <summary>property for TaxTransactionType</summary>
        public virtual TransactionType TaxTransactionType
        {
            get { return this.taxtransactiontype; }
            set { this.taxtransactiontype = value; }
        }

        /// <summary>Object reference to TransactionType</summary>
        private TransactionType dutytransactiontype;
        /// <summary>property for DutyTransactionType</summary>
        public virtual TransactionType DutyTransactionType
        {
            get { return this.dutytransactiontype; }
            set { this.dutytransactiontype = value; }
        }

        /// <summary>Id of the tax transaction type, as the document's HQL reads it (the TaxTransactionType column)</summary>
        private int taxtransactiontypeid;
        /// <summary>property for TaxTransactionTypeId</summary>
        public virtual int TaxTransactionTypeId
        {
            get { return this.taxtransactiontypeid; }
            set { this.taxtransactiontypeid = value; }
        }

        /// <summary>Id of the duty transaction type, as the document's HQL reads it (the DutyTransactionType column)</summary>
        private int dutytransactiontypeid;
        /// <summary>property for DutyTransactionTypeId</summary>
        public virtual int DutyTransactionTypeId
        {
            get { return this.dutytransactiontypeid; }
            set { this.dutytransactiontypeid = value; }
        }

        /// <summary>Id of the payment term, as the document's HQL reads it (the PaymentTerm column)</summary>
        private int paymenttermsid;
        /// <summary>property for PaymentTermsId</summary>
        public virtual int PaymentTermsId
        {
            get { return this.paymenttermsid; }
            set { this.paymenttermsid = value; }
        }

        /// <summary>Used to store the shipment type</summary>
        private byte shipmenttype;
        /// <summary>property for ShipmentType</summary>
        public virtual byte ShipmentType
        {
            get { return shipmenttype; }
            set { shipmenttype = value; }
        }

        /// <summary>Object reference to Party</summary>
        private Party transporter;
        /// <summary>property for Transporter</summary>
        public virtual Party Transporter
        {
            get { return this.transporter; }
            set { this.transporter = value; }
        }

        /// <summary>Object reference to Vehicle</summary>
        private Vehicle vehicle;
        /// <summary>property for Vehicle</summary>
        public virtual Vehicle Vehicle
        {
            get { return this.vehicle; }
            set { this.vehicle = value; }
        }

        /// <summary>Used to store the vehicle empty weight</summary>
        private double vehicleemptyweight;
        /// <summary>property for VehicleEmptyWeight</summary>
        public virtual double VehicleEmptyWeight
        {
            // The empty, load and net vehicle weights are separate fields with no arithmetic
            // between them in this class.
            get { return vehicleemptyweight; }
            set { vehicleemptyweight = value; }
        }

        /// <summary>Used to store the vehicle load weight</summary>
        private double vehicleloadweight;
        /// <summary>property for VehicleLoadWeight</summary>
        public virtual double VehicleLoadWeight
        {
            get { return vehicleloadweight; }
            set { vehicleloadweight = value; }
        }

        /// <summary>Used to store the vehicle net weight</summary>
        private double vehiclenetweight;
        /// <summary>property for VehicleNetWeight</summary>
        public virtual double VehicleNetWeight
        {
            // This is not derived from the load weight minus the empty weight here.
            get { return vehiclenetweight; }
            set { vehiclenetweight = value; }
        }

        /// <summary>Object reference to Driver</summary>
        private Driver driver;
        /// <summary>property for Driver</summary>
        public virtual Driver Driver
        {
            get { return this.driver; }
            set { this.driver = value; }
        }

        /// <summary>Used to store the mode of delivery</summary>
        private byte modeofdelivery;
        /// <summary>property for ModeOfDelivery</summary>
        public virtual byte ModeOfDelivery
        {
            get { return modeofdelivery; }
            set { modeofdelivery = value; }
        }

        /// <summary>Used to store the l r number</summary>
        private string lrnumber;
        /// <summary>property for LRNumber</summary>
        public virtual string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }

        /// <summary>Used to store the l r date</summary>
        private DateTime lrdate;
        /// <summary>property for LRDate</summary>
        public virtual DateTime LRDate
        {
            get { return lrdate; }
            set { lrdate = value; }
        }

        /// <summary>Property for TripId</summary>
        private int tripid;
        /// <summary>
        /// This is a plain id. 0 is what an unassigned trip reads as.
        /// </summary>
        public virtual int TripId
        {
            get { return tripid; }
            set { tripid = value; }
        }

        /// <summary>Used to store the counter session id</summary>
        private int countersessionid;
        /// <summary>property for CounterSessionId</summary>
        public virtual int CounterSessionId
        {
            // This is a plain id that defaults to 0 when not set.
            get { return countersessionid; }
            set { countersessionid = value; }
        }

        /// <summary>Used to store the delivery terms</summary>
        private string deliveryterms;
        /// <summary>property for DeliveryTerms</summary>
        public virtual string DeliveryTerms
        {
            get { return deliveryterms; }
            set { deliveryterms = value; }
        }

        /// <summary>Used to store the delivery instructions</summary>
        private string deliveryinstructions;
        /// <summary>property for DeliveryInstructions</summary>
        public virtual string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }

        /// <summary>Used to store the is capital use</summary>
        private byte iscapitaluse;
        /// <summary>property for IsCapitalUse</summary>
        public virtual byte IsCapitalUse
        {
            get { return iscapitaluse; }
            // This flag is held as a byte. 0 is what an unset value reads as.
            set { iscapitaluse = value; }
        }

        /// <summary>Used to store the nature</summary>
        private byte nature;
        /// <summary>property for Nature</summary>
        public virtual byte Nature
        {
            get { return nature; }
            set { nature = value; }
        }

        /// <summary>Object reference to Country</summary>
        private Country country;
        /// <summary>property for Country</summary>
        public virtual Country Country
        {
            get { return this.country; }
            set { this.country = value; }
        }

        /// <summary>Object reference to Port</summary>
        private Port fromport;
        /// <summary>property for FromPort</summary>
        public virtual Port FromPort
        {
            // The from and to ports may be the same or null. This class does not check them.
            get { return this.fromport; }
            set { this.fromport = value; }
        }

        /// <summary>Object reference to Port</summary>
        private Port toport;
        /// <summary>property for ToPort</summary>
        public virtual Port ToPort
        {
            get { return this.toport; }
            set { this.toport = value; }
        }

        /// <summary>Object reference to User</summary>
        private User merchandiser;
        /// <summary>property for Merchandiser</summary>
        public virtual User Merchandiser
        {
            get { return this.merchandiser; }
            set { this.merchandiser = value; }
        }

        /// <summary>Object reference to ParameterSet</summary>
        private ParameterSet parameterset;
        /// <summary>property for ParameterSet</summary>
        public virtual ParameterSet ParameterSet
        {
            get { return this.parameterset; }
            set { this.parameterset = value; }
        }

        /// <summary>Used to store the season</summary>
        private string season;
        /// <summary>property for Season</summary>
        public virtual string Season
        {
            get { return season; }
            set { season = value; }
        }

        /// <summary>Used to store the document charges id</summary>
        private int documentchargesid;
        /// <summary>property for DocumentChargesId</summary>
        public virtual int DocumentChargesId
        {
            // This is a plain int id, separate from MMChargesArray. Nothing links the two.
            get { return documentchargesid; }
            set { documentchargesid = value; }
        }

        /// <summary>Object reference to Voucher</summary>
        private Voucher voucher;
        /// <summary>property for Voucher</summary>
        public virtual Voucher Voucher
        {
            get { return this.voucher; }
            set { this.voucher = value; }
        }

        /// <summary>Object reference to Lot</summary>
        private Lot lot;
        /// <summary>property for Lot</summary>
        public virtual Lot Lot
        {
            get { return this.lot; }
            set { this.lot = value; }
        }

        /// <summary>Used to store the forms received status</summary>
        private byte formsreceivedstatus;
        /// <summary>property for FormsReceivedStatus</summary>
        public virtual byte FormsReceivedStatus
        {
            get { return formsreceivedstatus; }
            set { formsreceivedstatus = value; }
        }

        /// <summary>Used to store the forms received type</summary>
        private string formsreceivedtype;
        /// <summary>property for FormsReceivedType</summary>
        public virtual string FormsReceivedType
        {
            get { return formsreceivedtype; }
            set { formsreceivedtype = value; }
        }

        /// <summary>Used to store the forms received number</summary>
        private string formsreceivednumber;
        /// <summary>property for FormsReceivedNumber</summary>
        public virtual string FormsReceivedNumber
        {
            get { return formsreceivednumber; }
            set { formsreceivednumber = value; }
        }

        /// <summary>Used to store the forms received date</summary>
        private DateTime formsreceiveddate;
        /// <summary>property for FormsReceivedDate</summary>
        public virtual DateTime FormsReceivedDate
        {
            get { return formsreceiveddate; }
            set { formsreceiveddate = value; }
        }

        /// <summary>Used to store the forms received value</summary>
        private double formsreceivedvalue;
        /// <summary>property for FormsReceivedValue</summary>
        public virtual double FormsReceivedValue
        {
            // This is stored independently of the document totals.
            get { return formsreceivedvalue; }
            set { formsreceivedvalue = value; }
        }

        /// <summary>Used to store the forms issued status</summary>
        private byte formsissuedstatus;
        /// <summary>property for FormsIssuedStatus</summary>
        public virtual byte FormsIssuedStatus
        {
            get { return formsissuedstatus; }
            set { formsissuedstatus = value; }
        }

        /// <summary>Used to store the forms issued type</summary>
        private string formsissuedtype;
        /// <summary>property for FormsIssuedType</summary>
        public virtual string FormsIssuedType
        {
            get { return formsissuedtype; }
            set { formsissuedtype = value; }
        }

        /// <summary>Used to store the forms issued number</summary>
        private string formsissuednumber;
        /// <summary>property for FormsIssuedNumber</summary>
        public virtual string FormsIssuedNumber
        {
            get { return formsissuednumber; }
            set { formsissuednumber = value; }
        }

        /// <summary>Used to store the forms issued date</summary>
        private DateTime formsissueddate;
        /// <summary>property for FormsIssuedDate</summary>
        public virtual DateTime FormsIssuedDate
        {
            get { return formsissueddate; }
            set { formsissueddate = value; }
        }

        /// <summary>Used to store the forms issued value</summary>
        private double formsissuedvalue;
        /// <summary>property for FormsIssuedValue</summary>
        public virtual double FormsIssuedValue
        {
            // This is stored independently of the document totals.
            get { return formsissuedvalue; }
            set { formsissuedvalue = value; }
        }

        /// <summary>Object reference to PartyBranch</summary>
        private PartyBranch dutypaidpartybranch;
        /// <summary>property for DutyPaidPartyBranch</summary>
        public virtual PartyBranch DutyPaidPartyBranch
        {
            get { return this.dutypaidpartybranch; }
            set { this.dutypaidpartybranch = value; }
        }

        /// <summary>Used to store the duty paid bill number</summary>
        private string dutypaidbillnumber;
        /// <summary>property for DutyPaidBillNumber</summary>
        public virtual string DutyPaidBillNumber
        {
            get { return dutypaidbillnumber; }
            set { dutypaidbillnumber = value; }
        }

        /// <summary>Used to store the duty paid bill date</summary>
        private DateTime dutypaidbilldate;
        /// <summary>property for DutyPaidBillDate</summary>
        public virtual DateTime DutyPaidBillDate
        {
            get { return dutypaidbilldate; }
            set { dutypaidbilldate = value; }
        }

        /// <summary>Used to store the amendment sl no</summary>
        private short amendmentslno;
        /// <summary>property for AmendmentSlNo</summary>
        public virtual short AmendmentSlNo
        {
            // This is a short serial number capped at 32767. Incrementing past that wraps to a
            // negative value unless done in a checked context.
            get { return amendmentslno; }
            set { amendmentslno = value; }
        }

        /// <summary>property for IsAmendmentRequired</summary>
        private int isamendmentrequired = 1;
        /// <summary>
        /// Starts at 1 rather than 0, so a new header counts as needing amendment until something
        /// sets it otherwise. Code that checks this flag on a freshly built object will see 1, not
        /// the int default.
        /// </summary>
        public virtual int IsAmendmentRequired
        {
            get { return isamendmentrequired; }
            set { isamendmentrequired = value; }
        }
        /// <summary>Used to store the total item gross value</summary>
        private double totalitemgrossvalue;
        /// <summary>property for TotalItemGrossValue</summary>
        public virtual double TotalItemGrossValue
        {
            get { return totalitemgrossvalue; }
            set { totalitemgrossvalue = value; }
        }

        /// <summary>Used to store the total item gross value fc</summary>
        private double totalitemgrossvaluefc;
        /// <summary>property for TotalItemGrossValueFC</summary>
        public virtual double TotalItemGrossValueFC
        {
            get { return totalitemgrossvaluefc; }
            set { totalitemgrossvaluefc = value; }
        }

        /// <summary>Object reference to Country</summary>
        private Country tocountry;
        /// <summary>property for ToCountry</summary>
        public virtual Country ToCountry
        {
            get { return this.tocountry; }
            set { this.tocountry = value; }
        }

        /// <summary>Used to store the document realisation value fc</summary>
        private double documentrealisationvaluefc;
        /// <summary>property for DocumentRealisationValueFC</summary>
        public virtual double DocumentRealisationValueFC
        {
            // This is stored independently of RealisationValue and is not converted from it here.
            get { return documentrealisationvaluefc; }
            set { documentrealisationvaluefc = value; }
        }

        /// <summary>Object reference to TermsSet</summary>
        private TermsSet termsset;
        /// <summary>property for TermsSet</summary>
        public virtual TermsSet TermsSet
        {
            get { return this.termsset; }
            set { this.termsset = value; }
        }

        /// <summary>Object reference to Reason</summary>
        private Reason reason;
        /// <summary>property for Reason</summary>
        public virtual Reason Reason
        {
            get { return this.reason; }
            set { this.reason = value; }
        }

        /// <summary>Object reference to GateEntry</summary>
        private GateEntry gateentry;
        /// <summary>property for GateEntry</summary>
        public virtual GateEntry GateEntry
        {
            get { return this.gateentry; }
            set { this.gateentry = value; }
        }

        /// <summary>Used to store the despatched on</summary>
        private DateTime despatchedon;
        /// <summary>property for DespatchedOn</summary>
        public virtual DateTime DespatchedOn
        {
            get { return despatchedon; }
            set { despatchedon = value; }
        }

        /// <summary>Object reference to Excise</summary>
        private Excise exciseregister;
        /// <summary>property for ExciseRegister</summary>
        public virtual Excise ExciseRegister
        {
            get { return this.exciseregister; }
            set { this.exciseregister = value; }
        }

        /// <summary>Used to store the excise register last no</summary>
        private int exciseregisterlastno;
        /// <summary>property for ExciseRegisterLastNo</summary>
        public virtual int ExciseRegisterLastNo
        {
            // This is a plain int counter stored as given. This class does not increment it.
            get { return exciseregisterlastno; }
            set { exciseregisterlastno = value; }
        }

        /// <summary>Used to store the stock posting</summary>
        private byte stockposting;
        /// <summary>property for StockPosting</summary>
        public virtual byte StockPosting
        {
            // This is a byte code whose values are not constrained here.
            get { return stockposting; }
            set { stockposting = value; }
        }

        /// <summary>Used to store the from quality type</summary>
        private byte fromqualitytype;
        /// <summary>property for FromQualityType</summary>
        public virtual byte FromQualityType
        {
            // The from and to quality types are independent bytes. Nothing here requires them to
            // differ.
            get { return fromqualitytype; }
            set { fromqualitytype = value; }
        }

        /// <summary>Used to store the to quality type</summary>
        private byte toqualitytype;
        /// <summary>property for ToQualityType</summary>
        public virtual byte ToQualityType
        {
            get { return toqualitytype; }
            set { toqualitytype = value; }
        }

        /// <summary>Used to store the l r payment type</summary>
        private byte lrpaymenttype;
        /// <summary>property for LRPaymentType</summary>
        public virtual byte LRPaymentType
        {
            get { return lrpaymenttype; }
            set { lrpaymenttype = value; }
        }

        /// <summary>Used to store the l r amount</summary>
        private double lramount;
        /// <summary>property for LRAmount</summary>
        public virtual double LRAmount
        {
            // This is a double amount stored as given, with no check that it is non-negative.
            get { return lramount; }
            set { lramount = value; }
        }

        /// <summary>Used to store the l r billed number</summary>
        private string lrbillednumber;
        /// <summary>property for LRBilledNumber</summary>
        public virtual string LRBilledNumber
        {
            get { return lrbillednumber; }
            set { lrbillednumber = value; }
        }

        /// <summary>Object reference to MAllocation</summary>
        private MAllocation generateallocation;
        /// <summary>property for GenerateAllocation</summary>
        public virtual MAllocation GenerateAllocation
        {
            get { return this.generateallocation; }
            set { this.generateallocation = value; }
        }

        /// <summary>Used to store the effective from</summary>
        private DateTime effectivefrom;
        /// <summary>property for EffectiveFrom</summary>
        public virtual DateTime EffectiveFrom
        {
            // Nothing here checks that EffectiveFrom is on or before EffectiveTo. Both read as
            // DateTime.MinValue when unset.
            get { return effectivefrom; }
            set { effectivefrom = value; }
        }

        /// <summary>Used to store the effective to</summary>
        private DateTime effectiveto;
        /// <summary>property for EffectiveTo</summary>
        public virtual DateTime EffectiveTo
        {
            // This may be earlier than EffectiveFrom, since no ordering is enforced in this class.
            get { return effectiveto; }
            set { effectiveto = value; }
        }

        /// <summary>Used to store the revision number</summary>
        private string revisionnumber;
        /// <summary>property for RevisionNumber</summary>
        public virtual string RevisionNumber
        {
            get { return revisionnumber; }
            set { revisionnumber = value; }
        }

        /// <summary>Used to store the revision date</summary>
        private DateTime revisiondate;
        /// <summary>property for RevisionDate</summary>
        public virtual DateTime RevisionDate
        {
            get { return revisiondate; }
            set { revisiondate = value; }
        }

        /// <summary>Object reference to MMHead</summary>
        private MMHead revisedfromdocument;
        /// <summary>property for RevisedFromDocument</summary>
        public virtual MMHead RevisedFromDocument
        {
            // This points to another header of the same type. Following it repeatedly can walk a
            // chain of revisions, and nothing here stops a loop back to this object. A walk should
            // guard against visiting the same header twice.
            get { return this.revisedfromdocument; }
            set { this.revisedfromdocument = value; }
        }

        /// <summary>Object reference to MMHead</summary>
        private MMHead revisedtodocument;
        /// <summary>property for RevisedTodocument</summary>
        public virtual MMHead RevisedTodocument
        {
            // This is the forward link to a header of the same type, paired with
            // RevisedFromDocument. Nothing here keeps the two links consistent, so setting one
            // does not update the other.
            get { return this.revisedtodocument; }
            set { this.revisedtodocument = value; }
        }

        /// <summary>Object reference to MMHead</summary>
        private MMHead primarydocument;
        /// <summary>property for PrimaryDocument</summary>
        public virtual MMHead PrimaryDocument
        {
            // This is a header of the same type and may be null. Nothing here prevents it from
            // referring back to this object.
            get { return this.primarydocument; }
            set { this.primarydocument = value; }
        }

        /// <summary>Used to store the document status</summary>
        private byte documentstatus;
        /// <summary>property for DocumentStatus</summary>
        public virtual byte DocumentStatus
        {
            // This is a byte status with no range check. An unset header reads as 0.
            get { return documentstatus; }
            set { documentstatus = value; }
        }

        /// <summary>Used to store the document type</summary>
        private byte documenttype;
        /// <summary>property for DocumentType</summary>
        public virtual byte DocumentType
        {
            // This is a byte type code. 0 is the default when unassigned.
            get { return documenttype; }
            set { documenttype = value; }
        }

        /// <summary>Used to store the is standard bill</summary>
        private byte isstandardbill;
        /// <summary>property for IsStandardBill</summary>
        public virtual byte IsStandardBill
        {
            // This flag is held as a byte and has no validation here.
            get { return isstandardbill; }
            set { isstandardbill = value; }
        }

        /// <summary>Object reference to Party</summary>
        private Party shiptoparty;
        /// <summary>property for ShipToParty</summary>
        public virtual Party ShipToParty
        {
            get { return this.shiptoparty; }
            set { this.shiptoparty = value; }
        }

        /// <summary>Object reference to PartyBranch</summary>
        private PartyBranch shiptopartybranch;
        /// <summary>property for ShipToPartyBranch</summary>
        public virtual PartyBranch ShipToPartyBranch
        {
            // Nothing here checks that this branch belongs to ShipToParty.
            get { return this.shiptopartybranch; }
            set { this.shiptopartybranch = value; }
        }

        /// <summary>Used to store the is separate bill</summary>
        private byte isseparatebill;
        /// <summary>property for IsSeparateBill</summary>
        public virtual byte IsSeparateBill
        {
            // This flag is held as a byte and has no validation here.
            get { return isseparatebill; }
            set { isseparatebill = value; }
        }

        /// <summary>Object reference to Gcm</summary>
        private Gcm contracttype;
        /// <summary>property for ContractType</summary>
        public virtual Gcm ContractType
        {
            get { return this.contracttype; }
            set { this.contracttype = value; }
        }

        /// <summary>Object reference to TermsSet</summary>
        private TermsSet documenttermset;
        /// <summary>property for DocumentTermSet</summary>
        public virtual TermsSet DocumentTermSet
        {
            get { return this.documenttermset; }
            set { this.documenttermset = value; }
        }

        /// <summary>Used to store the material receipt status</summary>
        private byte materialreceiptstatus;
        /// <summary>property for MaterialReceiptStatus</summary>
        public virtual byte MaterialReceiptStatus
        {
            get { return materialreceiptstatus; }
            set { materialreceiptstatus = value; }
        }

        /// <summary>Used to store the party material number</summary>
        private string partymaterialnumber;
        /// <summary>property for PartyMaterialNumber</summary>
        public virtual string PartyMaterialNumber
        {
            get { return partymaterialnumber; }
            set { partymaterialnumber = value; }
        }

        /// <summary>Used to store the party material date</summary>
        private DateTime partymaterialdate;
        /// <summary>property for PartyMaterialDate</summary>
        public virtual DateTime PartyMaterialDate
        {
            get { return partymaterialdate; }
            set { partymaterialdate = value; }
        }

        /// <summary>Used to store the party accounted number</summary>
        private string partyaccountednumber;
        /// <summary>property for PartyAccountedNumber</summary>
        public virtual string PartyAccountedNumber
        {
            get { return partyaccountednumber; }
            set { partyaccountednumber = value; }
        }

        /// <summary>Used to store the party accounted date</summary>
        private DateTime partyaccounteddate;
        /// <summary>property for PartyAccountedDate</summary>
        public virtual DateTime PartyAccountedDate
        {
            get { return partyaccounteddate; }
            set { partyaccounteddate = value; }
        }

        /// <summary>Used to store the container no</summary>
        private string containerno;
        /// <summary>property for ContainerNo</summary>
        public virtual string ContainerNo
        {
            get { return containerno; }
            set { containerno = value; }
        }

        /// <summary>Used to store the c o d amount</summary>
        private double codamount;
        /// <summary>property for CODAmount</summary>
        public virtual double CODAmount
        {
            // This is a double amount with no sign or range check.
            get { return codamount; }
            set { codamount = value; }
        }

        /// <summary>Used to store the m m detail array</summary>
        private IList<MMDetail> mmdetail;
        /// <summary>property for MMDetailArray</summary>
        public virtual IList<MMDetail> MMDetailArray
        {
            // This list is null until something assigns it, because no initializer creates it.
            // Check for null before iterating or adding item lines.
            get { return this.mmdetail; }
            set { this.mmdetail = value; }
        }

        /// <summary>Used to store the m m charges array</summary>
        private IList<MMCharges> mmcharges;
        /// <summary>property for MMChargesArray</summary>
        public virtual IList<MMCharges> MMChargesArray
        {
            // This list is null until assigned, the same as the item line list. Check for null
            // before use.
            get { return this.mmcharges; }
            set { this.mmcharges = value; }
        }

        /// <summary>Used to store the m m addon array</summary>
        private IList<MMAddon> mmaddon;
        /// <summary>property for MMAddonArray</summary>
        public virtual IList<MMAddon> MMAddonArray
        {
            // This list is null until assigned, the same as the other line lists. Check for null
            // before use.
            get { return this.mmaddon; }
            set { this.mmaddon = value; }
        }

        /// <summary>Object reference to Insurance</summary>
        private Insurance insurance;
        /// <summary>property for Insurance</summary>
        public virtual Insurance Insurance
        {
            get { return this.insurance; }
            set { this.insurance = value; }
        }

        /// <summary>Used to store the delivery term type</summary>
        private byte deliverytermtype;
        /// <summary>property for DeliveryTermType</summary>
        public virtual byte DeliveryTermType
        {
            get { return deliverytermtype; }
            set { deliverytermtype = value; }
        }

        /// <summary>Object reference to Country</summary>
        private Country countryoffinal;
        /// <summary>property for CountryOfFinal</summary>
        public virtual Country CountryOfFinal
        {
            // This is separate from Country and ToCountry, and no relation among the three is
            // enforced.
            get { return this.countryoffinal; }
            set { this.countryoffinal = value; }
        }

        /// <summary>Used to store the freight type</summary>
        private byte freighttype;
        /// <summary>property for FreightType</summary>
        public virtual byte FreightType
        {
            get { return freighttype; }
            set { freighttype = value; }
        }

        /// <summary>Used to store the freight remarks</summary>
        private string freightremarks;
        /// <summary>property for FreightRemarks</summary>
        public virtual string FreightRemarks
        {
            get { return freightremarks; }
            set { freightremarks = value; }
        }

        /// <summary>Used to store the final destination</summary>
        private string finaldestination;
        /// <summary>property for FinalDestination</summary>
        public virtual string FinalDestination
        {
            get { return finaldestination; }
            set { finaldestination = value; }
        }

        /// <summary>Used to store the bl number</summary>
        private string blnumber;
        /// <summary>property for BlNumber</summary>
        public virtual string BlNumber
        {
            get { return blnumber; }
            set { blnumber = value; }
        }

        /// <summary>Used to store the bl date</summary>
        private DateTime bldate;
        /// <summary>property for BlDate</summary>
        public virtual DateTime BlDate
        {
            get { return bldate; }
            set { bldate = value; }
        }

        /// <summary>Used to store the sb number</summary>
        private string sbnumber;
        /// <summary>property for SbNumber</summary>
        public virtual string SbNumber
        {
            get { return sbnumber; }
            set { sbnumber = value; }
        }

        /// <summary>Used to store the sb date</summary>
        private DateTime sbdate;
        /// <summary>property for SbDate</summary>
        public virtual DateTime SbDate
        {
            get { return sbdate; }
            set { sbdate = value; }
        }

        /// <summary>Used to store the a r e type</summary>
        private byte aretype;
        /// <summary>property for AREType</summary>
        public virtual byte AREType
        {
            get { return aretype; }
            set { aretype = value; }
        }

        /// <summary>Used to store the a r e number</summary>
        private string arenumber;
        /// <summary>property for ARENumber</summary>
        public virtual string ARENumber
        {
            get { return arenumber; }
            set { arenumber = value; }
        }

        /// <summary>Used to store the a r e date</summary>
        private DateTime aredate;
        /// <summary>property for AREDate</summary>
        public virtual DateTime AREDate
        {
            get { return aredate; }
            set { aredate = value; }
        }

        /// <summary>Used to store the vessel no</summary>
        private string vesselno;
        /// <summary>property for VesselNo</summary>
        public virtual string VesselNo
        {
            get { return vesselno; }
            set { vesselno = value; }
        }

        /// <summary>Used to store the pre carriage</summary>
        private string precarriage;
        /// <summary>property for PreCarriage</summary>
        public virtual string PreCarriage
        {
            get { return precarriage; }
            set { precarriage = value; }
        }

        /// <summary>Used to store the cexcisesealno</summary>
        private string cexcisesealno;
        /// <summary>property for CExciseseAlNo</summary>
        public virtual string CExciseseAlNo
        {
            get { return cexcisesealno; }
            set { cexcisesealno = value; }
        }

        /// <summary>Used to store the bottle sealno</summary>
        private string bottlesealno;
        /// <summary>property for BottleSealNo</summary>
        public virtual string BottleSealNo
        {
            get { return bottlesealno; }
            set { bottlesealno = value; }
        }

        /// <summary>Used to store the carton description</summary>
        private string cartondescription;
        /// <summary>property for CartonDescription</summary>
        public virtual string CartonDescription
        {
            get { return cartondescription; }
            set { cartondescription = value; }
        }

        /// <summary>Used to store the pack description</summary>
        private string packdescription;
        /// <summary>property for PackDescription</summary>
        public virtual string PackDescription
        {
            get { return packdescription; }
            set { packdescription = value; }
        }

        /// <summary>Used to store the carton marks</summary>
        private string cartonmarks;
        /// <summary>property for CartonMarks</summary>
        public virtual string CartonMarks
        {
            get { return cartonmarks; }
            set { cartonmarks = value; }
        }

        /// <summary>Used to store the receipt place</summary>
        private string receiptplace;
        /// <summary>property for ReceiptPlace</summary>
        public virtual string ReceiptPlace
        {
            get { return receiptplace; }
            set { receiptplace = value; }
        }

        /// <summary>Used to store the insurance type</summary>
        private byte insurancetype;
        /// <summary>property for InsuranceType</summary>
        public virtual byte InsuranceType
        {
            get { return insurancetype; }
            set { insurancetype = value; }
        }

        /// <summary>Object reference to Gcm</summary>
        private Gcm ourbank;
        /// <summary>property for OurBank</summary>
        public virtual Gcm OurBank
        {
            get { return this.ourbank; }
            set { this.ourbank = value; }
        }

        /// <summary>Object reference to Gcm</summary>
        private Gcm partybank;
        /// <summary>property for PartyBank</summary>
        public virtual Gcm PartyBank
        {
            get { return this.partybank; }
            set { this.partybank = value; }
        }

        /// <summary>Used to store the lc id</summary>
        private int lcid;
        /// <summary>property for LcId</summary>
        public virtual int LcId
        {
            // This is a plain int id. 0 is the unset value.
            get { return lcid; }
            set { lcid = value; }
        }

        /// <summary>Used to store the license id</summary>
        private int licenseid;
        /// <summary>property for LicenseId</summary>
        public virtual int LicenseId
        {
            // This is a plain int id. 0 is the unset value.
            get { return licenseid; }
            set { licenseid = value; }
        }

        /// <summary>Used to store the is revision</summary>
        private byte isrevision;
        /// <summary>property for IsRevision</summary>
        public virtual byte IsRevision
        {
            // This flag is held as a byte. Nothing here enforces that it is only 0 or 1.
            get { return isrevision; }
            set { isrevision = value; }
        }

        /// <summary>Object reference to MMHead</summary>
        private MMHead originaldocument;
        /// <summary>property for OriginalDocument</summary>
        public virtual MMHead OriginalDocument
        {
            // This is another header of the same type. Nothing here ties it to IsRevision, so the
            // flag and this link can disagree.
            get { return this.originaldocument; }
            set { this.originaldocument = value; }
        }

        /// <summary>Used to store the is supplementary</summary>
        private byte issupplementary;
        /// <summary>property for IsSupplementary</summary>
        public virtual byte IsSupplementary
        {
            // This flag is held as a byte, with no restriction to 0 or 1 in this class.
            get { return issupplementary; }
            set { issupplementary = value; }
        }

        /// <summary>Object reference to MMHead</summary>
        private MMHead referencedocument;
        /// <summary>property for ReferenceDocument</summary>
        public virtual MMHead ReferenceDocument
        {
            // This is a reference to another header of the same type and may be null.
            get { return this.referencedocument; }
            set { this.referencedocument = value; }
        }

        /// <summary>Used to store the e b number</summary>
        private string ebnumber;
        /// <summary>property for EBNumber</summary>
        public virtual string EBNumber
        {
            get { return ebnumber; }
            set { ebnumber = value; }
        }

        /// <summary>Used to store GST Document Ids</summary>
        private string gstdocumentids;
        /// <summary>property for GST Document Ids</summary>
        public virtual string GSTDocumentIds
        {
            // This is a single string rather than a list. Any separator or format for multiple ids
            // is up to the code that reads and writes it.
            get { return gstdocumentids; }
            set { gstdocumentids = value; }
        }

        /// <summary>Object reference to Route</summary>
        private Route route;
        /// <summary>property for Route</summary>
        public virtual Route Route
        {
            get { return this.route; }
            set { this.route = value; }
        }

        /// <summary>Used to store the bill value</summary>
        private double billvalue;
        /// <summary>property for BillValue</summary>
        public virtual double BillValue
        {
            // This is stored on its own, apart from Value and TotalNetValue, with no derivation
            // here.
            get { return billvalue; }
            set { billvalue = value; }
        }

        /// <summary>Object reference to Exemption</summary>
        private Exemption exemption;
        /// <summary>property for Exemption</summary>
        public virtual Exemption Exemption
        {
            get { return this.exemption; }
            set { this.exemption = value; }
        }

        /// <summary>Object reference to Lead</summary>
        private Lead lead;
        /// <summary>property for Lead</summary>
        public virtual Lead Lead
        {
            get { return this.lead; }
            set { this.lead = value; }
        }

        /// <summary>Object reference to Contact</summary>
        private Contact contact;
        /// <summary>property for Contact</summary>
        public virtual Contact Contact
        {
            get { return this.contact; }
            set { this.contact = value; }
        }

        /// <summary>Used to store open name</summary>
        private string openname;
        /// <summary>property for OpenName</summary>
        public virtual string OpenName
        {
            // These free-text fields stand alongside Party and Contact. Nothing here makes them
            // exclusive of those references or requires either to be set.
            get { return openname; }
            set { openname = value; }
        }

        /// <summary>Used to store open phonenumber</summary>
        private string openphone;
        /// <summary>property for OpenPhone</summary>
        public virtual string OpenPhone
        {
            get { return openphone; }
            set { openphone = value; }
        }

        /// <summary>Used to store open mail</summary>
        private string openmail;
        /// <summary>property for OpenMail</summary>
        public virtual string OpenMail
        {
            get { return openmail; }
            set { openmail = value; }
        }

        /// <summary>Used to store the biz transaction type</summary>
        private int biztransactiontypebiztransactiontypeclassid;
        /// <summary>property for BizTransactionTypeBIZTransactionTypeClassId</summary>
        public virtual int BizTransactionTypeBIZTransactionTypeClassId
        {
            // This is an int copy kept apart from BizTransactionType. Nothing keeps it in step
            // with that reference.
            get { return biztransactiontypebiztransactiontypeclassid; }
            set { biztransactiontypebiztransactiontypeclassid = value; }
        }

        /// <summary>Used to store the b i z transaction id</summary>
        private int biztransactionid;
        /// <summary>property for BIZTransactionId</summary>
        public virtual int BIZTransactionId
        {
            // This is a plain int id, not tied to any reference held on this header.
            get { return biztransactionid; }
            set { biztransactionid = value; }
        }

        /// <summary>Used to store the m m head createdby user type</summary>
        private int mmheadcreatedbyusertype;
        /// <summary>property for MMHeadCreatedbyUserType</summary>
        public virtual int MMHeadCreatedbyUserType
        {
            // This is a plain int code with no validation here.
            get { return mmheadcreatedbyusertype; }
            set { mmheadcreatedbyusertype = value; }
        }

        /// <summary>Object reference to Account</summary>
        private Account advanceaccount;
        /// <summary>property for AdvanceAccount</summary>
        /// <summary>Used to store the advance account </summary>
        public virtual Account AdvanceAccount
        {
            get { return this.advanceaccount; }
            set { this.advanceaccount = value; }
        }

        /// <summary>property for AdvanceAmount</summary>
        /// <summary>Used to store the advance amount </summary>
        private decimal advanceamount;
        /// <summary>
        /// This amount is decimal, while every other money field on this header is double. Mixing
        /// them needs an explicit cast, and values can differ slightly after conversion. For
        /// example, 0.1 as a double is not exactly 0.1 as a decimal.
        /// </summary>
        public virtual decimal AdvanceAmount
        {
            get { return advanceamount; }
            set { advanceamount = value; }
        }
        /// <summary>Object reference to MMHead</summary>
        private MMHead advancedocument;
        /// <summary>property for AdvanceDocument</summary>
        /// <summary>Used to store the advance document detail </summary>
        public virtual MMHead AdvanceDocument
        {
            // This is another header of the same type and may be null. It is separate from
            // AdvanceAmount, which holds its own value rather than one read from this document.
            get { return this.advancedocument; }
            set { this.advancedocument = value; }
        }

        /// <summary>Used to store open gst no</summary>
        private string opengstno;
        /// <summary>property for OpenGSTNo</summary>
        public virtual string OpenGSTNo
        {
            // This is free text with no format check in this class.
            get { return opengstno; }
            set { opengstno = value; }
        }
        #endregion // </Properties>
    }
}
