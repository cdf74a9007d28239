/*
 * Pairs a login context with an MMHeadDTO so both can be passed as a single object.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;


namespace TalraVia.DTO.Stock
{
    public class StockValuationDuringTransactionDTO
    {
        #region Public

        public LoginDTO LoginDTO { get; set; }
        public MMHeadDTO MMHeadDTO { get; set; }

        #endregion
    }
}
