using System;

namespace Evrenia.AccountsDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a cost centre for reports.
    /// </summary>
    [Serializable]
    public class CostCenterReport
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
