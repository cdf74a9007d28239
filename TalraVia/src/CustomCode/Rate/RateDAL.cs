/*
 * Implements IRateDAL with no fields or logic; construction does nothing.
 */
namespace TalraVia.CustomCode.Rate
{
    public class RateDAL: IRateDAL
    {
        public RateDAL()
        {
        }
    }
}
