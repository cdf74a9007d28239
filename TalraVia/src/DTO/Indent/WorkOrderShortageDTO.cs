/*
 * Holds, as settable data, one item's figures within a work order. These include the item and SKU,
 * its unit, required, stock, issued and planned quantities, a stored Shortage value, a bin, work
 * centre and process, an output item, and fields for earlier production. WorkOrderNumber starts
 * empty, and ServerTime starts at the moment the object is built. No property computes one value
 * from another.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class WorkOrderShortageDTO
    {
        #region Properties

        /// <summary>
        /// The explicit 0 matches the int default, so it does not change the starting value.
        /// </summary>
        private int indentmaterialid = 0;
        public int IndentMaterialId
        {
            get { return indentmaterialid; }
            set { indentmaterialid = value; }
        }

        private string workordernumber = "";

        public string WorkOrderNumber
        {
            get { return workordernumber; }
            set { workordernumber = value; }
        }

        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private int skuid;

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skucode;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skuname;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        /// <summary>
        /// ISMakeOrBuy is a free string, and no allowed values are enforced here.
        /// </summary>
        private string ismakeorbuy;

        public string ISMakeOrBuy
        {
            get { return ismakeorbuy; }
            set { ismakeorbuy = value; }
        }

        private decimal requiredquantity;

        public decimal RequiredQuantity
        {
            get { return requiredquantity; }
            set { requiredquantity = value; }
        }

        private decimal stockquantity;

        public decimal StockQuantity
        {
            get { return stockquantity; }
            set { stockquantity = value; }
        }

        /// <summary>
        /// The unit is given by id, code and name together, and nothing here keeps the three in
        /// step.
        /// </summary>
        private int uomid;

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        private decimal issuedquantity;

        public decimal IssuedQuantity
        {
            get { return issuedquantity; }
            set { issuedquantity = value; }
        }

        /// <summary>
        /// Shortage is an independent field. With RequiredQuantity at 10 and IssuedQuantity at 4,
        /// it still reads 0 on a fresh instance until a caller assigns a value, because nothing
        /// here subtracts.
        /// </summary>
        private decimal shortage;

        public decimal Shortage
        {
            get { return shortage; }
            set { shortage = value; }
        }

        private string binnumber;

        public string BINNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

        private int workcenterid;

        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        private string workcentername;

        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        private decimal plannedquantity;

        public decimal PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }

        private int processid;

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private string processname;

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        /// <summary>
        /// The output item fields are separate from ItemId and its code and name, and nothing
        /// checks whether they match or differ.
        /// </summary>
        private int outputitemid;

        public int OutputItemId
        {
            get { return outputitemid; }
            set { outputitemid = value; }
        }

        private string outputitemcode;

        public string OutputItemCode
        {
            get { return outputitemcode; }
            set { outputitemcode = value; }
        }

        private string outputitemname;

        public string OutputItemName
        {
            get { return outputitemname; }
            set { outputitemname = value; }
        }
        /// <summary>
        /// ServerTime is set to DateTime.Now when the object is built, so it holds the local clock
        /// of the process that built the instance until a caller overwrites it.
        /// </summary>
        private DateTime servertime = DateTime.Now;

        public DateTime ServerTime
        {
            get { return servertime; }
            set { servertime = value; }
        }

        /// <summary>
        /// PreviousProduced, AlreadyProduced, MaxProductionPossible and PerRequiredQuantity are
        /// stored decimals. None is computed from the stock or required quantities here, so they
        /// agree with the other figures only if the caller sets them consistently.
        /// </summary>
        private decimal previousproduced;
        public decimal PreviousProduced
        {
            get { return previousproduced; }
            set { previousproduced = value; }
        }

        /// <summary>
        /// PreviousIndentId and PreviousIndentNumber default to 0 and null, which is how an
        /// instance reads when no previous indent has been assigned.
        /// </summary>
        private int previousindentid;
        public int PreviousIndentId
        {
            get { return previousindentid; }
            set { previousindentid = value; }
        }

        private string previousindentnumber;
        public string PreviousIndentNumber
        {
            get { return previousindentnumber; }
            set { previousindentnumber = value; }
        }

        private decimal alreadyproduced;
        public decimal AlreadyProduced
        {
            get { return alreadyproduced; }
            set { alreadyproduced = value; }
        }

        private decimal maxproductionpossible;
        public decimal MaxProductionPossible
        {
            get { return maxproductionpossible; }
            set { maxproductionpossible = value; }
        }

        private decimal perrequiredquantity;
        public decimal PerRequiredQuantity
        {
            get { return perrequiredquantity; }
            set { perrequiredquantity = value; }
        }


        #endregion
    }
}
