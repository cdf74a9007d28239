namespace TalraVia.DTO.MRPRun {

    using System;

    using Evrenia.DevadminDAL.DTO.Base;


    /// <summary>
    /// Display row for a planned action. The type, plan type, firm flag, status and action fields
    /// are strings here, whereas MRPActionDTO holds the same concepts as bytes. A mapping between
    /// codes and text is needed when converting.
    /// </summary>
    public class MRPActionDetailReportDTO : ReportPaginationDTO {
        private int itemid;

        private string itemcode;

        private string itemname;

        private int purchaseuomid;

        private string purchaseuomcode;

        private string purchaseuomname;

        /// <summary>
        /// Byte, so the level is limited to 0-255.
        /// </summary>
        private byte lowestlevelinbom;

        /// <summary>
        /// Short, so lead time is limited to 32767.
        /// </summary>
        private short leadtime;

        private string type;

        /// <summary>
        /// Short serial, with a maximum of 32767 rows.
        /// </summary>
        private short slno;

        private string plantype;

        /// <summary>
        /// The planned start, order and due dates are not checked for order. Unset ones read
        /// DateTime.MinValue.
        /// </summary>
        private System.DateTime plannedstartdate;

        private System.DateTime plannedorderdate;

        private System.DateTime plannedduedate;

        /// <summary>
        /// Double, unlike the decimal quantities on the other report rows. Values such as 0.1 are
        /// not held exactly.
        /// </summary>
        private double plannedquantity;

        private short compressiondays;

        /// <summary>
        /// A flag carried as text, not as a bool. Compare it against the exact string the loader
        /// writes.
        /// </summary>
        private string isfirmplan;

        /// <summary>
        /// FirmDate and FirmQuantity have no default, so an unfirmed row shows MinValue and 0.
        /// </summary>
        private System.DateTime firmdate;

        private double firmquantity;

        private string planstatus;

        private string remarks;

        private string plannedaction;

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
        /// Gets or sets PurchaseUOMId
        /// </summary>
        public int PurchaseUOMId {
            get {
                return this.purchaseuomid;
            }
            set {
                this.purchaseuomid = value;
            }
        }

        /// <summary>
        /// Gets or sets PurchaseUOMCode
        /// </summary>
        public string PurchaseUOMCode {
            get {
                return this.purchaseuomcode;
            }
            set {
                this.purchaseuomcode = value;
            }
        }

        /// <summary>
        /// Gets or sets PurchaseUOMName
        /// </summary>
        public string PurchaseUOMName {
            get {
                return this.purchaseuomname;
            }
            set {
                this.purchaseuomname = value;
            }
        }

        /// <summary>
        /// Gets or sets LowestLevelInBOM
        /// </summary>
        public byte LowestLevelInBOM {
            get {
                return this.lowestlevelinbom;
            }
            set {
                this.lowestlevelinbom = value;
            }
        }

        /// <summary>
        /// Gets or sets LeadTime
        /// </summary>
        public short LeadTime {
            get {
                return this.leadtime;
            }
            set {
                this.leadtime = value;
            }
        }

        /// <summary>
        /// Gets or sets Type
        /// </summary>
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }

        /// <summary>
        /// Gets or sets SlNo
        /// </summary>
        public short SlNo {
            get {
                return this.slno;
            }
            set {
                this.slno = value;
            }
        }

        /// <summary>
        /// Gets or sets PlanType
        /// </summary>
        public string PlanType {
            get {
                return this.plantype;
            }
            set {
                this.plantype = value;
            }
        }

        /// <summary>
        /// Gets or sets PlannedStartDate
        /// </summary>
        public System.DateTime PlannedStartDate {
            get {
                return this.plannedstartdate;
            }
            set {
                this.plannedstartdate = value;
            }
        }

        /// <summary>
        /// Gets or sets PlannedOrderDate
        /// </summary>
        public System.DateTime PlannedOrderDate {
            get {
                return this.plannedorderdate;
            }
            set {
                this.plannedorderdate = value;
            }
        }

        /// <summary>
        /// Gets or sets PlannedDueDate
        /// </summary>
        public System.DateTime PlannedDueDate {
            get {
                return this.plannedduedate;
            }
            set {
                this.plannedduedate = value;
            }
        }

        /// <summary>
        /// Gets or sets PlannedQuantity
        /// </summary>
        public double PlannedQuantity {
            get {
                return this.plannedquantity;
            }
            set {
                this.plannedquantity = value;
            }
        }

        /// <summary>
        /// Gets or sets CompressionDays
        /// </summary>
        public short CompressionDays {
            get {
                return this.compressiondays;
            }
            set {
                this.compressiondays = value;
            }
        }

        /// <summary>
        /// Gets or sets IsFirmPlan
        /// </summary>
        public string IsFirmPlan {
            get {
                return this.isfirmplan;
            }
            set {
                this.isfirmplan = value;
            }
        }

        /// <summary>
        /// Gets or sets FirmDate
        /// </summary>
        public System.DateTime FirmDate {
            get {
                return this.firmdate;
            }
            set {
                this.firmdate = value;
            }
        }

        /// <summary>
        /// Gets or sets FirmQuantity
        /// </summary>
        public double FirmQuantity {
            get {
                return this.firmquantity;
            }
            set {
                this.firmquantity = value;
            }
        }

        /// <summary>
        /// Gets or sets PlanStatus
        /// </summary>
        public string PlanStatus {
            get {
                return this.planstatus;
            }
            set {
                this.planstatus = value;
            }
        }

        /// <summary>
        /// Gets or sets Remarks
        /// </summary>
        public string Remarks {
            get {
                return this.remarks;
            }
            set {
                this.remarks = value;
            }
        }

        /// <summary>
        /// Gets or sets PlannedAction
        /// </summary>
        public string PlannedAction {
            get {
                return this.plannedaction;
            }
            set {
                this.plannedaction = value;
            }
        }
    }
}
