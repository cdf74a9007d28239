/*
 * Holds one row of a stock ledger summary report and exposes every value through a plain get/set
 * property, with no logic in any accessor. Each row describes an item, its SKU, category,
 * subcategory, group, brand, model and store, then opening, inward, outward and closing figures in
 * quantity and value, plus a second value set with the GC suffix. Total* fields sit on the same
 * object as the per-row figures, so the same type can carry either a detail row or a grand-total
 * row. Paging state comes from ReportPaginationDTO, which it extends.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerAbstractReportDTO: ReportPaginationDTO
    {
        /// <summary>
        /// Only id gets an explicit start value of -1. Every other int here starts at 0, so code
        /// that tests whether Id was ever assigned must compare against -1, not 0.
        /// </summary>
        int id = -1;
        string code;
        string name;
        int itemid;
        string itemcode;
        string itemname;
        string itemdescription;
        int skuid;
        string skucode;
        string skuname;
        int itemcategoryid;
        string itemcategorycode;
        string itemcategoryname;
        int itemsubcategoryid;
        string itemsubcategorycode;
        string itemsubcategoryname;
        int itemgroupid;
        string itemgroupcode;
        string itemgroupname;
        int itembrandid;
        string itembrandcode;
        string itembrandname;
        int itemmodelid;
        string itemmodelcode;
        string itemmodelname;
        int storeid;
        string storecode;
        string storename;
        /// <summary>
        /// The opening, inward, outward and closing fields are stored separately. Nothing in this
        /// class works one out from the others.
        /// </summary>
        decimal openingstock;
        decimal openingvalue;
        decimal inwardquantity;
        decimal inwardpostedvalue;
        decimal outwardquantity;
        decimal outwardpostedvalue;
        decimal closingstock;
        decimal closingvalue;
        string uom;
        int type;
        /// <summary>
        /// Kept as a byte rather than a bool, so any value from 0 to 255 can be stored; the class
        /// does no range check.
        /// </summary>
        byte skuapplicable;
        string pgcode;
        string pgname;
        /// <summary>
        /// The totals live on every instance but are never summed here. A caller that builds a
        /// report must fill them itself, for example on one summary row.
        /// </summary>
        decimal totalopeningvalue;
        decimal totalinwardpostedvalue;
        decimal totaloutwardpostedvalue;
        decimal totalclosingvalue;
        decimal totalopeningstock;
        decimal totalinwardquantity;
        decimal totaloutwardquantity;
        decimal totalclosingstock;
        decimal processcost;
        decimal materialcost;
        decimal chargescost;
        decimal revenue;
        /// <summary>
        /// The GC values are stored next to the plain values and are not converted from them. A row
        /// with OpeningValue 500 keeps OpeningValueGC at 0 until it is set.
        /// </summary>
        decimal openingvaluegc;
        decimal inwardpostedvaluegc;
        decimal outwardpostedvaluegc;
        decimal closingvaluegc;
        string ewvendorcode;
        string ewvendorname;
        string makeorbuy;


        /// <summary>
        /// binnumber and label start as empty strings, while the other string fields start as null.
        /// Reading Label or BinNumber on a new instance therefore gives an empty string, but
        /// ItemCode gives null.
        /// </summary>
        string binnumber = "";
        string label = "";
        public string MakeOrBuy
        {
            get { return makeorbuy; }
            set { makeorbuy = value; }
        }
        /// <summary>
        /// TotalOpeningStock is separate from OpeningStock. Setting one never changes the other.
        /// </summary>
        public decimal TotalOpeningStock
        {
            get { return totalopeningstock; }
            set { totalopeningstock = value; }
        }
        public decimal TotalInwardQuantity
        {
            get { return totalinwardquantity; }
            set { totalinwardquantity = value; }
        }
        public decimal TotalOutwardQuantity
        {
            get { return totaloutwardquantity; }
            set { totaloutwardquantity = value; }
        }
        public decimal TotalClosingStock
        {
            get { return totalclosingstock; }
            set { totalclosingstock = value; }
        }
        public decimal MaterialCost
        {
            get { return materialcost; }
            set { materialcost = value; }
        }
        public decimal ProcessCost
        {
            get { return processcost; }
            set { processcost = value; }
        }
        public decimal ChargesCost
        {
            get { return chargescost; }
            set { chargescost = value; }
        }
        public decimal Revenue
        {
            get { return revenue; }
            set { revenue = value; }
        }
        public string PGCode
        {
            get { return pgcode; }
            set { pgcode = value; }
        }

        public string PGName
        {
            get { return pgname; }
            set { pgname = value; }
        }
        /// <summary>
        /// Returns -1 on a new instance until a value is assigned, because of the field's start
        /// value.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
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
        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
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
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }
        public int ItemSubCategoryId
        {
            get { return itemsubcategoryid; }
            set { itemsubcategoryid = value; }
        }
        public string ItemSubCategoryCode
        {
            get { return itemsubcategorycode; }
            set { itemsubcategorycode = value; }
        }
        public string ItemSubCategoryName
        {
            get { return itemsubcategoryname; }
            set { itemsubcategoryname = value; }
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
        public int ItemModelId
        {
            get { return itemmodelid; }
            set { itemmodelid = value; }
        }
        public string ItemModelCode
        {
            get { return itemmodelcode; }
            set { itemmodelcode = value; }
        }
        public string ItemModelName
        {
            get { return itemmodelname; }
            set { itemmodelname = value; }
        }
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
        /// <summary>
        /// OpeningStock, InwardQuantity, OutwardQuantity and ClosingStock are not tied together.
        /// With opening 100, inward 30 and outward 20, ClosingStock stays 0 until a caller assigns
        /// 110.
        /// </summary>
        public decimal OpeningStock
        {
            get { return openingstock; }
            set { openingstock = value; }
        }
        public decimal OpeningValue
        {
            get { return openingvalue; }
            set { openingvalue = value; }
        }
        /// <summary>
        /// OpeningValueGC is an independent field. The class applies no rate to OpeningValue to
        /// produce it.
        /// </summary>
        public decimal OpeningValueGC
        {
            get { return openingvaluegc; }
            set { openingvaluegc = value; }
        }
        public decimal InwardQuantity
        {
            get { return inwardquantity; }
            set { inwardquantity = value; }
        }
        public decimal InwardPostedValue
        {
            get { return inwardpostedvalue; }
            set { inwardpostedvalue = value; }
        }
        public decimal InwardPostedValueGC
        {
            get { return inwardpostedvaluegc; }
            set { inwardpostedvaluegc = value; }
        }
        public decimal OutwardQuantity
        {
            get { return outwardquantity; }
            set { outwardquantity = value; }
        }
        public decimal OutwardPostedValue
        {
            get { return outwardpostedvalue; }
            set { outwardpostedvalue = value; }
        }
        public decimal OutwardPostedValueGC
        {
            get { return outwardpostedvaluegc; }
            set { outwardpostedvaluegc = value; }
        }
        /// <summary>
        /// Returns only what was last assigned. It is not recalculated when the opening, inward or
        /// outward quantities change.
        /// </summary>
        public decimal ClosingStock
        {
            get { return closingstock; }
            set { closingstock = value; }
        }
        public decimal ClosingValue
        {
            get { return closingvalue; }
            set { closingvalue = value; }
        }
        public decimal ClosingValueGC
        {
            get { return closingvaluegc; }
            set { closingvaluegc = value; }
        }
        public string UOM
        {
            get { return uom; }
            set { uom = value; }
        }
        public int Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Returns the raw byte last stored, or 0 on a new instance.
        /// </summary>
        public byte SKUApplicable
        {
            get { return skuapplicable; }
            set { skuapplicable = value; }
        }
        public string EWVendorCode
        {
            get { return ewvendorcode; }
            set { ewvendorcode = value; }
        }
        public string EWVendorName
        {
            get { return ewvendorname; }
            set { ewvendorname = value; }

        }
        /// <summary>
        /// The value totals follow the same rule as the quantity totals. Each is a plain stored
        /// number, 0 until assigned.
        /// </summary>
        public decimal TotalOpeningValue
        {
            get { return totalopeningvalue; }
            set { totalopeningvalue = value; }
        }
        public decimal TotalInwardPostedValue
        {
            get { return totalinwardpostedvalue; }
            set { totalinwardpostedvalue = value; }
        }
        public decimal TotalOutwardPostedValue
        {
            get { return totaloutwardpostedvalue; }
            set { totaloutwardpostedvalue = value; }
        }
        public decimal TotalClosingValue
        {
            get { return totalclosingvalue; }
            set { totalclosingvalue = value; }
        }
        /// <summary>
        /// A long, so record counts above int.MaxValue fit. It starts at 0 and is not tied to the
        /// number of rows held anywhere.
        /// </summary>
        long numberofreocrds;
        public long NumberOfReocrds
        {
            get { return numberofreocrds; }
            set { numberofreocrds = value; }
        }

        /// <summary>
        /// Returns an empty string rather than null on a new instance.
        /// </summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// Like Label, this starts as an empty string instead of null.
        /// </summary>
        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

    }
}
