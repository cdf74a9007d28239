using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a business transaction class and the module it belongs to.
    /// </summary>
    [Serializable]
    public class BIZTransactionClassReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private ModuleReport modulereport;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual ModuleReport ModuleReport { get { return modulereport; } set { modulereport = value; } }
        #endregion
    }
}
