/*
 * Pairs a charge-nature string with a decimal amount, neither validated; the class is partial.
 */
namespace TalraVia.DTO.Margin
{
    public partial class SalesAbstractChargeDTO
    {
        string chargenature;
        decimal amount;

        public string ChargeNature { get { return chargenature; } set { this.chargenature = value; } }
        public decimal Amount { get { return this.amount; } set { this.amount = value; } }
    }
}
