/*
 * Holds one routing step for an item: the routing and its detail id, product type, stage and step
 * labels, the process, party branch and work centre with a standard rate, a unit of measure, the
 * item, the output item and SKU, and a lead time with its unit code. All properties pass straight
 * through to their fields, and no field has an initializer. An unset id therefore reads 0 and an
 * unset string reads null, unlike the -1 defaults of ItemListForStockDTO.
 */
namespace TalraVia.DTO.Item
{
    public class ItemRoutingDTO
    {

        int routingid;
        string routingname;
        byte producttype;
        int itemid;
        string itemcode;
        string itemname;
        string stage;
        string step;
        int processid;
        string processname;
        int partybranchid;
        string partybranchname;
        int workcenterid;
        string workcentername;
        /// <summary>
        /// The field and property keep the spelling standared, and any code reading the property by
        /// name depends on that exact spelling.
        /// </summary>
        double standaredrate;
        /// <summary>
        /// LocationType is a byte code held apart from PartyBranchId and WorkCenterId; nothing here
        /// keeps it consistent with which of those is set.
        /// </summary>
        byte locationtype;


        int uomid;
        string uomname;

        int outputitemid;
        string outputitemcode;
        string outputitemname;

        int outputskuid;
        string outputskucode;
        string outputskuname;

        int routingdetailid;

        double manufacturingleadtime;
        /// <summary>
        /// The lead time is a double and its unit is a separate byte code, so the figure is only
        /// readable together with LeadTimeUOM; the unit codes are not defined here.
        /// </summary>
        byte leadtimeuom;


        public int RoutingDetailId { get { return routingdetailid; } set { routingdetailid = value; } }
        public int RoutingId { get { return routingid; } set { routingid = value; } }
        public string RoutingName { get { return routingname; } set { routingname = value; } }
        public byte ProductType { get { return producttype; } set { producttype = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public string Stage { get { return stage; } set { stage = value; } }
        public string Step { get { return step; } set { step = value; } }
        public int ProcessId { get { return processid; } set { processid = value; } }
        public string ProcessName { get { return processname; } set { processname = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }
        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        public string WorkCenterName { get { return workcentername; } set { workcentername = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public string UOMName { get { return uomname; } set { uomname = value; } }
        public byte LocationType { get { return locationtype; } set { locationtype = value; } }
        public double StandaredRate { get { return standaredrate; } set { standaredrate = value; } }

        public int OutputItemId { get { return outputitemid; } set { outputitemid = value; } }
        public string OutputItemCode { get { return outputitemcode; } set { outputitemcode = value; } }
        public string OutputItemName { get { return outputitemname; } set { outputitemname = value; } }

        public int OutputSKUId { get { return outputskuid; } set { outputskuid = value; } }
        public string OutputSKUCode { get { return outputskucode; } set { outputskucode = value; } }
        public string OutputSKUName { get { return outputskuname; } set { outputskuname = value; } }

        public double ManufacturingLeadTime { get { return manufacturingleadtime; } set { manufacturingleadtime = value; } }
        public byte LeadTimeUOM { get { return leadtimeuom; } set { leadtimeuom = value; } }
    }
}
