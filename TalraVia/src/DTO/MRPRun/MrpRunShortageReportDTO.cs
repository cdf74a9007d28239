namespace TalraVia.DTO.MRPRun {

    using System;

    using Evrenia.DevadminDAL.DTO.Base;


    /// <summary>
    /// Shortage report row. Paging state comes from ReportPaginationDTO. All figures are stored as
    /// supplied; this class computes none of them, including ProjectedSOH.
    /// </summary>
    public class MrpRunShortageReportDTO : ReportPaginationDTO {
        private int itemid;

        private string itemcode;

        private string itemname;

        private int skuid;

        private string skucode;

        private string skuname;

        /// <summary>
        /// RequirePeriod reads DateTime.MinValue if no period was loaded.
        /// </summary>
        private System.DateTime requireperiod;

        private decimal grossrequirement;

        private decimal soh;

        /// <summary>
        /// The name keeps the spelling "Recipt", and the property name matches it. Renaming either
        /// one changes the public member name.
        /// </summary>
        private decimal planorderrecipt;

        private decimal scheduledreceipts;

        /// <summary>
        /// Two shortage figures are kept: this one counts scheduled receipts, and Shortage does
        /// not. They differ whenever scheduled receipts are non-zero.
        /// </summary>
        private decimal shortagewithschreceipts;

        private decimal shortage;

        /// <summary>
        /// Projected SOH = Previous Day SOH + Schedule Receipts + Plan Order Receipt - Requirement
        /// </summary>
        private decimal projectedsoh;

        private string uomcode;

        /// <summary>
        /// The AllSKU* fields hold totals or labels across SKUs, beside the single-SKU SkuCode and
        /// SkuName. Both sets can be filled on one row.
        /// </summary>
        private string allskucode;

        private string allskuname;

        private decimal allskusoh;

        /// <summary>
        /// Gets or sets AllSKUSOH
        /// </summary>
        public decimal AllSKUSOH {
            get {
                return this.allskusoh;
            }
            set {
                this.allskusoh = value;
            }
        }

        /// <summary>
        /// Gets or sets AllSKUCode
        /// </summary>
        public string AllSKUCode {
            get {
                return this.allskucode;
            }
            set {
                this.allskucode = value;
            }
        }

        /// <summary>
        /// Gets or sets AllSKUName
        /// </summary>
        public string AllSKUName {
            get {
                return this.allskuname;
            }
            set {
                this.allskuname = value;
            }
        }

        /// <summary>
        /// Gets or sets ItemId
        /// </summary>
        public int ItemId {
            get {
                return this.itemid;
            }
            set {
                this.itemid = value;
            }
        }

        /// <summary>
        /// Gets or sets ItemCode
        /// </summary>
        public string ItemCode {
            get {
                return this.itemcode;
            }
            set {
                this.itemcode = value;
            }
        }

        /// <summary>
        /// Gets or sets ItemName
        /// </summary>
        public string ItemName {
            get {
                return this.itemname;
            }
            set {
                this.itemname = value;
            }
        }

        /// <summary>
        /// Gets or sets SkuId
        /// </summary>
        public int SkuId {
            get {
                return this.skuid;
            }
            set {
                this.skuid = value;
            }
        }

        /// <summary>
        /// Gets or sets SkuCode
        /// </summary>
        public string SkuCode {
            get {
                return this.skucode;
            }
            set {
                this.skucode = value;
            }
        }

        /// <summary>
        /// Gets or sets SkuName
        /// </summary>
        public string SkuName {
            get {
                return this.skuname;
            }
            set {
                this.skuname = value;
            }
        }

        /// <summary>
        /// Gets or sets RequirePeriod
        /// </summary>
        public System.DateTime RequirePeriod {
            get {
                return this.requireperiod;
            }
            set {
                this.requireperiod = value;
            }
        }

        /// <summary>
        /// Gets or sets GrossRequirement
        /// </summary>
        public decimal GrossRequirement {
            get {
                return this.grossrequirement;
            }
            set {
                this.grossrequirement = value;
            }
        }

        /// <summary>
        /// Gets or sets SOH
        /// </summary>
        public decimal SOH {
            get {
                return this.soh;
            }
            set {
                this.soh = value;
            }
        }

        /// <summary>
        /// Gets or sets PlanOrderRecipt
        /// </summary>
        public decimal PlanOrderRecipt {
            get {
                return this.planorderrecipt;
            }
            set {
                this.planorderrecipt = value;
            }
        }

        /// <summary>
        /// Gets or sets ScheduledReceipts
        /// </summary>
        public decimal ScheduledReceipts {
            get {
                return this.scheduledreceipts;
            }
            set {
                this.scheduledreceipts = value;
            }
        }

        /// <summary>
        /// Gets or sets ShortageWithSchReceipts
        /// </summary>
        public decimal ShortageWithSchReceipts {
            get {
                return this.shortagewithschreceipts;
            }
            set {
                this.shortagewithschreceipts = value;
            }
        }

        /// <summary>
        /// Projected SOH = Previous Day SOH + Schedule Receipts + Plan Order Receipt - Requirement
        /// </summary>
        public decimal ProjectedSOH {
            get {
                return this.projectedsoh;
            }
            set {
                this.projectedsoh = value;
            }
        }

        /// <summary>
        /// Gets or sets Shortage
        /// </summary>
        public decimal Shortage {
            get {
                return this.shortage;
            }
            set {
                this.shortage = value;
            }
        }

        /// <summary>
        /// Gets or sets UOMCode
        /// </summary>
        public string UOMCode {
            get {
                return this.uomcode;
            }
            set {
                this.uomcode = value;
            }
        }

        /// <summary>
        /// Members below are grouped by use rather than fields-first. Fields sit next to their
        /// properties further down in this class.
        /// </summary>
        private decimal prevreqt;

        /// <summary>
        /// Gets or sets PrevReqt
        /// </summary>
        public decimal PrevReqt {
            get {
                return this.prevreqt;
            }
            set {
                this.prevreqt = value;
            }
        }

        /// <summary>
        /// Horizon buckets for day 1, day 3, week and month. Their spellings differ (Rqt and Reqt),
        /// and the property names follow those spellings exactly.
        /// </summary>
        private decimal day1rqt;

        private decimal day3reqt;

        private decimal weekreqt;

        private decimal monthreqt;

        /// <summary>
        /// SchReceipts is a second receipts figure beside ScheduledReceipts. The two are not
        /// linked, so set whichever one the report reads.
        /// </summary>
        private decimal schreceipts;

        private decimal day1shortage;

        private decimal weekshortage;

        private decimal monthshortage;

        /// <summary>
        /// Gets or sets Day1Rqt
        /// </summary>
        public decimal Day1Rqt {
            get {
                return this.day1rqt;
            }
            set {
                this.day1rqt = value;
            }
        }

        /// <summary>
        /// Gets or sets Day3Reqt
        /// </summary>
        public decimal Day3Reqt {
            get {
                return this.day3reqt;
            }
            set {
                this.day3reqt = value;
            }
        }

        /// <summary>
        /// Gets or sets WeekReqt
        /// </summary>
        public decimal WeekReqt {
            get {
                return this.weekreqt;
            }
            set {
                this.weekreqt = value;
            }
        }

        /// <summary>
        /// Gets or sets MonthReqt
        /// </summary>
        public decimal MonthReqt {
            get {
                return this.monthreqt;
            }
            set {
                this.monthreqt = value;
            }
        }

        /// <summary>
        /// Gets or sets SchReceipts
        /// </summary>
        public decimal SchReceipts {
            get {
                return this.schreceipts;
            }
            set {
                this.schreceipts = value;
            }
        }

        /// <summary>
        /// Gets or sets Day1Shortage
        /// </summary>
        public decimal Day1Shortage {
            get {
                return this.day1shortage;
            }
            set {
                this.day1shortage = value;
            }
        }

        /// <summary>
        /// Gets or sets WeekShortage
        /// </summary>
        public decimal WeekShortage {
            get {
                return this.weekshortage;
            }
            set {
                this.weekshortage = value;
            }
        }

        /// <summary>
        /// Gets or sets MonthShortage
        /// </summary>
        public decimal MonthShortage {
            get {
                return this.monthshortage;
            }
            set {
                this.monthshortage = value;
            }
        }

        private int partyid;

        private string partycode;

        private string partyname;

        /// <summary>
        /// Gets or sets PartyId
        /// </summary>
        public int PartyId {
            get {
                return this.partyid;
            }
            set {
                this.partyid = value;
            }
        }

        /// <summary>
        /// Gets or sets PartyCode
        /// </summary>
        public string PartyCode {
            get {
                return this.partycode;
            }
            set {
                this.partycode = value;
            }
        }

        /// <summary>
        /// Gets or sets PartyName
        /// </summary>
        public string PartyName {
            get {
                return this.partyname;
            }
            set {
                this.partyname = value;
            }
        }

        private DateTime periodfromdate;

        private DateTime periodtodate;

        /// <summary>
        /// Gets or sets PeriodFromDate
        /// </summary>
        public DateTime PeriodFromDate {
            get {
                return this.periodfromdate;
            }
            set {
                this.periodfromdate = value;
            }
        }

        /// <summary>
        /// Gets or sets PeriodToDate
        /// </summary>
        public DateTime PeriodToDate {
            get {
                return this.periodtodate;
            }
            set {
                this.periodtodate = value;
            }
        }

        /// <summary>
        /// LotSize is decimal here but int on MRPActionDTO. Copying it into the action row drops
        /// any fraction.
        /// </summary>
        private decimal lotsize;

        /// <summary>
        /// Gets or sets LotSize
        /// </summary>
        public decimal LotSize {
            get {
                return this.lotsize;
            }
            set {
                this.lotsize = value;
            }
        }

        private decimal opening;

        /// <summary>
        /// Gets or sets Opening
        /// </summary>
        public decimal Opening {
            get {
                return this.opening;
            }
            set {
                this.opening = value;
            }
        }

        private decimal inprocess;

        /// <summary>
        /// Gets or sets InProcess
        /// </summary>
        public decimal InProcess {
            get {
                return this.inprocess;
            }
            set {
                this.inprocess = value;
            }
        }

        private decimal safetystock;

        /// <summary>
        /// Gets or sets SafetyStock
        /// </summary>
        public decimal SafetyStock {
            get {
                return this.safetystock;
            }
            set {
                this.safetystock = value;
            }
        }

        /// <summary>
        /// The name keeps the spelling "Availabity", matched by the public property.
        /// </summary>
        private decimal grossavailabity;

        /// <summary>
        /// Gets or sets GrossAvailabity
        /// </summary>
        public decimal GrossAvailabity {
            get {
                return this.grossavailabity;
            }
            set {
                this.grossavailabity = value;
            }
        }

        private decimal weekrequirement;

        /// <summary>
        /// Gets or sets WeekRequirement
        /// </summary>
        public decimal WeekRequirement {
            get {
                return this.weekrequirement;
            }
            set {
                this.weekrequirement = value;
            }
        }

        private decimal netrequirement;

        /// <summary>
        /// Gets or sets NetRequirement
        /// </summary>
        public decimal NetRequirement {
            get {
                return this.netrequirement;
            }
            set {
                this.netrequirement = value;
            }
        }

        /// <summary>
        /// SlNo is int here, while the action detail row uses short.
        /// </summary>
        private int slno;

        /// <summary>
        /// Gets or sets SlNo
        /// </summary>
        public int SlNo {
            get {
                return this.slno;
            }
            set {
                this.slno = value;
            }
        }
    }
}
