using Evrenia.DevadminDAL.DTO.Base;
#if NET6_0_OR_GREATER
#endif

namespace TalraVia.DTO.Margin
{
    public partial class SalesAbstractCreditDTO
    {
        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        private decimal netvalue;
        public decimal NetValue
        {
            get { return netvalue; }
            set { netvalue = value; }
        }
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
    }
}
