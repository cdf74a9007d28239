/*
 * Carries one row of a purchase schedule report as plain fields: decimal quantity figures;
 * sub-period, due and document dates; party, branch and Ou address blocks; item and unit details;
 * and twelve whole-number W columns with seven string labels. Each property is a direct get/set
 * over a private field, with no validation or derived values. No field has an initializer, so
 * unset numbers read 0, strings null and dates DateTime.MinValue. Calls need no order.
 */
namespace TalraVia.DTO.MRPRun {

    using System;


    public class MrpPurchaseScheduleReportDTO {
        /// <summary>
        /// These eight figures are decimal, so base-10 fractions stay exact (0.1m + 0.2m equals
        /// 0.3m exactly), unlike the double quantities in MRPActionDTO. Nothing here computes NR,
        /// PSOH or POR from the others; each is set separately.
        /// </summary>
        private decimal tg;

        private decimal soh;

        private decimal sr;

        private decimal allocation;

        private decimal psoh;

        private decimal nr;

        private decimal por;

        private decimal porelease;

        /// <summary>
        /// Both sub-period dates default to DateTime.MinValue, and nothing checks that the from
        /// date precedes the to date.
        /// </summary>
        private System.DateTime subperiodfromdate;

        private System.DateTime subperiodtodate;

        /// <summary>
        /// Slno and YearWeekNumber are long while WeekNumber is int. Nothing ties YearWeekNumber to
        /// WeekNumber, so the two can disagree.
        /// </summary>
        private long slno;

        private int weeknumber;

        private long yearweeknumber;

        /// <summary>
        /// The due date reads DateTime.MinValue until set; it is not derived from the sub-period
        /// dates.
        /// </summary>
        private System.DateTime duedate;

        /// <summary>
        /// This planned quantity is decimal, so copying from a double in MRPActionDTO needs an
        /// explicit cast, which can lose precision or throw OverflowException for values outside
        /// the decimal range.
        /// </summary>
        private decimal plannedquantity;

        private string subperiodname;

        /// <summary>
        /// The party and branch ids default to 0 and are independent of their code and name
        /// strings.
        /// </summary>
        private int partyid;

        private string partycode;

        private string partyname;

        private int partybranchid;

        private string partybranchcode;

        private string partybranchname;

        /// <summary>
        /// The five Ou address lines are separate strings that default to null, so joining them for
        /// display needs null handling.
        /// </summary>
        private string ouaddressline1;

        private string ouaddressline2;

        private string ouaddressline3;

        private string ouaddressline4;

        private string ouaddressline5;

        /// <summary>
        /// The Ou city id, code and name are set separately; the class does not look up one from
        /// another.
        /// </summary>
        private int oucityid;

        private string oucitycode;

        private string oucityname;

        private string ouzip;

        /// <summary>
        /// The branch address lines and branch city fields mirror the Ou block and stay null or 0
        /// until assigned.
        /// </summary>
        private string partybranchaddressline1;

        private string partybranchaddressline2;

        private string partybranchaddressline3;

        private string partybranchaddressline4;

        private string partybranchaddressline5;

        private int partybranchcityid;

        private string partybranchcitycode;

        private string partybranchcityname;

        private string partybranchzip;

        /// <summary>
        /// The item and unit ids default to 0, and their code and name strings to null.
        /// </summary>
        private int itemid;

        private string itemcode;

        private string itemname;

        private int uomid;

        private string uomcode;

        private string uomname;

        /// <summary>
        /// The document number is a string and the document date defaults to DateTime.MinValue, so
        /// an unset date shows as that minimum value.
        /// </summary>
        private string documentnumber;

        private System.DateTime documentdate;

        /// <summary>
        /// Immediate is decimal while W1 to W12 are long, so the two kinds of quantity columns need
        /// different handling on conversion.
        /// </summary>
        private decimal immediate;

        /// <summary>
        /// The month name is free text, not derived from any date field.
        /// </summary>
        private string monthname;

        /// <summary>
        /// The W columns hold whole numbers only. A decimal quantity needs an explicit cast that
        /// truncates toward zero, e.g. (long)12.7m gives 12 and (long)-12.7m gives -12.
        /// </summary>
        private long w1;

        private long w2;

        private long w3;

        private long w4;

        private long w5;

        private long w6;

        private long w7;

        private long w8;

        private long w9;

        private long w10;

        private long w11;

        private long w12;

        /// <summary>
        /// The labels are strings, not DateTime, so any date formatting happens before assignment
        /// and the class does no parsing.
        /// </summary>
        private string w1date;

        private string w2date;

        private string w3date;

        private string w4date;

        /// <summary>
        /// After W4Date there is no W5Date to W12Date, only W56Date, W78Date and W912Date for the
        /// eight columns W5 to W12 by name. The class does not tie a label to a column value.
        /// </summary>
        private string w56date;

        private string w78date;

        private string w912date;

        /// <summary>
        /// TG is returned exactly as stored; no property here sums or derives it.
        /// </summary>
        public decimal TG {
            get {
                return this.tg;
            }
            set {
                this.tg = value;
            }
        }

        public decimal SOH {
            get {
                return this.soh;
            }
            set {
                this.soh = value;
            }
        }

        public decimal SR {
            get {
                return this.sr;
            }
            set {
                this.sr = value;
            }
        }

        public decimal Allocation {
            get {
                return this.allocation;
            }
            set {
                this.allocation = value;
            }
        }

        public decimal PSOH {
            get {
                return this.psoh;
            }
            set {
                this.psoh = value;
            }
        }

        /// <summary>
        /// NR is not recomputed when SOH, SR, Allocation or PSOH change; callers assign each
        /// figure.
        /// </summary>
        public decimal NR {
            get {
                return this.nr;
            }
            set {
                this.nr = value;
            }
        }

        public decimal POR {
            get {
                return this.por;
            }
            set {
                this.por = value;
            }
        }

        public decimal PORelease {
            get {
                return this.porelease;
            }
            set {
                this.porelease = value;
            }
        }

        public System.DateTime SubPeriodFromDate {
            get {
                return this.subperiodfromdate;
            }
            set {
                this.subperiodfromdate = value;
            }
        }

        public System.DateTime SubPeriodToDate {
            get {
                return this.subperiodtodate;
            }
            set {
                this.subperiodtodate = value;
            }
        }

        public long Slno {
            get {
                return this.slno;
            }
            set {
                this.slno = value;
            }
        }

        public int WeekNumber {
            get {
                return this.weeknumber;
            }
            set {
                this.weeknumber = value;
            }
        }

        public long YearWeekNumber {
            get {
                return this.yearweeknumber;
            }
            set {
                this.yearweeknumber = value;
            }
        }

        /// <summary>
        /// This returns DateTime.MinValue when no due date was assigned.
        /// </summary>
        public System.DateTime DueDate {
            get {
                return this.duedate;
            }
            set {
                this.duedate = value;
            }
        }

        public decimal PlannedQuantity {
            get {
                return this.plannedquantity;
            }
            set {
                this.plannedquantity = value;
            }
        }

        public string SubPeriodName {
            get {
                return this.subperiodname;
            }
            set {
                this.subperiodname = value;
            }
        }

        public int PartyId {
            get {
                return this.partyid;
            }
            set {
                this.partyid = value;
            }
        }

        public string PartyCode {
            get {
                return this.partycode;
            }
            set {
                this.partycode = value;
            }
        }

        public string PartyName {
            get {
                return this.partyname;
            }
            set {
                this.partyname = value;
            }
        }

        public int PartyBranchId {
            get {
                return this.partybranchid;
            }
            set {
                this.partybranchid = value;
            }
        }

        public string PartyBranchCode {
            get {
                return this.partybranchcode;
            }
            set {
                this.partybranchcode = value;
            }
        }

        public string PartyBranchName {
            get {
                return this.partybranchname;
            }
            set {
                this.partybranchname = value;
            }
        }

        public string OuAddressLine1 {
            get {
                return this.ouaddressline1;
            }
            set {
                this.ouaddressline1 = value;
            }
        }

        public string OuAddressLine2 {
            get {
                return this.ouaddressline2;
            }
            set {
                this.ouaddressline2 = value;
            }
        }

        public string OuAddressLine3 {
            get {
                return this.ouaddressline3;
            }
            set {
                this.ouaddressline3 = value;
            }
        }

        public string OuAddressLine4 {
            get {
                return this.ouaddressline4;
            }
            set {
                this.ouaddressline4 = value;
            }
        }

        public string OuAddressLine5 {
            get {
                return this.ouaddressline5;
            }
            set {
                this.ouaddressline5 = value;
            }
        }

        public int OuCityId {
            get {
                return this.oucityid;
            }
            set {
                this.oucityid = value;
            }
        }

        public string OuCityCode {
            get {
                return this.oucitycode;
            }
            set {
                this.oucitycode = value;
            }
        }

        public string OuCityName {
            get {
                return this.oucityname;
            }
            set {
                this.oucityname = value;
            }
        }

        public string OuZip {
            get {
                return this.ouzip;
            }
            set {
                this.ouzip = value;
            }
        }

        public string PartyBranchAddressLine1 {
            get {
                return this.partybranchaddressline1;
            }
            set {
                this.partybranchaddressline1 = value;
            }
        }

        public string PartyBranchAddressLine2 {
            get {
                return this.partybranchaddressline2;
            }
            set {
                this.partybranchaddressline2 = value;
            }
        }

        public string PartyBranchAddressLine3 {
            get {
                return this.partybranchaddressline3;
            }
            set {
                this.partybranchaddressline3 = value;
            }
        }

        public string PartyBranchAddressLine4 {
            get {
                return this.partybranchaddressline4;
            }
            set {
                this.partybranchaddressline4 = value;
            }
        }

        public string PartyBranchAddressLine5 {
            get {
                return this.partybranchaddressline5;
            }
            set {
                this.partybranchaddressline5 = value;
            }
        }

        public int PartyBranchCityId {
            get {
                return this.partybranchcityid;
            }
            set {
                this.partybranchcityid = value;
            }
        }

        public string PartyBranchCityCode {
            get {
                return this.partybranchcitycode;
            }
            set {
                this.partybranchcitycode = value;
            }
        }

        public string PartyBranchCityName {
            get {
                return this.partybranchcityname;
            }
            set {
                this.partybranchcityname = value;
            }
        }

        public string PartyBranchZip {
            get {
                return this.partybranchzip;
            }
            set {
                this.partybranchzip = value;
            }
        }

        public int ItemId {
            get {
                return this.itemid;
            }
            set {
                this.itemid = value;
            }
        }

        public string ItemCode {
            get {
                return this.itemcode;
            }
            set {
                this.itemcode = value;
            }
        }

        public string ItemName {
            get {
                return this.itemname;
            }
            set {
                this.itemname = value;
            }
        }

        public int UomId {
            get {
                return this.uomid;
            }
            set {
                this.uomid = value;
            }
        }

        public string UomCode {
            get {
                return this.uomcode;
            }
            set {
                this.uomcode = value;
            }
        }

        public string UomName {
            get {
                return this.uomname;
            }
            set {
                this.uomname = value;
            }
        }

        public string DocumentNumber {
            get {
                return this.documentnumber;
            }
            set {
                this.documentnumber = value;
            }
        }

        public System.DateTime DocumentDate {
            get {
                return this.documentdate;
            }
            set {
                this.documentdate = value;
            }
        }

        /// <summary>
        /// Immediate is decimal and is not added to any W column.
        /// </summary>
        public decimal Immediate {
            get {
                return this.immediate;
            }
            set {
                this.immediate = value;
            }
        }

        public string MonthName {
            get {
                return this.monthname;
            }
            set {
                this.monthname = value;
            }
        }

        /// <summary>
        /// This returns 0 until set; negative values are stored unchanged.
        /// </summary>
        public long W1 {
            get {
                return this.w1;
            }
            set {
                this.w1 = value;
            }
        }

        public long W2 {
            get {
                return this.w2;
            }
            set {
                this.w2 = value;
            }
        }

        public long W3 {
            get {
                return this.w3;
            }
            set {
                this.w3 = value;
            }
        }

        public long W4 {
            get {
                return this.w4;
            }
            set {
                this.w4 = value;
            }
        }

        public long W5 {
            get {
                return this.w5;
            }
            set {
                this.w5 = value;
            }
        }

        public long W6 {
            get {
                return this.w6;
            }
            set {
                this.w6 = value;
            }
        }

        public long W7 {
            get {
                return this.w7;
            }
            set {
                this.w7 = value;
            }
        }

        public long W8 {
            get {
                return this.w8;
            }
            set {
                this.w8 = value;
            }
        }

        public long W9 {
            get {
                return this.w9;
            }
            set {
                this.w9 = value;
            }
        }

        public long W10 {
            get {
                return this.w10;
            }
            set {
                this.w10 = value;
            }
        }

        public long W11 {
            get {
                return this.w11;
            }
            set {
                this.w11 = value;
            }
        }

        public long W12 {
            get {
                return this.w12;
            }
            set {
                this.w12 = value;
            }
        }

        public string W1Date {
            get {
                return this.w1date;
            }
            set {
                this.w1date = value;
            }
        }

        public string W2Date {
            get {
                return this.w2date;
            }
            set {
                this.w2date = value;
            }
        }

        public string W3Date {
            get {
                return this.w3date;
            }
            set {
                this.w3date = value;
            }
        }

        public string W4Date {
            get {
                return this.w4date;
            }
            set {
                this.w4date = value;
            }
        }

        /// <summary>
        /// This label is a single string set independently of W5 and W6.
        /// </summary>
        public string W56Date {
            get {
                return this.w56date;
            }
            set {
                this.w56date = value;
            }
        }

        public string W78Date {
            get {
                return this.w78date;
            }
            set {
                this.w78date = value;
            }
        }

        /// <summary>
        /// This label is a single string, set independently of W9 to W12.
        /// </summary>
        public string W912Date {
            get {
                return this.w912date;
            }
            set {
                this.w912date = value;
            }
        }
    }
}
