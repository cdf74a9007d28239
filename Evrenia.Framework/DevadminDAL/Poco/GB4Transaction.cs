using System;

namespace Evrenia.DevadminDAL.Poco
{
    /// <summary>
    /// Base of the transaction entities (document headers and lines): the standard fields
    /// (GB4StandardTransaction), its status and version.
    /// </summary>
    [Serializable]
    public class GB4Transaction : GB4StandardTransaction
    {
        #region Private Variables

        private byte status;
        private Int16 version;
        #endregion

        #region Public Properties

        public virtual byte Status { get { return status; } set { status = value; } }
        public virtual Int16 Version { get { return version; } set { version = value; } }
        #endregion
    }
}
