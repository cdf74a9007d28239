/*
 * Carries a TDS category's code and name, its per-transaction and yearly limits, and an item basic
 * total, all as decimal auto-properties.
 */
namespace TalraVia.DTO.MMHead
{
    public class TDSCategoryDetailsDTO
    {
        public string TDSCategoryCode { get; set; }
        public string TDSCategoryName { get; set; }
        public decimal PerTransactionLimit { get; set; }
        public decimal YearlyLimit { get; set; }
        public decimal TotalItemBasiscValue { get; set; }
    }
}
