/*
 * Holds one row that sets a store's recorded stock for an item and SKU beside a system lot (LotId,
 * LotNumber, LotQuantity) and a physical lot (PhysicalLotId, PhysicalLotNumber, PhysicalQty), plus
 * a MisMatch text. Each property is a plain get/set over its own private field, with no checks and
 * no computation. The class derives from ReportPaginationDTO.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class LotWisePhysicalVsActualDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Backing fields keep their type defaults until assigned: 0 for the int and decimal fields
        /// and null for the strings. Because of this, an unset id reads the same as an id of 0.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int storeid;
        private string storecode;
        private string storename;
        private decimal stockquantity;
        private int lotid;
        private int physicallotid;
        private string lotnumber;
        private string physicallotnumber;
        private decimal physicalqty;
        private decimal lotquantity;
        /// <summary>
        /// MisMatch is free text. Nothing here derives it from the quantities, so it stays null
        /// unless a caller assigns it.
        /// </summary>
        private string mismatch;
        public string MisMatch
        {
            get { return this.mismatch; }
            set { this.mismatch = value; }
        }
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }

        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }

        public string SKUCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SKUName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        public int StoreId
        {
            get { return this.storeid; }
            set { this.storeid = value; }
        }

        public string StoreCode
        {
            get { return this.storecode; }
            set { this.storecode = value; }
        }

        public string StoreName
        {
            get { return this.storename; }
            set { this.storename = value; }
        }

        public decimal StockQuantity
        {
            get { return this.stockquantity; }
            set { this.stockquantity = value; }
        }

        public int LotId
        {
            get { return this.lotid; }
            set { this.lotid = value; }
        }

        /// <summary>
        /// PhysicalLotId is stored apart from LotId. Nothing links or compares the two ids.
        /// </summary>
        public int PhysicalLotId
        {
            get { return this.physicallotid; }
            set { this.physicallotid = value; }
        }

        public string LotNumber
        {
            get { return this.lotnumber; }
            set { this.lotnumber = value; }
        }

        public string PhysicalLotNumber
        {
            get { return this.physicallotnumber; }
            set { this.physicallotnumber = value; }
        }

        public decimal LotQuantity
        {
            get { return this.lotquantity; }
            set { this.lotquantity = value; }
        }

        /// <summary>
        /// PhysicalQty and LotQuantity are independent. For example, setting PhysicalQty to 8 and
        /// LotQuantity to 10 leaves StockQuantity at 0 and MisMatch at null until each is set on
        /// its own.
        /// </summary>
        public decimal PhysicalQty
        {
            get { return this.physicalqty; }
            set { this.physicalqty = value; }
        }
    }
}
