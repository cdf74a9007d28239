using System;

namespace Evrenia.AccountsDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a voucher for reports.
    /// </summary>
    [Serializable]
    public class VoucherReport
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
