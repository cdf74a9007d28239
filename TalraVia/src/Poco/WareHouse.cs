/*
 * Describes a warehouse with a code and name, one organisation unit, group and store, two byte
 * flags for multiple organisation units and multiple stores, a StoreIds string, remarks and a type
 * byte.
 */
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class WareHouse : GB4Master
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private OrganizationUnit ou;
        private OrganizationGroup ougroup;
        private Store store;
        /// <summary>
        /// The two multiple flags are stored independently of Ou, Store and StoreIds. This class
        /// neither parses StoreIds nor checks it against Store or the flags.
        /// </summary>
        private byte ismultipleou;
        private byte ismultiplestore;
        private string storeids;
        private string remarks;
        /// <summary>
        /// A byte type code that this class does not interpret. It defaults to 0 when unset.
        /// </summary>
        private byte whtype;
        

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual OrganizationUnit Ou { get { return ou; } set { this.ou = value; } }
        public virtual OrganizationGroup OuGroup { get { return ougroup; } set { this.ougroup = value; } }
        public virtual Store Store { get { return store; } set { this.store = value; } }
        public virtual byte IsMultipleOu { get { return ismultipleou; } set { this.ismultipleou = value; } }
        public virtual byte IsMultipleStore { get { return ismultiplestore; } set { this.ismultiplestore = value; } }
        public virtual string StoreIds { get { return storeids; } set { this.storeids = value; } }
        public virtual string Remarks { get { return remarks; } set { this.remarks = value; } }
        public virtual byte WHType { get { return whtype; } set { this.whtype = value; } }

        #endregion      
    }
}
