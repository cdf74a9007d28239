/*
 * Holds one instrument's collection summary line with the same eight decimal and text members as
 * StatisticsCashSummaryDTO. It is a distinct type, so moving data between the two means copying
 * each property.
 */
namespace TalraVia.DTO.Margin
{
    public class StatisticsCollectionSummaryDTO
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
        /// Opening, Receipt, Payment, TransferIn, TransferOut and Closing are stored independently:
        /// Opening 200, Receipt 80 and Payment 50 leave Closing at 0 until a value is assigned.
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
        private decimal amount;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }
    }
}
