/*
 * Holds one row of a lot cost break-up. It carries the item and its lot, a ledger number, the
 * input lot with its quantity, cost and value, and the output lot and output item with quantity,
 * cost and value. It also holds stock good quantity, cost and value. Each property passes its
 * field through unchanged, so no cost or value is computed here or carried from input to output.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class LotBreakUpCostReportDTO : ReportPaginationDTO
    {

        /// <summary>
        /// The source item has an id, a code and a name. The output item below has only a code and
        /// a name, with no id.
        /// </summary>
        private int itemid = 0;
        private String itemcode;
        private String itemname;
        private int lotid = 0;
        private String lotnumber;
        private string stockledgernumber;
        /// <summary>
        /// OutputQty and OutputGoodQty are separate fields. Nothing checks that the good quantity
        /// does not exceed the total.
        /// </summary>
        private decimal outputqty = 0;
        private decimal outputgoodqty = 0;
        /// <summary>
        /// InputLot and OutputLot are bare strings, while the row's own lot has both LotId and
        /// LotNumber.
        /// </summary>
        private string inputlot;
        private decimal inputlotqty = 0;
        /// <summary>
        /// Cost and value are not linked. InputLotQty 20 with InputCost 1.5 leaves InputValue at 0
        /// unless 30 is set.
        /// </summary>
        private decimal inputcost = 0;
        private decimal inputvalue = 0;
        /// <summary>
        /// The stock good quantity, posted cost and posted value form a third independent triple.
        /// None of them is derived from the input or output figures.
        /// </summary>
        private decimal stockgoodqty = 0;
        private decimal stockpostedcost = 0;
        private decimal stockpostedvalue = 0;
        private string outputlot;
        private decimal outputcost = 0;
        private decimal outputvalue = 0;

        private string outputitemcode;
        private string outputitemname;

        public string OutputItemCode
        {
            get { return outputitemcode; }
            set { outputitemcode = value; }
        }
        public string OutputItemName
        {
            get { return outputitemname; }
            set { outputitemname = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public String ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        public String LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
        public String StockLedgerNumber
        {
            get { return stockledgernumber; }
            set { stockledgernumber = value; }
        }
        public String InputLot
        {
            get { return inputlot; }
            set { inputlot = value; }
        }
        public String OutputLot
        {
            get { return outputlot; }
            set { outputlot = value; }
        }
        public decimal OutputQty
        {
            get { return outputqty; }
            set { outputqty = value; }
        }
        public decimal OutputGoodQty
        {
            get { return outputgoodqty; }
            set { outputgoodqty = value; }
        }
        public decimal InputLotQty
        {
            get { return inputlotqty; }
            set { inputlotqty = value; }
        }
        public decimal InputCost
        {
            get { return inputcost; }
            set { inputcost = value; }
        }
        public decimal InputValue
        {
            get { return inputvalue; }
            set { inputvalue = value; }
        }


        /// <summary>
        /// OutputCost and OutputValue are assigned separately. Neither is checked against OutputQty
        /// or the input figures.
        /// </summary>
        public decimal OutputCost
        {
            get { return outputcost; }
            set { outputcost = value; }
        }
        public decimal OutputValue
        {
            get { return outputvalue; }
            set { outputvalue = value; }
        }
        public decimal StockGoodQty
        {
            get { return stockgoodqty; }
            set { stockgoodqty = value; }
        }
        public decimal StockPostedCost
        {
            get { return stockpostedcost; }
            set { stockpostedcost = value; }
        }
        public decimal StockPostedValue
        {
            get { return stockpostedvalue; }
            set { stockpostedvalue = value; }
        }

    }
}
