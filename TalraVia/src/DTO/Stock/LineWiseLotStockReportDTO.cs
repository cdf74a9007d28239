/*
 * Holds one row of a lot-level stock report that extends ReportPaginationDTO: item, SKU, category,
 * unit, store and lot identity, stock split into good, rejected, rework and other quantities, lot
 * dates and age, cost figures and six fixed age buckets. Each property reads and writes its own
 * private field with no computation or validation, so values such as Age and the bucket figures
 * hold only what the filling code assigns. Several properties appear before the fields they use,
 * which C# allows within a class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    /// <summary>
    /// Unlike the other stock report DTOs, Type here is a string and ReportType a separate int, so
    /// code that assigns an int to Type will not compile against this class.
    /// </summary>
    public class LineWiseLotStockReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// D1 to D5 are five decimal fields that default to 0 and are read and written
        /// independently.
        /// </summary>
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        private string packnumber;
        private int packnumberid;

        public decimal D1
        {
            get { return d1; }
            set { d1 = value; }
        }
        public decimal D2
        {
            get { return d2; }
            set { d2 = value; }
        }
        public decimal D3
        {
            get { return d3; }
            set { d3 = value; }
        }
        public decimal D4
        {
            get { return d4; }
            set { d4 = value; }
        }
        public decimal D5
        {
            get { return d5; }
            set { d5 = value; }
        }
        /// <summary>
        /// Reads markedquantity, which is declared further down; declaration order within the class
        /// does not matter to the compiler.
        /// </summary>
        public decimal MarkedQuantity
        {
            get { return this.markedquantity; }
            set { this.markedquantity = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset expiry reads as DateTime.MinValue rather than
        /// null, and code treating a missing expiry must compare against that value. The name is
        /// all capitals, so case-sensitive name matching must use it exactly.
        /// </summary>
        public DateTime LOTEXPIRYDATE
        {
            get { return this.lotexpirydate; }
            set { this.lotexpirydate = value; }
        }

        /// <summary>
        /// LotGoodQuantity and StockGoodQuantity are separate fields; setting one leaves the other
        /// unchanged.
        /// </summary>
        public decimal LotGoodQuantity
        {
            get { return this.lotgoodquantity; }
            set { this.lotgoodquantity = value; }
        }

        public int ReportType
        {
            get { return this.reporttype; }
            set { this.reporttype = value; }
        }

        /// <summary>
        /// PackNumberId and PackNumber are stored separately and not checked against each other.
        /// </summary>
        public int PackNumberId
        {
            get { return this.packnumberid; }
            set { this.packnumberid = value; }
        }

        public string PackNumber
        {
            get { return this.packnumber; }
            set { this.packnumber = value; }
        }

        #region Variables
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Category is held as an ID, a code and a name, each stored separately; changing
        /// ItemCategoryId does not update the code or name.
        /// </summary>
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        /// <summary>
        /// The unit is held as UOMId plus a code and a name, unlike the single UOM string in the
        /// other stock DTOs.
        /// </summary>
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// The four stock quantities are independent and no property adds them: a row with 8 good,
        /// 1 rejected, 1 rework and 0 other has no property that returns their sum of 10.
        /// </summary>
        private decimal stockgoodquantity;
        private decimal stockrejectedquantity;
        private decimal stockreworkquantity;
        private decimal stockotherquantity;
        /// <summary>
        /// LotId is an int defaulting to 0; LotNumber is stored apart from it and not checked
        /// against it.
        /// </summary>
        private int lotid;
        private string location;
        private string lotnumber;
        /// <summary>
        /// The store is held only by code and name, with no store ID field in this class.
        /// </summary>
        private string storecode;
        private string storename;
        private DateTime lotexpirydate;
        /// <summary>
        /// BOMCode and BOMName are plain strings with no ID beside them.
        /// </summary>
        private string bomcode;
        private string bomname;
        private int reporttype;
        private decimal lotgoodquantity;
        private decimal markedquantity;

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
        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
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

        public int ItemCategoryId
        {
            get { return this.itemcategoryid; }
            set { this.itemcategoryid = value; }
        }

        public string ItemCategoryCode
        {
            get { return this.itemcategorycode; }
            set { this.itemcategorycode = value; }
        }

        public string ItemCategoryName
        {
            get { return this.itemcategoryname; }
            set { this.itemcategoryname = value; }
        }

        public int UOMId
        {
            get { return this.uomid; }
            set { this.uomid = value; }
        }

        public string UOMCode
        {
            get { return this.uomcode; }
            set { this.uomcode = value; }
        }

        public string UOMName
        {
            get { return this.uomname; }
            set { this.uomname = value; }
        }

        public decimal StockGoodQuantity
        {
            get { return this.stockgoodquantity; }
            set { this.stockgoodquantity = value; }
        }

        public decimal StockRejectedQuantity
        {
            get { return this.stockrejectedquantity; }
            set { this.stockrejectedquantity = value; }
        }

        public decimal StockReworkQuantity
        {
            get { return this.stockreworkquantity; }
            set { this.stockreworkquantity = value; }
        }

        public decimal StockOtherQuantity
        {
            get { return this.stockotherquantity; }
            set { this.stockotherquantity = value; }
        }

        public int LotId
        {
            get { return this.lotid; }
            set { this.lotid = value; }
        }

        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        public string LotNumber
        {
            get { return this.lotnumber; }
            set { this.lotnumber = value; }
        }

        public string StoreCode
        {
            get { return this.storecode; }
            set { this.storecode = value; }
        }

        public string StoreName
        {
            get { return this.storename; }
            set { this.storename = value; }
        }
     
        public string BOMCode
        {
            get { return this.bomcode; }
            set { this.bomcode = value; }
        }

        public string BOMName
        {
            get { return this.bomname; }
            set { this.bomname = value; }
        }

        #endregion Variables

        #region Constructor
        /// <summary>
        /// Sets nothing, so after construction every number is 0, every string null and both dates
        /// DateTime.MinValue.
        /// </summary>
        public LineWiseLotStockReportDTO()
        {

        }
        #endregion Constructor

        /// <summary>
        /// Group, model, brand and sub-category are code and name strings only, with no ID fields,
        /// so rows can be grouped by them only through their text.
        /// </summary>
        private string itemgroupcode;
        private string itemgroupname;
        private string modelcode;

        private string modelname;
        private string itembrandcode;
        private string itembrandname;
        private string itemsubcategorycode;
        private string itemsubcategoryname;
        /// <summary>
        /// LotDate and LOTEXPIRYDATE are independent; nothing here checks that the expiry falls
        /// after the lot date.
        /// </summary>
        private DateTime lotdate;
        /// <summary>
        /// Age is an int stored on its own, not worked out from LotDate; with LotDate set and Age
        /// unset, Age reads 0.
        /// </summary>
        private int age;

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

        public DateTime LotDate
        {
            get { return lotdate; }
            set { lotdate = value; }
        }

        public int Age
        {
            get { return this.age; }
            set { this.age = value; }
        }
        /// <summary>
        /// MRP is a decimal kept apart from TotalCost and PostedValue; none of the three is derived
        /// from another.
        /// </summary>
        private decimal mrp;
        /// <summary>
        /// EWVendorCode and EWVendorName are independent strings with no ID field beside them.
        /// </summary>
        private string ewvendorcode;

        private string ewvendorname;
        private decimal totalcost;
        private decimal postedvalue;
        private string type;
        /// <summary>
        /// The six age buckets are fixed fields: a decimal good quantity, a decimal value and a
        /// string report value for each of buckets 1 to 6. The three sets are not linked, so a
        /// bucket's report string does not change when its quantity or value changes.
        /// </summary>
        private decimal age1goodquantity;
        private decimal age2goodquantity;
        private decimal age3goodquantity;
        private decimal age4goodquantity;
        private decimal age5goodquantity;
        private decimal age6goodquantity;
        private decimal age1value;
        private decimal age2value;
        private decimal age3value;
        private decimal age4value;
        private decimal age5value;
        private decimal age6value;
        /// <summary>
        /// Report values are strings with no parsing, so they hold whatever text the filling code
        /// assigns.
        /// </summary>
        private string age1reportvalue;
        private string age2reportvalue;
        private string age3reportvalue;
        private string age4reportvalue;
        private string age5reportvalue;
        private string age6reportvalue;
        /// <summary>
        /// NumberOfAge is not tied to the six bucket fields: assigning 8 adds no seventh or eighth
        /// bucket, and assigning 3 does not clear buckets 4 to 6.
        /// </summary>
        private int numberofage;

        public decimal MRP
        {
            get { return this.mrp; }
            set { this.mrp = value; }
        }

        public string EWVendorCode
        {
            get { return this.ewvendorcode; }
            set { this.ewvendorcode = value; }
        }

        public string EWVendorName
        {
            get { return this.ewvendorname; }
            set { this.ewvendorname = value; }
        }

        public decimal TotalCost
        {
            get { return this.totalcost; }
            set { this.totalcost = value; }
        }

        public decimal PostedValue
        {
            get { return this.postedvalue; }
            set { this.postedvalue = value; }
        }

        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public decimal Age1GoodQuantity
        {
            get { return age1goodquantity; }
            set { age1goodquantity = value; }
        }

        public decimal Age2GoodQuantity
        {
            get { return age2goodquantity; }
            set { age2goodquantity = value; }
        }

        public decimal Age3GoodQuantity
        {
            get { return age3goodquantity; }
            set { age3goodquantity = value; }
        }

        public decimal Age4GoodQuantity
        {
            get { return age4goodquantity; }
            set { age4goodquantity = value; }
        }

        public decimal Age5GoodQuantity
        {
            get { return age5goodquantity; }
            set { age5goodquantity = value; }
        }

        public decimal Age6GoodQuantity
        {
            get { return age6goodquantity; }
            set { age6goodquantity = value; }
        }

        public decimal Age1Value
        {
            get { return age1value; }
            set { age1value = value; }
        }

        public decimal Age2Value
        {
            get { return age2value; }
            set { age2value = value; }
        }

        public decimal Age3Value
        {
            get { return age3value; }
            set { age3value = value; }
        }

        public decimal Age4Value
        {
            get { return age4value; }
            set { age4value = value; }
        }

        public decimal Age5Value
        {
            get { return age5value; }
            set { age5value = value; }
        }

        public decimal Age6Value
        {
            get { return age6value; }
            set { age6value = value; }
        }

        public string Age1ReportValue
        {
            get { return this.age1reportvalue; }
            set { this.age1reportvalue = value; }
        }

        public string Age2ReportValue
        {
            get { return this.age2reportvalue; }
            set { this.age2reportvalue = value; }
        }

        public string Age3ReportValue
        {
            get { return this.age3reportvalue; }
            set { this.age3reportvalue = value; }
        }

        public string Age4ReportValue
        {
            get { return this.age4reportvalue; }
            set { this.age4reportvalue = value; }
        }

        public string Age5ReportValue
        {
            get { return this.age5reportvalue; }
            set { this.age5reportvalue = value; }
        }

        public string Age6ReportValue
        {
            get { return this.age6reportvalue; }
            set { this.age6reportvalue = value; }
        }

        public int NumberOfAge
        {
            get { return numberofage; }
            set { numberofage = value; }
        }
    }
}
