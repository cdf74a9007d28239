using System;

namespace Evrenia.AdminDAL.DTO.BIZTransactionType
{
    /// <summary>
    /// The transaction a type loads inter-document lines from, and whether it allocates.
    /// </summary>
    public class BIZTransactionDTO
    {
        #region Private Variables

        private int biztransactionid;
        private byte isalloc;
        #endregion

        #region Public Properties

        /// <summary>
        /// -1 when the type loads from no other transaction.
        /// </summary>
        public int BIZTransactionId { get { return biztransactionid; } set { biztransactionid = value; } }
        /// <summary>
        /// 0 when the type allocates against pending documents (the ERP's yes is 0).
        /// </summary>
        public byte IsAlloc { get { return isalloc; } set { isalloc = value; } }
        #endregion
    }
}
