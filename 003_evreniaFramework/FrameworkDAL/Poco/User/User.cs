using System;

namespace Evrenia.FrameworkDAL.Poco.User
{
    /// <summary>
    /// A user of the system.
    /// </summary>
    [Serializable]
    public class User
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
