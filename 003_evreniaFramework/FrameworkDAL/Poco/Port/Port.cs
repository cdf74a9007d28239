using System;

namespace Evrenia.FrameworkDAL.Poco.Port
{
    /// <summary>
    /// A port of loading or discharge.
    /// </summary>
    [Serializable]
    public class Port
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
