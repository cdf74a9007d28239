/*
 * Filters a stock valuation run by OUID, date range, item and store, with item and store
 * defaulting to -1 and integer daily and monthly flags.
 */
using System;


namespace TalraVia.DTO.Stock
{
    public class StockValuationFilterDTO
    {
        #region Public

        public int OUID { get; set; }
        public DateTime FromDate { get; set; }
        /// <summary>
        /// Defaults to midnight of 9999-12-31, while FromDate starts at DateTime.MinValue.
        /// </summary>
        public DateTime ToDate { get; set; } = Convert.ToDateTime("9999-12-31 00:00:00.000");
        public int IsMonthlyRun { get; set; } = 0;
        public int IsDailyRun { get; set; } = 1;
        public int ItemId { get; set; } = -1;
        public int StoreId { get; set; } = -1;

        #endregion
    }
}
