using System;

namespace Evrenia.MarketingDAL.Poco
{
    /// <summary>
    /// An entry of goods or vehicles at the gate.
    /// </summary>
    [Serializable]
    public class GateEntry
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
