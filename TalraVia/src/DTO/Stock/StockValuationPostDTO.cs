/*
 * Carries dates, a type, and start and end times, all as plain strings, so callers format and
 * parse them.
 */
using System;

namespace TalraVia.DTO.Stock
{
    public class StockValuationPostDTO
    {
        #region Public

        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Type { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }

        #endregion
    }
}
