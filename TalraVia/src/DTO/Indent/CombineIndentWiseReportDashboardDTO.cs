/*
 * Holds one dashboard row for a combined indent. The row carries the indent, item, SKU, process,
 * center and party branch it belongs to, a routing detail id and serial number, and a set of
 * decimal quantity totals. Every property is a plain get/set over a private field, with no
 * validation or calculation, so the totals leave exactly as the code filling the object set them.
 * The class has no base class and no constructor, so a new instance starts with every number at 0
 * and every string null.
 */
namespace TalraVia.DTO.Indent
{
    public class CombineIndentWiseReportDashboardDTO
    {
        private int combineindentid;
        private int indentid;
        private string indentnumber;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int processid;
        private string processcode;
        private string processname;
        private int centerid;
        private string centercode;
        private string centername;
        /// <summary>
        /// PartyBranchId is an id, while PartyCode and PartyName are text; nothing here looks up or
        /// checks one against the other.
        /// </summary>
        private int partybranchid;
        private string partycode;
        private string partyname;
        /// <summary>
        /// Stored as a short, so it holds -32768 to 32767; casting a larger int into it wraps
        /// silently in an unchecked context.
        /// </summary>
        private short routingdetailslno;
        private int routingdetailid;
        /// <summary>
        /// Every quantity below is a stored decimal that is never derived from the others, so
        /// raising PlannedQuantity, for example, leaves PendingOrderQuantity unchanged.
        /// </summary>
        private decimal plannedquantity;
        private decimal produced;
        /// <summary>
        /// Received and sent counts are kept apart, and the class never nets one against the other.
        /// </summary>
        private decimal mmreceived;
        private decimal mmsent;
        private decimal accepted;
        private decimal rejected;
        private decimal rework;
        /// <summary>
        /// Good and rework allotments are separate fields, so any combined total has to be added by
        /// the caller; for example, 40 good plus 10 rework gives 50.
        /// </summary>
        private decimal allotedgoodquantity;
        private decimal allotedreworkquantity;
        private decimal workinprogress;
        private decimal availabletowork;
        /// <summary>
        /// ClosedQuantity is independent of PendingOrderQuantity; closing quantity does not reduce
        /// the pending figure here.
        /// </summary>
        private decimal closedquantity;
        private decimal pendingorderquantity;
        /// <summary>
        /// Reprocess is its own total and is not part of Rework or Rejected within this class.
        /// </summary>
        private decimal reprocess;

        public int CombineIndentId
        {
            get => combineindentid;
            set => combineindentid = value;
        }

        public int IndentId
        {
            get => indentid;
            set => indentid = value;
        }

        public string IndentNumber
        {
            get => indentnumber;
            set => indentnumber = value;
        }

        public int ItemId
        {
            get => itemid;
            set => itemid = value;
        }

        public string ItemCode
        {
            get => itemcode;
            set => itemcode = value;
        }

        public string ItemName
        {
            get => itemname;
            set => itemname = value;
        }

        public int SKUId
        {
            get => skuid;
            set => skuid = value;
        }

        public string SKUCode
        {
            get => skucode;
            set => skucode = value;
        }

        public string SKUName
        {
            get => skuname;
            set => skuname = value;
        }

        public int ProcessId
        {
            get => processid;
            set => processid = value;
        }

        public string ProcessCode
        {
            get => processcode;
            set => processcode = value;
        }

        public string ProcessName
        {
            get => processname;
            set => processname = value;
        }

        public int CenterId
        {
            get => centerid;
            set => centerid = value;
        }

        public string CenterCode
        {
            get => centercode;
            set => centercode = value;
        }

        public string CenterName
        {
            get => centername;
            set => centername = value;
        }

        public int PartyBranchId
        {
            get => partybranchid;
            set => partybranchid = value;
        }

        public string PartyCode
        {
            get => partycode;
            set => partycode = value;
        }

        public string PartyName
        {
            get => partyname;
            set => partyname = value;
        }

        public short RoutingDetailSlNo
        {
            get => routingdetailslno;
            set => routingdetailslno = value;
        }

        public int RoutingDetailId
        {
            get => routingdetailid;
            set => routingdetailid = value;
        }

        public decimal PlannedQuantity
        {
            get => plannedquantity;
            set => plannedquantity = value;
        }

        public decimal Produced
        {
            get => produced;
            set => produced = value;
        }

        public decimal MMReceived
        {
            get => mmreceived;
            set => mmreceived = value;
        }

        public decimal MMSent
        {
            get => mmsent;
            set => mmsent = value;
        }

        public decimal Accepted
        {
            get => accepted;
            set => accepted = value;
        }

        public decimal Rejected
        {
            get => rejected;
            set => rejected = value;
        }

        public decimal Rework
        {
            get => rework;
            set => rework = value;
        }

        public decimal AllotedGoodQuantity
        {
            get => allotedgoodquantity;
            set => allotedgoodquantity = value;
        }

        public decimal AllotedReworkQuantity
        {
            get => allotedreworkquantity;
            set => allotedreworkquantity = value;
        }

        public decimal WorkInProgress
        {
            get => workinprogress;
            set => workinprogress = value;
        }

        public decimal AvailableToWork
        {
            get => availabletowork;
            set => availabletowork = value;
        }

        public decimal ClosedQuantity
        {
            get => closedquantity;
            set => closedquantity = value;
        }

        public decimal PendingOrderQuantity
        {
            get => pendingorderquantity;
            set => pendingorderquantity = value;
        }

        public decimal Reprocess
        {
            get => reprocess;
            set => reprocess = value;
        }
    }
}
