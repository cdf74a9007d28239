/*
 * Holds one item master record in flat form: the item's own attributes, plus an id, code and name
 * for each related record such as category, brand, unit of measure, tax table or routing. It
 * carries two nested collections, add-on rows and stock rows. The class has no methods and no
 * behaviour besides field initialisers. Each property reads or writes its private backing field
 * directly, and no property reads or changes another, so callers may set properties in any order.
 * The only rules the type keeps are its defaults at construction: most related-record ids start at
 * -1, while plain numeric fields start at zero.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.ItemStock;
using TalraVia.Poco;
namespace TalraVia.DTO.Item
{
    /// <summary>
    /// A freshly built instance is not blank. For example, `new ItemFlatDTO()` gives CategoryId -1,
    /// CategoryCode null, ItemCaseCount 0, PostingIntoItemStock 1, ItemDrawingNumber "" and empty
    /// ItemAddon and ItemStockDTO lists. Code that fills or compares instances should expect these
    /// starting values rather than language defaults.
    /// </summary>
    public class ItemFlatDTO
    {
        #region Item
        /// <summary>
        /// The itemid field has no initialiser, so ItemId starts at 0. Most other id fields start
        /// at -1. A check for an unassigned ItemId therefore has to test 0, not -1.
        /// </summary>
        public int ItemId { get { return this.itemid; } set { this.itemid = value; } }
        /// <summary>
        /// Code, name, short name and description have no initialiser, so they read as null until
        /// assigned. Callers that concatenate or trim them must handle null.
        /// </summary>
        public string ItemCode { get { return this.itemcode; } set { this.itemcode = value; } }
        public string ItemName { get { return this.itemname; } set { this.itemname = value; } }
        public string ItemShortName { get { return this.itemshortname; } set { this.itemshortname = value; } }
        public string ItemDescription { get { return this.itemdescription; } set { this.itemdescription = value; } }
        /// <summary>
        /// The itemtypeid field is declared further down with an initialiser of -1. This id starts
        /// at -1, while ItemTypeCode and ItemTypeName start as null.
        /// </summary>
        public int ItemTypeId { get { return this.itemtypeid; } set { this.itemtypeid = value; } }
        public string ItemTypeCode { get { return this.itemtypecode; } set { this.itemtypecode = value; } }
        public string ItemTypeName { get { return this.itemtypename; } set { this.itemtypename = value; } }
        /// <summary>
        /// These backing fields sit apart from the properties that use them. C# resolves members
        /// regardless of declaration order, so moving a field does not change behaviour. Only the
        /// relative order of initialisers matters, and only where they have side effects, such as
        /// the DateTime.UtcNow fields.
        /// </summary>
        private string itemtypecode;
        private string itemtypename;
        private string planninggroupcode;
        private string planninggroupname;
        private string dutyformtypecode;
        private string dutyformtypename;
        private string purchasecurrencycode;
        private string purchasecurrencyname;
        /// <summary>
        /// Decimal rate fields without an initialiser start at 0m. A zero last-purchase rate is
        /// indistinguishable from one never set.
        /// </summary>
        private decimal itemlastpurchaserate;
        private string lastpurchasecurrencycode;
        private string lastpurchasecurrencyname;
        /// <summary>
        /// dutyformtypeid starts at -1 through its initialiser below, so this getter returns -1
        /// until a caller assigns a value.
        /// </summary>
        public int DutyFormTypeId { get { return this.dutyformtypeid; } set { this.dutyformtypeid = value; } }
        public string DutyFormTypeCode { get { return this.dutyformtypecode; } set { this.dutyformtypecode = value; } }
        public string DutyFormTypeName { get { return this.dutyformtypename; } set { this.dutyformtypename = value; } }
        /// <summary>
        /// Flags such as this one are stored as int, not bool. Any int value is accepted and kept
        /// as is; nothing limits them to 0 or 1.
        /// </summary>
        private int itemissaleableitem;

        /// <summary>
        /// This property uses block accessor syntax instead of the one-line form nearby. It behaves
        /// the same way: a plain read and write of itemissaleableitem with no checks.
        /// </summary>
        public int ItemIsSaleableItem
        {
            get { return this.itemissaleableitem; }
            set { this.itemissaleableitem = value; }
        }
        private int itemisactivity;

        public int ItemIsActivity
        {
            get { return this.itemisactivity; }
            set { this.itemisactivity = value; }
        }
        /// <summary>
        /// Each related record is exposed as an Id/Code/Name triple. Only the id field has a -1
        /// initialiser; the code and name start as null. Setting one member of a triple never
        /// updates the other two, so callers must keep them consistent themselves.
        /// </summary>
        public int CodeCategoryId { get { return this.codecategoryid; } set { this.codecategoryid = value; } }
        public string CodeCategoryCategoryCode { get { return this.codecategorycategorycode; } set { this.codecategorycategorycode = value; } }
        public string CodeCategoryCategoryName { get { return this.codecategorycategoryname; } set { this.codecategorycategoryname = value; } }
        public int CategoryId { get { return this.categoryid; } set { this.categoryid = value; } }
        public string CategoryCode { get { return this.categorycode; } set { this.categorycode = value; } }
        public string CategoryName { get { return this.categoryname; } set { this.categoryname = value; } }
        public int SubCategoryId { get { return this.subcategoryid; } set { this.subcategoryid = value; } }
        public string SubCategoryCode { get { return this.subcategorycode; } set { this.subcategorycode = value; } }
        public string SubCategoryName { get { return this.subcategoryname; } set { this.subcategoryname = value; } }
        public int ItemGroupId { get { return this.itemgroupid; } set { this.itemgroupid = value; } }
        public string ItemGroupCode { get { return this.itemgroupcode; } set { this.itemgroupcode = value; } }
        public string ItemGroupName { get { return this.itemgroupname; } set { this.itemgroupname = value; } }
        public int ItemBrandId { get { return this.itembrandid; } set { this.itembrandid = value; } }
        public string ItemBrandCode { get { return this.itembrandcode; } set { this.itembrandcode = value; } }
        public string ItemBrandName { get { return this.itembrandname; } set { this.itembrandname = value; } }
        public int ModelId { get { return this.modelid; } set { this.modelid = value; } }
        public string ModelCode { get { return this.modelcode; } set { this.modelcode = value; } }
        public string ModelName { get { return this.modelname; } set { this.modelname = value; } }
        public int PriceCategoryId { get { return this.pricecategoryid; } set { this.pricecategoryid = value; } }
        public string PriceCategoryCode { get { return this.pricecategorycode; } set { this.pricecategorycode = value; } }
        public string PriceCategoryName { get { return this.pricecategoryname; } set { this.pricecategoryname = value; } }
        public int MaterialGroupId { get { return this.materialgroupid; } set { this.materialgroupid = value; } }
        public string MaterialGroupCode { get { return this.materialgroupcode; } set { this.materialgroupcode = value; } }
        public string MaterialGroupName { get { return this.materialgroupname; } set { this.materialgroupname = value; } }
        public int ProcessGroupId { get { return this.processgroupid; } set { this.processgroupid = value; } }
        public string ProcessGroupCode { get { return this.processgroupcode; } set { this.processgroupcode = value; } }
        public string ProcessGroupName { get { return this.processgroupname; } set { this.processgroupname = value; } }
        /// <summary>
        /// This string has no matching Id property. It is set and read on its own, separately from
        /// ProcessGroupId, ProcessGroupCode and ProcessGroupName.
        /// </summary>
        public string ProcessGroupProcessGroupNumber { get { return this.processgroupprocessgroupnumber; } set { this.processgroupprocessgroupnumber = value; } }
        public int MaterialAccountId { get { return this.materialaccountid; } set { this.materialaccountid = value; } }
        public string MaterialAccountCode { get { return this.materialaccountcode; } set { this.materialaccountcode = value; } }
        public string MaterialAccountName { get { return this.materialaccountname; } set { this.materialaccountname = value; } }
        public int ParameterSetId { get { return this.parametersetid; } set { this.parametersetid = value; } }
        public string ParameterSetCode { get { return this.parametersetcode; } set { this.parametersetcode = value; } }
        public string ParameterSetName { get { return this.parametersetname; } set { this.parametersetname = value; } }
        /// <summary>
        /// defaultskuid starts at -1 like the other related ids. DefaultSKUCode and DefaultSKUName
        /// start as null.
        /// </summary>
        public int DefaultSKUId { get { return this.defaultskuid; } set { this.defaultskuid = value; } }
        public string DefaultSKUCode { get { return this.defaultskucode; } set { this.defaultskucode = value; } }
        public string DefaultSKUName { get { return this.defaultskuname; } set { this.defaultskuname = value; } }
        /// <summary>
        /// The purchase and stock units are held as separate triples, and ItemConversionFactor is a
        /// separate decimal. Nothing here converts between them or checks that the ids differ or
        /// agree.
        /// </summary>
        public int PurchaseUOMId { get { return this.purchaseuomid; } set { this.purchaseuomid = value; } }
        public string PurchaseUOMCode { get { return this.purchaseuomcode; } set { this.purchaseuomcode = value; } }
        public string PurchaseUOMName { get { return this.purchaseuomname; } set { this.purchaseuomname = value; } }
        /// <summary>
        /// The stock unit triple follows the same pattern: the id starts at -1 and the strings
        /// start as null.
        /// </summary>
        public int StockUOMId { get { return this.stockuomid; } set { this.stockuomid = value; } }
        public string StockUOMCode { get { return this.stockuomcode; } set { this.stockuomcode = value; } }
        public string StockUOMName { get { return this.stockuomname; } set { this.stockuomname = value; } }
        public int UOMSetId { get { return this.uomsetid; } set { this.uomsetid = value; } }
        public string UOMSetCode { get { return this.uomsetcode; } set { this.uomsetcode = value; } }
        public string UOMSetName { get { return this.uomsetname; } set { this.uomsetname = value; } }
        public int PackSetId { get { return this.packsetid; } set { this.packsetid = value; } }
        public string PackSetCode { get { return this.packsetcode; } set { this.packsetcode = value; } }
        public string PackSetName { get { return this.packsetname; } set { this.packsetname = value; } }
        public int DefaultPackId { get { return this.defaultpackid; } set { this.defaultpackid = value; } }
        public string DefaultPackCode { get { return this.defaultpackcode; } set { this.defaultpackcode = value; } }
        public string DefaultPackName { get { return this.defaultpackname; } set { this.defaultpackname = value; } }
        public int QualityParameterSetId { get { return this.qualityparametersetid; } set { this.qualityparametersetid = value; } }
        public string QualityParameterSetCode { get { return this.qualityparametersetcode; } set { this.qualityparametersetcode = value; } }
        public string QualityParameterSetName { get { return this.qualityparametersetname; } set { this.qualityparametersetname = value; } }
        /// <summary>
        /// LinkItemId refers to an item by id. Nothing here checks that it differs from ItemId, so
        /// an item could point at itself.
        /// </summary>
        public int LinkItemId { get { return this.linkitemid; } set { this.linkitemid = value; } }
        public string LinkItemCode { get { return this.linkitemcode; } set { this.linkitemcode = value; } }
        public string LinkItemName { get { return this.linkitemname; } set { this.linkitemname = value; } }
        public int TaxTableId { get { return this.taxtableid; } set { this.taxtableid = value; } }
        public string TaxTableCode { get { return this.taxtablecode; } set { this.taxtablecode = value; } }
        public string TaxTableName { get { return this.taxtablename; } set { this.taxtablename = value; } }
        /// <summary>
        /// routingid starts at -1; RoutingCode and RoutingName start as null, their backing fields
        /// declared further down.
        /// </summary>
        public int RoutingId { get { return this.routingid; } set { this.routingid = value; } }
        public string RoutingCode { get { return this.routingcode; } set { this.routingcode = value; } }
        public string RoutingName { get { return this.routingname; } set { this.routingname = value; } }
        /// <summary>
        /// This block declares the code and name backing strings for the related-record triples.
        /// None has an initialiser, so each is null on a new instance.
        /// </summary>
        private string codecategorycategorycode;
        private string codecategorycategoryname;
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
        private string pricecategorycode;
        private string pricecategoryname;
        private string materialgroupcode;
        private string materialgroupname;
        private string processgroupcode;
        private string processgroupname;
        private string processgroupprocessgroupnumber;
        private string materialaccountcode;
        private string materialaccountname;
        private string parametersetcode;
        private string parametersetname;
        private string defaultskucode;
        private string defaultskuname;
        private string purchaseuomcode;
        private string purchaseuomname;
        private string stockuomcode;
        private string stockuomname;
        private string uomsetcode;
        private string uomsetname;
        private string packsetcode;
        private string packsetname;
        private string defaultpackcode;
        private string defaultpackname;
        private string qualityparametersetcode;
        private string qualityparametersetname;
        private string linkitemcode;
        private string linkitemname;
        private string taxtablecode;
        private string taxtablename;
        /// <summary>
        /// The VAT commodity code and name are backing fields whose properties appear further down.
        /// Their id field vatcommodityid starts at -1.
        /// </summary>
        private string vatcommoditycode;
        private string vatcommodityname;
        /// <summary>
        /// These are further int flags and type codes without initialisers, so each starts at 0.
        /// </summary>
        private int itemisexciseapplicable;
        private int itemitemortemplate;
        private int itemisitemrevised;
        private int itemisdutyapplicable;
        private int itemiscenvatapplicable;
        private string dutytablecode;
        private string dutytablename;
        private int itemistaxtypechangeable;
        /// <summary>
        /// itemvatclaimtype is an int code with no initialiser, so it starts at 0. The class itself
        /// attaches no meaning to particular values.
        /// </summary>
        private int itemvatclaimtype;
        /// <summary>
        /// itemid is declared here with no initialiser. This is why ItemId starts at 0 while most
        /// related ids start at -1.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private string itemshortname;
        private string itemdescription;
        private int itemistransactable;
        private int itemispurchasable;
        private int itemisinternalorder;
        private int itemisbuyback;
        private int itemisvariablesizeitem;
        private int itemisspare;
        private int itemisbuywithoutorder;
        private int itembomtype;
        private int itemispackingsdetailsrequired;
        /// <summary>
        /// itemcasecount is a decimal, so fractional case counts can be held.
        /// </summary>
        private decimal itemcasecount;
        private int itemmasterplanmethod;
        private int itemmrpplanmethod;
        private int itemleadtime;
        private int itemreviewperiod;
        /// <summary>
        /// The order quantity and stock level fields are independent decimals starting at 0.
        /// Nothing enforces a minimum at or below the maximum, or a non-negative value.
        /// </summary>
        private decimal itemminimumorderquantity;
        private decimal itemminlevel;
        private decimal itemmaxlevel;
        private decimal itemlotsize;
        private int itemratetype;
        private int itempricefortype;
        private decimal itemlinkvariation;
        private int itemisdiscountapplicable;
        private decimal itemmaximumdiscountpercentage;
        private int itemisfreeapplicable;
        private decimal itemmrprate;
        private int iteminspectiontype;
        private int itemisexpirytrackingrequired;
        private int itemlifeindays;
        private int itemisserviceapplicable;
        private int itemiswarrantyapplicable;
        private int itemwarrantyperiod;
        private int itemisposttocustomerproduct;
        private int itemisinstallationtrackingrequired;
        private int itemisdefectivetobereturned;
        private int itemisskutrackingapplicable;
        private int itemisstyleapplicable;
        private int itemiscolorapplicable;
        private int itemissizeapplicable;
        private int itemisprocessapplicable;
        private int itemismakeapplicable;
        private int itemispricepointapplicable;
        private int itemisgradeapplicable;
        private int itemisseasonapplicable;
        /// <summary>
        /// Physical dimensions are decimals with no unit held alongside them, and each starts at 0.
        /// </summary>
        private decimal itemheight;
        private decimal itemweight;
        private decimal itemlength;
        private decimal itembreath;
        private decimal itemthickness;
        private int itemisstockposting;
        private int itemisbatchstock;
        private int itemisuniquebatch;
        /// <summary>
        /// The valuation and tolerance type fields are int codes starting at 0. The tolerance value
        /// beside them is a decimal starting at 0m.
        /// </summary>
        private int itemstockvaluationtype;
        private int itemtollerancetype;
        private decimal itemtollerancevalue;
        private decimal itemconversionfactor;
        private string routingcode;
        private string routingname;
        /// <summary>
        /// The purchase and sales rates, both with and without the inclusive variant, are stored
        /// independently. Setting one never recalculates another.
        /// </summary>
        private decimal itempurchaserate;
        private decimal itempurchaserateinclusive;
        private decimal itempurchasecostnlc;
        private decimal itemsalesrate;
        private decimal itemsalesrateinclusive;
        private string plannercode;
        private string plannername;
        private string procurmentinchargecode;
        private string procurmentinchargename;
        /// <summary>
        /// These production and planning fields are int codes and decimal quantities. None has an
        /// initialiser, so each starts at zero.
        /// </summary>
        private int itemproductionnature;
        private int itemismakeorbuy;
        private int itemismanufacturable;
        private int itemisbulkissueitem;
        private decimal itemshrinkagepercentage;
        private decimal itemcomponentyield;
        private decimal itempreprocessingleadtime;
        private decimal itemprocessingleadtime;
        private decimal itempostprocessingleadtime;
        private decimal itemleadtimelotsize;
        private decimal itemfixedleadtime;
        private decimal itemvariableleadtime;
        private decimal itemvariablequantity;
        private decimal itemmanufacturingleadtime;
        private decimal itemleadtimeoffset;
        private decimal itembomyieldpercentage;
        private int itemsafetystockmethod;
        private decimal itemsafetydays;
        private decimal itemmrpplannedpercentage;
        private int itemlotmethod;
        private int iteminventorymethod;
        private int itemlowestlevelinbom;
        private int itemisbintrackingrequired;
        /// <summary>
        /// The duty tariff code and name start as null. Their id field dutytariffid is initialised
        /// to -1 further down.
        /// </summary>
        private string dutytariffcode;
        private string dutytariffname;
        /// <summary>
        /// itemdefaultcmsid is a string, unlike the int ids, and starts as null.
        /// </summary>
        private string itemdefaultcmsid;
        private int itemcreatedbyid;
        private string itemcreatedbyname;
        /// <summary>
        /// itemcreatedon and itemmodifiedon have no initialiser, so they hold DateTime.MinValue on
        /// a new instance. The introduced and revised dates below are instead initialised to the
        /// current UTC time.
        /// </summary>
        private DateTime itemcreatedon;
        private int itemmodifiedbyid;
        private DateTime itemmodifiedon;
        private string itemmodifiedbyname;
        private int itemsortorder;
        private int itemstatus;
        private int itemversion;
        private int itemsourcetype;
        /// <summary>
        /// itemcount is a long, the only 64-bit integer field here. It can hold values above
        /// int.MaxValue (2147483647) without overflow.
        /// </summary>
        private long itemcount;
        private string rawmaterialitemcode;
        private string rawmaterialitemname;
        private string rawmaterialskucode;
        private string rawmaterialskuname;
        /// <summary>
        /// rawmaterialquantity is a decimal starting at 0m. The raw material item and SKU ids start
        /// at -1 through initialisers further down.
        /// </summary>
        private decimal rawmaterialquantity;
        private int itemisasset;
        private string assettypecode;
        private string assettypename;
        private int itemassetlinktype;
        private int itemassetbatchlinktype;
        private string assetcode;
        private string assetname;
        private string nestingplancode;
        private string nestingplandescription;
        /// <summary>
        /// The temp-prefixed fields duplicate the shapes of the batch stock, unique batch, stock
        /// posting and last purchase rate fields. They are separate storage, and nothing copies
        /// values between the two sets.
        /// </summary>
        private int tempisbatchstock;
        private int tempisuniquebatch;
        private int tempisstockposting;
        private decimal templastpurchaserate;
        private int itemgsttype;
        private int itemitctype;
        private string gsttariffcode;
        private string gsttariffname;
        private string gsttablecode;
        private string gsttablename;
        private string colorcode;
        private string colorname;
        private string sizesetdetailsize;
        /// <summary>
        /// itembomtollerancevalue is a decimal separate from itemtollerancevalue. Each has its own
        /// property, and neither is derived from the other.
        /// </summary>
        private decimal itembomtollerancevalue;
        private string callsetcode;
        private string callsetname;
        private string cycleclasscycleclasso;
        private string cycleclassdescription;
        private string defaultbomcode;
        private string defaultbomname;
        private string revisedfromitemcode;
        private string revisedfromitemname;
        private int itemsamplespercentage;
        private string activitycode;
        private string activityname;
        private int itemisewtype;
        private string ewcategorycode;
        private string ewcategoryname;
        /// <summary>
        /// The price-from and price-to decimals both start at 0m. Nothing checks that the from
        /// value stays at or below the to value.
        /// </summary>
        private decimal itemewpricefrom;
        private decimal itemewpriceto;
        private int itemcomprehensivemonths;
        private int itemnoncomprehensivemonths;
        private string ewvendorcode;
        private string ewvendorname;
        private int itemmaxmonths;
        private int itemisewown;
        /// <summary>
        /// itemnoofperiods is a short, so it holds values from -32768 to 32767. A caller casting a
        /// larger int in an unchecked context wraps: for example, (short)32768 becomes -32768.
        /// </summary>
        private short itemnoofperiods;
        private string deferalplanname;

        /// <summary>
        /// Each related-record id in this block starts at -1 rather than 0. A new instance can
        /// therefore be told apart from one where the id was set to 0 or a positive value. Code
        /// testing for an unassigned id on these fields must compare with -1.
        /// </summary>
        private int itemtypeid = -1;
        private int planninggroupid = -1;
        private int dutyformtypeid = -1;
        private int purchasecurrencyid = -1;
        private int lastpurchasecurrencyid = -1;
        private int codecategoryid = -1;
        private int categoryid = -1;
        private int subcategoryid = -1;
        private int itemgroupid = -1;
        private int itembrandid = -1;
        private int modelid = -1;
        private int pricecategoryid = -1;
        private int materialgroupid = -1;
        private int processgroupid = -1;
        private int materialaccountid = -1;
        private int parametersetid = -1;
        private int defaultskuid = -1;
        private int purchaseuomid = -1;
        private int stockuomid = -1;
        private int uomsetid = -1;
        private int packsetid = -1;
        private int defaultpackid = -1;
        private int qualityparametersetid = -1;
        private int linkitemid = -1;
        private int taxtableid = -1;
        private int vatcommodityid = -1;
        /// <summary>
        /// Each DateTime.UtcNow initialiser is evaluated separately when an instance is
        /// constructed. ItemIntroducedDate, ItemItemRevisedFrom and ItemItemRevisedTo thus hold
        /// that instance's creation time in UTC, and the three may differ by a few ticks.
        /// </summary>
        private DateTime itemintroduceddate = DateTime.UtcNow;
        /// <summary>
        /// These strings start as "" instead of null. Reading ItemDrawingNumber or
        /// ItemCatalogueNumber on a new instance gives an empty string, unlike most other strings
        /// in the class.
        /// </summary>
        private string itemdrawingnumber = "";
        private string itemcataloguenumber = "";
        private DateTime itemitemrevisedfrom = DateTime.UtcNow;
        private DateTime itemitemrevisedto = DateTime.UtcNow;
        private int dutytableid = -1;
        private string itempricingreferencenumber = "";
        private int routingid = -1;
        private int plannerid = -1;
        private int procurmentinchargeid = -1;
        private int dutytariffid = -1;
        private int rawmaterialitemid = -1;
        private int rawmaterialskuid = -1;
        private int assettypeid = -1;
        private int assetid = -1;
        private int nestingplanid = -1;
        /// <summary>
        /// Each instance gets its own new empty list for add-ons and stock rows, so two instances
        /// never share a collection by default. Callers can add to them straight away without a
        /// null check, unless a setter has replaced the list.
        /// </summary>
        private IList<ItemAddon> itemaddon = new List<ItemAddon>();
        private List<ItemStockDTO> itemstockdto = new List<ItemStockDTO>();
        private int gsttariffid = -1;
        private int gsttableid = -1;
        private int colorid = -1;
        private int sizesetdetailid = -1;
        private int callsetid = -1;
        private int cycleclassid = -1;
        private int defaultbomid = -1;
        private int revisedfromitemid = -1;
        private string itemrevisionnumber = "";
        /// <summary>
        /// postingintoitemstock and autogenitemname start at 1, not 0. A new instance therefore
        /// reports PostingIntoItemStock and AutoGenItemName as 1 until changed.
        /// </summary>
        private int postingintoitemstock = 1;
        private int autogenitemname = 1;
        private string itemqualityplanreferenceno = "";
        private int activityid = -1;
        /// <summary>
        /// The explicit = 0 matches the int default, so ItemReservationType starts at 0 either way.
        /// </summary>
        private int itemreservationtype = 0;
        private int ewcategoryid = -1;
        private int ewvendorid = -1;
        /// <summary>
        /// itemisprepaid is a byte, unlike the int flags around it. Its range is 0 to 255, and an
        /// unchecked cast of a larger int wraps: (byte)257 becomes 1.
        /// </summary>
        private byte itemisprepaid = 0;
        private int deferalplanid = -1;
        private int sizesetid = -1;
        private int measuretypeid = -1;
        private int skusettingid = -1;
        private int supplygroupid = -1;
        private int shapeid = -1;
        private int materialid = -1;
        /// <summary>
        /// The five display unit ids, one per dimension ItemD1 to ItemD5, each start at -1. Their
        /// code and name strings start as null.
        /// </summary>
        private int d1displayunitid = -1;
        private int d2displayunitid = -1;
        private int d3displayunitid = -1;
        private int d4displayunitid = -1;
        private int d5displayunitid = -1;

        /// <summary>
        /// From here the properties use expression-bodied accessors. They behave exactly like the
        /// earlier block-bodied ones, as direct reads and writes of the backing field.
        /// </summary>
        public int PlanningGroupId { get => planninggroupid; set => planninggroupid = value; }
        public string PlanningGroupCode { get => planninggroupcode; set => planninggroupcode = value; }
        public string PlanningGroupName { get => planninggroupname; set => planninggroupname = value; }
        public int PurchaseCurrencyId { get => purchasecurrencyid; set => purchasecurrencyid = value; }
        public string PurchaseCurrencyCode { get => purchasecurrencycode; set => purchasecurrencycode = value; }
        public string PurchaseCurrencyName { get => purchasecurrencyname; set => purchasecurrencyname = value; }
        /// <summary>
        /// LastPurchaseCurrencyId starts at -1 while ItemLastPurchaseRate starts at 0m. A rate can
        /// thus be present with no currency id set, and the reverse.
        /// </summary>
        public decimal ItemLastPurchaseRate { get => itemlastpurchaserate; set => itemlastpurchaserate = value; }
        public int LastPurchaseCurrencyId { get => lastpurchasecurrencyid; set => lastpurchasecurrencyid = value; }
        public string LastPurchaseCurrencyCode { get => lastpurchasecurrencycode; set => lastpurchasecurrencycode = value; }
        public string LastPurchaseCurrencyName { get => lastpurchasecurrencyname; set => lastpurchasecurrencyname = value; }
        public string VatCommodityCode { get => vatcommoditycode; set => vatcommoditycode = value; }
        public string VatCommodityName { get => vatcommodityname; set => vatcommodityname = value; }
        public int ItemIsExciseApplicable { get => itemisexciseapplicable; set => itemisexciseapplicable = value; }
        /// <summary>
        /// This getter returns the UTC creation time captured by the field initialiser until a
        /// caller assigns another value. It is not refreshed on later reads.
        /// </summary>
        public DateTime ItemIntroducedDate { get => itemintroduceddate; set => itemintroduceddate = value; }
        public int ItemItemorTemplate { get => itemitemortemplate; set => itemitemortemplate = value; }
        public string ItemDrawingNumber { get => itemdrawingnumber; set => itemdrawingnumber = value; }
        public string ItemCatalogueNumber { get => itemcataloguenumber; set => itemcataloguenumber = value; }
        public int ItemIsItemRevised { get => itemisitemrevised; set => itemisitemrevised = value; }
        /// <summary>
        /// RevisedFrom and RevisedTo both start at the instance's creation time. Nothing checks
        /// that From stays at or before To after callers assign them.
        /// </summary>
        public DateTime ItemItemRevisedFrom { get => itemitemrevisedfrom; set => itemitemrevisedfrom = value; }
        public DateTime ItemItemRevisedTo { get => itemitemrevisedto; set => itemitemrevisedto = value; }
        public int ItemIsDutyApplicable { get => itemisdutyapplicable; set => itemisdutyapplicable = value; }
        public int ItemIsCENVATApplicable { get => itemiscenvatapplicable; set => itemiscenvatapplicable = value; }
        /// <summary>
        /// DutyTableId starts at -1 through the initialiser above; DutyTableCode and DutyTableName
        /// start as null.
        /// </summary>
        public int DutyTableId { get => dutytableid; set => dutytableid = value; }
        public string DutyTableCode { get => dutytablecode; set => dutytablecode = value; }
        public string DutyTableName { get => dutytablename; set => dutytablename = value; }
        public int ItemIsTaxTypeChangeable { get => itemistaxtypechangeable; set => itemistaxtypechangeable = value; }
        public int ItemVATClaimType { get => itemvatclaimtype; set => itemvatclaimtype = value; }
        public int ItemIsTransactable { get => itemistransactable; set => itemistransactable = value; }
        public int ItemIsPurchasable { get => itemispurchasable; set => itemispurchasable = value; }
        public int ItemIsInternalOrder { get => itemisinternalorder; set => itemisinternalorder = value; }
        public int ItemIsBuyBack { get => itemisbuyback; set => itemisbuyback = value; }
        public int ItemIsVariablesizeItem { get => itemisvariablesizeitem; set => itemisvariablesizeitem = value; }
        public int ItemIsSpare { get => itemisspare; set => itemisspare = value; }
        public int ItemIsBuyWithoutOrder { get => itemisbuywithoutorder; set => itemisbuywithoutorder = value; }
        public int ItemBOMType { get => itembomtype; set => itembomtype = value; }
        public int ItemIsPackingsDetailsRequired { get => itemispackingsdetailsrequired; set => itemispackingsdetailsrequired = value; }
        public decimal ItemCaseCount { get => itemcasecount; set => itemcasecount = value; }
        public int ItemMasterPlanMethod { get => itemmasterplanmethod; set => itemmasterplanmethod = value; }
        public int ItemMRPPlanMethod { get => itemmrpplanmethod; set => itemmrpplanmethod = value; }
        public int ItemLeadTime { get => itemleadtime; set => itemleadtime = value; }
        public int ItemReviewPeriod { get => itemreviewperiod; set => itemreviewperiod = value; }
        /// <summary>
        /// Order quantity, minimum and maximum levels and lot size are returned exactly as stored.
        /// No rounding or range check happens here.
        /// </summary>
        public decimal ItemMinimumOrderQuantity { get => itemminimumorderquantity; set => itemminimumorderquantity = value; }
        public decimal ItemMinLevel { get => itemminlevel; set => itemminlevel = value; }
        public decimal ItemMaxLevel { get => itemmaxlevel; set => itemmaxlevel = value; }
        public decimal ItemLotSize { get => itemlotsize; set => itemlotsize = value; }
        public int ItemRateType { get => itemratetype; set => itemratetype = value; }
        public int ItemPriceForType { get => itempricefortype; set => itempricefortype = value; }
        public decimal ItemLinkVariation { get => itemlinkvariation; set => itemlinkvariation = value; }
        public string ItemPricingReferenceNumber { get => itempricingreferencenumber; set => itempricingreferencenumber = value; }
        public int ItemIsDiscountApplicable { get => itemisdiscountapplicable; set => itemisdiscountapplicable = value; }
        /// <summary>
        /// The discount percentage is a plain decimal. Nothing limits it to 0–100, so callers must
        /// apply any range rule themselves.
        /// </summary>
        public decimal ItemMaximumDiscountPercentage { get => itemmaximumdiscountpercentage; set => itemmaximumdiscountpercentage = value; }
        public int ItemIsFreeApplicable { get => itemisfreeapplicable; set => itemisfreeapplicable = value; }
        public decimal ItemMRPRate { get => itemmrprate; set => itemmrprate = value; }
        public int ItemInspectionType { get => iteminspectiontype; set => iteminspectiontype = value; }
        public int ItemIsExpirytrackingRequired { get => itemisexpirytrackingrequired; set => itemisexpirytrackingrequired = value; }
        /// <summary>
        /// ItemLifeinDays is an int starting at 0 and is not tied to ItemIsExpirytrackingRequired.
        /// Each can be set without the other.
        /// </summary>
        public int ItemLifeinDays { get => itemlifeindays; set => itemlifeindays = value; }
        public int ItemIsServiceApplicable { get => itemisserviceapplicable; set => itemisserviceapplicable = value; }
        public int ItemIsWarrantyApplicable { get => itemiswarrantyapplicable; set => itemiswarrantyapplicable = value; }
        public int ItemWarrantyPeriod { get => itemwarrantyperiod; set => itemwarrantyperiod = value; }
        public int ItemIsPostToCustomerProduct { get => itemisposttocustomerproduct; set => itemisposttocustomerproduct = value; }
        public int ItemIsInstallationTrackingRequired { get => itemisinstallationtrackingrequired; set => itemisinstallationtrackingrequired = value; }
        public int ItemIsDefectiveToBeReturned { get => itemisdefectivetobereturned; set => itemisdefectivetobereturned = value; }
        public int ItemIsSKUTrackingapplicable { get => itemisskutrackingapplicable; set => itemisskutrackingapplicable = value; }
        public int ItemIsStyleApplicable { get => itemisstyleapplicable; set => itemisstyleapplicable = value; }
        public int ItemIsColorApplicable { get => itemiscolorapplicable; set => itemiscolorapplicable = value; }
        public int ItemIsSizeApplicable { get => itemissizeapplicable; set => itemissizeapplicable = value; }
        public int ItemIsProcessApplicable { get => itemisprocessapplicable; set => itemisprocessapplicable = value; }
        public int ItemIsMakeApplicable { get => itemismakeapplicable; set => itemismakeapplicable = value; }
        public int ItemIsPricePointApplicable { get => itemispricepointapplicable; set => itemispricepointapplicable = value; }
        public int ItemIsGradeApplicable { get => itemisgradeapplicable; set => itemisgradeapplicable = value; }
        public int ItemIsSeasonApplicable { get => itemisseasonapplicable; set => itemisseasonapplicable = value; }
        /// <summary>
        /// The dimension and weight properties pass decimals straight through. ItemBreath returns
        /// the itembreath field under that spelling.
        /// </summary>
        public decimal ItemHeight { get => itemheight; set => itemheight = value; }
        public decimal ItemWeight { get => itemweight; set => itemweight = value; }
        public decimal ItemLength { get => itemlength; set => itemlength = value; }
        public decimal ItemBreath { get => itembreath; set => itembreath = value; }
        public decimal ItemThickness { get => itemthickness; set => itemthickness = value; }
        public int ItemIsStockPosting { get => itemisstockposting; set => itemisstockposting = value; }
        public int ItemIsBatchStock { get => itemisbatchstock; set => itemisbatchstock = value; }
        public int ItemIsUniqueBatch { get => itemisuniquebatch; set => itemisuniquebatch = value; }
        public int ItemStockValuationType { get => itemstockvaluationtype; set => itemstockvaluationtype = value; }
        public int ItemTolleranceType { get => itemtollerancetype; set => itemtollerancetype = value; }
        public decimal ItemTolleranceValue { get => itemtollerancevalue; set => itemtollerancevalue = value; }
        /// <summary>
        /// ItemConversionFactor is read and written as is. No code here applies it to the purchase
        /// or stock unit fields.
        /// </summary>
        public decimal ItemConversionFactor { get => itemconversionfactor; set => itemconversionfactor = value; }
        public decimal ItemPurchaseRate { get => itempurchaserate; set => itempurchaserate = value; }
        public decimal ItemPurchaseRateInclusive { get => itempurchaserateinclusive; set => itempurchaserateinclusive = value; }
        /// <summary>
        /// ItemPurchaseCostNLC is stored separately from the purchase rates and is not computed
        /// from them here.
        /// </summary>
        public decimal ItemPurchaseCostNLC { get => itempurchasecostnlc; set => itempurchasecostnlc = value; }
        public decimal ItemSalesRate { get => itemsalesrate; set => itemsalesrate = value; }
        public decimal ItemSalesRateInclusive { get => itemsalesrateinclusive; set => itemsalesrateinclusive = value; }
        public int PlannerId { get => plannerid; set => plannerid = value; }
        public string PlannerCode { get => plannercode; set => plannercode = value; }
        public string PlannerName { get => plannername; set => plannername = value; }
        public int ProcurmentInchargeId { get => procurmentinchargeid; set => procurmentinchargeid = value; }
        public string ProcurmentInchargeCode { get => procurmentinchargecode; set => procurmentinchargecode = value; }
        public string ProcurmentInchargeName { get => procurmentinchargename; set => procurmentinchargename = value; }
        public int ItemProductionNature { get => itemproductionnature; set => itemproductionnature = value; }
        public int ItemIsMakeOrBuy { get => itemismakeorbuy; set => itemismakeorbuy = value; }
        public int ItemIsManufacturable { get => itemismanufacturable; set => itemismanufacturable = value; }
        public int ItemIsBulkIssueItem { get => itemisbulkissueitem; set => itemisbulkissueitem = value; }
        /// <summary>
        /// The shrinkage and yield figures are independent decimals. Neither is derived from the
        /// other or limited to a percentage range.
        /// </summary>
        public decimal ItemShrinkagePercentage { get => itemshrinkagepercentage; set => itemshrinkagepercentage = value; }
        public decimal ItemComponentYield { get => itemcomponentyield; set => itemcomponentyield = value; }
        public decimal ItemPreProcessingLeadTime { get => itempreprocessingleadtime; set => itempreprocessingleadtime = value; }
        public decimal ItemProcessingLeadTime { get => itemprocessingleadtime; set => itemprocessingleadtime = value; }
        public decimal ItemPostProcessingLeadTime { get => itempostprocessingleadtime; set => itempostprocessingleadtime = value; }
        public decimal ItemLeadTimeLotSize { get => itemleadtimelotsize; set => itemleadtimelotsize = value; }
        public decimal ItemFixedLeadTime { get => itemfixedleadtime; set => itemfixedleadtime = value; }
        public decimal ItemVariableLeadTime { get => itemvariableleadtime; set => itemvariableleadtime = value; }
        public decimal ItemVariableQuantity { get => itemvariablequantity; set => itemvariablequantity = value; }
        /// <summary>
        /// ItemManufacturingLeadTime is not summed from the pre-processing, processing and
        /// post-processing lead times. For example, with those at 1, 2 and 3, it still reads 0
        /// until assigned.
        /// </summary>
        public decimal ItemManufacturingLeadTime { get => itemmanufacturingleadtime; set => itemmanufacturingleadtime = value; }
        public decimal ItemLeadTimeOffSet { get => itemleadtimeoffset; set => itemleadtimeoffset = value; }
        public decimal ItemBOMYieldPercentage { get => itembomyieldpercentage; set => itembomyieldpercentage = value; }
        public int ItemSafetyStockMethod { get => itemsafetystockmethod; set => itemsafetystockmethod = value; }
        public decimal ItemSafetyDays { get => itemsafetydays; set => itemsafetydays = value; }
        public decimal ItemMRPPlannedPercentage { get => itemmrpplannedpercentage; set => itemmrpplannedpercentage = value; }
        public int ItemLotMethod { get => itemlotmethod; set => itemlotmethod = value; }
        public int ItemInventoryMethod { get => iteminventorymethod; set => iteminventorymethod = value; }
        public int ItemLowestLevelInBOM { get => itemlowestlevelinbom; set => itemlowestlevelinbom = value; }
        public int ItemIsBinTrackingRequired { get => itemisbintrackingrequired; set => itemisbintrackingrequired = value; }
        public int DutyTariffId { get => dutytariffid; set => dutytariffid = value; }
        public string DutyTariffCode { get => dutytariffcode; set => dutytariffcode = value; }
        public string DutyTariffName { get => dutytariffname; set => dutytariffname = value; }
        /// <summary>
        /// ItemDefaultCmsId is typed string, unlike the int ids around it, and starts as null.
        /// </summary>
        public string ItemDefaultCmsId { get => itemdefaultcmsid; set => itemdefaultcmsid = value; }
        public int VatCommodityId { get => vatcommodityid; set => vatcommodityid = value; }
        public int ItemCreatedById { get => itemcreatedbyid; set => itemcreatedbyid = value; }
        public DateTime ItemCreatedOn { get => itemcreatedon; set => itemcreatedon = value; }
        public string ItemCreatedByName { get => itemcreatedbyname; set => itemcreatedbyname = value; }
        public int ItemModifiedById { get => itemmodifiedbyid; set => itemmodifiedbyid = value; }
        public string ItemModifiedByName { get => itemmodifiedbyname; set => itemmodifiedbyname = value; }
        public DateTime ItemModifiedOn { get => itemmodifiedon; set => itemmodifiedon = value; }
        public int ItemSortOrder { get => itemsortorder; set => itemsortorder = value; }
        public int ItemStatus { get => itemstatus; set => itemstatus = value; }
        public int ItemVersion { get => itemversion; set => itemversion = value; }
        public int ItemSourceType { get => itemsourcetype; set => itemsourcetype = value; }
        /// <summary>
        /// ItemCount exposes the long field, so assigning from an int widens implicitly, while
        /// reading into an int needs an explicit cast.
        /// </summary>
        public long ItemCount { get => itemcount; set => itemcount = value; }
        /// <summary>
        /// The raw material item and SKU ids start at -1, their codes and names start as null, and
        /// RawMaterialQuantity starts at 0m.
        /// </summary>
        public int RawMaterialItemId { get => rawmaterialitemid; set => rawmaterialitemid = value; }
        public string RawMaterialItemCode { get => rawmaterialitemcode; set => rawmaterialitemcode = value; }
        public string RawMaterialItemName { get => rawmaterialitemname; set => rawmaterialitemname = value; }
        public int RawMaterialSKUId { get => rawmaterialskuid; set => rawmaterialskuid = value; }
        public string RawMaterialSKUCode { get => rawmaterialskucode; set => rawmaterialskucode = value; }
        public string RawMaterialSKUName { get => rawmaterialskuname; set => rawmaterialskuname = value; }
        public decimal RawMaterialQuantity { get => rawmaterialquantity; set => rawmaterialquantity = value; }
        /// <summary>
        /// NestingPlanId starts at -1. Only the code string of this record has a property alongside
        /// it.
        /// </summary>
        public int NestingPlanId { get => nestingplanid; set => nestingplanid = value; }
        public string NestingPlanCode { get => nestingplancode; set => nestingplancode = value; }
        /// <summary>
        /// ItemIsAsset is an int flag; the asset type and asset triples next to it are not cleared
        /// or checked when it changes.
        /// </summary>
        public int ItemIsAsset { get => itemisasset; set => itemisasset = value; }
        public int AssetTypeId { get => assettypeid; set => assettypeid = value; }
        public string AssetTypeCode { get => assettypecode; set => assettypecode = value; }
        public string AssetTypeName { get => assettypename; set => assettypename = value; }
        public int ItemAssetLinkType { get => itemassetlinktype; set => itemassetlinktype = value; }
        public int ItemAssetBatchLinkType { get => itemassetbatchlinktype; set => itemassetbatchlinktype = value; }
        public int AssetId { get => assetid; set => assetid = value; }
        public string AssetCode { get => assetcode; set => assetcode = value; }
        public string AssetName { get => assetname; set => assetname = value; }
        public int DefaultBOMId { get => defaultbomid; set => defaultbomid = value; }
        public string DefaultBOMCode { get => defaultbomcode; set => defaultbomcode = value; }
        public string DefaultBOMName { get => defaultbomname; set => defaultbomname = value; }
        public int CallSetId { get => callsetid; set => callsetid = value; }
        public string CallSetCode { get => callsetcode; set => callsetcode = value; }
        public string CallSetName { get => callsetname; set => callsetname = value; }
        public int ItemGSTType { get => itemgsttype; set => itemgsttype = value; }
        public int ItemITCType { get => itemitctype; set => itemitctype = value; }
        public int GSTTariffId { get => gsttariffid; set => gsttariffid = value; }
        public string GSTTariffCode { get => gsttariffcode; set => gsttariffcode = value; }
        public string GSTTariffName { get => gsttariffname; set => gsttariffname = value; }
        public int GSTTableId { get => gsttableid; set => gsttableid = value; }
        public string GSTTableCode { get => gsttablecode; set => gsttablecode = value; }
        public string GSTTableName { get => gsttablename; set => gsttablename = value; }
        public int ColorId { get => colorid; set => colorid = value; }
        public string ColorCode { get => colorcode; set => colorcode = value; }
        public string ColorName { get => colorname; set => colorname = value; }
        public int SizeSetDetailId { get => sizesetdetailid; set => sizesetdetailid = value; }
        public string SizeSetDetailSize { get => sizesetdetailsize; set => sizesetdetailsize = value; }
        /// <summary>
        /// The Temp* properties read and write the temp fields only. Setting TempIsBatchStock
        /// leaves ItemIsBatchStock unchanged, and the reverse.
        /// </summary>
        public int TempIsBatchStock { get => tempisbatchstock; set => tempisbatchstock = value; }
        public int TempIsUniqueBatch { get => tempisuniquebatch; set => tempisuniquebatch = value; }
        public int TempIsStockPosting { get => tempisstockposting; set => tempisstockposting = value; }
        /// <summary>
        /// ItemAddon is virtual, so a derived type can override it. The setter stores whatever list
        /// it is given, including null, which replaces the empty list created at construction.
        /// </summary>
        public virtual IList<ItemAddon> ItemAddon { get => itemaddon; set => itemaddon = value; }
        public decimal TempLastPurchaseRate { get => templastpurchaserate; set => templastpurchaserate = value; }
        /// <summary>
        /// PostingIntoItemStock and AutoGenItemName return 1 on a new instance because of their
        /// field initialisers.
        /// </summary>
        public int PostingIntoItemStock { get => postingintoitemstock; set => postingintoitemstock = value; }
        public int AutoGenItemName { get => autogenitemname; set => autogenitemname = value; }
        public decimal ItemBOMTolleranceValue { get => itembomtollerancevalue; set => itembomtollerancevalue = value; }
        /// <summary>
        /// The property name matches its element type ItemStockDTO; C# resolves each use from
        /// context. It is virtual, and assigning null or another list replaces the per-instance
        /// list created at construction.
        /// </summary>
        public virtual List<ItemStockDTO> ItemStockDTO { get => itemstockdto; set => itemstockdto = value; }
        public int ItemSamplesPercentage { get => itemsamplespercentage; set => itemsamplespercentage = value; }
        public string ItemQualityPlanReferenceNo { get => itemqualityplanreferenceno; set => itemqualityplanreferenceno = value; }
        public int CycleClassId { get => cycleclassid; set => cycleclassid = value; }
        /// <summary>
        /// CycleClassCycleClasso is kept under this exact name, and it pairs with CycleClassId and
        /// CycleClassDescription.
        /// </summary>
        public string CycleClassCycleClasso { get => cycleclasscycleclasso; set => cycleclasscycleclasso = value; }
        public string CycleClassDescription { get => cycleclassdescription; set => cycleclassdescription = value; }
        public int ActivityId { get => activityid; set => activityid = value; }
        public string ActivityCode { get => activitycode; set => activitycode = value; }
        public string ActivityName { get => activityname; set => activityname = value; }
        public int ItemReservationType { get => itemreservationtype; set => itemreservationtype = value; }
        public int ItemIsEWType { get => itemisewtype; set => itemisewtype = value; }
        public int EWCategoryId { get => ewcategoryid; set => ewcategoryid = value; }
        public string EWCategoryCode { get => ewcategorycode; set => ewcategorycode = value; }
        public string EWCategoryName { get => ewcategoryname; set => ewcategoryname = value; }
        /// <summary>
        /// ItemEWPriceFrom and ItemEWPriceTo are set independently, so a caller can store a From
        /// greater than To.
        /// </summary>
        public decimal ItemEWPriceFrom { get => itemewpricefrom; set => itemewpricefrom = value; }
        public decimal ItemEWPriceTo { get => itemewpriceto; set => itemewpriceto = value; }
        public int ItemComprehensiveMonths { get => itemcomprehensivemonths; set => itemcomprehensivemonths = value; }
        public int ItemNonComprehensiveMonths { get => itemnoncomprehensivemonths; set => itemnoncomprehensivemonths = value; }
        public int EWVendorId { get => ewvendorid; set => ewvendorid = value; }
        public string EWVendorCode { get => ewvendorcode; set => ewvendorcode = value; }
        /// <summary>
        /// Only this string property in the class is virtual. A derived type may override how
        /// EWVendorName is read or written, while EWVendorCode and EWVendorId stay plain.
        /// </summary>
        public virtual string EWVendorName { get => ewvendorname; set => ewvendorname = value; }
        public int ItemMaxMonths { get => itemmaxmonths; set => itemmaxmonths = value; }
        public int ItemIsEWOwn { get => itemisewown; set => itemisewown = value; }
        /// <summary>
        /// ItemIsPrepaid is a byte property. Callers holding an int must cast, and values above 255
        /// wrap in an unchecked context.
        /// </summary>
        public byte ItemIsPrepaid { get => itemisprepaid; set => itemisprepaid = value; }
        /// <summary>
        /// ItemNoOfPeriods is a short property, so callers holding an int must cast, with the same
        /// wrapping rule beyond 32767.
        /// </summary>
        public short ItemNoOfPeriods { get => itemnoofperiods; set => itemnoofperiods = value; }
        public int DeferalPlanId { get => deferalplanid; set => deferalplanid = value; }
        public string DeferalPlanName { get => deferalplanname; set => deferalplanname = value; }
        public int SizeSetId { get => sizesetid; set => sizesetid = value; }
        /// <summary>
        /// SizeSetCode and SizeSetName use backing fields declared after these properties, and both
        /// start as null.
        /// </summary>
        public string SizeSetCode { get => sizesetcode; set => sizesetcode = value; }
        public string SizeSetName { get => sizesetname; set => sizesetname = value; }
        public int MeasureTypeId { get => measuretypeid; set => measuretypeid = value; }
        public string MeasureTypeCode { get => measuretypecode; set => measuretypecode = value; }
        public string MeasureTypeName { get => measuretypename; set => measuretypename = value; }
        public int SKUSettingId { get => skusettingid; set => skusettingid = value; }
        public string SKUSettingCode { get => skusettingcode; set => skusettingcode = value; }
        public string SKUSettingName { get => skusettingname; set => skusettingname = value; }
        public int SupplyGroupId { get => supplygroupid; set => supplygroupid = value; }
        public string SupplyGroupCode { get => supplygroupcode; set => supplygroupcode = value; }
        public string SupplyGroupName { get => supplygroupname; set => supplygroupname = value; }
        public int RevisedFromItemId { get => revisedfromitemid; set => revisedfromitemid = value; }
        public string RevisedFromItemCode { get => revisedfromitemcode; set => revisedfromitemcode = value; }
        public string RevisedFromItemName { get => revisedfromitemname; set => revisedfromitemname = value; }
        /// <summary>
        /// ItemRevisionNumber is a string starting as "". ItemDrawingRevisionNumber on the next
        /// line is a byte starting at 0, so the two revision numbers have different types and
        /// defaults.
        /// </summary>
        public string ItemRevisionNumber { get => itemrevisionnumber; set => itemrevisionnumber = value; }
        public byte ItemDrawingRevisionNumber { get => itemdrawingrevisionnumber; set => itemdrawingrevisionnumber = value; }
        public int ShapeId { get => shapeid; set => shapeid = value; }
        public string ShapeCode { get => shapecode; set => shapecode = value; }
        public string ShapeName { get => shapename; set => shapename = value; }
        public int MaterialId { get => materialid; set => materialid = value; }
        public string MaterialCode { get => materialcode; set => materialcode = value; }
        public string MaterialName { get => materialname; set => materialname = value; }
        /// <summary>
        /// ItemD1 to ItemD5 are five independent decimals starting at 0m. Each pairs with the
        /// matching D1 to D5 display unit triple below by position only.
        /// </summary>
        public decimal ItemD1 { get => itemd1; set => itemd1 = value; }
        public decimal ItemD2 { get => itemd2; set => itemd2 = value; }
        public decimal ItemD3 { get => itemd3; set => itemd3 = value; }
        public decimal ItemD4 { get => itemd4; set => itemd4 = value; }
        public decimal ItemD5 { get => itemd5; set => itemd5 = value; }
        /// <summary>
        /// Each display unit triple starts with id -1 and null code and name. Nothing links it to
        /// the corresponding ItemD value beyond the shared digit in the name.
        /// </summary>
        public int D1DisplayUnitId { get => d1displayunitid; set => d1displayunitid = value; }
        public string D1DisplayUnitCode { get => d1displayunitcode; set => d1displayunitcode = value; }
        public string D1DisplayUnitName { get => d1displayunitname; set => d1displayunitname = value; }
        public int D2DisplayUnitId { get => d2displayunitid; set => d2displayunitid = value; }
        public string D2DisplayUnitCode { get => d2displayunitcode; set => d2displayunitcode = value; }
        public string D2DisplayUnitName { get => d2displayunitname; set => d2displayunitname = value; }
        public int D3DisplayUnitId { get => d3displayunitid; set => d3displayunitid = value; }
        public string D3DisplayUnitCode { get => d3displayunitcode; set => d3displayunitcode = value; }
        public string D3DisplayUnitName { get => d3displayunitname; set => d3displayunitname = value; }
        public int D4DisplayUnitId { get => d4displayunitid; set => d4displayunitid = value; }
        public string D4DisplayUnitCode { get => d4displayunitcode; set => d4displayunitcode = value; }
        public string D4DisplayUnitName { get => d4displayunitname; set => d4displayunitname = value; }
        public int D5DisplayUnitId { get => d5displayunitid; set => d5displayunitid = value; }
        public string D5DisplayUnitCode { get => d5displayunitcode; set => d5displayunitcode = value; }
        public string D5DisplayUnitName { get => d5displayunitname; set => d5displayunitname = value; }
        /// <summary>
        /// The ItemDisplayD values are stored, not computed. For example, setting ItemD1 to 1000
        /// and D1DisplayUnitId to some unit leaves ItemDisplayD1 at 0 until it is assigned.
        /// </summary>
        public decimal ItemDisplayD1 { get => itemdisplayd1; set => itemdisplayd1 = value; }
        public decimal ItemDisplayD2 { get => itemdisplayd2; set => itemdisplayd2 = value; }
        public decimal ItemDisplayD3 { get => itemdisplayd3; set => itemdisplayd3 = value; }
        public decimal ItemDisplayD4 { get => itemdisplayd4; set => itemdisplayd4 = value; }
        public decimal ItemDisplayD5 { get => itemdisplayd5; set => itemdisplayd5 = value; }
        /// <summary>
        /// Standard length base, weight per meter and volume per meter are separate decimals. None
        /// is computed from the dimensions or from ItemWeight.
        /// </summary>
        public decimal ItemStandardLengthBase { get => itemstandardlengthbase; set => itemstandardlengthbase = value; }
        public decimal ItemWeightPerMeter { get => itemweightpermeter; set => itemweightpermeter = value; }
        public decimal ItemVolumePerMeter { get => itemvolumepermeter; set => itemvolumepermeter = value; }

        /// <summary>
        /// These backing fields serve properties declared above them. Their position after the
        /// properties has no effect on behaviour.
        /// </summary>
        private string sizesetcode;
        private string sizesetname;
        private string measuretypecode;
        private string measuretypename;
        private string skusettingcode;
        private string skusettingname;
        private string supplygroupcode;
        private string supplygroupname;
        /// <summary>
        /// itemdrawingrevisionnumber is a byte with no initialiser, so ItemDrawingRevisionNumber
        /// starts at 0.
        /// </summary>
        private byte itemdrawingrevisionnumber;
        private string shapecode;
        private string shapename;
        private string materialcode;
        private string materialname;
        /// <summary>
        /// This one declaration creates five separate decimal fields. Each starts at 0m and is read
        /// and written only through its own property.
        /// </summary>
        private decimal itemd1, itemd2, itemd3, itemd4, itemd5;
        /// <summary>
        /// This declaration creates the ten code and name strings for the five display units. Each
        /// starts as null, while the matching ids start at -1.
        /// </summary>
        private string d1displayunitcode, d1displayunitname, d2displayunitcode, d2displayunitname, d3displayunitcode, d3displayunitname, d4displayunitcode, d4displayunitname, d5displayunitcode, d5displayunitname;
        /// <summary>
        /// The five display values and the three per-length figures on the next line are decimals
        /// that start at 0m. No code here computes them from other fields.
        /// </summary>
        private decimal itemdisplayd1, itemdisplayd2, itemdisplayd3, itemdisplayd4, itemdisplayd5;
        private decimal itemstandardlengthbase, itemweightpermeter, itemvolumepermeter;
        #endregion
    }
}
