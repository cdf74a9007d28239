/*
 * Holds one ledger account as a serializable object with virtual get/set properties and no
 * behaviour of its own. Type and BillAllocationType store byte codes from the AccountType and
 * AccountBillAllocationType constants. The group is kept as a bare id, while the currency and TDS
 * category are object references.
 */
using System;
using Evrenia.AdminDAL.Poco;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// A ledger account of the chart of accounts (MACCOUNT): its type, bill allocation type (AccountBillAllocationType), currency and TDS settings.
    /// </summary>
    [Serializable]
    public class Account
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Type takes the AccountType codes 0 to 2 and BillAllocationType takes 0 or 1 from
        /// AccountBillAllocationType; the setters do not reject any other byte value.
        /// </summary>
        private byte type;
        private byte billallocationtype;
        private int accountgroupid;
        private Currency currency;
        private TDSCategory tdscategory;
        /// <summary>
        /// A byte flag rather than a bool, and nothing here limits it to 0 and 1.
        /// </summary>
        private byte istdsapplicable;
        private string applicablecostcenterids;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual byte Type { get { return type; } set { this.type = value; } }
        public virtual byte BillAllocationType { get { return billallocationtype; } set { this.billallocationtype = value; } }
        public virtual int AccountGroupId { get { return accountgroupid; } set { this.accountgroupid = value; } }
        public virtual Currency Currency { get { return currency; } set { this.currency = value; } }
        public virtual TDSCategory TDSCategory { get { return tdscategory; } set { this.tdscategory = value; } }
        public virtual byte IsTDSApplicable { get { return istdsapplicable; } set { this.istdsapplicable = value; } }
        public virtual string ApplicableCostCenterIds { get { return applicablecostcenterids; } set { this.applicablecostcenterids = value; } }

        #endregion
    }
}
