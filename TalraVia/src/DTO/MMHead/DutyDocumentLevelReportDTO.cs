/*
 * Holds one record's worth of values for a document-level report: the document's identity, dates
 * and transaction type, its party, address and transporter fields, and per-document duty, tax,
 * GST, TCS, ITC and discount figures, plus a parallel set of Total-prefixed figures. Each member
 * is a private field behind a plain get/set property, so the class performs no calculation,
 * validation or conversion; whatever fills it decides every value, totals included. Unset decimals
 * read as 0, unset DateTime values as DateTime.MinValue, and unset strings as null, except Label,
 * which starts as an empty string. Properties marked virtual can be overridden by a derived class;
 * the rest return their fields directly.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Derives from ReportPaginationDTO, so an instance can be passed wherever that base type is
    /// expected; the members added here are stored values with no links between them.
    /// </summary>
    public class DutyDocumentLevelReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Label is the only field given an initial value, so it reads as an empty string rather
        /// than null until assigned; assigning null is still accepted because the setter does no
        /// check.
        /// </summary>
        private string label = "";

        /// <summary>
        /// DocumentId is an int, so an unfilled object reports 0, and code reading it cannot tell 0
        /// from a value that was never supplied.
        /// </summary>
        private int documentid;
        /// <summary>
        /// DateTime is a value type, so these dates can never be null; left unset they read as
        /// DateTime.MinValue, and any caller that must show a blank date has to test for that value
        /// itself.
        /// </summary>
        private DateTime documentdate, referencedate;
        private int transactiontypeid;
        /// <summary>
        /// The code and name strings stay null until set, and nothing here keeps them consistent
        /// with transactiontypeid.
        /// </summary>
        private string transactiontypecode, transactiontypename;

        /// <summary>
        /// These strings are stored exactly as given, with no trimming, formatting or length check.
        /// </summary>
        private string documentnumber, referencenumber, partyreferencenumber;
        /// <summary>
        /// PartyReferenceDate follows the same rule as the dates above and reads as
        /// DateTime.MinValue when unset.
        /// </summary>
        private DateTime partyreferencedate;
        /// <summary>
        /// PartyId defaults to 0, and nothing links it to PartyCode or PartyName.
        /// </summary>
        private int partyid;
        private string partycode, partyname, partypanno;
        
        /// <summary>
        /// Each Input field here pairs by name with an Amount field further down, for example
        /// dutybedinput with dutybedamount, but the two are stored independently: setting an Input
        /// never changes its Amount, and no property computes one from the other.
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
        /// <summary>
        /// predutyamount and dutycalculatedon sit beside the duty amounts, and pretaxamount and
        /// taxcalculatedon beside the tax amounts; any relation between an amount and the base it
        /// was calculated on holds only if the filling code sets it that way.
        /// </summary>
        private decimal predutyamount;
        private decimal dutycalculatedon;
        private decimal dutybedamount;
        private decimal dutyaedamount;
        private decimal dutysedamount;
        private decimal dutycessamount;
        private decimal dutyhedamount;
        private decimal dutysertaxamount;
        private decimal pretaxamount;
        private decimal taxcalculatedon;
        private decimal taxstamount;
        private decimal taxscamount;
        private decimal taxascamount;
        private decimal othersamount;
        /// <summary>
        /// realisationvalue is exposed through the virtual RealisationValue, while documentvalue
        /// and basicvalue use non-virtual properties, so only the first can be overridden.
        /// </summary>
        private decimal documentvalue, basicvalue, realisationvalue;

        private string address, vattinnumber, vatcstnumber;

        /// <summary>
        /// The GST fields come in plain and IN-suffixed variants, such as cgstinput and cgstininput
        /// or cgstamount and cgstinamount; each is a separate field with its own property, and
        /// nothing here adds or compares them.
        /// </summary>
        private decimal cgstinput;
        private decimal sgstinput;
        private decimal igstinput;
        private decimal cessgstinput;
        private decimal cgstininput;
        private decimal sgstininput;
        private decimal igstininput;
        private decimal cessgstininput;
        /// <summary>
        /// The third TCS input is named igsttcsininput, and its property IGSTTCSININPUT follows
        /// that name, whereas the CGST and SGST ones have no IN in theirs.
        /// </summary>
        private decimal sgsttcsinput;
        private decimal cgsttcsinput;
        private decimal igsttcsininput;
        private decimal cgstamount;
        private decimal sgstamount;
        private decimal igstamount;
        private decimal cessgstamount;
        private decimal cgstinamount;
        private decimal sgstinamount;
        private decimal igstinamount;
        private decimal cessgstinamount;
        /// <summary>
        /// The percent fields accept any decimal without a range check, so 18 is stored as 18 and
        /// 0.18 as 0.18; the scale is whatever the filling code chose.
        /// </summary>
        private decimal salestaxpercent;
        private decimal purchasetaxpercent;
        private decimal cgsttcsamount;
        private decimal sgsttcsamount;
        private decimal igsttcsamount;
        /// <summary>
        /// The ITC amounts have per-document fields here and Total counterparts below, and each is
        /// exposed through a virtual property.
        /// </summary>
        private decimal cgstitcamount;
        private decimal sgstitcamount;
        private decimal igstitcamount;
        private decimal cessgstitcamount;
        private decimal cessgsttcsamount;
        /// <summary>
        /// No range is enforced on these three decimals, so negative or very large values are kept
        /// as given.
        /// </summary>
        private decimal gsttaxvalamount;
        private decimal discamtamount;
        private decimal discperamount;

        /// <summary>
        /// Each Total field mirrors a per-document field by name, but nothing here sums the
        /// per-document values into it; an object whose totals were never set reports 0 for every
        /// total even when its per-document amounts are non-zero.
        /// </summary>
        private decimal totalcgstamount;
        private decimal totalsgstamount;
        private decimal totaligstamount;
        private decimal totalcessgstamount;
        private decimal totalcgstinamount;
        private decimal totalsgstinamount;
        private decimal totaligstinamount;
        private decimal totalcessgstinamount;
        private decimal totalcgsttcsamount;
        private decimal totalsgsttcsamount;
        private decimal totaligsttcsamount;
        private decimal totalcgstitcamount;
        private decimal totalsgstitcamount;
        private decimal totaligstitcamount;
        private decimal totalcessgstitcamount;
        private decimal totalcessgsttcsamount;
        private decimal totalgsttaxvalamount;
        private decimal totaldiscamtamount;
        private decimal totaldiscperamount;
        /// <summary>
        /// gststatecode is exposed through the POS property rather than a property named after the
        /// field, while statecode has its own StateCode property; the two strings are independent.
        /// </summary>
        private string lrnumber, statecode, gststatecode;
        private DateTime lrdate;
        private string transportername, gstinnumber;
        /// <summary>
        /// taxablevalue and totaltaxablevalue back virtual properties, so a derived class may
        /// return something other than these stored fields.
        /// </summary>
        private decimal taxablevalue;
        private decimal totaltaxablevalue;
        /// <summary>
        /// biztransactionclassid is a separate int from transactiontypeid and also defaults to 0.
        /// </summary>
        private int biztransactionclassid;

        /// <summary>
        /// Only a total is kept for item realisation value; the per-document realisationvalue is
        /// declared with documentvalue and is not summed into this field.
        /// </summary>
        private decimal totalitemrealisationvalue;

        /// <summary>
        /// The duty and tax totals mirror the per-document duty and tax amounts field for field,
        /// and like the GST totals they are only stored, never computed.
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
        private decimal totaldocumentvalue;
        private decimal totalbasicvalue;
        /// <summary>
        /// taxpercent is a third percent value alongside salestaxpercent and purchasetaxpercent,
        /// and no code here chooses between them.
        /// </summary>
        private decimal taxpercent;

        /// <summary>
        /// TCS values come in plain and In variants, each with an input value, a calculated-on base
        /// and a calculated value; only the bases and calculated values have Total counterparts,
        /// and none is derived from another here.
        /// </summary>
        private decimal tcsinputvalue;
        private decimal tcscalculatedvalue;
        private decimal tcscalculatedon;
        private decimal tcsininputvalue;
        private decimal tcsincalculatedvalue;
        private decimal tcsincalculatedon;
        private decimal totaltcscalculatedvalue;
        private decimal totaltcscalculatedon;
        private decimal totaltcsincalculatedvalue;
        private decimal totaltcsincalculatedon;


        /// <summary>
        /// numberofrecords is a long, so a count above int.MaxValue still fits; it defaults to 0
        /// and is not tied to any collection in this class.
        /// </summary>
        private long numberofrecords;

        /// <summary>
        /// Every property in this class is a direct get/set over one private field with no
        /// validation, so assigning null to a string or a negative decimal is accepted as is.
        /// </summary>
        public string PartyPANNo
        {
            get { return partypanno; }
            set { partypanno = value; }
        }
        public string TransporterName
        {
            get { return transportername; }
            set { transportername = value; }
        }
        public string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }
        /// <summary>
        /// POS reads and writes gststatecode; setting StateCode leaves it unchanged, and the
        /// reverse holds too.
        /// </summary>
        public string POS
        {
            get { return gststatecode; }
            set { gststatecode = value; }
        }
        public string StateCode
        {
            get { return statecode; }
            set { statecode = value; }
        }
        /// <summary>
        /// LRDate reads as DateTime.MinValue until set.
        /// </summary>
        public DateTime LRDate
        {
            get { return lrdate; }
            set { lrdate = value; }
        }
        public string GSTINNumber
        {
            get { return gstinnumber; }
            set { gstinnumber = value; }
        }
        /// <summary>
        /// Virtual, so a derived report type can override the getter, and code reading TaxableValue
        /// through such a type may not get the stored field.
        /// </summary>
        public virtual decimal TaxableValue
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }
        public virtual decimal TotalTaxableValue
        {
            get { return totaltaxablevalue; }
            set { totaltaxablevalue = value; }
        }
        public virtual decimal RealisationValue
        {
            get { return realisationvalue; }
            set { realisationvalue = value; }
        }
        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }
        /// <summary>
        /// The GST input and amount properties are non-virtual, unlike the TCS and ITC amount
        /// properties that follow them.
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
        /// <summary>
        /// CGSTINInput differs from CGSTInput only by the IN in its name, yet it returns a
        /// different field, so mixing the two up silently reads the wrong value.
        /// </summary>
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
        /// The TCS input properties are virtual, so an override in a derived class can change what
        /// callers see through the base type.
        /// </summary>
        public virtual decimal SGSTTCSINPUT
        {
            get { return sgsttcsinput; }
            set { sgsttcsinput = value; }
        }
        public virtual decimal CGSTTCSINPUT
        {
            get { return cgsttcsinput; }
            set { cgsttcsinput = value; }
        }
        public virtual decimal IGSTTCSININPUT
        {
            get { return igsttcsininput; }
            set { igsttcsininput = value; }
        }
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
        /// CGSTTCSAMOUNT and its siblings use all-caps names, while the GST amounts above use mixed
        /// case such as CGSTAmount; C# names are case-sensitive, so each must be written exactly.
        /// </summary>
        public virtual decimal CGSTTCSAMOUNT
        {
            get { return cgsttcsamount; }
            set { cgsttcsamount = value; }
        }
        public virtual decimal SGSTTCSAMOUNT
        {
            get { return sgsttcsamount; }
            set { sgsttcsamount = value; }
        }
        public virtual decimal IGSTTCSAMOUNT
        {
            get { return igsttcsamount; }
            set { igsttcsamount = value; }
        }
        public virtual decimal CGSTITCAMOUNT
        {
            get { return cgstitcamount; }
            set { cgstitcamount = value; }
        }
        public virtual decimal SGSTITCAMOUNT
        {
            get { return sgstitcamount; }
            set { sgstitcamount = value; }
        }
        public virtual decimal IGSTITCAMOUNT
        {
            get { return igstitcamount; }
            set { igstitcamount = value; }
        }
        public virtual decimal CESSGSTITCAMOUNT
        {
            get { return cessgstitcamount; }
            set { cessgstitcamount = value; }
        }
        public virtual decimal CESSGSTTCSAMOUNT
        {
            get { return cessgsttcsamount; }
            set { cessgsttcsamount = value; }
        }
        /// <summary>
        /// GSTTAXVALAMOUNT is independent of TaxableValue, and the class does not copy one into the
        /// other.
        /// </summary>
        public virtual decimal GSTTAXVALAMOUNT
        {
            get { return gsttaxvalamount; }
            set { gsttaxvalamount = value; }
        }
        public virtual decimal DISCAMTAMOUNT
        {
            get { return discamtamount; }
            set { discamtamount = value; }
        }
        public virtual decimal DISCPERAMOUNT
        {
            get { return discperamount; }
            set { discperamount = value; }
        }
        /// <summary>
        /// SaleTaxPercent returns salestaxpercent even though the property name is shorter than the
        /// field.
        /// </summary>
        public virtual decimal SaleTaxPercent
        {
            get { return salestaxpercent; }
            set { salestaxpercent = value; }
        }
        public virtual decimal PurchaseTaxPercent
        {
            get { return purchasetaxpercent; }
            set { purchasetaxpercent = value; }
        }
        /// <summary>
        /// TotalItemRealisationValue is stored separately from RealisationValue and is not updated
        /// when RealisationValue changes.
        /// </summary>
        public virtual decimal TotalItemRealisationValue
        {
            get { return totalitemrealisationvalue; }
            set { totalitemrealisationvalue = value; }
        }
        /// <summary>
        /// The Total GST properties only return what was assigned; a caller that wants a sum over
        /// records must compute it and set it.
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
        /// The TCS and ITC totals are virtual like their per-document properties, while the GST
        /// totals just above are not.
        /// </summary>
        public virtual decimal TotalCGSTTCSAMOUNT
        {
            get { return totalcgsttcsamount; }
            set { totalcgsttcsamount = value; }
        }
        public virtual decimal TotalSGSTTCSAMOUNT
        {
            get { return totalsgsttcsamount; }
            set { totalsgsttcsamount = value; }
        }
        public virtual decimal TotalIGSTTCSAMOUNT
        {
            get { return totaligsttcsamount; }
            set { totaligsttcsamount = value; }
        }
        public virtual decimal TotalCGSTITCAMOUNT
        {
            get { return totalcgstitcamount; }
            set { totalcgstitcamount = value; }
        }
        public virtual decimal TotalSGSTITCAMOUNT
        {
            get { return totalsgstitcamount; }
            set { totalsgstitcamount = value; }
        }
        public virtual decimal TotalIGSTITCAMOUNT
        {
            get { return totaligstitcamount; }
            set { totaligstitcamount = value; }
        }
        public virtual decimal TotalCESSGSTITCAMOUNT
        {
            get { return totalcessgstitcamount; }
            set { totalcessgstitcamount = value; }
        }
        public virtual decimal TotalCESSGSTTCSAMOUNT
        {
            get { return totalcessgsttcsamount; }
            set { totalcessgsttcsamount = value; }
        }
        public virtual decimal TotalGSTTAXVALAMOUNT
        {
            get { return totalgsttaxvalamount; }
            set { totalgsttaxvalamount = value; }
        }
        public virtual decimal TotalDISCAMTAMOUNT
        {
            get { return totaldiscamtamount; }
            set { totaldiscamtamount = value; }
        }
        public virtual decimal TotalDISCPERAMOUNT
        {
            get { return totaldiscperamount; }
            set { totaldiscperamount = value; }
        }
        public string Address
        {
            get { return address; }
            set { address = value; }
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
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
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
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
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
        /// DocumentValue and BasicValue are independent stored values; nothing here adds the basic
        /// value, duties and taxes into DocumentValue.
        /// </summary>
        public decimal DocumentValue
        {
            get { return documentvalue; }
            set { documentvalue = value; }
        }
        public decimal BasicValue
        {
            get { return basicvalue; }
            set { basicvalue = value; }
        }
        /// <summary>
        /// Each Input property from PreDutyInput through TaxASCInput returns only its own field and
        /// never reflects a change to the matching Amount.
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
        /// DutyCalculatedOn and TaxCalculatedOn are stored values, not worked out from BasicValue
        /// or PreDutyAmount.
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
        public decimal OthersAmount
        {
            get { return othersamount; }
            set { othersamount = value; }
        }
        /// <summary>
        /// TotalPreDutyAmount and the totals after it are set by the caller, so reading them on a
        /// fresh object gives 0.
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
        public decimal TotalDocumentValue
        {
            get { return totaldocumentvalue; }
            set { totaldocumentvalue = value; }
        }
        public decimal TotalBasicValue
        {
            get { return totalbasicvalue; }
            set { totalbasicvalue = value; }
        }
        /// <summary>
        /// TaxPercent sits alongside SaleTaxPercent and PurchaseTaxPercent, and which one a report
        /// shows is decided outside this class.
        /// </summary>
        public decimal TaxPercent
        {
            get { return taxpercent; }
            set { taxpercent = value; }
        }
        /// <summary>
        /// The TCS value properties are non-virtual, unlike the amount properties named
        /// CGSTTCSAMOUNT and so on.
        /// </summary>
        public decimal TCSInputValue
        {
            get { return tcsinputvalue; }
            set { tcsinputvalue = value; }
        }
        public decimal TCSCalculatedValue
        {
            get { return tcscalculatedvalue; }
            set { tcscalculatedvalue = value; }
        }
        public decimal TCSCalculatedOn 
        {
            get { return tcscalculatedon; }
            set { tcscalculatedon = value; }
        }
        /// <summary>
        /// The In-variant TCS properties return fields separate from the plain TCS ones, so setting
        /// one set leaves the other unchanged.
        /// </summary>
        public decimal TCSInInputValue 
        {
            get { return tcsininputvalue; }
            set { tcsininputvalue = value; }
        }
        public decimal TCSInCalculatedOn 
        {
            get { return tcsincalculatedon; }
            set { tcsincalculatedon = value; }
        }
        public decimal TCSInCalculatedValue 
        {
            get { return tcsincalculatedvalue; }
            set { tcsincalculatedvalue = value; }
        }
        /// <summary>
        /// Totals exist only for the calculated values and their bases; TCSInputValue and
        /// TCSInInputValue have none.
        /// </summary>
        public decimal TotalTCSCalculatedValue 
        {
            get { return totaltcscalculatedvalue; }
            set { totaltcscalculatedvalue = value; }
        }
        public decimal TotalTCSCalculatedOn 
        {
            get { return totaltcscalculatedon; }
            set { totaltcscalculatedon = value; }
        }
        public decimal TotalTCSInCalculatedOn
        {
            get { return totaltcsincalculatedon; }
            set { totaltcsincalculatedon = value; }
        }
        public decimal TotalTCSInCalculatedValue
        {
            get { return totaltcsincalculatedvalue; }
            set { totaltcsincalculatedvalue = value; }
        }
        /// <summary>
        /// Nothing in this class updates NumberOfRecords; it holds whatever count the caller
        /// stores.
        /// </summary>
        public long NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }
        /// <summary>
        /// Label is virtual and the only member initialised to a non-default value, so a new object
        /// returns an empty string unless a derived class overrides the getter.
        /// </summary>
        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }
    }
}
