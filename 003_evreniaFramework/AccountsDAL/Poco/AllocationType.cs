using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// The way an amount is allocated over cost categories or cost centres.
    /// </summary>
    [Serializable]
    public class AllocationType
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
