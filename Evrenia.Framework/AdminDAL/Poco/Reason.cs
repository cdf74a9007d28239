using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A reason master, picked on documents (rejection, cancellation, ...).
    /// </summary>
    [Serializable]
    public class Reason
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
