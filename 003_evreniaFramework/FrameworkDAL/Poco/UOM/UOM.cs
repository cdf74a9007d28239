using System;

namespace Evrenia.FrameworkDAL.Poco.UOM
{
    /// <summary>
    /// A unit of measure.
    /// </summary>
    [Serializable]
    public class UOM
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
