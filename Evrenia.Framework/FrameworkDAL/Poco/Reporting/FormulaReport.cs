using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// A formula as reports show it.
    /// </summary>
    [Serializable]
    public class FormulaReport
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
