/*
 * Holds one planned action belonging to an MRPRun. It records the item and SKU being planned,
 * planned start, order and due dates, a quantity, firming details, progress quantities and release
 * information. It links back to the MRPRunDetail row it relates to and can point to an alternate
 * BOM and Routing, a store, an allocation and a party. Fields are declared together and exposed
 * through virtual get/set properties, with no behaviour or validation. ObjectId, ReleaseId, TaskId
 * and NestingPlanId are raw integer keys, so their targets are decided by the code that fills
 * them.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class MRPAction
    {
        #region Private Members
        private Int32 id;
        private MRPRun mrprun;
        private Int16 slno;
        private Item planitem;
        private SKU plansku;
        /// <summary>
        /// PlanType is a Byte code. ObjectId below is a plain integer whose target is not tied to
        /// any type in this class.
        /// </summary>
        private Byte plantype;
        private Int32 objectid;
        /// <summary>
        /// These three dates default to DateTime.MinValue. Nothing checks that start, order and due
        /// dates fall in any particular order.
        /// </summary>
        private DateTime plannedstartdate;
        private DateTime plannedorderdate;
        private DateTime plannedduedate;
        /// <summary>
        /// PlannedQuantity can be overwritten freely, and OriginalPlannedQuantity at the end is a
        /// separate field. Nothing copies one into the other, so keeping the first planned value is
        /// the caller's job.
        /// </summary>
        private Double plannedquantity;
        /// <summary>
        /// Int16 day count from -32768 to 32767, stored without checks.
        /// </summary>
        private Int16 compressiondays;
        /// <summary>
        /// IsFirmPlan is a Byte flag. FirmDate and FirmQuantity are stored whatever its value.
        /// </summary>
        private Byte isfirmplan;
        private DateTime firmdate;
        private Double firmquantity;
        /// <summary>
        /// In-process and implemented amounts are kept apart from PlannedQuantity, and no remaining
        /// amount is computed. For example, 100 planned with 30 in process and 50 implemented stays
        /// as three independent numbers.
        /// </summary>
        private Double inprocessquantity;
        private Double implementedquantity;
        private Byte plannedaction;
        private String remarks;
        private Byte planstatus;
        private Store store;
        private MAllocation allocation;
        /// <summary>
        /// Backing field for the TaskId property; the field and the property have different names.
        /// </summary>
        private Int32 task;
        /// <summary>
        /// ReleaseType, ReleaseBizTransactionType and ReleaseId together describe a release.
        /// ReleaseId is only an integer key, so it identifies nothing without the transaction type
        /// beside it.
        /// </summary>
        private Byte releasetype;
        private BIZTransactionType releasebiztransactiontype;
        private Int32 releaseid;
        private Party party;
        private PartyBranch partybranch;
        /// <summary>
        /// Alternate BOM and Routing references stay null unless assigned.
        /// </summary>
        private BOM alternatebom;
        private Routing alternaterouting;
        /// <summary>
        /// Back-reference to an MRPRunDetail line. MRPRun above is stored separately, so nothing
        /// here forces the detail to belong to that same run.
        /// </summary>
        private MRPRunDetail mrprundetail;
        private Int32 nestingplanid;
        private Double originalplannedquantity;
        #endregion Private Members

        #region Properties

        public virtual Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public virtual MRPRun MRPRun
        {
            get { return this.mrprun; }
            set { this.mrprun = value; }
        }
        public virtual Int16 SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }
        public virtual Item PlanItem
        {
            get { return this.planitem; }
            set { this.planitem = value; }
        }
        public virtual SKU PlanSKU
        {
            get { return this.plansku; }
            set { this.plansku = value; }
        }
        public virtual Byte PlanType
        {
            get { return this.plantype; }
            set { this.plantype = value; }
        }
        public virtual Int32 ObjectId
        {
            get { return this.objectid; }
            set { this.objectid = value; }
        }
        public virtual DateTime PlannedStartDate
        {
            get { return this.plannedstartdate; }
            set { this.plannedstartdate = value; }
        }
        public virtual DateTime PlannedOrderDate
        {
            get { return this.plannedorderdate; }
            set { this.plannedorderdate = value; }
        }
        public virtual DateTime PlannedDueDate
        {
            get { return this.plannedduedate; }
            set { this.plannedduedate = value; }
        }
        public virtual Double PlannedQuantity
        {
            get { return this.plannedquantity; }
            set { this.plannedquantity = value; }
        }
        public virtual Int16 CompressionDays
        {
            get { return this.compressiondays; }
            set { this.compressiondays = value; }
        }
        public virtual Byte IsFirmPlan
        {
            get { return this.isfirmplan; }
            set { this.isfirmplan = value; }
        }
        public virtual DateTime FirmDate
        {
            get { return this.firmdate; }
            set { this.firmdate = value; }
        }
        public virtual Double FirmQuantity
        {
            get { return this.firmquantity; }
            set { this.firmquantity = value; }
        }
        public virtual Double InProcessQuantity
        {
            get { return this.inprocessquantity; }
            set { this.inprocessquantity = value; }
        }
        public virtual Double ImplementedQuantity
        {
            get { return this.implementedquantity; }
            set { this.implementedquantity = value; }
        }
        public virtual Byte PlannedAction
        {
            get { return this.plannedaction; }
            set { this.plannedaction = value; }
        }
        public virtual String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
        public virtual Byte PlanStatus
        {
            get { return this.planstatus; }
            set { this.planstatus = value; }
        }
        public virtual Store Store
        {
            get { return this.store; }
            set { this.store = value; }
        }
        public virtual MAllocation Allocation
        {
            get { return this.allocation; }
            set { this.allocation = value; }
        }
        public virtual Int32 TaskId
        {
            get { return this.task; }
            set { this.task = value; }
        }
        public virtual Byte ReleaseType
        {
            get { return this.releasetype; }
            set { this.releasetype = value; }
        }
        public virtual BIZTransactionType ReleaseBizTransactionType
        {
            get { return this.releasebiztransactiontype; }
            set { this.releasebiztransactiontype = value; }
        }
        public virtual Int32 ReleaseId
        {
            get { return this.releaseid; }
            set { this.releaseid = value; }
        }
        public virtual Party Party
        {
            get { return this.party; }
            set { this.party = value; }
        }
        public virtual PartyBranch PartyBranch
        {
            get { return this.partybranch; }
            set { this.partybranch = value; }
        }
        public virtual BOM AlternateBOM
        {
            get { return this.alternatebom; }
            set { this.alternatebom = value; }
        }
        public virtual Routing AlternateRouting
        {
            get { return this.alternaterouting; }
            set { this.alternaterouting = value; }
        }
        public virtual MRPRunDetail MRPRunDetail
        {
            get { return this.mrprundetail; }
            set { this.mrprundetail = value; }
        }
        public virtual Int32 NestingPlanId
        {
            get { return this.nestingplanid; }
            set { this.nestingplanid = value; }
        }
        public virtual Double OriginalPlannedQuantity
        {
            get { return this.originalplannedquantity; }
            set { this.originalplannedquantity = value; }
        }
        #endregion Properties
    }
}
