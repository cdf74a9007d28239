/*
 * Holds one item and SKU line with required, stock and balance quantities as decimals.
 * BalanceQuantity is stored as set and is not computed from the other two here.
 */
namespace TalraVia.DTO.Stock
{
    public  class TransferMaterialAgainstWorkOrderDTO
    {
        #region Public
        public int ItemId { get; set; }
        public int SkuId { get; set; }
        public string ItemCode { get; set; }
        public string SkuCode { get; set; }
        public string ItemName { get; set; }
        public string SkuName { get; set; }
        public decimal RequiredQuantity { get; set; }
        public decimal StockQuantity { get; set; }
        public decimal BalanceQuantity { get; set; }

        #endregion
    }
}
