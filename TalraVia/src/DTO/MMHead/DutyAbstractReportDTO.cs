/*
 * Holds one flat record of identifiers, labels, percentages, input figures, amounts, totals and a
 * record count, each exposed as a get/set property over a private field declared lower in the
 * class. No member computes, validates or links one value to another, so callers must fill every
 * field themselves, including the totals. Unset numbers read as zero, unset code and name strings
 * read as null, and Label reads as an empty string.
 */
namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// The class is neither sealed nor abstract, and only some properties are virtual:
    /// RealisationValue, Label, the six TCS properties, the two percentages, TaxableValue and
    /// TotalTaxableValue. A derived class can therefore change how only those members read or
    /// write.
    /// </summary>
    public  class DutyAbstractReportDTO
    {

        /// <summary>
        /// Because this property is virtual, an override can return something other than the
        /// realisationvalue field. Code that reads the field directly would then disagree with
        /// callers that read the property.
        /// </summary>
        public virtual decimal RealisationValue { get => realisationvalue; set => realisationvalue = value; }
        /// <summary>
        /// The id fields start at 0 when never assigned, so a stored 0 looks the same as an id that
        /// was never set.
        /// </summary>
        public int BIZTransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }

        public int TransactionTypeId { get => transactiontypeid; set => transactiontypeid = value; }
        /// <summary>
        /// TransactionTypeCode and TransactionTypeName have no initializer and return null until
        /// set. Label is different and starts as an empty string.
        /// </summary>
        public string TransactionTypeCode { get => transactiontypecode; set => transactiontypecode = value; }
        public string TransactionTypeName { get => transactiontypename; set => transactiontypename = value; }
        /// <summary>
        /// Each Input property keeps its own field, apart from the matching Amount property further
        /// down. For example, setting DutyBEDInput to 5 leaves DutyBEDAmount at whatever it held
        /// before.
        /// </summary>
        public decimal PreDutyInput { get => predutyinput; set => predutyinput = value; }
        public decimal DutyBEDInput { get => dutybedinput; set => dutybedinput = value; }
        public decimal DutyAEDInput { get => dutyaedinput; set => dutyaedinput = value; }
        public decimal DutySEDInput { get => dutysedinput; set => dutysedinput = value; }
        public decimal DutyCESSInput { get => dutycessinput; set => dutycessinput = value; }
        public decimal DutyHEDInput { get => dutyhedinput; set => dutyhedinput = value; }
        public decimal DutySERTaxInput { get => dutysertaxinput; set => dutysertaxinput = value; }
        public decimal TaxSTInput { get => taxstinput; set => taxstinput = value; }
        public decimal TaxSCInput { get => taxscinput; set => taxscinput = value; }
        public decimal TaxASCInput { get => taxascinput; set => taxascinput = value; }
        public decimal PreDutyAmount { get => predutyamount; set => predutyamount = value; }
        /// <summary>
        /// DutyCalculatedOn and TaxCalculatedOn are plain stored values. Nothing here checks them
        /// against PreDutyAmount, PreTaxAmount or any other figure.
        /// </summary>
        public decimal DutyCalculatedOn { get => dutycalculatedon; set => dutycalculatedon = value; }
        public decimal DutyBEDAmount { get => dutybedamount; set => dutybedamount = value; }
        public decimal DutyAEDAmount { get => dutyaedamount; set => dutyaedamount = value; }
        public decimal DutySEDAmount { get => dutysedamount; set => dutysedamount = value; }
        public decimal DutyCESSAmount { get => dutycessamount; set => dutycessamount = value; }
        public decimal DutyHEDAmount { get => dutyhedamount; set => dutyhedamount = value; }
        public decimal DutySERTaxAmount { get => dutysertaxamount; set => dutysertaxamount = value; }
        public decimal PreTaxAmount { get => pretaxamount; set => pretaxamount = value; }
        public decimal TaxCalculatedOn { get => taxcalculatedon; set => taxcalculatedon = value; }
        public decimal TaxSTAmount { get => taxstamount; set => taxstamount = value; }
        public decimal TaxSCAmount { get => taxscamount; set => taxscamount = value; }
        public decimal TaxASCAmount { get => taxascamount; set => taxascamount = value; }
        public decimal OthersAmount { get => othersamount; set => othersamount = value; }
        public decimal DocumentValue { get => documentvalue; set => documentvalue = value; }
        /// <summary>
        /// This count is a long, unlike the int id properties. It starts at 0 and is never raised
        /// by this class.
        /// </summary>
        public long NumberOfReocrds { get => numberofreocrds; set => numberofreocrds = value; }
        /// <summary>
        /// The label field starts as "", so reading Label before any assignment gives an empty
        /// string rather than null, unless a subclass override changes that.
        /// </summary>
        public virtual string Label { get => label; set => label = value; }

        /// <summary>
        /// The Total properties are not sums kept by this class. If two instances each get
        /// DutyBEDAmount = 10, both still report TotalDutyBEDAmount = 0 until a caller assigns it.
        /// </summary>
        public decimal TotalPreDutyAmount { get => totalpredutyamount; set => totalpredutyamount = value; }
        public decimal TotalDutyCalculatedOn { get => totaldutycalculatedon; set => totaldutycalculatedon = value; }
        public decimal TotalDutyBEDAmount { get => totaldutybedamount; set => totaldutybedamount = value; }
        public decimal TotalDutyAEDAmount { get => totaldutyaedamount; set => totaldutyaedamount = value; }
        public decimal TotalDutySEDAmount { get => totaldutysedamount; set => totaldutysedamount = value; }
        public decimal TotalDutyCESSAmount { get => totaldutycessamount; set => totaldutycessamount = value; }
        public decimal TotalDutyHEDAmount { get => totaldutyhedamount; set => totaldutyhedamount = value; }
        public decimal TotalDutySERTaxAmount { get => totaldutysertaxamount; set => totaldutysertaxamount = value; }
        public decimal TotalPreTaxAmount { get => totalpretaxamount; set => totalpretaxamount = value; }
        public decimal TotalTaxCalculatedOn { get => totaltaxcalculatedon; set => totaltaxcalculatedon = value; }
        public decimal TotalTaxSTAmount { get => totaltaxstamount; set => totaltaxstamount = value; }
        public decimal TotalTaxSCAmount { get => totaltaxscamount; set => totaltaxscamount = value; }
        public decimal TotalTaxASCAmount { get => totaltaxascamount; set => totaltaxascamount = value; }
        public decimal TotalOthersAmount { get => totalothersamount; set => totalothersamount = value; }
        public decimal TotalDocumentValue { get => totaldocumentvalue; set => totaldocumentvalue = value; }
        /// <summary>
        /// BasicValue has its own field, unrelated to TaxableValue or DocumentValue. Assigning any
        /// one of them leaves the others unchanged.
        /// </summary>
        public decimal BasicValue { get => basicvalue; set => basicvalue = value; }
      
        /// <summary>
        /// The plain Input group and the IN-suffixed Input group are two separate sets of four
        /// fields. Filling one set does not fill the other.
        /// </summary>
        public decimal CGSTInput { get => cgstinput; set => cgstinput = value; }
        public decimal SGSTInput { get => sgstinput; set => sgstinput = value; }
        public decimal IGSTInput { get => igstinput; set => igstinput = value; }
        public decimal CESSGSTInput { get => cessgstinput; set => cessgstinput = value; }
        public decimal CGSTINInput { get => cgstininput; set => cgstininput = value; }
        public decimal SGSTINInput { get => sgstininput; set => sgstininput = value; }
        public decimal IGSTINInput { get => igstininput; set => igstininput = value; }
        public decimal CESSGSTINInput { get => cessgstininput; set => cessgstininput = value; }

        /// <summary>
        /// These amounts mirror the Input groups above but are stored separately. Setting CGSTInput
        /// does not change CGSTAmount, and setting CGSTINAmount does not change CGSTAmount.
        /// </summary>
        public decimal CGSTAmount { get => cgstamount; set => cgstamount = value; }
        public decimal SGSTAmount { get => sgstamount; set => sgstamount = value; }
        public decimal IGSTAmount { get => igstamount; set => igstamount = value; }
        public decimal CESSGSTAmount { get => cessgstamount; set => cessgstamount = value; }
        public decimal CGSTINAmount { get => cgstinamount; set => cgstinamount = value; }
        public decimal SGSTINAmount { get => sgstinamount; set => sgstinamount = value; }
        public decimal IGSTINAmount { get => igstinamount; set => igstinamount = value; }
        public decimal CESSGSTINAmount { get => cessgstinamount; set => cessgstinamount = value; }
       



        /// <summary>
        /// These names differ in pattern from the other properties, and IGSTTCSININPUT is backed by
        /// igsttcsininput. Any rename has to keep each property and its field paired, or the getter
        /// and setter will point at another value.
        /// </summary>
        public virtual decimal SGSTTCSINPUT { get => sgsttcsinput; set => sgsttcsinput = value; }
        public virtual decimal CGSTTCSINPUT { get => cgsttcsinput; set => cgsttcsinput = value; }
        public virtual decimal IGSTTCSININPUT { get => igsttcsininput; set => igsttcsininput = value; }
        public virtual decimal CGSTTCSAMOUNT { get => cgsttcsamount; set => cgsttcsamount = value; }
        public virtual decimal SGSTTCSAMOUNT { get => sgsttcsamount; set => sgsttcsamount = value; }
        public virtual decimal IGSTTCSAMOUNT { get => igsttcsamount; set => igsttcsamount = value; }

        /// <summary>
        /// The percentages are stored as given, with no range or scale check, so 18 and 0.18 are
        /// both accepted. SaleTaxPercent, PurchaseTaxPercent and TaxPercent are three independent
        /// fields.
        /// </summary>
        public virtual decimal SaleTaxPercent { get => salestaxpercent; set => salestaxpercent = value; }
        public virtual decimal PurchaseTaxPercent { get => purchasetaxpercent; set => purchasetaxpercent = value; }



        /// <summary>
        /// Like the duty and tax totals, these are only stored here and stay at 0 unless a caller
        /// sets them.
        /// </summary>
        public decimal TotalCGSTAmount { get => totalcgstamount; set => totalcgstamount = value; }
        public decimal TotalSGSTAmount { get => totalsgstamount; set => totalsgstamount = value; }
        public decimal TotalIGSTAmount { get => totaligstamount; set => totaligstamount = value; }
        public decimal TotalCESSGSTAmount { get => totalcessgstamount; set => totalcessgstamount = value; }
        public decimal TotalCGSTINAmount { get => totalcgstinamount; set => totalcgstinamount = value; }
        public decimal TotalSGSTINAmount { get => totalsgstinamount; set => totalsgstinamount = value; }
        public decimal TotalIGSTINAmount { get => totaligstinamount; set => totaligstinamount = value; }
        public decimal TotalCESSGSTINAmount { get => totalcessgstinamount; set => totalcessgstinamount = value; }

        /// <summary>
        /// The backing fields are private and carry no initializers except label. All numeric
        /// fields therefore start at 0 or 0m.
        /// </summary>
        int transactiontypeid, biztransactionclassid;
        /// <summary>
        /// Only label is initialized to "". The other two strings in this declaration stay null.
        /// </summary>
        string transactiontypecode, transactiontypename,label="";

        decimal predutyinput, dutybedinput, dutyaedinput, dutysedinput, dutycessinput, dutyhedinput, dutysertaxinput;
        decimal taxstinput, taxscinput, taxascinput;
        decimal predutyamount, dutycalculatedon, dutybedamount, dutyaedamount, dutysedamount, dutycessamount, dutyhedamount, dutysertaxamount;
        decimal pretaxamount, taxcalculatedon, taxstamount, taxscamount, taxascamount;
        decimal othersamount, documentvalue;
        decimal totalpredutyamount, totaldutycalculatedon, totaldutybedamount, totaldutyaedamount, totaldutysedamount, totaldutycessamount, totaldutyhedamount, totaldutysertaxamount;
        decimal totalpretaxamount, totaltaxcalculatedon, totaltaxstamount, totaltaxscamount, totaltaxascamount;
        decimal totalothersamount, totaldocumentvalue;
        decimal cgstinput, sgstinput, igstinput, cessgstinput;
        decimal cgstininput, sgstininput, igstininput, cessgstininput;


        decimal cgstamount, sgstamount, igstamount, cessgstamount;
        decimal cgstinamount , sgstinamount , igstinamount , cessgstinamount;

        decimal totalcgstamount, totalsgstamount, totaligstamount;
        decimal totalcessgstamount;
        decimal totalcgstinamount, totalsgstinamount, totaligstinamount;
        decimal totalcessgstinamount;


        /// <summary>
        /// These fields back the percentage and TCS properties declared higher up. Each property
        /// reads and writes exactly one field here.
        /// </summary>
        decimal salestaxpercent, purchasetaxpercent;
        decimal cgsttcsamount, sgsttcsamount, igsttcsamount;
        decimal sgsttcsinput;
        decimal cgsttcsinput;
        decimal igsttcsininput;
        decimal realisationvalue;
        /// <summary>
        /// The field's spelling matches the NumberOfReocrds property, and the property's getter and
        /// setter both refer to this name.
        /// </summary>
        long numberofreocrds;
        decimal basicvalue;
        /// <summary>
        /// This field and the two after it back the properties that follow directly below, not the
        /// ones declared earlier in the class.
        /// </summary>
        decimal taxablevalue;
        decimal totaltaxablevalue;
        decimal taxpercent;
        /// <summary>
        /// TaxableValue and TotalTaxableValue are virtual but TaxPercent is not. A subclass can
        /// therefore override the taxable figures but not the percentage stored with them.
        /// </summary>
        public virtual decimal TaxableValue { get => taxablevalue; set => taxablevalue = value; }
        public virtual decimal TotalTaxableValue { get => totaltaxablevalue; set => totaltaxablevalue = value; }
        public decimal TaxPercent { get => taxpercent; set => taxpercent = value; }
    }
}
