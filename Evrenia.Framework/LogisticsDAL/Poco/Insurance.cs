using System;

namespace Evrenia.LogisticsDAL.Poco
{
    /// <summary>
    /// The insurance that covers goods in transit.
    /// </summary>
    [Serializable]
    public class Insurance
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
