using System;

namespace Evrenia.AdminDAL.DTO.BIZTransactionType
{
    /// <summary>
    /// The selection settings of a transaction type: which level its allowed source types are drawn from, and the class, subclass or transaction picked at that level.
    /// </summary>
    public class BIZTransactionTypeSelectionDTO
    {
        #region Private Variables

        private byte selectionfromtype;
        private int selectionbiztransactionclassid;
        private int selectionbiztransactionsubclassid;
        private int selectionbiztransactionid;
        #endregion

        #region Public Properties

        /// <summary>
        /// 0 a class, 1 a subclass, 2 a single transaction.
        /// </summary>
        public byte SelectionFromType { get { return selectionfromtype; } set { selectionfromtype = value; } }
        public int SelectionBizTransactionClassId { get { return selectionbiztransactionclassid; } set { selectionbiztransactionclassid = value; } }
        public int SelectionBizTransactionSubClassId { get { return selectionbiztransactionsubclassid; } set { selectionbiztransactionsubclassid = value; } }
        public int SelectionBizTransactionId { get { return selectionbiztransactionid; } set { selectionbiztransactionid = value; } }
        #endregion
    }
}
