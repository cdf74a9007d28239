using System;

namespace Evrenia.MaintenanceDAL.Poco
{
    /// <summary>
    /// A maintenance activity.
    /// </summary>
    [Serializable]
    public class Activity
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        /// <summary>
        /// Virtual so NHibernate can proxy the class. Id is 0 until set.
        /// </summary>
        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
