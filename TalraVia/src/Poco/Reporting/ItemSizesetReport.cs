/*
 * Holds one size entry of an item's size set for reporting, with an id, a short serial number and
 * the size text. It is marked Serializable so instances can pass through .NET serialization.
 */
namespace TalraVia.Poco.Reporting
{
    using System;

    [Serializable]
    public class ItemSizesetReport
    {
        #region Private Variables
        int id;
        short slno;
        string size;
        #endregion

        #region Public Variables
        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual short Slno
        {
            get { return slno; }
            set { this.slno = value; }
        }
        public virtual string Size
        {
            get { return size; }
            set { this.size = value; }
        }
        #endregion
    }
}
