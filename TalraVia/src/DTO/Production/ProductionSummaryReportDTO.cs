/*
 * Carries one row of a production summary report, held as 36 private fields, each exposed by a
 * plain get/set property. Like the status totals, it has counts and both Process-prefixed and
 * unprefixed quantity sets. A row also names an item type, a work center, a process, an item and
 * SKU, an order quantity, and a combined indent id and number. No property computes from another,
 * so every figure is whatever the filler assigned.
 */
namespace TalraVia.DTO.Production
{
    /// <summary>
    /// A struct, so assignment and reads from a List&lt;T&gt; indexer copy all 36 fields. Updating
    /// a copy leaves the stored row unchanged, and the compiler refuses list[i].GoodQuantity = x.
    /// </summary>
    public struct ProductionSummaryReportDTO
    {
        /// <summary>
        /// ItemTypeId and ItemType are kept separately, so a row can carry an id without its text,
        /// or the reverse. The same holds for the id, code and name sets of work center, process,
        /// item and SKU, and nothing here keeps them in step.
        /// </summary>
        private int itemtypeid;
        private string itemtype;
        private int noofworkorder;
        private int noofworkorderprocess;
        private int numberofitems;
        private int numberofprocess;
        /// <summary>
        /// The Process-prefixed quantities are independent of the unprefixed ones below.
        /// ProcessRejectedQuantity 8 with RejectedQuantity 3 is stored as given, with no check
        /// between them.
        /// </summary>
        private decimal processproductionquantity;
        private decimal processgoodquantity;
        private decimal processreworkquantity;
        private decimal processrejectedquantity;
        private decimal processotherquantity;
        private decimal processexcessshortagequantity;
        private decimal productionquantity;
        private decimal goodquantity;
        private decimal reworkquantity;
        private decimal rejectedquantity;
        private decimal otherquantity;
        private decimal excessshortagequantity;
        /// <summary>
        /// OutputWeight is a decimal with no unit recorded. StopTime is a whole int beside the
        /// decimal StandardCycleTime.
        /// </summary>
        private decimal outputweight;
        private int stoptime;
        private decimal standardcycletime;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private int processid;
        private string processcode;
        private string processname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// OrderQuantity is not compared with ProductionQuantity. OrderQuantity 50 beside
        /// ProductionQuantity 60 is stored as is, so any shortfall or excess is left for the reader
        /// to work out.
        /// </summary>
        private decimal orderquantity;
        /// <summary>
        /// A default row has CombineIndentId 0 and CombineIndentNumber null until the filler sets
        /// them.
        /// </summary>
        private int combineindentid;
        private string combineindentnumber;

        public int ItemTypeId { get => itemtypeid; set => itemtypeid = value; }
        public string ItemType { get => itemtype; set => itemtype = value; }
        public int NoofWorkOrder { get => noofworkorder; set => noofworkorder = value; }
        public int NoofWorkOrderProcess { get => noofworkorderprocess; set => noofworkorderprocess = value; }
        public int NumberOfItems { get => numberofitems; set => numberofitems = value; }
        public int NumberOfProcess { get => numberofprocess; set => numberofprocess = value; }
        public decimal ProcessProductionQuantity { get => processproductionquantity; set => processproductionquantity = value; }
        public decimal ProcessGoodQuantity { get => processgoodquantity; set => processgoodquantity = value; }
        public decimal ProcessReworkQuantity { get => processreworkquantity; set => processreworkquantity = value; }
        public decimal ProcessRejectedQuantity { get => processrejectedquantity; set => processrejectedquantity = value; }
        public decimal ProcessOtherQuantity { get => processotherquantity; set => processotherquantity = value; }
        public decimal ProcessExcessShortageQuantity { get => processexcessshortagequantity; set => processexcessshortagequantity = value; }
        public decimal ProductionQuantity { get => productionquantity; set => productionquantity = value; }
        public decimal GoodQuantity { get => goodquantity; set => goodquantity = value; }
        public decimal ReworkQuantity { get => reworkquantity; set => reworkquantity = value; }
        public decimal RejectedQuantity { get => rejectedquantity; set => rejectedquantity = value; }
        public decimal OtherQuantity { get => otherquantity; set => otherquantity = value; }
        public decimal ExcessShortageQuantity { get => excessshortagequantity; set => excessshortagequantity = value; }
        public decimal OutputWeight { get => outputweight; set => outputweight = value; }
        public int StopTime { get => stoptime; set => stoptime = value; }
        public decimal StandardCycleTime { get => standardcycletime; set => standardcycletime = value; }
        public int WorkCenterId { get => workcenterid; set => workcenterid = value; }
        public string WorkCenterCode { get => workcentercode; set => workcentercode = value; }
        public string WorkCenterName { get => workcentername; set => workcentername = value; }
        public int ProcessId { get => processid; set => processid = value; }
        public string ProcessCode { get => processcode; set => processcode = value; }
        public string ProcessName { get => processname; set => processname = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public decimal OrderQuantity { get => orderquantity; set => orderquantity = value; }
        public int CombineIndentId { get => combineindentid; set => combineindentid = value; }
        public string CombineIndentNumber { get => combineindentnumber; set => combineindentnumber = value; }
    }
}
