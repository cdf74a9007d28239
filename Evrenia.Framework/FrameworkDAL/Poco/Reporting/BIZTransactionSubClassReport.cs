/*
 * Carries a business transaction sub class for reports as just an Id, a Code and a Name; unlike
 * the class report, it holds no link to a class or a module.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// A business transaction sub class as reports show it.
    /// </summary>
    [Serializable]
    public class BIZTransactionSubClassReport
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        #endregion
    }
}
