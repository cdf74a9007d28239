using System;

namespace Evrenia.CostingDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a resource type for reports.
    /// </summary>
    [Serializable]
    public class ResourceTypeReport
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
