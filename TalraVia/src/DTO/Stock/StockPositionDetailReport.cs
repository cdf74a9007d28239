/*
 * Holds rows for a stock-position report. StockPositionBinDTO carries only a bin number.
 * StockPositionDetailReportDTO carries one report line with item, SKU, OU, store and bin identity
 * and quantities split into good, rejected, rework and other, both as decimals and as case
 * strings. The line also carries rates and posted values in plain and GC-suffixed pairs, item
 * classification, party, cycle-count fields, reorder levels and price fields. Both classes are
 * property bags whose accessors only copy values in and out, so nothing is derived, checked or
 * converted between members.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
namespace TalraVia.DTO.Stock
{
    /// <summary>
    /// StockPositionBinDTO wraps a single bin number; StockPositionDetailReportDTO keeps its own
    /// BinNumber string and does not refer to this class.
    /// </summary>
    public class StockPositionBinDTO
    {
        private string binnumber;        
         
        public string BinNumber
        {
            get
            {
                return this.binnumber;
            }
            set
            {
                this.binnumber = value;
            }
        }
    }
    /// <summary>
    /// StockPositionDetailReportDTO declares no base class, so unlike StockLedgerWithLotandPackDTO
    /// it inherits nothing beyond object; the compiler supplies its parameterless constructor, and
    /// every member starts at its C# default.
    /// </summary>
    public class StockPositionDetailReportDTO
    {
        /// <summary>
        /// id, code and name are generic fields alongside the item-, SKU- and store-specific ones;
        /// nothing ties them to any of those.
        /// </summary>
        private int id;
        private System.String code;
        private System.String name;
        private int itemid;
        private System.String itemcode;
        private System.String itemname;
        private int skuid;
        private System.String skucode;
        private System.String skuname;
        /// <summary>
        /// ouid, oucode and ouname are set independently; a name or code is never looked up from
        /// the id here.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;
        private int storeid;
        private System.String storecode;
        private System.String storename;
        private System.String binnumber;
        private System.String uom;
        /// <summary>
        /// totalquantity and quantity are separate decimals, and quantity is not kept equal to the
        /// sum of the good, rejected, rework and other quantities.
        /// </summary>
        private decimal totalquantity;
        private decimal quantity;
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        private decimal transactionquantity;
        private decimal postedvalue;
        private decimal rate;
        /// <summary>
        /// The case quantities are strings, not decimals, so they hold text formatted by whoever
        /// fills them; nothing parses them or relates them to the decimal quantities of the same
        /// name.
        /// </summary>
        private System.String casequantity;
        private System.String casegoodquantity;
        private System.String caserejectedquantity;
        private System.String casereworkquantity;
        private System.String caseotherquantity;
        private System.String casetransactionquantity;
        /// <summary>
        /// Variable and non-regular figures are plain decimals; nonregularvalue is not computed as
        /// nonregularquantity times nonregularrate.
        /// </summary>
        private decimal variablequantity;
        private decimal nonregularquantity;
        private decimal nonregularrate;
        private decimal nonregularvalue;
        private System.String cataloguenumber;
        private int itembrandid;
        private System.String itembrandcode;
        private System.String itembrandname;
        private int categoryid;
        private System.String itemcategorycode;
        private System.String itemcategoryname;
        private int subcategoryid;
        private System.String itemsubcategorycode;
        private System.String itemsubcategoryname;
        private int itemgroupid;
        private System.String itemgroupcode;
        private System.String itemgroupname;
        private int modelid;
        private System.String modelcode;
        private System.String modelname;
        private string itemdescription;
        /// <summary>
        /// The GC-suffixed values run parallel to rate and postedvalue, and no conversion between
        /// the two pairs is applied here.
        /// </summary>
        private decimal postedvaluegc;
        private decimal rategc;
        private string itemshortname;
        /// <summary>
        /// mrprate, discountamount and discountpercent are independent: with mrprate 200 and
        /// discountpercent 10, discountamount stays 0 unless 20 is assigned.
        /// </summary>
        private decimal mrprate;
        private decimal discountamount;
        private decimal discountpercent;
        /// <summary>
        /// minlevel and maxlevel are not compared, so an instance can hold a minimum above its
        /// maximum.
        /// </summary>
        private decimal minlevel;
        private decimal maxlevel;
        private System.String uomtype;
        /// <summary>
        /// type is a bare int with no enum behind it, so any value is accepted.
        /// </summary>
        private int type;
        private long slno;
        /// <summary>
        /// periodtodate is a string, not a DateTime, so its format depends entirely on what the
        /// filler writes.
        /// </summary>
        private String periodtodate;
        /// <summary>
        /// conversionfactor defaults to 0; a caller that divides a decimal by it before it is set
        /// gets a DivideByZeroException.
        /// </summary>
        private decimal conversionfactor;
        /// <summary>
        /// thickness, length and breath are stored as given, with no unit or positivity check.
        /// </summary>
        private decimal thickness;
        private decimal length;
        private decimal breath;
        /// <summary>
        /// stockquantityrequired is a bool and reads false until set.
        /// </summary>
        private bool stockquantityrequired;
        private decimal totalpostedvalue;
        private decimal totalpostedvaluegc;
        /// <summary>
        /// numberofreocrds is a long, so counts above int.MaxValue fit.
        /// </summary>
        private long numberofreocrds;
        private int partyid;
        private string partycode;
        private string partyname;
        private string cycleclass;
        private string cycleclassdescription;
        /// <summary>
        /// currentstockqty and physicalstock are stored separately; no difference between them is
        /// computed here.
        /// </summary>
        private decimal currentstockqty;
        /// <summary>
        /// enterstock is a string, not a number, despite sitting beside the stock quantities.
        /// </summary>
        private string enterstock;
        private decimal physicalstock;
        private string location;
        /// <summary>
        /// lastverfied is a non-nullable DateTime, so an item never verified reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime lastverfied;
        /// <summary>
        /// The two unlinked WIP quantities are independent of goodquantity and reworkquantity.
        /// </summary>
        private decimal unlinkedwipgoodquantity;
        private decimal unlinkedwipreworkquantity;
        private string makeorbuy;
        /// <summary>
        /// MinLevel and MaxLevel are returned exactly as stored; callers comparing them to a
        /// quantity must allow for both reading 0 when never set.
        /// </summary>
        public decimal MinLevel
        {
            get
            {
                return minlevel;
            }
            set
            {
                minlevel = value;
            }
        }

        public decimal MaxLevel
        {
            get
            {
                return maxlevel;
            }
            set
            {
                maxlevel = value;
            }
        }
        /// <summary>
        /// ItemShortName is independent of ItemName and ItemDescription; none is filled from
        /// another.
        /// </summary>
        public System.String ItemShortName
        {
            get
            {
                return this.itemshortname;
            }
            set
            {
                this.itemshortname = value;
            }
        }
       
        /// <summary>
        /// Subcategory, group and model each have an int id with a code and name set independently,
        /// so the text can disagree with the id.
        /// </summary>
        public int SubCategoryId
        {
            get
            {
                return this.subcategoryid;
            }
            set
            {
                this.subcategoryid = value;
            }
        }
        public System.String ItemSubCategoryCode
        {
            get
            {
                return this.itemsubcategorycode;
            }
            set
            {
                this.itemsubcategorycode = value;
            }
        }
        public System.String ItemSubCategoryName
        {
            get
            {
                return this.itemsubcategoryname;
            }
            set
            {
                this.itemsubcategoryname = value;
            }
        }
        public int ItemGroupId
        {
            get
            {
                return this.itemgroupid;
            }
            set
            {
                this.itemgroupid = value;
            }
        }
        public System.String ItemGroupCode
        {
            get
            {
                return this.itemgroupcode;
            }
            set
            {
                this.itemgroupcode = value;
            }
        }
        public System.String ItemGroupName
        {
            get
            {
                return this.itemgroupname;
            }
            set
            {
                this.itemgroupname = value;
            }
        }
        public int ModelId
        {
            get
            {
                return this.modelid;
            }
            set
            {
                this.modelid = value;
            }
        }
        public System.String ModelCode
        {
            get
            {
                return this.modelcode;
            }
            set
            {
                this.modelcode = value;
            }
        }
        public System.String ModelName
        {
            get
            {
                return this.modelname;
            }
            set
            {
                this.modelname = value;
            }
        }
        public string ItemDescription
        {
            get
            {
                return this.itemdescription;
            }
            set
            {
                this.itemdescription = value;
            }
        }
       
        /// <summary>
        //  Quantity - datatype=decimal-10-2, minlength-0, maxlength-0
        /// </summary>
        public decimal VariableQuantity
        {
            get
            {
                return this.variablequantity;
            }
            set
            {
                this.variablequantity = value;
            }
        }
        /// <summary>
        /// The non-regular quantity, rate and value are three separate stored numbers with no
        /// arithmetic between them.
        /// </summary>
        public decimal NonRegularQuantity
        {
            get
            {
                return this.nonregularquantity;
            }
            set
            {
                this.nonregularquantity = value;
            }
        }
        public decimal NonRegularRate
        {
            get
            {
                return this.nonregularrate;
            }
            set
            {
                this.nonregularrate = value;
            }
        }
        public decimal NonRegularValue
        {
            get
            {
                return this.nonregularvalue;
            }
            set
            {
                this.nonregularvalue = value;
            }
        }
        /// <summary>
        /// CaseQuantity is not virtual, while CaseGoodQuantity and the three after it are; a
        /// derived class can override only those four.
        /// </summary>
        public System.String CaseQuantity
        {
            get
            {
                return this.casequantity;
            }
            set
            {
                this.casequantity = value;
            }
        }

        /// <summary>
        /// Declared virtual, as are CaseRejectedQuantity, CaseReworkQuantity and CaseOtherQuantity,
        /// so a subclass may replace how these strings are read or written without changing the
        /// field.
        /// </summary>
        public virtual System.String CaseGoodQuantity
        {
            get
            {
                return this.casegoodquantity;
            }
            set
            {
                this.casegoodquantity = value;
            }
        }

        public virtual System.String CaseRejectedQuantity
        {
            get
            {
                return this.caserejectedquantity;
            }
            set
            {
                this.caserejectedquantity = value;
            }
        }

        public virtual System.String CaseReworkQuantity
        {
            get
            {
                return this.casereworkquantity;
            }
            set
            {
                this.casereworkquantity = value;
            }
        }

        public virtual System.String CaseOtherQuantity
        {
            get
            {
                return this.caseotherquantity;
            }
            set
            {
                this.caseotherquantity = value;
            }
        }
        /// <summary>
        /// CaseTransactionQuantity is not virtual and, like the other case values, holds text
        /// rather than a number.
        /// </summary>
        public System.String CaseTransactionQuantity
        {
            get
            {
                return this.casetransactionquantity;
            }
            set
            {
                this.casetransactionquantity = value;
            }
        }
       
        /// <summary>
        /// UOMType is a string kept apart from UOM; nothing checks that the two agree.
        /// </summary>
        public System.String UOMType
        {
            get
            {
                return this.uomtype;
            }
            set
            {
                this.uomtype = value;
            }
        }

        /// <summary>
        /// SlNo uses mixed case, unlike SLNO in StockLedgerWithLotandPackDTO, so a case-sensitive
        /// name match will not pair them.
        /// </summary>
        public long SlNo
        {
            get
            {
                return this.slno;
            }
            set
            {
                this.slno = value;
            }
        }
        /// <summary>
        /// PeriodToDate returns the stored text; code that needs a date must parse it and handle
        /// text that does not parse.
        /// </summary>
        public String PeriodToDate
        {
            get
            {
                return this.periodtodate;
            }
            set
            {
                this.periodtodate = value;
            }
        }
                
        /// <summary>
        /// StockQuantityRequired reads false by default, so an unfilled object reports that no
        /// stock quantity is required.
        /// </summary>
        public bool StockQuantityRequired
        {
            get
            {
                return this.stockquantityrequired;
            }
            set
            {
                this.stockquantityrequired = value;
            }
        }

        /// <summary>
        /// Id, Code and Name are generic and are not kept in step with ItemId, SkuId or StoreId.
        /// </summary>
        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public System.String Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public System.String Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        /// <summary>
        /// ItemId is an int that reads 0 until assigned.
        /// </summary>
        public int ItemId
        {
            get
            {
                return this.itemid;
            }
            set
            {
                this.itemid = value;
            }
        }

        /// <summary>
        /// Item Code - datatype=varchar-70, maxlength-0, null-0, unique-0
        /// </summary>
        public System.String ItemCode
        {
            get
            {
                return this.itemcode;
            }
            set
            {
                this.itemcode = value;
            }
        }

        /// <summary>
        /// Item Name - datatype=varchar-300, maxlength-0, null-0, unique-0
        /// </summary>
        public System.String ItemName
        {
            get
            {
                return this.itemname;
            }
            set
            {
                this.itemname = value;
            }
        }
        /// <summary>
        /// SkuId, SkuCode and SkuName use mixed-case Sku, while StockLedgerWithLotandPackDTO uses
        /// SKUId, SKUCode and SKUName.
        /// </summary>
        public int SkuId
        {
            get
            {
                return this.skuid;
            }
            set
            {
                this.skuid = value;
            }
        }

        /// <summary>
        /// SKU Code - datatype=varchar-20, maxlength-0, null-0, unique-0
        /// </summary>
        public System.String SkuCode
        {
            get
            {
                return this.skucode;
            }
            set
            {
                this.skucode = value;
            }
        }

        /// <summary>
        /// SKU Name - datatype=varchar-030, maxlength-0, null-0, unique-0
        /// </summary>
        public System.String SkuName
        {
            get
            {
                return this.skuname;
            }
            set
            {
                this.skuname = value;
            }
        }
        /// <summary>
        /// StoreId is independent of the store code and name below, and also of BinNumber.
        /// </summary>
        public int StoreId
        {
            get
            {
                return this.storeid;
            }
            set
            {
                this.storeid = value;
            }
        }

        /// <summary>
        /// StoreCode - datatype=varchar-20, maxlength-0, null-0, unique-0
        /// </summary>
        public System.String StoreCode
        {
            get
            {
                return this.storecode;
            }
            set
            {
                this.storecode = value;
            }
        }

        /// <summary>
        /// Store Name  - datatype=varchar-050, maxlength-0, null-0, unique-0
        /// </summary>
        public System.String StoreName
        {
            get
            {
                return this.storename;
            }
            set
            {
                this.storename = value;
            }
        }

        /// <summary>
        /// BinNumber - datatype=varchar-50, maxlength-0, null-0, unique-0
        /// </summary>
        public System.String BinNumber
        {
            get
            {
                return this.binnumber;
            }
            set
            {
                this.binnumber = value;
            }
        }

        /// <summary>
        /// UOM is returned exactly as assigned and may be null.
        /// </summary>
        public System.String UOM
        {
            get
            {
                return this.uom;
            }
            set
            {
                this.uom = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal-10-2, minlength-0, maxlength-0
        /// </summary>
        public decimal TotalQuantity
        {
            // TotalQuantity returns only the stored value and is not recomputed from the other
            // quantities.
            get
            {
                return this.totalquantity;
            }
            set
            {
                this.totalquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal-10-2, minlength-0, maxlength-0
        /// </summary>
        public decimal Quantity
        {
            // The varchar and decimal notes in these summaries are not enforced in C#; a value
            // like 1.005m is stored with all its decimals.
            get
            {
                return this.quantity;
            }
            set
            {
                this.quantity = value;
            }
        }
        /// <summary>
        /// Quantity - datatype=decimal-10-2, minlength-0, maxlength-0
        /// </summary>
        public decimal GoodQuantity
        {
            get
            {
                return this.goodquantity;
            }
            set
            {
                this.goodquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal-10-2, minlength-0, maxlength-0
        /// </summary>
        public decimal RejectedQuantity
        {
            get
            {
                return this.rejectedquantity;
            }
            set
            {
                this.rejectedquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal-10-2, minlength-0, maxlength-0
        /// </summary>
        public decimal ReworkQuantity
        {
            get
            {
                return this.reworkquantity;
            }
            set
            {
                this.reworkquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal-10-2, minlength-0, maxlength-0
        /// </summary>
        public decimal OtherQuantity
        {
            get
            {
                return this.otherquantity;
            }
            set
            {
                this.otherquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal-10-2, minlength-0, maxlength-0
        /// </summary>
        public decimal TransactionQuantity
        {
            // TransactionQuantity is stored apart from Quantity and TotalQuantity.
            get
            {
                return this.transactionquantity;
            }
            set
            {
                this.transactionquantity = value;
            }
        }

        /// <summary>
        /// PostedValue is not computed from Quantity and Rate; it holds whatever was assigned.
        /// </summary>
        public decimal PostedValue
        {
            get
            {
                return this.postedvalue;
            }
            set
            {
                this.postedvalue = value;
            }
        }


        /// <summary>
        /// Type exposes the int field type, and nothing here limits it to a set of values.
        /// </summary>
        public int Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// NumberOfReocrds is returned as a long exactly as set; the class never counts anything
        /// itself.
        /// </summary>
        public long NumberOfReocrds
        {
            get
            {
                return this.numberofreocrds;
            }
            set
            {
                this.numberofreocrds = value;
            }
        }
        /// <summary>
        /// Rate is a stored decimal, and nothing divides PostedValue by a quantity to produce it.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
            }
        }

        /// <summary>
        /// PostedValueGC and RateGC are the GC-suffixed counterparts of PostedValue and Rate and
        /// are set independently of them.
        /// </summary>
        public decimal PostedValueGC
        {
            get
            {
                return this.postedvaluegc;
            }
            set
            {
                this.postedvaluegc = value;
            }
        }
        public decimal RateGC
        {
            get
            {
                return this.rategc;
            }
            set
            {
                this.rategc = value;
            }
        }
        /// <summary>
        /// ConversionFactor is returned as stored, including the default of 0, so callers using it
        /// as a divisor must check for zero first.
        /// </summary>
        public decimal ConversionFactor
        {
            get
            {
                return this.conversionfactor;
            }
            set
            {
                this.conversionfactor = value;
            }
        }
        /// <summary>
        /// Thickness and Length getters read the field without this., while their setters use it;
        /// both refer to the same field.
        /// </summary>
        public decimal Thickness
        {
            get
            {
                return thickness;
            }
            set
            {
                this.thickness = value;
            }

        }

        public decimal Length
        {
            get
            {
                return length;
            }
            set
            {
                this.length = value;
            }

        }

        /// <summary>
        /// Breath is stored as given, with no unit conversion.
        /// </summary>
        public decimal Breath
        {
            get
            {
                return this.breath;
            }
            set
            {
                this.breath = value;
            }
        }

        /// <summary>
        /// TotalPostedValue is a separate field, not a running sum of PostedValue across rows or
        /// within this object.
        /// </summary>
        public decimal TotalPostedValue
        {
            get
            {
                return this.totalpostedvalue;
            }
            set
            {
                this.totalpostedvalue = value;
            }
        }
        /// <summary>
        /// TotalPostedValueGC is likewise stored and never summed here.
        /// </summary>
        public decimal TotalPostedValueGC
        {
            get
            {
                return this.totalpostedvaluegc;
            }
            set
            {
                this.totalpostedvaluegc = value;
            }
        }
        /// <summary>
        /// OUId is an int that reads 0 until set, independent of OUCode and OUName.
        /// </summary>
        public int OUId
        {
            get
            {
                return ouid;
            }
            set
            {
                this.ouid = value;
            }
        }

        public string OUCode
        {
            get
            {
                return this.oucode;
            }
            set
            {
                this.oucode = value;
            }
        }

        public string OUName
        {
            get
            {
                return this.ouname;
            }
            set
            {
                this.ouname = value;
            }
        }
        /// <summary>
        /// Party members are three independently set values; a party name is never looked up from
        /// PartyId here.
        /// </summary>
        public int PartyId
        {
            get
            {
                return this.partyid;
            }
            set
            {
                this.partyid = value;
            }
        }

        public string PartyCode
        {
            get
            {
                return this.partycode;
            }
            set
            {
                this.partycode = value;
            }
        }

        public string PartyName
        {
            get
            {
                return this.partyname;
            }
            set
            {
                this.partyname = value;
            }
        }
        /// <summary>
        /// CatalogueNumber is a free string, not checked for format or uniqueness.
        /// </summary>
        public System.String CatalogueNumber
        {
            get
            {
                return this.cataloguenumber;
            }
            set
            {
                this.cataloguenumber = value;
            }
        }
        /// <summary>
        /// Brand and category follow the same id, code and name pattern as subcategory and group,
        /// each set independently.
        /// </summary>
        public int ItemBrandId
        {
            get
            {
                return this.itembrandid;
            }
            set
            {
                this.itembrandid = value;
            }
        }
        public System.String ItemBrandCode
        {
            get
            {
                return this.itembrandcode;
            }
            set
            {
                this.itembrandcode = value;
            }
        }
        public System.String ItemBrandName
        {
            get
            {
                return this.itembrandname;
            }
            set
            {
                this.itembrandname = value;
            }
        }
        public int CategoryId
        {
            get
            {
                return this.categoryid;
            }
            set
            {
                this.categoryid = value;
            }
        }
        public System.String ItemCategoryCode
        {
            get
            {
                return this.itemcategorycode;
            }
            set
            {
                this.itemcategorycode = value;
            }
        }
        public System.String ItemCategoryName
        {
            get
            {
                return this.itemcategoryname;
            }
            set
            {
                this.itemcategoryname = value;
            }
        }
        
        /// <summary>
        /// CycleClass and CycleClassDescription are plain strings with no fixed set of allowed
        /// values.
        /// </summary>
        public string CycleClass
        {
            get
            {
                return this.cycleclass;
            }
            set
            {
                this.cycleclass = value;
            }
        }
        public string CycleClassDescription
        {
            get
            {
                return this.cycleclassdescription;
            }
            set
            {
                this.cycleclassdescription = value;
            }
        }
        /// <summary>
        /// CurrentStockQty is kept apart from Quantity and TotalQuantity; none is copied into
        /// another.
        /// </summary>
        public decimal CurrentStockQty
        {
            get
            {
                return this.currentstockqty;
            }
            set
            {
                this.currentstockqty = value;
            }
        }
        /// <summary>
        /// EnterStock is text; any numeric value entered must be parsed by the caller, and text
        /// that does not parse is not handled here.
        /// </summary>
        public string EnterStock
        {
            get
            {
                return this.enterstock;
            }
            set
            {
                this.enterstock = value;
            }
        }
        /// <summary>
        /// PhysicalStock is a decimal that reads 0 until set, so a count of zero and a missing
        /// count look the same.
        /// </summary>
        public decimal PhysicalStock
        {
            get
            {
                return this.physicalstock;
            }
            set
            {
                this.physicalstock = value;
            }
        }
        /// <summary>
        /// Location is a string kept apart from BinNumber and from the store fields.
        /// </summary>
        public string Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }
        /// <summary>
        /// LastVerfied returns DateTime.MinValue for an object never given a date, with whatever
        /// Kind was last assigned otherwise.
        /// </summary>
        public DateTime LastVerfied
        {
            get
            {
                return this.lastverfied;
            }
            set
            {
                this.lastverfied = value;
            }
        }
        /// <summary>
        /// The unlinked WIP good and rework quantities are independent of GoodQuantity and
        /// ReworkQuantity.
        /// </summary>
        public decimal UnLinkedWIPGoodQuantity
        {
            get
            {
                return this.unlinkedwipgoodquantity;
            }
            set
            {
                this.unlinkedwipgoodquantity = value;
            }
        }
        public decimal UnLinkedWIPReworkQuantity
        {
            get
            {
                return this.unlinkedwipreworkquantity;
            }
            set
            {
                this.unlinkedwipreworkquantity = value;
            }
        }
        /// <summary>
        /// MakeOrBuy is a free string; the getter reads the field without this., unlike the setter,
        /// but both use the same field.
        /// </summary>
        public string MakeOrBuy
        {
            get
            {
                return makeorbuy;
            }
            set
            {
                this.makeorbuy = value;
            }

        }
        /// <summary>
        /// MRPRate is returned as stored and is not reduced by either discount field.
        /// </summary>
        public decimal MRPRate
        {
            get { return mrprate; }
            set
            {
                mrprate = value;
            }
        }
        /// <summary>
        /// DiscountAmount is not derived from MRPRate and DiscountPercent.
        /// </summary>
        public decimal DiscountAmount
        {
            get { return discountamount; }
            set
            {
                discountamount = value;
            }
        }
        /// <summary>
        /// DiscountPercent accepts any decimal, including values below 0 or above 100, since the
        /// setter only copies the value.
        /// </summary>
        public decimal DiscountPercent
        {
            get { return discountpercent; }
            set
            {
                discountpercent = value;
            }
        }
    }
}
