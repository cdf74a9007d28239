/*
 * Master record for a model with a Code, Name and ShortName, linked to an ItemCategory and an
 * ItemBrand. It derives from GB4Master and holds only stored values. IsSelected, IsItem and
 * IsAsset are Byte flags with no checks.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Marked [Serializable], so field-based serialization also copies the referenced ItemCategory
    /// and ItemBrand objects.
    /// </summary>
    [Serializable]
    public class Model : GB4Master
    {
        private Int32 id;
        public virtual Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private String code;
        public virtual String Code
        {
            get { return this.code; }
            set { this.code = value; }
        }
        private String name;
        public virtual String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        private String shortname;
        public virtual String ShortName
        {
            get { return this.shortname; }
            set { this.shortname = value; }
        }
        private ItemCategory itemcategory;
        public virtual ItemCategory ItemCategory
        {
            get { return this.itemcategory; }
            set { this.itemcategory = value; }
        }
        private ItemBrand itembrand;
        public virtual ItemBrand ItemBrand
        {
            get { return this.itembrand; }
            set { this.itembrand = value; }
        }
        private Byte isselected;
        public virtual Byte IsSelected
        {
            get { return this.isselected; }
            set { this.isselected = value; }
        }
        /// <summary>
        /// The field isitem sits above the IsAsset property but backs IsItem below, while IsAsset
        /// reads and writes isasset. Keep each property paired with its own field when moving these
        /// lines.
        /// </summary>
        private Byte isitem;
        public virtual Byte IsAsset
        {
            get { return this.isasset; }
            set { this.isasset = value; }
        }
        private Byte isasset;
        public virtual Byte IsItem
        {
            get { return this.isitem; }
            set { this.isitem = value; }
        }
        private String defaultcmsid;
        public virtual String DefaultCmsId
        {
            get { return this.defaultcmsid; }
            set { this.defaultcmsid = value; }
        }
    }
}
