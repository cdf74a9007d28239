/*
 * Carries one tax-type account line of the sales abstract: the account's id, code and name with a
 * net amount and a basic amount, each held as a plain stored value.
 */
namespace TalraVia.DTO.Margin
{
    public class SalesAbstractTaxTypeDTO
    {
        private int accountid;
        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }
        private string accountcode;
        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }
        private string accountname;
        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }
        /// <summary>
        /// NetValue and BasicValue are independent; no tax is computed as their difference, and
        /// both read 0 until set.
        /// </summary>
        private decimal netvalue;
        public decimal NetValue
        {
            get { return netvalue; }
            set { netvalue = value; }
        }
        private decimal basicvalue;
        public decimal BasicValue
        {
            get { return basicvalue; }
            set { basicvalue = value; }
        }
    }
}
