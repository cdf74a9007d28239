/*
 * Holds a tax summary row for one document and one GST tariff and table. It carries the GST rate,
 * the assessable value, and amounts for CGST, SGST, IGST, UGST and cess in several groups, plus
 * freight, packing-and-forwarding, GST tax value and insurance figures. Most components come as a
 * pair, one value named Calculated and one named Input, so both figures travel side by side. The
 * class is split into two partial declarations in this file: the first declares the private fields
 * and the second exposes each one through a get/set property with no logic.
 */
namespace TalraVia.DTO.MMHead
{
    public partial class TAXSummaryDTO
    {
        /// <summary>
        /// The document id and the tariff and table ids, codes and names identify the row. Every
        /// amount after them is a double that reads 0 until set.
        /// </summary>
        private int documentid;
        private int itemgsttariffid;
        private string itemgsttariffcode;
        private string itemgsttariffname;
        private int itemgsttableid;
        private string itemgsttablecode;
        private string itemgsttablename;
        /// <summary>
        /// These amounts are double, unlike the decimal amounts in the other DTOs here, so sums
        /// carry binary rounding: 0.1 + 0.2 evaluates to 0.30000000000000004. Round before
        /// comparing or displaying totals.
        /// </summary>
        private double gstpercentage;
        private double assesablevalue;
        private double cgstcalculatedvalue;
        private double cgstinputvalue;
        private double sgstcalculatedvalue;
        private double sgstinputvalue;
        private double igstcalculatedvalue;
        /// <summary>
        /// The IGST input amount is stored in igsttinputvalue, and the IGSTInputValue property
        /// reads and writes this field.
        /// </summary>
        private double igsttinputvalue;
        private double cessgstcalculatedvalue;
        /// <summary>
        /// This field backs a property spelled CESSGSTTinputValue, which differs from the other
        /// Input properties. Code that reads or sets it by name must use that exact spelling.
        /// </summary>
        private double cessgsttinputvalue;
        /// <summary>
        /// The IN group repeats the CGST, SGST, IGST and cess pairs with its own fields, so its
        /// values are held apart from the plain group above.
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
        /// The ITC group names its cess pair cessgstinc…, which is a different field from the IN
        /// group's cessgstin…. The two are not interchangeable even though their names differ by
        /// only one letter.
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
        /// The TCS group holds four components, CGST, SGST, IGST and cess, each with a calculated
        /// and an input value.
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
        /// Freight and packing-and-forwarding each have a PER pair and an AMT pair. No code here
        /// derives the amount from the percentage or the reverse.
        /// </summary>
        private double  freightpercalculatedvalue;
        private double freightperinputvalue;
        private double freightamtcalculatedvalue;
        private double freightamtinputvalue;
        private double pandfpercalculatedvalue;
        private double pandfperinputvalue;
        private double pandfamtcalculatedvalue;
        private double pandfamtinputvalue;
        /// <summary>
        /// GST tax value and insurance have only a calculated field and no input counterpart.
        /// </summary>
        private double gsttaxvalcalculatedvalue;
        private double insurancecalculatedvalue;
        /// <summary>
        /// The UGST pair is declared last, after all the other groups.
        /// </summary>
        private double ugstcalculatedvalue;
        private double ugstinputvalue;

    }
}
namespace TalraVia.DTO.MMHead
{
    public partial class TAXSummaryDTO
    {
        public int DocumentId { get => documentid; set => documentid = value; }
        public int ItemGSTTariffId { get => itemgsttariffid; set => itemgsttariffid = value; }
        public string ItemGSTTariffCode { get => itemgsttariffcode; set => itemgsttariffcode = value; }
        public string ItemGSTTariffName { get => itemgsttariffname; set => itemgsttariffname = value; }
        public int ItemGSTTableId { get => itemgsttableid; set => itemgsttableid = value; }
        public string ItemGSTTableCode { get => itemgsttablecode; set => itemgsttablecode = value; }
        public string ItemGSTTableName { get => itemgsttablename; set => itemgsttablename = value; }
        public double GSTPercentage { get => gstpercentage; set => gstpercentage = value; }
        /// <summary>
        /// The property keeps the spelling AssesableValue, so any code that maps it by name must
        /// use that spelling.
        /// </summary>
        public double AssesableValue { get => assesablevalue; set => assesablevalue = value; }
        public double CGSTCalculatedValue { get => cgstcalculatedvalue; set => cgstcalculatedvalue = value; }
        public double CGSTInputValue { get => cgstinputvalue; set => cgstinputvalue = value; }
        public double SGSTCalculatedValue { get => sgstcalculatedvalue; set => sgstcalculatedvalue = value; }
        public double SGSTInputValue { get => sgstinputvalue; set => sgstinputvalue = value; }
        public double IGSTCalculatedValue { get => igstcalculatedvalue; set => igstcalculatedvalue = value; }
        public double IGSTInputValue { get => igsttinputvalue; set => igsttinputvalue = value; }
        public double CESSGSTCalculatedValue { get => cessgstcalculatedvalue; set => cessgstcalculatedvalue = value; }
        public double CESSGSTTinputValue { get => cessgsttinputvalue; set => cessgsttinputvalue = value; }
        public double CGSTINCalculatedValue { get => cgstincalculatedvalue; set => cgstincalculatedvalue = value; }
        public double CGSTINInputValue { get => cgstininputvalue; set => cgstininputvalue = value; }
        public double SGSTINCalculatedValue { get => sgstincalculatedvalue; set => sgstincalculatedvalue = value; }
        public double SGSTINInputValue { get => sgstininputvalue; set => sgstininputvalue = value; }
        public double IGSTINCalculatedValue { get => igstincalculatedvalue; set => igstincalculatedvalue = value; }
        public double IGSTINInputValue { get => igstininputvalue ; set => igstininputvalue = value; }
        /// <summary>
        /// This property maps to the IN-group cess field. CESSGSTINCCalculatedValue, with the extra
        /// C, maps to the ITC-group cess field instead.
        /// </summary>
        public double CESSGSTINCalculatedValue { get => cessgstincalculatedvalue; set => cessgstincalculatedvalue = value; }
        public double CESSGSTINInputValue { get => cessgstininputvalue; set => cessgstininputvalue = value; }
        public double CGSTITCCalculatedValue { get => cgstitccalculatedvalue; set => cgstitccalculatedvalue = value; }
        public double CGSTITCInputValue { get => cgstitcinputvalue; set => cgstitcinputvalue = value; }
        public double SGSTITCCalculatedValue { get => sgstitccalculatedvalue; set => sgstitccalculatedvalue = value; }
        public double SGSTITCInputValue { get => sgstitcinputvalue; set => sgstitcinputvalue = value; }
        public double IGSTITCCalculatedValue { get => igstitccalculatedvalue; set =>igstitccalculatedvalue = value; }
        public double IGSTITCInputValue { get => igstitcinputvalue; set => igstitcinputvalue = value; }
        /// <summary>
        /// This reads and writes cessgstinccalculatedvalue from the ITC group, not the IN-group
        /// value exposed by CESSGSTINCalculatedValue.
        /// </summary>
        public double CESSGSTINCCalculatedValue { get => cessgstinccalculatedvalue; set => cessgstinccalculatedvalue = value; }
        public double CESSGSTINCInputValue { get => cessgstincinputvalue; set => cessgstincinputvalue = value; }
        public double CGSTTCSCalculatedValue { get => cgsttcscalculatedvalue; set => cgsttcscalculatedvalue = value; }
        public double CGSTTCSInputValue { get => cgsttcsinputvalue; set => cgsttcsinputvalue = value; }
        public double SGSTTCSCalculatedValue { get => sgsttcscalculatedvalue; set => sgsttcscalculatedvalue = value; }
        public double SGSTTCSInputValue { get => sgsttcsinputvalue; set => sgsttcsinputvalue = value; }
        public double IGSTTCSCalculatedValue { get => igsttcscalculatedvalue; set => igsttcscalculatedvalue = value; }
        public double IGSTTCSInputValue { get => igsttcsinputvalue; set => igsttcsinputvalue = value; }
        public double CESSGSTTCSCalculatedValue { get => cessgsttcscalculatedvalue; set => cessgsttcscalculatedvalue = value; }
        public double CESSGSTTCSInputValue { get => cessgsttcsinputvalue; set => cessgsttcsinputvalue = value; }
        public double FREIGHTPERCalculatedValue { get => freightpercalculatedvalue; set => freightpercalculatedvalue = value; }
        public double FREIGHTPERInputValue { get => freightperinputvalue; set => freightperinputvalue = value; }
        public double FREIGHTAMTCalculatedValue { get => freightamtcalculatedvalue; set => freightamtcalculatedvalue = value; }
        public double FREIGHTAMTInputValue { get => freightamtinputvalue; set => freightamtinputvalue = value; }
        public double PANDFPERCalculatedValue { get => pandfpercalculatedvalue; set => pandfpercalculatedvalue = value; }
        public double PANDFPERInputValue { get => pandfperinputvalue; set => pandfperinputvalue = value; }
        public double PANDFAMTCalculatedValue { get => pandfamtcalculatedvalue; set => pandfamtcalculatedvalue = value; }
        public double PANDFAMTInputValue { get => pandfamtinputvalue; set => pandfamtinputvalue = value; }
        public double GSTTAXVALCalculatedValue { get => gsttaxvalcalculatedvalue; set => gsttaxvalcalculatedvalue = value; }
        public double INSURANCECalculatedValue { get => insurancecalculatedvalue; set => insurancecalculatedvalue = value; }
        public double UGSTCalculatedValue { get => ugstcalculatedvalue; set => ugstcalculatedvalue = value; }
        public double UGSTInputValue { get => ugstinputvalue; set => ugstinputvalue = value; }
    }
}
