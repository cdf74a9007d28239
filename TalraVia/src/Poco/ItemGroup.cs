using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Node in a hierarchical tree of item groups; Parent links each group to the one above it.
    /// </summary>
    [Serializable]
    public class ItemGroup : GB4Master
    {
        private int id;

        /// <summary>
        /// This denotes Id of the itemgroup
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string code;

        /// <summary>
        /// This denotes code of the itemgroup
        /// </summary>
        /// 
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;

        /// <summary>
        /// This denotes name of the itemgroup
        /// </summary>
        /// 
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Depth of this group in the tree, stored independently of Parent, so the two must be kept
        /// in step by callers.
        /// </summary>
        private short levels;

        /// <summary>
        /// This denotes levels of the itemgroup
        /// </summary>
        /// 
        public virtual short Levels
        {
            get { return levels; }
            set { levels = value; }
        }

        /// <summary>
        /// A byte rather than a bool; any value 0 to 255 is stored unchanged.
        /// </summary>
        private byte isselected;

        /// <summary>
        /// This denotes isselected of the itemgroup
        /// </summary>
        /// 
        public virtual byte IsSelected
        {
            get { return isselected; }
            set { isselected = value; }
        }

        private string remarks;

        /// <summary>
        /// This denotes remarks of the itemgroup
        /// </summary>
        /// 
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// Null for a top-level group; nothing here prevents a group being its own ancestor.
        /// </summary>
        private ItemGroup parent;

        /// <summary>
        /// This denotes  parent of the itemgroup
        /// </summary>
        /// 
        public virtual ItemGroup Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
