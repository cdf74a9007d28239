/*
 * One line under an MRPPartyType, pairing a Gcm item type with a Nature code and a BIZTransaction.
 * Fields are declared in a block and wrapped by virtual properties, with no logic.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Gcm;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class MRPPartyTypeDetail
    {
        #region Private Members

        private Int32 id;
        /// <summary>
        /// Back-reference to the owning MRPPartyType. The owner's detail list and this reference
        /// are set independently, so the code that builds them keeps them consistent.
        /// </summary>
        private MRPPartyType mrppartytype;
        /// <summary>
        /// Int16 position within the parent; duplicates are not rejected here.
        /// </summary>
        private Int16 slno;
        private Gcm mrpitemtype;
        /// <summary>
        /// Nature is an Int16 code with no values defined or checked in this class.
        /// </summary>
        private Int16 nature;
        private BIZTransaction biztransaction;
        #endregion Private Members

        #region Properties

        public virtual Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public virtual MRPPartyType MRPPartyType
        {
            get { return this.mrppartytype; }
            set { this.mrppartytype = value; }
        }
        public virtual Int16 SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        public virtual Gcm MRPItemType
        {
            get { return this.mrpitemtype; }
            set { this.mrpitemtype = value; }
        }
        public virtual Int16 Nature
        {
            get { return this.nature; }
            set { this.nature = value; }
        }
        public virtual BIZTransaction BIZTransaction
        {
            get { return this.biztransaction; }
            set { this.biztransaction = value; }
        }

        #endregion Properties
    }

}
