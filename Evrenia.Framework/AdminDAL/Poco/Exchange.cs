using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// An exchange rate: the rate of a currency against a base currency from a date on.
    /// </summary>
    [Serializable]
    public class Exchange
    {
        #region Private Variables

        private int id;
        private Currency basecurrency;
        private Currency currency;
        private DateTime exchangedate;
        private double conversionrate;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual Currency BaseCurrency { get { return basecurrency; } set { basecurrency = value; } }
        public virtual Currency Currency { get { return currency; } set { currency = value; } }
        /// <summary>
        /// Date the rate holds from.
        /// </summary>
        public virtual DateTime ExchangeDate { get { return exchangedate; } set { exchangedate = value; } }
        /// <summary>
        /// Units of the base currency for one unit of the currency.
        /// </summary>
        public virtual double ConversionRate { get { return conversionrate; } set { conversionrate = value; } }
        #endregion
    }
}
