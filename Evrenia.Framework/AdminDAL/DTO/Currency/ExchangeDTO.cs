using System;

namespace Evrenia.AdminDAL.DTO.Currency
{
    /// <summary>
    /// An exchange rate row (MEXCHANGE) as SQL reads it: the rate of a currency against a base currency from a date on.
    /// </summary>
    public class ExchangeDTO
    {
        #region Private Variables

        private int basecurrencyid;
        private int currencyid;
        private DateTime exchangeexchangedate;
        private double tempexchangeconversionrate;
        #endregion

        #region Public Properties

        public int BaseCurrencyId { get { return basecurrencyid; } set { basecurrencyid = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        /// <summary>
        /// Date the rate holds from.
        /// </summary>
        public DateTime ExchangeExchangeDate { get { return exchangeexchangedate; } set { exchangeexchangedate = value; } }
        /// <summary>
        /// Units of the base currency for one unit of the currency.
        /// </summary>
        public double TempExchangeConversionRate { get { return tempexchangeconversionrate; } set { tempexchangeconversionrate = value; } }
        #endregion
    }
}
