using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A payment instrument (cheque, draft, card) used on a voucher.
    /// </summary>
    [Serializable]
    public class Instrument
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
