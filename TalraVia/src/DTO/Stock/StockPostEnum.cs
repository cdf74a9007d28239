namespace TalraVia.DTO.Stock
{
    /// <summary>
    /// Stock post types of a document line (MMDETAIL.STOCKPOSTTYPE).
    /// </summary>
    public static class StockPostEnum
    {
        /// <summary>
        /// ISSUE marks a material (input) line.
        /// </summary>
        public enum StockPostingType
        {
            ISSUE = 1
        }
    }
}
