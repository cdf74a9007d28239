using Evrenia.DevadminDAL.DTO.Base;
#if NET6_0_OR_GREATER
#endif

namespace TalraVia.DTO.Margin
{
    public partial class SalesAbstractAccountDTO
    {
        private string accountname;
        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }
        private decimal netvalue;
        public decimal NetValue
        {
            get { return netvalue; }
            set { netvalue = value; }
        }
        private decimal grossvalue;
        public decimal GrossValue
        {
            get { return grossvalue; }
            set { grossvalue = value; }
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
