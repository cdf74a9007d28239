using System;

namespace Evrenia.MarketingDAL.Poco
{
    /// <summary>
    /// A sales lead.
    /// </summary>
    [Serializable]
    public class Lead
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        /// <summary>
        /// Virtual so NHibernate can proxy the class. Id reads 0 until set.
        /// </summary>
        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
