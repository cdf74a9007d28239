/*
 * Plain data holder that pairs a stock store, an OU and an SKU, each kept as id, code and name,
 * with a stock quantity; every property reads and writes its own field with no checks or
 * conversions.
 */
namespace TalraVia.DTO.ECR
{
    public class ActualStockDTO
    {
        private int stockstoreid;
        private string stockstorecode;
        private string stockstorename;
        private int ouid;
        private string oucode;
        private string ouname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Decimal rather than double, so base-ten quantities such as 2.5 are stored exactly;
        /// ECRDetailDTO keeps its quantities as double, so comparing the two needs an explicit
        /// cast.
        /// </summary>
        private decimal stockquantity;
        public int StockStoreId { get { return stockstoreid; } set { stockstoreid = value; } }
        public string StockStoreCode { get { return stockstorecode; } set { stockstorecode = value; } }
        public string StockStoreName { get { return stockstorename; } set { stockstorename = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public string OUCode { get { return oucode; } set { oucode = value; } }
        public string OUName { get { return ouname; } set { ouname = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public string SKUCode { get { return skucode; } set { skucode = value; } }
        public string SKUName { get { return skuname; } set { skuname = value; } }
        public decimal StockQuantity { get { return stockquantity; } set { stockquantity = value; } }
    }
}
