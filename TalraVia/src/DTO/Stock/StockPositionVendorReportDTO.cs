/*
 * Carries one row of a stock position report by item, SKU, store, bin and party. It holds
 * quantities split by condition, rate and posted values, non-regular figures, dimensions and a
 * conversion factor. It extends ReportPaginationDTO for paging members. Every number is a decimal,
 * and the explicit zero initializers give the same value the language default would.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockPositionVendorReportDTO : ReportPaginationDTO
    {
        #region Public

        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public int ItemId { get; set; }
    
        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        public int SkuId { get; set; }

        public string SkuCode { get; set; }

        public string SkuName { get; set; }

        public int OUId { get; set; }

        public string OUCode { get; set; }

        public string OUName { get; set; }

        public int StoreId { get; set; }

        public string StoreCode { get; set; }

        public string StoreName { get; set; }

        public string BinNumber { get; set; }

        public string UOM { get; set; }

        public decimal TotalQuantity { get; set; }

        public decimal Quantity { get; set; }

        public decimal GoodQuantity { get; set; }

        public decimal RejectedQuantity { get; set; }

        public decimal ReworkQuantity { get; set; }

        public decimal OtherQuantity { get; set; }

        public decimal TransactionQuantity { get; set; }

        public decimal PostedValue { get; set; }

        public decimal Rate { get; set; } = 0;

        /// <summary>
        /// Each Case string sits beside the decimal quantity of the same name; nothing in this
        /// class derives one from the other.
        /// </summary>
        public string CaseQuantity { get; set; }
        public virtual string CaseGoodQuantity { get; set; }
        public virtual string CaseRejectedQuantity { get; set; }
        public virtual string CaseReworkQuantity { get; set; }
        public virtual string CaseOtherQuantity { get; set; }
        public string CaseTransactionQuantity { get; set; }

        public decimal VariableQuantity { get; set; } = 0;
        public decimal NonRegularQuantity { get; set; } = 0;
        public decimal NonRegularRate { get; set; } = 0;
        public decimal NonRegularValue { get; set; } = 0;
        public string UOMType { get; set; }

        /// <summary>
        /// A long that defaults to 0, like NumberOfReocrds below.
        /// </summary>
        public long SlNo { get; set; } = 0;

        /// <summary>
        /// Kept as a string rather than a DateTime, so callers do any formatting or parsing.
        /// </summary>
        public string PeriodToDate { get; set; }

        public int Type { get; set; }

        public long NumberOfReocrds { get; set; }

        public decimal ConversionFactor { get; set; } = 0;

        public decimal Thickness { get; set; } = 0;

        public decimal Length { get; set; } = 0;

        public decimal Breath { get; set; } = 0;

        public bool StockQuantityRequired { get; set; }

        /// <summary>
        /// Held separately from PostedValue; this class computes neither from the other.
        /// </summary>
        public decimal TotalPostedValue { get; set; } = 0;

        public int PartyId { get; set; }

        public string PartyCode { get; set; }

        public string PartyName { get; set; }

        public string CurrencyCode { get; set; }

        #endregion
    }
}
