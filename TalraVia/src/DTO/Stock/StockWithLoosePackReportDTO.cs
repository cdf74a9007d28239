/*
 * Holds one report row for an item and SKU, giving its stock, pack and loose quantities as
 * decimals, plus ReportPaginationDTO paging members.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockWithLoosePackReportDTO : ReportPaginationDTO
    {
        #region Public

        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public int ItemId { get; set; }

        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        public int SKUId { get; set; }

        public string SKUCode { get; set; }
        
        public string SKUName { get; set; }

        /// <summary>
        /// Nothing in this class checks that PackQuantity and LooseQuantity relate to
        /// StockQuantity.
        /// </summary>
        public decimal StockQuantity { get; set; }

        public decimal PackQuantity { get; set; }

        public decimal LooseQuantity { get; set; }

        #endregion
    }
}
