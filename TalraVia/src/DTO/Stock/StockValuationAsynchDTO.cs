/*
 * Bundles a stock valuation filter with a login context so both travel together as one object.
 */
using Evrenia.FrameworkDAL.DTO.Login;


namespace TalraVia.DTO.Stock
{
    public class StockValuationAsynchDTO
    {
        #region Public

        public StockValuationFilterDTO StockValuationFilterDTO { get; set; }
        public LoginDTO LoginDTO { get; set; }

        #endregion
    }
}
