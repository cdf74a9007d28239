using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Category master record with the same shape as ItemBrand, including independent IsAsset and
    /// IsItem byte flags.
    /// </summary>
    [Serializable]
    public class ItemCategory : GB4Master
    {
        private int id;

        /// <summary>
        /// This denotes Id of the Itemcategory
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;

        /// <summary>
        /// This denotes Code of the Itemcategory
        /// </summary>
        /// 
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;

        /// <summary>
        /// This denotes Name of the Itemcategory
        /// </summary>
        /// 
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// A byte rather than a bool, so any value 0 to 255 is stored unchanged.
        /// </summary>
        private byte isselected;

        /// <summary>
        /// This denotes isselected of the Itemcategory
        /// </summary>
        /// 
        public virtual byte IsSelected
        {
            get { return isselected; }
            set { isselected = value; }
        }

        private string remarks;

        /// <summary>
        /// This denotes Remarks of the Itemcategory
        /// </summary>
        /// 
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// IsAsset and IsItem are set separately; nothing here stops both being zero.
        /// </summary>
        private byte isasset;

        public virtual byte IsAsset
        {
            get { return isasset; }
            set { isasset = value; }
        }

        private byte isitem;

        public virtual byte IsItem
        {
            get { return isitem; }
            set { isitem = value; }
        }
    }
}
