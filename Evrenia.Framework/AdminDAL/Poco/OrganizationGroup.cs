/*
 * Serializable holder carrying only an integer Id through a virtual property; a new instance
 * reports Id 0 until one is set.
 */
using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A group of organisation units.
    /// </summary>
    [Serializable]
    public class OrganizationGroup
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
