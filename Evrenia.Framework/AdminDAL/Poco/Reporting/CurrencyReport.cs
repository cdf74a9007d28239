using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a currency, nested in report entities.
    /// </summary>
    [Serializable]
    public class CurrencyReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private string symbol;
        private string full;
        private string currencydecimal;
        private string decimalname;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        /// <summary>
        /// The currency code; printed documents pass it when writing amounts in words.
        /// </summary>
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string Symbol { get { return symbol; } set { symbol = value; } }
        /// <summary>
        /// The full name of the currency as printed with amounts in words.
        /// </summary>
        public virtual string Full { get { return full; } set { full = value; } }
        /// <summary>
        /// Name of the decimal unit (paise, cents, ...).
        /// </summary>
        public virtual string CurrencyDecimal { get { return currencydecimal; } set { currencydecimal = value; } }
        /// <summary>
        /// Name of the decimal unit as amounts in words print it.
        /// </summary>
        public virtual string DecimalName { get { return decimalname; } set { decimalname = value; } }
        #endregion
    }
}
