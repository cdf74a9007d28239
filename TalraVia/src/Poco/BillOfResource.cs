/*
 * Describes one resource line of a bill of resources: the item, routing version detail, routing
 * operation and work center it belongs to, the resource type and id it uses, the number of
 * resources and the workload, and timing figures such as setup time, cycle time, batch quantity
 * and variable quantity. It also carries a time unit byte, a version with a from date and a to
 * date, and links to an activity, an asset activity and a nesting plan. Every member is a plain
 * virtual get/set property, so no time is derived here.
 */
using System;
using Evrenia.CostingDAL.Poco;
using Evrenia.FMDAL.Poco;
using Evrenia.MaintenanceDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Unlike the GB4Master records around it, this class has no base type and no Serializable
    /// attribute, so it carries only the members it declares.
    /// </summary>
    public class BillOfResource
    {
        #region Variables

        private int id;
        private Byte type;
        private Item item;
        /// <summary>
        /// The field is typed RoutingVersionDetail but is exposed as the RoutingDetail property.
        /// </summary>
        private RoutingVersionDetail routingdetail;
        private RoutingOperation routingoperation;
       
        private Int16 slno;
        private ResourceType resourcetype;
        private double numberofresources;
        private double resourceworkload;
        /// <summary>
        /// TimeRequired is stored alongside SetupTime, CycleTime, BatchQuantity and
        /// VariableQuantity but is not computed from them; a caller that changes any of those must
        /// update it itself.
        /// </summary>
        private double timerequired;
        /// <summary>
        /// ResourceId is a bare int paired with ResourceType; nothing here checks that the id names
        /// a resource of that type.
        /// </summary>
        private int resourceid;
        private double setuptime;
        private double cycletime;
        private double batchquantity;
        private double variablequantity;
        private Byte timeuom;
        /// <summary>
        /// Version and SlNo are Int16 values, limited to 32767; FromDate and ToDate are not checked
        /// against each other.
        /// </summary>
        private Int16 version;
        private DateTime fromdate;
        private DateTime todate;
        private Activity activity;
        private AssetActivity assetactivity;
        private NestingPlan nestingplan;
        private WorkCenter workcenter;

        #endregion

        #region Properties

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual Byte Type
        {
            get { return type; }
            set { type = value; }
        }

        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        public virtual RoutingVersionDetail RoutingDetail
        {
            get { return routingdetail; }
            set { routingdetail = value; }
        }

        public virtual RoutingOperation RoutingOperation
        {
            get { return routingoperation; }
            set { routingoperation = value; }
        }

        public virtual ResourceType ResourceType
        {
            get { return resourcetype; }
            set { resourcetype = value; }
        }

        public virtual double NumberOfResources
        {
            get { return numberofresources; }
            set { numberofresources = value; }
        }

        public virtual double ResourceWorkLoad
        {
            get { return resourceworkload; }
            set { resourceworkload = value; }
        }

        public virtual double TimeRequired
        {
            get { return timerequired; }
            set { timerequired = value; }
        }

        public virtual Byte TimeUOM
        {
            get { return timeuom; }
            set { timeuom = value; }
        }

        public virtual int ResourceId
        {
            get { return resourceid; }
            set { resourceid = value; }
        }

        public virtual NestingPlan NestingPlan
        {
            get { return nestingplan; }
            set { nestingplan = value; }
        }

        public virtual WorkCenter WorkCenter
        {
            get { return workcenter; }
            set { workcenter = value; }
        }

        public virtual double SetupTime
        {
            get { return setuptime; }
            set { setuptime = value; }
        }

        public virtual double CycleTime
        {
            get { return cycletime; }
            set { cycletime = value; }
        }

        public virtual double BatchQuantity
        {
            get { return batchquantity; }
            set { batchquantity = value; }
        }

        public virtual double VariableQuantity
        {
            get { return variablequantity; }
            set { variablequantity = value; }
        }
        public virtual Int16 Version
        {
            get { return version; }
            set { version = value; }
        }

        public virtual DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        public virtual DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        public virtual Activity Activity
        {
            get { return activity; }
            set { activity = value; }
        }

        public virtual AssetActivity AssetActivity
        {
            get { return assetactivity; }
            set { assetactivity = value; }
        }
       

        #endregion
    }
}
