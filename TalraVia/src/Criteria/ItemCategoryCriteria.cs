/*
 * Carries an id, a code and a name for item category criteria. Each property reads and writes its
 * own backing field unchecked, so unset strings are null and an unset id is 0.
 */
namespace TalraVia.Criteria
{
    public class ItemCategoryCriteria
    {
        private int itemcategoryid;
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }

        private string itemcategorycode;
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }

        private string itemcategoryname;
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }
    }
}
