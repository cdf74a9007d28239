using System;

namespace Evrenia.LogisticsDAL.Poco
{
    /// <summary>
    /// One trip of a vehicle.
    /// </summary>
    [Serializable]
    public class Trip
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
