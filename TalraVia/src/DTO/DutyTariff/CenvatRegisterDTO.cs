/*
 * Holds one flat report row of document, party, address, item, duty, tax, GST, forms and
 * running-total columns, built on ReportPaginationDTO so the inherited members come with every
 * row. Each public property reads and writes only its own private field, so members share no state
 * and can be set in any order. Nothing is computed or cross-checked here: amounts, totals, ids and
 * the record count come back exactly as the filling code assigned them. Related columns such as an
 * id with its code and name, or a base value with its input and amount, are stored side by side
 * and never kept in step by the class.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;
using Evrenia.DevadminDAL.DTO;

namespace TalraVia.DTO.DutyTariff
{
    /// <summary>
    /// One row of the excise, service-tax and GST input-credit register report. Every member is a
    /// plain field-backed property with no validation, so the filling code alone decides which
    /// columns are meaningful for a given register.
    /// </summary>
    public class CenvatRegisterDTO : ReportPaginationDTO
    {
		/// <summary>
		/// This is the only string field with an initial value. A new row returns an empty Label
		/// rather than null, while every other string property stays null until it is assigned.
		/// </summary>
		private string label = "";
		/// <summary>
		/// An unassigned DateTime field holds DateTime.MinValue, not null. Code that reads these
		/// dates cannot tell "not loaded" from a real date unless it compares against MinValue.
		/// </summary>
		private DateTime documentdate;
		/// <summary>
		/// DocumentId and DocumentDetailId are independent ints. Setting one never updates the
		/// other, and both read 0 until assigned, so an unfilled id cannot be told apart from one
		/// that was really 0.
		/// </summary>
		private int documentid;
		/// <summary>
		/// ReferenceDate is kept apart from DocumentDate and PartyReferenceDate. Each date pairs by
		/// name with a number field, but assigning the number leaves its date at the default.
		/// </summary>
		private DateTime referencedate;
		private int documentdetailid;
		/// <summary>
		/// The transaction type id, code and name are three independent fields. Changing
		/// TransactionTypeId does not refresh the code or name, so a caller that edits one has to
		/// set the others to keep the row consistent. The same holds for the party, city, VAT
		/// commodity and business transaction class groups further down.
		/// </summary>
		private int transactiontypeid;
		private string transactiontypecode;
		private string transactiontypename;
		private string documentnumber;
		private string referencenumber;
		private string partyreferencenumber;
		private DateTime partyreferencedate;
		/// <summary>
		/// PartyId stands apart from PartyBranchCode and PartyBranchName further down. The branch
		/// has no id field of its own in this class, so only the party can be matched by id.
		/// </summary>
		private int partyid;
		private string partycode;
		private string partyname;		
		/// <summary>
		/// The decimal amount fields start at zero. A column that was never filled looks the same
		/// as a genuine zero amount.
		/// </summary>
		private decimal totalnetvalue;
		/// <summary>
		/// totalitembasicvalue and totalnetvalue are declared among the row fields rather than in
		/// the Total* block below, and neither has a field of the same name without the prefix.
		/// </summary>
		private decimal totalitembasicvalue;
		/// <summary>
		/// Because totalquantity is a decimal, a fractional quantity such as 2.75 is stored exactly
		/// in base ten rather than as a binary approximation, so sums that callers build from it do
		/// not drift.
		/// </summary>
		private decimal totalquantity;
		/// <summary>
		/// ItemName is the only item descriptor here. The row holds no item id or item code.
		/// </summary>
		private string itemname;
		private string exciseregisternumber;
		/// <summary>
		/// Address1, Address2 and Address3 are independent of the single Address field declared
		/// further down. Filling Address does not split it into lines, and filling the three lines
		/// does not build Address.
		/// </summary>
		private string address1;
        private string address2;
        private string address3;		
		/// <summary>
		/// DutyTariffCode and UOMCode are plain strings. Nothing checks them against any list, and
		/// both stay null until assigned.
		/// </summary>
		private string dutytariffcode;
        private string uomcode;
        /// <summary>
        /// The pre-document reference has an id, a number and a date. The pre-pre reference below
        /// has only a number and a date, so that one cannot be matched by id from this row.
        /// </summary>
        private int predocumentid;
        private string predocumentnumber;
        private DateTime predocumentdate;
        /// <summary>
        /// Each Input field here has an Amount field with the same stem: PreDuty, BED, AED, SED,
        /// CESS, HED and SERTax for the duty group, and ST, SC and ASC for the tax group. The class
        /// never multiplies or compares an input against its amount.
        /// </summary>
        private decimal predutyinput;
        private decimal dutybedinput;
        private decimal dutyaedinput;
        private decimal dutysedinput;
        private decimal dutycessinput;
        private decimal dutyhedinput;
        private decimal dutysertaxinput;
		private decimal taxstinput;
        private decimal taxscinput;
        private decimal taxascinput;
        private decimal predutyamount;
        /// <summary>
        /// dutycalculatedon sits with the duty Input and Amount fields as a separate stored value.
        /// No amount is derived from it here.
        /// </summary>
        private decimal dutycalculatedon;
        private decimal dutybedamount;
        private decimal dutyaedamount;
        private decimal dutysedamount;
        private decimal dutycessamount;
        private decimal dutyhedamount;
        private decimal dutysertaxamount;
        /// <summary>
        /// PreTaxAmount has no Input counterpart, unlike PreDutyAmount, which pairs with
        /// PreDutyInput.
        /// </summary>
        private decimal pretaxamount;
        /// <summary>
        /// taxcalculatedon stands beside the ST, SC and ASC columns in the same way that
        /// dutycalculatedon stands beside the duty columns. It is stored only.
        /// </summary>
        private decimal taxcalculatedon;
        private decimal taxstamount;
        private decimal taxscamount;
        private decimal taxascamount;
        /// <summary>
        /// OthersAmount has no Input counterpart. Its only partner is TotalOthersAmount.
        /// </summary>
        private decimal othersamount;
		/// <summary>
		/// The VAT commodity has an id and a code but no name field. VATTINNumber, VATCSTNumber,
		/// VATCategory and VATSection are free strings with no length or format check.
		/// </summary>
		private int vatcommodityid;
        private string vatcommoditycode;
        private string partybranchcode;
        private string partybranchname;
        private string vattinnumber;
        private string vatcstnumber;
        /// <summary>
        /// The business transaction class has a code and an id but no name. Like the other id
        /// groups, the two are not kept in step.
        /// </summary>
        private string biztransactionclasscode;
        private int biztransactionclassid;
        private string vatcategory;
        private string vatsection;
        private string address;
        /// <summary>
        /// PortCode and LRNumber are free strings that are stored and returned unchanged.
        /// </summary>
        private string portcode;
        private string prepredocumentnumber;
        private DateTime prepredocumentdate;
        /// <summary>
        /// requireddeliverydate also defaults to DateTime.MinValue. Subtracting that from a real
        /// DocumentDate gives a span of about two thousand years rather than an error, so date
        /// arithmetic must rule it out first.
        /// </summary>
        private DateTime requireddeliverydate;
        private string lrnumber;
        /// <summary>
        /// transactionactualquantity is held apart from totalquantity. Nothing here reconciles the
        /// two, so they can differ on the same row.
        /// </summary>
        private decimal transactionactualquantity;
        /// <summary>
        /// These status fields are bytes, so each can only hold values from 0 to 255.
        /// </summary>
        private byte formsreceivedstatus;
        /// <summary>
        /// The received forms group of type, number and value mirrors the issued group below. The
        /// two groups never read each other.
        /// </summary>
        private string formsreceivedtype;
        private string formsreceivednumber;
        private decimal formsreceivedvalue;
        /// <summary>
        /// An int status has to be cast to byte. In an unchecked context, (byte)256 gives 0 and
        /// (byte)300 gives 44 without warning, while a checked cast throws OverflowException.
        /// </summary>
        private byte formsissuedstatus;
        private string formsissuedtype;
        private string formsissuednumber;
        private decimal formsissuedvalue;
        /// <summary>
        /// The city id, code and name are independent fields. CityId stays 0 and the strings stay
        /// null unless the caller fills them.
        /// </summary>
        private int cityid;
        private string citycode;
        private string cityname;
        /// <summary>
        /// SectionType is a plain int that is stored and returned as given. No range is enforced
        /// here.
        /// </summary>
        private int sectiontype;        
        /// <summary>
        /// These Total* fields sit beside the per-row amounts of the same name. Nothing in this
        /// class sums them; they hold whatever value is assigned.
        /// </summary>
        private decimal totalpredutyamount;
        private decimal totaldutycalculatedon;
        private decimal totaldutybedamount;
        private decimal totaldutyaedamount;
        private decimal totaldutysedamount;
        private decimal totaldutycessamount;
        private decimal totaldutyhedamount;
        private decimal totaldutysertaxamount;
        private decimal totalpretaxamount;
        private decimal totaltaxcalculatedon;
        private decimal totaltaxstamount;
        private decimal totaltaxscamount;
        private decimal totaltaxascamount;
        private decimal totalothersamount;
        /// <summary>
        /// totaldocumentvalue and totalitemvalue have no per-row field of the same name in this
        /// class. Their values come only from whatever the caller assigns.
        /// </summary>
        private decimal totaldocumentvalue;
        private decimal totalitemvalue;
        /// <summary>
        /// This field backs TotalTotalItemBasicValue and is separate from totalitembasicvalue
        /// above. Writing one leaves the other unchanged.
        /// </summary>
        private decimal totaltotalitembasicvalue;
        /// <summary>
        /// These two pair with formsreceivedvalue and formsissuedvalue. No row value is ever added
        /// into them here.
        /// </summary>
        private decimal totalformsreceivedvalue;
        private decimal totalformsissuedvalue;
		
		/// <summary>
		/// The GST columns follow a fixed pattern. There are input and amount fields for CGST,
		/// SGST, IGST and cess, each in a plain form and an "IN" form, and each amount has a
		/// matching Total* field. Adding a GST component means adding all of its matching members.
		/// </summary>
		private decimal cgstinput;
        private decimal sgstinput;
        private decimal igstinput;
        private decimal cessgstinput;
        private decimal cgstininput;
        private decimal sgstininput;
        private decimal igstininput;
        private decimal cessgstininput;
        private decimal cgstamount;
        private decimal sgstamount;
        private decimal igstamount;
        private decimal cessgstamount;
        private decimal cgstinamount;
        private decimal sgstinamount;
        private decimal igstinamount;
        private decimal cessgstinamount;
        private decimal totalcgstamount;
        private decimal totalsgstamount;
        private decimal totaligstamount;
        private decimal totalcessgstamount;
        private decimal totalcgstinamount;
        private decimal totalsgstinamount;
        private decimal totaligstinamount;
        private decimal totalcessgstinamount;
        /// <summary>
        /// taxablevalue and totaltaxablevalue back the only virtual amount properties. Inside this
        /// class they are read only through the base getters.
        /// </summary>
        private decimal taxablevalue;
        private decimal totaltaxablevalue;
        /// <summary>
        /// This is a long rather than an int, so a record count above int.MaxValue (2,147,483,647)
        /// still fits.
        /// </summary>
        private long numberofrecords;

        public int SectionType
        {
            get { return sectiontype; }
            set { sectiontype = value; }
        }

        public int CityId
        {
            get { return cityid; }
            set { cityid = value; }
        }
        public string CityCode
        {
            get { return citycode; }
            set { citycode = value; }
        }
        public string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }               
        /// <summary>
        /// The getter returns a byte, which an int variable accepts with no cast through implicit
        /// widening. Only the reverse direction needs a cast.
        /// </summary>
        public byte FormsReceivedStatus
        {
            get { return formsreceivedstatus; }
            set { formsreceivedstatus = value; }
        }
        public string FormsReceivedType
        {
            get { return formsreceivedtype; }
            set { formsreceivedtype = value; }
        }
        public string FormsReceivedNumber
        {
            get { return formsreceivednumber; }
            set { formsreceivednumber = value; }
        }
        public decimal FormsReceivedValue
        {
            get { return formsreceivedvalue; }
            set { formsreceivedvalue = value; }
        }
        public byte FormsIssuedStatus
        {
            get { return formsissuedstatus; }
            set { formsissuedstatus = value; }
        }
        public string FormsIssuedType
        {
            get { return formsissuedtype; }
            set { formsissuedtype = value; }
        }
        public string FormsIssuedNumber
        {
            get { return formsissuednumber; }
            set { formsissuednumber = value; }
        }
        public decimal FormsIssuedValue
        {
            get { return formsissuedvalue; }
            set { formsissuedvalue = value; }
        }

        public string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }
        
        public string Address
        {
            get { return address; }
            set { address = value; }
        }
        public string PortCode
        {
            get { return portcode; }
            set { portcode = value; }
        }
        public string PrePreDocumentNumber
        {
            get { return prepredocumentnumber; }
            set { prepredocumentnumber = value; }
        }
        /// <summary>
        /// If only PrePreDocumentNumber is set, this date still reads DateTime.MinValue. A reader
        /// must check for that value before showing or comparing the date.
        /// </summary>
        public DateTime PrePreDocumentDate
        {
            get { return prepredocumentdate; }
            set { prepredocumentdate = value; }
        }
        public DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set { requireddeliverydate = value; }
        }

        /// <summary>
        /// TransactionActualQuantity is returned exactly as stored. It is not bounded by
        /// TotalQuantity or checked against it.
        /// </summary>
        public decimal TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }        
        public string VATCategory
        {
            get { return vatcategory; }
            set { vatcategory = value; }
        }	
        public string VATSection
        {
            get { return vatsection; }
            set { vatsection = value; }
        }		
        /// <summary>
        /// VATCommodityId reads 0 until assigned. Setting it does not change VATCommodityCode.
        /// </summary>
        public int VATCommodityId
        {
            get { return vatcommodityid; }
            set { vatcommodityid = value; }
        }
        public string VATCommodityCode
        {
            get { return vatcommoditycode; }
            set { vatcommoditycode = value; }
        }
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        public string VATTINNumber
        {
            get { return vattinnumber; }
            set { vattinnumber = value; }
        }
        public string VATCSTNumber
        {
            get { return vatcstnumber; }
            set { vatcstnumber = value; }
        }
        public string BIZTransactionClassCode
        {
            get { return biztransactionclasscode; }
            set { biztransactionclasscode = value; }
        }
        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }

		/// <summary>
		/// The setter stores the full DateTime, including any time of day and its Kind, so two rows
		/// dated the same day can compare unequal if their times differ.
		/// </summary>
		public DateTime DocumentDate
		{
			get { return documentdate; }
			set { documentdate = value; }
		}		
		public int DocumentId
		{
			get { return documentid; }
			set { documentid = value; }
		}		
		public DateTime ReferenceDate
		{
			get { return referencedate; }
			set { referencedate = value; }
		}		
		public DateTime PartyReferenceDate
		{
			get { return partyreferencedate; }
			set { partyreferencedate = value; }
		}
		public int DocumentDetailId
		{
			get { return documentdetailid; }
			set { documentdetailid = value; }
		}		
		public int TransactionTypeId
		{
			get { return transactiontypeid; }
			set { transactiontypeid = value; }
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
		public string DocumentNumber
		{
			get { return documentnumber; }
			set { documentnumber = value; }
		}		
		public string ReferenceNumber
		{
			get { return referencenumber; }
			set { referencenumber = value; }
		}		
		public string PartyReferenceNumber
		{
			get { return partyreferencenumber; }
			set { partyreferencenumber = value; }
		}	
		public int PartyId
		{
			get { return partyid; }
			set { partyid = value; }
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
		/// <summary>
		/// TotalNetValue is a plain stored value. It is not the sum of any amount columns on this
		/// row.
		/// </summary>
		public decimal TotalNetValue
		{
			get { return totalnetvalue; }
			set { totalnetvalue = value; }
		}
		public decimal TotalQuantity
		{
			get { return totalquantity; }
			set { totalquantity = value; }
		}
		public decimal TotalItemBasicValue
		{
			get { return totalitembasicvalue; }
			set { totalitembasicvalue = value; }
		}
		public string ItemName
		{
			get { return itemname; }
			set { itemname = value; }
		}
		/// <summary>
		/// UOMCode is returned as stored. It is not matched against TotalQuantity or
		/// TransactionActualQuantity.
		/// </summary>
		public string UOMCode
		{
			get { return uomcode; }
			set { uomcode = value; }
		}
		public string ExciseRegisterNumber
		{
			get { return exciseregisternumber; }
			set { exciseregisternumber = value; }
		}	
        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }
        public string Address3
        {
            get { return address3; }
            set { address3 = value; }
        }
        public string DutyTariffCode
        {
            get { return dutytariffcode; }
            set { dutytariffcode = value; }
        }      
        /// <summary>
        /// PreDocumentId reads 0 until assigned, and it is not checked against PreDocumentNumber or
        /// PreDocumentDate.
        /// </summary>
        public int PreDocumentId
        {
            get { return predocumentid; }
            set { predocumentid = value; }
        }
        public DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }
        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }
        /// <summary>
        /// PreDutyInput is stored only. PreDutyAmount does not change when this value is set.
        /// </summary>
        public decimal PreDutyInput
        {
            get { return predutyinput; }
            set { predutyinput = value; }
        }
        public decimal DutyBEDInput
        {
            get { return dutybedinput; }
            set { dutybedinput = value; }
        }
        public decimal DutyAEDInput
        {
            get { return dutyaedinput; }
            set { dutyaedinput = value; }
        }
        public decimal DutySEDInput
        {
            get { return dutysedinput; }
            set { dutysedinput = value; }
        }
        public decimal DutyCESSInput
        {
            get { return dutycessinput; }
            set { dutycessinput = value; }
        }
        public decimal DutyHEDInput
        {
            get { return dutyhedinput; }
            set { dutyhedinput = value; }
        }
        public decimal DutySERTaxInput
        {
            get { return dutysertaxinput; }
            set { dutysertaxinput = value; }
        }        
        public decimal TaxSTInput
        {
            get { return taxstinput; }
            set { taxstinput = value; }
        }
        public decimal TaxSCInput
        {
            get { return taxscinput; }
            set { taxscinput = value; }
        }
        public decimal TaxASCInput
        {
            get { return taxascinput; }
            set { taxascinput = value; }
        }        
        public decimal PreDutyAmount
        {
            get { return predutyamount; }
            set { predutyamount = value; }
        }
        /// <summary>
        /// With DutyCalculatedOn set to 1000 and DutyBEDInput set to 10, DutyBEDAmount still reads
        /// 0 until the caller assigns it. The base, the input and the amount are never derived from
        /// one another here.
        /// </summary>
        public decimal DutyCalculatedOn
        {
            get { return dutycalculatedon; }
            set { dutycalculatedon = value; }
        }
        public decimal DutyBEDAmount
        {
            get { return dutybedamount; }
            set { dutybedamount = value; }
        }
        public decimal DutyAEDAmount
        {
            get { return dutyaedamount; }
            set { dutyaedamount = value; }
        }
        public decimal DutySEDAmount
        {
            get { return dutysedamount; }
            set { dutysedamount = value; }
        }
        public decimal DutyCESSAmount
        {
            get { return dutycessamount; }
            set { dutycessamount = value; }
        }
        public decimal DutyHEDAmount
        {
            get { return dutyhedamount; }
            set { dutyhedamount = value; }
        }
        public decimal DutySERTaxAmount
        {
            get { return dutysertaxamount; }
            set { dutysertaxamount = value; }
        }
        public decimal PreTaxAmount
        {
            get { return pretaxamount; }
            set { pretaxamount = value; }
        }
        /// <summary>
        /// TaxCalculatedOn works the same way for the tax group. Setting it to 500 leaves
        /// TaxSTAmount, TaxSCAmount and TaxASCAmount as they were.
        /// </summary>
        public decimal TaxCalculatedOn
        {
            get { return taxcalculatedon; }
            set { taxcalculatedon = value; }
        }
        public decimal TaxSTAmount
        {
            get { return taxstamount; }
            set { taxstamount = value; }
        }
        public decimal TaxSCAmount
        {
            get { return taxscamount; }
            set { taxscamount = value; }
        }
        public decimal TaxASCAmount
        {
            get { return taxascamount; }
            set { taxascamount = value; }
        }
        /// <summary>
        /// OthersAmount is not added into any other amount on the row, and it does not feed
        /// TotalOthersAmount.
        /// </summary>
        public decimal OthersAmount
        {
            get { return othersamount; }
            set { othersamount = value; }
        }
        public decimal TotalFormsReceivedValue 
        {
            get { return totalformsreceivedvalue; }
            set { totalformsreceivedvalue = value; }
        }
        public decimal TotalFormsIssuedValue
        {
            get { return totalformsissuedvalue; }
            set { totalformsissuedvalue = value; }
        }        

        /// <summary>
        /// Two rows with PreDutyAmount 100 and 250 both keep TotalPreDutyAmount at 0 unless the
        /// caller writes 350 into it. The Total* setters accept any value, including one that
        /// disagrees with the rows.
        /// </summary>
        public decimal TotalPreDutyAmount
        {
            get { return totalpredutyamount; }
            set { totalpredutyamount = value; }
        }
        public decimal TotalDutyCalculatedOn
        {
            get { return totaldutycalculatedon; }
            set { totaldutycalculatedon = value; }
        }
        public decimal TotalDutyBEDAmount
        {
            get { return totaldutybedamount; }
            set { totaldutybedamount = value; }
        }
        public decimal TotalDutyAEDAmount
        {
            get { return totaldutyaedamount; }
            set { totaldutyaedamount = value; }
        }
        public decimal TotalDutySEDAmount
        {
            get { return totaldutysedamount; }
            set { totaldutysedamount = value; }
        }
        public decimal TotalDutyCESSAmount
        {
            get { return totaldutycessamount; }
            set { totaldutycessamount = value; }
        }
        public decimal TotalDutyHEDAmount
        {
            get { return totaldutyhedamount; }
            set { totaldutyhedamount = value; }
        }
        public decimal TotalDutySERTaxAmount
        {
            get { return totaldutysertaxamount; }
            set { totaldutysertaxamount = value; }
        }
        public decimal TotalPreTaxAmount
        {
            get { return totalpretaxamount; }
            set { totalpretaxamount = value; }
        }
        public decimal TotalTaxCalculatedOn
        {
            get { return totaltaxcalculatedon; }
            set { totaltaxcalculatedon = value; }
        }
        public decimal TotalTaxSTAmount
        {
            get { return totaltaxstamount; }
            set { totaltaxstamount = value; }
        }
        public decimal TotalTaxSCAmount
        {
            get { return totaltaxscamount; }
            set { totaltaxscamount = value; }
        }
        public decimal TotalTaxASCAmount
        {
            get { return totaltaxascamount; }
            set { totaltaxascamount = value; }
        }
        public decimal TotalOthersAmount
        {
            get { return totalothersamount; }
            set { totalothersamount = value; }
        }      
        /// <summary>
        /// TotalDocumentValue and TotalItemValue have no per-row partner property. Whatever the
        /// caller assigns is returned unchanged.
        /// </summary>
        public decimal TotalDocumentValue
        {
            get { return totaldocumentvalue; }
            set { totaldocumentvalue = value; }
        }
        public decimal TotalItemValue
        {
            get { return totalitemvalue; }
            set { totalitemvalue = value; }
        }
        /// <summary>
        /// The doubled "Total" prefix is part of the public member name. It is kept distinct from
        /// TotalItemBasicValue, which holds the per-row basic value.
        /// </summary>
        public decimal TotalTotalItemBasicValue
		{
			get { return totaltotalitembasicvalue; }
			set { totaltotalitembasicvalue = value; }
        }
		
		/// <summary>
		/// CGSTInput and CGSTINInput are separate fields. Setting one leaves the other at its own
		/// value, and the same holds for the SGST, IGST and cess pairs.
		/// </summary>
		public decimal CGSTInput
        {
            get { return cgstinput; }
            set { cgstinput = value; }
        }
        public decimal SGSTInput
        {
            get { return sgstinput; }
            set { sgstinput = value; }
        }
        public decimal IGSTInput
        {
            get { return igstinput; }
            set { igstinput = value; }
        }
        public decimal CESSGSTInput
        {
            get { return cessgstinput; }
            set { cessgstinput = value; }
        }
        public decimal CGSTINInput
        {
            get { return cgstininput; }
            set { cgstininput = value; }
        }
        public decimal SGSTINInput
        {
            get { return sgstininput; }
            set { sgstininput = value; }
        }
        public decimal IGSTINInput
        {
            get { return igstininput; }
            set { igstininput = value; }
        }
        public decimal CESSGSTINInput
        {
            get { return cessgstininput; }
            set { cessgstininput = value; }
        }
        /// <summary>
        /// CGSTAmount is not derived from CGSTInput or TaxableValue. Each GST amount holds exactly
        /// what was assigned.
        /// </summary>
        public decimal CGSTAmount
        {
            get { return cgstamount; }
            set { cgstamount = value; }
        }
        public decimal SGSTAmount
        {
            get { return sgstamount; }
            set { sgstamount = value; }
        }
        public decimal IGSTAmount
        {
            get { return igstamount; }
            set { igstamount = value; }
        }
        public decimal CESSGSTAmount
        {
            get { return cessgstamount; }
            set { cessgstamount = value; }
        }

        public decimal CGSTINAmount
        {
            get { return cgstinamount; }
            set { cgstinamount = value; }
        }
        public decimal SGSTINAmount
        {
            get { return sgstinamount; }
            set { sgstinamount = value; }
        }
        public decimal IGSTINAmount
        {
            get { return igstinamount; }
            set { igstinamount = value; }
        }
        public decimal CESSGSTINAmount
        {
            get { return cessgstinamount; }
            set { cessgstinamount = value; }
        }

        /// <summary>
        /// Rows with CGSTAmount 18 and 27 leave TotalCGSTAmount at 0 on each unless the caller sets
        /// it, for example to 45.
        /// </summary>
        public decimal TotalCGSTAmount
        {
            get { return totalcgstamount; }
            set { totalcgstamount = value; }
        }

        public decimal TotalSGSTAmount
        {
            get { return totalsgstamount; }
            set { totalsgstamount = value; }
        }

        public decimal TotalIGSTAmount
        {
            get { return totaligstamount; }
            set { totaligstamount = value; }
        }

        public decimal TotalCESSGSTAmount
        {
            get { return totalcessgstamount; }
            set { totalcessgstamount = value; }
        }

        public decimal TotalCGSTINAmount
        {
            get { return totalcgstinamount; }
            set { totalcgstinamount = value; }
        }

        public decimal TotalSGSTINAmount
        {
            get { return totalsgstinamount; }
            set { totalsgstinamount = value; }
        }

        public decimal TotalIGSTINAmount
        {
            get { return totaligstinamount; }
            set { totaligstinamount = value; }
        }

        public decimal TotalCESSGSTINAmount
        {
            get { return totalcessgstinamount; }
            set { totalcessgstinamount = value; }
        }
        /// <summary>
        /// TaxableValue, TotalTaxableValue and Label are the only virtual members. A derived row
        /// type can override them, so reading the base field directly can give a different result
        /// from reading the property.
        /// </summary>
        public virtual decimal TaxableValue
        {
            // A derived type that overrides this getter changes what report code reading
            // TaxableValue sees, while the stored field keeps its assigned value.
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }

        public virtual decimal TotalTaxableValue
        {
            get { return totaltaxablevalue; }
            set { totaltaxablevalue = value; }
        }
        /// <summary>
        /// This is set by the caller along with the row data. The class does not count anything
        /// itself.
        /// </summary>
        public long NumberOfRecords
        {
            // An int count widens to this long with no cast. Narrowing back to int needs an
            // explicit cast, which in an unchecked context wraps any count above int.MaxValue into
            // a negative or smaller number.
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }
        /// <summary>
        /// The getter is virtual, so an override may return something other than the empty-string
        /// default set on the field.
        /// </summary>
        public virtual string Label
        {
            // The setter stores null as given. After Label is set to null, the empty-string
            // default is gone and the base getter returns null.
            get { return label; }
            set { label = value; }
        }
    }
}
