/*
 * Holds stock settings for one item in one store and inherits from ReportPaginationDTO. It covers
 * store, item and UOM ids, codes and names; an ItemStockRol value and a bin number; the category,
 * subcategory and item group hierarchy; and the organization unit id, code and name. All
 * properties are plain get/set pairs inside one region, and nothing is computed or validated. Only
 * the three hierarchy ids have initializers.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemStock
{
   public class ItemStockReportDTO:ReportPaginationDTO
    {
        /// <summary>
        /// These three ids start at -1 rather than 0, so a new instance reads CategoryId -1 while
        /// StoreId and ItemId read 0. Keep this in mind when testing whether a hierarchy value was
        /// assigned.
        /// </summary>
        private int categoryid = -1;
        private int subcategoryid = -1;
        private int itemgroupid = -1;
		/// <summary>
		/// storeid has no initializer, so StoreId reads 0 until set.
		/// </summary>
		private int storeid;
        private string storecode;
        private string storename;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// ItemStockRol is a double, so fractional values are kept as binary approximations.
        /// Negative values are not rejected.
        /// </summary>
        private double itemstockrol;
        /// <summary>
        /// The bin number is free text; any string, including null, is accepted.
        /// </summary>
        private string itemstockbinnumber;
        private string categorycode;
        private string categoryname;
        private string subcategorycode;
        private string subcategoryname;
        private string itemgroupcode;
        private string itemgroupname;
        
        /// <summary>
        /// This class exposes its organization unit id as OrganizationUnitId, while
        /// DiscountPriceListDTO and ItemPriceListDTO expose an OuId. Copying values between them
        /// therefore needs an explicit mapping.
        /// </summary>
        private int organizationunitid;
        private string organizationunitcode;
        private string organizationunitname;



        #region Property
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
		public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public double ItemStockRol
        {
            get { return itemstockrol; }
            set { itemstockrol = value; }
        }
        public string ItemStockBinNumber
        {
            get { return itemstockbinnumber; }
            set { itemstockbinnumber = value; }
        }
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// Returns -1 until a value is assigned, because of the categoryid initializer.
        /// </summary>
        public int CategoryId
        {
            get { return categoryid; }
            set { categoryid = value; }
        }
        public string CategoryCode
        {
            get { return categorycode; }
            set { categorycode = value; }
        }
        public string CategoryName
        {
            get { return categoryname; }
            set { categoryname = value; }
        }
        public int SubCategoryId
        {
            get { return subcategoryid; }
            set { subcategoryid = value; }
        }
        public string SubCategoryCode
        {
            get { return subcategorycode; }
            set { subcategorycode = value; }
        }
        public string SubCategoryName
        {
            get { return subcategoryname; }
            set { subcategoryname = value; }
        }
        /// <summary>
        /// ItemGroupId likewise reads -1 on an untouched instance.
        /// </summary>
        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }
        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }
        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }
        public int OrganizationUnitId
        {
            get { return organizationunitid; }
            set { organizationunitid = value; }
        }
        public string OrganizationUnitCode
        {
            get { return organizationunitcode; }
            set { organizationunitcode = value; }
        }
        public string OrganizationUnitName
        {
            get { return organizationunitname; }
            set { organizationunitname = value; }
        }
        #endregion
    }
}
