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
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        /// <summary>
        /// The currency code; printed documents pass it when writing amounts in words.
        /// </summary>
        public virtual string Code { get { return code; } set { code = value; } }
        #endregion
    }
}
