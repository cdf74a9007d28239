using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a work centre, nested in report entities.
    /// </summary>
    [Serializable]
    public class WorkCenterReport
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
