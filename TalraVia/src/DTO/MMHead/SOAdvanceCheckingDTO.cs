/*
 * Holds an item net value and an advance amount as two independent decimals, with no base type and
 * no comparison between them; both start at 0.
 */
namespace TalraVia.DTO.MMHead
{
    public class SOAdvanceCheckingDTO
    {
        private decimal itemnetvalue;
        public decimal ItemNetValue
        {
            get { return itemnetvalue; }
            set { itemnetvalue = value; }
        }

        private decimal advanceamount;
        public decimal AdvanceAmount
        {
            get { return advanceamount; }
            set { advanceamount = value; }
        }
    }
}
