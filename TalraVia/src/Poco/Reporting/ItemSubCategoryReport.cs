/*
 * Holds a sub-category as an id, a code and a name, each a plain get/set over its field.
 * ItemReport refers to it through ItemSubCategory.
 */
namespace TalraVia.Poco.Reporting
{
    public class ItemSubCategoryReport 
    {
        # region private declaration
        /// <summary>
        /// Stays 0 until assigned.
        /// </summary>
        private int id;
        private string code;
        private string name;
        # endregion

        #region public declaration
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
