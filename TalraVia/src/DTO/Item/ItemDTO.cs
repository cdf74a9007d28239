/*
 * Carries one item's master data as plain mutable state: private fields, each exposed through a
 * public property whose getter returns the field and whose setter stores the value as given, with
 * no validation, conversion or cross-field logic. Most references are held as Id, Code and Name
 * groups in which the Id starts at -1 while the texts start null, or empty for a few, so -1 is
 * what an unassigned reference reads as. Field initializers set up a fresh instance: several flags
 * start at 1, three dates start at the moment of construction, and four child collections start
 * empty. There are no methods, so callers may set and read properties in any order. Whatever keeps
 * a Code and Name in line with their Id, or a Temp value in line with its counterpart, has to be
 * done by the code that fills the object.
 */
using TalraVia.DTO.ItemAlias;
using TalraVia.DTO.ItemStock;
using TalraVia.Poco;
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Item
{
    /// <summary>
    /// The class declares no constructor, so only the implicit parameterless one exists. Calling
    /// new ItemDTO() runs the field initializers below in declaration order, and after that the
    /// object changes only through its property setters. Nothing here is shared between instances:
    /// every field is per-instance, including the lists, so two DTOs never share a child collection
    /// unless a caller assigns the same list to both.
    /// </summary>
    public class ItemDTO
    {
        /// <summary>
        /// Byte flags with no initializer start at 0. The setters accept any byte from 0 to 255, so
        /// nothing here limits these fields to 0 and 1.
        /// </summary>
        private byte itemissaleableitem;
        private byte itemisactivity;
               /// <summary>
               /// The Id starts at -1 rather than the int default of 0, so a new DTO reports -1
               /// until a caller assigns a real Id. Code and Name stay null until set. Setting
               /// ItemTypeId does not touch ItemTypeCode or ItemTypeName, so all three must be
               /// filled together to stay consistent.
               /// </summary>
               private int itemtypeid = -1;
       private string itemtypecode;
       private string itemtypename;
        private int planninggroupid = -1;
        private string planninggroupcode;
        private string planninggroupname;
        private int dutyformtypeid = -1;
        private string dutyformtypecode;
        private string dutyformtypename;
        /// <summary>
        /// Purchase currency and last purchase currency are two separate Id, Code and Name groups.
        /// Neither is copied from the other, so assigning PurchaseCurrencyId leaves
        /// LastPurchaseCurrencyId at -1 unless it is set as well.
        /// </summary>
        private int purchasecurrencyid = -1;
        private string purchasecurrencycode;
        private string purchasecurrencyname;
        /// <summary>
        /// Held as a double. The decimal templastpurchaserate further down is a different field of
        /// a different type, and nothing in this class converts one into the other.
        /// </summary>
        private double itemlastpurchaserate;
        private int lastpurchasecurrencyid = -1;
        private string lastpurchasecurrencycode;
        private string lastpurchasecurrencyname;
        private int codecategoryid = -1;
        private string codecategorycategorycode;
        private string codecategorycategoryname;
        private int categoryid = -1;
        private string categorycode;
        private string categoryname;
        private int subcategoryid = -1;
        private string subcategorycode;
        private string subcategoryname;
        private int itemgroupid = -1;
        private string itemgroupcode;
        private string itemgroupname;
        private int itembrandid = -1;
        private string itembrandcode;
        private string itembrandname;
        private int modelid = -1;
        private string modelcode;
        private string modelname;
        private int pricecategoryid = -1;
        private string pricecategorycode;
        private string pricecategoryname;
        private int materialgroupid = -1;
        private string materialgroupcode;
        private string materialgroupname;
        private int processgroupid = -1;
        /// <summary>
        /// Unlike most Code and Name pairs, which start null, these two start as empty strings. For
        /// example, a new DTO returns "" from ProcessGroupCode but null from MaterialGroupCode, so
        /// a check written only for null treats the two groups differently.
        /// </summary>
        private string processgroupcode = "";
        private string processgroupname = "";
        /// <summary>
        /// Stays null until set, even though the code and name of the same group start as "".
        /// </summary>
        private string processgroupprocessgroupnumber;
        private int materialaccountid = -1;
        private string materialaccountcode;
        private string materialaccountname;
        private int parametersetid = -1;
        private string parametersetcode;
        private string parametersetname;
        private int defaultskuid = -1;
        private string defaultskucode;
        private string defaultskuname;
        private int purchaseuomid = -1;
        private string purchaseuomcode;
        private string purchaseuomname;
        private int stockuomid = -1;
        private string stockuomcode;
        private string stockuomname;
        private int uomsetid = -1;
        private string uomsetcode;
        private string uomsetname;
        private int packsetid = -1;
        private string packsetcode;
        private string packsetname;
        private int defaultpackid = -1;
        private string defaultpackcode;
        private string defaultpackname;
        private int qualityparametersetid = -1;
        private string qualityparametersetcode;
        private string qualityparametersetname;
        private int linkitemid = -1;
        private string linkitemcode;
        private string linkitemname;
       private int taxtableid = -1;
        private string taxtablecode;
        private string taxtablename;
        private int vatcommodityid = -1;
        private string vatcommoditycode;
        private string vatcommodityname;
        private byte itemisexciseapplicable;
        /// <summary>
        /// Captures DateTime.UtcNow when the instance is built, so the value has Kind Utc and
        /// reflects construction time until a caller overwrites it. Two DTOs created a moment apart
        /// therefore carry slightly different introduced dates.
        /// </summary>
        private System.DateTime itemintroduceddate = System.DateTime.UtcNow;
        private byte itemitemortemplate;
        /// <summary>
        /// Drawing and catalogue numbers start as empty strings, so reading them on a new DTO gives
        /// "" rather than null. The setters still accept null.
        /// </summary>
        private string itemdrawingnumber = "";
        private string itemcataloguenumber = "";
        private byte itemisitemrevised;
        /// <summary>
        /// Both revision dates call DateTime.UtcNow on their own, in declaration order, so the from
        /// date is read first and the two may differ by a few ticks. Their setters do no
        /// comparison, so a caller can store a to date that is earlier than the from date.
        /// </summary>
        private System.DateTime itemitemrevisedfrom = System.DateTime.UtcNow;
        private System.DateTime itemitemrevisedto = System.DateTime.UtcNow;
        private byte itemisdutyapplicable;
        private byte itemiscenvatapplicable;
        /// <summary>
        /// The Name field is declared before the Code field here. Declaration order has no effect,
        /// since each property reads and writes only its own field.
        /// </summary>
        private int dutytableid = -1;
        private string dutytablename;
        private string dutytablecode;
        private byte itemistaxtypechangeable;
        private byte itemvatclaimtype;
        /// <summary>
        /// The item's own Id has no initializer, so it starts at 0, while the referenced Ids around
        /// it start at -1. For example, new ItemDTO() gives ItemId 0 and ItemTypeId -1.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string itemdescription;
        private byte itemistransactable;
        private byte itemispurchasable;
        private byte itemisinternalorder;
        private byte itemisbuyback;
        private byte itemisvariablesizeitem;
        /// <summary>
        /// Starts at 1, unlike most byte flags. For example, new ItemDTO().ItemIsSpare returns 1
        /// while ItemIsSaleableItem returns 0.
        /// </summary>
        private byte itemisspare = 1;
        private byte itemisbuywithoutorder;
        private byte itembomtype;
        private byte itemispackingsdetailsrequired;
        private double itemcasecount;
        private byte itemmasterplanmethod;
        private byte itemmrpplanmethod;
        /// <summary>
        /// Both values are short, which holds -32768 to 32767. A caller converting a larger int
        /// must cast, and an unchecked cast wraps: (short)40000 gives -25536.
        /// </summary>
        private short itemleadtime;
        private short itemreviewperiod;
        /// <summary>
        /// The minimum, maximum and lot quantities are independent doubles. No setter compares
        /// them, so ItemMinLevel may be stored greater than ItemMaxLevel.
        /// </summary>
        private double itemminimumorderquantity;
        private double itemminlevel;
        private double itemmaxlevel;
        private double itemlotsize;
        private byte itemratetype;
        private byte itempricefortype;
        private double itemlinkvariation;
        /// <summary>
        /// Starts as an empty string, unlike most other text fields, which start null.
        /// </summary>
        private string itempricingreferencenumber="";
        private byte itemisdiscountapplicable;
        /// <summary>
        /// A plain double with no range check, so values below 0 or above 100 are stored unchanged.
        /// </summary>
        private double itemmaximumdiscountpercentage;
        private byte itemisfreeapplicable;
        private double itemmrprate;
        private byte iteminspectiontype;
        /// <summary>
        /// Starts at 1, so a new DTO has expiry tracking set. The service, warranty,
        /// post-to-customer-product and installation flags below also start at 1.
        /// </summary>
        private byte itemisexpirytrackingrequired = 1;
        private short itemlifeindays;
        private byte itemisserviceapplicable = 1;
        private byte itemiswarrantyapplicable = 1;
        /// <summary>
        /// A short with no initializer, so it starts at 0 even though the warranty flag above
        /// starts at 1.
        /// </summary>
        private short itemwarrantyperiod;
        private byte itemisposttocustomerproduct = 1;
        private byte itemisinstallationtrackingrequired = 1;
        private byte itemisdefectivetobereturned;
        /// <summary>
        /// Declared as int, unlike the byte flags around it, so it accepts values beyond 255 and
        /// negative values. Its property is int as well.
        /// </summary>
        private int itemisskutrackingapplicable;
        private byte itemisstyleapplicable;
        private byte itemiscolorapplicable;
        private byte itemissizeapplicable;
        private byte itemisprocessapplicable;
        private byte itemismakeapplicable;
        private byte itemispricepointapplicable;
        private byte itemisgradeapplicable;
        private byte itemisseasonapplicable;
        /// <summary>
        /// Size and weight values are independent doubles that start at 0, with no unit conversion
        /// or checks.
        /// </summary>
        private double itemheight;
        private double itemweight;
        private double itemlength;
        private double itembreath;
        private double itemthickness;
        private byte itemisstockposting;
        /// <summary>
        /// An int paired with the byte itemisbatchstock below. Nothing in this class keeps the two
        /// in step; each has its own property, and setting one leaves the other unchanged. The same
        /// holds for tempisuniquebatch and itemisuniquebatch.
        /// </summary>
        private int tempisbatchstock;
        private byte itemisbatchstock;
        private int tempisuniquebatch;
        private byte itemisuniquebatch;
        private byte itemstockvaluationtype;
        private byte itemtollerancetype;
        /// <summary>
        /// Separate from itembomtollerancevalue further down. The two doubles are stored
        /// independently.
        /// </summary>
        private double itemtollerancevalue;
        private double itemconversionfactor;
        /// <summary>
        /// Routing is another Id, Code and Name group with the Id starting at -1.
        /// </summary>
        private int routingid = -1;
        private string routingcode;
        private string routingname;
        private double itempurchaserate;
        /// <summary>
        /// Exclusive and inclusive rates are stored side by side. Neither is derived from the other
        /// here, so a caller that changes one must set the other itself.
        /// </summary>
        private double itempurchaserateinclusive;
        private double itempurchasecostnlc;
        private double itemsalesrate;
        private double itemsalesrateinclusive;
        /// <summary>
        /// Planner and procurement-in-charge references follow the Id, Code and Name pattern, each
        /// Id starting at -1.
        /// </summary>
        private int plannerid = -1;
        private string plannercode;
        private string plannername;
        private int procurmentinchargeid = -1;
        private string procurmentinchargecode;
        private string procurmentinchargename;
        private int cycleclassid = -1;
        /// <summary>
        /// The field name is kept exactly as it appears in the matching property
        /// CycleClassCycleClasso, which reads and writes only this string.
        /// </summary>
        private string cycleclasscycleclasso;
        private string cycleclassdescription;
        private byte itemproductionnature;
        /// <summary>
        /// Starts at 1, while the manufacturable and bulk-issue flags beside it start at 0.
        /// </summary>
        private byte itemismakeorbuy = 1;
        private byte itemismanufacturable;
        private byte itemisbulkissueitem;
        /// <summary>
        /// The shrinkage, yield and lead-time values are unconstrained doubles starting at 0. No
        /// setter combines them or derives one from another.
        /// </summary>
        private double itemshrinkagepercentage;
        private double itemcomponentyield;
        private double itempreprocessingleadtime;
        private double itemprocessingleadtime;
        private double itempostprocessingleadtime;
        private double itemleadtimelotsize;
        private double itemfixedleadtime;
        private double itemvariableleadtime;
        private double itemvariablequantity;
        private double itemmanufacturingleadtime;
        private double itemleadtimeoffset;
        private double itembomyieldpercentage;
        private byte itemsafetystockmethod;
        private double itemsafetydays;
        private double itemmrpplannedpercentage;
        /// <summary>
        /// These method and level fields are bytes, so each accepts 0 to 255. No named constants
        /// limit them here.
        /// </summary>
        private byte itemlotmethod;
        private byte iteminventorymethod;
        private byte itemlowestlevelinbom;
        private byte itemisbintrackingrequired;
        /// <summary>
        /// Duty tariff follows the Id, Code and Name pattern, with the Id starting at -1.
        /// </summary>
        private int dutytariffid = -1;
        private string dutytariffcode;
        private string dutytariffname;
        /// <summary>
        /// A string with no initializer, so it starts null.
        /// </summary>
        private string itemdefaultcmsid;
        /// <summary>
        /// A fresh empty list is created for every instance, so a new DTO can be added to at once
        /// without a null check. The fully qualified element type is the same ItemDetailDTO named
        /// in the initializer.
        /// </summary>
        private System.Collections.Generic.List<TalraVia.DTO.Item.ItemDetailDTO> itemdetailarray = new System.Collections.Generic.List<ItemDetailDTO>();
        /// <summary>
        /// The audit Ids and dates have no initializers: the Ids start at 0 and the dates at
        /// DateTime.MinValue with Kind Unspecified. This differs from itemintroduceddate, which
        /// starts at the construction time in UTC.
        /// </summary>
        private int itemcreatedbyid;
        private System.DateTime itemcreatedon;
        private int itemmodifiedbyid;
        private System.DateTime itemmodifiedon;
        /// <summary>
        /// The creator and modifier names start null and are not looked up from the Ids; each is
        /// stored only when set.
        /// </summary>
        private string itemcreatedbyname;
        private string itemmodifiedbyname;
        /// <summary>
        /// Sort order and version are short, status and source type are byte, and the count is
        /// long, so each keeps its own range. For example, a version above 32767 cannot be stored
        /// without wrapping or an explicit checked conversion by the caller.
        /// </summary>
        private short itemsortorder;
        private byte itemstatus;
        private short itemversion;
        private byte itemsourcetype;
        private long itemcount;

    #region Material Picker
        /// <summary>
        /// The raw material item and SKU Ids start at -1, and the quantity starts at 0. These seven
        /// fields are set and read like every other field.
        /// </summary>
        private int rawmaterialitemid = -1;
        private string rawmaterialitemcode;
        private string rawmaterialitemname;
        private int rawmaterialskuid = -1;
        private string rawmaterialskucode;
        private string rawmaterialskuname;
        private double rawmaterialquantity;
    #endregion
        /// <summary>
        /// The asset flag, the two link-type bytes and the two asset references are independent.
        /// Setting ItemIsAsset to 0 does not clear AssetTypeId or AssetId.
        /// </summary>
        private byte itemisasset;
        private int assettypeid = -1;
        private string assettypecode;
        private string assettypename;
        private byte itemassetlinktype;
        private byte itemassetbatchlinktype;
        private int assetid = -1;
        private string assetcode;
        private string assetname;
        /// <summary>
        /// Nesting plan Id starts at -1, and its code starts null.
        /// </summary>
        private int nestingplanid = -1;
        private string nestingplancode;
        private string nestingplandescription;

        /// <summary>
        /// An int, while the matching flag itemisstockposting is a byte. They are not linked, just
        /// like the other Temp and Item pairs.
        /// </summary>
        private int tempisstockposting;
        /// <summary>
        /// A decimal, while ItemLastPurchaseRate is a double. Converting a double into this field
        /// needs an explicit cast, and that cast throws OverflowException for NaN, infinity or
        /// values outside the decimal range.
        /// </summary>
        private decimal templastpurchaserate;

        /// <summary>
        /// The two type bytes start at 0. The tariff and table references after them start at -1
        /// for their Ids.
        /// </summary>
        private byte itemgsttype;
        private byte itemitctype;
        private int gsttariffid = -1;
        private string gsttariffcode;
        private string gsttariffname;
        private int gsttableid = -1;
        private string gsttablecode;
        private string gsttablename;

        /// <summary>
        /// Color and size-set-detail references start at -1. The size detail carries a size text in
        /// place of a code and name.
        /// </summary>
        private int colorid = -1;
        private string colorcode;
        private string colorname;
        private int sizesetdetailid = -1;
        private string sizesetdetailsize;
        /// <summary>
        /// Stored apart from itemtollerancevalue; setting one leaves the other unchanged.
        /// </summary>
        private double itembomtollerancevalue;

        /// <summary>
        /// Call set and default BOM references follow the Id, Code and Name pattern with the Id at
        /// -1.
        /// </summary>
        private int callsetid = -1;
        private string callsetcode;
        private string callsetname;

        private int defaultbomid = -1;
        private string defaultbomcode;
        private string defaultbomname;

        /// <summary>
        /// The revised-from item reference starts at -1 and is not tied to itemisitemrevised; a
        /// caller can set either one without the other.
        /// </summary>
        private int revisedfromitemid = -1;
        private string revisedfromitemcode;
        private string revisedfromitemname;
        /// <summary>
        /// The revision number is a string starting as "", while itemdrawingrevisionnumber below is
        /// a byte starting at 0. The two are separate values of different types.
        /// </summary>
        private string itemrevisionnumber = "";
        private string itemthumbnail;
        /// <summary>
        /// Both ints start at 1, so a new DTO reports 1 for PostingIntoItemStock and
        /// AutoGenItemName until a caller changes them.
        /// </summary>
        private int postingintoitemstock = 1;
        private int autogenitemname = 1;
        /// <summary>
        /// Declared as IList but created as a List, so the ItemAddon property exposes only the
        /// IList surface even though the object behind it is a List.
        /// </summary>
        private IList<ItemAddon> itemaddon = new List<ItemAddon>();
        /// <summary>
        /// A fresh empty list per instance, exposed through the ItemStockDTO property, which has
        /// the same name as its element type.
        /// </summary>
        private System.Collections.Generic.List<TalraVia.DTO.ItemStock.ItemStockDTO> itemstockdto = new System.Collections.Generic.List<ItemStockDTO>();

        /// <summary>
        /// Quality plan reference starts as "", and the samples percentage is an int, so fractions
        /// such as 12.5 cannot be stored in it.
        /// </summary>
        private string itemqualityplanreferenceno = "";
        private int itemsamplespercentage;
        /// <summary>
        /// A decimal pack conversion value kept apart from the double itemconversionfactor. Neither
        /// is copied into the other.
        /// </summary>
        private decimal temppackconversionfactor;
        /// <summary>
        /// The explicit 0 matches the byte default, so a new DTO reports 0 either way.
        /// </summary>
        private byte itemreservationtype = 0;

        /// <summary>
        /// Activity reference follows the Id, Code and Name pattern and is independent of the byte
        /// itemisactivity flag.
        /// </summary>
        private int activityid = -1;
        private string activitycode;
        private string activityname;
        private byte itemisewtype;
        private int ewcategoryid = -1;
        private string ewcategorycode;
        private string ewcategoryname;
        /// <summary>
        /// The from and to prices are unchecked doubles, so a caller can store a from value above
        /// the to value.
        /// </summary>
        private double itemewpricefrom;
        private double itemewpriceto;
        /// <summary>
        /// Month counts are short; an unchecked cast of an int outside -32768 to 32767 wraps before
        /// it reaches the setter.
        /// </summary>
        private short itemcomprehensivemonths;
        private short itemnoncomprehensivemonths;
        private int ewvendorid = -1;
        private string ewvendorcode;
        private string ewvendorname;
        private short itemmaxmonths;
        private byte itemisewown;
        /// <summary>
        /// The explicit 0 equals the byte default. The periods count next to it is a short starting
        /// at 0.
        /// </summary>
        private byte itemisprepaid = 0;
        private short itemnoofperiods;
        /// <summary>
        /// This reference has only an Id and a Name, with no Code, so Code-based handling used for
        /// the other groups has nothing to read here.
        /// </summary>
        private int deferalplanid = -1;
        private string deferalplanname;
        /// <summary>
        /// Size set, measure type, SKU setting and supply group are further Id, Code and Name
        /// groups, each Id starting at -1.
        /// </summary>
        private int sizesetid = -1;
        private string sizesetcode;
        private string sizesetname;
        private int measuretypeid = -1;
        private string measuretypecode;
        private string measuretypename;
        private int skusettingid = -1;
        private string skusettingcode;
        private string skusettingname;
        private int supplygroupid =-1;
        private string supplygroupcode;
        private string supplygroupname;
        /// <summary>
        /// A fresh empty list per instance, exposed through ItemAliasDTOs.
        /// </summary>
        private List<ItemAliasDTO> itemaliasdtos = new List<ItemAliasDTO>();
        /// <summary>
        /// A decimal, unlike the double quantities used for planning fields above.
        /// </summary>
        private decimal tempproductionquantity;
       
        /// <summary>
        /// A byte, so the largest value it holds is 255; a cast from a larger int wraps, for
        /// example (byte)256 gives 0.
        /// </summary>
        private byte itemdrawingrevisionnumber = 0;
        /// <summary>
        /// Shape and material references follow the Id, Code and Name pattern with the Id at -1.
        /// </summary>
        private int shapeid =-1;
        private string shapecode;
        private string shapename;
        private int materialid = -1;
        private string materialcode;
        private string materialname;
        /// <summary>
        /// Five doubles starting at 0, each read and written on its own.
        /// </summary>
        private double itemd1;
        private double itemd2;
        private double itemd3;
        private double itemd4;
        private double itemd5;
        /// <summary>
        /// Each of the five display-unit groups has its own Id starting at -1 and its own code and
        /// name. Setting one group's Id changes nothing in the other four.
        /// </summary>
        private int d1displayunitid = -1;
        private string d1displayunitcode;
        private string d1displayunitname;
        private int d2displayunitid = -1;
        private string d2displayunitcode;
        private string d2displayunitname;
        private int d3displayunitid = -1;
        private string d3displayunitcode;
        private string d3displayunitname;
        private int d4displayunitid = -1;
        private string d4displayunitcode;
        private string d4displayunitname;
        private int d5displayunitid =-1;
        private string d5displayunitcode;
        private string d5displayunitname;
        /// <summary>
        /// Separate from itemd1 to itemd5 above. Nothing here converts between a value and its
        /// display value, so both must be set by the caller.
        /// </summary>
        private double itemdisplayd1;
        private double itemdisplayd2;
        private double itemdisplayd3;
        private double itemdisplayd4;
        private double itemdisplayd5;
        /// <summary>
        /// Standard length base and the per-meter weight and volume are independent doubles
        /// starting at 0; none is computed from another.
        /// </summary>
        private double itemstandardlengthbase;
        private double itemweightpermeter;
        private double itemvolumepermeter;


        /// <summary>
        /// Returns 0 on a new DTO because itemid has no initializer, unlike the referenced Ids,
        /// which return -1.
        /// </summary>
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
        public string ItemShortName
        {
            get { return itemshortname; }
            set { itemshortname = value; }
        }
        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }
        /// <summary>
        /// Writing a new Id does not clear or refresh ItemTypeCode or ItemTypeName.
        /// </summary>
        public int ItemTypeId
        {
            get { return itemtypeid; }
            set { itemtypeid = value; }
        }
        public string ItemTypeCode
        {
            get { return itemtypecode; }
            set { itemtypecode = value; }
        }
        public string ItemTypeName
        {
            get { return itemtypename; }
            set { itemtypename = value; }
        }

        public int DutyFormTypeId
        {
            get { return dutyformtypeid; }
            set { dutyformtypeid = value; }
        }
        public string DutyFormTypeCode
        {
            get { return dutyformtypecode; }
            set { dutyformtypecode = value; }
        }
        public string DutyFormTypeName
        {
            get { return dutyformtypename; }
            set { dutyformtypename = value; }
        }

        /// <summary>
        /// Any byte is stored as given; nothing checks for 0 or 1.
        /// </summary>
        public byte ItemIsSaleableItem
        {
            get { return itemissaleableitem; }
            set { itemissaleableitem = value; }
        }

        public byte ItemIsActivity
        {
            get { return itemisactivity; }
            set { itemisactivity = value; }
        }

        public int CodeCategoryId
        {
            get { return codecategoryid; }
            set { codecategoryid = value; }
        }

        public string CodeCategoryCategoryCode
        {
            get { return codecategorycategorycode; }
            set { codecategorycategorycode = value; }
        }

        public string CodeCategoryCategoryName
        {
            get { return codecategorycategoryname; }
            set { codecategorycategoryname = value; }
        }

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
      
        public int PriceCategoryId
        {
            get { return pricecategoryid; }
            set { pricecategoryid = value; }
        }

        public string PriceCategoryCode
        {
            get { return pricecategorycode; }
            set { pricecategorycode = value; }
        }

        public string PriceCategoryName
        {
            get { return pricecategoryname; }
            set { pricecategoryname = value; }
        }

        public int MaterialGroupId
        {
            get { return materialgroupid; }
            set { materialgroupid = value; }
        }

        public string MaterialGroupCode
        {
            get { return materialgroupcode; }
            set { materialgroupcode = value; }
        }

        public string MaterialGroupName
        {
            get { return materialgroupname; }
            set { materialgroupname = value; }
        }

        public int ProcessGroupId
        {
            get { return processgroupid; }
            set { processgroupid = value; }
        }

        /// <summary>
        /// The field starts as "", but this setter stores whatever it receives, so the property can
        /// still become null.
        /// </summary>
        public string ProcessGroupCode
        {
            get { return processgroupcode; }
            set { processgroupcode = value; }
        }

        public string ProcessGroupName
        {
            get { return processgroupname; }
            set { processgroupname = value; }
        }

        public string ProcessGroupProcessGroupNumber
        {
            get { return processgroupprocessgroupnumber; }
            set { processgroupprocessgroupnumber = value; }
        }

        public int MaterialAccountId
        {
            get { return materialaccountid; }
            set { materialaccountid = value; }
        }

        public string MaterialAccountCode
        {
            get { return materialaccountcode; }
            set { materialaccountcode = value; }
        }

        public string MaterialAccountName
        {
            get { return materialaccountname; }
            set { materialaccountname = value; }
        }

        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }

        public string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }

        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }

        public int DefaultSKUId
        {
            get { return defaultskuid; }
            set { defaultskuid = value; }
        }

        public string DefaultSKUCode
        {
            get { return defaultskucode; }
            set { defaultskucode = value; }
        }

        public string DefaultSKUName
        {
            get { return defaultskuname; }
            set { defaultskuname = value; }
        }

        public int PurchaseUOMId
        {
            get { return purchaseuomid; }
            set { purchaseuomid = value; }
        }

        public string PurchaseUOMCode
        {
            get { return purchaseuomcode; }
            set { purchaseuomcode = value; }
        }

        public string PurchaseUOMName
        {
            get { return purchaseuomname; }
            set { purchaseuomname = value; }
        }

        public int StockUOMId
        {
            get { return stockuomid; }
            set { stockuomid = value; }
        }

        public string StockUOMCode
        {
            get { return stockuomcode; }
            set { stockuomcode = value; }
        }

        public string StockUOMName
        {
            get { return stockuomname; }
            set { stockuomname = value; }
        }

        public int UOMSetId
        {
            get { return uomsetid; }
            set { uomsetid = value; }
        }

        public string UOMSetCode
        {
            get { return uomsetcode; }
            set { uomsetcode = value; }
        }

        public string UOMSetName
        {
            get { return uomsetname; }
            set { uomsetname = value; }
        }

        public int PackSetId
        {
            get { return packsetid; }
            set { packsetid = value; }
        }

        public string PackSetCode
        {
            get { return packsetcode; }
            set { packsetcode = value; }
        }

        public string PackSetName
        {
            get { return packsetname; }
            set { packsetname = value; }
        }

        public int DefaultPackId
        {
            get { return defaultpackid; }
            set { defaultpackid = value; }
        }

        public string DefaultPackCode
        {
            get { return defaultpackcode; }
            set { defaultpackcode = value; }
        }

        public string DefaultPackName
        {
            get { return defaultpackname; }
            set { defaultpackname = value; }
        }

        public int QualityParameterSetId
        {
            get { return qualityparametersetid; }
            set { qualityparametersetid = value; }
        }

        public string QualityParameterSetCode
        {
            get { return qualityparametersetcode; }
            set { qualityparametersetcode = value; }
        }

        public string QualityParameterSetName
        {
            get { return qualityparametersetname; }
            set { qualityparametersetname = value; }
        }

        public int LinkItemId
        {
            get { return linkitemid; }
            set { linkitemid = value; }
        }

        public string LinkItemCode
        {
            get { return linkitemcode; }
            set { linkitemcode = value; }
        }

        public string LinkItemName
        {
            get { return linkitemname; }
            set { linkitemname = value; }
        }

        public int TaxTableId
        {
            get { return taxtableid; }
            set { taxtableid = value; }
        }

        public string TaxTableCode
        {
            get { return taxtablecode; }
            set { taxtablecode = value; }
        }

        public string TaxTableName
        {
            get { return taxtablename; }
            set { taxtablename = value; }
        }

        public int RoutingId
        {
            get { return routingid; }
            set { routingid = value; }
        }

        public string RoutingCode
        {
            get { return routingcode; }
            set { routingcode = value; }
        }

        public string RoutingName
        {
            get { return routingname; }
            set { routingname = value; }
        }

        public byte ItemIsExciseApplicable
        {
            get { return itemisexciseapplicable; }
            set { itemisexciseapplicable = value; }
        }

        /// <summary>
        /// On a fresh DTO this returns the UTC construction time, not DateTime.MinValue like
        /// ItemCreatedOn.
        /// </summary>
        public DateTime ItemIntroducedDate
        {
            get { return itemintroduceddate; }
            set { itemintroduceddate = value; }
        }

        public byte ItemItemorTemplate
{
  get { return itemitemortemplate; }
  set { itemitemortemplate = value; }
}

public string ItemDrawingNumber
        {
            get { return itemdrawingnumber; }
            set { itemdrawingnumber = value; }
        }

        public string ItemCatalogueNumber
        {
            get { return itemcataloguenumber; }
            set { itemcataloguenumber = value; }
        }

        public byte ItemIsItemRevised
{
  get { return itemisitemrevised; }
  set { itemisitemrevised = value; }
}

public DateTime ItemItemRevisedFrom
        {
            get { return itemitemrevisedfrom; }
            set { itemitemrevisedfrom = value; }
        }

        public DateTime ItemItemRevisedTo
        {
            get { return itemitemrevisedto; }
            set { itemitemrevisedto = value; }
        }

        public byte ItemIsDutyApplicable
{
  get { return itemisdutyapplicable; }
  set { itemisdutyapplicable = value; }
}

public byte ItemIsCENVATApplicable
{
  get { return itemiscenvatapplicable; }
  set { itemiscenvatapplicable = value; }
}

public int DutyTableId
        {
            get { return dutytableid; }
            set { dutytableid = value; }
        }

        public string DutyTableCode
        {
            get { return dutytablecode; }
            set { dutytablecode = value; }
        }

        public string DutyTableName
        {
            get { return dutytablename; }
            set { dutytablename = value; }
        }

        public byte ItemIsTaxTypeChangeable
{
  get { return itemistaxtypechangeable; }
  set { itemistaxtypechangeable = value; }
}

public byte ItemVATClaimType
{
  get { return itemvatclaimtype; }
  set { itemvatclaimtype = value; }
}

public byte ItemIsTransactable
{
  get { return itemistransactable; }
  set { itemistransactable = value; }
}

public byte ItemIsPurchasable
{
  get { return itemispurchasable; }
  set { itemispurchasable = value; }
}

public byte ItemIsInternalOrder
{
  get { return itemisinternalorder; }
  set { itemisinternalorder = value; }
}

public byte ItemIsBuyBack
{
  get { return itemisbuyback; }
  set { itemisbuyback = value; }
}

public byte ItemIsVariablesizeItem
{
  get { return itemisvariablesizeitem; }
  set { itemisvariablesizeitem = value; }
}

/// <summary>
/// Reads 1 on a fresh DTO because of the field initializer.
/// </summary>
public byte ItemIsSpare
{
  get { return itemisspare; }
  set { itemisspare = value; }
}

public byte ItemIsBuyWithoutOrder
{
  get { return itemisbuywithoutorder; }
  set { itemisbuywithoutorder = value; }
}

public byte ItemBOMType
{
  get { return itembomtype; }
  set { itembomtype = value; }
}

public byte ItemIsPackingsDetailsRequired
{
  get { return itemispackingsdetailsrequired; }
  set { itemispackingsdetailsrequired = value; }
}

public double ItemCaseCount
{
  get { return itemcasecount; }
  set { itemcasecount = value; }
}

public byte ItemMasterPlanMethod
{
  get { return itemmasterplanmethod; }
  set { itemmasterplanmethod = value; }
}

public byte ItemMRPPlanMethod
{
  get { return itemmrpplanmethod; }
  set { itemmrpplanmethod = value; }
}

/// <summary>
/// A short property, so callers holding an int must cast; an unchecked cast of 40000 yields -25536.
/// </summary>
public short ItemLeadTime
{
  get { return itemleadtime; }
  set { itemleadtime = value; }
}

public short ItemReviewPeriod
{
  get { return itemreviewperiod; }
  set { itemreviewperiod = value; }
}

public double ItemMinimumOrderQuantity
{
  get { return itemminimumorderquantity; }
  set { itemminimumorderquantity = value; }
}

public double ItemMinLevel
{
  get { return itemminlevel; }
  set { itemminlevel = value; }
}

public double ItemMaxLevel
{
  get { return itemmaxlevel; }
  set { itemmaxlevel = value; }
}

public double ItemLotSize
{
  get { return itemlotsize; }
  set { itemlotsize = value; }
}

public byte ItemRateType
{
  get { return itemratetype; }
  set { itemratetype = value; }
}

public byte ItemPriceForType
{
  get { return itempricefortype; }
  set { itempricefortype = value; }
}

public double ItemLinkVariation
{
  get { return itemlinkvariation; }
  set { itemlinkvariation = value; }
}

        public string ItemPricingReferenceNumber
        {
            get { return itempricingreferencenumber; }
            set { itempricingreferencenumber = value; }
        }

        public byte ItemIsDiscountApplicable
{
  get { return itemisdiscountapplicable; }
  set { itemisdiscountapplicable = value; }
}

public double ItemMaximumDiscountPercentage
{
  get { return itemmaximumdiscountpercentage; }
  set { itemmaximumdiscountpercentage = value; }
}

public byte ItemIsFreeApplicable
{
  get { return itemisfreeapplicable; }
  set { itemisfreeapplicable = value; }
}

public double ItemMRPRate
{
  get { return itemmrprate; }
  set { itemmrprate = value; }
}

public byte ItemInspectionType
{
  get { return iteminspectiontype; }
  set { iteminspectiontype = value; }
}

/// <summary>
/// Reads 1 on a fresh DTO.
/// </summary>
public byte ItemIsExpirytrackingRequired
{
  get { return itemisexpirytrackingrequired; }
  set { itemisexpirytrackingrequired = value; }
}

public short ItemLifeinDays
{
  get { return itemlifeindays; }
  set { itemlifeindays = value; }
}

public byte ItemIsServiceApplicable
{
  get { return itemisserviceapplicable; }
  set { itemisserviceapplicable = value; }
}

public byte ItemIsWarrantyApplicable
{
  get { return itemiswarrantyapplicable; }
  set { itemiswarrantyapplicable = value; }
}

public short ItemWarrantyPeriod
{
  get { return itemwarrantyperiod; }
  set { itemwarrantyperiod = value; }
}

public byte ItemIsPostToCustomerProduct
{
  get { return itemisposttocustomerproduct; }
  set { itemisposttocustomerproduct = value; }
}

public byte ItemIsInstallationTrackingRequired
{
  get { return itemisinstallationtrackingrequired; }
  set { itemisinstallationtrackingrequired = value; }
}

public byte ItemIsDefectiveToBeReturned
{
  get { return itemisdefectivetobereturned; }
  set { itemisdefectivetobereturned = value; }
}


        /// <summary>
        /// Typed int, unlike the byte flags around it, so code moving the value into a byte field
        /// or variable needs a cast.
        /// </summary>
        public int ItemIsSKUTrackingapplicable
{
  get { return itemisskutrackingapplicable; }
  set { itemisskutrackingapplicable = value; }
}

public byte ItemIsStyleApplicable
{
  get { return itemisstyleapplicable; }
  set { itemisstyleapplicable = value; }
}

public byte ItemIsColorApplicable
{
  get { return itemiscolorapplicable; }
  set { itemiscolorapplicable = value; }
}

public byte ItemIsSizeApplicable
{
  get { return itemissizeapplicable; }
  set { itemissizeapplicable = value; }
}

public byte ItemIsProcessApplicable
{
  get { return itemisprocessapplicable; }
  set { itemisprocessapplicable = value; }
}

public byte ItemIsMakeApplicable
{
  get { return itemismakeapplicable; }
  set { itemismakeapplicable = value; }
}

public byte ItemIsPricePointApplicable
{
  get { return itemispricepointapplicable; }
  set { itemispricepointapplicable = value; }
}

public byte ItemIsGradeApplicable
{
  get { return itemisgradeapplicable; }
  set { itemisgradeapplicable = value; }
}

public byte ItemIsSeasonApplicable
{
  get { return itemisseasonapplicable; }
  set { itemisseasonapplicable = value; }
}

public double ItemHeight
{
  get { return itemheight; }
  set { itemheight = value; }
}

public double ItemWeight
{
  get { return itemweight; }
  set { itemweight = value; }
}

public double ItemLength
{
  get { return itemlength; }
  set { itemlength = value; }
}

public double ItemBreath
{
  get { return itembreath; }
  set { itembreath = value; }
}

public double ItemThickness
{
  get { return itemthickness; }
  set { itemthickness = value; }
}

public byte ItemIsStockPosting
{
  get { return itemisstockposting; }
  set { itemisstockposting = value; }
}

/// <summary>
/// Reads and writes only the byte field; TempIsBatchStock is left unchanged.
/// </summary>
public byte ItemIsBatchStock
{
  get { return itemisbatchstock; }
  set { itemisbatchstock = value; }
}

public byte ItemIsUniqueBatch
{
  get { return itemisuniquebatch; }
  set { itemisuniquebatch = value; }
}

public byte ItemStockValuationType
{
  get { return itemstockvaluationtype; }
  set { itemstockvaluationtype = value; }
}

public byte ItemTolleranceType
{
  get { return itemtollerancetype; }
  set { itemtollerancetype = value; }
}

public double ItemTolleranceValue
{
  get { return itemtollerancevalue; }
  set { itemtollerancevalue = value; }
}

public double ItemConversionFactor
{
  get { return itemconversionfactor; }
  set { itemconversionfactor = value; }
}

public double ItemPurchaseRate
{
  get { return itempurchaserate; }
  set { itempurchaserate = value; }
}

public double ItemPurchaseRateInclusive
{
  get { return itempurchaserateinclusive; }
  set { itempurchaserateinclusive = value; }
}

public double ItemPurchaseCostNLC
{
  get { return itempurchasecostnlc; }
  set { itempurchasecostnlc = value; }
}

public double ItemSalesRate
{
  get { return itemsalesrate; }
  set { itemsalesrate = value; }
}

public double ItemSalesRateInclusive
{
  get { return itemsalesrateinclusive; }
  set { itemsalesrateinclusive = value; }
}

public int PlannerId
        {
            get { return plannerid; }
            set { plannerid = value; }
        }

        public string PlannerCode
        {
            get { return plannercode; }
            set { plannercode = value; }
        }

        public string PlannerName
        {
            get { return plannername; }
            set { plannername = value; }
        }

        public int ProcurmentInchargeId
        {
            get { return procurmentinchargeid; }
            set { procurmentinchargeid = value; }
        }

        public string ProcurmentInchargeCode
        {
            get { return procurmentinchargecode; }
            set { procurmentinchargecode = value; }
        }

        public string ProcurmentInchargeName
        {
            get { return procurmentinchargename; }
            set { procurmentinchargename = value; }
        }

        public byte ItemProductionNature
{
  get { return itemproductionnature; }
  set { itemproductionnature = value; }
}

public byte ItemIsMakeOrBuy
{
  get { return itemismakeorbuy; }
  set { itemismakeorbuy = value; }
}

public byte ItemIsManufacturable
{
  get { return itemismanufacturable; }
  set { itemismanufacturable = value; }
}


public byte ItemIsBulkIssueItem
{
  get { return itemisbulkissueitem; }
  set { itemisbulkissueitem = value; }
}

public double ItemShrinkagePercentage
{
  get { return itemshrinkagepercentage; }
  set { itemshrinkagepercentage = value; }
}

public double ItemComponentYield
{
  get { return itemcomponentyield; }
  set { itemcomponentyield = value; }
}

public double ItemPreProcessingLeadTime
{
  get { return itempreprocessingleadtime; }
  set { itempreprocessingleadtime = value; }
}

public double ItemProcessingLeadTime
{
  get { return itemprocessingleadtime; }
  set { itemprocessingleadtime = value; }
}

public double ItemPostProcessingLeadTime
{
  get { return itempostprocessingleadtime; }
  set { itempostprocessingleadtime = value; }
}

public double ItemLeadTimeLotSize
{
  get { return itemleadtimelotsize; }
  set { itemleadtimelotsize = value; }
}

public double ItemFixedLeadTime
{
  get { return itemfixedleadtime; }
  set { itemfixedleadtime = value; }
}

public double ItemVariableLeadTime
{
  get { return itemvariableleadtime; }
  set { itemvariableleadtime = value; }
}

public double ItemVariableQuantity
{
  get { return itemvariablequantity; }
  set { itemvariablequantity = value; }
}

public double ItemManufacturingLeadTime
{
  get { return itemmanufacturingleadtime; }
  set { itemmanufacturingleadtime = value; }
}

public double ItemLeadTimeOffSet
{
  get { return itemleadtimeoffset; }
  set { itemleadtimeoffset = value; }
}

public double ItemBOMYieldPercentage
{
  get { return itembomyieldpercentage; }
  set { itembomyieldpercentage = value; }
}

public byte ItemSafetyStockMethod
{
  get { return itemsafetystockmethod; }
  set { itemsafetystockmethod = value; }
}

public double ItemSafetyDays
{
  get { return itemsafetydays; }
  set { itemsafetydays = value; }
}

public double ItemMRPPlannedPercentage
{
  get { return itemmrpplannedpercentage; }
  set { itemmrpplannedpercentage = value; }
}

public byte ItemLotMethod
{
  get { return itemlotmethod; }
  set { itemlotmethod = value; }
}

public byte ItemInventoryMethod
{
  get { return iteminventorymethod; }
  set { iteminventorymethod = value; }
}

public byte ItemLowestLevelInBOM
{
  get { return itemlowestlevelinbom; }
  set { itemlowestlevelinbom = value; }
}

public byte ItemIsBinTrackingRequired
{
  get { return itemisbintrackingrequired; }
  set { itemisbintrackingrequired = value; }
}

public int DutyTariffId
{
  get { return dutytariffid; }
  set { dutytariffid = value; }
}

public string DutyTariffCode
{
  get { return dutytariffcode; }
  set { dutytariffcode = value; }
}

public string DutyTariffName
{
  get { return dutytariffname; }
  set { dutytariffname = value; }
}

public string ItemDefaultCmsId
{
  get { return itemdefaultcmsid; }
  set { itemdefaultcmsid = value; }
}

public int VatCommodityId
{
  get { return vatcommodityid; }
  set { vatcommodityid = value; }
}

public string VatCommodityCode
{
  get { return vatcommoditycode; }
  set { vatcommoditycode = value; }
}

public string VatCommodityName
{
  get { return vatcommodityname; }
  set { vatcommodityname = value; }
}

/// <summary>
/// The getter hands out the same list object the DTO holds, so adding to the returned list changes
/// this DTO. The setter replaces the reference with no null check, so assigning null makes later
/// reads return null.
/// </summary>
public List<TalraVia.DTO.Item.ItemDetailDTO> ItemDetailArray
{
 get { return itemdetailarray; }
 set { itemdetailarray = value; }
}

public int ItemCreatedById
{
  get { return itemcreatedbyid; }
  set { itemcreatedbyid = value; }
}

/// <summary>
/// Starts at DateTime.MinValue, because its field has no initializer.
/// </summary>
public DateTime ItemCreatedOn
{
  get { return itemcreatedon; }
  set { itemcreatedon = value; }
}

public string ItemCreatedByName
        {
            get { return itemcreatedbyname; }
            set { itemcreatedbyname = value; }
        }

        public int ItemModifiedById
{
  get { return itemmodifiedbyid; }
  set { itemmodifiedbyid = value; }
}

public string ItemModifiedByName
        {
            get { return itemmodifiedbyname; }
            set { itemmodifiedbyname = value; }
        }

public DateTime ItemModifiedOn
        {
            get { return itemmodifiedon; }
            set { itemmodifiedon = value; }
        }

public short ItemSortOrder
{
  get { return itemsortorder; }
  set { itemsortorder = value; }
}

public byte ItemStatus
{
       get { return itemstatus; }
       set { itemstatus = value; }
}

public short ItemVersion
{
       get { return itemversion; }
       set { itemversion = value; }
}

public byte ItemSourceType
{
       get { return itemsourcetype; }
       set { itemsourcetype = value; }
}

/// <summary>
/// A long, so counts beyond the int range fit without overflow.
/// </summary>
public long ItemCount
{
       get { return itemcount; }
       set { itemcount = value; }
}

public int RawMaterialItemId
        {
            get { return rawmaterialitemid; }
            set { rawmaterialitemid = value; }
        }

        public string RawMaterialItemCode
        {
            get { return rawmaterialitemcode; }
            set { rawmaterialitemcode = value; }
        }

        public string RawMaterialItemName
        {
            get { return rawmaterialitemname; }
            set { rawmaterialitemname = value; }
        }

        public int RawMaterialSKUId
        {
            get { return rawmaterialskuid; }
            set { rawmaterialskuid = value; }
        }

        public string RawMaterialSKUCode
        {
            get { return rawmaterialskucode; }
            set { rawmaterialskucode = value; }
        }

        public string RawMaterialSKUName
        {
            get { return rawmaterialskuname; }
            set { rawmaterialskuname = value; }
        }

        public double RawMaterialQuantity
        {
            get { return rawmaterialquantity; }
            set { rawmaterialquantity = value; }
        }


        public int NestingPlanId
        {
            get { return nestingplanid; }
            set { nestingplanid = value; }
        }

        public string NestingPlanCode
        {
            get { return nestingplancode; }
            set { nestingplancode = value; }
        }

        public int PurchaseCurrencyId
        {
            get { return purchasecurrencyid; }
            set { purchasecurrencyid = value; }
        }

        public string PurchaseCurrencyCode
        {
            get { return purchasecurrencycode; }
            set { purchasecurrencycode = value; }
        }

        public string PurchaseCurrencyName
        {
            get { return purchasecurrencyname; }
            set { purchasecurrencyname = value; }
        }

public double ItemLastPurchaseRate
{
  get { return itemlastpurchaserate; }
  set { itemlastpurchaserate = value; }
}

public int LastPurchaseCurrencyId
        {
            get { return lastpurchasecurrencyid; }
            set { lastpurchasecurrencyid = value; }
        }

        public string LastPurchaseCurrencyCode
        {
            get { return lastpurchasecurrencycode; }
            set { lastpurchasecurrencycode = value; }
        }

        public string LastPurchaseCurrencyName
        {
            get { return lastpurchasecurrencyname; }
            set { lastpurchasecurrencyname = value; }
        }

        public int PlanningGroupId
        {
            get { return planninggroupid; }
            set { planninggroupid = value; }
        }

        public string PlanningGroupCode
        {
            get { return planninggroupcode; }
            set { planninggroupcode = value; }
        }

        public string PlanningGroupName
        {
            get { return planninggroupname; }
            set { planninggroupname = value; }
        }

public byte ItemIsAsset
{
  get { return itemisasset; }
  set { itemisasset = value; }
}

public int AssetTypeId
        {
            get { return assettypeid; }
            set { assettypeid = value; }
        }

        public string AssetTypeCode
        {
            get { return assettypecode; }
            set { assettypecode = value; }
        }

        public string AssetTypeName
        {
            get { return assettypename; }
            set { assettypename = value; }
        }

public byte ItemAssetLinkType
{
  get { return itemassetlinktype; }
  set { itemassetlinktype = value; }
}

public byte ItemAssetBatchLinkType
{
  get { return itemassetbatchlinktype; }
  set { itemassetbatchlinktype = value; }
}

public int AssetId
        {
            get { return assetid; }
            set { assetid = value; }
        }

        public string AssetCode
        {
            get { return assetcode; }
            set { assetcode = value; }
        }

        public string AssetName
        {
            get { return assetname; }
            set { assetname = value; }
        }

        public int DefaultBOMId
        {
            get { return defaultbomid; }
            set { defaultbomid = value; }
        }

        public string DefaultBOMCode
        {
            get { return defaultbomcode; }
            set { defaultbomcode = value; }
        }

        public string DefaultBOMName
        {
            get { return defaultbomname; }
            set { defaultbomname = value; }
        }

        public int CallSetId
        {
            get { return callsetid; }
            set { callsetid = value; }
        }

        public string CallSetCode
        {
            get { return callsetcode; }
            set { callsetcode = value; }
        }

        public string CallSetName
        {
            get { return callsetname; }
            set { callsetname = value; }
        }

public byte ItemGSTType
{
  get { return itemgsttype; }
  set { itemgsttype = value; }
}

public byte ItemITCType
{
  get { return itemitctype; }
  set { itemitctype = value; }
}

public int GSTTariffId
        {
            get { return gsttariffid; }
            set { gsttariffid = value; }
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

        public int GSTTableId
        {
            get { return gsttableid; }
            set { gsttableid = value; }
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

        public int ColorId
        {
            get { return colorid; }
            set { colorid = value; }
        }

        public string ColorCode
        {
            get { return colorcode; }
            set { colorcode = value; }
        }

        public string ColorName
        {
            get { return colorname; }
            set { colorname = value; }
        }

        public int SizeSetDetailId
        {
            get { return sizesetdetailid; }
            set { sizesetdetailid = value; }
        }

        public string SizeSetDetailSize
        {
            get { return sizesetdetailsize; }
            set { sizesetdetailsize = value; }
        }

        /// <summary>
        /// Independent of ItemIsBatchStock; setting this int leaves the byte flag as it was.
        /// </summary>
        public int TempIsBatchStock
        {
            get { return tempisbatchstock; }
            set { tempisbatchstock = value; }
        }


        public int TempIsUniqueBatch
        {
            get { return tempisuniquebatch; }
            set { tempisuniquebatch = value; }
        }

        public int TempIsStockPosting
        {
            get { return tempisstockposting; }
            set { tempisstockposting = value; }
        }

        /// <summary>
        /// Virtual, so a subclass can override how the collection is read or written. As with the
        /// other list properties, the getter exposes the live collection and the setter accepts
        /// null.
        /// </summary>
        public virtual IList<ItemAddon> ItemAddon
        {
            get { return itemaddon; }
            set { itemaddon = value; }
        }

        /// <summary>
        /// A decimal property with no link to the double ItemLastPurchaseRate.
        /// </summary>
        public decimal TempLastPurchaseRate
        {
            get { return templastpurchaserate; }
            set { templastpurchaserate = value; }
        }

        /// <summary>
        /// Reads 1 on a fresh DTO, from its field initializer.
        /// </summary>
        public int PostingIntoItemStock
        {
            get { return postingintoitemstock; }
            set { postingintoitemstock = value; }
        }

        public int AutoGenItemName
        {
            get { return autogenitemname; }
            set { autogenitemname = value; }
        }


public double ItemBOMTolleranceValue
{
  get { return itembomtollerancevalue; }
  set { itembomtollerancevalue = value; }
}

/// <summary>
/// Virtual like ItemAddon. The getter returns the DTO's own list, so changes made through it show
/// in this DTO.
/// </summary>
public virtual List<ItemStockDTO> ItemStockDTO
        {
            get { return itemstockdto; }
            set { itemstockdto = value; }
        }

        public int ItemSamplesPercentage
        {
            get { return itemsamplespercentage; }
            set { itemsamplespercentage = value; }
        }

        public string ItemQualityPlanReferenceNo
        {
            get { return itemqualityplanreferenceno; }
            set { itemqualityplanreferenceno = value; }
        }

        /// <summary>
        /// Decimal, kept apart from the double ItemConversionFactor.
        /// </summary>
        public decimal TempPackConversionFactor
        {
            get { return temppackconversionfactor; }
            set { temppackconversionfactor = value; }
        }

        public int CycleClassId
{
  get { return cycleclassid; }
  set { cycleclassid = value; }
}

public string CycleClassCycleClasso
{
  get { return cycleclasscycleclasso; }
  set { cycleclasscycleclasso = value; }
}

public string CycleClassDescription
{
  get { return cycleclassdescription; }
  set { cycleclassdescription = value; }
}

    /// <summary>
    /// Reads 0 on a fresh DTO, set by its explicit initializer.
    /// </summary>
    public byte ItemReservationType
        {
            get { return itemreservationtype; }
            set { itemreservationtype = value; }
        } 

        public int ActivityId
        {
            get { return activityid; }
            set { activityid = value; }
        }

        public string ActivityCode
        {
            get { return activitycode; }
            set { activitycode = value; }
        }

        public string ActivityName
        {
            get { return activityname; }
            set { activityname = value; }
        }

public byte ItemIsEWType
{
  get { return itemisewtype; }
  set { itemisewtype = value; }
}

public int EWCategoryId
        {
            get { return ewcategoryid; }
            set { ewcategoryid = value; }
        }

        public string EWCategoryCode
        {
            get { return ewcategorycode; }
            set { ewcategorycode = value; }
        }

        public string EWCategoryName
        {
            get { return ewcategoryname; }
            set { ewcategoryname = value; }
        }

public double ItemEWPriceFrom
{
  get { return itemewpricefrom; }
  set { itemewpricefrom = value; }
}

public double ItemEWPriceTo
{
  get { return itemewpriceto; }
  set { itemewpriceto = value; }
}

public short ItemComprehensiveMonths
{
  get { return itemcomprehensivemonths; }
  set { itemcomprehensivemonths = value; }
}

public short ItemNonComprehensiveMonths
{
  get { return itemnoncomprehensivemonths; }
  set { itemnoncomprehensivemonths = value; }
}

public int EWVendorId
        {
            get { return ewvendorid; }
            set { ewvendorid = value; }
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

public short ItemMaxMonths
{
  get { return itemmaxmonths; }
  set { itemmaxmonths = value; }
}

public byte ItemIsEWOwn
{
  get { return itemisewown; }
  set { itemisewown = value; }
}

/// <summary>
/// Reads 0 on a fresh DTO; no setter ties it to ItemNoOfPeriods or DeferalPlanId.
/// </summary>
public byte ItemIsPrepaid
{
  get { return itemisprepaid; }
  set { itemisprepaid = value; }
}

public short ItemNoOfPeriods
{
  get { return itemnoofperiods; }
  set { itemnoofperiods = value; }
}

/// <summary>
/// Starts at -1, and the group has no Code property, only Id and Name.
/// </summary>
public int DeferalPlanId
        {
            get { return deferalplanid; }
            set { deferalplanid = value; }
        }

        public string DeferalPlanName
        {
            get { return deferalplanname; }
            set { deferalplanname = value; }
        }

public int SizeSetId
        {
            get { return sizesetid; }
            set { sizesetid = value; }
        }

        public string SizeSetCode
        {
            get { return sizesetcode; }
            set { sizesetcode = value; }
        }

        public string SizeSetName
        {
            get { return sizesetname; }
            set { sizesetname = value; }
        }

public int MeasureTypeId
        {
            get { return measuretypeid; }
            set { measuretypeid = value; }
        }

        public string MeasureTypeCode
        {
            get { return measuretypecode; }
            set { measuretypecode = value; }
        }

        public string MeasureTypeName
        {
            get { return measuretypename; }
            set { measuretypename = value; }
        }

public int SKUSettingId
        {
            get { return skusettingid; }
            set { skusettingid = value; }
        }

        public string SKUSettingCode
        {
            get { return skusettingcode; }
            set { skusettingcode = value; }
        }

        public string SKUSettingName
        {
            get { return skusettingname; }
            set { skusettingname = value; }
        }

public int SupplyGroupId
        {
            get { return supplygroupid; }
            set { supplygroupid = value; }
        }

        public string SupplyGroupCode
        {
            get { return supplygroupcode; }
            set { supplygroupcode = value; }
        }

        public string SupplyGroupName
        {
            get { return supplygroupname; }
            set { supplygroupname = value; }
        }

/// <summary>
/// Returns the live list, so adding to it changes this DTO. Assigning null through the setter makes
/// later reads return null.
/// </summary>
public List<ItemAliasDTO> ItemAliasDTOs
        {
            get { return itemaliasdtos; }
            set { itemaliasdtos = value; }
        }  
        
        public decimal TempProductionQuantity
        {
            get { return tempproductionquantity; }
            set { tempproductionquantity = value; }
        }


public int RevisedFromItemId
        {
            get { return revisedfromitemid; }
            set { revisedfromitemid = value; }
        }

        public string RevisedFromItemCode
        {
            get { return revisedfromitemcode; }
            set { revisedfromitemcode = value; }
        }

        public string RevisedFromItemName
        {
            get { return revisedfromitemname; }
            set { revisedfromitemname = value; }
        }

/// <summary>
/// Reads "" on a fresh DTO, while ItemDrawingRevisionNumber reads 0.
/// </summary>
public string ItemRevisionNumber
{
  get { return itemrevisionnumber; }
  set { itemrevisionnumber = value; }
}

public string ItemThumbNail
{
  get { return itemthumbnail; }
  set { itemthumbnail = value; }
}

/// <summary>
/// A byte property, so only 0 to 255 can be stored.
/// </summary>
public byte ItemDrawingRevisionNumber
{
  get { return itemdrawingrevisionnumber; }
  set { itemdrawingrevisionnumber = value; }
}

public int ShapeId
        {
            get { return shapeid; }
            set { shapeid = value; }
        }

        public string ShapeCode
        {
            get { return shapecode; }
            set { shapecode = value; }
        }

        public string ShapeName
        {
            get { return shapename; }
            set { shapename = value; }
        }

public int MaterialId
        {
            get { return materialid; }
            set { materialid = value; }
        }

        public string MaterialCode
        {
            get { return materialcode; }
            set { materialcode = value; }
        }

        public string MaterialName
        {
            get { return materialname; }
            set { materialname = value; }
        }

/// <summary>
/// Stores the double as given; ItemDisplayD1 is a separate value.
/// </summary>
public double ItemD1
{
  get { return itemd1; }
  set { itemd1 = value; }
}

public double ItemD2
{
  get { return itemd2; }
  set { itemd2 = value; }
}

public double ItemD3
{
  get { return itemd3; }
  set { itemd3 = value; }
}

public double ItemD4
{
  get { return itemd4; }
  set { itemd4 = value; }
}

public double ItemD5
{
  get { return itemd5; }
  set { itemd5 = value; }
}

/// <summary>
/// Starts at -1; setting it leaves D1DisplayUnitCode and D1DisplayUnitName as they were.
/// </summary>
public int D1DisplayUnitId
        {
            get { return d1displayunitid; }
            set { d1displayunitid = value; }
        }

        public string D1DisplayUnitCode
        {
            get { return d1displayunitcode; }
            set { d1displayunitcode = value; }
        }

        public string D1DisplayUnitName
        {
            get { return d1displayunitname; }
            set { d1displayunitname = value; }
        }

public int D2DisplayUnitId
        {
            get { return d2displayunitid; }
            set { d2displayunitid = value; }
        }

        public string D2DisplayUnitCode
        {
            get { return d2displayunitcode; }
            set { d2displayunitcode = value; }
        }

        public string D2DisplayUnitName
        {
            get { return d2displayunitname; }
            set { d2displayunitname = value; }
        }


public int D3DisplayUnitId
        {
            get { return d3displayunitid; }
            set { d3displayunitid = value; }
        }

        public string D3DisplayUnitCode
        {
            get { return d3displayunitcode; }
            set { d3displayunitcode = value; }
        }

        public string D3DisplayUnitName
        {
            get { return d3displayunitname; }
            set { d3displayunitname = value; }
        }

public int D4DisplayUnitId
        {
            get { return d4displayunitid; }
            set { d4displayunitid = value; }
        }

        public string D4DisplayUnitCode
        {
            get { return d4displayunitcode; }
            set { d4displayunitcode = value; }
        }

        public string D4DisplayUnitName
        {
            get { return d4displayunitname; }
            set { d4displayunitname = value; }
        }

public int D5DisplayUnitId
        {
            get { return d5displayunitid; }
            set { d5displayunitid = value; }
        }

        public string D5DisplayUnitCode
        {
            get { return d5displayunitcode; }
            set { d5displayunitcode = value; }
        }

        public string D5DisplayUnitName
        {
            get { return d5displayunitname; }
            set { d5displayunitname = value; }
        }

/// <summary>
/// Independent of ItemD1; nothing here converts between the two.
/// </summary>
public double ItemDisplayD1
{
  get { return itemdisplayd1; }
  set { itemdisplayd1 = value; }
}

public double ItemDisplayD2
{
  get { return itemdisplayd2; }
  set { itemdisplayd2 = value; }
}

public double ItemDisplayD3
{
  get { return itemdisplayd3; }
  set { itemdisplayd3 = value; }
}

public double ItemDisplayD4
{
  get { return itemdisplayd4; }
  set { itemdisplayd4 = value; }
}

public double ItemDisplayD5
{
  get { return itemdisplayd5; }
  set { itemdisplayd5 = value; }
}

public double ItemStandardLengthBase
{
  get { return itemstandardlengthbase; }
  set { itemstandardlengthbase = value; }
}

public double ItemWeightPerMeter
{
  get { return itemweightpermeter; }
  set { itemweightpermeter = value; }
}

/// <summary>
/// Like the two properties before it, this is stored as given and not derived from the item's
/// weight or size values.
/// </summary>
public double ItemVolumePerMeter
{
  get { return itemvolumepermeter; }
  set { itemvolumepermeter = value; }
}
    }
}
