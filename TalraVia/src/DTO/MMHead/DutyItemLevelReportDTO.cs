/*
 * Carries one row of an item-level duty and tax report as a mutable bag of values: item and
 * transaction identity, per-item input and amount figures for the duty, tax, CGST, SGST, IGST and
 * CESS columns, and a parallel set of Total-prefixed figures, plus ModuleId, NumberOfRecords and
 * Label. Every property reads and writes one private field of its own with no validation,
 * conversion or cross-field calculation, so whatever fills the object decides every value and any
 * relation between the item and total columns. The setters can run in any order, and the last
 * write to a property wins. Five members are virtual, so a derived type can replace how those
 * particular values are read or stored.
 */
namespace TalraVia.DTO.MMHead
{
    public class DutyItemLevelReportDTO
    {
        /// <summary>
        /// Identity fields: the ints start at 0 and the strings at null on a new instance, so a
        /// reader cannot tell an unset id from an id that was set to 0.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int transactiontypeid;
        private string transactiontypecode;
        private string transactiontypename;
        private string vatcommoditycode;
        /// <summary>
        /// Fields ending in input sit beside fields ending in amount for the same column, but the
        /// class keeps no link between them: setting DutyBEDInput to 12 leaves DutyBEDAmount at
        /// whatever it held before, 0 on a fresh object.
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
        /// The per-item duty block and the tax block each hold a pre-amount and a calculated-on
        /// value stored apart from their component amounts, and no value here is derived from
        /// another.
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
        private decimal itemvalue;
        private decimal itembasicvalue;
        private decimal totalqty;
        private string uomcode;
        private int hsnid;
        private string hsncode;
        private string hsnname;
        private decimal itemrealisationvalue;
        /// <summary>
        /// Total-prefixed fields are stored, not summed: with two rows whose DutyBEDAmount are 10
        /// and 15, TotalDutyBEDAmount stays 0 on each row until some caller writes 25, or any other
        /// number, into it.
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
        private decimal totalitemvalue;
        private decimal totalitembasicvalue;
        private decimal totalitemrealisationvalue;
        /// <summary>
        /// Two input sets follow: the fields with in before input, such as cgstininput, are
        /// separate from the plain ones, such as cgstinput, each with its own property, so filling
        /// one set leaves the other at 0.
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
        /// The amount fields repeat the same split, plain and in-suffixed, one field per column and
        /// per set, with no shared storage between the two sets.
        /// </summary>
        private decimal cgstamount;
        private decimal sgstamount;
        private decimal igstamount;
        private decimal cessgstamount;
        private decimal cgstinamount;
        private decimal sgstinamount;
        private decimal igstinamount;
        private decimal cessgstinamount;
        /// <summary>
        /// Totals for both sets, again independent of the per-item amounts above them.
        /// </summary>
        private decimal totalcgstamount;
        private decimal totalsgstamount;
        private decimal totaligstamount;
        private decimal totalcessgstamount;
        private decimal totalcgstinamount;
        private decimal totalsgstinamount;
        private decimal totaligstinamount;
        private decimal totalcessgstinamount;
        private int biztransactionclassid;
        /// <summary>
        /// The taxable value and its total are plain stored decimals like the rest, and both are
        /// exposed through virtual properties.
        /// </summary>
        private decimal taxablevalue;
        private decimal totaltaxablevalue;
        /// <summary>
        /// Only three TCS inputs exist, and the IGST one carries an extra in in both its field and
        /// its property name, so code that binds by name must use IGSTTCSININPUT exactly.
        /// </summary>
        private decimal sgsttcsinput;
        private decimal cgsttcsinput;
        private decimal igsttcsininput;
        /// <summary>
        /// The ITC amounts have item and total forms like the other columns; the totals are
        /// declared in CGST, IGST, SGST order, which has no effect on behaviour.
        /// </summary>
        private decimal cgstitcamount;
        private decimal sgstitcamount;
        private decimal igstitcamount;
        private decimal cessgstitcamount;
        private decimal totalcgstitcamount;
        private decimal totaligstitcamount;
        private decimal totalsgstitcamount;
        private decimal totalcessgstitcamount;
        private int moduleid;
        /// <summary>
        /// A long, unlike the int ids, so a count above int.MaxValue (2,147,483,647) still fits
        /// without overflow.
        /// </summary>
        private long numberofrecords; 

        /// <summary>
        /// Reads and writes hsncode, so the property name and the backing field name differ;
        /// anything that maps by property name sees SOLVOFENCode.
        /// </summary>
        public string SOLVOFENCode
        {
            get { return hsncode; }
            set { hsncode = value; }
        }

        public string SOLVOFENName
        {
            get { return hsnname; }
            set { hsnname = value; }
        }

        /// <summary>
        /// Backed by hsnid, an int that reads 0 until it is set.
        /// </summary>
        public int SOLVOFENId
        {
            get { return hsnid; }
            set { hsnid = value; }
        }       

        /// <summary>
        /// Stored as given; a null or empty code passes through the setter unchanged.
        /// </summary>
        public string VatCommodityCode
        {
            get { return vatcommoditycode; }
            set { vatcommoditycode = value; }
        }        

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// Id, code and name for the transaction type are three independent fields; setting the id
        /// does not fill in the code or the name.
        /// </summary>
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

        /// <summary>
        /// From here each input property is a direct field pass-through; a negative or zero value
        /// is stored exactly as given.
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
        /// Kept separate from PreDutyAmount, so the two can differ, and neither is recomputed when
        /// the duty amounts change.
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
        /// The tax-side counterpart of DutyCalculatedOn, also stored and never computed here.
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
        /// A single catch-all amount with no per-column breakdown in this class.
        /// </summary>
        public decimal OthersAmount
        {
            get { return othersamount; }
            set { othersamount = value; }
        }

        /// <summary>
        /// ItemValue and ItemBasicValue are separate stores; no difference between them is computed
        /// here.
        /// </summary>
        public decimal ItemValue
        {
            get { return itemvalue; }
            set { itemvalue = value; }
        }

        public decimal ItemBasicValue
        {
            get { return itembasicvalue; }
            set { itembasicvalue = value; }
        }

        /// <summary>
        /// Virtual: a derived class can override this getter or setter, so code holding a reference
        /// typed as this class may see a value not taken from itemrealisationvalue.
        /// </summary>
        public virtual decimal ItemRealisationValue
        {
            get { return itemrealisationvalue; }
            set { itemrealisationvalue = value; }
        }

        /// <summary>
        /// A decimal rather than an int, so a fractional quantity such as 2.5 is stored exactly;
        /// the unit travels separately in UOMCode.
        /// </summary>
        public decimal TotalQty
        {
            get { return totalqty; }
            set { totalqty = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        /// <summary>
        /// Virtual like ItemRealisationValue, so an override may supply the total differently from
        /// the stored field.
        /// </summary>
        public virtual decimal TotalItemRealisationValue
        {
            get { return totalitemrealisationvalue; }
            set { totalitemrealisationvalue = value; }
        }

        /// <summary>
        /// Each Total property mirrors an item-level property of the same suffix, but only in
        /// naming; no getter reads the item field.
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
        /// TotalDocumentValue has no per-item counterpart among these fields, so it can only come
        /// from whatever fills the object.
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

        public decimal TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }

        /// <summary>
        /// An int that reads 0 until it is set, with no range check on assigned values.
        /// </summary>
        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }        

        /// <summary>
        /// The plain input properties; each reads only its own field and shares nothing with the
        /// IN-suffixed ones below.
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
        /// The IN-suffixed inputs are independent stores; setting CGSTINInput leaves CGSTInput
        /// unchanged.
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
        /// Per-item amounts for the plain set, one property per column.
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

        /// <summary>
        /// Per-item amounts for the IN-suffixed set, again with no link to the plain set.
        /// </summary>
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
        /// Stored totals for both sets, written by the caller and never accumulated here.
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
        /// Virtual, so a derived type may compute or redirect the taxable value instead of using
        /// the stored field.
        /// </summary>
        public virtual decimal TaxableValue
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }

        /// <summary>
        /// Virtual for the same reason as TaxableValue; the base getter only returns the stored
        /// total.
        /// </summary>
        public virtual decimal TotalTaxableValue
        {
            get { return totaltaxablevalue; }
            set { totaltaxablevalue = value; }
        }

        /// <summary>
        /// Unlike the members above, the TCS and ITC properties end in all-capital suffixes, so
        /// reflection or case-sensitive binding must match this exact casing.
        /// </summary>
        public decimal SGSTTCSINPUT
        {
            get
            {
                return sgsttcsinput;
            }

            set
            {
                sgsttcsinput = value;
            }
        }

        public decimal CGSTTCSINPUT
        {
            get
            {
                return cgsttcsinput;
            }

            set
            {
                cgsttcsinput = value;
            }
        }

        public decimal IGSTTCSININPUT
        {
            get
            {
                return igsttcsininput;
            }

            set
            {
                igsttcsininput = value;
            }
        }

        /// <summary>
        /// The per-item ITC amounts follow, one property per column including CESS, unlike the
        /// three TCS inputs, which have no CESS entry.
        /// </summary>
        public decimal CGSTITCAMOUNT
        {
            get
            {
                return cgstitcamount;
            }

            set
            {
                cgstitcamount = value;
            }
        }

        public decimal SGSTITCAMOUNT
        {
            get
            {
                return sgstitcamount;
            }

            set
            {
                sgstitcamount = value;
            }
        }

        public decimal IGSTITCAMOUNT
        {
            get
            {
                return igstitcamount;
            }

            set
            {
                igstitcamount = value;
            }
        }

        public decimal CESSGSTITCAMOUNT
        {
            get
            {
                return cessgstitcamount;
            }

            set
            {
                cessgstitcamount = value;
            }
        }

        /// <summary>
        /// An int that reads 0 until it is set; the class attaches no meaning to any particular
        /// value.
        /// </summary>
        public int ModuleId
        {
            get
            {
                return moduleid;
            }

            set
            {
                moduleid = value;
            }
        }

        /// <summary>
        /// Stored ITC totals, independent of the per-item ITC amounts above.
        /// </summary>
        public decimal TotalCGSTITCAMOUNT
        {
            get
            {
                return totalcgstitcamount;
            }

            set
            {
                totalcgstitcamount = value;
            }
        }

        public decimal TotalSGSTITCAMOUNT
        {
            get
            {
                return totalsgstitcamount;
            }

            set
            {
                totalsgstitcamount = value;
            }
        }

        public decimal TotalIGSTITCAMOUNT
        {
            get
            {
                return totaligstitcamount;
            }

            set
            {
                totaligstitcamount = value;
            }
        }

        public decimal TotalCESSGSTITCAMOUNT
        {
            get
            {
                return totalcessgstitcamount;
            }

            set
            {
                totalcessgstitcamount = value;
            }
        }

        /// <summary>
        /// The count is stored as given and is not tied to any other field in this class.
        /// </summary>
        public long NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

        /// <summary>
        /// Unlike the other strings, label starts as "" rather than null, but the setter does not
        /// guard, so assigning null makes Label return null.
        /// </summary>
        private string label = "";
        /// <summary>
        /// Virtual, so a derived type can supply its own label text in place of the stored field.
        /// </summary>
        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }
    }
}
