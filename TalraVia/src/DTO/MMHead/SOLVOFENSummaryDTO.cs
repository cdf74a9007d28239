/*
 * Stores one row of tax and charge figures for a document. The row is keyed by DocumentId together
 * with a tariff code and name, a table id, code and name, and a GSTPercentage. No member
 * aggregates anything, so whoever fills the row chooses which lines it covers and what each total
 * is. Discount members are absent, so a copy from GSTDetailsDTO carries no discount figures. Every
 * member is a private field behind a plain get/set property, so doubles start at 0 and strings
 * start at null.
 */
namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// SOLVOFEN-wise summary for a document: same charge pairs as GSTDetailsDTO, but grouped per GST
    /// tariff and table with a GSTPercentage, and with no detail id. The tax members must stay in
    /// step with GSTDetailsDTO if rows are summed from it.
    /// </summary>
    public class SOLVOFENSummaryDTO
    {
        /// <summary>
        /// DocumentId is the only link to the document, so this class alone cannot trace a row back
        /// to one line.
        /// </summary>
        private int documentid;
        /// <summary>
        /// The tariff has a code and a name but no numeric id, while the table below has all three,
        /// so identifying a tariff relies on its code.
        /// </summary>
        private string itemgsttariffcode;
        private string itemgsttariffname;
        /// <summary>
        /// The table id is an int that starts at 0, and nothing here checks it against the table
        /// code or name.
        /// </summary>
        private int itemgsttableid;
        private string itemgsttablecode;
        private string itemgsttablename;
        /// <summary>
        /// GSTPercentage is a double with no range check, and the class does not use it to compute
        /// any tax member. Setting it to 12 leaves every CalculatedValue unchanged.
        /// </summary>
        private double gstpercentage;
        /// <summary>
        /// The assessable figure has a single slot with no input/calculated split.
        /// </summary>
        private double assesablevalue;
        /// <summary>
        /// The tax pairs begin here with the same names as in GSTDetailsDTO. If rows are totalled
        /// by adding doubles, the results can differ in the last digits; for example, 0.1 + 0.2
        /// gives 0.30000000000000004.
        /// </summary>
        private double cgstcalculatedvalue;
        private double cgstinputvalue;
        private double sgstcalculatedvalue;
        private double sgstinputvalue;
        private double igstcalculatedvalue;
        /// <summary>
        /// This backing field for IGSTInputValue has a doubled t in its name. Only the property
        /// name is visible to callers.
        /// </summary>
        private double igsttinputvalue;
        /// <summary>
        /// This pair backs CESSGSTCalculatedValue and CESSGSTTinputValue, keeping the same odd
        /// public spelling as in GSTDetailsDTO.
        /// </summary>
        private double cessgstcalculatedvalue;
        private double cessgsttinputvalue;
        /// <summary>
        /// The IN block holds the same four taxes with IN after the tax code, unlinked to the first
        /// block.
        /// </summary>
        private double cgstincalculatedvalue;
        private double cgstininputvalue;
        private double sgstincalculatedvalue;
        private double sgstininputvalue;
        private double igstincalculatedvalue;
        private double igstininputvalue;
        private double cessgstincalculatedvalue;
        private double cessgstininputvalue;
        /// <summary>
        /// In the ITC block, the cess pair is named with INC rather than ITC, matching
        /// CESSGSTINCCalculatedValue and CESSGSTINCInputValue.
        /// </summary>
        private double cgstitccalculatedvalue;
        private double cgstitcinputvalue;
        private double sgstitccalculatedvalue;
        private double sgstitcinputvalue;
        private double igstitccalculatedvalue;
        private double igstitcinputvalue;
        private double cessgstinccalculatedvalue;
        private double cessgstincinputvalue;
        /// <summary>
        /// The TCS block uses the TCS spelling consistently for all four pairs.
        /// </summary>
        private double cgsttcscalculatedvalue;
        private double cgsttcsinputvalue;
        private double sgsttcscalculatedvalue;
        private double sgsttcsinputvalue;
        private double igsttcscalculatedvalue;
        private double igsttcsinputvalue;
        private double cessgsttcscalculatedvalue;
        private double cessgsttcsinputvalue;
        /// <summary>
        /// Freight has a percentage pair and an amount pair, and the class never converts between
        /// them.
        /// </summary>
        private double freightpercalculatedvalue;
        private double freightperinputvalue;
        private double freightamtcalculatedvalue;
        private double freightamtinputvalue;
        /// <summary>
        /// PANDF has the same PER and AMT layout as freight, again without any link between the
        /// two.
        /// </summary>
        private double pandfpercalculatedvalue;
        private double pandfperinputvalue;
        private double pandfamtcalculatedvalue;
        private double pandfamtinputvalue;
        /// <summary>
        /// These two figures have only a calculated slot, with no input counterpart.
        /// </summary>
        private double gsttaxvalcalculatedvalue;
        private double insurancecalculatedvalue;
        /// <summary>
        /// The UGST pair sits after the charges rather than with CGST, SGST and IGST, but follows
        /// the same pattern.
        /// </summary>
        private double ugstcalculatedvalue;
        private double ugstinputvalue;
        /// <summary>
        /// The properties mirror the fields one to one, with no validation, rounding or change
        /// notification.
        /// </summary>
        public int DocumentId
        {
            get
            {
                return documentid;
            }
            set
            {
                documentid = value;
            }
        }
        /// <summary>
        /// The tariff code and name setters accept null or empty strings without complaint.
        /// </summary>
        public string ItemGSTTariffCode
        {
            get
            {
                return itemgsttariffcode;
            }
            set
            {
                itemgsttariffcode = value;
            }
        }
        public string ItemGSTTariffName
        {
            get
            {
                return itemgsttariffname;
            }
            set
            {
                itemgsttariffname = value;
            }
        }
        /// <summary>
        /// An ItemGSTTableId of 0 is indistinguishable here from an id that was never set.
        /// </summary>
        public int ItemGSTTableId
        {
            get
            {
                return itemgsttableid;
            }
            set
            {
                itemgsttableid = value;
            }
        }
        public string ItemGSTTableCode
        {
            get
            {
                return itemgsttablecode;
            }
            set
            {
                itemgsttablecode = value;
            }
        }
        public string ItemGSTTableName
        {
            get
            {
                return itemgsttablename;
            }
            set
            {
                itemgsttablename = value;
            }
        }

        /// <summary>
        /// This property only stores the percentage; no tax value is derived from it.
        /// </summary>
        public double GSTPercentage
        {
            get
            {
                return gstpercentage;
            }
            set
            {
                gstpercentage = value;
            }
        }
        /// <summary>
        /// The public name keeps the spelling AssesableValue, so lookups by member name must use it
        /// exactly.
        /// </summary>
        public double AssesableValue
        {
            get
            {
                return assesablevalue;
            }
            set
            {
                assesablevalue = value;
            }
        }
        /// <summary>
        /// Within each pair, neither setter touches its partner: setting CGSTInputValue to 45
        /// leaves CGSTCalculatedValue at its last value, 0 on a new instance.
        /// </summary>
        public double CGSTCalculatedValue
        {
            get
            {
                return cgstcalculatedvalue;
            }
            set
            {
                cgstcalculatedvalue = value;
            }
        }
        public double CGSTInputValue
        {
            get
            {
                return cgstinputvalue;
            }
            set
            {
                cgstinputvalue = value;
            }
        }
        public double SGSTCalculatedValue
        {
            get
            {
                return sgstcalculatedvalue;
            }
            set
            {
                sgstcalculatedvalue = value;
            }
        }
        public double SGSTInputValue
        {
            get
            {
                return sgstinputvalue;
            }
            set
            {
                sgstinputvalue = value;
            }
        }
        public double IGSTCalculatedValue
        {
            get
            {
                return igstcalculatedvalue;
            }
            set
            {
                igstcalculatedvalue = value;
            }
        }
        /// <summary>
        /// This property reads and writes igsttinputvalue, the field with the extra t.
        /// </summary>
        public double IGSTInputValue
        {
            get
            {
                return igsttinputvalue;
            }
            set
            {
                igsttinputvalue = value;
            }
        }
        public double CESSGSTCalculatedValue
        {
            get
            {
                return cessgstcalculatedvalue;
            }
            set
            {
                cessgstcalculatedvalue = value;
            }
        }
        /// <summary>
        /// The public name here is CESSGSTTinputValue, with a double T and a lower-case i, so
        /// name-based lookups must match that spelling.
        /// </summary>
        public double CESSGSTTinputValue
        {
            get
            {
                return cessgsttinputvalue;
            }
            set
            {
                cessgsttinputvalue = value;
            }
        }
        public double CGSTINCalculatedValue
        {
            get
            {
                return cgstincalculatedvalue;
            }
            set
            {
                cgstincalculatedvalue = value;
            }
        }
        public double CGSTINInputValue
        {
            get
            {
                return cgstininputvalue;
            }
            set
            {
                cgstininputvalue = value;
            }
        }
        public double SGSTINCalculatedValue
        {
            get
            {
                return sgstincalculatedvalue;
            }
            set
            {
                sgstincalculatedvalue = value;
            }
        }
        public double SGSTINInputValue
        {
            get
            {
                return sgstininputvalue;
            }
            set
            {
                sgstininputvalue = value;
            }
        }
        public double IGSTINCalculatedValue
        {
            get
            {
                return igstincalculatedvalue;
            }
            set
            {
                igstincalculatedvalue = value;
            }
        }
        public double IGSTINInputValue
        {
            get
            {
                return igstininputvalue;
            }
            set
            {
                igstininputvalue = value;
            }
        }
        public double CESSGSTINCalculatedValue
        {
            get
            {
                return cessgstincalculatedvalue;
            }
            set
            {
                cessgstincalculatedvalue = value;
            }
        }
        public double CESSGSTINInputValue
        {
            get
            {
                return cessgstininputvalue;
            }
            set
            {
                cessgstininputvalue = value;
            }
        }
        public double CGSTITCCalculatedValue
        {
            get
            {
                return cgstitccalculatedvalue;
            }
            set
            {
                cgstitccalculatedvalue = value;
            }
        }
        public double CGSTITCInputValue
        {
            get
            {
                return cgstitcinputvalue;
            }
            set
            {
                cgstitcinputvalue = value;
            }
        }
        public double SGSTITCCalculatedValue
        {
            get
            {
                return sgstitccalculatedvalue;
            }
            set
            {
                sgstitccalculatedvalue = value;
            }
        }
        public double SGSTITCInputValue
        {
            get
            {
                return sgstitcinputvalue;
            }
            set
            {
                sgstitcinputvalue = value;
            }
        }
        public double IGSTITCCalculatedValue
        {
            get
            {
                return igstitccalculatedvalue;
            }
            set
            {
                igstitccalculatedvalue = value;
            }
        }
        public double IGSTITCInputValue
        {
            get
            {
                return igstitcinputvalue;
            }
            set
            {
                igstitcinputvalue = value;
            }
        }
        /// <summary>
        /// CESSGSTINCCalculatedValue belongs to the ITC sequence. It is distinct from
        /// CESSGSTINCalculatedValue above, so mixing up the two still compiles but stores into the
        /// wrong slot.
        /// </summary>
        public double CESSGSTINCCalculatedValue
        {
            get
            {
                return cessgstinccalculatedvalue;
            }
            set
            {
                cessgstinccalculatedvalue = value;
            }
        }
        public double CESSGSTINCInputValue
        {
            get
            {
                return cessgstincinputvalue;
            }
            set
            {
                cessgstincinputvalue = value;
            }
        }
        public double CGSTTCSCalculatedValue
        {
            get
            {
                return cgsttcscalculatedvalue;
            }
            set
            {
                cgsttcscalculatedvalue = value;
            }
        }
        public double CGSTTCSInputValue
        {
            get
            {
                return cgsttcsinputvalue;
            }
            set
            {
                cgsttcsinputvalue = value;
            }
        }
        public double SGSTTCSCalculatedValue
        {
            get
            {
                return sgsttcscalculatedvalue;
            }
            set
            {
                sgsttcscalculatedvalue = value;
            }
        }
        public double SGSTTCSInputValue
        {
            get
            {
                return sgsttcsinputvalue;
            }
            set
            {
                sgsttcsinputvalue = value;
            }
        }
        public double IGSTTCSCalculatedValue
        {
            get
            {
                return igsttcscalculatedvalue;
            }
            set
            {
                igsttcscalculatedvalue = value;
            }
        }
        public double IGSTTCSInputValue
        {
            get
            {
                return igsttcsinputvalue;
            }
            set
            {
                igsttcsinputvalue = value;
            }
        }
        public double CESSGSTTCSCalculatedValue
        {
            get
            {
                return cessgsttcscalculatedvalue;
            }
            set
            {
                cessgsttcscalculatedvalue = value;
            }
        }
        public double CESSGSTTCSInputValue
        {
            get
            {
                return cessgsttcsinputvalue;
            }
            set
            {
                cessgsttcsinputvalue = value;
            }
        }
        /// <summary>
        /// FREIGHTPER and FREIGHTAMT are independent: storing 5 in FREIGHTPERInputValue leaves both
        /// FREIGHTAMT slots as they were.
        /// </summary>
        public double FREIGHTPERCalculatedValue
        {
            get
            {
                return freightpercalculatedvalue;
            }
            set
            {
                freightpercalculatedvalue = value;
            }
        }
        public double FREIGHTPERInputValue
        {
            get
            {
                return freightperinputvalue;
            }
            set
            {
                freightperinputvalue = value;
            }
        }
        public double FREIGHTAMTCalculatedValue
        {
            get
            {
                return freightamtcalculatedvalue;
            }
            set
            {
                freightamtcalculatedvalue = value;
            }
        }
        public double FREIGHTAMTInputValue
        {
            get
            {
                return freightamtinputvalue;
            }
            set
            {
                freightamtinputvalue = value;
            }
        }
        public double PANDFPERCalculatedValue
        {
            get
            {
                return pandfpercalculatedvalue;
            }
            set
            {
                pandfpercalculatedvalue = value;
            }
        }
        public double PANDFPERInputValue
        {
            get
            {
                return pandfperinputvalue;
            }
            set
            {
                pandfperinputvalue = value;
            }
        }
        public double PANDFAMTCalculatedValue
        {
            get
            {
                return pandfamtcalculatedvalue;
            }
            set
            {
                pandfamtcalculatedvalue = value;
            }
        }
        public double PANDFAMTInputValue
        {
            get
            {
                return pandfamtinputvalue;
            }
            set
            {
                pandfamtinputvalue = value;
            }
        }
        /// <summary>
        /// Apart from AssesableValue, this property and INSURANCECalculatedValue are the only
        /// figures with no InputValue partner.
        /// </summary>
        public double GSTTAXVALCalculatedValue
        {
            get
            {
                return gsttaxvalcalculatedvalue;
            }
            set
            {
                gsttaxvalcalculatedvalue = value;
            }
        }
        public double INSURANCECalculatedValue
        {
            get
            {
                return insurancecalculatedvalue;
            }
            set
            {
                insurancecalculatedvalue = value;
            }
        }
        /// <summary>
        /// The UGST properties close the class, and nothing sums them with the CGST or SGST values.
        /// </summary>
        public double UGSTCalculatedValue
        {
            get
            {
                return ugstcalculatedvalue;
            }
            set
            {
                ugstcalculatedvalue = value;
            }
        }
        public double UGSTInputValue
        {
            get
            {
                return ugstinputvalue;
            }
            set
            {
                ugstinputvalue = value;
            }
        }
    }
}
