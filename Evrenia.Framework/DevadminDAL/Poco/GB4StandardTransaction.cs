using System;

namespace Evrenia.DevadminDAL.Poco
{
    /// <summary>
    /// The standard fields of a transaction entity: who created and last changed the row and when.
    /// </summary>
    [Serializable]
    public class GB4StandardTransaction
    {
        #region Private Variables

        private int createdbyid;
        private DateTime createdon;
        private int modifiedbyid;
        private DateTime modifiedon;
        #endregion

        #region Public Properties

        public virtual int CreatedById { get { return createdbyid; } set { createdbyid = value; } }
        public virtual DateTime CreatedOn { get { return createdon; } set { createdon = value; } }
        public virtual int ModifiedById { get { return modifiedbyid; } set { modifiedbyid = value; } }
        public virtual DateTime ModifiedOn { get { return modifiedon; } set { modifiedon = value; } }
        #endregion
    }
}
