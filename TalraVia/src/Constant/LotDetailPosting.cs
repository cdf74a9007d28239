namespace TalraVia.Constant.Stock
{
    /// <summary>
    /// BIZTRANSACTIONTYPE.STOCKPOSTTYPE / BIZTRANSACTIONCLASS post types and the LOTDETAIL.STOCKPOSTTYPE
    /// taken from them (as BatchNumberMappingBLL: 0 and 1 copied from the class, else 4).
    /// </summary>
    public enum StockPostTypeConstants
    {
        DirectSelectFromComboStockPostType = 0,
        DirectSelectCheckBoxFalseFromClassStockPostType = 0,
        DirectSelectCheckBoxTrueFromClassStockPostType = 1,
        FromBizDetail = 4
    }

    /// <summary>BIZTRANSACTIONTYPE.ISMOVEMENTTYPE of a type whose lines choose input or output (MMHeadBLL.FastShipmentBatchGrid: Normal = 0).</summary>
    public enum MovementTypeConstants
    {
        DirectSelectFromComboMovementType = 0
    }

    /// <summary>MMDETAIL.STOCKPOSTTYPE of a movement line.</summary>
    public enum BizTransactionDetailStockPostTypeConstants
    {
        Input = 0,
        Output = 1
    }

    /// <summary>LOTDETAIL.MATERIALOWNERSHIPTYPE: 0 own material, 1 party material.</summary>
    public enum MaterialOwnerShipTypeConstants
    {
        Own = 0,
        Party = 1
    }

    /// <summary>LOTDETAIL.LOCATIONTYPE: 0 regular store stock, 1 work in progress.</summary>
    public static class LocationTypeConstants
    {
        public const byte StockRegular = 0;
        public const byte WorkInProcess = 1;
    }
}
