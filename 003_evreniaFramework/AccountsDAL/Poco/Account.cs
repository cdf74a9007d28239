using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A ledger account of the chart of accounts.
    /// </summary>
    [Serializable]
    public class Account
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
