/*
 * Describes one row of an item report: item and purchase UOM values, BOM level and lead time, a
 * string Type with reference number and date, and a sub-period. It also carries decimal quantity,
 * safety stock, cost and value columns. It derives from ReportPaginationDTO and adds its own
 * members on top of whatever that base type carries. Only LotSize and MaxLevel are virtual, so a
 * subclass can override just those two; every other property maps straight to its private field.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MRPRun
{
    public class MRPRunDetailReportDTO : ReportPaginationDTO
    {
        #region Public Members
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }
        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }
        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }

        public int PurchaseUOMId
        {
            get { return this.purchaseuomid; }
            set { this.purchaseuomid = value; }
        }

        public string PurchaseUOMCode
        {
            get { return this.purchaseuomcode; }
            set { this.purchaseuomcode = value; }
        }

        public string PurchaseUOMName
        {
            get { return this.purchaseuomname; }
            set { this.purchaseuomname = value; }
        }
        /// <summary>
        /// Int here, while MRPRunDetailDTO keeps levels as byte, so a byte value copies in without
        /// a cast.
        /// </summary>
        public int LowestLevelInBOM
        {
            get { return this.lowestlevelinbom; }
            set { this.lowestlevelinbom = value; }
        }
        /// <summary>
        /// Int16, matching MRPRunDetailDTO.MRPRunDetailLeadTime, so values copy between the two
        /// without conversion.
        /// </summary>
        public short LeadTime
        {
            get { return this.leadtime; }
            set { this.leadtime = value; }
        }

        /// <summary>
        /// Text, whereas MRPRunWithActionReportDTO.Type is an int, so the two cannot be exchanged
        /// without parsing or formatting.
        /// </summary>
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public string ReferenceNumber
        {
            get { return this.referencenumber; }
            set { this.referencenumber = value; }
        }

        /// <summary>
        /// DateTime fields have no initializers, so ReferenceDate and Date read DateTime.MinValue
        /// until set.
        /// </summary>
        public DateTime ReferenceDate
        {
            get { return this.referencedate; }
            set { this.referencedate = value; }
        }

        public string SubPeriodName
        {
            get { return this.subperiodname; }
            set { this.subperiodname = value; }
        }

        public int SubPeriodId
        {
            get { return this.subperiodid; }
            set { this.subperiodid = value; }
        }

        /// <summary>
        /// Decimal columns, so filling them from the double quantities of MRPRunDetailDTO needs an
        /// explicit conversion. That conversion throws OverflowException for NaN, infinity or
        /// values outside the decimal range.
        /// </summary>
        public decimal TotalGrossRequirement
        {
            get { return this.totalgrossrequirement; }
            set { this.totalgrossrequirement = value; }
        }

        public decimal SOH
        {
            get { return this.soh; }
            set { this.soh = value; }
        }

        public decimal ScheduledReceipts
        {
            get { return this.scheduledreceipts; }
            set { this.scheduledreceipts = value; }
        }

        public decimal ProjectedSOH
        {
            get { return this.projectedsoh; }
            set { this.projectedsoh = value; }
        }

        public decimal Allocation
        {
            get { return this.allocation; }
            set { this.allocation = value; }
        }

        public decimal NetRequirement
        {
            get { return this.netrequirement; }
            set { this.netrequirement = value; }
        }
        public decimal PlannedOrderReceipts
        {
            get { return this.plannedorderreceipts; }
            set { this.plannedorderreceipts = value; }
        }

        public decimal PlannedOrderReleases
        {
            get { return this.plannedorderreleases; }
            set { this.plannedorderreleases = value; }
        }

        public decimal WIP
        {
            get { return this.wip; }
            set { this.wip = value; }
        }

        /// <summary>
        /// Virtual, so a derived report row can change how the lot size is read or stored, and
        /// calls through a base reference still reach the override.
        /// </summary>
        public virtual decimal LotSize
        {
            get { return this.lotsize; }
            set { this.lotsize = value; }
        }

        public virtual decimal MaxLevel
        {
            get { return this.maxlevel; }
            set { this.maxlevel = value; }
        }

        /// <summary>
        /// Int, wider than the byte IsMakeOrBuy of MRPRunDetailDTO, so this class accepts values
        /// outside 0 to 255.
        /// </summary>
        public int IsMakeOrBuy
        {
            get { return this.ismakeorbuy; }
            set { this.ismakeorbuy = value; }
        }

        public int SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        /// <summary>
        /// A plain int; the class attaches no meaning to particular values and does not relate it
        /// to SafetyStock.
        /// </summary>
        public int SafetyStockMethod
        {
            get { return this.safetystockmethod; }
            set { this.safetystockmethod = value; }
        }

        public decimal SafetyStock
        {
            get { return this.safetystock; }
            set { this.safetystock = value; }
        }

        /// <summary>
        /// Stored values only; nothing here computes TotalCost or TotalValue from the quantities.
        /// </summary>
        public decimal TotalCost
        {
            get { return this.totalcost; }
            set { this.totalcost = value; }
        }

        public decimal TotalValue
        {
            get { return this.totalvalue; }
            set { this.totalvalue = value; }
        }

        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        #endregion
        #region Private Member
        /// <summary>
        /// Backing fields have no initializers, so they default to 0, null or DateTime.MinValue.
        /// </summary>
        private Int32 itemid;
        private string itemcode;
        private string itemname;
        private Int32 purchaseuomid;
        private string purchaseuomcode;
        private string purchaseuomname;
        private Int32 lowestlevelinbom;
        private Int16 leadtime;
        private string type;
        private string referencenumber;
        private DateTime referencedate;
        private DateTime documentdate;
        private string subperiodname;
        private Int32 subperiodid;
        private decimal totalgrossrequirement;
        private decimal soh;
        private decimal scheduledreceipts;
        private decimal projectedsoh;
        private decimal allocation;
        private decimal netrequirement;
        private decimal plannedorderreceipts;
        private decimal plannedorderreleases;
        private decimal wip;
        private Int32 ismakeorbuy;
        private decimal lotsize;
        private decimal maxlevel;
        private Int32 slno;
        private Int32 safetystockmethod;
        private decimal safetystock;
        private decimal totalcost;
        private decimal totalvalue;
        private DateTime date;
        #endregion
    }
}
