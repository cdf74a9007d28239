using System;

namespace Evrenia.FrameworkDAL.Poco.City
{
    /// <summary>
    /// A city.
    /// </summary>
    [Serializable]
    public class City
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
