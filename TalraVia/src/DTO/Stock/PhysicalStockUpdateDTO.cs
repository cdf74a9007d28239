/*
 * Carries one physical stock entry for an item, SKU, store, lot and pack. The entry holds a
 * quantity, unit of measure id, remarks, a stock date and a bin number. Unlike the report DTOs
 * here, it does not derive from ReportPaginationDTO, and every property is a plain get/set with no
 * checks.
 */
using System;

namespace TalraVia.DTO.Stock
{
    public class PhysicalStockUpdateDTO
    {
        private int itemid;
        private int skuid;
        private int storeid;
        private int lotid;
        private int packid;
        /// <summary>
        /// Quantity is a double, not a decimal, so a value such as 0.1 is held as the nearest
        /// binary fraction. Converting it to decimal can give a slightly different figure.
        /// </summary>
        private double quantity;
        private int uomid;
        private string remarks;
        /// <summary>
        /// stockon defaults to DateTime.MinValue when not set, because DateTime cannot be null.
        /// </summary>
        private DateTime stockon;
        private string binnumber;
        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public int SkuId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }

        public int StoreId
        {
            get { return this.storeid; }
            set { this.storeid = value; }
        }

        public int LotId
        {
            get { return this.lotid; }
            set { this.lotid = value; }
        }

        /// <summary>
        /// PackId, like LotId, is 0 when unset. Nothing here tells that apart from an explicit 0.
        /// </summary>
        public int PackId
        {
            get { return this.packid; }
            set { this.packid = value; }
        }

        public double Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }

        public int UomId
        {
            get { return this.uomid; }
            set { this.uomid = value; }
        }

        public string Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }

        public DateTime StockOn
        {
            get { return this.stockon; }
            set { this.stockon = value; }
        }

        /// <summary>
        /// BinNumber is free text and stays null unless assigned.
        /// </summary>
        public string BinNumber
        {
            get { return this.binnumber; }
            set { this.binnumber = value; }
        }
    }
}
