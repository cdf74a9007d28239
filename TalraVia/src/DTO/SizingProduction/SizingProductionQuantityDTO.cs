/*
 * Pairs an output quantity with a weight, both stored as doubles, with no unit or range enforced.
 */
namespace TalraVia.DTO.SizingProduction
{
    public class SizingProductionQuantityDTO
    {
        double outputqty;
        double weight;

        public double OutputQty { get { return outputqty; } set { outputqty = value; } }
        public double Weight { get { return weight; } set { weight = value; } }
    }
}
