/*
 * Bundles an item id, a LoginDTO, an int stock valuation flag and a date range held as two long
 * values. Nothing converts or checks these. The encoding of FromDate and ToDate and the meaning of
 * IsStockValuation values are left to the code that fills and reads the object.
 */
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerAsynchPostDTO
    {
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private LoginDTO logindto;
        public LoginDTO LoginDTO
        {
            get { return logindto; }
            set { logindto = value; }
        }

        private int isstockvaluation;
        public int IsStockValuation
        {
            get { return isstockvaluation; }
            set { isstockvaluation = value; }
        }
        private long fromdate;
        public long FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }
        private long todate;
        public long ToDate
        {
            get { return todate; }
            set { todate = value; }
        }
    }
}
