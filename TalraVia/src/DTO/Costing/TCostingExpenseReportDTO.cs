/*
 * Holds one expense line for a costing report: cost head, currency, rate, quantity, particulars,
 * and an expense name and cost. Each value is kept in a private field behind a plain get/set
 * property with no checks or arithmetic.
 */
namespace TalraVia.DTO.Costing
{
    public class TCostingExpenseReportDTO
    {
        private string expensename;
        private decimal expensecost;
        private int costheadid;
        /// <summary>
        /// CurrencyConversion is only stored; no property applies it to Rate or ExpeseCost, so
        /// converted amounts are left to callers.
        /// </summary>
        private decimal currencyconversion;
        private int currencyid;
        private string currencyname;
        private string currencycode;
        /// <summary>
        /// ExpeseCost is not derived from Rate and Quantity; rate 10 and quantity 3 leave it at 0
        /// until set.
        /// </summary>
        private decimal rate;
        private decimal quantity;
        private string particulars;
        private string costheadname;

        public int CostHeadId
        {
            get { return costheadid; }
            set { costheadid = value; }
        }
        public decimal CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }
        public string CostHeadName
        {
            get { return costheadname; }
            set { costheadname = value; }
        }

        public string ExpenseName
        {
            get { return expensename; }
            set { expensename = value; }
        }

        /// <summary>
        /// ExpeseCost is the public name for expensecost, and its spelling must be used as written.
        /// </summary>
        public decimal ExpeseCost
        {
            get { return expensecost; }
            set { expensecost = value; }
        }
    }
}
