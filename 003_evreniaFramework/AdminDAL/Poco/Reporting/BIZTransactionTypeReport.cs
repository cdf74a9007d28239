using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a business transaction type, nested in report entities.
    /// </summary>
    [Serializable]
    public class BIZTransactionTypeReport
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
