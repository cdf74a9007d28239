/*
 * Carries production status totals. It holds counts of work orders, work-order processes, items,
 * work centers and processes. It also holds two parallel sets of six quantities, one prefixed
 * Process and one not, plus output weight, stop time and standard cycle time. It is a struct of
 * plain get/set properties with no calculations, so every total arrives already computed by
 * whatever fills it.
 */
namespace TalraVia.DTO.Production
{
    /// <summary>
    /// As a struct it is copied on assignment and when read from a List&lt;T&gt; indexer. Changing
    /// a copy leaves the stored value untouched, and default(ProductionStatusReportDTO) has every
    /// count and quantity at 0.
    /// </summary>
    public struct ProductionStatusReportDTO
    {
        private int noofworkorder;
        private int noofworkorderprocess;
        private int numberofitems;
        private int numberofworkcenters;
        private int numberofprocess;
        /// <summary>
        /// The Process-prefixed quantities and the unprefixed ones are separate fields, and nothing
        /// here relates them. For example, ProcessGoodQuantity 500 beside GoodQuantity 120 is
        /// stored as given.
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
        private decimal outputweight;
        /// <summary>
        /// StopTime is an int and StandardCycleTime a decimal, with no unit recorded for either.
        /// </summary>
        private int stoptime;
        private decimal standardcycletime;

        public int NoofWorkOrder { get => noofworkorder; set => noofworkorder = value; }
        public int NoofWorkOrderProcess { get => noofworkorderprocess; set => noofworkorderprocess = value; }
        public int Numberofitems { get => numberofitems; set => numberofitems = value; }
        public int Numberofworkcenters { get => numberofworkcenters; set => numberofworkcenters = value; }
        public int numberofProcess { get => numberofprocess; set => numberofprocess = value; }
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
    }
}
