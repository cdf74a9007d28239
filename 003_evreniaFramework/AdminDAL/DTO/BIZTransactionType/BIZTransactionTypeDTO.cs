using System;

namespace Evrenia.AdminDAL.DTO.BIZTransactionType
{
    /// <summary>
    /// How a transaction type limits the source documents it loads: the selection level and the class or transaction picked.
    /// </summary>
    public class BIZTransactionTypeDTO
    {
        #region Private Variables

        private byte biztransactiontypeselectionfromtype;
        private int biztransactiontypeclassid;
        private int biztransactionid;
        #endregion

        #region Public Properties

        /// <summary>
        /// 0 selects by class (BIZTransactionTypeClassId), 1 by subclass, 2 by transaction (BIZTransactionId).
        /// </summary>
        public byte BIZTransactionTypeSelectionFromType { get { return biztransactiontypeselectionfromtype; } set { biztransactiontypeselectionfromtype = value; } }
        public int BIZTransactionTypeClassId { get { return biztransactiontypeclassid; } set { biztransactiontypeclassid = value; } }
        public int BIZTransactionId { get { return biztransactionid; } set { biztransactionid = value; } }
        #endregion
    }
}
