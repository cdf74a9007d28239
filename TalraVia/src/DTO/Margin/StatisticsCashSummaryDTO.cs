/*
 * Holds one instrument's cash summary line: receipt, payment, opening, closing, transfer in,
 * transfer out and an amount, each a stored decimal. StatisticsCollectionSummaryDTO has the same
 * eight members but is a separate type, so a row of one cannot be assigned to the other.
 */
namespace TalraVia.DTO.Margin
{
    public class StatisticsCashSummaryDTO
    {
        private string instrumentname;
        public string InstrumentName
        {
            get { return instrumentname; }
            set { instrumentname = value; }
        }
        private decimal receipt;
        public decimal Receipt
        {
            get { return receipt; }
            set { receipt = value; }
        }
        private decimal payment;
        public decimal Payment
        {
            get { return payment; }
            set { payment = value; }
        }
        /// <summary>
        /// Closing is not computed from the other figures: with Opening 100, Receipt 50, Payment 30
        /// and TransferOut 20, Closing still reads 0 until it is assigned.
        /// </summary>
        private decimal opening;
        public decimal Opening
        {
            get { return opening; }
            set { opening = value; }
        }
        private decimal closing;
        public decimal Closing
        {
            get { return closing; }
            set { closing = value; }
        }
        private decimal transferin;
        public decimal TransferIn
        {
            get { return transferin; }
            set { transferin = value; }
        }
        private decimal transferout;
        public decimal TransferOut
        {
            get { return transferout; }
            set { transferout = value; }
        }
        /// <summary>
        /// Amount is one more independent decimal with no formula tying it to the other fields.
        /// </summary>
        private decimal amount;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }
    }
}
