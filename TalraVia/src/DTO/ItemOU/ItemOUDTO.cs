/*
 * Holds one flat, mutable record of item-level settings that pairs an item (ItemId, ItemCode,
 * ItemName) with an OU (OUId, OUCode, OUName) under the key ItemOUId. Each public property is a
 * plain get/set pass-through to one private field, with no validation, conversion or side effect,
 * so a read returns exactly what was last assigned. Related records are carried as id, code and
 * name triples, and nothing here keeps the three values of a triple in step. Most fields start at
 * their type's default; a few start at -1, 1 or an empty string. No call order is required: any
 * property can be set or read at any time, in any order.
 */
using System;

namespace TalraVia.DTO.ItemOU
{
    /// <summary>
    /// The class declares no constructor, so the implicit parameterless one runs the field
    /// initializers and callers then fill the object one property at a time. It does not override
    /// Equals or GetHashCode, so two instances holding identical values still compare unequal, and
    /// checking whether two records match needs a field-by-field comparison. Because it is a class,
    /// assigning an instance to another variable or passing it to a method shares the same object,
    /// so a change made through one reference is seen through every other.
    /// </summary>
    public class ItemOUDTO
    {
        /// <summary>
        /// The key is an int that starts at 0, so reading ItemOUId cannot tell a record whose key
        /// was never set from one whose key was set to 0.
        /// </summary>
        private int itemouid;
        /// <summary>
        /// Like every id, code and name triple below, these three fields are stored separately.
        /// Setting itemid does not look up or clear itemcode or itemname, so if only one of them is
        /// changed, the old values of the other two remain.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;

        /// <summary>
        /// The OU triple follows the same pattern, and ouid starts at 0. Its properties are
        /// declared near the end of the class even though the fields sit here, so anyone adding a
        /// member has to touch both places.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;

        /// <summary>
        /// The Is fields from here on are bytes, not bools, so every value from 0 to 255 is
        /// accepted. This class gives no value a meaning, so code that tests one of these fields
        /// must agree with the code that writes it on which values count.
        /// </summary>
        private byte itemouissaleableitem;
        private byte itemouispurchasable;
        /// <summary>
        /// DateTime is a value type, so an unassigned date reads as DateTime.MinValue, not null.
        /// Code that asks whether the date was ever set has to compare against that value.
        /// </summary>
        private DateTime itemouintroduceddate;
        private byte itemouistransactable;
        private byte itemouisinternalorder;
        private byte itemouisbuyback;
        private byte itemouisspare;
        private byte itemouisbuywithoutorder;
        /// <summary>
        /// Type and method codes such as this one are bytes whose allowed values are not defined in
        /// this class. The setter stores any byte it is given, and out-of-range codes are caught
        /// only by whatever code later reads them.
        /// </summary>
        private byte itemoubomtype;
        private byte itemouisstockposting;
        private byte itemouisbatchstock;
        private byte itemouisuniquebatch;
        private byte itemoustockvaluationtype;
        /// <summary>
        /// The tollerance type and tollerance value are not linked here. Changing
        /// itemoutollerancetype leaves itemoutollerancevalue as it was, and the value, being a
        /// double, keeps any fraction the caller passes.
        /// </summary>
        private byte itemoutollerancetype;
        private double itemoutollerancevalue;
        private byte itemouispackingsdetailsrequired;
        private byte itemouismanufacturable;
        /// <summary>
        /// The planner triple starts at 0 and null. Its properties, PlannerId through PlannerName,
        /// are declared well after the pack properties, so the fields and properties are not
        /// declared in the same order.
        /// </summary>
        private int plannerid;
        private string plannercode;
        private string plannername;
        /// <summary>
        /// The pack set triple is separate from the default pack triple below. The PackSetCode
        /// property reads and writes packsetcode, not defaultpackcode.
        /// </summary>
        private int packsetid;
        private string packsetcode;
        private string packsetname;
        private int defaultpackid;
        private string defaultpackcode;
        private string defaultpackname;
        /// <summary>
        /// The quality parameter set id starts at 0, not -1, so an unset id reads the same as a
        /// stored 0.
        /// </summary>
        private int qualityparametersetid;
        private string qualityparametersetcode;
        private string qualityparametersetname;
        private int itemoudefaultpack;
        /// <summary>
        /// The case count is a double, so fractional counts such as 12.5 are stored unchanged.
        /// </summary>
        private double itemoucasecount;
        private byte itemouinspectiontype;
        private byte itemouisexpirytrackingrequired;
        /// <summary>
        /// A short holds -32768 to 32767. A caller that casts a larger int, such as (short)40000,
        /// in the default unchecked context stores -25536 (40000 - 65536) here without any error.
        /// </summary>
        private short itemoulifeindays;
        private byte itemouratetype;
        private byte itemoupricefortype;
        /// <summary>
        /// The link item is another id, code and name triple. itemoulinkvariation is an independent
        /// double, and setting the link item neither resets nor recomputes it.
        /// </summary>
        private int linkitemid;
        private string linkitemcode;
        private string linkitemname;
        private double itemoulinkvariation;
        /// <summary>
        /// The pricing reference number starts as null, so a read before any assignment returns
        /// null, not an empty string.
        /// </summary>
        private string itemoupricingreferencenumber;
        private byte itemouisdiscountapplicable;
        /// <summary>
        /// The maximum discount percentage has no range check. Values such as 150 or -5 are stored
        /// as given, and this class does not fix whether a value of 10 is meant as ten percent or
        /// as 0.10.
        /// </summary>
        private double itemoumaximumdiscountpercentage;
        private byte itemouisfreeapplicable;
        /// <summary>
        /// itemoumrprate is stored on its own, and nothing here ties it to the sales or purchase
        /// rates declared further down.
        /// </summary>
        private double itemoumrprate;
        private byte itemouisserviceapplicable;
        private byte itemouiswarrantyapplicable;
        /// <summary>
        /// The warranty period is a short, with the same -32768 to 32767 range and the same silent
        /// wrap on an unchecked cast as itemoulifeindays.
        /// </summary>
        private short itemouwarrantyperiod;
        private byte itemouisposttocustomerproduct;
        private byte itemouisinstallationtrackingrequired;
        private byte itemouisdefectivetobereturned;
        private byte itemouisdutyapplicable;
        private byte itemouiscenvatapplicable;
        /// <summary>
        /// The duty table and tax table triples both start with id 0 and null code and name. They
        /// differ from the GST table below, whose id starts at -1.
        /// </summary>
        private int dutytableid;
        private string dutytablecode;
        private string dutytablename;
        private int taxtableid;
        private string taxtablecode;
        private string taxtablename;
        private byte itemouistaxtypechangeable;
        /// <summary>
        /// The VAT claim type and the two plan method fields are byte codes with no values defined
        /// in this class.
        /// </summary>
        private byte itemouvatclaimtype;
        private byte itemoumasterplanmethod;
        private byte itemoumrpplanmethod;
        /// <summary>
        /// The lead time and review period are shorts and take only whole numbers. The separate
        /// lead-time fields from itemoupreprocessingleadtime onward are doubles, so a value like
        /// 2.5 fits those, while an explicit (short)2.5 cast truncates toward zero and stores 2
        /// here.
        /// </summary>
        private short itemouleadtime;
        private short itemoureviewperiod;
        /// <summary>
        /// The minimum order quantity, min level, max level and lot size are independent doubles.
        /// Nothing here checks that the min level is at most the max level, so setting
        /// ItemOUMinLevel to 50 and ItemOUMaxLevel to 10 is stored unchanged.
        /// </summary>
        private double itemouminimumorderquantity;
        private double itemouminlevel;
        private double itemoumaxlevel;
        private double itemoulotsize;
        /// <summary>
        /// The routing triple starts at 0 and null, like the other triples whose ids have no
        /// initializer.
        /// </summary>
        private int routingid;
        private string routingcode;
        private string routingname;
        private byte itemouisexciseapplicable;
        /// <summary>
        /// Each rate and its Inclusive variant are separate fields. Setting ItemOUPurchaseRate to
        /// 100 does not recompute ItemOUPurchaseRateInclusive, which keeps its earlier value, 0 on
        /// a new instance. The same holds for itemoupurchasecostnlc and for the two sales rates.
        /// </summary>
        private double itemoupurchaserate;
        private double itemoupurchaserateinclusive;
        private double itemoupurchasecostnlc;
        private double itemousalesrate;
        private double itemousalesrateinclusive;
        /// <summary>
        /// The procurment triple is spelled the same way in its fields and in its properties
        /// ProcurmentInchargeId, ProcurmentInchargeCode and ProcurmentInchargeName, so any search
        /// for it must use that spelling.
        /// </summary>
        private int procurmentinchargeid;
        private string procurmentinchargecode;
        private string procurmentinchargename;
        private byte itemouproductionnature;
        private byte itemouismakeorbuy;
        private byte itemouisbulkissueitem;
        /// <summary>
        /// These percentage, yield and lead-time values are binary doubles, so decimal fractions
        /// are approximate. For example, 0.1 + 0.2 evaluates to 0.30000000000000004, and exact
        /// equality tests on sums of these fields can fail.
        /// </summary>
        private double itemoushrinkagepercentage;
        private double itemoucomponentyield;
        private double itemoupreprocessingleadtime;
        private double itemouprocessingleadtime;
        private double itemoupostprocessingleadtime;
        private double itemouleadtimelotsize;
        private double itemoufixedleadtime;
        private double itemouvariableleadtime;
        private double itemouvariablequantity;
        private double itemoumanufacturingleadtime;
        private double itemouleadtimeoffset;
        private double itemoubomyieldpercentage;
        /// <summary>
        /// The safety stock method, lot method and inventory method are byte codes.
        /// itemousafetydays and itemoumrpplannedpercentage are doubles that this class never checks
        /// against them.
        /// </summary>
        private byte itemousafetystockmethod;
        private double itemousafetydays;
        private double itemoumrpplannedpercentage;
        private byte itemoulotmethod;
        private byte itemouinventorymethod;
        /// <summary>
        /// itemoulowestlevelinbom is a byte, so it holds levels 0 to 255. A caller that casts a
        /// larger int in an unchecked context wraps around, for example (byte)256 stores 0.
        /// </summary>
        private byte itemoulowestlevelinbom;
        private byte itemouisbintrackingrequired;
        /// <summary>
        /// The duty tariff and VAT commodity triples follow the id, code and name pattern, with
        /// their ids starting at 0.
        /// </summary>
        private int dutytariffid;
        private string dutytariffcode;
        private string dutytariffname;
        private int vatcommodityid;
        private string vatcommoditycode;
        private string vatcommodityname;
        /// <summary>
        /// The raw material item and raw material SKU are two independent triples. For the SKU the
        /// fields are declared name before code, but the properties still map by name:
        /// RawMaterialSKUName reads rawmaterialskuname and RawMaterialSKUCode reads
        /// rawmaterialskucode.
        /// </summary>
        private int rawmaterialitemid;
        private string rawmaterialitemcode;
        private string rawmaterialitemname;
        private int rawmaterialskuid;
        private string rawmaterialskuname;
        private string rawmaterialskucode;
        /// <summary>
        /// The raw material quantity is a double stored apart from both raw material triples, and
        /// changing the item or the SKU leaves it as it was.
        /// </summary>
        private double itemourawmaterialquantity;
        /// <summary>
        /// The nesting plan has only an id and a code; no name field is declared for it.
        /// </summary>
        private int nestingplanid;
        private string nestingplancode;
        private byte itemousourcetype;
        /// <summary>
        /// The purchase currency and the last purchase currency are separate triples.
        /// itemoulastpurchaserate is stored apart from both, so updating the rate does not change
        /// either currency id.
        /// </summary>
        private int purchasecurrencyid;
        private string purchasecurrencycode;
        private string purchasecurrencyname;
        private int lastpurchasecurrencyid;
        private string lastpurchasecurrencycode;
        private string lastpurchasecurrencyname;
        private double itemoulastpurchaserate;
        /// <summary>
        /// The item type, duty form type and planning group are further id, code and name triples,
        /// each starting at 0 and null.
        /// </summary>
        private int itemtypeid;
        private string itemtypecode;
        private string itemtypename;
        private int dutyformtypeid;
        private string dutyformtypecode;
        private string dutyformtypename;
        private int planninggroupid;
        private string planninggroupcode;
        private string planninggroupname;
        /// <summary>
        /// The sort order is a short, so ordering values must lie between -32768 and 32767.
        /// </summary>
        private short itemousortorder;
        private byte itemoustatus;
        /// <summary>
        /// The version, the created and modified ids and the two timestamps are plain fields. No
        /// setter in this class increments itemouversion or stamps itemoumodifiedon, so a caller
        /// that relies on them has to assign them explicitly.
        /// </summary>
        private short itemouversion;
        private int itemoucreatedbyid;
        private DateTime itemoucreatedon;
        private int itemoumodifiedbyid;
        private DateTime itemoumodifiedon;
        /// <summary>
        /// These three byte codes carry no defined values in this class and start at 0.
        /// </summary>
        private byte itemouitemortemplate;
        private byte itemougsttype;
        private byte itemouitctype;
        /// <summary>
        /// The GST tariff and GST table ids start at -1 rather than 0, so on a new instance reading
        /// -1 means no caller has assigned them, unless a caller stored -1 itself.
        /// </summary>
        private string gsttariffcode;
        private string gsttariffname;
        private int gsttariffid = -1;
        private int gsttableid = -1;
        private string gsttablecode;
        private string gsttablename;
        /// <summary>
        /// The default store and the material account ids also start at -1, while their code and
        /// name strings start as null.
        /// </summary>
        private string defaultstorecode;
        private string defaultstorename;
        private int defaultstoreid = -1;
        private int materialaccountid = -1;
        private string materialaccountcode;
        private string materialaccountname;
        /// <summary>
        /// new decimal() equals 0m, the same as the field's default, so this initializer does not
        /// change the starting value.
        /// </summary>
        private decimal tempitemoupostprocessingleadtime = new decimal();
        /// <summary>
        /// This field starts at 1, while the separate itemouistransactable starts at 0. A new
        /// instance therefore holds 1 and 0 in these two fields until a caller sets them, and no
        /// code here keeps them consistent with each other.
        /// </summary>
        private byte itemouisnontransacted = 1;
        /// <summary>
        /// The explicit 0 matches the byte default, so removing this initializer would not change a
        /// new instance.
        /// </summary>
        private byte itemoureservationtype = 0;
        /// <summary>
        /// This starts as an empty string, so unlike the other string fields a fresh instance
        /// returns a non-null revision number.
        /// </summary>
        private string itemourevisionnumber = "";



        /// <summary>
        /// ItemOUId
        /// </summary>
        public int ItemOUId
        {
            // Returns the stored key unchanged. The setter accepts any int, including negative
            // values.
            get { return itemouid; }
            set { itemouid = value; }
        }
        /// <summary>
        /// ItemId
        /// </summary>
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        /// <summary>
        /// ItemCode
        /// </summary>
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        /// <summary>
        /// ItemName
        /// </summary>
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// ItemOUIsSaleableItem
        /// </summary>
        public byte ItemOUIsSaleableItem
        {
            // Like every byte flag property, this setter stores the given byte without checking it
            // against 0 or 1.
            get { return itemouissaleableitem; }
            set { itemouissaleableitem = value; }
        }
        /// <summary>
        /// ItemOUIsPurchasable
        /// </summary>
        public byte ItemOUIsPurchasable
        {
            get { return itemouispurchasable; }
            set { itemouispurchasable = value; }
        }
        /// <summary>
        /// ItemOUIntroducedDate
        /// </summary>
        public DateTime ItemOUIntroducedDate
        {
            // Returns DateTime.MinValue until a caller assigns a date, as described for the field.
            get { return itemouintroduceddate; }
            set { itemouintroduceddate = value; }
        }
        /// <summary>
        /// ItemOUIsTransactable
        /// </summary>
        public byte ItemOUIsTransactable
        {
            get { return itemouistransactable; }
            set { itemouistransactable = value; }
        }
        /// <summary>
        /// ItemOUIsInternalOrder
        /// </summary>
        public byte ItemOUIsInternalOrder
        {
            get { return itemouisinternalorder; }
            set { itemouisinternalorder = value; }
        }
        /// <summary>
        /// ItemOUIsBuyBack
        /// </summary>
        public byte ItemOUIsBuyBack
        {
            get { return itemouisbuyback; }
            set { itemouisbuyback = value; }
        }
        /// <summary>
        /// ItemOUIsSpare
        /// </summary>
        public byte ItemOUIsSpare
        {
            get { return itemouisspare; }
            set { itemouisspare = value; }
        }
        /// <summary>
        /// ItemOUIsBuyWithoutOrder
        /// </summary>
        public byte ItemOUIsBuyWithoutOrder
        {
            get { return itemouisbuywithoutorder; }
            set { itemouisbuywithoutorder = value; }
        }
        /// <summary>
        /// ItemOUBomType
        /// </summary>
        public byte ItemOUBomType
        {
            get { return itemoubomtype; }
            set { itemoubomtype = value; }
        }
        /// <summary>
        /// ItemOUIsStockPosting
        /// </summary>
        public byte ItemOUIsStockPosting
        {
            get { return itemouisstockposting; }
            set { itemouisstockposting = value; }
        }
        /// <summary>
        /// ItemOUIsBatchStock
        /// </summary>
        public byte ItemOUIsBatchStock
        {
            get { return itemouisbatchstock; }
            set { itemouisbatchstock = value; }
        }
        /// <summary>
        /// ItemOUIsUniqueBatch
        /// </summary>
        public byte ItemOUIsUniqueBatch
        {
            get { return itemouisuniquebatch; }
            set { itemouisuniquebatch = value; }
        }
        /// <summary>
        /// ItemOUStockValuationType
        /// </summary>
        public byte ItemOUStockValuationType
        {
            get { return itemoustockvaluationtype; }
            set { itemoustockvaluationtype = value; }
        }
        /// <summary>
        /// ItemOUTolleranceType
        /// </summary>
        public byte ItemOUTolleranceType
        {
            get { return itemoutollerancetype; }
            set { itemoutollerancetype = value; }
        }
        /// <summary>
        /// ItemOUTolleranceValue
        /// </summary>
        public double ItemOUTolleranceValue
        {
            get { return itemoutollerancevalue; }
            set { itemoutollerancevalue = value; }
        }
        /// <summary>
        /// ItemOUIsPackingsDetailsRequired
        /// </summary>
        public byte ItemOUIsPackingsDetailsRequired
        {
            get { return itemouispackingsdetailsrequired; }
            set { itemouispackingsdetailsrequired = value; }
        }
        /// <summary>
        /// PackSetId
        /// </summary>
        public int PackSetId
        {
            get { return packsetid; }
            set { packsetid = value; }
        }
        /// <summary>
        /// PackSetCode
        /// </summary>
        public string PackSetCode
        {
            get { return packsetcode; }
            set { packsetcode = value; }
        }
        /// <summary>
        /// PackSetName
        /// </summary>
        public string PackSetName
        {
            get { return packsetname; }
            set { packsetname = value; }
        }
        /// <summary>
        /// DefaultPackId
        /// </summary>
        public int DefaultPackId
        {
            // Setting DefaultPackId does not touch the code or name of the pack set or the default
            // pack.
            get { return defaultpackid; }
            set { defaultpackid = value; }
        }
        /// <summary>
        /// DefaultPacksetCode
        /// </summary>
        public string DefaultPacksetCode
        {
            // Despite the property's name, this getter and setter use defaultpackcode, the code
            // that goes with DefaultPackId and DefaultPackName. The pack set's own code is read
            // through PackSetCode.
            get { return defaultpackcode; }
            set { defaultpackcode = value; }
        }
        /// <summary>
        /// DefaultPackName
        /// </summary>
        public string DefaultPackName
        {
            get { return defaultpackname; }
            set { defaultpackname = value; }
        }
        /// <summary>
        /// ItemOUCaseCount
        /// </summary>
        public double ItemOUCaseCount
        {
            get { return itemoucasecount; }
            set { itemoucasecount = value; }
        }
        /// <summary>
        /// ItemOUInspectionType
        /// </summary>
        public byte ItemOUInspectionType
        {
            get { return itemouinspectiontype; }
            set { itemouinspectiontype = value; }
        }
        /// <summary>
        /// ItemOUIsExpiryTrackingRequired
        /// </summary>
        public byte ItemOUIsExpiryTrackingRequired
        {
            get { return itemouisexpirytrackingrequired; }
            set { itemouisexpirytrackingrequired = value; }
        }
        /// <summary>
        /// ItemOULifeInDays
        /// </summary>
        public short ItemOULifeInDays
        {
            // Returns the short as stored. A negative value appears here only if a caller assigned
            // one or wrapped a larger int through an unchecked cast.
            get { return itemoulifeindays; }
            set { itemoulifeindays = value; }
        }
        /// <summary>
        /// ItemOURateType
        /// </summary>
        public byte ItemOURateType
        {
            get { return itemouratetype; }
            set { itemouratetype = value; }
        }
        /// <summary>
        /// ItemOUPriceForType
        /// </summary>
        public byte ItemOUPriceForType
        {
            get { return itemoupricefortype; }
            set { itemoupricefortype = value; }
        }
        /// <summary>
        /// LinkItemId
        /// </summary>
        public int LinkItemId
        {
            get { return linkitemid; }
            set { linkitemid = value; }
        }
        /// <summary>
        /// LinkItemCode
        /// </summary>
        public string LinkItemCode
        {
            get { return linkitemcode; }
            set { linkitemcode = value; }
        }
        /// <summary>
        /// LinkItemName
        /// </summary>
        public string LinkItemName
        {
            get { return linkitemname; }
            set { linkitemname = value; }
        }
        /// <summary>
        /// ItemOULinkVariation
        /// </summary>
        public double ItemOULinkVariation
        {
            get { return itemoulinkvariation; }
            set { itemoulinkvariation = value; }
        }
        /// <summary>
        /// ItemOUPricingReferenceNumber
        /// </summary>
        public string ItemOUPricingReferenceNumber
        {
            get { return itemoupricingreferencenumber; }
            set { itemoupricingreferencenumber = value; }
        }
        /// <summary>
        /// ItemOUIsDiscountApplicable
        /// </summary>
        public byte ItemOUIsDiscountApplicable
        {
            get { return itemouisdiscountapplicable; }
            set { itemouisdiscountapplicable = value; }
        }
        /// <summary>
        /// ItemOUMaximumDiscountPercentage
        /// </summary>
        public double ItemOUMaximumDiscountPercentage
        {
            // The setter performs no range check, so any double, including NaN, is stored and
            // returned unchanged.
            get { return itemoumaximumdiscountpercentage; }
            set { itemoumaximumdiscountpercentage = value; }
        }
        /// <summary>
        /// ItemOUIsFreeApplicable
        /// </summary>
        public byte ItemOUIsFreeApplicable
        {
            get { return itemouisfreeapplicable; }
            set { itemouisfreeapplicable = value; }
        }
        /// <summary>
        /// ItemOUMRPRate
        /// </summary>
        public double ItemOUMRPRate
        {
            get { return itemoumrprate; }
            set { itemoumrprate = value; }
        }
        /// <summary>
        /// ItemOUIsServiceApplicable
        /// </summary>
        public byte ItemOUIsServiceApplicable
        {
            get { return itemouisserviceapplicable; }
            set { itemouisserviceapplicable = value; }
        }
        /// <summary>
        /// ItemOUIsWarrantyApplicable
        /// </summary>
        public byte ItemOUIsWarrantyApplicable
        {
            get { return itemouiswarrantyapplicable; }
            set { itemouiswarrantyapplicable = value; }
        }
        /// <summary>
        /// ItemOUWarrantyPeriod
        /// </summary>
        public short ItemOUWarrantyPeriod
        {
            get { return itemouwarrantyperiod; }
            set { itemouwarrantyperiod = value; }
        }
        /// <summary>
        /// ItemOUIsPostToCustomerProduct
        /// </summary>
        public byte ItemOUIsPostToCustomerProduct
        {
            get { return itemouisposttocustomerproduct; }
            set { itemouisposttocustomerproduct = value; }
        }
        /// <summary>
        /// ItemOUIsInstallationTrackingRequired
        /// </summary>
        public byte ItemOUIsInstallationTrackingRequired
        {
            get { return itemouisinstallationtrackingrequired; }
            set { itemouisinstallationtrackingrequired = value; }
        }
        /// <summary>
        /// ItemOUIsDefectiveToBeReturned
        /// </summary>
        public byte ItemOUIsDefectiveToBeReturned
        {
            get { return itemouisdefectivetobereturned; }
            set { itemouisdefectivetobereturned = value; }
        }
        /// <summary>
        /// ItemOUIsDutyApplicable
        /// </summary>
        public byte ItemOUIsDutyApplicable
        {
            get { return itemouisdutyapplicable; }
            set { itemouisdutyapplicable = value; }
        }
        /// <summary>
        /// ItemOUIsCenvatApplicable
        /// </summary>
        public byte ItemOUIsCenvatApplicable
        {
            get { return itemouiscenvatapplicable; }
            set { itemouiscenvatapplicable = value; }
        }
        /// <summary>
        /// DutyTableId
        /// </summary>
        public int DutyTableId
        {
            get { return dutytableid; }
            set { dutytableid = value; }
        }
        /// <summary>
        /// DutyTableCode
        /// </summary>
        public string DutyTableCode
        {
            get { return dutytablecode; }
            set { dutytablecode = value; }
        }
        /// <summary>
        /// DutyTableName
        /// </summary>
        public string DutyTableName
        {
            get { return dutytablename; }
            set { dutytablename = value; }
        }
        /// <summary>
        /// TaxTableId
        /// </summary>
        public int TaxTableId
        {
            get { return taxtableid; }
            set { taxtableid = value; }
        }
        /// <summary>
        /// TaxTableCode
        /// </summary>
        public string TaxTableCode
        {
            get { return taxtablecode; }
            set { taxtablecode = value; }
        }
        /// <summary>
        /// TaxTableName
        /// </summary>
        public string TaxTableName
        {
            get { return taxtablename; }
            set { taxtablename = value; }
        }
        /// <summary>
        /// ItemOUIsTaxTypeChangeable
        /// </summary>
        public byte ItemOUIsTaxTypeChangeable
        {
            get { return itemouistaxtypechangeable; }
            set { itemouistaxtypechangeable = value; }
        }
        /// <summary>
        /// ItemOUVatClaimType
        /// </summary>
        public byte ItemOUVatClaimType
        {
            get { return itemouvatclaimtype; }
            set { itemouvatclaimtype = value; }
        }
        /// <summary>
        /// ItemOUMasterPlanMethod
        /// </summary>
        public byte ItemOUMasterPlanMethod
        {
            get { return itemoumasterplanmethod; }
            set { itemoumasterplanmethod = value; }
        }
        /// <summary>
        /// ItemOUMRPPlanMethod
        /// </summary>
        public byte ItemOUMRPPlanMethod
        {
            get { return itemoumrpplanmethod; }
            set { itemoumrpplanmethod = value; }
        }
        /// <summary>
        /// ItemOULeadTime
        /// </summary>
        public short ItemOULeadTime
        {
            // Returns whole units only. Fractional lead times belong in the double lead-time
            // properties, and a caller moving a value from those into this one has to convert it
            // to short first.
            get { return itemouleadtime; }
            set { itemouleadtime = value; }
        }
        /// <summary>
        /// ItemOUReviewPeriod
        /// </summary>
        public short ItemOUReviewPeriod
        {
            get { return itemoureviewperiod; }
            set { itemoureviewperiod = value; }
        }
        /// <summary>
        /// ItemOUMinimumOrderQuantity
        /// </summary>
        public double ItemOUMinimumOrderQuantity
        {
            get { return itemouminimumorderquantity; }
            set { itemouminimumorderquantity = value; }
        }
        /// <summary>
        /// ItemOUMinLevel
        /// </summary>
        public double ItemOUMinLevel
        {
            // This setter does not compare the new value with ItemOUMaxLevel, so the order in
            // which the two are assigned makes no difference.
            get { return itemouminlevel; }
            set { itemouminlevel = value; }
        }
        /// <summary>
        /// ItemOUMaxLevel
        /// </summary>
        public double ItemOUMaxLevel
        {
            get { return itemoumaxlevel; }
            set { itemoumaxlevel = value; }
        }
        /// <summary>
        /// ItemOULotSize
        /// </summary>
        public double ItemOULotSize
        {
            get { return itemoulotsize; }
            set { itemoulotsize = value; }
        }
        /// <summary>
        /// RoutingId
        /// </summary>
        public int RoutingId
        {
            get { return routingid; }
            set { routingid = value; }
        }
        /// <summary>
        /// RoutingCode
        /// </summary>
        public string RoutingCode
        {
            get { return routingcode; }
            set { routingcode = value; }
        }
        /// <summary>
        /// RoutingName
        /// </summary>
        public string RoutingName
        {
            get { return routingname; }
            set { routingname = value; }
        }
        /// <summary>
        /// ItemOUIsExciseApplicable
        /// </summary>
        public byte ItemOUIsExciseApplicable
        {
            get { return itemouisexciseapplicable; }
            set { itemouisexciseapplicable = value; }
        }
        /// <summary>
        /// ItemOUPurchaseRate
        /// </summary>
        public double ItemOUPurchaseRate
        {
            // Storing a new purchase rate leaves ItemOUPurchaseRateInclusive and
            // ItemOUPurchaseCostNLC as they were.
            get { return itemoupurchaserate; }
            set { itemoupurchaserate = value; }
        }
        /// <summary>
        /// ItemOUPurchaseRateInclusive
        /// </summary>
        public double ItemOUPurchaseRateInclusive
        {
            get { return itemoupurchaserateinclusive; }
            set { itemoupurchaserateinclusive = value; }
        }
        /// <summary>
        /// ItemOUPurchaseCostNLC
        /// </summary>
        public double ItemOUPurchaseCostNLC
        {
            get { return itemoupurchasecostnlc; }
            set { itemoupurchasecostnlc = value; }
        }
        /// <summary>
        /// ItemOUSalesRate
        /// </summary>
        public double ItemOUSalesRate
        {
            get { return itemousalesrate; }
            set { itemousalesrate = value; }
        }
        /// <summary>
        /// ItemOUSalesRateinclusive
        /// </summary>
        public double ItemOUSalesRateinclusive
        {
            get { return itemousalesrateinclusive; }
            set { itemousalesrateinclusive = value; }
        }
        /// <summary>
        /// ProcurmentInchargeId
        /// </summary>
        public int ProcurmentInchargeId
        {
            get { return procurmentinchargeid; }
            set { procurmentinchargeid = value; }
        }
        /// <summary>
        /// ProcurmentInchargeCode
        /// </summary>
        public string ProcurmentInchargeCode
        {
            get { return procurmentinchargecode; }
            set { procurmentinchargecode = value; }
        }
        /// <summary>
        /// ProcurmentInchargeName
        /// </summary>
        public string ProcurmentInchargeName
        {
            get { return procurmentinchargename; }
            set { procurmentinchargename = value; }
        }
        /// <summary>
        /// ItemOUProductionNature
        /// </summary>
        public byte ItemOUProductionNature
        {
            get { return itemouproductionnature; }
            set { itemouproductionnature = value; }
        }
        /// <summary>
        /// ItemOUIsMakeOrBuy
        /// </summary>
        public byte ItemOUIsMakeOrBuy
        {
            get { return itemouismakeorbuy; }
            set { itemouismakeorbuy = value; }
        }
        /// <summary>
        /// ItemOUIsBulkIssueItem
        /// </summary>
        public byte ItemOUIsBulkIssueItem
        {
            get { return itemouisbulkissueitem; }
            set { itemouisbulkissueitem = value; }
        }
        /// <summary>
        /// ItemOUSHRInkagePercentage
        /// </summary>
        public double ItemOUSHRInkagePercentage
        {
            get { return itemoushrinkagepercentage; }
            set { itemoushrinkagepercentage = value; }
        }
        /// <summary>
        /// ItemOUComponentyield
        /// </summary>
        public double ItemOUComponentyield
        {
            get { return itemoucomponentyield; }
            set { itemoucomponentyield = value; }
        }
        /// <summary>
        /// ItemOUPreProcessingLeadTime
        /// </summary>
        public double ItemOUPreProcessingLeadTime
        {
            get { return itemoupreprocessingleadtime; }
            set { itemoupreprocessingleadtime = value; }
        }
        /// <summary>
        /// ItemOUProcessingLeadTime
        /// </summary>
        public double ItemOUProcessingLeadTime
        {
            get { return itemouprocessingleadtime; }
            set { itemouprocessingleadtime = value; }
        }
        /// <summary>
        /// ItemOUPostProcessingLeadTime
        /// </summary>
        public double ItemOUPostProcessingLeadTime
        {
            // This double has no link to TempItemOUPostProcessingLeadTime. Setting either one
            // leaves the other unchanged, so code that uses both must copy values between them
            // itself.
            get { return itemoupostprocessingleadtime; }
            set { itemoupostprocessingleadtime = value; }
        }
        /// <summary>
        /// ItemOULeadTimeLotSize
        /// </summary>
        public double ItemOULeadTimeLotSize
        {
            get { return itemouleadtimelotsize; }
            set { itemouleadtimelotsize = value; }
        }
        /// <summary>
        /// ItemOUFixedLeadTime
        /// </summary>
        public double ItemOUFixedLeadTime
        {
            get { return itemoufixedleadtime; }
            set { itemoufixedleadtime = value; }
        }
        /// <summary>
        /// ItemOUVariableLeadTime
        /// </summary>
        public double ItemOUVariableLeadTime
        {
            get { return itemouvariableleadtime; }
            set { itemouvariableleadtime = value; }
        }
        /// <summary>
        /// ItemOUVariableQuantity
        /// </summary>
        public double ItemOUVariableQuantity
        {
            get { return itemouvariablequantity; }
            set { itemouvariablequantity = value; }
        }
        /// <summary>
        /// ItemOUManuFacturingLeadTime
        /// </summary>
        public double ItemOUManuFacturingLeadTime
        {
            get { return itemoumanufacturingleadtime; }
            set { itemoumanufacturingleadtime = value; }
        }
        /// <summary>
        /// ItemOULeadTimeOffSet
        /// </summary>
        public double ItemOULeadTimeOffSet
        {
            get { return itemouleadtimeoffset; }
            set { itemouleadtimeoffset = value; }
        }
        /// <summary>
        /// ItemOUBomYieldPercentage
        /// </summary>
        public double ItemOUBomYieldPercentage
        {
            get { return itemoubomyieldpercentage; }
            set { itemoubomyieldpercentage = value; }
        }
        /// <summary>
        /// ItemOUSafetyStockMethod
        /// </summary>
        public byte ItemOUSafetyStockMethod
        {
            get { return itemousafetystockmethod; }
            set { itemousafetystockmethod = value; }
        }
        /// <summary>
        /// ItemOUSafetyDays
        /// </summary>
        public double ItemOUSafetyDays
        {
            get { return itemousafetydays; }
            set { itemousafetydays = value; }
        }
        /// <summary>
        /// ItemOUMRPPlannedPercentage
        /// </summary>
        public double ItemOUMRPPlannedPercentage
        {
            get { return itemoumrpplannedpercentage; }
            set { itemoumrpplannedpercentage = value; }
        }
        /// <summary>
        /// ItemOULotMethod
        /// </summary>
        public byte ItemOULotMethod
        {
            get { return itemoulotmethod; }
            set { itemoulotmethod = value; }
        }
        /// <summary>
        /// ItemOUInventoryMethod
        /// </summary>
        public byte ItemOUInventoryMethod
        {
            get { return itemouinventorymethod; }
            set { itemouinventorymethod = value; }
        }
        /// <summary>
        /// ItemOULowestLevelInBOM
        /// </summary>
        public byte ItemOULowestLevelInBOM
        {
            get { return itemoulowestlevelinbom; }
            set { itemoulowestlevelinbom = value; }
        }
        /// <summary>
        /// ItemOUIsBinTrackingRequired
        /// </summary>
        public byte ItemOUIsBinTrackingRequired
        {
            get { return itemouisbintrackingrequired; }
            set { itemouisbintrackingrequired = value; }
        }
        /// <summary>
        /// DutyTariffId
        /// </summary>
        public int DutyTariffId
        {
            get { return dutytariffid; }
            set { dutytariffid = value; }
        }
        /// <summary>
        /// DutyTariffCode
        /// </summary>
        public string DutyTariffCode
        {
            get { return dutytariffcode; }
            set { dutytariffcode = value; }
        }
        /// <summary>
        /// DutyTariffName
        /// </summary>
        public string DutyTariffName
        {
            get { return dutytariffname; }
            set { dutytariffname = value; }
        }
        /// <summary>
        /// VatCommodityId
        /// </summary>
        public int VatCommodityId
        {
            get { return vatcommodityid; }
            set { vatcommodityid = value; }
        }
        /// <summary>
        /// VatCommodityCode
        /// </summary>
        public string VatCommodityCode
        {
            get { return vatcommoditycode; }
            set { vatcommoditycode = value; }
        }
        /// <summary>
        /// VatCommodityName
        /// </summary>
        public string VatCommodityName
        {
            get { return vatcommodityname; }
            set { vatcommodityname = value; }
        }
        /// <summary>
        /// RawMaterialItemId
        /// </summary>
        public int RawMaterialItemId
        {
            get { return rawmaterialitemid; }
            set { rawmaterialitemid = value; }
        }
        /// <summary>
        /// RawMaterialItemCode
        /// </summary>
        public string RawMaterialItemCode
        {
            get { return rawmaterialitemcode; }
            set { rawmaterialitemcode = value; }
        }
        /// <summary>
        /// RawMaterialItemName
        /// </summary>
        public string RawMaterialItemName
        {
            get { return rawmaterialitemname; }
            set { rawmaterialitemname = value; }
        }
        /// <summary>
        /// RawMaterialSKUId
        /// </summary>
        public int RawMaterialSKUId
        {
            get { return rawmaterialskuid; }
            set { rawmaterialskuid = value; }
        }
        /// <summary>
        /// RawMaterialSKUName
        /// </summary>
        public string RawMaterialSKUName
        {
            get { return rawmaterialskuname; }
            set { rawmaterialskuname = value; }
        }
        /// <summary>
        /// RawMaterialSKUCode
        /// </summary>
        public string RawMaterialSKUCode
        {
            get { return rawmaterialskucode; }
            set { rawmaterialskucode = value; }
        }
        /// <summary>
        /// ItemOURawMaterialQuantity
        /// </summary>
        public double ItemOURawMaterialQuantity
        {
            get { return itemourawmaterialquantity; }
            set { itemourawmaterialquantity = value; }
        }
        /// <summary>
        /// NestingPlanId
        /// </summary>
        public int NestingPlanId
        {
            get { return nestingplanid; }
            set { nestingplanid = value; }
        }
        /// <summary>
        /// NestingPlanCode
        /// </summary>
        public string NestingPlanCode
        {
            get { return nestingplancode; }
            set { nestingplancode = value; }
        }
        /// <summary>
        /// ItemOUSourceType
        /// </summary>
        public byte ItemOUSourceType
        {
            get { return itemousourcetype; }
            set { itemousourcetype = value; }
        }
        /// <summary>
        /// PurchaseCurrencyId
        /// </summary>
        public int PurchaseCurrencyId
        {
            get { return purchasecurrencyid; }
            set { purchasecurrencyid = value; }
        }
        /// <summary>
        /// PurchaseCurrencyCode
        /// </summary>
        public string PurchaseCurrencyCode
        {
            get { return purchasecurrencycode; }
            set { purchasecurrencycode = value; }
        }
        /// <summary>
        /// PurchaseCurrencyName
        /// </summary>
        public string PurchaseCurrencyName
        {
            get { return purchasecurrencyname; }
            set { purchasecurrencyname = value; }
        }
        /// <summary>
        /// LastPurchaseCurrencyId
        /// </summary>
        public int LastPurchaseCurrencyId
        {
            get { return lastpurchasecurrencyid; }
            set { lastpurchasecurrencyid = value; }
        }
        /// <summary>
        /// LastPurchaseCurrencyCode
        /// </summary>
        public string LastPurchaseCurrencyCode
        {
            get { return lastpurchasecurrencycode; }
            set { lastpurchasecurrencycode = value; }
        }
        /// <summary>
        /// LastPurchaseCurrencyName
        /// </summary>
        public string LastPurchaseCurrencyName
        {
            get { return lastpurchasecurrencyname; }
            set { lastpurchasecurrencyname = value; }
        }
        /// <summary>
        /// ItemOULastPurchaseRate
        /// </summary>
        public double ItemOULastPurchaseRate
        {
            get { return itemoulastpurchaserate; }
            set { itemoulastpurchaserate = value; }
        }
        /// <summary>
        /// PlannerId
        /// </summary>
        public int PlannerId
        {
            get { return plannerid; }
            set { plannerid = value; }
        }
        /// <summary>
        /// PlannerCode
        /// </summary>
        public string PlannerCode
        {
            get { return plannercode; }
            set { plannercode = value; }
        }
        /// <summary>
        /// PlannerName
        /// </summary>
        public string PlannerName
        {
            get { return plannername; }
            set { plannername = value; }
        }
        /// <summary>
        /// ItemTypeId
        /// </summary>
        public int ItemTypeId
        {
            get { return itemtypeid; }
            set { itemtypeid = value; }
        }
        /// <summary>
        /// ItemTypeCode
        /// </summary>
        public string ItemTypeCode
        {
            get { return itemtypecode; }
            set { itemtypecode = value; }
        }
        /// <summary>
        /// ItemTypeName
        /// </summary>
        public string ItemTypeName
        {
            get { return itemtypename; }
            set { itemtypename = value; }
        }
        /// <summary>
        /// DutyFormTypeId
        /// </summary>
        public int DutyFormTypeId
        {
            get { return dutyformtypeid; }
            set { dutyformtypeid = value; }
        }
        /// <summary>
        /// DutyFormTypeCode
        /// </summary>
        public string DutyFormTypeCode
        {
            get { return dutyformtypecode; }
            set { dutyformtypecode = value; }
        }
        /// <summary>
        /// DutyFormTypeName
        /// </summary>
        public string DutyFormTypeName
        {
            get { return dutyformtypename; }
            set { dutyformtypename = value; }
        }
        /// <summary>
        /// QualityParameterSetId
        /// </summary>
        public int QualityParameterSetId
        {
            get { return qualityparametersetid; }
            set { qualityparametersetid = value; }
        }
        /// <summary>
        /// QualityParameterSetCode
        /// </summary>
        public string QualityParameterSetCode
        {
            get { return qualityparametersetcode; }
            set { qualityparametersetcode = value; }
        }
        /// <summary>
        /// QualityParameterSetName
        /// </summary>
        public string QualityParameterSetName
        {
            get { return qualityparametersetname; }
            set { qualityparametersetname = value; }
        }
        /// <summary>
        /// PlanningGroupId
        /// </summary>
        public int PlanningGroupId
        {
            get { return planninggroupid; }
            set { planninggroupid = value; }
        }
        /// <summary>
        /// PlanningGroupCode
        /// </summary>
        public string PlanningGroupCode
        {
            get { return planninggroupcode; }
            set { planninggroupcode = value; }
        }
        /// <summary>
        /// PlanningGroupName
        /// </summary>
        public string PlanningGroupName
        {
            get { return planninggroupname; }
            set { planninggroupname = value; }
        }
        /// <summary>
        /// ItemOUItemOrTemplate
        /// </summary>
        public byte ItemOUItemOrTemplate
        {
            get { return itemouitemortemplate; }
            set { itemouitemortemplate = value; }
        }
        /// <summary>
        /// ItemOUSortOrder
        /// </summary>
        public short ItemOUSortOrder
        {
            get { return itemousortorder; }
            set { itemousortorder = value; }
        }
        /// <summary>
        /// ItemOUStatus
        /// </summary>
        public byte ItemOUStatus
        {
            get { return itemoustatus; }
            set { itemoustatus = value; }
        }
        /// <summary>
        /// ItemOUVersion
        /// </summary>
        public short ItemOUVersion
        {
            // Returns the stored version as is, since no property here increments it.
            get { return itemouversion; }
            set { itemouversion = value; }
        }
        /// <summary>
        /// ItemOUCreatedById
        /// </summary>
        public int ItemOUCreatedById
        {
            get { return itemoucreatedbyid; }
            set { itemoucreatedbyid = value; }
        }
        /// <summary>
        /// ItemOUCreatedOn
        /// </summary>
        public DateTime ItemOUCreatedOn
        {
            get { return itemoucreatedon; }
            set { itemoucreatedon = value; }
        }
        /// <summary>
        /// ItemOUModifiedById
        /// </summary>
        public int ItemOUModifiedById
        {
            get { return itemoumodifiedbyid; }
            set { itemoumodifiedbyid = value; }
        }
        /// <summary>
        /// ItemOUModifiedOn
        /// </summary>
        public DateTime ItemOUModifiedOn
        {
            // Returns DateTime.MinValue on a new instance until a caller assigns it, and setting
            // other properties never updates it.
            get { return itemoumodifiedon; }
            set { itemoumodifiedon = value; }
        }
        /// <summary>
        /// OUId
        /// </summary>
        public int OUId
        {
            // The OU properties are declared here, near the end of the class, even though their
            // fields are declared near the top.
            get { return ouid; }
            set { ouid = value; }
        }
        /// <summary>
        /// OUCode
        /// </summary>
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        /// <summary>
        /// OUName
        /// </summary>
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        /// <summary>
        /// ItemOUIsManufacturable
        /// </summary>
        public byte ItemOUIsManufacturable
        {
            get { return itemouismanufacturable; }
            set { itemouismanufacturable = value; }
        }
        /// <summary>
        /// ItemOUGSTType
        /// </summary>
        public byte ItemOUGSTType
        {
            get { return itemougsttype; }
            set { itemougsttype = value; }
        }
        /// <summary>
        /// ItemOUITCType
        /// </summary>
        public byte ItemOUITCType
        {
            get { return itemouitctype; }
            set { itemouitctype = value; }
        }
        /// <summary>
        /// MaterialAccountId
        /// </summary>
        public int MaterialAccountId
        {
            get { return materialaccountid; }
            set { materialaccountid = value; }
        }
        /// <summary>
        /// MaterialAccountCode
        /// </summary>
        public string MaterialAccountCode
        {
            get { return materialaccountcode; }
            set { materialaccountcode = value; }
        }
        /// <summary>
        /// MaterialAccountName
        /// </summary>
        public string MaterialAccountName
        {
            get { return materialaccountname; }
            set { materialaccountname = value; }
        }
        /// <summary>
        /// GSTTariffId
        /// </summary>
        public int GSTTariffId
        {
            // Returns -1 on a new instance, while ids such as DutyTableId and TaxTableId return 0
            // before assignment, so code that tests for an unset id must use the right value for
            // each property.
            get { return gsttariffid; }
            set { gsttariffid = value; }
        }
        /// <summary>
        /// GSTTariffCode
        /// </summary>
        public string GSTTariffCode
        {
            get { return gsttariffcode; }
            set { gsttariffcode = value; }
        }
        /// <summary>
        /// GSTTariffName
        /// </summary>
        public string GSTTariffName
        {
            get { return gsttariffname; }
            set { gsttariffname = value; }
        }
        /// <summary>
        /// GSTTableId
        /// </summary>
        public int GSTTableId
        {
            // Returns -1 until assigned, matching GSTTariffId.
            get { return gsttableid; }
            set { gsttableid = value; }
        }
        /// <summary>
        /// GSTTableCode
        /// </summary>
        public string GSTTableCode
        {
            get { return gsttablecode; }
            set { gsttablecode = value; }
        }
        /// <summary>
        /// GSTTableName
        /// </summary>
        public string GSTTableName
        {
            get { return gsttablename; }
            set { gsttablename = value; }
        }
        /// <summary>
        /// TempItemOUPostProcessingLeadTime
        /// </summary>
        public decimal TempItemOUPostProcessingLeadTime
        {
            // This value is a decimal, so it holds values such as 0.1 exactly. Converting a double
            // into it with an explicit cast throws OverflowException for NaN, infinity or values
            // too large for decimal, and converting it back to double can round.
            get { return tempitemoupostprocessingleadtime; }
            set { tempitemoupostprocessingleadtime = value; }
        }


        /// <summary>
        /// DefaultStoreId
        /// </summary>
        public int DefaultStoreId {
            // Returns -1 on a new instance; DefaultStoreCode and DefaultStoreName return null
            // until set.
            get { return defaultstoreid; }
            set { defaultstoreid = value; }
        }
        /// <summary>
        /// DefaultStoreCode
        /// </summary>
        public string DefaultStoreCode {
            get { return defaultstorecode; }
            set { defaultstorecode = value; }
        }
        /// <summary>
        /// DefaultStoreName
        /// </summary>
        public string DefaultStoreName {
            get { return defaultstorename; }
            set { defaultstorename = value; }
        }

        /// <summary>
        /// Unlike the properties above, this one has no summary comment. It starts at 1 because of
        /// its field initializer, so a fresh instance reports 1 here while ItemOUIsTransactable
        /// reports 0.
        /// </summary>
        public byte ItemOUIsNonTransacted {
            get { return itemouisnontransacted; }
            set { itemouisnontransacted = value; }
        }

        /// <summary>
        /// Reads and writes a byte that starts at 0, and the setter accepts any value from 0 to
        /// 255.
        /// </summary>
        public byte ItemOUReservationType {
            get { return itemoureservationtype; }
            set { itemoureservationtype = value; }
        }

        /// <summary>
        /// The setter accepts null, so although the field starts as an empty string, a read after a
        /// null assignment returns null. Callers that rely on a non-null value must not assign
        /// null.
        /// </summary>
        public string ItemOURevisionNumber {
            get { return itemourevisionnumber; }
            set { itemourevisionnumber = value; }
        }
    }
}
