/*
 * Holds one SO detail row with document number, document date, quantity and pending quantity;
 * ProductionMoniterServiceDTO collects these in ProductionMoniterSODetailArray. Values are stored
 * as given, so PendingQuantity is not derived from Quantity and an unset date is
 * DateTime.MinValue.
 */
namespace TalraVia.DTO.Item
{
    public class ProductionMoniterSODetailsDTO
    {
        private string documentnumber;
        private System.DateTime documentdate;
        private decimal quantity;
        private decimal pendingquantity;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public System.DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }
    }
}
