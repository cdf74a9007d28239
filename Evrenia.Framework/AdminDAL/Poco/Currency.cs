using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A currency master.
    /// </summary>
    [Serializable]
    public class Currency
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private string currencydecimal;
        private int numberofdecimal;
        private string symbol;
        private string full;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Name of the decimal unit (paise, cents, ...).
        /// </summary>
        public virtual string CurrencyDecimal { get { return currencydecimal; } set { currencydecimal = value; } }
        /// <summary>
        /// Decimals amounts and quantities in the currency are rounded to.
        /// </summary>
        public virtual int NumberOfDecimal { get { return numberofdecimal; } set { numberofdecimal = value; } }
        public virtual string Symbol { get { return symbol; } set { symbol = value; } }
        public virtual string Full { get { return full; } set { full = value; } }
        #endregion
    }
}
