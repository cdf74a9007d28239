/*
 * Holds one stock record of an item in a store: store and item ids with codes and names, a
 * critical flag, stock on hand, ROL, unit of measure, SKU, bin, cycle class and the time of the
 * last change. System is imported for the DateTime of ModifiedOn. Each property wraps its own
 * field without checks.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class ItemStockForItemDTO
    {
        private int itemstockid;
        private int storeid;
        private string storecode;
        private string storename;
        private int itemid;
        private string itemcode;
        private string itemname;
       
        /// <summary>
        /// IsCritical is a byte here, whereas CycleStockReportDTO holds ItemStockIsCritical as a
        /// string.
        /// </summary>
        private byte iscritical;
        /// <summary>
        /// StockOnHand and ROL are decimals, and no setter stops them from taking negative values.
        /// </summary>
        private decimal stockonhand;
        private decimal rol;
        private int uomid;
        private string uomcode;
        private string uomname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// ItemStockBinNumber is a separate string from BinId and BinNumber below, and nothing here
        /// keeps the two bin numbers equal.
        /// </summary>
        private string itemstockbinnumber;
        private int cycleclassid;
        private string cycleclass;
        private string cycleclassdescription;
        /// <summary>
        /// ModifiedOn is a DateTime, which is a value type, so an unset record holds
        /// default(DateTime) rather than null.
        /// </summary>
        private DateTime modifiedon;
        private int binid;
        private string binnumber;

        public int ItemStockId { get => itemstockid; set => itemstockid = value; }
        public int StoreId { get => storeid; set => storeid = value; }
        public string StoreCode { get => storecode; set => storecode = value; }
        public string StoreName { get => storename; set => storename = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public byte IsCritical { get => iscritical; set => iscritical = value; }
        public decimal StockOnHand { get => stockonhand; set => stockonhand = value; }
        public decimal ROL { get => rol; set => rol = value; }
        public int UOMId { get => uomid; set => uomid = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public string UOMName { get => uomname; set => uomname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public string ItemStockBinNumber { get => itemstockbinnumber; set => itemstockbinnumber = value; }
        public int CycleClassId { get => cycleclassid; set => cycleclassid = value; }
        public string CycleClass { get => cycleclass; set => cycleclass = value; }
        public string CycleClassDescription { get => cycleclassdescription; set => cycleclassdescription = value; }
        public DateTime ModifiedOn { get => modifiedon; set => modifiedon = value; }
        public int BinId { get => binid; set => binid = value; }
        public string BinNumber { get => binnumber; set => binnumber = value; }
    }
}
