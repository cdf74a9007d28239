using System;

namespace Evrenia.FrameworkDAL.Poco.UOM
{
    /// <summary>
    /// A set of units of measure that convert into one another.
    /// </summary>
    [Serializable]
    public class UOMSet
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
