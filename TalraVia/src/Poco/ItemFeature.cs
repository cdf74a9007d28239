using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.Poco
{
    /// <summary>
    /// A numbered free-text feature line of an Item, tenant-scoped through BaseTenant.
    /// </summary>
    public class ItemFeature : BaseTenant
    {
        private int id;

        /// <summary>
        /// This denotes Id of the ItemFeature
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private Item item;

        /// <summary>
        /// This denotes Item of the ItemFeature
        /// </summary>
        /// 
        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Position of the feature within its item; short caps it at 32767.
        /// </summary>
        private short slno;

        /// <summary>
        /// This denotes Slno of the ItemFeature
        /// </summary>
        /// 
        public virtual short Slno
        {
            get { return slno; }
            set { slno = value; }
        }

        private string featuredescription;

        /// <summary>
        /// This denotes FeatureDescription of the ItemFeature
        /// </summary>
        /// 
        public virtual string FeatureDescription
        {
            get { return featuredescription; }
            set { featuredescription = value; }
        }
    }
}
