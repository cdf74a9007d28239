using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A cost centre that expenses and documents are booked against.
    /// </summary>
    [Serializable]
    public class CostCenter
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
