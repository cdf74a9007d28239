using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// An address as reports show it.
    /// </summary>
    [Serializable]
    public class AddressReport
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
