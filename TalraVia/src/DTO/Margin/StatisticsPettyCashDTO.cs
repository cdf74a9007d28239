/*
 * Holds one petty cash line: received and paid amounts, a balance, a serial number and
 * particulars.
 */
namespace TalraVia.DTO.Margin
{
    public class StatisticsPettyCashDTO
    {
        private decimal received;
        public decimal Received
        {
            get { return received; }
            set { received = value; }
        }
        private decimal paid;
        public decimal Paid
        {
            get { return paid; }
            set { paid = value; }
        }
        /// <summary>
        /// Balance is stored, not calculated: Received 60 and Paid 25 leave it at 0 until it is
        /// assigned.
        /// </summary>
        private decimal balance;
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; }
        }
        /// <summary>
        /// The field sno backs the property slno.
        /// </summary>
        private int sno;
        public int slno
        {
            get { return sno; }
            set { sno = value; }
        }
        private string particulars;
        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }
    }
}
