/*
 * Stores a flat set of values for one bill-of-materials detail row: the header item and its unit,
 * the detail item with its tolerance and flag bytes, SKU, category, group, unit, quantity, cost
 * and value figures, parent and level references, and party and sales reference strings. Each
 * public property is a plain pass-through to one private field. Nothing is computed, converted or
 * checked, so no property changes another and callers may set them in any order. A few fields
 * start with non-default values, and a property reads its field's starting value until its setter
 * runs.
 */
namespace TalraVia.DTO.BOM
{
    using System;
    using Evrenia.DevadminDAL.DTO.Base;

    /// <summary>
    /// Because it is internal, this type can be used only inside its own assembly, while the other
    /// DTOs in this namespace are public. It adds only storage to its ReportPaginationDTO base and
    /// overrides nothing.
    /// </summary>
    internal class BOMItemDetailExpandedDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Fields without an initializer start at the runtime default. The int, byte and decimal
        /// fields start at 0, strings start at null, the two dates start at DateTime.MinValue and
        /// the one double starts at 0.0. Reading an unset property therefore returns that default
        /// and does not throw.
        /// </summary>
        private int bomid;
        private string bomversionname;
        /// <summary>
        /// fromdate and todate are stored separately and nothing compares them. A start later than
        /// the end is kept exactly as given, so any code that relies on start being on or before
        /// end must check it itself.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int itemuomid;
        private string itemuomname;
        private int slno;
        /// <summary>
        /// productionstage and bomdetailproductionstage are two independent strings. Setting
        /// ProductionStage does not copy the value into BomDetailProductionStage, or the other way
        /// round.
        /// </summary>
        private string productionstage;
        private string bomdetailproductionstage;
        private string productionstep;
        private int processid;
        private string processname;
        private int detailitemid;
        private string detailitemcode;
        private string detailitemname;
        /// <summary>
        /// The byte fields from here through detailitemortemplate hold only 0 to 255. Storing a
        /// wider integer needs a cast: an unchecked cast of 300 keeps only the low byte, 44, and a
        /// checked cast throws OverflowException.
        /// </summary>
        private byte detailitemtollerancetype;
        private decimal detailitemtollerancevalue;
        private byte detailitemisfreeapplicable;
        private byte detailitemlowlevelcode;
        private byte detailitemmakeorbuy;
        private byte detailitemortemplate;
        /// <summary>
        /// skuid and bomdetailskuid start at -1 instead of 0. SKUId and BomDetailSKUId therefore
        /// read -1 until assigned, so comparing with 0 does not detect the unassigned state and
        /// comparing with -1 does.
        /// </summary>
        private int skuid = -1;
        /// <summary>
        /// skucode and bomdetailskucode are initialised to a non-null string, so string methods can
        /// be called on SKUCode or BomDetailSKUCode before any assignment. The matching name
        /// fields, skuname and bomdetailskuname, start null, so the same calls on those throw
        /// NullReferenceException until they are set.
        /// </summary>
        private string skucode = "";
        private string skuname;
        private int bomdetailskuid = -1;
        private string bomdetailskucode = "";
        private string bomdetailskuname;
        private string materialtype;
        private int categoryid;
        private string categorycode;
        private string categoryname;
        private int subcategoryid;
        private string subcategorycode;
        private string subcategoryname;
        private int itemgroupid;
        private string itemgroupcode;
        private string itemgroupname;
        private int uomid;
        private string uomname;
        private byte uomdecimals;
        private string iotypename;
        /// <summary>
        /// bomquantity, bomdetailitemquantity and requiredquantity are independent decimals, and
        /// none is derived from the others here. A caller that changes one figure must set any
        /// related figure itself.
        /// </summary>
        private decimal bomquantity;
        private decimal bomdetailitemquantity;
        private decimal requiredquantity;
        private int stage;
        private string code;
        /// <summary>
        /// stockquantity starts at decimal.MinusOne, which is -1. StockQuantity therefore reads -1
        /// rather than 0 until assigned, and an assigned stock of zero reads differently from an
        /// unassigned one.
        /// </summary>
        private decimal stockquantity = decimal.MinusOne;
        private int bomdetailid;
        /// <summary>
        /// The parent fields are plain strings and the type holds no reference to another instance.
        /// Any link between rows exists only as matching values in these fields and in the level
        /// and serial-number fields below.
        /// </summary>
        private string parent;
        private string parentitemcode;
        private string parentitemname;
        /// <summary>
        /// This is the only double among the quantity fields; all the others are decimal. Combining
        /// BOMDetailParentItemQuantity with them needs an explicit conversion, and a value such as
        /// 0.1 is stored as the nearest binary fraction, not exactly.
        /// </summary>
        private double bomdetailparentitemquntity;
        private string makeorbuy;
        private string itemortemplate;
        private int templateitemid;
        private string templateitemcode;
        private string templateitemname;
        private decimal quantity;
        private string detailiort;
        private string childitemortemplate;
        /// <summary>
        /// levelcode is a string and level is an int, and neither is derived from the other. For
        /// example, setting Level to 3 leaves LevelCode unchanged.
        /// </summary>
        private string levelcode;
        /// <summary>
        /// mainslno, detailslno and slno are three separate ints. Each setter writes only its own
        /// field, so renumbering SlNo does not shift MainSlno or DetailSlno.
        /// </summary>
        private int mainslno;
        private int detailslno;
        private int level;
        private string childmakeorbuy;
        /// <summary>
        /// No formula connects these five production figures inside this type. For example, setting
        /// WastePercentage to 5 with PerProductionQuantity at 100 leaves NetQuantity and
        /// AdjustQuantity at whatever values they already held.
        /// </summary>
        private decimal perproductionquantity;
        private decimal requiredproductionquantity;
        private decimal wastepercentage;
        private decimal netquantity;
        private decimal adjustquantity;
        private string parentuomname;
        private string versionname;
        /// <summary>
        /// The four BOM cost, value and production fields are independent decimals. BomValue is not
        /// computed from BomCost and BOMProductionQty, so all four must be assigned explicitly.
        /// </summary>
        private decimal bomcost;
        private decimal bomvalue;
        private decimal bomproductionvalue;
        private decimal bomproductionqty;
        private decimal soh;
        private string parentitemdrawingnumber;
        private int parentitemrevisionnumber;
        private string detailitemdrawingnumber;
        private int detailitemrevisionnumber;
        private string bomcode;
        private string bomname;

        /// <summary>
        /// Like every property in this class, this is a pass-through. The setter stores the given
        /// reference, null included, and the getter returns that same reference with no trimming or
        /// defaulting.
        /// </summary>
        public string DetailItemDrawingNumber
        {
            get
            {
                return this.detailitemdrawingnumber;
            }
            set
            {
                this.detailitemdrawingnumber = value;
            }
        }

        /// <summary>
        /// The revision number is an int here, while BOMRoutingReportDTO stores its drawing
        /// revision as a byte. Copying a value between the two needs a cast, and anything above 255
        /// does not fit the byte.
        /// </summary>
        public int DetailItemRevisionNumber
        {
            get
            {
                return this.detailitemrevisionnumber;
            }
            set
            {
                this.detailitemrevisionnumber = value;
            }
        }

        public string ParentItemDrawingNumber
        {
            get
            {
                return this.parentitemdrawingnumber;
            }
            set
            {
                this.parentitemdrawingnumber = value;
            }
        }

        /// <summary>
        /// The parent revision is stored separately from the detail revision, and neither setter
        /// touches the other's field.
        /// </summary>
        public int ParentItemRevisionNumber
        {
            get
            {
                return this.parentitemrevisionnumber;
            }
            set
            {
                this.parentitemrevisionnumber = value;
            }
        }

        /// <summary>
        /// SOH and StockQuantity are separate fields with different starting values. SOH reads 0
        /// when unset, while StockQuantity reads -1, so code that falls back from one to the other
        /// will see different defaults.
        /// </summary>
        public decimal SOH
        {
            get
            {
                return this.soh;
            }
            set
            {
                this.soh = value;
            }
        }

        public decimal BomProductionValue
        {
            get
            {
                return this.bomproductionvalue;
            }
            set
            {
                this.bomproductionvalue = value;
            }
        }

        public decimal BOMProductionQty
        {
            get
            {
                return this.bomproductionqty;
            }
            set
            {
                this.bomproductionqty = value;
            }
        }

        public int BOMId
        {
            get
            {
                return this.bomid;
            }
            set
            {
                this.bomid = value;
            }
        }

        public string BOMVersionName
        {
            get
            {
                return this.bomversionname;
            }
            set
            {
                this.bomversionname = value;
            }
        }

        /// <summary>
        /// The setter stores the DateTime struct as given, including its Kind. Nothing here
        /// converts between local time and UTC or strips the time of day.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return this.fromdate;
            }
            set
            {
                this.fromdate = value;
            }
        }

        /// <summary>
        /// ToDate accepts any DateTime, including one earlier than FromDate, because the two
        /// setters never consult each other.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return this.todate;
            }
            set
            {
                this.todate = value;
            }
        }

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

        public string ItemCode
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

        public string ItemName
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

        public int ItemUOMId
        {
            get
            {
                return this.itemuomid;
            }
            set
            {
                this.itemuomid = value;
            }
        }

        public string ItemUOMName
        {
            get
            {
                return this.itemuomname;
            }
            set
            {
                this.itemuomname = value;
            }
        }

        /// <summary>
        /// SlNo is an int here but a short in BOMRoutingReportDTO. A value above 32767 fits this
        /// property but not the routing one.
        /// </summary>
        public int SlNo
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

        public string BomDetailProductionStage
        {
            get
            {
                return this.bomdetailproductionstage;
            }
            set
            {
                this.bomdetailproductionstage = value;
            }
        }

        public string ProductionStage
        {
            get
            {
                return this.productionstage;
            }
            set
            {
                this.productionstage = value;
            }
        }

        public string ProductionStep
        {
            get
            {
                return this.productionstep;
            }
            set
            {
                this.productionstep = value;
            }
        }

        public int ProcessId
        {
            get
            {
                return this.processid;
            }
            set
            {
                this.processid = value;
            }
        }

        public string ProcessName
        {
            get
            {
                return this.processname;
            }
            set
            {
                this.processname = value;
            }
        }

        public int DetailItemId
        {
            get
            {
                return this.detailitemid;
            }
            set
            {
                this.detailitemid = value;
            }
        }

        public string DetailItemCode
        {
            get
            {
                return this.detailitemcode;
            }
            set
            {
                this.detailitemcode = value;
            }
        }

        public string DetailItemName
        {
            get
            {
                return this.detailitemname;
            }
            set
            {
                this.detailitemname = value;
            }
        }

        /// <summary>
        /// The tolerance type is stored as a bare byte, with no enum or check limiting which codes
        /// are accepted. DetailItemTolleranceValue is kept separately and is not validated against
        /// it.
        /// </summary>
        public byte DetailItemTolleranceType
        {
            get
            {
                return this.detailitemtollerancetype;
            }
            set
            {
                this.detailitemtollerancetype = value;
            }
        }

        public decimal DetailItemTolleranceValue
        {
            get
            {
                return this.detailitemtollerancevalue;
            }
            set
            {
                this.detailitemtollerancevalue = value;
            }
        }

        public byte DetailItemIsFreeApplicable
        {
            get
            {
                return this.detailitemisfreeapplicable;
            }
            set
            {
                this.detailitemisfreeapplicable = value;
            }
        }

        public byte DetailItemLowLevelCode
        {
            get
            {
                return this.detailitemlowlevelcode;
            }
            set
            {
                this.detailitemlowlevelcode = value;
            }
        }

        /// <summary>
        /// The byte DetailItemMakeOrBuy, the string MakeOrBuy and the string ChildMakeOrBuy are
        /// three separate stores. Setting one leaves the other two unchanged, so keeping them
        /// consistent is up to the caller.
        /// </summary>
        public byte DetailItemMakeOrBuy
        {
            get
            {
                return this.detailitemmakeorbuy;
            }
            set
            {
                this.detailitemmakeorbuy = value;
            }
        }

        /// <summary>
        /// DetailItemOrTemplate is a byte, while ItemOrTemplate, ChildItemOrTemplate and DetailIorT
        /// are strings. No conversion runs between them, and each must be assigned on its own.
        /// </summary>
        public byte DetailItemOrTemplate
        {
            get
            {
                return this.detailitemortemplate;
            }
            set
            {
                this.detailitemortemplate = value;
            }
        }

        /// <summary>
        /// Returns -1 until assigned, because of the field initialiser; any value, negative or
        /// zero, can be stored.
        /// </summary>
        public int SKUId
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

        public string SKUCode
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

        public string SKUName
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
        /// Returns -1 until assigned, matching SKUId's starting value, but the two fields are
        /// written independently.
        /// </summary>
        public int BomDetailSKUId
        {
            get
            {
                return this.bomdetailskuid;
            }
            set
            {
                this.bomdetailskuid = value;
            }
        }

        /// <summary>
        /// Reads as a non-null string before assignment; assigning null is accepted and is then
        /// what the getter returns.
        /// </summary>
        public string BomDetailSKUCode
        {
            get
            {
                return this.bomdetailskucode;
            }
            set
            {
                this.bomdetailskucode = value;
            }
        }

        public string BomDetailSKUName
        {
            get
            {
                return this.bomdetailskuname;
            }
            set
            {
                this.bomdetailskuname = value;
            }
        }

        public string MaterialType
        {
            get
            {
                return this.materialtype;
            }
            set
            {
                this.materialtype = value;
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

        public string CategoryCode
        {
            get
            {
                return this.categorycode;
            }
            set
            {
                this.categorycode = value;
            }
        }

        public string CategoryName
        {
            get
            {
                return this.categoryname;
            }
            set
            {
                this.categoryname = value;
            }
        }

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

        public string SubCategoryCode
        {
            get
            {
                return this.subcategorycode;
            }
            set
            {
                this.subcategorycode = value;
            }
        }

        public string SubCategoryName
        {
            get
            {
                return this.subcategoryname;
            }
            set
            {
                this.subcategoryname = value;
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

        public string ItemGroupCode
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

        public string ItemGroupName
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

        public int UOMId
        {
            get
            {
                return this.uomid;
            }
            set
            {
                this.uomid = value;
            }
        }

        public string UOMName
        {
            get
            {
                return this.uomname;
            }
            set
            {
                this.uomname = value;
            }
        }

        /// <summary>
        /// UOMDecimals is only stored. Nothing here rounds the quantity properties to that many
        /// places, so with UOMDecimals at 2, a RequiredQuantity of 1.2345 is still returned as
        /// 1.2345.
        /// </summary>
        public byte UOMDecimals
        {
            get
            {
                return this.uomdecimals;
            }
            set
            {
                this.uomdecimals = value;
            }
        }

        public string IOTypeName
        {
            get
            {
                return this.iotypename;
            }
            set
            {
                this.iotypename = value;
            }
        }

        /// <summary>
        /// The setter accepts negative and zero quantities alike, because no range is checked.
        /// </summary>
        public decimal BOMQuantity
        {
            get
            {
                return this.bomquantity;
            }
            set
            {
                this.bomquantity = value;
            }
        }

        public decimal BOMDetailItemQuantity
        {
            get
            {
                return this.bomdetailitemquantity;
            }
            set
            {
                this.bomdetailitemquantity = value;
            }
        }

        public decimal RequiredQuantity
        {
            get
            {
                return this.requiredquantity;
            }
            set
            {
                this.requiredquantity = value;
            }
        }

        /// <summary>
        /// Stage is an int here but a byte in BOMRoutingReportDTO. Copying 300 from here into the
        /// routing type would need a cast and would not fit.
        /// </summary>
        public int Stage
        {
            get
            {
                return this.stage;
            }
            set
            {
                this.stage = value;
            }
        }

        public string Code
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

        /// <summary>
        /// Reads -1 until assigned, because of the decimal.MinusOne initialiser.
        /// </summary>
        public decimal StockQuantity
        {
            get
            {
                return this.stockquantity;
            }
            set
            {
                this.stockquantity = value;
            }
        }

        public int BOMDetailId
        {
            get
            {
                return this.bomdetailid;
            }
            set
            {
                this.bomdetailid = value;
            }
        }

        public string Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }

        public string ParentItemCode
        {
            get
            {
                return this.parentitemcode;
            }
            set
            {
                this.parentitemcode = value;
            }
        }

        public string ParentItemName
        {
            get
            {
                return this.parentitemname;
            }
            set
            {
                this.parentitemname = value;
            }
        }

        /// <summary>
        /// Exposes the double field unchanged. Assigning a decimal needs an explicit cast, which
        /// can lose precision beyond about 15 to 17 significant digits.
        /// </summary>
        public double BOMDetailParentItemQuantity
        {
            get
            {
                return this.bomdetailparentitemquntity;
            }
            set
            {
                this.bomdetailparentitemquntity = value;
            }
        }

        public string BOMCode
        {
            get
            {
                return this.bomcode;
            }
            set
            {
                this.bomcode = value;
            }
        }

        public string BOMName
        {
            get
            {
                return this.bomname;
            }
            set
            {
                this.bomname = value;
            }
        }

        public decimal BomCost
        {
            get
            {
                return this.bomcost;
            }
            set
            {
                this.bomcost = value;
            }
        }

        public decimal BomValue
        {
            get
            {
                return this.bomvalue;
            }
            set
            {
                this.bomvalue = value;
            }
        }

        public decimal PerProductionQuantity
        {
            get
            {
                return this.perproductionquantity;
            }
            set
            {
                this.perproductionquantity = value;
            }
        }

        public decimal RequiredProductionQuantity
        {
            get
            {
                return this.requiredproductionquantity;
            }
            set
            {
                this.requiredproductionquantity = value;
            }
        }

        public decimal WastePercentage
        {
            get
            {
                return this.wastepercentage;
            }
            set
            {
                this.wastepercentage = value;
            }
        }

        public decimal NetQuantity
        {
            get
            {
                return this.netquantity;
            }
            set
            {
                this.netquantity = value;
            }
        }

        public decimal AdjustQuantity
        {
            get
            {
                return this.adjustquantity;
            }
            set
            {
                this.adjustquantity = value;
            }
        }

        public string MakeOrBuy
        {
            get
            {
                return this.makeorbuy;
            }
            set
            {
                this.makeorbuy = value;
            }
        }

        public string ItemOrTemplate
        {
            get
            {
                return this.itemortemplate;
            }
            set
            {
                this.itemortemplate = value;
            }
        }

        public int TemplateItemId
        {
            get
            {
                return this.templateitemid;
            }
            set
            {
                this.templateitemid = value;
            }
        }

        public string TemplateItemCode
        {
            get
            {
                return this.templateitemcode;
            }
            set
            {
                this.templateitemcode = value;
            }
        }

        public string TemplateItemName
        {
            get
            {
                return this.templateitemname;
            }
            set
            {
                this.templateitemname = value;
            }
        }

        /// <summary>
        /// Quantity is independent of BOMQuantity, RequiredQuantity and NetQuantity; no setter
        /// copies into or out of it.
        /// </summary>
        public decimal Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                this.quantity = value;
            }
        }

        public string DetailIorT
        {
            get
            {
                return this.detailiort;
            }
            set
            {
                this.detailiort = value;
            }
        }

        public string ChildItemOrTemplate
        {
            get
            {
                return this.childitemortemplate;
            }
            set
            {
                this.childitemortemplate = value;
            }
        }

        public string LevelCode
        {
            get
            {
                return this.levelcode;
            }
            set
            {
                this.levelcode = value;
            }
        }

        public int MainSlno
        {
            get
            {
                return this.mainslno;
            }
            set
            {
                this.mainslno = value;
            }
        }

        public int DetailSlno
        {
            get
            {
                return this.detailslno;
            }
            set
            {
                this.detailslno = value;
            }
        }

        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }

        public string ChildMakeOrBuy
        {
            get
            {
                return this.childmakeorbuy;
            }
            set
            {
                this.childmakeorbuy = value;
            }
        }

        public string ParentUomName
        {
            get
            {
                return this.parentuomname;
            }
            set
            {
                this.parentuomname = value;
            }
        }

        public string VersionName
        {
            get
            {
                return this.versionname;
            }
            set
            {
                this.versionname = value;
            }
        }

        /// <summary>
        /// The record count is a long, so it can exceed int.MaxValue (2,147,483,647). Assigning it
        /// to an int needs an explicit cast, which can wrap or throw for large counts.
        /// </summary>
        private long numberofreocrds;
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
        /// This field and the four string fields after it are declared beside their properties
        /// rather than in the block above. They have no initialisers and start null.
        /// </summary>
        private string location;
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
        private string salesorder;
        public string SalesOrder
        {
            get
            {
                return this.salesorder;
            }
            set
            {
                this.salesorder = value;
            }
        }
        private string partycode;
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
        private string partyname;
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
        /// ReferenceNumber is a string, so values with leading zeros or letters are kept exactly as
        /// given.
        /// </summary>
        private string referencenumber;
        public string ReferenceNumber
        {
            get
            {
                return this.referencenumber;
            }
            set
            {
                this.referencenumber = value;
            }
        }
    }
}
