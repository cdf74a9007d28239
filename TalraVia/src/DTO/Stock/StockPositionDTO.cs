/*
 * Holds one stock position for an item, SKU, color and count in a store under an OU, split into
 * quantity buckets such as shadow, rework, rejected, WIP, reserved, open and available. It has no
 * base class and no logic. Each quantity is a plain double that callers fill and read, and no
 * bucket is derived from another here.
 */
namespace TalraVia.DTO.Stock
{
    public  class StockPositionDTO
    {
        #region Properties
        /// <summary>
        /// The only Id property without a -1 initializer, so a new instance starts it at 0.
        /// </summary>
        public int StockPositionId { get; set; }
        public int OUId { get; set; } = -1;
        public string OUCode { get; set; }
        public string OUName { get; set; }
        public int StoreId { get; set; } = -1;
        public string StoreCode { get; set; }
        public string StoreName { get; set; }
        public int ItemId { get; set; }= -1;
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public int SKUId { get; set; }= -1;
        public string SKUCode { get; set; }
        public string SKUName { get; set; }
        public int SKUColorId { get; set; }= -1;
        public string SKUColorName { get; set; }
        public int SKUCountId { get; set; } = -1;
        public string SKUCountName { get; set; }
        public double StockPositionQuantity { get; set; }
        public double StockPositionShadowQuantity { get; set; }
        public double StockPositionReworkQuantity { get; set; }
        public double StockPositionRejectedQuantity { get; set; }
        public double StockPositionOtherQuantity { get; set; }
        public double StockPositionWIPQuantity { get; set; }
        /// <summary>
        /// An int here, while StockLedgerReportDTO holds StockPostType as a byte; copying from this
        /// class into that one needs an explicit cast.
        /// </summary>
        public int StockPostType { get; set; }
        public double StockPositionActualQuantity { get; set; }
        public double OldQuantity { get; set; }
        public double StockPositionReservedQuantity { get; set; }
        public int OBjectHeaderTypeId { get; set; } = -1;
        public int OBjectHeaderId { get; set; } = -1;
        public int AllotedAllocationId { get; set; }= -1;
        public double StockPositionTotalQuantity { get; set; }
        public double StockPositionReservedFor { get; set; }
        public double StockPositionReservedOthers { get; set; }
        public double StockPositionOpenQuantity { get; set; }
        public double StockPositionAvailableQuantity { get; set; }
        /// <summary>
        /// Virtual, together with the rework counterpart below, so a subclass may override both
        /// unlinked WIP quantities.
        /// </summary>
        public virtual double StockPositionUnLinkedWIPGoodQuantity { get; set; }
        public virtual double StockPositionUnLinkedWIPReworkQuantity { get; set; }
        #endregion
    }
}
