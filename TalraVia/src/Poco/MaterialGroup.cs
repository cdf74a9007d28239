/*
 * Holds a material group master as three virtual properties over private fields; grades point to a
 * group through MaterialGrade.MaterialGroup.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A material group master that items are classed under.
    /// </summary>
    [Serializable]
    public class MaterialGroup : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;

        #endregion

        #region Properties

        /// <summary>
        /// Unset id reads 0; no accessor here validates its value.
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
        #endregion
    }
}
