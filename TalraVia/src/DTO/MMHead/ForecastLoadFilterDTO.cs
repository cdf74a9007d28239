/*
 * Holds an item id paired with a remaining quantity stored as a double; both are plain settable
 * values that start at 0.
 */
namespace TalraVia.DTO.MMHead
{
    public class ForecastLoadFilterDTO
    {
        private int itemid;
        private double remainingquantity;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public double RemainingQuantity
        {
            get { return remainingquantity; }
            set { remainingquantity = value; }
        }

    }
}
