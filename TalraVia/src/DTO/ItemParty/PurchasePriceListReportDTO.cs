/*
 * Holds a purchase price entry for a party and an item and inherits from ReportPaginationDTO. It
 * covers party and item ids, codes and names; a rate with its currency code; an effective date
 * range; the party tax type code and name; four duty amounts; the organization unit id; item
 * category, subcategory, brand, model and group ids; and a version number. Every property is a
 * plain get/set, so no duty is applied to Rate here and no value is validated.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    public class PurchasePriceListReportDTO : ReportPaginationDTO
    {
        private int partyid;
        private string partycode;
        private string partyname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private decimal rate;
        private string currencycode;
        /// <summary>
        /// Both dates read DateTime.MinValue until assigned, and nothing checks that the from date
        /// precedes the to date.
        /// </summary>
        private DateTime effectivefromdate;
        private DateTime effectivetodate;
        private string partytaxtypecode;
        private string partytaxtypename;
        /// <summary>
        /// BED, CVD, BCD and ADUTY are independent decimals. The class never adds them to Rate or
        /// to each other, so a caller that needs a total must sum them itself.
        /// </summary>
        private decimal bed;
        private decimal cvd;
        private decimal bcd;
        private decimal aduty;
        private int ouid;
        /// <summary>
        /// Unlike the hierarchy ids in ItemPriceListDTO and ItemStockReportDTO, these have no
        /// initializer. An untouched ItemCategoryId therefore reads 0, not -1.
        /// </summary>
        private int itemcategoryid;
        private int itemsubcategoryid;
        private int itembrandid;
        private int modelid;
        private int itemgroupid;
        /// <summary>
        /// Version is a double, so it is stored as a binary floating-point value. Comparing
        /// versions with == after arithmetic can fail; for example, 0.1 + 0.2 == 0.3 is false.
        /// </summary>
        private double version;

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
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
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        public DateTime EffectiveFromDate
        {
            get { return effectivefromdate; }
            set { effectivefromdate = value; }
        }
        public DateTime EffectiveToDate
        {
            get { return effectivetodate; }
            set { effectivetodate = value; }
        }
        public string PartyTaxTypeCode
        {
            get { return partytaxtypecode; }
            set { partytaxtypecode = value; }
        }
        public string PartyTaxTypeName
        {
            get { return partytaxtypename; }
            set { partytaxtypename = value; }
        }
        public decimal BED
        {
            get { return bed; }
            set { bed = value; }
        }
        public decimal CVD
        {
            get { return cvd; }
            set { cvd = value; }
        }
        public decimal BCD
        {
            get { return bcd; }
            set { bcd = value; }
        }
        public decimal ADUTY
        {
            get { return aduty; }
            set { aduty = value; }
        }
        public int OuId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }
        public int ItemSubCategoryId
        {
            get { return itemsubcategoryid; }
            set { itemsubcategoryid = value; }
        }
        public int ItemBrandId
        {
            get { return itembrandid; }
            set { itembrandid = value; }
        }
        public int ModelId
        {
            get { return modelid; }
            set { modelid = value; }
        }
        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }
        public double Version
        {
            get { return version; }
            set { version = value; }
        }
    }
}
