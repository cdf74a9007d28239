/*
 * Pairs a document id with its total item net cost, held as a double rather than a decimal, so
 * sums can carry binary rounding error.
 */
namespace TalraVia.DTO.MMHead
{
    public class ItemNetCostDTO
    {
        int documentid;
        double totalitemnetcostvalue;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public double TotalItemNetCostValue
        {
            get { return totalitemnetcostvalue; }
            set { totalitemnetcostvalue = value; }
        }
    }
}
