/*
 * Maps a route to its id alone; the virtual property lets a proxy subclass override it.
 */
using System;

namespace Evrenia.LogisticsDAL.Poco
{
    /// <summary>
    /// A delivery route.
    /// </summary>
    [Serializable]
    public class Route
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
