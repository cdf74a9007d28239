using System;

namespace Evrenia.PayrollDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of an employee for reports.
    /// </summary>
    [Serializable]
    public class EmployeeReport
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
