using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a store, nested in report entities.
    /// </summary>
    [Serializable]
    public class StoreReport
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
