/*
 * Carries one posted product-cost line for an item and SKU: a material cost, a total cost and a
 * record count, each behind a plain property that defaults to zero.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ProductCost
{
    public class ProductCostItemPostedDTO
    {
        private int itemid = 0;
		private int skuid = 0;
        /// <summary>
        /// MaterialCost is a double while ProductCostTotalCost is a decimal, so combining the two
        /// needs an explicit conversion in either direction.
        /// </summary>
        private double materialcost = 0;
        /// <summary>
        /// NumberOfRecords is a long, so it is not capped at the int limit of 2147483647.
        /// </summary>
        private long numberofrecords = 0;
        private decimal productcosttotalcost = 0;
        public int ItemId { get => itemid; set => itemid = value; }
		public int SkuId { get => skuid; set => skuid = value; }
		public double MaterialCost { get => materialcost; set => materialcost = value; }
        public decimal ProductCostTotalCost { get => productcosttotalcost; set => productcosttotalcost = value; }
        public long NumberOfRecords { get => numberofrecords; set => numberofrecords = value; }
    }
}
