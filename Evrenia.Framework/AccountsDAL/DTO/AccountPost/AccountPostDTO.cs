namespace Evrenia.AccountsDAL.DTO.AccountPost
{
    /// <summary>
    /// An account's posted balance for one period and OU (TACCOUNTPOST).
    /// </summary>
    public class AccountPostDTO
    {
        double accountpostclosing;
        public double AccountPostClosing
        {
            get { return accountpostclosing; }
            set { accountpostclosing = value; }
        }
    }
}
