using System;

namespace Evrenia.FrameworkDAL.Poco.BIZTransactionClass
{
    /// <summary>
    /// A business transaction class: the kind of document a transaction type belongs to.
    /// </summary>
    [Serializable]
    public class BIZTransactionClass
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
