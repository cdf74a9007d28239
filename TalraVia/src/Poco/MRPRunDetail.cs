/*
 * Holds one period row of an MRP run for an item and SKU. It splits a gross requirement into
 * independent and dependent plan and customer-order demand, and holds allocation, scheduled
 * receipts, SOH, WIP, projected SOH, net requirement, planned order receipts and releases. All
 * values are stored as given and none is computed here. Relations such as the gross total matching
 * its four demand parts hold only if the code that fills the row keeps them. MRPAction rows can
 * point back to a row through their MRPRunDetail property.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class MRPRunDetail
    {
        #region Private Memembers
        private Int32 id;
        private MRPRun mrprun;
        /// <summary>
        /// SlNo is int here, while the other classes in this namespace use Int16 for SlNo.
        /// </summary>
        private int slno;
        private Byte demandtype;
        private Item planitem;
        private SKU plansku;
        /// <summary>
        /// Level and LowLevelCode are Byte, so values above 255 cannot be stored. Both are kept
        /// exactly as assigned.
        /// </summary>
        private Byte level;
        private Byte lowlevelcode;
        /// <summary>
        /// DateTime marking the period this row covers; it is DateTime.MinValue if never set.
        /// </summary>
        private DateTime requiredperiod;
        /// <summary>
        /// Stored total, not derived. For example, with 40, 10, 25 and 5 in the four demand fields,
        /// this still reads whatever was assigned, not 80, unless the filler sets it.
        /// </summary>
        private Double totalgrossrequirement;
        private Double independentplandemand;
        private Double independentcustomerorder;
        private Double dependentplandemand;
        private Double dependentcustomerorder;
        private Double allocation;
        private Double scheduledreceipts;
        private Double projectedsoh;
        private Double netrequirement;
        private Double plannedorderreceipts;
        private Double plannedorderreleases;
        private Double soh;
        private Double wip;
        /// <summary>
        /// Int16 count kept as given. Its unit is not stated in this class.
        /// </summary>
        private Int16 leadtime;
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
        public virtual int SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }
        public virtual Byte DemandType
        {
            get { return this.demandtype; }
            set { this.demandtype = value; }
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
        public virtual Byte Level
        {
            get { return this.level; }
            set { this.level = value; }
        }
        public virtual Byte LowLevelCode
        {
            get { return this.lowlevelcode; }
            set { this.lowlevelcode = value; }
        }
        public virtual DateTime RequiredPeriod
        {
            get { return this.requiredperiod; }
            set { this.requiredperiod = value; }
        }
        public virtual Double TotalGrossRequirement
        {
            get { return this.totalgrossrequirement; }
            set { this.totalgrossrequirement = value; }
        }
        public virtual Double IndependentPlanDemand
        {
            get { return this.independentplandemand; }
            set { this.independentplandemand = value; }
        }
        public virtual Double IndependentCustomerOrder
        {
            get { return this.independentcustomerorder; }
            set { this.independentcustomerorder = value; }
        }
        public virtual Double DependentPlanDemand
        {
            get { return this.dependentplandemand; }
            set { this.dependentplandemand = value; }
        }
        public virtual Double DependentCustomerOrder
        {
            get { return this.dependentcustomerorder; }
            set { this.dependentcustomerorder = value; }
        }
        public virtual Double Allocation
        {
            get { return this.allocation; }
            set { this.allocation = value; }
        }
        public virtual Double ScheduledReceipts
        {
            get { return this.scheduledreceipts; }
            set { this.scheduledreceipts = value; }
        }
        public virtual Double ProjectedSOH
        {
            get { return this.projectedsoh; }
            set { this.projectedsoh = value; }
        }
        public virtual Double NetRequirement
        {
            get { return this.netrequirement; }
            set { this.netrequirement = value; }
        }
        public virtual Double PlannedOrderReceipts
        {
            get { return this.plannedorderreceipts; }
            set { this.plannedorderreceipts = value; }
        }
        public virtual Double PlannedOrderReleases
        {
            get { return this.plannedorderreleases; }
            set { this.plannedorderreleases = value; }
        }
        public virtual Double SOH
        {
            get { return this.soh; }
            set { this.soh = value; }
        }
        public virtual Double WIP
        {
            get { return this.wip; }
            set { this.wip = value; }
        }
        public virtual Int16 LeadTime
        {
            get { return this.leadtime; }
            set { this.leadtime = value; }
        }
        #endregion Properties
    }
}
