/*
 * Describes one row of a store production report that sets MRP, GST and realisation against
 * material, process and expense costs and margins, on top of what ReportPaginationDTO declares.
 * Numeric members start at 0 and strings at null, and no value is computed in the class.
 */
using Evrenia.DevadminDAL.DTO.Base;
namespace TalraVia.DTO.Production
{
    #region StoreProductionWithCostAndMRPDTO
    public class StoreProductionWithCostAndMRPDTO : ReportPaginationDTO
    {
        public int SlNo { get; set; } = 0;
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// Batch is a decimal, so only numeric batch values fit.
        /// </summary>
        public decimal Batch { get; set; } = 0;
        public string UOM { get; set; }
        public decimal MRP { get; set; } = 0;
        public decimal GSTPercent { get; set; } = 0;
        public decimal GST { get; set; } = 0;
        public decimal Realisation { get; set; } = 0;
        public decimal Actualquantity { get; set; } = 0;
        public decimal TransactionQuantity { get; set; } = 0;
        public decimal RealisationValue { get; set; } = 0;
        public decimal MaterialValue { get; set; } = 0;
        public decimal MaterialCost { get; set; } = 0;
        public decimal MaterialCostPercent { get; set; } = 0;
        public decimal ProcessValue { get; set; } = 0;
        public decimal ProcessCost { get; set; } = 0;
        public decimal ProcessPercent { get; set; } = 0;
        /// <summary>
        /// These three are int, unlike the decimal cost fields around them. Assigning a decimal
        /// needs an explicit cast, which truncates toward zero, so 12.7 becomes 12.
        /// </summary>
        public int Expense { get; set; } = 0;
        public int ExpenseCost { get; set; } = 0;
        public int ExpensePercent { get; set; } = 0;
        public decimal Totalcost { get; set; } = 0;
        public decimal TotalCostPercent { get; set; } = 0;
        public decimal MarginValue { get; set; } = 0;
        public decimal Margin { get; set; } = 0;
        public decimal MarginPercent { get; set; } = 0;
        /// <summary>
        /// The category code and name have no initializer and stay null until the filling code sets
        /// them.
        /// </summary>
        public string ItemCategoryCode { get; set; }
        public string ItemCategoryName { get; set; }
    }
    #endregion
}
