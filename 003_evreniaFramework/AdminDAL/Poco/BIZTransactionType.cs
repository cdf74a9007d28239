using System;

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
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Id of the business transaction class (BIZTransactionClass) the type belongs to.
        /// </summary>
        public virtual int BIZTransactionTypeClassId { get { return biztransactiontypeclassid; } set { biztransactiontypeclassid = value; } }
        #endregion
    }
}
