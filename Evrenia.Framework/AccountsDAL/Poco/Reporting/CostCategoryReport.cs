using System;

namespace Evrenia.AccountsDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a cost category for reports.
    /// </summary>
    [Serializable]
    public class CostCategoryReport
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
