using System;

namespace Evrenia.FrameworkDAL.Poco.Parameter
{
    /// <summary>
    /// A parameter: a named attribute whose value a record can carry.
    /// </summary>
    [Serializable]
    public class Parameter
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
