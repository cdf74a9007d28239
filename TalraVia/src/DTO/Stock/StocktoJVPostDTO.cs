/*
 * Carries a date range, a cost category name, and start and end times, all as strings.
 */
namespace TalraVia.DTO.Stock
{
    public class StocktoJVPostDTO
    {
        #region Public

        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string CostCategoryName { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }

        #endregion
    }
}
