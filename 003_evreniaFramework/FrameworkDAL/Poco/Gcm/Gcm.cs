using System;

namespace Evrenia.FrameworkDAL.Poco.Gcm
{
    /// <summary>
    /// A general code master entry: one value of a shared lookup list (shapes, levels, types).
    /// </summary>
    [Serializable]
    public class Gcm
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
