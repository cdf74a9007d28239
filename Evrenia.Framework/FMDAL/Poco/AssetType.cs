using System;

namespace Evrenia.FMDAL.Poco
{
    /// <summary>
    /// A kind of fixed asset.
    /// </summary>
    [Serializable]
    public class AssetType
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
