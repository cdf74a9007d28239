/*
 * Holds one item-master record as a flat set of private fields, each reached only through a
 * get/set property pair, for use in reports. Most coded byte flags have a paired string label. The
 * flag's setter stores the byte, casts it to an enum in Gb4EnumDTO and writes that enum's ToString
 * text into the label property. Nested report objects such as categories, units, tariffs and
 * people are held by reference and never created here, so each stays null until assigned. The
 * class declares no constructor and does not override Equals, so two records compare by reference
 * even when every field matches.
 */
using System;
using ProtoBuf;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.PayrollDAL.Poco.Reporting;
using Evrenia.DevadminDAL.DTO.Enum;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// One item master record for reports. Each coded flag has a paired string property that holds
    /// its readable label. The flag's setter fills that label, so a label stays null until its flag
    /// is assigned at least once, even when the flag is left at its default of 0.
    /// </summary>
    public class ItemMasterReport
    {
        /* Primary Information Start */

        private GcmReport type;
        /// <summary>
        /// The category, subcategory and group references are independent of one another. Nothing
        /// here checks that the subcategory belongs to the category beside it, so a report shows
        /// whatever pair was assigned.
        /// </summary>
        private ItemCategoryReport category;
        private ItemSubCategoryReport subcategory;
        private ItemGroupReport itemgroup;
        private ItemBrandReport itembrand;
        private ColorReport itemcolor;
        /// <summary>
        /// itemsizeset is an ItemSizesetReport, while itemsizesetheader near the end of the fields
        /// is a SizeSetReport. They are separate fields of different types, and setting one never
        /// touches the other.
        /// </summary>
        private ItemSizesetReport itemsizeset;
        private ModelReport model;
        private PriceCategoryReport pricecategory;
        private MaterialGroupReport materialgroup;
        private MProcessGroupReport processgroup;
        private MaterialAccountReport materialaccount;
        /// <summary>
        /// A byte holds only 0 to 255. A caller holding an int must cast it, and an unchecked cast
        /// wraps, so (byte)257 stores 1 and the setter then builds the label for 1.
        /// </summary>
        private byte issaleableitem;
        private byte isactivity;
        /// <summary>
        /// A DateTime field that is never assigned reads back as DateTime.MinValue, not null.
        /// </summary>
        private DateTime introduceddate;
        private byte itemortemplate;
        private string drawingnumber;
        private string cataloguenumber;
        private ParameterSetReport parameterset;
        private byte isitemrevised;
        /// <summary>
        /// Nothing ties the two revision dates to each other or to isitemrevised. A From later than
        /// To, or dates set while the flag is 0, are kept exactly as given.
        /// </summary>
        private DateTime itemrevisedfrom;
        private DateTime itemrevisedto;
        private byte isdutyapplicable;
        private byte iscenvatapplicable;
        /// <summary>
        /// dutytable here and gsttable further down share the DutyTableReport type. Only the
        /// property that holds the object tells a duty table from a GST table.
        /// </summary>
        private DutyTableReport dutytable;
        /// <summary>
        /// dutyformtype shares the GcmReport type with type, planninggroup and vatcommodity. These
        /// four references can hold objects of one type that stand for different things, so code
        /// must go by the property and not by the object's type.
        /// </summary>
        private GcmReport dutyformtype;
        private TaxTableReport taxtable;
        private byte istaxtypechangeable;
        /// <summary>
        /// vatclaimtype gets its label from its own VATClaimTypeName enum, not from the shared
        /// YESNO enum that many later flags use.
        /// </summary>
        private byte vatclaimtype;

        /* Primary Information End */


        /* nature of item Information Start */


        private int id;
        /// <summary>
        /// code, name, shortname and description are plain strings with no length or null check. An
        /// unset one reads as null, not as an empty string, so a report that concatenates them must
        /// allow for null.
        /// </summary>
        private string code;
        private string name;
        private string shortname;
        private string description;
        /// <summary>
        /// codecategoryid is a bare int id, while most other links in this class are whole report
        /// objects. An unset id reads as 0.
        /// </summary>
        private int codecategoryid;

        /// <summary>
        /// Each of these nature-of-item flags gets its label from an enum of its own, so their
        /// label texts can differ from the YESNO labels used by most flags later in the class.
        /// </summary>
        private byte istransactable;
        private byte ispurchasable;
        private byte isinternalorder;
        private byte isbuyback;

        private byte isvariablesizeitem;
        private byte isspare;
        private byte isbuywithoutorder;

        /* nature of item Information End */


        /* pack and packing sets Information Start */

        private byte bomtype;
        /// <summary>
        /// The field is spelled ispackingsdetailsrequired, with an extra s, while its label field
        /// ispackingdetailsrequiredname has none. A search for one spelling will not find the
        /// other, so search for both when tracing this flag.
        /// </summary>
        private byte ispackingsdetailsrequired;
        private PackSetReport packset;
        private PackReport defaultpack;
        /// <summary>
        /// casecount is a double, so a fractional count such as 12.5 is stored as given. Nothing
        /// rounds it to a whole number.
        /// </summary>
        private double casecount;

        /* pack and packing sets  Information End */

        /* planning control parameters Information Start */

        private byte masterplanmethod;
        private byte mrpplanmethod;

        /// <summary>
        /// leadtime and reviewperiod are shorts, limited to -32768 to 32767. An unchecked cast from
        /// a larger int wraps, so (short)40000 stores -25536.
        /// </summary>
        private short leadtime;
        private short reviewperiod;
        /// <summary>
        /// minimumorderquantity, minlevel, maxlevel and lotsize are stored independently. No code
        /// here keeps minlevel at or below maxlevel, or any of them above zero.
        /// </summary>
        private double minimumorderquantity;
        private double minlevel;
        private double maxlevel;
        private double lotsize;

        /* planning control  parameters Information End */

        /* procurment purchasing control Information Start */

        private byte ratetype;
        private byte pricefortype;
        /// <summary>
        /// linkitem refers to an ItemReport, not to another ItemMasterReport. The link therefore
        /// carries only what that lighter report type holds, and it stays null until assigned.
        /// </summary>
        private ItemReport linkitem;
        /// <summary>
        /// linkvariation is a plain double beside linkitem. Nothing here applies it to any rate,
        /// and it keeps its value even when linkitem is null.
        /// </summary>
        private double linkvariation;
        private string pricingreferencenumber;

        /* procurment purchasing control  Information End */

        /* entitlement Information Start */
        private byte isdiscountapplicable;
        /// <summary>
        /// maximumdiscountpercentage is kept even when isdiscountapplicable is 0. No setter clears
        /// a value when a related flag changes.
        /// </summary>
        private double maximumdiscountpercentage;
        private byte isfreeapplicable;
        private double mrprate;
        /* entitlement  Information End */


        /* Quillty and Expiry Control Information Start */
        private byte inspectiontype;
        /// <summary>
        /// qualityparameterset shares the ParameterSetReport type with parameterset. They are
        /// separate references, and either can be set without the other.
        /// </summary>
        private ParameterSetReport qualityparameterset;
        private byte isexpirytrackingrequired;
        /// <summary>
        /// lifeindays is a short, so the longest life it can hold is 32767 days. It is stored
        /// whether or not isexpirytrackingrequired is set.
        /// </summary>
        private short lifeindays;
        /* Quillty and Expiry Control  Information End */


        /* Warranty Information Start */

        private byte isserviceapplicable;
        private byte iswarrantyapplicable;
        /// <summary>
        /// warrantyperiod is a short and is stored independently of iswarrantyapplicable. A period
        /// can be set while the warranty flag reads 0.
        /// </summary>
        private short warrantyperiod;
        private byte isposttocustomerproduct;
        private byte isinstallationtrackingrequired;
        private byte isdefectivetobereturned;

        /* Warranty  Information End */

        /* sku components Information Start */

        private int isskutrackingapplicable;
        /// <summary>
        /// defaultsku sits beside the int isskutrackingapplicable flag. Setting that flag neither
        /// creates nor clears this reference.
        /// </summary>
        private SKUReport defaultsku;

        /* sku components Information End */

        /* variable size item components Information Start */

        private byte isstyleapplicable;
        /// <summary>
        /// isstyleapplicable and iscolorapplicable get labels from their own enums. The other
        /// applicable flags in this group, from issizeapplicable on, use the shared YESNO enum, so
        /// the label texts of the two sets can differ.
        /// </summary>
        private byte iscolorapplicable;
        private byte issizeapplicable;
        private byte isprocessapplicable;
        private byte ismakeapplicable;
        private byte ispricepointapplicable;
        private byte isgradeapplicable;
        private byte isseasonapplicable;


        private double height;
        private double weight;
        private double length;
        private double breath;
        private double thickness;
        /* variable size item components Information End */


        /* accounting control components Information Start */

        private byte isstockposting;
        /// <summary>
        /// isbatchstock and isuniquebatch are separate flags. Nothing here stops isuniquebatch from
        /// being 1 while isbatchstock is 0.
        /// </summary>
        private byte isbatchstock;
        private byte isuniquebatch;
        private byte stockvaluationtype;

        /* accounting control  components Information End */


        /* tollerance control components Information Start */

        private byte tollerancetype;
        /// <summary>
        /// tollerancevalue is stored as given. This class never combines it with tollerancetype, so
        /// changing the type leaves the value unchanged.
        /// </summary>
        private double tollerancevalue;
        /* tollerance control components Information End */


        /* uom components Information Start */

        private UOMReport purchaseuom;
        private UOMReport stockuom;
        private double conversionfactor;
        /// <summary>
        /// uomset is held apart from purchaseuom and stockuom. Nothing checks that either unit
        /// belongs to this set.
        /// </summary>
        private UOMSetReport uomset;


        /* uom components Information End */


        /* routing components Information Start */
        private RoutingReport routing;
        /// <summary>
        /// isexciseapplicable is declared among the routing fields but is independent of routing,
        /// and its label comes from the shared YESNO enum.
        /// </summary>
        private byte isexciseapplicable;
        /* routing components Information End */

        /* Marketing and Financial components Information Start */

        private double purchaserate;
        /// <summary>
        /// Each rate and its inclusive form are separate doubles. The class never derives one from
        /// the other, so they agree only if the code that fills the record makes them agree.
        /// </summary>
        private double purchaserateinclusive;
        private double purchasecostnlc;
        private double salesrate;
        private double salesrateinclusive;

        /* Marketing and Financial  components Information End */

        /* Planning and production components Information Start */
        private UserReport planner;
        /// <summary>
        /// planner is a UserReport while procurmentincharge is an EmployeeReport, so the two people
        /// are held as different report types and cannot be swapped without conversion.
        /// </summary>
        private EmployeeReport procurmentincharge;
        private GcmReport planninggroup;
        private byte productionnature;
        private byte ismakeorbuy;
        private byte ismanufacturable;
        private byte isbulkissueitem;
        private double shrinkagepercentage;
        private double componentyield;
        /// <summary>
        /// These lead-time doubles are kept as separate numbers. manufacturingleadtime is not
        /// computed from the pre-processing, processing and post-processing times, so a report sees
        /// only what was assigned to each.
        /// </summary>
        private double preprocessingleadtime;
        private double processingleadtime;
        private double postprocessingleadtime;
        private double leadtimelotsize;
        private double fixedleadtime;
        /// <summary>
        /// variableleadtime and variablequantity are stored independently of fixedleadtime and
        /// leadtimelotsize. No setter here combines them into a total.
        /// </summary>
        private double variableleadtime;
        private double variablequantity;
        private double manufacturingleadtime;
        private double leadtimeoffset;
        /// <summary>
        /// bomyieldpercentage, like componentyield, is stored as given with no bound between 0 and
        /// 100.
        /// </summary>
        private double bomyieldpercentage;
        private byte safetystockmethod;
        private double safetydays;
        private double mrpplannedpercentage;
        private byte lotmethod;
        private byte inventorymethod;
        private byte lowestlevelinbom;
        private byte isbintrackingrequired;

        /* Planning and production components Information End */

        /* Duty Tariff components Information Start */
        private DutyTariffReport dutytariff;
        /* Duty Tariff components Information End */

        /* VAT Commodity components Information Start */
        private GcmReport vatcommodity;
        /* VAT Commodity components Information End */

        /* Others Information Start */
        private string defaultcmsid;
        /// <summary>
        /// cmsurl is kept as a raw string. It is never parsed as a Uri here, so a malformed value
        /// is stored without error.
        /// </summary>
        private string cmsurl;
        /// <summary>
        /// modifiedon is not set automatically when another property changes. It changes only when
        /// ModifiedOn is assigned.
        /// </summary>
        private DateTime modifiedon;
        private byte status;
        /* Others Information End */


        /* Other and calculated Informations Start */

        private string issaleableitemname;
        /// <summary>
        /// Each label field below is written by two public setters: its own, and the setter of its
        /// flag. Whichever runs last decides what a report shows.
        /// </summary>
        private string isactivityname;
        private string isdutyapplicablename;
        private string iscenvatapplicalename;
        private string istaxtypechangeablename;
        private string vatclaimtypename;
        private string istransactablename;
        private string ispurchasablename;
        private string isinternalordername;
        private string isbuybackname;
        private string isvariablesizeitemname;
        private string issparename;
        private string isbuywithoutordername;
        private string bomtypename;
        private string ispackingdetailsrequiredname;
        private string pricefortypename;
        private string ratetypename;
        private string isdiscountapplicablename;
        private string isfreeapplicablename;
        private string inspectiontypename;
        private string isexpirytrackingrequiredname;
        private string isserviceapplicablename;
        private string iswarrantyapplicablename;
        private string isposttocustomerproductname;
        private string isinstallationtrackingrequiredname;
        private string isdefectivetobereturnedname;
        /// <summary>
        /// isskutrackingapplicablename is a string like the others, even though its flag is an int,
        /// so reports read it the same way as the byte-flag labels.
        /// </summary>
        private string isskutrackingapplicablename;
        private string isstyleapplicablename;
        private string iscolorapplicablename;
        private string issizeapplicablename;
        private string isprocessapplicablename;
        private string ismakeapplicablename;
        private string ispricepointapplicablename;
        private string isgradeapplicablename;
        private string isseasonapplicablename;
        private string isstockpostingname;
        private string isbatchstockname;
        private string isuniquebatchname;
        private string stockvaluationtypename;
        private string tollerancetypename;
        private string isexciseapplicablename;
        private string ismakeorbuyname;
        private string ismanufacturablename;
        private string isbulkissueitemname;
        private string safetystockmethodname;
        private string lotmethodname;
        /// <summary>
        /// isbintrackingrequiredname is the last label filled from the shared YESNO enum. The
        /// gsttypename label that follows uses its own enum.
        /// </summary>
        private string isbintrackingrequiredname;
        /// <summary>
        /// The GST type and its label are stored next to the other derived fields, but they work
        /// the same way as the flags above.
        /// </summary>
        private byte gsttype;
        private string gsttypename;
        private DutyTariffReport gsttariff;
        private DutyTableReport gsttable;
        /// <summary>
        /// A long holds counts up to 9,223,372,036,854,775,807, well beyond the int limit of
        /// 2,147,483,647.
        /// </summary>
        private long numberofreocrds;
        /// <summary>
        /// lastpurchaserate is separate from purchaserate, and neither setter updates the other.
        /// </summary>
        private double lastpurchaserate;

        private SizeSetReport itemsizesetheader;

        /* Other and calculated Informations End */

        public virtual int Id
        {
            // Id is stored as given. A record whose Id was never set also reads 0, so the value 0
            // cannot tell an unset Id from a real one.
            set { id = value; }
            get { return id; }
        }

        public virtual string Code
        {
            set { code = value; }
            get { return code; }
        }

        public virtual string Name
        {
            set { name = value; }
            get { return name; }
        }
        public virtual string ShortName
        {
            set { shortname = value; }
            get { return shortname; }
        }
        public virtual string Description
        {
            set { description = value; }
            get { return description; }
        }
        public virtual int CodeCategoryId
        {
            set { codecategoryid = value; }
            get { return codecategoryid; }
        }

        /// <summary>
        /// Type can be null. A report that reads a member through it, or through any other
        /// reference property here, must check for null first.
        /// </summary>
        public virtual GcmReport Type
        {
            set { type = value; }
            get { return type; }
        }
        public virtual ItemCategoryReport Category
        {
            set { category = value; }
            get { return category; }
        }

        /// <summary>
        /// Setting SubCategory does not change Category, and setting Category does not clear
        /// SubCategory. The pair can end up out of step if only one of them is reassigned.
        /// </summary>
        public virtual ItemSubCategoryReport SubCategory
        {
            set { subcategory = value; }
            get { return subcategory; }
        }

        public virtual ItemGroupReport ItemGroup
        {
            set { itemgroup = value; }
            get { return itemgroup; }
        }

        public virtual ItemBrandReport ItemBrand
        {
            set { itembrand = value; }
            get { return itembrand; }
        }
        public virtual ColorReport ItemColor
        {
            set { itemcolor = value; }
            get { return itemcolor; }
        }

        public virtual ItemSizesetReport ItemSizeset
        {
            set { itemsizeset = value; }
            get { return itemsizeset; }
        }

        public virtual ModelReport Model
        {
            set { model = value; }
            get { return model; }
        }

        public virtual PriceCategoryReport PriceCategory
        {
            set { pricecategory = value; }
            get { return pricecategory; }
        }

        /// <summary>
        /// MaterialGroup, ProcessGroup and MaterialAccount are independent references. An unset one
        /// is null rather than an empty report object.
        /// </summary>
        public virtual MaterialGroupReport MaterialGroup
        {
            set { materialgroup = value; }
            get { return materialgroup; }
        }

        public virtual MProcessGroupReport ProcessGroup
        {
            set { processgroup = value; }
            get { return processgroup; }
        }

        public virtual MaterialAccountReport MaterialAccount
        {
            set { materialaccount = value; }
            get { return materialaccount; }
        }

        /// <summary>
        /// The flag setter overwrites this label. A label assigned here survives only if
        /// IsSaleableItem is not set after it.
        /// </summary>
        public virtual string IsSaleableItemName
        {
            set { issaleableitemname = value; }
            get { return issaleableitemname; }
        }

        /// <summary>
        /// Assigning this flag also rewrites IsSaleableItemName, so a mapper that sets both must
        /// set the flag first and the label last, or the label it supplies is lost.
        /// </summary>
        public virtual byte IsSaleableItem
        {
            set
            {
                issaleableitem = value;
                // The label is the enum member name for this value. A value with no matching
                // member gives its digits instead, so 7 gives "7", and the setter never throws.
                IsSaleableItemName = ((Gb4EnumDTO.IsSaleableItem)issaleableitem).ToString();
            }
            get { return issaleableitem; }
        }


        /// <summary>
        /// IsActivityName accepts null. Assigning null clears the label until IsActivity is set
        /// again.
        /// </summary>
        public virtual string IsActivityName
        {
            set { isactivityname = value; }
            get { return isactivityname; }
        }

        public virtual byte IsActivity
        {
            set
            {
                isactivity = value;
                // The enum type named here is also the name of the label property, but the cast
                // still uses the enum type from Gb4EnumDTO.
                IsActivityName = ((Gb4EnumDTO.IsActivityName)isactivity).ToString();
            }
            get { return isactivity; }
        }

        public virtual DateTime IntroducedDate
        {
            set { introduceddate = value; }
            get { return introduceddate; }
        }
        /// <summary>
        /// There is no label for this byte. Its meaning comes only from whoever fills it.
        /// </summary>
        public virtual byte ItemorTemplate
        {
            set { itemortemplate = value; }
            get { return itemortemplate; }
        }

        /// <summary>
        /// DrawingNumber and CatalogueNumber are free text. Nothing checks their format or keeps
        /// them unique across records.
        /// </summary>
        public virtual string DrawingNumber
        {
            set { drawingnumber = value; }
            get { return drawingnumber; }
        }

        public virtual string CatalogueNumber
        {
            set { cataloguenumber = value; }
            get { return cataloguenumber; }
        }

        public virtual ParameterSetReport ParameterSet
        {
            set { parameterset = value; }
            get { return parameterset; }
        }

        /// <summary>
        /// This flag has no label. ItemRevisedFrom and ItemRevisedTo stay at DateTime.MinValue when
        /// they are never assigned.
        /// </summary>
        public virtual byte IsItemRevised
        {
            set { isitemrevised = value; }
            get { return isitemrevised; }
        }

        public virtual DateTime ItemRevisedFrom
        {
            set { itemrevisedfrom = value; }
            get { return itemrevisedfrom; }
        }

        public virtual DateTime ItemRevisedTo
        {
            set { itemrevisedto = value; }
            get { return itemrevisedto; }
        }

        public virtual string IsDutyApplicableName
        {
            set { isdutyapplicablename = value; }
            get { return isdutyapplicablename; }
        }


        /// <summary>
        /// IsDutyApplicable does not clear DutyTable, DutyFormType or TaxTable when it is set to 0.
        /// Those references keep whatever was assigned.
        /// </summary>
        public virtual byte IsDutyApplicable
        {
            set
            {
                isdutyapplicable = value;
                // The label is derived from the stored byte, so it always matches the value last
                // assigned to IsDutyApplicable.
                IsDutyApplicableName = ((Gb4EnumDTO.IsDutyApplicableName)isdutyapplicable).ToString();
            }
            get { return isdutyapplicable; }
        }


        public virtual string IsCENVATApplicaleName
        {
            set { iscenvatapplicalename = value; }
            get { return iscenvatapplicalename; }
        }

        public virtual byte IsCENVATApplicable
        {
            set
            {
                iscenvatapplicable = value;
                // The label's property and field are spelled "Applicale", while the flag is
                // "Applicable". Renaming either breaks whichever code binds to that spelling.
                IsCENVATApplicaleName = ((Gb4EnumDTO.IsCENVATApplicaleName)iscenvatapplicable).ToString();
            }
            get { return iscenvatapplicable; }
        }
        public virtual DutyTableReport DutyTable
        {
            set { dutytable = value; }
            get { return dutytable; }
        }

        public virtual GcmReport DutyFormType
        {
            set { dutyformtype = value; }
            get { return dutyformtype; }
        }

        public virtual TaxTableReport TaxTable
        {
            set { taxtable = value; }
            get { return taxtable; }
        }

        /// <summary>
        /// A label assigned here is replaced the next time IsTaxTypeChangeable is set, even if the
        /// flag is set to the same byte it already held.
        /// </summary>
        public virtual string IsTaxTypeChangeableName
        {
            set { istaxtypechangeablename = value; }
            get { return istaxtypechangeablename; }
        }

        public virtual byte IsTaxTypeChangeable
        {
            set
            {
                istaxtypechangeable = value;
                IsTaxTypeChangeableName = ((Gb4EnumDTO.IsTaxTypeChangeableName)istaxtypechangeable).ToString();
            }
            get { return istaxtypechangeable; }
        }


        /// <summary>
        /// VATClaimTypeName holds the enum text for the claim type. A byte with no member in
        /// VATClaimTypeName shows as its digits, so 9 shows as "9".
        /// </summary>
        public virtual string VATClaimTypeName
        {
            set { vatclaimtypename = value; }
            get { return vatclaimtypename; }
        }

        public virtual byte VATClaimType
        {
            set
            {
                vatclaimtype = value;
                VATClaimTypeName = ((Gb4EnumDTO.VATClaimTypeName)vatclaimtype).ToString();
            }
            get { return vatclaimtype; }
        }

        public virtual string IsTransactableName
        {
            set { istransactablename = value; }
            get { return istransactablename; }
        }

        public virtual byte IsTransactable
        {
            set
            {
                istransactable = value;
                // The setter reads the value back through the getter after storing it. The result
                // is the same as using value, but a subclass override of the getter would change
                // which value gets labelled.
                IsTransactableName = ((Gb4EnumDTO.IsTransactableName)IsTransactable).ToString();
            }
            get { return istransactable; }

        }

        public virtual string IsPurchasableName
        {
            set { ispurchasablename = value; }
            get { return ispurchasablename; }
        }

        public virtual byte IsPurchasable
        {
            set
            {
                ispurchasable = value;
                // The label is built from the stored byte, so it tracks IsPurchasable after every
                // assignment, including a repeated assignment of the same value.
                IsPurchasableName = ((Gb4EnumDTO.IsPurchasableName)IsPurchasable).ToString();
            }
            get { return ispurchasable; }

        }

        public virtual string IsInternalOrderName
        {
            set { isinternalordername = value; }
            get { return isinternalordername; }
        }

        public virtual byte IsInternalOrder
        {
            set
            {
                isinternalorder = value;
                IsInternalOrderName = ((Gb4EnumDTO.IsInternalOrderName)IsInternalOrder).ToString();
            }
            get { return isinternalorder; }

        }

        public virtual string IsBuyBackName
        {
            set { isbuybackname = value; }
            get { return isbuybackname; }
        }

        public virtual byte IsBuyBack
        {
            set
            {
                isbuyback = value;
                // Setting IsBuyBack to 0 still writes a label, either the enum name for 0 or "0".
                // Once this setter has run, the label is never null, even for the default value.
                IsBuyBackName = ((Gb4EnumDTO.IsBuyBackName)IsBuyBack).ToString();
            }
            get { return isbuyback; }
        }


        public virtual string IsVariablesizeItemName
        {
            set { isvariablesizeitemname = value; }
            get { return isvariablesizeitemname; }
        }

        /// <summary>
        /// The property names spell Variablesize with a lower-case s. C# names are case-sensitive,
        /// so any code that refers to these properties must use that exact casing.
        /// </summary>
        public virtual byte IsVariablesizeItem
        {
            set
            {
                isvariablesizeitem = value;
                IsVariablesizeItemName = ((Gb4EnumDTO.IsVariablesizeItemName)IsVariablesizeItem).ToString();
            }
            get { return isvariablesizeitem; }
        }

        public virtual string IsSpareName
        {
            set { issparename = value; }
            get { return issparename; }
        }
        public virtual byte IsSpare
        {
            set
            {
                isspare = value;
                IsSpareName = ((Gb4EnumDTO.IsSpareName)IsSpare).ToString();
            }
            get { return isspare; }
        }

        public virtual string IsBuyWithoutOrderName
        {
            set { isbuywithoutordername = value; }
            get { return isbuywithoutordername; }
        }

        public virtual byte IsBuyWithoutOrder
        {
            set
            {
                isbuywithoutorder = value;
                IsBuyWithoutOrderName = ((Gb4EnumDTO.IsBuyWithoutOrderName)IsBuyWithoutOrder).ToString();
            }
            get { return isbuywithoutorder; }
        }

        public virtual string BOMTypeName
        {
            set { bomtypename = value; }
            get { return bomtypename; }
        }

        public virtual byte BOMType
        {
            set
            {
                bomtype = value;
                // BOMType's label comes from the BOMTypeName enum, not from YESNO, so its texts
                // follow that enum's members.
                BOMTypeName = ((Gb4EnumDTO.BOMTypeName)BOMType).ToString();
            }
            get { return bomtype; }
        }

        public virtual string IsPackingDetailsRequiredName
        {
            set { ispackingdetailsrequiredname = value; }
            get { return ispackingdetailsrequiredname; }
        }
        /// <summary>
        /// The flag property is IsPackingsDetailsRequired, but the label property it writes is
        /// IsPackingDetailsRequiredName. Code that binds both must use each spelling as it stands.
        /// </summary>
        public virtual byte IsPackingsDetailsRequired
        {
            set
            {
                ispackingsdetailsrequired = value;
                IsPackingDetailsRequiredName = ((Gb4EnumDTO.IsPackingDetailsRequiredName)IsPackingsDetailsRequired).ToString();
            }
            get { return ispackingsdetailsrequired; }
        }

        public virtual PackSetReport PackSet
        {
            set { packset = value; }
            get { return packset; }
        }

        public virtual PackReport DefaultPack
        {
            set { defaultpack = value; }
            get { return defaultpack; }
        }

        public virtual double CaseCount
        {
            set { casecount = value; }
            get { return casecount; }
        }

        /// <summary>
        /// The planning methods are raw bytes with no label.
        /// </summary>
        public virtual byte MasterPlanMethod
        {
            set { masterplanmethod = value; }
            get { return masterplanmethod; }
        }

        public virtual byte MRPPlanMethod
        {
            set { mrpplanmethod = value; }
            get { return mrpplanmethod; }
        }

        public virtual short LeadTime
        {
            set { leadtime = value; }
            get { return leadtime; }
        }

        public virtual short ReviewPeriod
        {
            set { reviewperiod = value; }
            get { return reviewperiod; }
        }

        public virtual double MinimumOrderQuantity
        {
            set { minimumorderquantity = value; }
            get { return minimumorderquantity; }
        }

        public virtual double MinLevel
        {
            set { minlevel = value; }
            get { return minlevel; }
        }

        public virtual double MaxLevel
        {
            set { maxlevel = value; }
            get { return maxlevel; }
        }

        public virtual double LotSize
        {
            set { lotsize = value; }
            get { return lotsize; }
        }

        public virtual string RateTypeName
        {
            set { ratetypename = value; }
            get { return ratetypename; }
        }

        /// <summary>
        /// RateType and PriceForType are labelled independently. Setting one never changes the
        /// other's label.
        /// </summary>
        public virtual byte RateType
        {
            set
            {
                ratetype = value;
                RateTypeName = ((Gb4EnumDTO.RateTypeName)RateType).ToString();
            }
            get { return ratetype; }
        }

        public virtual string PriceForTypeName
        {
            set { pricefortypename = value; }
            get { return pricefortypename; }
        }

        /// <summary>
        /// PriceForType writes only PriceForTypeName. LinkItem and LinkVariation nearby are not
        /// touched.
        /// </summary>
        public virtual byte PriceForType
        {
            set
            {
                pricefortype = value;
                PriceForTypeName = ((Gb4EnumDTO.PriceForTypeName)PriceForType).ToString();
            }
            get { return pricefortype; }
        }

        public virtual ItemReport LinkItem
        {
            set { linkitem = value; }
            get { return linkitem; }
        }

        public virtual double LinkVariation
        {
            set { linkvariation = value; }
            get { return linkvariation; }
        }

        public virtual string PricingReferenceNumber
        {
            set { pricingreferencenumber = value; }
            get { return pricingreferencenumber; }
        }

        public virtual string IsDiscountApplicableName
        {
            set { isdiscountapplicablename = value; }
            get { return isdiscountapplicablename; }
        }

        public virtual byte IsDiscountApplicable
        {
            set
            {
                isdiscountapplicable = value;
                IsDiscountApplicableName = ((Gb4EnumDTO.IsDiscountApplicableName)IsDiscountApplicable).ToString();
            }
            get { return isdiscountapplicable; }
        }

        public virtual double MaximumDiscountPercentage
        {
            set { maximumdiscountpercentage = value; }
            get { return maximumdiscountpercentage; }
        }

        public virtual string IsFreeApplicableName
        {
            set { isfreeapplicablename = value; }
            get { return isfreeapplicablename; }
        }

        /// <summary>
        /// Like the other flag setters, this one stores the byte before building the label. The
        /// label therefore reflects the value just assigned, not the one it replaced.
        /// </summary>
        public virtual byte IsFreeApplicable
        {
            set
            {
                isfreeapplicable = value;
                IsFreeApplicableName = ((Gb4EnumDTO.IsFreeApplicableName)IsFreeApplicable).ToString();
            }
            get { return isfreeapplicable; }
        }

        public virtual double MRPRate
        {
            set { mrprate = value; }

            get { return mrprate; }
        }

        public virtual string InspectionTypeName
        {
            set { inspectiontypename = value; }
            get { return inspectiontypename; }
        }

        /// <summary>
        /// InspectionType labels only the inspection type. QualityParameterSet is a separate
        /// reference that this setter does not touch.
        /// </summary>
        public virtual byte InspectionType
        {
            set
            {
                inspectiontype = value;
                InspectionTypeName = ((Gb4EnumDTO.InspectionTypeName)InspectionType).ToString();
            }
            get { return inspectiontype; }
        }

        public virtual ParameterSetReport QualityParameterSet
        {
            set { qualityparameterset = value; }

            get { return qualityparameterset; }
        }

        public virtual string IsExpirytrackingRequiredName
        {
            set { isexpirytrackingrequiredname = value; }
            get { return isexpirytrackingrequiredname; }
        }

        /// <summary>
        /// The names use a lower-case t in Expirytracking. Code referring to this flag or its label
        /// must match that casing exactly.
        /// </summary>
        public virtual byte IsExpirytrackingRequired
        {
            set
            {
                isexpirytrackingrequired = value;
                IsExpirytrackingRequiredName = ((Gb4EnumDTO.IsExpirytrackingRequiredName)IsExpirytrackingRequired).ToString();
            }
            get { return isexpirytrackingrequired; }
        }

        public virtual short LifeinDays
        {
            set { lifeindays = value; }

            get { return lifeindays; }
        }

        public virtual string IsServiceApplicableName
        {
            set { isserviceapplicablename = value; }
            get { return isserviceapplicablename; }
        }

        /// <summary>
        /// IsServiceApplicable and IsWarrantyApplicable are labelled from separate enums, and
        /// neither setter changes the other flag or WarrantyPeriod.
        /// </summary>
        public virtual byte IsServiceApplicable
        {
            set
            {
                isserviceapplicable = value;
                IsServiceApplicableName = ((Gb4EnumDTO.IsServiceApplicableName)IsServiceApplicable).ToString();
            }
            get { return isserviceapplicable; }
        }

        public virtual string IsWarrantyApplicableName
        {
            set { iswarrantyapplicablename = value; }
            get { return iswarrantyapplicablename; }
        }

        public virtual byte IsWarrantyApplicable
        {
            set
            {
                iswarrantyapplicable = value;
                IsWarrantyApplicableName = ((Gb4EnumDTO.IsWarrantyApplicableName)IsWarrantyApplicable).ToString();
            }
            get { return iswarrantyapplicable; }
        }

        public virtual short WarrantyPeriod
        {
            set { warrantyperiod = value; }

            get { return warrantyperiod; }
        }

        public virtual string IsPostToCustomerProductName
        {
            set { isposttocustomerproductname = value; }
            get { return isposttocustomerproductname; }
        }

        /// <summary>
        /// IsPostToCustomerProduct writes only its own label. It is independent of the installation
        /// and defective-return flags that follow.
        /// </summary>
        public virtual byte IsPostToCustomerProduct
        {
            set
            {
                isposttocustomerproduct = value;
                IsPostToCustomerProductName = ((Gb4EnumDTO.IsPostToCustomerProductName)IsPostToCustomerProduct).ToString();
            }
            get { return isposttocustomerproduct; }
        }

        public virtual string IsInstallationTrackingRequiredName
        {
            set { isinstallationtrackingrequiredname = value; }
            get { return isinstallationtrackingrequiredname; }
        }

        public virtual byte IsInstallationTrackingRequired
        {
            set
            {
                isinstallationtrackingrequired = value;
                IsInstallationTrackingRequiredName = ((Gb4EnumDTO.IsInstallationTrackingRequiredName)IsInstallationTrackingRequired).ToString();
            }
            get { return isinstallationtrackingrequired; }
        }

        public virtual string IsDefectiveToBeReturnedName
        {
            set { isdefectivetobereturnedname = value; }
            get { return isdefectivetobereturnedname; }
        }
        /// <summary>
        /// A label written directly into IsDefectiveToBeReturnedName survives until this setter
        /// runs again, when the enum text replaces it.
        /// </summary>
        public virtual byte IsDefectiveToBeReturned
        {
            set
            {
                isdefectivetobereturned = value;
                IsDefectiveToBeReturnedName = ((Gb4EnumDTO.IsDefectiveToBeReturnedName)IsDefectiveToBeReturned).ToString();
            }
            get { return isdefectivetobereturned; }
        }

        /// <summary>
        /// The label property is spelled Trackingapplicable with a lower-case a, matching the flag
        /// property. Both names must be used exactly as written.
        /// </summary>
        public virtual string IsSKUTrackingapplicableName
        {
            set { isskutrackingapplicablename = value; }
            get { return isskutrackingapplicablename; }
        }

        /// <summary>
        /// Unlike the other flags, this one is an int. A value that a byte cannot hold still gets a
        /// label, such as "300" when no enum member matches.
        /// </summary>
        public virtual int IsSKUTrackingapplicable
        {
            set
            {
                isskutrackingapplicable = value;
                IsSKUTrackingapplicableName = ((Gb4EnumDTO.IsSKUTrackingapplicableName)IsSKUTrackingapplicable).ToString();
            }
            get { return isskutrackingapplicable; }
        }

        public virtual SKUReport DefaultSKU
        {
            set { defaultsku = value; }

            get { return defaultsku; }
        }

        public virtual string IsStyleApplicableName
        {
            set { isstyleapplicablename = value; }
            get { return isstyleapplicablename; }
        }

        public virtual byte IsStyleApplicable
        {
            set
            {
                isstyleapplicable = value;
                IsStyleApplicableName = ((Gb4EnumDTO.IsStyleApplicableName)IsStyleApplicable).ToString();
            }
            get { return isstyleapplicable; }
        }

        public virtual string IsColorApplicableName
        {
            set { iscolorapplicablename = value; }
            get { return iscolorapplicablename; }
        }

        /// <summary>
        /// IsColorApplicable is labelled from its own enum, not YESNO, so its label text for a
        /// given byte can differ from that of IsSizeApplicable for the same byte.
        /// </summary>
        public virtual byte IsColorApplicable
        {
            set
            {
                iscolorapplicable = value;
                IsColorApplicableName = ((Gb4EnumDTO.IsColorApplicableName)IsColorApplicable).ToString();
            }
            get { return iscolorapplicable; }
        }

        public virtual string IsSizeApplicableName
        {
            set { issizeapplicablename = value; }
            get { return issizeapplicablename; }
        }

        public virtual byte IsSizeApplicable
        {
            set
            {
                issizeapplicable = value;
                // From here on several flags share the general YESNO enum rather than an enum of
                // their own, so they all get the same set of labels.
                IsSizeApplicableName = ((Gb4EnumDTO.YESNO)IsSizeApplicable).ToString();
            }
            get { return issizeapplicable; }
        }

        public virtual string IsProcessApplicableName
        {
            set { isprocessapplicablename = value; }
            get { return isprocessapplicablename; }
        }

        /// <summary>
        /// Because these flags share YESNO, setting IsProcessApplicable and IsMakeApplicable to the
        /// same byte gives them the same label text.
        /// </summary>
        public virtual byte IsProcessApplicable
        {
            set
            {
                isprocessapplicable = value;
                IsProcessApplicableName = ((Gb4EnumDTO.YESNO)IsProcessApplicable).ToString();
            }
            get { return isprocessapplicable; }
        }

        public virtual string IsMakeApplicableName
        {
            set { ismakeapplicablename = value; }
            get { return ismakeapplicablename; }
        }

        public virtual byte IsMakeApplicable
        {
            set
            {
                ismakeapplicable = value;
                IsMakeApplicableName = ((Gb4EnumDTO.YESNO)IsMakeApplicable).ToString();
            }
            get { return ismakeapplicable; }
        }


        public virtual string IsPricePointApplicableName
        {
            set { ispricepointapplicablename = value; }
            get { return ispricepointapplicablename; }
        }

        /// <summary>
        /// IsPricePointApplicable, IsGradeApplicable and IsSeasonApplicable also use YESNO. Any
        /// byte YESNO does not define shows as its digits.
        /// </summary>
        public virtual byte IsPricePointApplicable
        {
            set
            {
                ispricepointapplicable = value;
                IsPricePointApplicableName = ((Gb4EnumDTO.YESNO)IsPricePointApplicable).ToString();
            }
            get { return ispricepointapplicable; }
        }

        public virtual string IsGradeApplicableName
        {
            set { isgradeapplicablename = value; }
            get { return isgradeapplicablename; }
        }

        public virtual byte IsGradeApplicable
        {
            set
            {
                isgradeapplicable = value;
                IsGradeApplicableName = ((Gb4EnumDTO.YESNO)IsGradeApplicable).ToString();
            }
            get { return isgradeapplicable; }
        }

        public virtual string IsSeasonApplicableName
        {
            set { isseasonapplicablename = value; }
            get { return isseasonapplicablename; }
        }

        public virtual byte IsSeasonApplicable
        {
            set
            {
                isseasonapplicable = value;
                IsSeasonApplicableName = ((Gb4EnumDTO.YESNO)IsSeasonApplicable).ToString();
            }
            get { return isseasonapplicable; }
        }

        /// <summary>
        /// The dimensions are plain doubles with no unit conversion and no range check.
        /// </summary>
        public virtual double Height
        {
            set { height = value; }
            get { return height; }
        }

        public virtual double Weight
        {
            set { weight = value; }
            get { return weight; }
        }

        public virtual double Length
        {
            set { length = value; }
            get { return length; }
        }

        public virtual double Breath
        {
            set { breath = value; }
            get { return breath; }
        }

        public virtual double Thickness
        {
            set { thickness = value; }
            get { return thickness; }
        }

        public virtual string IsStockPostingName
        {
            set { isstockpostingname = value; }
            get { return isstockpostingname; }
        }

        public virtual byte IsStockPosting
        {
            set
            {
                isstockposting = value;
                // The label uses the shared YESNO enum, the same as the other yes/no flags in this
                // class.
                IsStockPostingName = ((Gb4EnumDTO.YESNO)IsStockPosting).ToString();
            }
            get { return isstockposting; }
        }

        public virtual string IsBatchStockName
        {
            set { isbatchstockname = value; }
            get { return isbatchstockname; }
        }
        /// <summary>
        /// IsBatchStock and IsUniqueBatch are labelled separately. Setting IsBatchStock to 0 leaves
        /// IsUniqueBatch and its label as they were.
        /// </summary>
        public virtual byte IsBatchStock
        {
            set
            {
                isbatchstock = value;
                IsBatchStockName = ((Gb4EnumDTO.YESNO)IsBatchStock).ToString();
            }
            get { return isbatchstock; }
        }

        public virtual string IsUniqueBatchName
        {
            set { isuniquebatchname = value; }
            get { return isuniquebatchname; }
        }
        public virtual byte IsUniqueBatch
        {
            set
            {
                isuniquebatch = value;
                IsUniqueBatchName = ((Gb4EnumDTO.YESNO)IsUniqueBatch).ToString();
            }
            get { return isuniquebatch; }
        }


        public virtual string StockValuationTypeName
        {
            set { stockvaluationtypename = value; }
            get { return stockvaluationtypename; }
        }

        public virtual byte StockValuationType
        {
            set
            {
                stockvaluationtype = value;
                // StockValuationType has its own enum, so its labels differ from the yes/no flags.
                StockValuationTypeName = ((Gb4EnumDTO.StockValuationTypeName)StockValuationType).ToString();
            }
            get { return stockvaluationtype; }
        }

        public virtual string TolleranceTypeName
        {
            set { tollerancetypename = value; }
            get { return tollerancetypename; }
        }

        /// <summary>
        /// TolleranceType's label comes from its own enum. TolleranceValue, just below, keeps its
        /// number whatever the type is set to.
        /// </summary>
        public virtual byte TolleranceType
        {
            set
            {
                tollerancetype = value;
                TolleranceTypeName = ((Gb4EnumDTO.TolleranceTypeName)TolleranceType).ToString();
            }
            get { return tollerancetype; }
        }
        public virtual double TolleranceValue
        {
            set { tollerancevalue = value; }
            get { return tollerancevalue; }
        }

        /// <summary>
        /// PurchaseUOM and StockUOM share the UOMReport type and can hold the same object. Nothing
        /// here requires them to differ.
        /// </summary>
        public virtual UOMReport PurchaseUOM
        {
            set { purchaseuom = value; }

            get { return purchaseuom; }
        }

        public virtual UOMReport StockUOM
        {
            set { stockuom = value; }
            get { return stockuom; }
        }

        /// <summary>
        /// This is the factor between PurchaseUOM and StockUOM. It is stored as given, with no
        /// check for zero or for a negative value.
        /// </summary>
        public virtual double ConversionFactor
        {
            set { conversionfactor = value; }
            get { return conversionfactor; }
        }

        public virtual UOMSetReport UOMSet
        {
            set { uomset = value; }
            get { return uomset; }
        }

        /// <summary>
        /// Routing is a plain reference. IsExciseApplicable sits beside it but does not depend on
        /// it.
        /// </summary>
        public virtual RoutingReport Routing
        {
            set { routing = value; }
            get { return routing; }
        }

        public virtual string IsExciseApplicableName
        {
            set { isexciseapplicablename = value; }
            get { return isexciseapplicablename; }
        }

        public virtual byte IsExciseApplicable
        {
            set
            {
                isexciseapplicable = value;
                IsExciseApplicableName = ((Gb4EnumDTO.YESNO)IsExciseApplicable).ToString();
            }
            get { return isexciseapplicable; }
        }

        /// <summary>
        /// PurchaseRate is stored as given. PurchaseRateInclusive and PurchaseCostNLC are not
        /// recomputed when it changes.
        /// </summary>
        public virtual double PurchaseRate
        {
            set { purchaserate = value; }

            get { return purchaserate; }
        }

        public virtual double PurchaseRateInclusive
        {
            set { purchaserateinclusive = value; }
            get { return purchaserateinclusive; }
        }

        public virtual double PurchaseCostNLC
        {
            set { purchasecostnlc = value; }
            get { return purchasecostnlc; }
        }

        /// <summary>
        /// SalesRate and SalesRateInclusive are independent doubles. Neither is derived from the
        /// purchase rates or from MRPRate.
        /// </summary>
        public virtual double SalesRate
        {
            set { salesrate = value; }
            get { return salesrate; }
        }

        public virtual double SalesRateInclusive
        {
            set { salesrateinclusive = value; }
            get { return salesrateinclusive; }
        }

        /// <summary>
        /// Planner and ProcurmentIncharge can both be null. Nothing here requires either one to be
        /// set.
        /// </summary>
        public virtual UserReport Planner
        {
            set { planner = value; }
            get { return planner; }
        }


        public virtual EmployeeReport ProcurmentIncharge
        {
            set { procurmentincharge = value; }
            get { return procurmentincharge; }
        }

        public virtual GcmReport PlanningGroup
        {
            set { planninggroup = value; }
            get { return planninggroup; }
        }
        /// <summary>
        /// This byte has no label, unlike the make-or-buy flags that follow.
        /// </summary>
        public virtual byte ProductionNature
        {
            set { productionnature = value; }
            get { return productionnature; }
        }
        public virtual string IsMakeOrBuyName
        {
            set { ismakeorbuyname = value; }
            get { return ismakeorbuyname; }
        }
        /// <summary>
        /// IsMakeOrBuy and IsManufacturable draw from the same YESNO label set, but each is set
        /// separately, and neither setter changes ProductionNature.
        /// </summary>
        public virtual byte IsMakeOrBuy
        {
            set
            {
                ismakeorbuy = value;
                IsMakeOrBuyName = ((Gb4EnumDTO.YESNO)IsMakeOrBuy).ToString();
            }
            get { return ismakeorbuy; }
        }
        public virtual string IsManufacturableName
        {
            set { ismanufacturablename = value; }
            get { return ismanufacturablename; }
        }
        public virtual byte IsManufacturable
        {
            set
            {
                ismanufacturable = value;
                IsManufacturableName = ((Gb4EnumDTO.YESNO)IsManufacturable).ToString();
            }
            get { return ismanufacturable; }
        }
        public virtual string IsBulkIssueItemName
        {
            set { isbulkissueitemname = value; }
            get { return isbulkissueitemname; }
        }
        public virtual byte IsBulkIssueItem
        {
            set
            {
                isbulkissueitem = value;
                IsBulkIssueItemName = ((Gb4EnumDTO.YESNO)IsBulkIssueItem).ToString();
            }
            get { return isbulkissueitem; }
        }

        /// <summary>
        /// This is a percentage taken as given. Nothing limits it to between 0 and 100.
        /// </summary>
        public virtual double ShrinkagePercentage
        {
            set { shrinkagepercentage = value; }
            get { return shrinkagepercentage; }
        }
        /// <summary>
        /// ComponentYield is stored as given, with no bound and no link to ShrinkagePercentage.
        /// </summary>
        public virtual double ComponentYield
        {
            set { componentyield = value; }
            get { return componentyield; }
        }
        public virtual double PreProcessingLeadTime
        {
            set { preprocessingleadtime = value; }
            get { return preprocessingleadtime; }
        }
        public virtual double ProcessingLeadTime
        {
            set { processingleadtime = value; }
            get { return processingleadtime; }
        }
        public virtual double PostProcessingLeadTime
        {
            set { postprocessingleadtime = value; }
            get { return postprocessingleadtime; }
        }
        public virtual double LeadTimeLotSize
        {
            set { leadtimelotsize = value; }
            get { return leadtimelotsize; }
        }
        public virtual double FixedLeadTime
        {
            set { fixedleadtime = value; }
            get { return fixedleadtime; }
        }
        public virtual double VariableLeadTime
        {
            set { variableleadtime = value; }
            get { return variableleadtime; }
        }
        public virtual double VariableQuantity
        {
            set { variablequantity = value; }
            get { return variablequantity; }
        }

        /// <summary>
        /// ManufacturingLeadTime is a stored value, not a sum. Setting the pre-processing,
        /// processing or post-processing lead time leaves it unchanged.
        /// </summary>
        public virtual double ManufacturingLeadTime
        {
            set { manufacturingleadtime = value; }
            get { return manufacturingleadtime; }
        }
        /// <summary>
        /// The property name is spelled LeadTimeOffSet, with a capital S, while its field is
        /// leadtimeoffset. Callers must use the property's casing.
        /// </summary>
        public virtual double LeadTimeOffSet
        {
            set { leadtimeoffset = value; }
            get { return leadtimeoffset; }
        }
        public virtual double BOMYieldPercentage
        {
            set { bomyieldpercentage = value; }
            get { return bomyieldpercentage; }
        }
        public virtual string SafetyStockMethodName
        {
            set { safetystockmethodname = value; }
            get { return safetystockmethodname; }
        }

        public virtual byte SafetyStockMethod
        {
            set
            {
                safetystockmethod = value;
                // Only the method gets a label. SafetyDays and MRPPlannedPercentage beside it are
                // plain numbers.
                SafetyStockMethodName = ((Gb4EnumDTO.SafetyStockMethodName)SafetyStockMethod).ToString();
            }
            get { return safetystockmethod; }
        }
        public virtual double SafetyDays
        {
            set { safetydays = value; }
            get { return safetydays; }
        }
        public virtual double MRPPlannedPercentage
        {
            set { mrpplannedpercentage = value; }
            get { return mrpplannedpercentage; }
        }
        public virtual string LotMethodName
        {
            set { lotmethodname = value; }
            get { return lotmethodname; }
        }

        public virtual byte LotMethod
        {
            set
            {
                lotmethod = value;
                // LotMethod gets a label, but InventoryMethod and LowestLevelInBOM below have
                // none, so a report must show those as raw numbers.
                LotMethodName = ((Gb4EnumDTO.LotMethodName)LotMethod).ToString();
            }
            get { return lotmethod; }
        }
        public virtual byte InventoryMethod
        {
            set { inventorymethod = value; }
            get { return inventorymethod; }
        }
        public virtual byte LowestLevelInBOM
        {
            set { lowestlevelinbom = value; }
            get { return lowestlevelinbom; }
        }
        public virtual string IsBinTrackingRequiredName
        {
            set { isbintrackingrequiredname = value; }
            get { return isbintrackingrequiredname; }
        }
        /// <summary>
        /// IsBinTrackingRequired is the last flag in the class labelled from YESNO.
        /// </summary>
        public virtual byte IsBinTrackingRequired
        {
            set
            {
                isbintrackingrequired = value;
                IsBinTrackingRequiredName = ((Gb4EnumDTO.YESNO)IsBinTrackingRequired).ToString();
            }
            get { return isbintrackingrequired; }
        }

        public virtual DutyTariffReport DutyTariff
        {
            set { dutytariff = value; }
            get { return dutytariff; }
        }

        /// <summary>
        /// DefaultCmsId and CmsUrl are unrelated strings here. Setting one does not fill or check
        /// the other.
        /// </summary>
        public virtual string DefaultCmsId
        {
            set { defaultcmsid = value; }
            get { return defaultcmsid; }
        }
        public virtual string CmsUrl
        {
            set { cmsurl = value; }
            get { return cmsurl; }
        }
        /// <summary>
        /// ModifiedOn keeps the DateTimeKind of the assigned value, whether local, UTC or
        /// unspecified. Nothing here converts it.
        /// </summary>
        public virtual DateTime ModifiedOn
        {
            set { modifiedon = value; }
            get { return modifiedon; }
        }

        /// <summary>
        /// The status has no derived label.
        /// </summary>
        public virtual byte Status
        {
            set { status = value; }
            get { return status; }
        }

        /// <summary>
        /// VatCommodity is a GcmReport, the same type as Type, DutyFormType and PlanningGroup. Only
        /// the property tells them apart.
        /// </summary>
        public virtual GcmReport VatCommodity
        {
            set { vatcommodity = value; }
            get { return vatcommodity; }
        }

        /// <summary>
        /// A label assigned here is overwritten the next time GSTType is set.
        /// </summary>
        public virtual string GSTTypeName
        {
            set { gsttypename = value; }
            get { return gsttypename; }
        }

        public virtual byte GSTType
        {
            set
            {
                gsttype = value;
                // GST has its own type label. GSTTable and GSTTariff reuse the duty table and
                // tariff report types.
                GSTTypeName = ((Gb4EnumDTO.GSTTypeName)GSTType).ToString();
            }
            get { return gsttype; }
        }

        /// <summary>
        /// GSTTable and GSTTariff are independent of DutyTable and DutyTariff. Setting one pair
        /// leaves the other pair unchanged.
        /// </summary>
        public virtual DutyTableReport GSTTable
        {
            set { gsttable = value; }
            get { return gsttable; }
        }
        public virtual DutyTariffReport GSTTariff
        {
            set { gsttariff = value; }
            get { return gsttariff; }
        }
        /// <summary>
        /// This holds a record count for the report. It is the only property in the class that is
        /// not virtual, so a subclass cannot override it.
        /// </summary>
        public long NumberOfReocrds
        {
            set { numberofreocrds = value; }
            get { return numberofreocrds; }
        }
        /// <summary>
        /// LastPurchaseRate is stored as given. It is not taken from PurchaseRate or compared with
        /// it.
        /// </summary>
        public virtual double LastPurchaseRate
        {
            set { lastpurchaserate = value; }
            get { return lastpurchaserate; }
        }


        /// <summary>
        /// ItemSizesetHeader is a SizeSetReport and is set separately from ItemSizeset. Both can be
        /// null, and either can be set without the other.
        /// </summary>
        public virtual SizeSetReport ItemSizesetHeader
        {
            set { itemsizesetheader = value; }
            get { return itemsizesetheader; }
        }

    }

}
