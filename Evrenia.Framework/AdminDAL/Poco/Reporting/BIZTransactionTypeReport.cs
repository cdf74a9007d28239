/*
 * Serializable read model of a business transaction type for reports: scalar identity and display
 * fields plus nested report objects for its class, subclass and transaction. The class and
 * subclass views come from the FrameworkDAL reporting namespace, the transaction view from this
 * one. Properties are virtual get/set pairs with no logic.
 */
using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a business transaction type, nested in report entities.
    /// </summary>
    [Serializable]
    public class BIZTransactionTypeReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private string displayname;
        private byte isdeliverytracking;
        /// <summary>
        /// Unlike the nested views, the store is held only as an integer id, 0 when unset.
        /// </summary>
        private int storeid;
        /// <summary>
        /// Nested views start null and nothing here fills them, so code reading their fields must
        /// allow for a missing one.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.Reporting.BIZTransactionClassReport biztransactiontypeclass;
        private Evrenia.FrameworkDAL.Poco.Reporting.BIZTransactionSubClassReport biztransactiontypesubclass;
        private BIZTransactionReport biztransaction;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// DisplayName is stored separately and is not derived from Code or Name.
        /// </summary>
        public virtual string DisplayName { get { return displayname; } set { displayname = value; } }
        /// <summary>
        /// 0 when deliveries against the document are tracked (the ERP's yes is 0).
        /// </summary>
        public virtual byte IsDeliveryTracking { get { return isdeliverytracking; } set { isdeliverytracking = value; } }
        /// <summary>
        /// The default store of the type.
        /// </summary>
        public virtual int StoreId { get { return storeid; } set { storeid = value; } }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.BIZTransactionClassReport BIZTransactionTypeClass { get { return biztransactiontypeclass; } set { biztransactiontypeclass = value; } }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.BIZTransactionSubClassReport BIZTransactionTypeSubClass { get { return biztransactiontypesubclass; } set { biztransactiontypesubclass = value; } }
        public virtual BIZTransactionReport BIZTransaction { get { return biztransaction; } set { biztransaction = value; } }
        #endregion
    }
}
