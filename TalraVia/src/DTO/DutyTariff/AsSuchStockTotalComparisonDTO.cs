/*
 * Carries one row of a stock comparison per item, store and unit. Codes and names sit beside two
 * decimal quantities, SystemStock and AsSuchQty, all as plain settable properties on a type
 * derived from ReportPaginationDTO.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.DutyTariff
{
    public class AsSuchStockTotalComparisonDTO : ReportPaginationDTO
    {
        private int itemid;
        private int storeid;
        private int uomid;
        private string itemcategoryname;
        private string itemcode;
        private string itemname;
        private string storecode;
        private string storename;
        private string uomcode;
        /// <summary>
        /// Both quantities default to 0, and no difference is stored. A caller comparing a
        /// SystemStock of 120 with an AsSuchQty of 95 computes the gap of 25 itself.
        /// </summary>
        private decimal systemstock;
        private decimal assuchqty;
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public string ItemCategoryName { get { return itemcategoryname; } set { itemcategoryname = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }
        public string StoreCode { get { return storecode; } set { storecode = value; } }
        public string StoreName { get { return storename; } set { storename = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public decimal SystemStock { get { return systemstock; } set { systemstock = value; } }
        public decimal AsSuchQty { get { return assuchqty; } set { assuchqty = value; } }
    }
}
