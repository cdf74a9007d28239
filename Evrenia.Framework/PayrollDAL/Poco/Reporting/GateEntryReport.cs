using System;

namespace Evrenia.PayrollDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a gate entry for reports.
    /// </summary>
    [Serializable]
    public class GateEntryReport
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
