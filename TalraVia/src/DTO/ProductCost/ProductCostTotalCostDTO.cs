/*
 * Holds one product-cost total as a double that defaults to zero.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ProductCost
{
    public class ProductCostTotalCostDTO
    {
        /// <summary>
        /// This total is a double, while ProductCostItemPostedDTO keeps a property of the same name
        /// as a decimal, so moving a value between them needs an explicit conversion.
        /// </summary>
        private double productcosttotalcost = 0;
        public double ProductCostTotalCost { get => productcosttotalcost; set => productcosttotalcost = value; }
    }
}
