using System;

namespace Evrenia.FrameworkDAL.Poco.Formula
{
    /// <summary>
    /// A formula: an expression that charges and quantities are worked out with.
    /// </summary>
    [Serializable]
    public class Formula
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
