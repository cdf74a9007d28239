using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A contact person of a party.
    /// </summary>
    [Serializable]
    public class Contact
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
