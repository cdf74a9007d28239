using Evrenia.FrameworkDAL.Constant;

namespace Evrenia.CostingDAL.Constant
{
    /// <summary>
    /// Ids and codes that product costing branches on.
    /// </summary>
    public static class Costing
    {
        /// <summary>
        /// Business transaction classes (MBIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSID) of the stock
        /// movements costing treats apart.
        /// </summary>
        public enum BIZTransactionClass
        {
            StockValuation = -1799999914,
            StockTransfer = -1799999913,
            StockReValuation = -1799999909,
            StoreProduction = -1799999908,
            SubContractMIN = -1399999943,
            SubContractMINInspection = -1399999942,
            SubContractInspection = -1399999941,
            WorkOrderProduction = -1399999911,
            /// <summary>Quantity-and-value stock adjustment; no file gives its id (chosen value, see README).</summary>
            StockAdjustment = -1099999914
        }

        /// <summary>
        /// Object types (entity ids) of the documents costs are posted to.
        /// </summary>
        public enum ObjectType
        {
            MMHead = EntityConstant.ObjectMMHead,
            MMDetail = EntityConstant.ObjectMMDetail,
            Production = EntityConstant.ObjectProduction,
            ProductionDetail = EntityConstant.ObjectProductionDetail
        }

        /// <summary>
        /// How an item's stock is valued (MITEM.STOCKVALUATIONTYPE).
        /// </summary>
        public enum StockValuationType
        {
            Average = 0,
            LastPurchase = 3
        }
    }
}
