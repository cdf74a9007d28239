/*
 * Holds a material grade as a master record whose group and item are object references, not ids,
 * so a loaded grade reaches those records directly. Every property is a virtual accessor over a
 * private field with no checks.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A material grade master, under a material group and an item.
    /// </summary>
    [Serializable]
    public class MaterialGrade : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        private string remarks;
        /// <summary>
        /// With [Serializable], the referenced group and item are serialized along with the grade,
        /// so serialization succeeds only if their types can be serialized too.
        /// </summary>
        private MaterialGroup materialgroup;
        private Item item;

        #endregion

        #region Properties

        /// <summary>
        /// Virtual, so a subclass can override each accessor.
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { this.code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Null until set; an empty remark is stored as given.
        /// </summary>
        public virtual string Remarks
        {
            get { return remarks; }
            set { this.remarks = value; }
        }

        public virtual MaterialGroup MaterialGroup
        {
            get { return materialgroup; }
            set { this.materialgroup = value; }
        }

        public virtual Item Item
        {
            get { return item; }
            set { this.item = value; }
        }
        #endregion
    }
}
