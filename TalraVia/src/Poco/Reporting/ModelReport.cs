/*
 * Carries a model's descriptive data for reporting: its code, names, category and brand as report
 * objects, and two string fields for a CMS id and an image URL. Properties are virtual
 * pass-throughs to private fields, with no checks, defaults or derived values.
 */
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    public class ModelReport
    {
        private int id;
        private string code;
        private string name;
        private string shortname;
        /// <summary>
        /// Category and brand are held as object references and are null on a new instance until a
        /// caller assigns them.
        /// </summary>
        private ItemCategoryReport itemcategory;
        private ItemBrandReport itembrand;
        private string defaultcmsid;
        private string modelimageviewurl;
        #region Simple Properties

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
        public virtual string ShortName
        {
            get { return shortname; }
            set { shortname = value; }
        }
        #endregion
        #region Entity Properties
        public virtual ItemCategoryReport ItemCategory
        {
            get { return itemcategory; }
            set { itemcategory = value; }
        }
        public virtual ItemBrandReport ItemBrand
        {
            get { return itembrand; }
            set { itembrand = value; }
        }
        /// <summary>
        /// DefaultCmsId is stored as a string rather than an int, so it is passed through as text
        /// with no parsing.
        /// </summary>
        public virtual string DefaultCmsId
        {
            get { return defaultcmsid; }
            set { defaultcmsid = value; }
        }
        public virtual string ModelImageViewUrl
        {
            get { return modelimageviewurl; }
            set { modelimageviewurl = value; }
        }
        #endregion
        #region Child Collections
        #endregion
    }
}
