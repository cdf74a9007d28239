using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A category that groups cost centres.
    /// </summary>
    [Serializable]
    public class CostCategory
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
