using System;

namespace Evrenia.LogisticsDAL.Poco
{
    /// <summary>
    /// A driver of a vehicle.
    /// </summary>
    [Serializable]
    public class Driver
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
