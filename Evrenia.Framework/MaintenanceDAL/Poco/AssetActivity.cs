using System;

namespace Evrenia.MaintenanceDAL.Poco
{
    /// <summary>
    /// A maintenance activity as planned for one asset.
    /// </summary>
    [Serializable]
    public class AssetActivity
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
