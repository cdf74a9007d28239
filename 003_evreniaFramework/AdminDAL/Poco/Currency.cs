using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A currency master.
    /// </summary>
    [Serializable]
    public class Currency
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
