/*
 * Maps a call set by its id alone, and Id is virtual so NHibernate can proxy it.
 */
using System;

namespace Evrenia.CRMDAL.Poco
{
    /// <summary>
    /// A set of calls.
    /// </summary>
    [Serializable]
    public class CallSet
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
