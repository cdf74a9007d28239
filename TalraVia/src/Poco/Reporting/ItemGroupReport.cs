/*
 * Holds an item group's id, code and name for reporting. Each property stores and returns its
 * field unchanged, and nothing checks that a code or name is set.
 */
using System;


namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Marked [Serializable], like ItemBrandReport, so its three fields make up its serialized
    /// shape.
    /// </summary>
    [Serializable()]
    public class ItemGroupReport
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
