/*
 * Stores a batch of an item and SKU as a serializable GB4Master record with its number, date,
 * expiry date, status byte, and the id and number of its last run; the properties only get and set
 * their fields.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Under runtime serialization the base GB4Master and the referenced Item and SKU objects are
    /// serialized too, so their types must also be serializable or the whole Batch fails to
    /// serialize.
    /// </summary>
    [Serializable]
    public class Batch : GB4Master
    {
        #region Variables
        private int id;
        private Item item;
        private SKU sku;
        private String number;
        private DateTime date;
        /// <summary>
        /// Date and ExpiryDate are independent non-nullable values; an unset one reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime expirydate;
        private Byte batchstatus;
        private int batchlastrunid;
        private String batchlastrunnumber;
        #endregion

        #region Properties
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        public virtual SKU Sku
        {
            get { return sku; }
            set { sku = value; }
        }

        public virtual string Number
        {
            get { return number; }
            set { number = value; }
        }

        public virtual DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public virtual DateTime ExpiryDate
        {
            get { return expirydate; }
            set { expirydate = value; }
        }

        public virtual Byte BatchStatus
        {
            get { return batchstatus; }
            set { batchstatus = value; }
        }
        public virtual int BatchLastRunid
        {
            get { return batchlastrunid; }
            set { batchlastrunid = value; }
        }
        public virtual String BatchLastRunNumber
        {
            get { return batchlastrunnumber; }
            set { batchlastrunnumber = value; }
        }
        #endregion
    }
}
