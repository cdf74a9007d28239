/*
 * Holds one row of a cycle stock report: an item's stock record in a store, with its SKU, unit of
 * measure, bin and cycle class. It derives from ReportPaginationDTO, so each row also carries that
 * base type's members. Each property reads and writes its own private field with no checks, so any
 * value is stored as given, including null strings.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Item
{
    public class CycleStockReportDTO : ReportPaginationDTO
    {
        private int itemstockid;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int storeid;
        private string storecode;
        private string storename;
        private int skuid;
        private string skuname;
        /// <summary>
        /// This is a string, unlike the byte IsCritical of ItemStockForItemDTO, so copying between
        /// the two types needs an explicit conversion.
        /// </summary>
        private string itemstockiscritical;
        private decimal itemstockstockonhand;
        private decimal itemstockrol;
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// No field here has an initializer, so unset ints such as this one and the id fields read
        /// 0, the C# default.
        /// </summary>
        private int colorenabled;
        private int status;
        private string itemstockbinnumber;
        private int cycleclassid;
        private string cycleclass;
        private string cycleclassdescription;
        private int noofitem;
        /// <summary>
        /// PhysicalStock is a string, while ItemStockStockOnHand and ItemStockRol are decimal, so
        /// comparing them needs parsing first; an unset value reads null.
        /// </summary>
        private string physicalstock;

        public int NoofItem { get => noofitem; set => noofitem = value; }
        public string PhysicalStock { get => physicalstock; set => physicalstock = value; }
        public int ItemStockId { get => itemstockid; set => itemstockid = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUName { get => skuname; set => skuname = value; }
       
        public int StoreId { get => storeid; set => storeid = value; }
        public string StoreCode { get => storecode; set => storecode = value; }
        public string StoreName { get => storename; set => storename = value; }
        public string ItemStockIsCritical { get => itemstockiscritical; set => itemstockiscritical = value; }
        public decimal ItemStockStockOnHand { get => itemstockstockonhand; set => itemstockstockonhand = value; }
        public decimal ItemStockRol { get => itemstockrol; set => itemstockrol = value; }
        public int UOMId { get => uomid; set => uomid = value; }
        public string UOMCode { get => uomcode; set => uomcode = value; }
        public string UOMName { get => uomname; set => uomname = value; }
        public int ColorEnabled { get => colorenabled; set => colorenabled = value; }
        public int Status { get => status; set => status = value; }
        public string ItemStockBinNumber { get => itemstockbinnumber; set => itemstockbinnumber = value; }
        public int CycleClassId { get => cycleclassid; set => cycleclassid = value; }
        public string CycleClass { get => cycleclass; set => cycleclass = value; }
        public string CycleClassDescription { get => cycleclassdescription; set => cycleclassdescription = value; }
    }
}
