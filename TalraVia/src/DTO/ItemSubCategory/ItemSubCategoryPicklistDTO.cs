namespace TalraVia.DTO.ItemSubCategory
{
    /// <summary>
    /// Id, code and name of an item sub-category, for filling selection lists.
    /// </summary>
    public class ItemSubCategoryPicklistDTO
    {
        private int id;
        private string code;
        private string name;
        private int itemsubcategoryitemcategoryid;
        private string itemsubcategoryitemcategoryname;

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// The parent item category, filled in by the caller after the pick list is built.
        /// </summary>
        public int ItemSubCategoryItemCategoryId
        {
            get { return itemsubcategoryitemcategoryid; }
            set { itemsubcategoryitemcategoryid = value; }
        }

        public string ItemSubCategoryItemCategoryName
        {
            get { return itemsubcategoryitemcategoryname; }
            set { itemsubcategoryitemcategoryname = value; }
        }
    }
}
