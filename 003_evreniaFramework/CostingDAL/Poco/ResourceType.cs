using System;

namespace Evrenia.CostingDAL.Poco
{
    /// <summary>
    /// A kind of resource.
    /// </summary>
    [Serializable]
    public class ResourceType
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
