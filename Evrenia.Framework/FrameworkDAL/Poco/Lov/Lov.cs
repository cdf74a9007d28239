using System;

namespace Evrenia.FrameworkDAL.Poco.Lov
{
    /// <summary>
    /// A list of values: one value a field may take.
    /// </summary>
    [Serializable]
    public class Lov
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
