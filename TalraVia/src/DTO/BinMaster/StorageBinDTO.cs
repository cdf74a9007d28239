/*
 * Holds one report row of stock stored in a bin. It covers the warehouse and its bin with bin type
 * and status, the item, SKU, lot and pack, the store, a quantity with its stock unit, and cost and
 * posted value. It inherits ReportPaginationDTO. Each member is a plain get/set, so nothing is
 * checked or computed. Unlike BinDTO, the warehouse and bin type ids here default to 0, not -1.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.BinMaster
{
    public class StorageBinDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Starts at 0, so an unset warehouse reads 0 here, while BinDTO reads -1 for the same
        /// idea. Code moving values between the two classes must allow for both.
        /// </summary>
        private int warehouseid;

        public int WareHouseId
        {
            get { return warehouseid; }
            set { warehouseid = value; }
        }

        private string warehousecode;

        public string WareHouseCode
        {
            get { return warehousecode; }
            set { warehousecode = value; }
        }

        private string warehousename;

        public string WareHouseName
        {
            get { return warehousename; }
            set { warehousename = value; }
        }

        private int binid;

        public int BinId
        {
            get { return binid; }
            set { binid = value; }
        }

        /// <summary>
        /// The binumber field backs BinNumber. It is the only bin number storage in this class.
        /// </summary>
        private string binumber;

        public string BinNumber
        {
            get { return binumber; }
            set { binumber = value; }
        }

        private int bintypeid;

        public int BinTypeId
        {
            get { return bintypeid; }
            set { bintypeid = value; }
        }

        private string bintypecode;

        public string BinTypeCode
        {
            get { return bintypecode; }
            set { bintypecode = value; }
        }

        private string bintypename;

        public string BinTypeName
        {
            get { return bintypename; }
            set { bintypename = value; }
        }

        /// <summary>
        /// BinStatus is a byte from 0 to 255, and BinStatusName is a separate string. Setting the
        /// byte does not fill in the name.
        /// </summary>
        private byte binstatus;

        public byte BinStatus
        {
            get { return binstatus; }
            set { binstatus = value; }
        }

        private string binstatusname;

        public string BinStatusName
        {
            get { return binstatusname; }
            set { binstatusname = value; }
        }

        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private int skuid;

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skucode;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skuname;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private int lotid;

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotnumber;

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        private int packid;

        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }

        private string packnumber;

        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }

        private int storeid;

        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        private string storecode;

        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        private string storename;

        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }

        /// <summary>
        /// Quantity, Cost and PostedValue are three independent decimals. A row with Quantity 10
        /// and Cost 2.5 keeps whatever PostedValue was assigned, because no multiplication happens
        /// here.
        /// </summary>
        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// StockUomId, UomCode and UomName describe the unit of Quantity. They are kept as an id
        /// plus two strings with no link enforced between them.
        /// </summary>
        private int stockuomid;

        public int StockUomId
        {
            get { return stockuomid; }
            set { stockuomid = value; }
        }

        private string uomcode;

        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;

        public string UomName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        private decimal cost;

        public decimal Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        private decimal postedvalue;

        public decimal PostedValue
        {
            get { return postedvalue; }
            set { postedvalue = value; }
        }
    }
}
