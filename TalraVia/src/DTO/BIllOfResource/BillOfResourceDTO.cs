/*
 * Holds one bill-of-resource row as a flat set of get/set properties, each backed by a private
 * field with no logic, plus a small struct of picklist fields. The class pairs ids with code and
 * name strings for the item, routing detail, routing operation, resource type, resource, nesting
 * plan, work center, activity and asset activity, so one instance carries both keys and display
 * text. Nothing is computed or checked: values go in and come out unchanged. The only behaviour is
 * the set of field initializers that fill the version, both dates and the activity ids when an
 * instance is constructed.
 */
using System;

namespace TalraVia.DTO.BIllOfResource
{
    /// <summary>
    /// Fields without an initializer start at the CLR default: 0 for numbers and null for strings.
    /// A freshly constructed instance therefore has null codes and names until they are assigned,
    /// and callers that concatenate, trim or compare these strings must allow for null.
    /// </summary>
    public class BillOfResourceDTO
    {
        private int billofresourceid;
        /// <summary>
        /// A byte holds only 0 to 255. The class gives the values no meaning and does not check
        /// them, so any byte a caller assigns is kept as is.
        /// </summary>
        private byte billofresourcetype;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int routingdetailid;
        private int routingdetailprocessid;
        private string routingdetailprocesscode;
        private string routingdetailprocessname;
        /// <summary>
        /// A short, so the largest routing version it can hold is 32767. Assigning an int needs an
        /// explicit cast, and in an unchecked context that cast wraps silently instead of failing.
        /// </summary>
        private short routingdetailroutingversionversion;
        private int routingoperationid;
        private int routingoperationoperationid;
        private string routingoperationoperationcode;
        private string routingoperationoperationname;
        /// <summary>
        /// Also a short. Nothing here keeps serial numbers unique or in sequence across rows; the
        /// caller decides them.
        /// </summary>
        private short billofresourceslno;
        private int resourcetypeid;
        private string resourcetypecode;
        private string resourcetypename;
        private int resourcetypeemployeetypeid;
        private string resourcetypeemployeetypecode;
        private string resourcetypeemployeetypename;
        private int resourcetypemachinetypeid;
        private string resourcetypemachinetypecode;
        private string resourcetypemachinetypename;
        private int resourcetypeassettypeid;
        private string resourcetypeassettypecode;
        private string resourcetypeassettypename;
        private byte resourcetyperesourcenature;
        /// <summary>
        /// These quantity and time values are double, so decimal fractions such as 0.1 are stored
        /// only approximately. Sums over many rows can drift in the last digits, and an equality
        /// test between a computed value and an entered one may fail.
        /// </summary>
        private double billofresourcenumberofresources;
        private double billofresourceresourceworkload;
        private double billofresourcetimerequired;
        private int billofresourceresourceid;
        private string billofresourceresourcecode;
        private string billofresourceresourcename;
        private int nestingplanid;
        private string nestingplancode;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        /// <summary>
        /// Only a unit code for the time fields below. The class converts nothing, so cycle time
        /// and setup time are in whatever unit this byte names and must be read together with it.
        /// </summary>
        private byte billofresourcetimeuom;
        private double billofresourcecycletime;
        private double billofresourcesetuptime;
        private double billofresourcebatchquantity;
        private double billofresourcevariablequantity;
        /// <summary>
        /// Starts at 1, not 0, so a new instance reports version 1 until a caller sets another
        /// value.
        /// </summary>
        private short billofresourceversion = 1;
        /// <summary>
        /// Evaluated on each construction, so a new instance is stamped with the current time with
        /// Kind Utc rather than DateTime.MinValue. Code that compares these with local-time values
        /// must convert first.
        /// </summary>
        private DateTime billofresourcefromdate = DateTime.UtcNow;
        /// <summary>
        /// Read separately from the from-date, so the two values can differ slightly. Right after
        /// construction the date range is effectively empty until a caller sets real dates.
        /// </summary>
        private DateTime billofresourcetodate = DateTime.UtcNow;
        /// <summary>
        /// The activity id and each asset-activity id start at -1 rather than 0, so an instance
        /// that never sets them passes -1 to whatever reads it.
        /// </summary>
        private int activityid = -1;
        private string activitycode;
        private string activityname;
        private int assetactivityid = -1;
        private int assetactivityassetid = -1;
        private string assetactivityassetcode;
        private string assetactivityassetname;
        private int assetactivityactivityid = -1;
        private string assetactivityactivitycode;
        private string assetactivityactivityname;
        /// <summary>
        /// Each property is a plain pass-through to its field. Setters accept any value, including
        /// null strings, negative ids or a to-date earlier than the from-date, and getters return
        /// exactly what was set.
        /// </summary>
        public int BillOfResourceId { get => billofresourceid; set => billofresourceid = value; }
        public byte BillOfResourceType { get => billofresourcetype; set => billofresourcetype = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int RoutingDetailId { get => routingdetailid; set => routingdetailid = value; }
        public int RoutingDetailProcessId { get => routingdetailprocessid; set => routingdetailprocessid = value; }
        public string RoutingDetailProcessCode { get => routingdetailprocesscode; set => routingdetailprocesscode = value; }
        public string RoutingDetailProcessName { get => routingdetailprocessname; set => routingdetailprocessname = value; }
        public short RoutingDetailRoutingVersionVersion { get => routingdetailroutingversionversion; set => routingdetailroutingversionversion = value; }
        public int RoutingOperationId { get => routingoperationid; set => routingoperationid = value; }
        public int RoutingOperationOperationId { get => routingoperationoperationid; set => routingoperationoperationid = value; }
        public string RoutingOperationOperationCode { get => routingoperationoperationcode; set => routingoperationoperationcode = value; }
        public string RoutingOperationOperationName { get => routingoperationoperationname; set => routingoperationoperationname = value; }
        public short BillOfResourceSlNo { get => billofresourceslno; set => billofresourceslno = value; }
        public int ResourceTypeId { get => resourcetypeid; set => resourcetypeid = value; }
        public string ResourceTypeCode { get => resourcetypecode; set => resourcetypecode = value; }
        public string ResourceTypeName { get => resourcetypename; set => resourcetypename = value; }
        public int ResourceTypeEmployeeTypeId { get => resourcetypeemployeetypeid; set => resourcetypeemployeetypeid = value; }
        public string ResourceTypeEmployeeTypeCode { get => resourcetypeemployeetypecode; set => resourcetypeemployeetypecode = value; }
        public string ResourceTypeEmployeeTypeName { get => resourcetypeemployeetypename; set => resourcetypeemployeetypename = value; }
        public int ResourceTypeMachineTypeId { get => resourcetypemachinetypeid; set => resourcetypemachinetypeid = value; }
        public string ResourceTypeMachineTypeCode { get => resourcetypemachinetypecode; set => resourcetypemachinetypecode = value; }
        public string ResourceTypeMachineTypeName { get => resourcetypemachinetypename; set => resourcetypemachinetypename = value; }
        public int ResourceTypeAssetTypeId { get => resourcetypeassettypeid; set => resourcetypeassettypeid = value; }
        public string ResourceTypeAssetTypeCode { get => resourcetypeassettypecode; set => resourcetypeassettypecode = value; }
        public string ResourceTypeAssetTypeName { get => resourcetypeassettypename; set => resourcetypeassettypename = value; }
        public byte ResourceTypeResourceNature { get => resourcetyperesourcenature; set => resourcetyperesourcenature = value; }
        public double BillOfResourceNumberOfResources { get => billofresourcenumberofresources; set => billofresourcenumberofresources = value; }
        public double BillOfResourceResourceWorkLoad { get => billofresourceresourceworkload; set => billofresourceresourceworkload = value; }
        public double BillOfResourceTimeRequired { get => billofresourcetimerequired; set => billofresourcetimerequired = value; }
        public int BillOfResourceResourceId { get => billofresourceresourceid; set => billofresourceresourceid = value; }
        public string BillOfResourceResourceCode { get => billofresourceresourcecode; set => billofresourceresourcecode = value; }
        public string BillOfResourceResourceName { get => billofresourceresourcename; set => billofresourceresourcename = value; }
        public int NestingPlanId { get => nestingplanid; set => nestingplanid = value; }
        public string NestingPlanCode { get => nestingplancode; set => nestingplancode = value; }
        public int WorkCenterId { get => workcenterid; set => workcenterid = value; }
        public string WorkCenterCode { get => workcentercode; set => workcentercode = value; }
        public string WorkCenterName { get => workcentername; set => workcentername = value; }
        public byte BillOfResourceTimeUOM { get => billofresourcetimeuom; set => billofresourcetimeuom = value; }
        public double BillOfResourceCycleTime { get => billofresourcecycletime; set => billofresourcecycletime = value; }
        public double BillOfResourceSetupTime { get => billofresourcesetuptime; set => billofresourcesetuptime = value; }
        public double BillOfResourceBatchQuantity { get => billofresourcebatchquantity; set => billofresourcebatchquantity = value; }
        public double BillOfResourceVariableQuantity { get => billofresourcevariablequantity; set => billofresourcevariablequantity = value; }
        public short BillOfResourceVersion { get => billofresourceversion; set => billofresourceversion = value; }
        public DateTime BillOfResourceFromDate { get => billofresourcefromdate; set => billofresourcefromdate = value; }
        public DateTime BillOfResourceToDate { get => billofresourcetodate; set => billofresourcetodate = value; }
        public int ActivityId { get => activityid; set => activityid = value; }
        public string ActivityCode { get => activitycode; set => activitycode = value; }
        public string ActivityName { get => activityname; set => activityname = value; }
        public int AssetActivityId { get => assetactivityid; set => assetactivityid = value; }
        public int AssetActivityActivityId { get => assetactivityactivityid; set => assetactivityactivityid = value; }
        public string AssetActivityActivityCode { get => assetactivityactivitycode; set => assetactivityactivitycode = value; }
        public string AssetActivityActivityName { get => assetactivityactivityname; set => assetactivityactivityname = value; }
        public int AssetActivityAssetId { get => assetactivityassetid; set => assetactivityassetid = value; }
        public string AssetActivityAssetCode { get => assetactivityassetcode; set => assetactivityassetcode = value; }
        public string AssetActivityAssetName { get => assetactivityassetname; set => assetactivityassetname = value; }
    }
    /// <summary>
    /// A value type: assignment and pass-by-value copy all nine fields, so changing a copy leaves
    /// the original as it was. Setting a property on an element read through a List indexer is a
    /// compile error; read the element, change it and write it back.
    /// default(BillOfResourcePicklistDTO) has zero ids, version 0 and both dates at
    /// DateTime.MinValue, unlike the class, which starts the version at 1 and the dates at the
    /// current UTC time.
    /// </summary>
    public struct BillOfResourcePicklistDTO
    {
        private short version;
        private byte type;
        private DateTime fromdate;
        private DateTime todate;
        private int itemid;
        private int workcenterid;
        private int nestingplanid;
        private int routingdetailid;
        private int routingoperationid;
        public short Version { get => version; set => version = value; }
        public byte Type { get => type; set => type = value; }
        public DateTime FromDate { get => fromdate; set => fromdate = value; }
        public DateTime ToDate { get => todate; set => todate = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public int WorkCenterId { get => workcenterid; set => workcenterid = value; }
        public int NestingPlanId { get => nestingplanid; set => nestingplanid = value; }
        public int RoutingDetailId { get => routingdetailid; set => routingdetailid = value; }
        public int RoutingOperationId { get => routingoperationid; set => routingoperationid = value; }
    }
}
