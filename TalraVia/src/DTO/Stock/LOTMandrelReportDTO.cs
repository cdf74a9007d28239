/*
 * Holds one row of a lot report. It couples a stock ledger entry and its item with lot, pack and
 * allocation text, a detail item, and return information. Each property simply stores and returns
 * its private field, so quantities, counts and dates are neither computed nor cross-checked here.
 * The class extends ReportPaginationDTO.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class LOTMandrelReportDTO : ReportPaginationDTO
    {

        private String stockledgernumber;
        private DateTime stockledgerdate;
        private String itemcode;
        private String itemname;
        /// <summary>
        /// Quantity and PackQuantity (declared last) are separate decimals. Neither is derived from
        /// the other, and nothing checks how they compare.
        /// </summary>
        private decimal quantity = 0;
        /// <summary>
        /// The class mixes string and String, but they are the same type, so the spelling has no
        /// effect on behaviour.
        /// </summary>
        private string lotnumber;
        private string packnumber;
        private string allocationname;
        private string detailitemcode;
        private string detailitemname;
        /// <summary>
        /// ReturnDate is a value type, so a row with no return still holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        private DateTime returndate;
        /// <summary>
        /// Good and rejected return quantities are kept apart and never summed. A caller wanting
        /// the total return must add them, for example 7 good plus 2 rejected gives 9.
        /// </summary>
        private decimal returngoodquantity = 0;
        private decimal returnrejectedquantity = 0;
        /// <summary>
        /// NumberOfTimes starts at 0 and is only ever assigned. Nothing in the class increments it.
        /// </summary>
        private int numberoftimes = 0;
        private string issuereturnnumber;
        private decimal packquantity = 0;

        public decimal PackQuantity
        {
            get { return packquantity; }
            set { packquantity = value; }
        }

        public String IssueReturnNumber
        {
            get { return issuereturnnumber; }
            set { issuereturnnumber = value; }
        }
        public String StockLedgerNumber
        {
            get { return stockledgernumber; }
            set { stockledgernumber = value; }
        }
        public DateTime StockLedgerDate
        {
            get { return stockledgerdate; }
            set { stockledgerdate = value; }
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
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
        public string DetailItemCode
        {
            get { return detailitemcode; }
            set { detailitemcode = value; }
        }
        public string DetailItemName
        {
            get { return detailitemname; }
            set { detailitemname = value; }
        }
        public DateTime ReturnDate
        {
            get { return returndate; }
            set { returndate = value; }
        }
        public decimal ReturnGoodQuantity
        {
            get { return returngoodquantity; }
            set { returngoodquantity = value; }
        }
        public decimal ReturnRejectedQuantity
        {
            get { return returnrejectedquantity; }
            set { returnrejectedquantity = value; }
        }
        public int NumberOfTimes
        {
            get { return numberoftimes; }
            set { numberoftimes = value; }
        }
    }
}
