/*
 * Holds discount percentages keyed by an organization unit, a price category and a party price
 * category. DiscountPriceDTO is the full record: ids and names, a decimal percentage, a base
 * client id, source type, sort order, status, version and audit data. DiscountPriceFilterDTO keeps
 * only the two categories, the record id, the percentage and the version. It leaves out the
 * organization unit, base client, source type and audit fields. Both are plain field-backed
 * classes with no validation.
 */
using System;

namespace TalraVia.DTO.DiscountPrice
{
    public class DiscountPriceDTO
    {

        int discountpriceid;
        int organizationunitid;
        string organizationunitname;
        int pricecategoryid;
        string pricecategoryname;
        int partypricecategoryid;
        string partypricecategoryname;
        /// <summary>
        /// A decimal holds base-ten fractions such as 12.35 exactly, where a double would only
        /// approximate them. The value is stored as given, with no check that it lies between 0 and
        /// 100.
        /// </summary>
        decimal discountpricediscountpercentage;
        int discountpricecreatedbyid;
        DateTime discountpricecreatedon;
        int discountpricemodifiedbyid;
        DateTime discountpricemodifiedon;
        /// <summary>
        /// The base client is carried as an id only, with no matching code or name field.
        /// </summary>
        int discountpricebaseclinetid;
        Int16 discountpricesortorder;
        byte discountpricestatus;
        Int16 discountpriceversion;
         byte discountpricesourcetype;

         public int DiscountPriceId { get { return discountpriceid; } set { discountpriceid = value; } }
        public int OrganizationUnitId { get { return organizationunitid; } set { organizationunitid = value; } }
        public string OrganizationUnitName { get { return organizationunitname; } set { organizationunitname = value; } }
        public int PriceCategoryId { get { return pricecategoryid; } set { pricecategoryid = value; } }
        public string PriceCategoryName { get { return pricecategoryname; } set { pricecategoryname = value; } }
        public int PartyPriceCategoryId { get { return partypricecategoryid; } set { partypricecategoryid = value; } }
        public string PartyPriceCategoryName { get { return partypricecategoryname; } set { partypricecategoryname = value; } }
        public decimal DiscountPriceDiscountPercentage { get { return discountpricediscountpercentage; } set { discountpricediscountpercentage = value; } }
        public int DiscountPriceCreatedById { get { return discountpricecreatedbyid; } set { discountpricecreatedbyid = value; } }
        public DateTime DiscountPriceCreatedOn { get { return discountpricecreatedon; } set { discountpricecreatedon = value; } }
        public int DiscountPriceModifiedById { get { return discountpricemodifiedbyid; } set { discountpricemodifiedbyid = value; } }
        public DateTime DiscountPriceModifiedOn { get { return discountpricemodifiedon; } set { discountpricemodifiedon = value; } }
        public int DiscountPriceBaseClinetId { get { return discountpricebaseclinetid; } set { discountpricebaseclinetid = value; } }
        public Int16 DiscountPriceSortOrder { get { return discountpricesortorder; } set { discountpricesortorder = value; } }
        public byte DiscountPriceStatus { get { return discountpricestatus; } set { discountpricestatus = value; } }
        public Int16 DiscountPriceVersion { get { return discountpriceversion; } set { discountpriceversion = value; } }
        public byte DiscountPriceSourceType { get { return discountpricesourcetype; } set { discountpricesourcetype = value; } }

    }

    /// <summary>
    /// Every property here has a counterpart of the same name and type on DiscountPriceDTO, so
    /// values can be copied across one to one.
    /// </summary>
    public class DiscountPriceFilterDTO
    {
        int pricecategoryid;
        string pricecategoryname;
        int partypricecategoryid;
        int discountpriceid;
        string partypricecategoryname;
        /// <summary>
        /// This uses the same decimal type as the full record, so copying the percentage between
        /// the two involves no rounding.
        /// </summary>
        decimal discountpricediscountpercentage;
        Int16 discountpriceversion;
         public int PriceCategoryId { get { return pricecategoryid; } set { pricecategoryid = value; } }
         public int DiscountPriceId { get { return discountpriceid; } set { discountpriceid = value; } }
         public string PriceCategoryName { get { return pricecategoryname; } set { pricecategoryname = value; } }
         public int PartyPriceCategoryId { get { return partypricecategoryid; } set { partypricecategoryid = value; } }
         public string PartyPriceCategoryName { get { return partypricecategoryname; } set { partypricecategoryname = value; } }
         public decimal DiscountPriceDiscountPercentage { get { return discountpricediscountpercentage; } set { discountpricediscountpercentage = value; } }
         public Int16 DiscountPriceVersion { get { return discountpriceversion; } set { discountpriceversion = value; } }
    }

}
