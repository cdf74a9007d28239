using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Brand master record; the byte flags below are 0/1 style markers with no validation in this
    /// class.
    /// </summary>
    [Serializable]
    public class ItemBrand : GB4Master
    {
        private int id;

        /// <summary>
        /// This denotes Id of the Itembrand
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;

        /// <summary>
        /// This denotes Code of the Itembrand
        /// </summary>
        /// 
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;

        /// <summary>
        /// This denotes Name of the Itembrand
        /// </summary>
        /// 
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// A byte rather than a bool, so any value 0 to 255 can be stored and callers must agree on
        /// its meaning.
        /// </summary>
        private byte isselected;

        /// <summary>
        /// This denotes isselected of the Itembrand
        /// </summary>
        /// 
        public virtual byte IsSelected
        {
            get { return isselected; }
            set { isselected = value; }
        }

        private string remarks;

        /// <summary>
        /// This denotes Remarks of the Itembrand
        /// </summary>
        /// 
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// Marks whether the brand applies to assets, items or both; the two flags are independent
        /// and may both be set.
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
