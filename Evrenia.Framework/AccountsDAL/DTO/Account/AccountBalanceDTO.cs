namespace Evrenia.AccountsDAL.DTO.Account
{
    /// <summary>
    /// The closing balance (debits less credits) of an account.
    /// </summary>
    public class AccountBalanceDTO
    {
        int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        double accountbalanceclosing;
        public double AccountBalanceClosing
        {
            get { return accountbalanceclosing; }
            set { accountbalanceclosing = value; }
        }
    }
}
