using System;

namespace Evrenia.FrameworkDAL.Poco.Criteria
{
    /// <summary>
    /// A stored criteria configuration that a record applies to select what it covers.
    /// </summary>
    [Serializable]
    public class CriteriaConfig
    {
        #region Fields
        private int id;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
