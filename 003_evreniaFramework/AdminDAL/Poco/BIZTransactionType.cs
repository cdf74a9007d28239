using System;
using Evrenia.AdminDAL.Poco.Reporting;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A business transaction type: the kind of document (indent, order, receipt, ...) a record is.
    /// </summary>
    [Serializable]
    public class BIZTransactionType
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private int biztransactiontypeclassid;
        private StoreReport store;
        private byte selectiontype;
        private byte transferstockposttype;
        private string frompackstatus;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Id of the business transaction class (BIZTransactionClass) the type belongs to.
        /// </summary>
        public virtual int BIZTransactionTypeClassId { get { return biztransactiontypeclassid; } set { biztransactiontypeclassid = value; } }
        /// <summary>
        /// The default store of the type: stock for its documents is looked up and posted there.
        /// </summary>
        public virtual StoreReport Store { get { return store; } set { store = value; } }
        /// <summary>
        /// Allocation nature the type's documents settle against (the pending-allocation NATURE).
        /// </summary>
        public virtual byte SelectionType { get { return selectiontype; } set { selectiontype = value; } }
        /// <summary>
        /// How a transfer posts stock; 2 compares stock on hand with the run's need for shortages.
        /// </summary>
        public virtual byte TransferStockPostType { get { return transferstockposttype; } set { transferstockposttype = value; } }
        /// <summary>
        /// Status the packs must have to be picked by the type's documents; null means any status.
        /// </summary>
        public virtual string FromPackStatus { get { return frompackstatus; } set { frompackstatus = value; } }
        #endregion
    }
}
