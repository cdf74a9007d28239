namespace Evrenia.AccountsDAL.DTO.Account
{
    /// <summary>
    /// A ledger account as a list row: its id and code.
    /// </summary>
    public class AccountDTO
    {
        int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        string accountcode;
        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }

        string accountname;
        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }
    }
}
