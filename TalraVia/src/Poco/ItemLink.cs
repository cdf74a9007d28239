namespace TalraVia.Poco
{
    /// <summary>
    /// A directed link from one Item to another, numbered and typed.
    /// </summary>
    public class ItemLink
    {
        private int id;

        /// <summary>
        /// This denotes Id of the ItemLink
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private Item item;

        /// <summary>
        /// This denotes Item of the ItemLink
        /// </summary>
        /// 
        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Item and LinkItem are distinct references; the link is not mirrored, so the reverse
        /// direction needs its own row.
        /// </summary>
        private Item linkitem;

        /// <summary>
        /// This denotes LinkItem of the ItemLink
        /// </summary>
        /// 
        public virtual Item LinkItem
        {
            get { return linkitem; }
            set { linkitem = value; }
        }

        private short slno;

        /// <summary>
        /// This denotes Slno of the ItemLink
        /// </summary>
        /// 
        public virtual short Slno
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// A raw byte code; its meanings are not defined in this class.
        /// </summary>
        private byte linktype;

        /// <summary>
        /// This denotes LinkType of the ItemLink
        /// </summary>
        /// 
        public virtual byte LinkType
        {
            get { return linktype; }
            set { linktype = value; }
        }

        private string remarks;

        /// <summary>
        /// This denotes Remarks of the ItemLink
        /// </summary>
        /// 
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
    }
}
