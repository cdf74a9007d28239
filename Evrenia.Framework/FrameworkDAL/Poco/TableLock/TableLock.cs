using System;

namespace Evrenia.FrameworkDAL.Poco.TableLock
{
    /// <summary>
    /// A table held by a running job (TTABLELOCK): while the row stands, a second job on the
    /// same table is refused.
    /// </summary>
    [Serializable]
    public class TableLock
    {
        #region Fields
        private int id;
        private string tableName;
        private int userId;
        private int oUId;
        private DateTime lockedOn;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string TableName { get { return tableName; } set { tableName = value; } }
        public virtual int UserId { get { return userId; } set { userId = value; } }
        public virtual int OUId { get { return oUId; } set { oUId = value; } }
        public virtual DateTime LockedOn { get { return lockedOn; } set { lockedOn = value; } }
        #endregion
    }
}
