/*
 * Pairs an Id and an ItemId with a decimal remaining quantity.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalraVia.DTO.ForeCastData
{
   public class ForcastDataLoadDTO
    {
        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        /// <summary>
        /// This field is public, so code can read or write it directly as well as through
        /// RemainingQuantity, and both reach the same value.
        /// </summary>
        public decimal remainingquantity;

        public decimal RemainingQuantity
        {
            get { return remainingquantity; }
            set { remainingquantity = value; }
        }

    }
}
