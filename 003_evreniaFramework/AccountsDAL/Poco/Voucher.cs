using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// An accounting voucher (journal, payment, receipt, debit or credit note).
    /// </summary>
    [Serializable]
    public class Voucher
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
