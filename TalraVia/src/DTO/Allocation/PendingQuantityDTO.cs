/*
 * Wraps one decimal pending quantity, which reads 0 until set.
 */
namespace TalraVia.DTO.Allocation
{
    public class PendingQuantityDTO
    {
        private decimal pendingquantity;
        public decimal PendingQuantity { get { return pendingquantity; } set { pendingquantity = value; } }
    }
}
