namespace TalraVia.DTO.Stock
{
    /// <summary>
    /// TSTOCKLEDGER.STOCKPOSTTYPE: receipts (0) and receipt returns add to stock, issues (1) and
    /// issue returns take from it.
    /// </summary>
    public static class StockPostTypeDTO
    {
        public enum StockPostType
        {
            Receipt = 0,
            Issue = 1,
            ReceiptReturn = 2,
            IssueReturn = 3
        }
    }
}
