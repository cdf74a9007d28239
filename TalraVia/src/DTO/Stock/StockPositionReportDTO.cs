/*
 * Describes one row of a stock position report, with decimal quantities per condition and parallel
 * string Case fields. StockPositionTotalCount below carries only a record count.
 */
using System;


namespace TalraVia.DTO.Stock
{
    public class StockPositionReportDTO
    {

        #region Public
        public int Type { get; set; }

        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public decimal Quantity { get; set; }

        public virtual decimal GoodQuantity { get; set; }

        public virtual decimal RejectedQuantity { get; set; }

        public virtual decimal ReworkQuantity { get; set; }

        public virtual decimal OtherQuantity { get; set; }

        public decimal TransactionQuantity { get; set; }

        public decimal PostedValue { get; set; }

        public string UOMType { get; set; }

        /// <summary>
        /// Spelled NumberOfReocrds, unlike StockPositionTotalCount.NumberOfRecords, so any
        /// name-based mapping must use each exact spelling.
        /// </summary>
        public long NumberOfReocrds { get; set; }

        public int  WIP { get; set; }

        /// <summary>
        /// Defaults to an empty string, while every other string here starts as null.
        /// </summary>
        public string Label { get; set; } = "";

        public string CaseQuantity { get; set; }
        public virtual string CaseGoodQuantity { get; set; }
        public virtual string CaseRejectedQuantity { get; set; }
        public virtual string CaseReworkQuantity { get; set; }
        public virtual string CaseOtherQuantity { get; set; }
        public string CaseTransactionQuantity { get; set; }

          
        #endregion
    }

    public class StockPositionTotalCount
    {
        public long NumberOfRecords { get; set; }
    }

}
