using System;

namespace Evrenia.MaintenanceDAL.Poco
{
    /// <summary>
    /// A rule for servicing sold or owned goods.
    /// </summary>
    [Serializable]
    public class ServiceRule
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
