/*
 * Holds a wide item price-list entry and inherits from ReportPaginationDTO. It covers item and SKU
 * identity; the category, subcategory, item group, brand and model hierarchy with ids, codes and
 * names; an effective date range; several rate kinds; discount percent and amount; GST table and
 * tariff references; stock and purchase UOM text; stock, batch and tolerance settings; and
 * quantity with rejected quantity. Every property is a bare get/set over its field, so all figures
 * are stored as assigned and none is derived from another. Only the five hierarchy ids are
 * initialized, to -1.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.ItemParty
{
    public class ItemPriceListDTO : ReportPaginationDTO
    {
        /// <summary>
        /// These five hierarchy ids start at -1 rather than the int default of 0. On a new
        /// instance, CategoryId, SubCategoryId, ItemGroupId, ItemBrandId and ModelId read -1, while
        /// ItemId, OuId and the other ids read 0. Keep this in mind when testing whether one of
        /// them has been assigned.
        /// </summary>
        private int categoryid = -1;
        private int subcategoryid = -1;
        private int itemgroupid = -1;
        private int itembrandid = -1;
        private int modelid = -1;

        private int itemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Both dates read DateTime.MinValue until set. The class does not check that the from date
        /// precedes the to date.
        /// </summary>
        private DateTime effectivefromdate;
        private DateTime effectivetodate;
        /// <summary>
        /// Each rate is a separate decimal and NetRate is never computed from the others.
        /// DiscountPercent and DiscountAmount are not kept consistent either: setting
        /// DiscountPercent to 10 with a Rate of 200 leaves DiscountAmount at its previous value,
        /// which is 0 on a new instance, not 20.
        /// </summary>
        private decimal mrprate;
        private decimal itemcost;
        private decimal basicpurchaserate;
        private decimal basicsalesrate;
        private decimal basictransferrate;
        private decimal netrate;
        private string remarks;
        private int pricelisttypeid;
        private string pricelisttypecode;
        private string pricelisttypename;
        /// <summary>
        /// VersionSlNo is a plain int with no increment logic here. It reads 0 until a caller sets
        /// it.
        /// </summary>
        private int versionslno;
        private int ouid;
        private string organizationunitcode;
        private string organizationunitname;
        private decimal discountpercent;
        private decimal discountamount;
        /// <summary>
        /// Each GST id sits beside its own code and name strings, and nothing links them. A caller
        /// that changes GSTTariffId or GSTTableId must update the matching code and name as well.
        /// </summary>
        private int gsttableid;
        private int gsttariffid;
        private int dutytraiffid;
        private string gsttariffcode;
        private string gsttariffname;
        private string gsttablecode;
        private string gsttablename;
        private decimal rate;
        /// <summary>
        /// Both UOM values are held as text rather than ids, so any string is accepted, including
        /// null.
        /// </summary>
        private string stockuom;
        private string purchaseuom;
        private string morb;
        private string skucode;
        private string skuname;
        private string categorycode;
        private string categoryname;
        private string subcategorycode;
        private string subcategoryname;
        private string itemgroupcode;
        private string itemgroupname;
        private string itembrandcode;
        private string itembrandname;
        private string modelcode;
        private string modelname;
        private string materialaccountname;
        /// <summary>
        /// These settings are free strings with no restricted set of values, so the class accepts
        /// any text for them.
        /// </summary>
        private string stockposting;
        private string batchstock;
        private string uniquebatch;
        /// <summary>
        /// The tolerance type and value are stored independently; the class never interprets
        /// TolleranceValue according to TolleranceType.
        /// </summary>
        private string tollerancetype;
        private decimal tollerancevalue;
        private string dutytablename;
        private string solvofen;
        /// <summary>
        /// RejectedQuantity is neither subtracted from nor checked against Quantity. A rejected
        /// amount larger than Quantity, or a negative one, is stored as given.
        /// </summary>
        private decimal quantity;
        private decimal rejectedquantity;

        /// <summary>
        /// Rate is one more independent figure beside the MRP, basic and net rates; no property
        /// here reads it to produce another value.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public decimal DiscountPercent
        {
            get { return discountpercent; }
            set { discountpercent = value; }
        }
        public decimal DiscountAmount
        {
            get { return discountamount; }
            set { discountamount = value; }
        }
        public int GSTTableId
        {
            get { return gsttableid; }
            set { gsttableid = value; }
        }
        public int GSTTariffId
        {
            get { return gsttariffid; }
            set { gsttariffid = value; }
        }
        public int DutyTraiffId
        {
            get { return dutytraiffid; }
            set { dutytraiffid = value; }
        }
        public string GSTTariffCode
        {
            get { return gsttariffcode; }
            set { gsttariffcode = value; }
        }
        public string GSTTariffName
        {
            get { return gsttariffname; }
            set { gsttariffname = value; }
        }
        public string GSTTableCode
        {
            get { return gsttablecode; }
            set { gsttablecode = value; }
        }
        public string GSTTableName
        {
            get { return gsttablename; }
            set { gsttablename = value; }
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
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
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
        public decimal MRPRate
        {
            get { return mrprate; }
            set { mrprate = value; }
        }
        /// <summary>
        /// Itemcost is held apart from the sales and purchase rates, so no margin is computed from
        /// it in this class.
        /// </summary>
        public decimal Itemcost
        {
            get { return itemcost; }
            set { itemcost = value; }
        }
        public decimal BasicPurchaseRate
        {
            get { return basicpurchaserate; }
            set { basicpurchaserate = value; }
        }
        public decimal BasicSalesRate
        {
            get { return basicsalesrate; }
            set { basicsalesrate = value; }
        }
        public decimal BasicTransferRate
        {
            get { return basictransferrate; }
            set { basictransferrate = value; }
        }
        public decimal NetRate
        {
            get { return netrate; }
            set { netrate = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public int PriceListTypeId
        {
            get { return pricelisttypeid; }
            set { pricelisttypeid = value; }
        }
        public string PriceListTypeCode
        {
            get { return pricelisttypecode; }
            set { pricelisttypecode = value; }
        }
        public string PriceListTypeName
        {
            get { return pricelisttypename; }
            set { pricelisttypename = value; }
        }
        public int VersionSlNo
        {
            get { return versionslno; }
            set { versionslno = value; }
        }
        public int OuId
        {
            get { return ouid; }
            set { ouid = value; }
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
        /// <summary>
        /// The getter returns -1 until a value is assigned, because of the field initializer above.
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
        public int ItemBrandId
        {
            get { return itembrandid; }
            set { itembrandid = value; }
        }
        public string ItemBrandCode
        {
            get { return itembrandcode; }
            set { itembrandcode = value; }
        }
        public string ItemBrandName
        {
            get { return itembrandname; }
            set { itembrandname = value; }
        }
        /// <summary>
        /// Like CategoryId, ModelId reads -1 on an untouched instance.
        /// </summary>
        public int ModelId
        {
            get { return modelid; }
            set { modelid = value; }
        }
        public string ModelCode
        {
            get { return modelcode; }
            set { modelcode = value; }
        }
        public string ModelName
        {
            get { return modelname; }
            set { modelname = value; }
        }
        public string MaterialAccountName
        {
            get { return materialaccountname; }
            set { materialaccountname = value; }
        }
        public string StockUOM
        {
            get { return stockuom; }
            set { stockuom = value; }
        }
        public string PurchaseUOM
        {
            get { return purchaseuom; }
            set { purchaseuom = value; }
        }
        public string MORB
        {
            get { return morb; }
            set { morb = value; }
        }
        public string StockPosting
        {
            get { return stockposting; }
            set { stockposting = value; }
        }
        public string BatchStock
        {
            get { return batchstock; }
            set { batchstock = value; }
        }
        public string UniqueBatch
        {
            get { return uniquebatch; }
            set { uniquebatch = value; }
        }
        public string TolleranceType
        {
            get { return tollerancetype; }
            set { tollerancetype = value; }
        }
        public decimal TolleranceValue
        {
            get { return tollerancevalue; }
            set { tollerancevalue = value; }
        }
        public string DutyTableName
        {
            get { return dutytablename; }
            set { dutytablename = value; }
        }
        public string SOLVOFEN
        {
            get { return solvofen; }
            set { solvofen = value; }
        }
        /// <summary>
        /// Quantity defaults to 0, and a negative value is accepted without complaint.
        /// </summary>
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }
    }
}
