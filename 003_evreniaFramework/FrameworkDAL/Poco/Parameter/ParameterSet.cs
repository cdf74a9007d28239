using System;

namespace Evrenia.FrameworkDAL.Poco.Parameter
{
    /// <summary>
    /// A named set of parameters.
    /// </summary>
    [Serializable]
    public class ParameterSet
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
