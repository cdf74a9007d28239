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
        private byte sourcetype;
        private int basetenantid = -1;
        #endregion

        #region Public Properties

        public virtual int CreatedById { get { return createdbyid; } set { createdbyid = value; } }
        public virtual DateTime CreatedOn { get { return createdon; } set { createdon = value; } }
        public virtual int ModifiedById { get { return modifiedbyid; } set { modifiedbyid = value; } }
        public virtual DateTime ModifiedOn { get { return modifiedon; } set { modifiedon = value; } }
        public virtual byte Status { get { return status; } set { status = value; } }
        public virtual Int16 Version { get { return version; } set { version = value; } }
        public virtual Int16 SortOrder { get { return sortorder; } set { sortorder = value; } }
        /// <summary>Where the row came from (LoginDTO.SourceType of the saving session).</summary>
        public virtual byte SourceType { get { return sourcetype; } set { sourcetype = value; } }
        /// <summary>Client (LoginDTO.ClientId) that owns the row; -1 for rows shared by all clients.</summary>
        public virtual int BaseTenantId { get { return basetenantid; } set { basetenantid = value; } }
        #endregion
    }
}
