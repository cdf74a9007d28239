using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Alternate name, description, group and drawing or catalogue numbers under which one Item is
    /// also known.
    /// </summary>
    [Serializable]
    public class ItemAlias : GB4Master
    {
        private int id;

        /// <summary>
        /// This denotes Id of the ItemAlias
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// The Item this alias belongs to; several aliases may point at the same Item.
        /// </summary>
        private Item item;

        /// <summary>
        /// This denotes item of the ItemAlias
        /// </summary>
        /// 
        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        private string aliasitemname;

        /// <summary>
        /// This denotes aliasitemname of the ItemAlias
        /// </summary>
        /// 
        public virtual string AliasItemName
        {
            get { return aliasitemname; }
            set { aliasitemname = value; }
        }

        private string aliasitemdescription;

        /// <summary>
        /// This denotes aliasitemdescription of the ItemAlias
        /// </summary>
        /// 
        public virtual string AliasItemDescription
        {
            get { return aliasitemdescription; }
            set { aliasitemdescription = value; }
        }

        /// <summary>
        /// The alias may sit in a different group than the Item itself.
        /// </summary>
        private ItemGroup aliasitemgroup;

        /// <summary>
        /// This denotes aliasitemgroup of the ItemAlias
        /// </summary>
        /// 
        public virtual ItemGroup AliasItemGroup
        {
            get { return aliasitemgroup; }
            set { aliasitemgroup = value; }
        }

        private string aliasdrawingnumber;

        /// <summary>
        /// This denotes aliasdrawingnumber of the ItemAlias
        /// </summary>
        /// 
        public virtual string AliasDrawingNumber
        {
            get { return aliasdrawingnumber; }
            set { aliasdrawingnumber = value; }
        }

        private string aliascataloguenumber;

        /// <summary>
        /// This denotes aliascataloguenumber of the ItemAlias
        /// </summary>
        /// 
        public virtual string AliasCatalogueNumber
        {
            get { return aliascataloguenumber; }
            set { aliascataloguenumber = value; }
        }

        /// <summary>
        /// A plain double with no range check here, so zero or negative values are accepted as
        /// given.
        /// </summary>
        private double quantityper;

        /// <summary>
        /// This denotes quantityper of the ItemAlias
        /// </summary>
        /// 
        public virtual double QuantityPer
        {
            get { return quantityper; }
            set { quantityper = value; }
        }
    }
}
