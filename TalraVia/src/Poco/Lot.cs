/*
 * Holds one lot: its number, item and SKU, lot and expiry dates, remarks, process, LotType and two
 * stored doubles. Each value sits behind a virtual property that stores it and returns it
 * unchanged. The class derives from GB4Transaction. LotDetail rows point to a Lot through their
 * Lot and UsedInLot properties, while Lot itself keeps no list of those rows.
 */
using System;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.CostingDAL.Poco;
using Evrenia.AccountsDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Serializable lets the runtime serialize a Lot's fields. The referenced Item, SKU, Process
    /// and LotType objects must be serializable as well, or serializing the whole graph throws
    /// SerializationException.
    /// </summary>
    [Serializable]
    public class Lot : GB4Transaction
    {

        int id;
        /// <summary>
        /// LotNumber is stored exactly as given. Nothing here builds it from the LotType prefix,
        /// suffix or size, or checks that it is unique.
        /// </summary>
        string lotnumber;
        Item item;
        SKU sku;
        /// <summary>
        /// LotDate and LotExpiryDate have no ordering check, so an expiry earlier than the lot date
        /// is accepted. Both read as DateTime.MinValue until set.
        /// </summary>
        DateTime lotdate;
        DateTime lotexpirydate;
        string remarks;
        Process process;
        LotType lottype;
        /// <summary>
        /// MRPRate and ItemPostedCost are plain doubles that default to 0. Neither is computed from
        /// Item or SKU here.
        /// </summary>
        double mrprate;
        double itempostedcost;

        public virtual int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        public virtual string LotNumber
        {
            set
            {
                lotnumber = value;
            }
            get
            {
                return lotnumber;
            }
        }
        public virtual Item Item
        {
            set
            {
                item = value;
            }
            get
            {
                return item;
            }
        }
        public virtual SKU SKU
        {
            set
            {
                sku = value;
            }
            get
            {
                return sku;
            }
        }
        public virtual DateTime LotDate
        {
            set
            {
                lotdate = value;
            }
            get
            {
                return lotdate;
            }
        }
        public virtual DateTime LotExpiryDate
        {
            set
            {
                lotexpirydate = value;
            }
            get
            {
                return lotexpirydate;
            }
        }
        public virtual string Remarks
        {
            set
            {
                remarks = value;
            }
            get
            {
                return remarks;
            }
        }
        public virtual Process Process
        {
            set
            {
                process = value;
            }
            get
            {
                return process;
            }
        }
        public virtual LotType LotType
        {
            set
            {
                lottype = value;
            }
            get
            {
                return lottype;
            }
        }
        public virtual double MRPRate
        {
            set
            {
                mrprate = value;
            }
            get
            {
                return mrprate;
            }
        }
        public virtual double ItemPostedCost
        {
            set
            {
                itempostedcost = value;
            }
            get
            {
                return itempostedcost;
            }
        }
    }
}
