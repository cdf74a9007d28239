/*
 * Maps a driver row to an id and a name; both properties are virtual so a lazy-loading proxy
 * subclass can override them.
 */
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
        private string drivername;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string DriverName { get { return drivername; } set { this.drivername = value; } }

        #endregion
    }
}
