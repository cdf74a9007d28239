using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A business transaction: the document class that transaction types belong to.
    /// </summary>
    [Serializable]
    public class BIZTransaction
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
