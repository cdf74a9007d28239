using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a business transaction (the level below the subclass), nested in transaction-type report views.
    /// </summary>
    [Serializable]
    public class BIZTransactionReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        #endregion
    }
}
