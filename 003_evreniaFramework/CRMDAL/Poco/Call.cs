using System;

namespace Evrenia.CRMDAL.Poco
{
    /// <summary>
    /// A service or sales call.
    /// </summary>
    [Serializable]
    public class Call
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
