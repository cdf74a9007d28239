/*
 * Wraps a single decimal, StockFinalQuantity, which defaults to zero.
 */
namespace TalraVia.DTO.Stock
{
    public class StockSumDTO
    {
        #region properties
        public decimal StockFinalQuantity { get; set; }

        #endregion
    }
}
