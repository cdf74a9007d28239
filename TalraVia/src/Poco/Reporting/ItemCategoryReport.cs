/*
 * Holds an item category's id, code and name for reporting, each stored and returned unchanged.
 * Unlike ItemBrandReport and ItemGroupReport, it carries no [Serializable] attribute, so runtime
 * serialization that requires the attribute will not accept it.
 */
namespace TalraVia.Poco.Reporting
{
    public class ItemCategoryReport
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
