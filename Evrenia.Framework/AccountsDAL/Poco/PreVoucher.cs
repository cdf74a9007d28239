/*
 * Records one entry waiting to be posted, pointing at its source by plain integer ids instead of
 * object references. It carries created and modified audit stamps, but nothing in the class sets
 * them, so whoever saves the entry must fill them in.
 */
using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// An accounting entry prepared for a document line before it is posted as a voucher (TPREVOUCHER).
    /// </summary>
    [Serializable]
    public class PreVoucher
    {
        #region "Class Variables"

        private int id;
        private int postbiztransactionid;
        /// <summary>
        /// Each source is a pair of a type id and a record id, one pair for the header and one for
        /// the line; an id alone cannot be resolved without its type id.
        /// </summary>
        private int objectheadertypeid;
        private int objectheaderid;
        private int objecttypeid;
        private int objectid;
        private int createdbyid;
        /// <summary>
        /// Unset audit dates read as DateTime.MinValue.
        /// </summary>
        private DateTime createdon;
        private int modifiedbyid;
        private DateTime modifiedon;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual int PostBizTransactionId { get { return postbiztransactionid; } set { this.postbiztransactionid = value; } }
        public virtual int ObjectHeaderTypeId { get { return objectheadertypeid; } set { this.objectheadertypeid = value; } }
        public virtual int ObjectHeaderId { get { return objectheaderid; } set { this.objectheaderid = value; } }
        public virtual int ObjectTypeId { get { return objecttypeid; } set { this.objecttypeid = value; } }
        public virtual int ObjectId { get { return objectid; } set { this.objectid = value; } }
        public virtual int CreatedById { get { return createdbyid; } set { this.createdbyid = value; } }
        public virtual DateTime CreatedOn { get { return createdon; } set { this.createdon = value; } }
        public virtual int ModifiedById { get { return modifiedbyid; } set { this.modifiedbyid = value; } }
        public virtual DateTime ModifiedOn { get { return modifiedon; } set { this.modifiedon = value; } }

        #endregion
    }
}
