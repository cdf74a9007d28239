/*
 * Carries one account id and code with a decimal amount as plain settable values; the class is
 * partial, so other declarations of it may add members.
 */
namespace TalraVia.DTO.Margin
{
    public partial class SalesAbstractAccountDTO
    {
        int accountid;
        string accountcode;
        decimal amount;

        public int AccountId { get { return accountid; } set { this.accountid = value; } }
        public string AccountCode { get { return accountcode; } set { this.accountcode = value; } }
        public decimal Amount { get { return this.amount; } set { this.amount = value; } }
    }
}
