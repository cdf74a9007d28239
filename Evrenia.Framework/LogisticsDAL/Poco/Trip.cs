/*
 * Maps a vehicle trip to an id and a trip number string; both members are virtual so a
 * lazy-loading proxy can override them.
 */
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
        private string number;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Number { get { return number; } set { this.number = value; } }

        #endregion
    }
}
