using System;

namespace Evrenia.MarketingDAL.Poco
{
    /// <summary>
    /// A claim raised by a customer or a dealer.
    /// </summary>
    [Serializable]
    public class Claim
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
