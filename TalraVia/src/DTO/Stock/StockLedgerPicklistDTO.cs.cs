/*
 * Holds the number, dates and reference of a stock ledger picklist entry as five plain get/set
 * properties with no logic.
 */
using System;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerPicklistDTO
    {

        int stockledgerpicklistid;
        string stockledgerpickliststockledgernumber;
        /// <summary>
        /// Neither date field has an initializer, so both are DateTime.MinValue on a new instance,
        /// unlike StockLedgerDTO, whose dates start at the UTC construction time.
        /// </summary>
        DateTime stockledgerpickliststockledgerdate;
        string stockledgerpicklistreferencenumber;
        DateTime stockledgerpicklistreferencedate;
        public int StockLedgerPicklistId { get { return stockledgerpicklistid; } set { stockledgerpicklistid = value; } }
        public string StockLedgerPicklistStockLedgerNumber { get { return stockledgerpickliststockledgernumber; } set { stockledgerpickliststockledgernumber = value; } }
        public DateTime StockLedgerPicklistStockLedgerDate { get { return stockledgerpickliststockledgerdate; } set { stockledgerpickliststockledgerdate = value; } }
        public string StockLedgerPicklistReferenceNumber { get { return stockledgerpicklistreferencenumber; } set { stockledgerpicklistreferencenumber = value; } }
        public DateTime StockLedgerPicklistReferenceDate { get { return stockledgerpicklistreferencedate; } set { stockledgerpicklistreferencedate = value; } }
    }
}
