/*
 * Pairs a SKU id with a planned quantity stored as double, so fractional amounts pass through;
 * neither setter checks sign or range.
 */
namespace TalraVia.DTO.Indent
{
    public class WorkOrderGeneratedDTO
    {
        double plannedquantity;
        int skuid;

        public int SKUId
        {
            get { return skuid; }
            set
            {
                skuid = value;

            }
        }

        public double PlannedQuantity
        {
            get { return plannedquantity; }
            set
            {
                plannedquantity = value;

            }
        }
    }
}
