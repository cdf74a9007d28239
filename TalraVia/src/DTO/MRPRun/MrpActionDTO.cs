/*
 * Holds one planned action from a run as a mutable set of fields. Every public property is a plain
 * get/set over its own private field, with no validation, conversion or cross-field logic, so
 * values come back exactly as stored. The only built-in state comes from field initializers: most
 * id fields start at -1, the serial number at 1 and the four dates at the UTC time of
 * construction. Calls need no order; callers construct the object and then assign what they need.
 */
namespace TalraVia.DTO.MRPRun {

    using System;

    /// <summary>
    /// The Material Requirement Planning Action DTO.
    /// </summary>
    public class MRPActionDTO {

        #region Private Fields

        /// <summary>
        /// This id field starts at 0, not -1 like most other ids here, so a fresh instance reports
        /// MRPActionId 0 but MRPRunId -1.
        /// </summary>
        private int mrpactionid;

        /// <summary>
        /// The -1 initializer means a new instance never carries 0 in this field; a check against 0
        /// alone will not see it as unassigned.
        /// </summary>
        private int mrprunid = -1;

        /// <summary>
        /// The serial number starts at 1, not 0. Being a short, it holds at most 32767, and an int
        /// cast down in the default unchecked context wraps, e.g. 32768 becomes -32768.
        /// </summary>
        private short mrpactionslno = 1;

        private int planitemid = -1;

        private string planitemcode;

        private string planitemname;

        private string planitemshortname;

        private int planskuid = -1;

        private string planskuname;

        private string planskucode;

        /// <summary>
        /// The byte code fields default to 0 and accept any value from 0 to 255. An int cast to
        /// byte wraps, e.g. 256 becomes 0 and 300 becomes 44.
        /// </summary>
        private byte mrpactionplantype;

        private int mrpactionobjectid = -1;

        /// <summary>
        /// Each DateTime.UtcNow initializer is read separately at construction, so the four date
        /// fields can differ by a few ticks. They carry DateTimeKind.Utc, so a comparison with
        /// local dates needs a conversion first.
        /// </summary>
        private System.DateTime mrpactionplannedstartdate = DateTime.UtcNow;

        private System.DateTime mrpactionplannedorderdate = DateTime.UtcNow;

        private System.DateTime mrpactionplannedduedate = DateTime.UtcNow;

        /// <summary>
        /// The quantities are double, so decimal fractions are not exact (0.1 + 0.2 is not exactly
        /// 0.3), and equality tests between computed quantities can fail where a small tolerance
        /// would pass.
        /// </summary>
        private double mrpactionplannedquantity;

        private short mrpactioncompressiondays;

        /// <summary>
        /// The firm-plan flag is a byte rather than a bool, so any value from 0 to 255 is stored as
        /// given, with no check.
        /// </summary>
        private byte mrpactionisfirmplan;

        /// <summary>
        /// The firm date defaults to the construction time even when the firm-plan flag stays 0, so
        /// a non-default date alone does not show that a firm plan was set.
        /// </summary>
        private System.DateTime mrpactionfirmdate = DateTime.UtcNow;

        private double mrpactionfirmquantity;

        private double mrpactioninprocessquantity;

        private double mrpactionimplementedquantity;

        private byte mrpactionplannedaction;

        private string mrpactionremarks;

        private byte mrpactionplanstatus;

        /// <summary>
        /// Store, allocation, task, release, party, branch, alternate BOM, routing, run detail and
        /// nesting plan ids all start at -1, while their code and name strings start null.
        /// </summary>
        private int storeid = -1;

        private string storecode;

        private string storename;

        private int allocationid = -1;

        private int mrpactiontaskid = -1;

        private byte mrpactionreleasetype;

        private int releasebiztransactiontypeid = -1;

        private string releasebiztransactiontypecode;

        private string releasebiztransactiontypename;

        private int mrpactionreleaseid = -1;

        private int partyid = -1;

        private string partycode;

        private string partyname;

        private int partybranchid = -1;

        private string partybranchcode;

        private string partybranchname;

        private string partybranchshortname;

        private int alternatebomid = -1;

        private string alternatebomversionname;

        private int alternateroutingid = -1;

        private string alternateroutingcode;

        private string alternateroutingname;

        private int mrprundetailid = -1;

        /// <summary>
        /// Lead time and compression days are shorts defaulting to 0, so an unset value cannot be
        /// told apart from an explicit 0.
        /// </summary>
        private short leadtime;

        private string referencenumber;

        private string mrpname;

        /// <summary>
        /// The lot size is an int while the quantities are double. Assigning a quantity needs an
        /// explicit cast that truncates toward zero, e.g. 12.9 becomes 12.
        /// </summary>
        private int lotsize;

        private int mrpactionnestingplanid = -1;

        /// <summary>
        /// ID of the BOM selected at the time of MRP Run.
        /// </summary>
        private int defaultbomid;

        /// <summary>
        /// Retains the original planned quantity value.
        /// To be used if the mrp action plan value has changed.
        /// </summary>
        private double mrpactionoriginalplannedquantity = 0;

        #endregion

        /// <summary>
        /// Gets or sets MRPActionId
        /// </summary>
        public int MRPActionId {
            // Like every accessor here, the getter returns the field and the setter stores any
            // int, including negatives and the -1 defaults, unchanged.
            get {
                return this.mrpactionid;
            }
            set {
                this.mrpactionid = value;
            }
        }

        /// <summary>
        /// This returns -1 until a caller assigns a run id.
        /// </summary>
        public int MRPRunId {
            get {
                return this.mrprunid;
            }
            set {
                this.mrprunid = value;
            }
        }

        /// <summary>
        /// The setter accepts 0 or negative values, so the initial 1 is a default, not a lower
        /// bound.
        /// </summary>
        public short MRPActionSlNo {
            get {
                return this.mrpactionslno;
            }
            set {
                this.mrpactionslno = value;
            }
        }

        public int PlanItemId {
            get {
                return this.planitemid;
            }
            set {
                this.planitemid = value;
            }
        }

        public string PlanItemCode {
            get {
                return this.planitemcode;
            }
            set {
                this.planitemcode = value;
            }
        }

        public string PlanItemName {
            get {
                return this.planitemname;
            }
            set {
                this.planitemname = value;
            }
        }

        public string PlanItemShortName {
            get {
                return this.planitemshortname;
            }
            set {
                this.planitemshortname = value;
            }
        }

        public int PlanSKUId {
            get {
                return this.planskuid;
            }
            set {
                this.planskuid = value;
            }
        }

        public string PlanSKUName {
            get {
                return this.planskuname;
            }
            set {
                this.planskuname = value;
            }
        }

        public string PlanSKUCode {
            get {
                return this.planskucode;
            }
            set {
                this.planskucode = value;
            }
        }

        public byte MRPActionPlanType {
            get {
                return this.mrpactionplantype;
            }
            set {
                this.mrpactionplantype = value;
            }
        }

        public int MRPActionObjectId {
            get {
                return this.mrpactionobjectid;
            }
            set {
                this.mrpactionobjectid = value;
            }
        }

        public System.DateTime MRPActionPlannedStartDate {
            get {
                return this.mrpactionplannedstartdate;
            }
            set {
                this.mrpactionplannedstartdate = value;
            }
        }

        public System.DateTime MRPActionPlannedOrderDate {
            get {
                return this.mrpactionplannedorderdate;
            }
            set {
                this.mrpactionplannedorderdate = value;
            }
        }

        public System.DateTime MRPActionPlannedDueDate {
            get {
                return this.mrpactionplannedduedate;
            }
            set {
                this.mrpactionplannedduedate = value;
            }
        }

        /// <summary>
        /// Setting this does not touch MRPActionOriginalPlannedQuantity; the two fields change
        /// independently.
        /// </summary>
        public double MRPActionPlannedQuantity {
            get {
                return this.mrpactionplannedquantity;
            }
            set {
                this.mrpactionplannedquantity = value;
            }
        }

        public short MRPActionCompressionDays {
            get {
                return this.mrpactioncompressiondays;
            }
            set {
                this.mrpactioncompressiondays = value;
            }
        }

        /// <summary>
        /// Any byte is returned unchanged; nothing maps it to a bool.
        /// </summary>
        public byte MRPActionIsFirmPlan {
            get {
                return this.mrpactionisfirmplan;
            }
            set {
                this.mrpactionisfirmplan = value;
            }
        }

        public System.DateTime MRPActionFirmDate {
            get {
                return this.mrpactionfirmdate;
            }
            set {
                this.mrpactionfirmdate = value;
            }
        }

        public double MRPActionFirmQuantity {
            get {
                return this.mrpactionfirmquantity;
            }
            set {
                this.mrpactionfirmquantity = value;
            }
        }

        public double MRPActionInProcessQuantity {
            get {
                return this.mrpactioninprocessquantity;
            }
            set {
                this.mrpactioninprocessquantity = value;
            }
        }

        public double MRPActionImplementedQuantity {
            get {
                return this.mrpactionimplementedquantity;
            }
            set {
                this.mrpactionimplementedquantity = value;
            }
        }

        public byte MRPActionPlannedAction {
            get {
                return this.mrpactionplannedaction;
            }
            set {
                this.mrpactionplannedaction = value;
            }
        }

        public string MRPActionRemarks {
            get {
                return this.mrpactionremarks;
            }
            set {
                this.mrpactionremarks = value;
            }
        }

        public byte MRPActionPlanStatus {
            get {
                return this.mrpactionplanstatus;
            }
            set {
                this.mrpactionplanstatus = value;
            }
        }

        /// <summary>
        /// Setting StoreId does not refresh StoreCode or StoreName; each of the three is assigned
        /// separately and can disagree with the others.
        /// </summary>
        public int StoreId {
            get {
                return this.storeid;
            }
            set {
                this.storeid = value;
            }
        }

        public string StoreCode {
            get {
                return this.storecode;
            }
            set {
                this.storecode = value;
            }
        }

        public string StoreName {
            get {
                return this.storename;
            }
            set {
                this.storename = value;
            }
        }

        public int AllocationId {
            get {
                return this.allocationid;
            }
            set {
                this.allocationid = value;
            }
        }

        public int MRPActionTaskId {
            get {
                return this.mrpactiontaskid;
            }
            set {
                this.mrpactiontaskid = value;
            }
        }

        public byte MRPActionReleaseType {
            get {
                return this.mrpactionreleasetype;
            }
            set {
                this.mrpactionreleasetype = value;
            }
        }

        public int ReleaseBizTransactionTypeId {
            get {
                return this.releasebiztransactiontypeid;
            }
            set {
                this.releasebiztransactiontypeid = value;
            }
        }

        public string ReleaseBizTransactionTypeCode {
            get {
                return this.releasebiztransactiontypecode;
            }
            set {
                this.releasebiztransactiontypecode = value;
            }
        }

        public string ReleaseBizTransactionTypeName {
            get {
                return this.releasebiztransactiontypename;
            }
            set {
                this.releasebiztransactiontypename = value;
            }
        }

        /// <summary>
        /// This stays -1 until assigned, independent of MRPActionReleaseType and
        /// ReleaseBizTransactionTypeId.
        /// </summary>
        public int MRPActionReleaseId {
            get {
                return this.mrpactionreleaseid;
            }
            set {
                this.mrpactionreleaseid = value;
            }
        }

        /// <summary>
        /// PartyId, PartyCode and PartyName are independent fields; changing the id leaves the code
        /// and name as they were.
        /// </summary>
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

        /// <summary>
        /// The branch id and its code, name and short name are not kept in step; callers set each
        /// one.
        /// </summary>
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

        public string PartyBranchShortName {
            get {
                return this.partybranchshortname;
            }
            set {
                this.partybranchshortname = value;
            }
        }

        /// <summary>
        /// This defaults to -1 while DefaultBOMId defaults to 0, so the two BOM ids start at
        /// different values on a fresh instance.
        /// </summary>
        public int AlternateBOMId {
            get {
                return this.alternatebomid;
            }
            set {
                this.alternatebomid = value;
            }
        }

        public string AlternateBOMVersionName {
            get {
                return this.alternatebomversionname;
            }
            set {
                this.alternatebomversionname = value;
            }
        }

        public int AlternateRoutingId {
            get {
                return this.alternateroutingid;
            }
            set {
                this.alternateroutingid = value;
            }
        }

        public string AlternateRoutingCode {
            get {
                return this.alternateroutingcode;
            }
            set {
                this.alternateroutingcode = value;
            }
        }

        public string AlternateRoutingName {
            get {
                return this.alternateroutingname;
            }
            set {
                this.alternateroutingname = value;
            }
        }

        public int MRPRunDetailId {
            get {
                return this.mrprundetailid;
            }
            set {
                this.mrprundetailid = value;
            }
        }

        public short LeadTime {
            get {
                return this.leadtime;
            }
            set {
                this.leadtime = value;
            }
        }

        public string ReferenceNumber {
            get {
                return this.referencenumber;
            }
            set {
                this.referencenumber = value;
            }
        }

        public string MRPName {
            get {
                return this.mrpname;
            }
            set {
                this.mrpname = value;
            }
        }

        /// <summary>
        /// This returns 0 until set; no field here relates it to the planned quantity.
        /// </summary>
        public int LotSize {
            get {
                return this.lotsize;
            }
            set {
                this.lotsize = value;
            }
        }

        /// <summary>
        /// This stays -1 until assigned.
        /// </summary>
        public int MRPActionNestingPlanId {
            get {
                return this.mrpactionnestingplanid;
            }
            set {
                this.mrpactionnestingplanid = value;
            }
        }

        /// <summary>
        /// This returns 0 until set, unlike the -1 default of the other id properties.
        /// </summary>
        public int DefaultBOMId {
            get {
                return this.defaultbomid;
            }
            set {
                this.defaultbomid = value;
            }
        }

        /// <summary>
        /// Nothing in this class copies the planned quantity here, so it reads 0 until set
        /// explicitly. If planned is 50 on a fresh instance, a comparison sees a change from 0 to
        /// 50.
        /// </summary>
        public double MRPActionOriginalPlannedQuantity {
            get {
                return this.mrpactionoriginalplannedquantity;
            }
            set {
                this.mrpactionoriginalplannedquantity = value;
            }
        }
    }
}
