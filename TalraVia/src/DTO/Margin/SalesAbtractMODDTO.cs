/*
 * Holds cash and credit net and basic amounts together with total basic, gross and net amounts,
 * all seven as plain decimals with no calculation between them.
 */
namespace TalraVia.DTO.Margin
{
    public class SalesAbtractMODDTO
    {
        private decimal cashnetvalue;
        public decimal CashNetValue
        {
            get { return cashnetvalue; }
            set { cashnetvalue = value; }
        }
        private decimal creditnetvalue;
        public decimal CreditNetValue
        {
            get { return creditnetvalue; }
            set { creditnetvalue = value; }
        }
        private decimal cashbasicvalue;
        public decimal CashBasicValue
        {
            get { return cashbasicvalue; }
            set { cashbasicvalue = value; }
        }
        private decimal creditbasicvalue;
        public decimal CreditBasicValue
        {
            get { return creditbasicvalue; }
            set { creditbasicvalue = value; }
        }
        /// <summary>
        /// The totals are stored, not summed: with CashBasicValue 40 and CreditBasicValue 60,
        /// TotalBasicValue stays 0 until 100 or any other figure is assigned.
        /// </summary>
        private decimal totalbasicvalue;
        public decimal TotalBasicValue
        {
            get { return totalbasicvalue; }
            set { totalbasicvalue = value; }
        }
        private decimal totalgrossvalue;
        public decimal TotalGrossValue
        {
            get { return totalgrossvalue; }
            set { totalgrossvalue = value; }
        }
        private decimal totalnetvalue;
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }
    }
}
