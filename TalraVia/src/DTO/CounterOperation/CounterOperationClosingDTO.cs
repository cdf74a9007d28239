/*
 * Carries the closing figures for one instrument of a counter operation: decimal receipt, payment,
 * amount, close amount and two balance values, plus an integer collection count. No arithmetic
 * links these values, so any balance must be computed and assigned by the caller.
 */
namespace TalraVia.DTO.CounterOperation
{
    public class CounterOperationClosingDTO
    {   
        decimal receipt;
        decimal payment;
        decimal amount;
        string instrumenname;
        string instrumenttype;
        decimal closeamount;
        /// <summary>
        /// These initialisers match the defaults the runtime gives anyway, so every numeric
        /// property starts at zero.
        /// </summary>
        decimal balance = 0;
        int totalcollection = 0;
        decimal balanceamount = 0;

        public decimal Receipt { get { return receipt; } set { receipt = value; } }
        public decimal Payment { get { return payment; } set { payment = value; } }
        public decimal Amount { get { return amount; } set { amount = value; } }
        public string InstrumenName { get { return instrumenname; } set { instrumenname = value; } }
        public string InstrumentType { get { return instrumenttype; } set { instrumenttype = value; } }
        public decimal CloseAmount { get { return closeamount; } set { closeamount = value; } }
        public decimal Balance { get { return balance; } set { balance = value; } }
        public int TotalCollection { get { return totalcollection; } set { totalcollection = value; } }
        public decimal BalanceAmount { get { return balanceamount; } set { balanceamount = value; } }
    }


}
