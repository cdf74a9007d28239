/*
 * Holds one stock record in which the store and the item are plain integer ids, not references to
 * report objects. The on-hand quantity is a double, so fractional stock can be stored.
 */
namespace TalraVia.Poco.Reporting
{
    public class ItemStockReport
    {
        # region private declaration
        private int id;
        private int storeid;
        private int itemid;
        private double stockonhand;
        private string binnumber;
        # endregion

        #region public declaration
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        public virtual int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        /// <summary>
        /// Takes any double, including negative values, because nothing here checks it.
        /// </summary>
        public virtual double StockOnHand
        {
            get { return stockonhand; }
            set { stockonhand = value; }
        }
        public virtual string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }
        #endregion
    }
}
