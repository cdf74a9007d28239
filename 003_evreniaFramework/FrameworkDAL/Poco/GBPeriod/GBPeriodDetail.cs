using System;

namespace Evrenia.FrameworkDAL.Poco.GBPeriod
{
    /// <summary>
    /// One period of a period set.
    /// </summary>
    [Serializable]
    public class GBPeriodDetail
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
