/*
 * Holds one row that pairs a physical stock quantity with a system stock quantity and a difference
 * for an item, SKU, lot and pack. The SKU, lot and pack appear by code or number only. Every
 * property is a plain get/set, and the class derives from ReportPaginationDTO.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class PhysicalStockWithLotAndPackDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Only itemid is an id. The SKU, lot and pack are kept as strings, so this row has no
        /// numeric key for them.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string lotnumber;
        private string packnumber;
        private decimal physicalstockquantity;
        private decimal systemstockquantity;
        /// <summary>
        /// DifferenceQty is stored, not computed. With PhysicalStockQuantity 12 and
        /// SystemStockQuantity 15, it reads 0 rather than -3 or 3 until a caller sets it, and the
        /// class fixes no sign convention.
        /// </summary>
        private decimal differenceqty;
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

        public string LotNumber
        {
            get { return this.lotnumber; }
            set { this.lotnumber = value; }
        }

        public string PackNumber
        {
            get { return this.packnumber; }
            set { this.packnumber = value; }
        }

        /// <summary>
        /// Setting this quantity leaves SystemStockQuantity and DifferenceQty unchanged.
        /// </summary>
        public decimal PhysicalStockQuantity
        {
            get { return this.physicalstockquantity; }
            set { this.physicalstockquantity = value; }
        }

        public decimal SystemStockQuantity
        {
            get { return this.systemstockquantity; }
            set { this.systemstockquantity = value; }
        }

        public decimal DifferenceQty
        {
            get { return this.differenceqty; }
            set { this.differenceqty = value; }
        }
    }
}
