using System;

namespace Evrenia.FrameworkDAL.Poco.GBPeriod
{
    /// <summary>
    /// A period set: a calendar split into period details.
    /// </summary>
    [Serializable]
    public class GBPeriod
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
