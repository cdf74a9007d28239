using System;

namespace Evrenia.DevadminDAL.Poco
{
    /// <summary>
    /// Base of the master entities: who created and last changed the row and when, its status,
    /// version and sort order.
    /// </summary>
    [Serializable]
    public class GB4Master
    {
        #region Private Variables

        private int createdbyid;
        private DateTime createdon;
        private int modifiedbyid;
        private DateTime modifiedon;
        private byte status;
        private Int16 version;
        private Int16 sortorder;
        #endregion

        #region Public Properties

        public virtual int CreatedById { get { return createdbyid; } set { createdbyid = value; } }
        public virtual DateTime CreatedOn { get { return createdon; } set { createdon = value; } }
        public virtual int ModifiedById { get { return modifiedbyid; } set { modifiedbyid = value; } }
        public virtual DateTime ModifiedOn { get { return modifiedon; } set { modifiedon = value; } }
        public virtual byte Status { get { return status; } set { status = value; } }
        public virtual Int16 Version { get { return version; } set { version = value; } }
        public virtual Int16 SortOrder { get { return sortorder; } set { sortorder = value; } }
        #endregion

        /// <summary>Where the row came from (LoginDTO.SourceType of the session that wrote it).</summary>
        public virtual byte SourceType { get; set; }
    }
}
