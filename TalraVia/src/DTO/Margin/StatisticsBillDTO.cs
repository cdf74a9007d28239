/*
 * Summarises bills for a statistics report: counts of total, cash, credit and cancelled bills,
 * cash, credit and total bill values, and the minimum, maximum and average bill value, all as
 * stored fields.
 */
namespace TalraVia.DTO.Margin
{
    public class StatisticsBillDTO
    {
        /// <summary>
        /// The counts are independent ints: TotalNumberofBills is not recomputed from the cash and
        /// credit counts, and nothing here says whether it includes cancelled bills.
        /// </summary>
        private int totalnumberofbills;
        public int TotalNumberofBills
        {
            get { return totalnumberofbills; }
            set { totalnumberofbills = value; }
        }
        private int numberofcashbills;
        public int NumberofCashbills
        {
            get { return numberofcashbills; }
            set { numberofcashbills = value; }
        }
        private int numberofcreditbills;
        public int Numberofcreditbills
        {
            get { return numberofcreditbills; }
            set { numberofcreditbills = value; }
        }
        private int numberofcancelledbills;
        public int NumberofCancelledBills
        {
            get { return numberofcancelledbills; }
            set { numberofcancelledbills = value; }
        }
        private decimal cashbillvalue;
        public decimal CashBillValue
        {
            get { return cashbillvalue; }
            set { cashbillvalue = value; }
        }
        private decimal creditbillvalue;
        public decimal CreditBillValue
        {
            get { return creditbillvalue; }
            set { creditbillvalue = value; }
        }
        /// <summary>
        /// TotalBillValue is stored, not summed: setting CashBillValue 300 and CreditBillValue 700
        /// leaves it at 0 until 1000 or another figure is assigned.
        /// </summary>
        private decimal totalbillvalue;
        public decimal TotalBillValue
        {
            get { return totalbillvalue; }
            set { totalbillvalue = value; }
        }
        private decimal minbillvalue;
        public decimal MinBillValue
        {
            get { return minbillvalue; }
            set { minbillvalue = value; }
        }
        private decimal maxbillvalue;
        public decimal MaxBillValue
        {
            get { return maxbillvalue; }
            set { maxbillvalue = value; }
        }
        /// <summary>
        /// AvgBillValue is not divided out from a total and a count here, so this class never
        /// divides by a zero bill count; Min, Max and Avg all read 0 when unset.
        /// </summary>
        private decimal avgbillvalue;
        public decimal AvgBillValue
        {
            get { return avgbillvalue; }
            set { avgbillvalue = value; }
        }
    }
}
