/*
 * Holds an item brand's id, code and name for reporting. Each property stores and returns its
 * field unchanged, and unset code or name read as null.
 */
using System;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Marked [Serializable], so these three fields make up its serialized shape.
    /// </summary>
    [Serializable()]
    public class ItemBrandReport
    {

        #region Private Variables

        private int id;
        private string code;
        private string name;

        #endregion

        #region Public Proprties

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion

    }
}
