/*
 * Carries only an integer id behind a virtual property, with no validation; it is serializable
 * like the other plain entities.
 */
using System;

namespace Evrenia.CRMDAL.Poco
{
    /// <summary>
    /// A kind of work.
    /// </summary>
    [Serializable]
    public class WorkType
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
