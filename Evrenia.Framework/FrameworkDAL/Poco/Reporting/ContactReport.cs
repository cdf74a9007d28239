using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// A contact person as reports show it.
    /// </summary>
    [Serializable]
    public class ContactReport
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
