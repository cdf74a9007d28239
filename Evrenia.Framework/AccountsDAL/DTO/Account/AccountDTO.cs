namespace Evrenia.AccountsDAL.DTO.Account
{
    /// <summary>
    /// A ledger account as a list row: its id and code, with the transaction type and item it is set up for.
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

        int transactiontypeid;
        public int TransactionTypeId
        {
            get { return transactiontypeid; }
            set { transactiontypeid = value; }
        }

        int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
    }
}
