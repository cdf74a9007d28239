/*
 * Holds tax and charge figures for one document line, identified by a document id and a detail id,
 * as plain settable doubles. Most figures come in pairs of an InputValue and a CalculatedValue.
 * The class never derives one side of a pair from the other, or from AssesableValue, so whoever
 * fills an instance decides which side counts. Every property is a get/set pass-through over a
 * private field, so values start at 0 and stay exactly as last set. SOLVOFENSummaryDTO repeats the
 * same tax and charge members but has no discount pairs and no detail id.
 */
namespace TalraVia.DTO.MMHead
{
    public class GSTDetailsDTO
    {
        /// <summary>
        /// Both ids start at 0 on construction. Nothing here rejects 0, negatives or a detail id
        /// from another document, so callers must pair the two correctly.
        /// </summary>
        private int documentid;
        private int documentdetailid;
        /// <summary>
        /// Discount is kept twice, as a percentage and as an amount, and each has an input slot and
        /// a calculated slot. The four fields are independent: with DiscountPercentageInputValue at
        /// 10 and AssesableValue at 500, DiscountAmountCalculatedValue stays 0 until some caller
        /// stores 50 in it.
        /// </summary>
        private double discountpercentageinputvalue;
        private double discountpercentagecalculatedvalue;
        private double discountamountinputvalue;
        private double discountamountcalculatedvalue;
        /// <summary>
        /// The assessable figure has a single slot with no input/calculated split, and no member
        /// here computes it from the discount fields.
        /// </summary>
        private double assesablevalue;
        /// <summary>
        /// The first tax block holds CGST, SGST, IGST and CESS, each as a calculated double and an
        /// input double. These are double rather than decimal, so sums can pick up binary rounding;
        /// for example, 0.1 + 0.2 gives 0.30000000000000004, and totals compared for equality may
        /// differ in the last digits.
        /// </summary>
        private double cgstcalculatedvalue;
        private double cgstinputvalue;
        private double sgstcalculatedvalue;
        private double sgstinputvalue;
        private double igstcalculatedvalue;
        /// <summary>
        /// This backing field for IGSTInputValue has a doubled t in its name. Callers see only the
        /// property name, so renaming this private field changes nothing they use.
        /// </summary>
        private double igsttinputvalue;
        /// <summary>
        /// This pair backs CESSGSTCalculatedValue and the oddly spelled CESSGSTTinputValue.
        /// </summary>
        private double cessgstcalculatedvalue;
        private double cessgsttinputvalue;
        /// <summary>
        /// The IN block repeats the same four taxes with IN inserted after the tax code. No member
        /// links these fields to the first block.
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
        /// The ITC block repeats the pattern, but its cess pair is named cessgstinc (INC, not ITC).
        /// Its public properties keep that spelling as CESSGSTINCCalculatedValue and
        /// CESSGSTINCInputValue, one letter away from CESSGSTINCalculatedValue in the IN block.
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
        /// The TCS block repeats the four-tax pattern once more, and here all four pairs use the
        /// TCS spelling.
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
        /// Freight is kept as a percentage pair and an amount pair, like the discount, and the
        /// class does not convert between them.
        /// </summary>
        private double freightpercalculatedvalue;
        private double freightperinputvalue;
        private double freightamtcalculatedvalue;
        private double freightamtinputvalue;
        /// <summary>
        /// PANDF follows the same PER and AMT layout as freight, again with no link between the
        /// percentage and the amount.
        /// </summary>
        private double pandfpercalculatedvalue;
        private double pandfperinputvalue;
        private double pandfamtcalculatedvalue;
        private double pandfamtinputvalue;
        /// <summary>
        /// These two figures have only a calculated slot, with no InputValue counterpart.
        /// </summary>
        private double gsttaxvalcalculatedvalue;
        private double insurancecalculatedvalue;
        /// <summary>
        /// The UGST pair is declared after all the charges rather than next to CGST, SGST and IGST,
        /// but it follows the same calculated/input pattern.
        /// </summary>
        private double ugstcalculatedvalue;
        private double ugstinputvalue;
        /// <summary>
        /// From here on, the properties mirror the fields one to one. They do no validation,
        /// rounding or change notification, so setting one value never affects another.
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
        public int DocumentDetailId
        {
            get
            {
                return documentdetailid;
            }
            set
            {
                documentdetailid = value;
            }
        }
        /// <summary>
        /// The discount properties only store what they are given. A percentage of 150 or a
        /// negative amount is accepted as is.
        /// </summary>
        public double DiscountPercentageInputValue
        {
            get
            {
                return discountpercentageinputvalue;
            }
            set
            {
                discountpercentageinputvalue = value;
            }
        }
        public double DiscountPercentageCalculatedValue
        {
            get
            {
                return discountpercentagecalculatedvalue;
            }
            set
            {
                discountpercentagecalculatedvalue = value;
            }
        }
        public double DiscountAmountInputValue
        {
            get
            {
                return discountamountinputvalue;
            }
            set
            {
                discountamountinputvalue = value;
            }
        }
        public double DiscountAmountCalculatedValue
        {
            get
            {
                return discountamountcalculatedvalue;
            }
            set
            {
                discountamountcalculatedvalue = value;
            }
        }
        /// <summary>
        /// The public name keeps the spelling AssesableValue, so any lookup by member name must use
        /// it exactly.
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
        /// Within each pair, neither setter touches its partner. Setting CGSTInputValue to 45
        /// leaves CGSTCalculatedValue at whatever it held, which is 0 on a new instance.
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
        /// The public name here is CESSGSTTinputValue, with a double T and a lower-case i, unlike
        /// CGSTInputValue and its siblings. Name-based lookups must match this spelling.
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
        /// <summary>
        /// The IN properties start here and follow the same four-tax order as the first block.
        /// </summary>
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
        /// <summary>
        /// The ITC properties start here; CGST, SGST and IGST use ITC in their names, while cess
        /// uses INC.
        /// </summary>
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
        /// CESSGSTINCCalculatedValue belongs to the ITC sequence despite its INC spelling. It is a
        /// separate value from CESSGSTINCalculatedValue above, so swapping the two still compiles
        /// but stores into the wrong slot.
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
        /// <summary>
        /// The TCS properties start here in the same CGST, SGST, IGST, CESS order.
        /// </summary>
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
        /// The FREIGHTPER and FREIGHTAMT pairs are independent: storing 5 in FREIGHTPERInputValue
        /// leaves both FREIGHTAMT slots untouched.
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
        /// <summary>
        /// PANDFPER and PANDFAMT are likewise unlinked, so a caller that changes one must update
        /// the other itself.
        /// </summary>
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
        /// Apart from AssesableValue, this property and INSURANCECalculatedValue below are the only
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
        /// The UGST pair closes the class. It has the same pass-through behaviour as the other tax
        /// pairs, and nothing sums it with CGST or SGST.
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
