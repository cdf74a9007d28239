/*
 * Holds one stock valuation row for an item in a period, with an InOut flag, type, number, good
 * quantity, posted cost and value, plus ReportPaginationDTO paging members.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockValuationDTO : ReportPaginationDTO
    {
        #region Public

        public int ItemId { get; set; }

        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        public DateTime Period { get; set; }

        public int InOut { get; set; }

        public string Type { get; set; }

        public string Number { get; set; }

        public decimal GoodQuantity { get; set; }

        public decimal PostedCost { get; set; } = 0;

        public decimal PostedValue { get; set; } = 0;

        #endregion
    }
}
