/*
 * Groups a bank's and a branch's ids and names with one account's number, type and IFSC code as
 * plain read-write values. No property checks or derives anything, so an id and its name can
 * disagree unless whoever fills the object keeps them matched.
 */
namespace TalraVia.DTO.MMHead
{
    public class BankDetailsDTO
    {
        /// <summary>
        /// Left unset, the integer ids read 0 and the strings read null, so this class alone cannot
        /// tell an unset id from a stored 0.
        /// </summary>
        private int bankid;
        public int BankId
        {
            get { return bankid; }
            set { bankid = value; }
        }
        private string bankname;
        public string BankName
        {
            get { return bankname; }
            set { bankname = value; }
        }
        private int bankbranchid;
        public int BankBranchId
        {
            get { return bankbranchid; }
            set { bankbranchid = value; }
        }
        private string bankbranchname;
        public string BankBranchName
        {
            get { return bankbranchname; }
            set { bankbranchname = value; }
        }
        /// <summary>
        /// Held as text, so a number such as "00123" keeps its leading zeros, which a numeric type
        /// would drop.
        /// </summary>
        private string bankaccountnumber;
        public string BankAccountNumber
        {
            get { return bankaccountnumber; }
            set { bankaccountnumber = value; }
        }
        private string bankaccounttype;
        public string BankAccountType
        {
            get { return bankaccounttype; }
            set { bankaccounttype = value; }
        }
        private string ifsccode;
        public string IFSCCode
        {
            get { return ifsccode; }
            set { ifsccode = value; }
        }
    }
}
