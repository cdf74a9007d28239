using System;

namespace Evrenia.FrameworkDAL.Poco.Address
{
    /// <summary>
    /// A postal address.
    /// </summary>
    [Serializable]
    public class Address
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
