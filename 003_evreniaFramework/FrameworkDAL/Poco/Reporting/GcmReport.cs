using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// A general code master entry as reports show it.
    /// </summary>
    [Serializable]
    public class GcmReport
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
