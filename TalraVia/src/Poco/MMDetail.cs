/*
 * Holds one line of a material-management document as a plain data object. Its state is exposed
 * through virtual get/set properties, and each property only reads or writes one private field,
 * with no checks, conversions or computed values. A line points up to its header through Document
 * and down to child lists of processes, charges, add-ons, cost-center allocations, lot details,
 * schedules and parameters. It can also point across to other lines through AllotedDocumentDetail,
 * FreeForDocumentDetail and ReferenceDocumentDetail. No property depends on another, so they can
 * be assigned in any order, and keeping related figures consistent is left to the code that fills
 * the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.MaintenanceDAL.Poco;
using Evrenia.MarketingDAL.Poco;
using Evrenia.PayrollDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Transaction details for material management modules
    /// </summary>
    public class MMDetail
    {
        /// <summary>
        /// Zero on a new line; the class never generates or checks it, so two freshly created lines
        /// both report Id 0.
        /// </summary>
        private int id;
        /// <summary>
        /// The setter only stores this reference; nothing on the MMHead side is changed when a line
        /// is attached here.
        /// </summary>
        private MMHead document;
        /// <summary>
        /// A short, so values up to 32767 fit; nothing here enforces that two lines of one document
        /// have different numbers.
        /// </summary>
        private short slno;
        private Item item;
        private SKU sku;
        private string productdescription;
        /// <summary>
        /// TransactionQuantity, TransactionActualQuantity, ActualQuantity and ItemPostedQuantity
        /// are stored independently, and none is computed here from QuantityConversion or
        /// ItemExcessPercentage. Changing one leaves the others as they were until the caller
        /// updates them too.
        /// </summary>
        private double transactionquantity;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM transactionuom;
        /// <summary>
        /// Type and status codes such as this one are bytes whose meanings are not defined in this
        /// class; any value from 0 to 255 is accepted, and a new line starts at 0.
        /// </summary>
        private byte itemexcesstype;
        private double itemexcesspercentage;
        private double transactionactualquantity;
        private byte quantityconversiontype;
        private double quantityconversion;
        private double actualquantity;
        private byte stockposttype;
        private double itempostedquantity;
        private double packquantity;
        private Pack pack;
        /// <summary>
        /// TransactionRate, RateFC and Rate are three separate stored numbers; RateConversion and
        /// TransactionCurrencyConversion are not applied between them here.
        /// </summary>
        private double transactionrate;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM transactionrateuom;
        private byte rateconversiontype;
        private double rateconversion;
        private double ratefc;
        private Currency transactioncurrency;
        private double transactioncurrencyconversion;
        private double rate;
        /// <summary>
        /// DiscountPercentage and DiscountAmount are stored side by side, and setting one does not
        /// recalculate the other.
        /// </summary>
        private double discountpercentage;
        private double discountamount;
        /// <summary>
        /// The cost and value figures from here onward are plain stored doubles; no total such as
        /// ItemNetValue is summed from ItemBasicCost, ItemPlus or ItemMinus inside this class.
        /// </summary>
        private double itembasiccost;
        private double itemminus;
        private double itemplus;
        private double itemmotherminus;
        private double itemmotherplus;
        private double itemnetvalue;
        private double itemrealisationvalue;
        private double itemnetcost;
        private double itempostedcost;
        private string remarks;
        private Account account;
        private byte kittype;
        private int kitid;
        /// <summary>
        /// A byte used as a flag rather than a bool, so values other than 0 and 1 can be stored and
        /// read back unchanged.
        /// </summary>
        private byte isgeneratedline;
        private double itemgrossweight;
        private double itembasicvalue;
        private int loadingslipid;
        private short gracedays;
        /// <summary>
        /// DateTime is a value type, so an unassigned date reads as DateTime.MinValue rather than
        /// null; code testing for a missing date must compare against that value.
        /// </summary>
        private DateTime requireddeliverydate;
        private DateTime plandeliverydate;
        private int routingid;
        private int detailchargesid;
        private double goodquantity;
        private double rejectedquantity;
        private double reworkquantity;
        private double otherquantity;
        private byte variancetype;
        /// <summary>
        /// Typed Allocation, while the Allocation property further down holds an MAllocation; the
        /// two refer to different types.
        /// </summary>
        private Allocation loadfromallocation;
        private double dutyamount;
        private double balancequantity;
        private double balanceduty;
        /// <summary>
        /// A line can reference another MMDetail through this field, FreeForDocumentDetail or
        /// ReferenceDocumentDetail. The setter accepts any reference, including this same object,
        /// so code that walks these links should be prepared for repeats.
        /// </summary>
        private MMDetail alloteddocumentdetail;
        private double itemgrossvalue;
        private double itemgrossvaluefc;
        private double itembasicvaluefc;
        private double itemamountplusfc;
        private double itemamountminusfc;
        private double itemotheramountplusfc;
        private double itemotheramountminusfc;
        /// <summary>
        /// ItemCostValue, ItemCostValueFC and the other paired FC fields are separate stored
        /// values; no currency conversion links a field to its FC counterpart here.
        /// </summary>
        private double itemcostvalue;
        private double itemnetweight;
        private double itemtareweight;
        private double itemcostvaluefc;
        private double itemrealisationvaluefc;
        private double itemnetvaluefc;
        private byte qualityrecordtype;
        /// <summary>
        /// A byte, so the largest sample count it can hold is 255; assigning a larger int needs an
        /// explicit cast, which in an unchecked context wraps around.
        /// </summary>
        private byte numberofsamples;
        private byte qualitystatus;
        private double qualitydebitrate;
        private double qualitycreditrate;
        private string qualityremarks;
        /// <summary>
        /// DrCrStatus and DrCrNote are set independently, so a status can be stored with a null
        /// voucher and the reverse.
        /// </summary>
        private byte drcrstatus;
        private Voucher drcrnote;
        private GateEntry gateentry;
        private byte isforecastconsume;
        private double forecastconsumedquantity;
        private Excise exciseregister;
        private int exciseregisterlastno;
        private int exciseregisterpageno;
        /// <summary>
        /// Backs the Allocation property; it is the same MAllocation type as GeneratedAllocation,
        /// but the two are unrelated fields.
        /// </summary>
        private MAllocation allocation;
        /// <summary>
        /// No check keeps ApplicableFrom before ApplicableTo or ProcessedTill inside that range;
        /// all three start as DateTime.MinValue.
        /// </summary>
        private DateTime applicablefrom;
        private DateTime applicableto;
        private DateTime processedtill;
        private byte billingtype;
        private byte frequency;
        private byte pricetype;
        private byte preposttype;
        private byte partialperiod;
        private int priceplanid;
        private byte pricefixtype;
        private Store store;
        /// <summary>
        /// Unlike the byte flags, this is a real bool; the explicit false equals its default.
        /// </summary>
        private bool tempisnesting = false;
        /// <summary>
        /// The child lists start as null because no initializer creates them, so a caller must
        /// assign a list before adding to it. The setter stores the caller's list reference itself,
        /// so later changes to that list show through the property.
        /// </summary>
        private IList<MMDetailProcess> mmdetailprocess;
        private IList<MMCharges> mmcharges;
        private IList<MMAddon> mmaddon;
        private IList<CostCenterAllocation> mmcostcenterallocation;
        private IList<LotDetail> mmlotdetail;
        private IList<MMSchedule> mmschedule;
        private IList<MMParameter> mmparameter;
        private Store deliverystore;
        private OrganizationUnit deliveryou;
        /// <summary>
        /// The delivery fields are independent of RequiredDeliveryDate and PlanDeliveryDate above;
        /// nothing here keeps them in step.
        /// </summary>
        private byte deliverystatus;
        private byte deliverytype;
        private double deliveryqty;
        /// <summary>
        /// A short, limited to the range -32768 to 32767.
        /// </summary>
        private short deliverytime;
        private double mrprate;
        /// <summary>
        /// A single string; no splitting or validation is done here.
        /// </summary>
        private string batchnumbers;
        /// <summary>
        /// IsFree, SchemeFree, FreeAmount, FreeQuantity and FreeForDocumentDetail are all set
        /// separately; marking a line free does not fill or clear the others.
        /// </summary>
        private byte isfree;
        private SchemeFree schemefree;
        private double freeamount;
        private MMDetail freefordocumentdetail;

        private double billvaluedetail;
        private OrganizationUnit interou;

        /// <summary>
        /// Backs the MaterialCost property, whose name is spelled differently from this field.
        /// </summary>
        private double materailcost;
        private double processcost;
        private double chargescost;
        private double revenue;
        /// <summary>
        /// Lot holds a single reference, while MMLotDetailArray holds a list; the class does not
        /// relate the two.
        /// </summary>
        private Lot lot;
        private ServiceRule servicerule;
        private Lead lead;
        private double tempmaterialqty;
        private byte recoverytype;
        private double recoverypercentage;
        private double recoveryvalue;
        private PartyBranch recoverypartybranch;
        private MAllocation generatedallocation;

        /// <summary>
        /// The six stock-position figures are stored as given; none is derived from the others
        /// here, so they agree only if the caller sets them consistently.
        /// </summary>
        private double stockpositiontotalquantity;
        private double stockpositionreservedquantity;
        private double stockpositionreservedfor;
        private double stockpositionreservedothers;
        private double stockpositionopenquantity;
        private double stockpositionavailablequantity;
        private MMDetail referencedocumentdetail;
        private Employee referenceemployee;
        private Claim claim;
        /// <summary>
        /// UsedDocument is a second MMHead reference, separate from Document.
        /// </summary>
        private MMHead useddocument;
        private byte documentstatus;
        private Inspection inspectionnumber;
        private Reason reason;
        private BOM bom;
        /// <summary>
        /// No check keeps ExpiryDate after MfgDate; both start as DateTime.MinValue.
        /// </summary>
        private DateTime mfgdate;
        private DateTime expirydate;
        private double d1;
        private double d2;
        private double d3;
        private double d4;
        private double d5;
        private SizeSetDetail sizesetdetail;
        private int tempallocationid;
        private int tempindentmaterialid;
        private double freequantity;
        private ItemAlias itemalias;
        /// <summary>
        /// The planning figures are decimal while the other quantities are double, so arithmetic
        /// mixing them, for example PlanCalculatedQty + TransactionQuantity, does not compile
        /// without an explicit conversion of one side.
        /// </summary>
        private decimal planpendingsoquantity;
        private decimal plansoh;
        private decimal planscheduledreceipt;
        private decimal plancalculatedqty;
        private decimal planaddorless;
        /// <summary>
        /// These start at -1 instead of 0. A new line therefore reports IndentId -1 while Id reads
        /// 0, and an explicitly assigned 0 can be told apart from the initial value.
        /// </summary>
        private int indentid = -1;
        private int indentdetailid = -1;
        private int combineindentid = -1;
        /// <summary>
        /// CostCenter is one reference, while MMCostCenterAllocationArray holds a list; nothing
        /// here ties one to the other.
        /// </summary>
        private CostCenter costcenter;
        private Bin bin;
        /// <summary>
        /// Defaults to -1 like the indent ids, whereas RoutingId and KitId default to 0.
        /// </summary>
        private int workcenterid = -1;
        /// <summary>
        /// Stored as a string beside the single Bin reference; the two are not compared or
        /// synchronised.
        /// </summary>
        private string binids;

        /// <summary>
        /// Represents unique identification number of the MMDetail object
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Represents MMHead object
        /// </summary>
        public virtual MMHead Document
        {
            get { return document; }
            set { document = value; }
        }

        /// <summary>
        /// Represents slno, used for ordering purpose
        /// </summary>
        public virtual short SlNo
        {
            // The getter only returns the stored number; ordering lines by it is left to callers.
            get { return slno; ; }
            set { slno = value; ; }
        }

        /// <summary>
        /// Represents Item object
        /// </summary>
        public virtual Item Item
        {
            get { return item; }
            // Setting Item does not clear or check SKU, ItemAlias or Pack, which are stored
            // separately.
            set { item = value; }
        }

        /// <summary>
        /// Represents an SKU object
        /// </summary>
        public virtual SKU SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        /// <summary>
        /// Represents ProductDescription object
        /// </summary>
        public virtual string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }

        /// <summary>
        /// Represent TransactionQuantity object
        /// </summary>
        public virtual double TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }

        /// <summary>
        /// Represents TransactionUOM from UOM
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM TransactionUOM
        {
            get { return transactionuom; }
            // TransactionUOM and TransactionRateUOM are separate references of the same UOM type,
            // so a quantity and its rate can be in different units.
            set { transactionuom = value; }
        }

        /// <summary>
        /// Represents ItemExcessType
        /// </summary>
        public virtual byte ItemExcessType
        {
            get { return itemexcesstype; }
            set { itemexcesstype = value; }
        }
        public virtual double ItemExcessPercentage
        {
            get { return itemexcesspercentage; }
            // The value is stored as given; negative values or values above 100 are not rejected.
            set { itemexcesspercentage = value; }
        }
        public virtual double TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }
        public virtual byte QuantityConversionType
        {
            get { return quantityconversiontype; }
            set { quantityconversiontype = value; }
        }
        public virtual double QuantityConversion
        {
            get { return quantityconversion; }
            // QuantityConversionType is a separate byte field, and this number is not interpreted
            // or applied in this class.
            set { quantityconversion = value; }
        }
        public virtual double ActualQuantity
        {
            get { return actualquantity; }
            set { actualquantity = value; }
        }
        public virtual byte StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        public virtual double ItemPostedQuantity
        {
            get { return itempostedquantity; }
            set { itempostedquantity = value; }
        }
        public virtual double PackQuantity
        {
            get { return packquantity; }
            set { packquantity = value; }
        }
        public virtual Pack Pack
        {
            get { return pack; }
            set { pack = value; }
        }
        public virtual double TransactionRate
        {
            get { return transactionrate; }
            set { transactionrate = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM TransactionRateUOM
        {
            get { return transactionrateuom; }
            set { transactionrateuom = value; }
        }
        public virtual byte RateConversionType
        {
            get { return rateconversiontype; }
            set { rateconversiontype = value; }
        }
        public virtual double RateConversion
        {
            get { return rateconversion; }
            set { rateconversion = value; }
        }
        public virtual double RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }
        public virtual Currency TransactionCurrency
        {
            get { return transactioncurrency; }
            set { transactioncurrency = value; }
        }
        public virtual double TransactionCurrencyConversion
        {
            get { return transactioncurrencyconversion; }
            // Stored as given; a value of zero is accepted and no division by it happens here.
            set { transactioncurrencyconversion = value; }
        }
        public virtual double Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public virtual double DiscountPercentage
        {
            get { return discountpercentage; }
            set { discountpercentage = value; }
        }
        public virtual double DiscountAmount
        {
            get { return discountamount; }
            set { discountamount = value; }
        }
        public virtual double ItemBasicCost
        {
            get { return itembasiccost; }
            set { itembasiccost = value; }
        }
        public virtual double ItemMinus
        {
            get { return itemminus; }
            set { itemminus = value; }
        }
        public virtual double ItemPlus
        {
            get { return itemplus; }
            set { itemplus = value; }
        }
        public virtual double ItemMotherMinus
        {
            get { return itemmotherminus; }
            set { itemmotherminus = value; }
        }
        public virtual double ItemMotherPlus
        {
            get { return itemmotherplus; }
            set { itemmotherplus = value; }
        }
        public virtual double ItemNetValue
        {
            get { return itemnetvalue; }
            set { itemnetvalue = value; }
        }
        public virtual double ItemRealisationValue
        {
            get { return itemrealisationvalue; }
            set { itemrealisationvalue = value; }
        }
        public virtual double ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }
        public virtual double ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }
        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public virtual Account Account
        {
            get { return account; }
            set { account = value; }
        }
        public virtual byte KitType
        {
            get { return kittype; }
            set { kittype = value; }
        }
        public virtual int KitId
        {
            get { return kitid; }
            // KitType and KitId are independent; KitId keeps the int default 0 until set.
            set { kitid = value; }
        }
        public virtual byte IsGeneratedLine
        {
            get { return isgeneratedline; }
            set { isgeneratedline = value; }
        }
        public virtual double ItemGrossWeight
        {
            get { return itemgrossweight; }
            set { itemgrossweight = value; }
        }
        public virtual double ItemBasicValue
        {
            get { return itembasicvalue; }
            set { itembasicvalue = value; }
        }
        public virtual int LoadingSlipId
        {
            get { return loadingslipid; }
            set { loadingslipid = value; }
        }
        public virtual short GraceDays
        {
            get { return gracedays; }
            set { gracedays = value; }
        }
        public virtual DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set { requireddeliverydate = value; }
        }
        public virtual DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }
        public virtual int RoutingId
        {
            get { return routingid; }
            set { routingid = value; }
        }
        public virtual int DetailChargesId
        {
            get { return detailchargesid; }
            set { detailchargesid = value; }
        }
        public virtual double GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }
        public virtual double RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }
        public virtual double ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }
        public virtual double OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }
        public virtual byte VarianceType
        {
            get { return variancetype; }
            set { variancetype = value; }
        }
        public virtual Allocation LoadFromAllocation
        {
            get { return loadfromallocation; }
            set { loadfromallocation = value; }
        }
        public virtual double DutyAmount
        {
            get { return dutyamount; }
            set { dutyamount = value; }
        }
        public virtual double BalanceQuantity
        {
            // BalanceQuantity and BalanceDuty are stored values, not computed from
            // TransactionQuantity or DutyAmount.
            get { return balancequantity; }
            set { balancequantity = value; }
        }
        public virtual double BalanceDuty
        {
            get { return balanceduty; }
            set { balanceduty = value; }
        }
        public virtual MMDetail AllotedDocumentDetail
        {
            get { return alloteddocumentdetail; }
            set { alloteddocumentdetail = value; }
        }
        public virtual double ItemGrossValue
        {
            get { return itemgrossvalue; }
            set { itemgrossvalue = value; }
        }
        public virtual double ItemGrossValueFC
        {
            get { return itemgrossvaluefc; }
            set { itemgrossvaluefc = value; }
        }
        public virtual double ItemBasicValueFC
        {
            get { return itembasicvaluefc; }
            set { itembasicvaluefc = value; }
        }
        public virtual double ItemAmountPlusFC
        {
            get { return itemamountplusfc; }
            set { itemamountplusfc = value; }
        }
        public virtual double ItemAmountMinusFC
        {
            get { return itemamountminusfc; }
            set { itemamountminusfc = value; }
        }
        public virtual double ItemOtherAmountPlusFC
        {
            get { return itemotheramountplusfc; }
            set { itemotheramountplusfc = value; }
        }
        public virtual double ItemOtherAmountMinusFC
        {
            get { return itemotheramountminusfc; }
            set { itemotheramountminusfc = value; }
        }
        public virtual double ItemCostValue
        {
            get { return itemcostvalue; }
            set { itemcostvalue = value; }
        }
        public virtual double ItemNetWeight
        {
            get { return itemnetweight; }
            set { itemnetweight = value; }
        }
        public virtual double ItemTareWeight
        {
            get { return itemtareweight; }
            set { itemtareweight = value; }
        }
        public virtual double ItemCostValueFC
        {
            get { return itemcostvaluefc; }
            set { itemcostvaluefc = value; }
        }
        public virtual double ItemRealisationValueFC
        {
            get { return itemrealisationvaluefc; }
            set { itemrealisationvaluefc = value; }
        }
        public virtual double ItemNetValueFC
        {
            get { return itemnetvaluefc; }
            set { itemnetvaluefc = value; }
        }
        public virtual byte QualityRecordType
        {
            get { return qualityrecordtype; }
            set { qualityrecordtype = value; }
        }
        public virtual byte NumberOfSamples
        {
            get { return numberofsamples; }
            set { numberofsamples = value; }
        }
        public virtual byte QualityStatus
        {
            get { return qualitystatus; }
            set { qualitystatus = value; }
        }
        public virtual double QualityDebitRate
        {
            get { return qualitydebitrate; }
            set { qualitydebitrate = value; }
        }
        public virtual double QualityCreditRate
        {
            get { return qualitycreditrate; }
            set { qualitycreditrate = value; }
        }
        public virtual string QualityRemarks
        {
            get { return qualityremarks; }
            set { qualityremarks = value; }
        }
        public virtual byte DrCrStatus
        {
            get { return drcrstatus; }
            set { drcrstatus = value; }
        }
        public virtual Voucher DrCrNote
        {
            get { return drcrnote; }
            set { drcrnote = value; }
        }
        public virtual GateEntry GateEntry
        {
            get { return gateentry; }
            set { gateentry = value; }
        }
        public virtual byte IsForecastConsume
        {
            get { return isforecastconsume; }
            set { isforecastconsume = value; }
        }
        public virtual double ForecastConsumedQuantity
        {
            get { return forecastconsumedquantity; }
            set { forecastconsumedquantity = value; }
        }
        public virtual Excise ExciseRegister
        {
            get { return exciseregister; }
            set { exciseregister = value; }
        }
        public virtual int ExciseRegisterLastNo
        {
            get { return exciseregisterlastno; }
            set { exciseregisterlastno = value; }
        }
        public virtual int ExciseRegisterPageNo
        {
            get { return exciseregisterpageno; }
            set { exciseregisterpageno = value; }
        }
        public virtual MAllocation Allocation
        {
            get { return allocation; }
            // Returns the MAllocation field, not the Allocation-typed LoadFromAllocation.
            set { allocation = value; }
        }

        public virtual DateTime ApplicableFrom
        {
            get { return applicablefrom; }
            set { applicablefrom = value; }
        }

        public virtual DateTime ApplicableTo
        {
            get { return applicableto; }
            set { applicableto = value; }
        }

        public virtual DateTime ProcessedTill
        {
            get { return processedtill; }
            set { processedtill = value; }
        }

        public virtual byte BillingType
        {
            get { return billingtype; }
            set { billingtype = value; }
        }

        public virtual byte Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public virtual byte PriceType
        {
            get { return pricetype; }
            set { pricetype = value; }
        }

        public virtual byte PrePostType
        {
            get { return preposttype; }
            set { preposttype = value; }
        }

        public virtual byte PartialPeriod
        {
            get { return partialperiod; }
            set { partialperiod = value; }
        }

        public virtual int PricePlanId
        {
            get { return priceplanid; }
            set { priceplanid = value; }
        }

        public virtual byte PriceFixType
        {
            get { return pricefixtype; }
            set { pricefixtype = value; }
        }

        /// <summary>
        /// Represents the store object
        /// </summary>

        public virtual Store Store
        {
            get { return store; }
            set { store = value; }
        }

        public virtual Store DeliveryStore
        {
            get { return deliverystore; }
            set { deliverystore = value; }
        }

        public virtual OrganizationUnit DeliveryOu
        {
            get { return deliveryou; }
            set { deliveryou = value; }
        }

        public virtual byte DeliveryStatus
        {
            get { return deliverystatus; }
            set { deliverystatus = value; }
        }

        public virtual byte DeliveryType
        {
            get { return deliverytype; }
            set { deliverytype = value; }
        }
        public virtual double DeliveryQty
        {
            get { return deliveryqty; }
            set { deliveryqty = value; }
        }


        public virtual short DeliveryTime
        {
            get { return deliverytime; }
            set { deliverytime = value; }
        }




        /// <summary>
        /// Represents alloewd process
        /// </summary>
        public virtual IList<MMDetailProcess> MMDetailProcessArray
        {
            get { return mmdetailprocess; }
            // Returns the stored list or null; the getter never creates one. Entries are not
            // linked back here, since each MMDetailProcess carries its own DocumentDetail
            // reference.
            set { mmdetailprocess = value; }
        }

        /// <summary>
        /// Represents alloewd MMCharges
        /// </summary>
        public virtual IList<MMCharges> MMChargesArray
        {
            get { return mmcharges; }
            // Like the other list properties, this returns null on a new line until a list is
            // assigned.
            set { mmcharges = value; }
        }
        /// <summary>
        /// Represents alloewd MMAddon
        /// </summary>
        public virtual IList<MMAddon> MMAddonArray
        {
            get { return mmaddon; }
            set { mmaddon = value; }
        }

        public virtual IList<CostCenterAllocation> MMCostCenterAllocationArray
        {
            get { return mmcostcenterallocation; }
            set { mmcostcenterallocation = value; }
        }

        public virtual IList<LotDetail> MMLotDetailArray
        {
            get { return mmlotdetail; }
            set { mmlotdetail = value; }
        }

        public virtual IList<MMSchedule> MMScheduleArray
        {
            get { return mmschedule; }
            set { mmschedule = value; }
        }

        public virtual IList<MMParameter> MMParameterArray
        {
            get { return mmparameter; }
            set { mmparameter = value; }
        }
        public virtual double MRPRate
        {
            get { return mrprate; }
            set { mrprate = value; }
        }

        public virtual string BatchNumbers
        {
            get { return batchnumbers; }
            set { batchnumbers = value; }
        }

        public virtual byte IsFree
        {
            get { return isfree; }
            set { isfree = value; }
        }

        public virtual SchemeFree SchemeFree
        {
            get { return schemefree; }
            set { schemefree = value; }
        }

        public virtual double FreeAmount
        {
            get { return freeamount; }
            set { freeamount = value; }
        }
        public virtual MMDetail FreeForDocumentDetail
        {
            get { return freefordocumentdetail; }
            set { freefordocumentdetail = value; }
        }

        public virtual double BillValueDetail
        {
            get { return billvaluedetail; }
            set { billvaluedetail = value; }
        }

        public virtual OrganizationUnit InterOU
        {
            get { return interou; }
            set { interou = value; }
        }

        public virtual double MaterialCost
        {
            get { return materailcost; }
            // MaterialCost, ProcessCost, ChargesCost and Revenue are stored separately; no total
            // or margin is derived from them here.
            set { materailcost = value; }
        }

        public virtual double ProcessCost
        {
            get { return processcost; }
            set { processcost = value; }
        }

        public virtual double ChargesCost
        {
            get { return chargescost; }
            set { chargescost = value; }
        }

        public virtual double Revenue
        {
            get { return revenue; }
            set { revenue = value; }
        }

        public virtual Lot Lot
        {
            get { return lot; }
            set { lot = value; }
        }

        public virtual bool TempIsNesting
        {
            get { return tempisnesting; }
            // A plain bool flag that starts false and is changed only through this setter.
            set { tempisnesting = value; }
        }

        public virtual ServiceRule ServiceRule
        {
            get { return servicerule; }
            set { servicerule = value; }
        }

        public virtual Lead Lead
        {
            get { return lead; }
            set { lead = value; }
        }

        public virtual double TempMaterialQty
        {
            get { return tempmaterialqty; }
            set { tempmaterialqty = value; }
        }

        public virtual byte RecoveryType
        {
            get { return recoverytype; }
            set { recoverytype = value; }
        }

        public virtual double RecoveryPercentage
        {
            get { return recoverypercentage; }
            set { recoverypercentage = value; }
        }

        public virtual double RecoveryValue
        {
            get { return recoveryvalue; }
            set { recoveryvalue = value; }
        }

        public virtual PartyBranch RecoveryPartyBranch
        {
            get { return recoverypartybranch; }
            set { recoverypartybranch = value; }
        }

        public virtual MAllocation GeneratedAllocation
        {
            get { return generatedallocation; }
            // GeneratedAllocation and Allocation are separate MAllocation references and can point
            // to the same or different objects.
            set { generatedallocation = value; }
        }

        public virtual double StockPositionTotalQuantity
        {
            get { return stockpositiontotalquantity; }
            set { stockpositiontotalquantity = value; }
        }

        public virtual double StockPositionReservedQuantity
        {
            get { return stockpositionreservedquantity; }
            set { stockpositionreservedquantity = value; }
        }

        public virtual double StockPositionReservedFor
        {
            get { return stockpositionreservedfor; }
            set { stockpositionreservedfor = value; }
        }

        public virtual double StockPositionReservedOthers
        {
            get { return stockpositionreservedothers; }
            set { stockpositionreservedothers = value; }
        }

        public virtual double StockPositionOpenQuantity
        {
            get { return stockpositionopenquantity; }
            set { stockpositionopenquantity = value; }
        }

        public virtual double StockPositionAvailableQuantity
        {
            get { return stockpositionavailablequantity; }
            set { stockpositionavailablequantity = value; }
        }

        public virtual MMDetail ReferenceDocumentDetail
        {
            get { return referencedocumentdetail; }
            set { referencedocumentdetail = value; }
        }

        public virtual Employee ReferenceEmployee
        {
            get { return referenceemployee; }
            set { referenceemployee = value; }
        }

        public virtual Claim Claim
        {
            get { return claim; }
            set { claim = value; }
        }

        public virtual byte DocumentStatus
        {
            get { return documentstatus; }
            set { documentstatus = value; }
        }

        public virtual MMHead UsedDocument
        {
            get { return useddocument; }
            set { useddocument = value; }
        }

        public virtual Inspection InspectionNumber
        {
            get { return inspectionnumber; }
            set { inspectionnumber = value; }
        }

        public virtual Reason Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        public virtual BOM BOM
        {
            get { return bom; }
            set { bom = value; }
        }
        public virtual DateTime MfgDate
        {
            get { return mfgdate; }
            set { mfgdate = value; }
        }

        public virtual DateTime ExpiryDate
        {
            get { return expirydate; }
            set { expirydate = value; }
        }
        public virtual double D1
        {
            get { return d1; }
            set { d1 = value; }
        }

        public virtual double D2
        {
            get { return d2; }
            set { d2 = value; }
        }

        public virtual double D3
        {
            get { return d3; }
            set { d3 = value; }
        }

        public virtual double D4
        {
            get { return d4; }
            set { d4 = value; }
        }

        public virtual double D5
        {
            get { return d5; }
            set { d5 = value; }
        }

        public virtual SizeSetDetail SizeSetDetail
        {
            get { return sizesetdetail; }
            // Stored independently of Item and SKU; nothing checks that they match.
            set { sizesetdetail = value; }
        }

        public virtual int TempAllocationId
        {
            get { return tempallocationid; }
            // TempAllocationId and TempIndentMaterialId default to 0, unlike IndentId,
            // IndentDetailId and CombineIndentId, which default to -1.
            set { tempallocationid = value; }
        }

        public virtual int TempIndentMaterialId
        {
            get { return tempindentmaterialid; }
            set { tempindentmaterialid = value; }
        }

        public virtual double FreeQuantity
        {
            get { return freequantity; }
            set { freequantity = value; }
        }

        public virtual ItemAlias ItemAlias
        {
            get { return itemalias; }
            set { itemalias = value; }
        }

        public virtual decimal PlanPendingSOQuantity
        {
            get { return planpendingsoquantity; }
            // Decimal like the other planning properties, so it does not lose base-ten fractions
            // as the double quantities can.
            set { planpendingsoquantity = value; }
        }

        public virtual decimal PlanSOH
        {
            get { return plansoh; }
            set { plansoh = value; }
        }

        public virtual decimal PlanScheduledReceipt
        {
            get { return planscheduledreceipt; }
            set { planscheduledreceipt = value; }
        }

        public virtual decimal PlanCalculatedQty
        {
            get { return plancalculatedqty; }
            set { plancalculatedqty = value; }
        }

        public virtual decimal PlanAddorLess
        {
            get { return planaddorless; }
            set { planaddorless = value; }
        }

        public virtual int IndentId
        {
            get { return indentid; }
            // A new line returns -1 here because of the field initializer, unless a caller assigns
            // another value.
            set { indentid = value; }
        }
        public virtual int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        public virtual int CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }
        public virtual CostCenter CostCenter
        {
            get { return costcenter; }
            set { costcenter = value; }
        }

        public virtual Bin Bin
        {
            get { return bin; }
            set { bin = value; }
        }

        public virtual int WorkCenterId
        {
            get { return workcenterid; }
            // The getter returns -1 on a new line; WorkCenterId is a plain int, not a reference to
            // a work-center object.
            set { workcenterid = value; }
        }


        public virtual string BinIds
        {
            get { return binids; }
            // The setter stores the string as given and does not check it against the Bin
            // property.
            set { binids = value; }
        }
    }
}
