using System;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.PayrollDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Parameter;
using Evrenia.FrameworkDAL.Poco.Gcm;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Poco.AddonFields;

namespace TalraVia.Poco
{
    /// <summary>
    /// Per-organization-unit settings for one Item: purchasing, sales, stock, quality, tax,
    /// planning and lead times. An Item can carry a different row for each OU.
    /// </summary>
    public class ItemOU : GB4Master
    {
        private int id;

        /// <summary>
        /// This denotes Id of the ItemOU
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private Item item;

        /// <summary>
        /// This denotes Item of the ItemOU
        /// </summary>
        /// 
        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        private OrganizationUnit ou;

        /// <summary>
        /// This denotes OU of the ItemOU
        /// </summary>
        /// 
        public virtual OrganizationUnit OU
        {
            get { return ou; }
            set { ou = value; }
        }

        /// <summary>
        /// All Is* members in this class are byte flags rather than bool, so any value 0 to 255 is
        /// accepted and callers must agree on what counts as set.
        /// </summary>
        private byte issaleableitem;

        /// <summary>
        /// This denotes IssaleableItem of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsSaleableItem
        {
            get { return issaleableitem; }
            set { issaleableitem = value; }
        }

        private byte ispurchasable;

        /// <summary>
        /// This denotes Ispurchasable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsPurchasable
        {
            get { return ispurchasable; }
            set { ispurchasable = value; }
        }

        /// <summary>
        /// A non-nullable DateTime, so an unset date reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime introduceddate;

        /// <summary>
        /// This denotes IntroducedDate of the ItemOU
        /// </summary>
        /// 
        public virtual DateTime IntroducedDate
        {
            get { return introduceddate; }
            set { introduceddate = value; }
        }

        private byte istransactable;

        /// <summary>
        /// This denotes Istransactable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsTransactable
        {
            get { return istransactable; }
            set { istransactable = value; }
        }

        private byte isinternalorder;

        /// <summary>
        /// This denotes IsinternalOrder of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsInternalOrder
        {
            get { return isinternalorder; }
            set { isinternalorder = value; }
        }

        private byte isbuyback;

        /// <summary>
        /// This denotes Isbuyback of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsBuyBack
        {
            get { return isbuyback; }
            set { isbuyback = value; }
        }

        private byte isspare;

        /// <summary>
        /// This denotes IsSpare of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsSpare
        {
            get { return isspare; }
            set { isspare = value; }
        }

        private byte isbuywithoutorder;

        /// <summary>
        /// This denotes IsbuywithoutOrder of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsBuyWithoutOrder
        {
            get { return isbuywithoutorder; }
            set { isbuywithoutorder = value; }
        }

        /// <summary>
        /// A raw byte code, as are the other *Type and *Method members here; no enum limits their
        /// values.
        /// </summary>
        private byte bomtype;

        /// <summary>
        /// This denotes Bomtype of the ItemOU
        /// </summary>
        /// 
        public virtual byte BomType
        {
            get { return bomtype; }
            set { bomtype = value; }
        }

        private byte isstockposting;

        /// <summary>
        /// This denotes Isstockposting of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsStockPosting
        {
            get { return isstockposting; }
            set { isstockposting = value; }
        }

        /// <summary>
        /// IsBatchStock and IsUniqueBatch are stored independently; nothing here requires batch
        /// stock when unique batches are set.
        /// </summary>
        private byte isbatchstock;

        /// <summary>
        /// This denotes Isbatchstock of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsBatchStock
        {
            get { return isbatchstock; }
            set { isbatchstock = value; }
        }

        private byte isuniquebatch;

        /// <summary>
        /// This denotes Isuniquebatch of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsUniqueBatch
        {
            get { return isuniquebatch; }
            set { isuniquebatch = value; }
        }
        private byte stockvaluationtype;

        /// <summary>
        /// This denotes Stockvaluationtype of the ItemOU
        /// </summary>
        /// 
        public virtual byte StockValuationType
        {
            get { return stockvaluationtype; }
            set { stockvaluationtype = value; }
        }

        /// <summary>
        /// TolleranceValue is read through this type code, so changing the type without the value
        /// changes what the value means.
        /// </summary>
        private byte tollerancetype;

        /// <summary>
        /// This denotes Tollerancetype of the ItemOU
        /// </summary>
        /// 
        public virtual byte TolleranceType
        {
            get { return tollerancetype; }
            set { tollerancetype = value; }
        }

        private double tollerancevalue;

        /// <summary>
        /// This denotes Tollerancevalue of the ItemOU
        /// </summary>
        /// 
        public virtual double TolleranceValue
        {
            get { return tollerancevalue; }
            set { tollerancevalue = value; }
        }

        private byte ispackingsdetailsrequired;

        /// <summary>
        /// This denotes Ispackingsdetailsrequired of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsPackingsDetailsRequired
        {
            get { return ispackingsdetailsrequired; }
            set { ispackingsdetailsrequired = value; }
        }

        private PackSet packset;

        /// <summary>
        /// This denotes Packset of the ItemOU
        /// </summary>
        /// 
        public virtual PackSet PackSet
        {
            get { return packset; }
            set { packset = value; }
        }

        /// <summary>
        /// Not checked against PackSet here, so a default pack from another set can be assigned.
        /// </summary>
        private Pack defaultpack;

        /// <summary>
        /// This denotes Defaultpack of the ItemOU
        /// </summary>
        /// 
        public virtual Pack DefaultPack
        {
            get { return defaultpack; }
            set { defaultpack = value; }
        }

        /// <summary>
        /// A double, so fractional case counts are possible; zero is not rejected.
        /// </summary>
        private double casecount;

        /// <summary>
        /// This denotes Casecount of the ItemOU
        /// </summary>
        /// 
        public virtual double CaseCount
        {
            get { return casecount; }
            set { casecount = value; }
        }

        private byte inspectiontype;

        /// <summary>
        /// This denotes Inspectiontype of the ItemOU
        /// </summary>
        /// 
        public virtual byte InspectionType
        {
            get { return inspectiontype; }
            set { inspectiontype = value; }
        }

        private ParameterSet qualityparameterset;

        /// <summary>
        /// This denotes Qualityparameterset of the ItemOU
        /// </summary>
        /// 
        public virtual ParameterSet QualityParameterSet
        {
            get { return qualityparameterset; }
            set { qualityparameterset = value; }
        }

        /// <summary>
        /// LifeInDays only matters when expiry tracking is on; short caps it at 32767 days.
        /// </summary>
        private byte isexpirytrackingrequired;

        /// <summary>
        /// This denotes Isexpirytrackingrequired of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsExpiryTrackingRequired
        {
            get { return isexpirytrackingrequired; }
            set { isexpirytrackingrequired = value; }
        }

        private short lifeindays;

        /// <summary>
        /// This denotes Lifeindays of the ItemOU
        /// </summary>
        /// 
        public virtual short LifeInDays
        {
            get { return lifeindays; }
            set { lifeindays = value; }
        }

        private byte ratetype;

        /// <summary>
        /// This denotes Ratetype of the ItemOU
        /// </summary>
        /// 
        public virtual byte RateType
        {
            get { return ratetype; }
            set { ratetype = value; }
        }

        private byte pricefortype;

        /// <summary>
        /// This denotes Pricefortype of the ItemOU
        /// </summary>
        /// 
        public virtual byte PriceForType
        {
            get { return pricefortype; }
            set { pricefortype = value; }
        }

        /// <summary>
        /// LinkItem and LinkVariation go together; the variation has no meaning without a linked
        /// item.
        /// </summary>
        private Item linkitem;

        /// <summary>
        /// This denotes LinkItem of the ItemOU
        /// </summary>
        /// 
        public virtual Item LinkItem
        {
            get { return linkitem; }
            set { linkitem = value; }
        }

        private double linkvariation;

        /// <summary>
        /// This denotes Linkvariation of the ItemOU
        /// </summary>
        /// 
        public virtual double LinkVariation
        {
            get { return linkvariation; }
            set { linkvariation = value; }
        }

        private string pricingreferencenumber;

        /// <summary>
        /// This denotes Pricingreferencenumber of the ItemOU
        /// </summary>
        /// 
        public virtual string PricingReferenceNumber
        {
            get { return pricingreferencenumber; }
            set { pricingreferencenumber = value; }
        }

        private byte isdiscountapplicable;

        /// <summary>
        /// This denotes Isdiscountapplicable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsDiscountApplicable
        {
            get { return isdiscountapplicable; }
            set { isdiscountapplicable = value; }
        }

        /// <summary>
        /// Stored as a percentage and not clamped, so values above 100 or below zero are kept as
        /// given.
        /// </summary>
        private double maximumdiscountpercentage;

        /// <summary>
        /// This denotes Maximumdiscountpercentage of the ItemOU
        /// </summary>
        /// 
        public virtual double MaximumDiscountPercentage
        {
            get { return maximumdiscountpercentage; }
            set { maximumdiscountpercentage = value; }
        }

        private byte isfreeapplicable;

        /// <summary>
        /// This denotes Isfreeapplicable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsFreeApplicable
        {
            get { return isfreeapplicable; }
            set { isfreeapplicable = value; }
        }

        /// <summary>
        /// Kept apart from SalesRate and SalesRateinclusive with no check between them.
        /// </summary>
        private double mrprate;

        /// <summary>
        /// This denotes MRPrate of the ItemOU
        /// </summary>
        /// 
        public virtual double MRPRate
        {
            get { return mrprate; }
            set { mrprate = value; }
        }

        private byte isserviceapplicable;

        /// <summary>
        /// This denotes Isserviceapplicable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsServiceApplicable
        {
            get { return isserviceapplicable; }
            set { isserviceapplicable = value; }
        }

        private byte iswarrantyapplicable;

        /// <summary>
        /// This denotes Iswarrantyapplicable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsWarrantyApplicable
        {
            get { return iswarrantyapplicable; }
            set { iswarrantyapplicable = value; }
        }

        /// <summary>
        /// A short, so the period is capped at 32767 in whatever unit callers use.
        /// </summary>
        private short warrantyperiod;

        /// <summary>
        /// This denotes Warrantyperiod of the ItemOU
        /// </summary>
        /// 
        public virtual short WarrantyPeriod
        {
            get { return warrantyperiod; }
            set { warrantyperiod = value; }
        }

        private byte isposttocustomerproduct;

        /// <summary>
        /// This denotes Posttocustomerproduct of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsPostToCustomerProduct
        {
            get { return isposttocustomerproduct; }
            set { isposttocustomerproduct = value; }
        }

        private byte isinstallationtrackingrequired;

        /// <summary>
        /// This denotes Installationtrackingrequired of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsInstallationTrackingRequired
        {
            get { return isinstallationtrackingrequired; }
            set { isinstallationtrackingrequired = value; }
        }

        private byte isdefectivetobereturned;

        /// <summary>
        /// This denotes Isdefectivetobereturned of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsDefectiveToBeReturned
        {
            get { return isdefectivetobereturned; }
            set { isdefectivetobereturned = value; }
        }

        private byte isdutyapplicable;

        /// <summary>
        /// This denotes Isdutyapplicable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsDutyApplicable
        {
            get { return isdutyapplicable; }
            set { isdutyapplicable = value; }
        }

        /// <summary>
        /// Duty, cenvat, excise, VAT and GST settings coexist as separate members; each is set on
        /// its own.
        /// </summary>
        private byte iscenvatapplicable;

        /// <summary>
        /// This denotes Iscenvatapplicable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsCenvatApplicable
        {
            get { return iscenvatapplicable; }
            set { iscenvatapplicable = value; }
        }

        private DutyTable dutytable;

        /// <summary>
        /// This denotes Dutytable of the ItemOU
        /// </summary>
        /// 
        public virtual DutyTable DutyTable
        {
            get { return dutytable; }
            set { dutytable = value; }
        }

        private TaxTable taxtable;

        /// <summary>
        /// This denotes Taxtable of the ItemOU
        /// </summary>
        /// 
        public virtual TaxTable TaxTable
        {
            get { return taxtable; }
            set { taxtable = value; }
        }

        private byte istaxtypechangeable;

        /// <summary>
        /// This denotes Istaxtypechangeable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsTaxTypeChangeable
        {
            get { return istaxtypechangeable; }
            set { istaxtypechangeable = value; }
        }

        private byte vatclaimtype;

        /// <summary>
        /// This denotes Vatclaimtype of the ItemOU
        /// </summary>
        /// 
        public virtual byte VatClaimType
        {
            get { return vatclaimtype; }
            set { vatclaimtype = value; }
        }

        private byte masterplanmethod;

        /// <summary>
        /// This denotes Masterplanmethod of the ItemOU
        /// </summary>
        /// 
        public virtual byte MasterPlanMethod
        {
            get { return masterplanmethod; }
            set { masterplanmethod = value; }
        }

        private byte mrpplanmethod;

        /// <summary>
        /// This denotes Mrpplanmethod of the ItemOU
        /// </summary>
        /// 
        public virtual byte MRPPlanMethod
        {
            get { return mrpplanmethod; }
            set { mrpplanmethod = value; }
        }

        /// <summary>
        /// A short, unlike the double lead-time members further down, so fractional values are not
        /// possible here.
        /// </summary>
        private short leadtime;

        /// <summary>
        /// This denotes LeadTime of the ItemOU
        /// </summary>
        /// 
        public virtual short LeadTime
        {
            get { return leadtime; }
            set { leadtime = value; }
        }

        private short reviewperiod;

        /// <summary>
        /// This denotes Reviewperiod of the ItemOU
        /// </summary>
        /// 
        public virtual short ReviewPeriod
        {
            get { return reviewperiod; }
            set { reviewperiod = value; }
        }

        /// <summary>
        /// MinimumOrderQuantity, MinLevel, MaxLevel and LotSize are not checked against each other,
        /// so MinLevel can exceed MaxLevel.
        /// </summary>
        private double minimumorderquantity;

        /// <summary>
        /// This denotes Minimumorderquantity of the ItemOU
        /// </summary>
        /// 
        public virtual double MinimumOrderQuantity
        {
            get { return minimumorderquantity; }
            set { minimumorderquantity = value; }
        }

        private double minlevel;

        /// <summary>
        /// This denotes MinLevel of the ItemOU
        /// </summary>
        /// 
        public virtual double MinLevel
        {
            get { return minlevel; }
            set { minlevel = value; }
        }

        private double maxlevel;

        /// <summary>
        /// This denotes maxLevel of the ItemOU
        /// </summary>
        /// 
        public virtual double MaxLevel
        {
            get { return maxlevel; }
            set { maxlevel = value; }
        }

        private double lotsize;

        /// <summary>
        /// This denotes Lotsize of the ItemOU
        /// </summary>
        /// 
        public virtual double LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }

        private Routing routing;

        /// <summary>
        /// This denotes Routing of the ItemOU
        /// </summary>
        /// 
        public virtual Routing Routing
        {
            get { return routing; }
            set { routing = value; }
        }

        private byte isexciseapplicable;

        /// <summary>
        /// This denotes IsExciseApplicable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsExciseApplicable
        {
            get { return isexciseapplicable; }
            set { isexciseapplicable = value; }
        }

        private double purchaserate;

        /// <summary>
        /// This denotes PurchaseRate of the ItemOU
        /// </summary>
        /// 
        public virtual double PurchaseRate
        {
            get { return purchaserate; }
            set { purchaserate = value; }
        }

        /// <summary>
        /// Exclusive and inclusive rates are stored separately and not derived from each other
        /// here, so both must be updated together.
        /// </summary>
        private double purchaserateinclusive;

        /// <summary>
        /// This denotes PurchaseRateInclusive of the ItemOU
        /// </summary>
        /// 
        public virtual double PurchaseRateInclusive
        {
            get { return purchaserateinclusive; }
            set { purchaserateinclusive = value; }
        }

        /// <summary>
        /// Independent of PurchaseRate; nothing here recalculates it.
        /// </summary>
        private double purchasecostnlc;

        /// <summary>
        /// This denotes PurchaseCostNLC of the ItemOU
        /// </summary>
        /// 
        public virtual double PurchaseCostNLC
        {
            get { return purchasecostnlc; }
            set { purchasecostnlc = value; }
        }

        private double salesrate;

        /// <summary>
        /// This denotes SalesRate of the ItemOU
        /// </summary>
        /// 
        public virtual double SalesRate
        {
            get { return salesrate; }
            set { salesrate = value; }
        }
        private double salesrateinclusive;

        /// <summary>
        /// This denotes SalesRateinclusive of the ItemOU
        /// </summary>
        /// 
        public virtual double SalesRateinclusive
        {
            get { return salesrateinclusive; }
            set { salesrateinclusive = value; }
        }

        private Employee planner;

        /// <summary>
        /// This denotes Planner of the ItemOU
        /// </summary>
        /// 
        public virtual Employee Planner
        {
            get { return planner; }
            set { planner = value; }
        }

        private Employee procurmentincharge;

        /// <summary>
        /// This denotes ProcurmentIncharge of the ItemOU
        /// </summary>
        /// 
        public virtual Employee ProcurmentIncharge
        {
            get { return procurmentincharge; }
            set { procurmentincharge = value; }
        }

        private byte productionnature;

        /// <summary>
        /// This denotes ProductionNature of the ItemOU
        /// </summary>
        /// 
        public virtual byte ProductionNature
        {
            get { return productionnature; }
            set { productionnature = value; }
        }

        private byte ismakeorbuy;

        /// <summary>
        /// This denotes IsMakeOrBuy of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsMakeOrBuy
        {
            get { return ismakeorbuy; }
            set { ismakeorbuy = value; }
        }

        private byte isbulkissueitem;

        /// <summary>
        /// This denotes Isbulkissueitem of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsBulkIssueItem
        {
            get { return isbulkissueitem; }
            set { isbulkissueitem = value; }
        }

        /// <summary>
        /// Shrinkage, component yield and BOM yield are separate values with no range check; zero
        /// yield is accepted.
        /// </summary>
        private double shrinkagepercentage;

        /// <summary>
        /// This denotes Shrinkagepercentage of the ItemOU
        /// </summary>
        /// 
        public virtual double SHRInkagePercentage
        {
            get { return shrinkagepercentage; }
            set { shrinkagepercentage = value; }
        }

        private double componentyield;

        /// <summary>
        /// This denotes Componentyield of the ItemOU
        /// </summary>
        /// 
        public virtual double Componentyield
        {
            get { return componentyield; }
            set { componentyield = value; }
        }


        /// <summary>
        /// Pre-processing, processing and post-processing lead times are stored apart from
        /// ManuFacturingLeadTime, which is not computed from them here.
        /// </summary>
        private double preprocessingleadtime;

        /// <summary>
        /// This denotes PreProcessingLeadTime of the ItemOU
        /// </summary>
        /// 
        public virtual double PreProcessingLeadTime
        {
            get { return preprocessingleadtime; }
            set { preprocessingleadtime = value; }
        }

        private double processingleadtime;

        /// <summary>
        /// This denotes ProcessingLeadTime of the ItemOU
        /// </summary>
        /// 
        public virtual double ProcessingLeadTime
        {
            get { return processingleadtime; }
            set { processingleadtime = value; }
        }

        private double postprocessingleadtime;

        /// <summary>
        /// This denotes PostProcessingLeadTime of the ItemOU
        /// </summary>
        /// 
        public virtual double PostProcessingLeadTime
        {
            get { return postprocessingleadtime; }
            set { postprocessingleadtime = value; }
        }

        private double leadtimelotsize;

        /// <summary>
        /// This denotes LeadTimeLotSize of the ItemOU
        /// </summary>
        /// 
        public virtual double LeadTimeLotSize
        {
            get { return leadtimelotsize; }
            set { leadtimelotsize = value; }
        }

        /// <summary>
        /// Fixed and variable lead times and VariableQuantity are stored without a formula; any
        /// combination is left to the planning code.
        /// </summary>
        private double fixedleadtime;

        /// <summary>
        /// This denotes FixedLeadTime of the ItemOU
        /// </summary>
        /// 
        public virtual double FixedLeadTime
        {
            get { return fixedleadtime; }
            set { fixedleadtime = value; }
        }

        private double variableleadtime;

        /// <summary>
        /// This denotes VariableLeadTime of the ItemOU
        /// </summary>
        /// 
        public virtual double VariableLeadTime
        {
            get { return variableleadtime; }
            set { variableleadtime = value; }
        }

        private double variablequantity;

        /// <summary>
        /// This denotes VariableQuantity of the ItemOU
        /// </summary>
        /// 
        public virtual double VariableQuantity
        {
            get { return variablequantity; }
            set { variablequantity = value; }
        }

        private double manufacturingleadtime;

        /// <summary>
        /// This denotes ManuFacturingLeadTime of the ItemOU
        /// </summary>
        /// 
        public virtual double ManuFacturingLeadTime
        {
            get { return manufacturingleadtime; }
            set { manufacturingleadtime = value; }
        }

        private double leadtimeoffset;

        /// <summary>
        /// This denotes LeadTimeOffSet of the ItemOU
        /// </summary>
        /// 
        public virtual double LeadTimeOffSet
        {
            get { return leadtimeoffset; }
            set { leadtimeoffset = value; }
        }

        private double bomyieldpercentage;

        /// <summary>
        /// This denotes BomYieldPercentage of the ItemOU
        /// </summary>
        /// 
        public virtual double BomYieldPercentage
        {
            get { return bomyieldpercentage; }
            set { bomyieldpercentage = value; }
        }

        private byte safetystockmethod;

        /// <summary>
        /// This denotes SafetyStockMethod of the ItemOU
        /// </summary>
        /// 
        public virtual byte SafetyStockMethod
        {
            get { return safetystockmethod; }
            set { safetystockmethod = value; }
        }

        /// <summary>
        /// Read alongside SafetyStockMethod; only a stored value, not validated here.
        /// </summary>
        private double safetydays;

        /// <summary>
        /// This denotes SafetyDays of the ItemOU
        /// </summary>
        /// 
        public virtual double SafetyDays
        {
            get { return safetydays; }
            set { safetydays = value; }
        }

        private double mrpplannedpercentage;

        /// <summary>
        /// This denotes MRPPlannedPercentage of the ItemOU
        /// </summary>
        /// 
        public virtual double MRPPlannedPercentage
        {
            get { return mrpplannedpercentage; }
            set { mrpplannedpercentage = value; }
        }

        private byte lotmethod;

        /// <summary>
        /// This denotes LotMethod of the ItemOU
        /// </summary>
        /// 
        public virtual byte LotMethod
        {
            get { return lotmethod; }
            set { lotmethod = value; }
        }

        private byte inventorymethod;

        /// <summary>
        /// This denotes InventoryMethod of the ItemOU
        /// </summary>
        /// 
        public virtual byte InventoryMethod
        {
            get { return inventorymethod; }
            set { inventorymethod = value; }
        }

        /// <summary>
        /// A byte, so the deepest level recorded is 255.
        /// </summary>
        private byte lowestlevelinbom;

        /// <summary>
        /// This denotes LowestLevelInBOM of the ItemOU
        /// </summary>
        /// 
        public virtual byte LowestLevelInBOM
        {
            get { return lowestlevelinbom; }
            set { lowestlevelinbom = value; }
        }

        /// <summary>
        /// A new instance starts with the text NONE rather than null, so a missing revision reads
        /// as that string until overwritten.
        /// </summary>
        private string revisionnumber = "NONE";
        public virtual string RevisionNumber
        {
            get { return revisionnumber; }
            set { revisionnumber = value; }
        }

        private byte isbintrackingrequired;

        /// <summary>
        /// This denotes IsBinTrackingRequired of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsBinTrackingRequired
        {
            get { return isbintrackingrequired; }
            set { isbintrackingrequired = value; }
        }

        private DutyTariff dutytariff;

        /// <summary>
        /// This denotes dutytariff of the ItemOU
        /// </summary>
        /// 
        public virtual DutyTariff DutyTariff
        {
            get { return dutytariff; }
            set { dutytariff = value; }
        }

        private Gcm vatcommodity;

        /// <summary>
        /// This denotes VATCommodity of the ItemOU
        /// </summary>
        /// 
        public virtual Gcm VatCommodity
        {
            get { return vatcommodity; }
            set { vatcommodity = value; }
        }

        /// <summary>
        /// The raw material item, SKU and quantity form one set; the SKU is not checked to belong
        /// to RawMaterialItem.
        /// </summary>
        private Item rawmaterialitem;

        /// <summary>
        /// This denotes RawMaterialItem of the ItemOU
        /// </summary>
        /// 
        public virtual Item RawMaterialItem
        {
            get { return rawmaterialitem; }
            set { rawmaterialitem = value; }
        }

        private SKU rawmaterialsku;

        /// <summary>
        /// This denotes RawMaterialSKU of the ItemOU
        /// </summary>
        /// 
        public virtual SKU RawMaterialSKU
        {
            get { return rawmaterialsku; }
            set { rawmaterialsku = value; }
        }

        private double rawmaterialquantity;

        /// <summary>
        /// This denotes RawMaterialQuantity of the ItemOU
        /// </summary>
        /// 
        public virtual double RawMaterialQuantity
        {
            get { return rawmaterialquantity; }
            set { rawmaterialquantity = value; }
        }

        private NestingPlan nestingplan;

        /// <summary>
        /// This denotes NestingPlan of the ItemOU
        /// </summary>
        /// 
        public virtual NestingPlan NestingPlan
        {
            get { return nestingplan; }
            set { nestingplan = value; }
        }

        private Currency purchasecurrency;

        /// <summary>
        /// This denotes PurchaseCurrency of the ItemOU
        /// </summary>
        /// 
        public virtual Currency PurchaseCurrency
        {
            get { return purchasecurrency; }
            set { purchasecurrency = value; }
        }

        /// <summary>
        /// Last purchase rate and currency are stored apart from the standard purchase rate and
        /// currency, so the two can differ.
        /// </summary>
        private Currency lastpurchasecurrency;

        /// <summary>
        /// This denotes LastPurchaseCurrency of the ItemOU
        /// </summary>
        /// 
        public virtual Currency LastPurchaseCurrency
        {
            get { return lastpurchasecurrency; }
            set { lastpurchasecurrency = value; }
        }

        private double lastpurchaserate;

        /// <summary>
        /// This denotes LastPurchaseRate of the ItemOU
        /// </summary>
        /// 
        public virtual double LastPurchaseRate
        {
            get { return lastpurchaserate; }
            set { lastpurchaserate = value; }
        }

        /// <summary>
        /// Item type, duty form type and planning group are all Gcm references, so any Gcm row can
        /// be assigned to each.
        /// </summary>
        private Gcm itemtype;

        /// <summary>
        /// This denotes ItemType of the ItemOU
        /// </summary>
        /// 
        public virtual Gcm ItemType
        {
            get { return itemtype; }
            set { itemtype = value; }
        }

        private Gcm dutyformtype;

        /// <summary>
        /// This denotes DutyFormType of the ItemOU
        /// </summary>
        /// 
        public virtual Gcm DutyFormType
        {
            get { return dutyformtype; }
            set { dutyformtype = value; }
        }

        private Gcm planninggroup;

        /// <summary>
        /// This denotes PlanningGroup of the ItemOU
        /// </summary>
        /// 
        public virtual Gcm PlanningGroup
        {
            get { return planninggroup; }
            set { planninggroup = value; }
        }

        private byte ismanufacturable;

        /// <summary>
        /// This denotes Ismanufacturable of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsManufacturable
        {
            get { return ismanufacturable; }
            set { ismanufacturable = value; }
        }

        /// <summary>
        /// A byte code telling apart a concrete item and a template; values are not limited here.
        /// </summary>
        private byte itemortemplate;

        /// <summary>
        /// This denotes ItemOrTemplate of the ItemOU
        /// </summary>
        /// 
        public virtual byte ItemOrTemplate
        {
            get { return itemortemplate; }
            set { itemortemplate = value; }
        }

        private byte gsttype;

        /// <summary>
        /// This denotes gsttype of the ItemOU
        /// </summary>
        /// 
        public virtual byte GSTType
        {
            get { return gsttype; }
            set { gsttype = value; }
        }

        private Store defaultstore;

        /// <summary>
        /// This denotes defaultstore of the ItemOU
        /// </summary>
        /// 
        public virtual Store DefaultStore
        {
            get { return defaultstore; }
            set { defaultstore = value; }
        }

        private MaterialAccount materialaccount;

        /// <summary>
        /// This denotes materialaccount of the ItemOU
        /// </summary>
        /// 
        public virtual MaterialAccount MaterialAccount
        {
            get { return materialaccount; }
            set { materialaccount = value; }
        }

        private byte itctype;

        public virtual byte ITCType
        {
            get { return itctype; }
            set { itctype = value; }
        }

        /// <summary>
        /// Uses the same DutyTariff and DutyTable types as the duty members, so a GST entry and a
        /// duty entry can hold the same kind of row.
        /// </summary>
        private DutyTariff gsttariff;

        /// <summary>
        /// This denotes GSTTariff of the ItemOU
        /// </summary>
        /// 
        public virtual DutyTariff GSTTariff
        {
            get { return gsttariff; }
            set { gsttariff = value; }
        }

        private DutyTable gsttable;

        /// <summary>
        /// This denotes GSTTable of the ItemOU
        /// </summary>
        /// 
        public virtual DutyTable GSTTable
        {
            get { return gsttable; }
            set { gsttable = value; }
        }
        /// <summary>
        /// Stored independently of IsTransactable; both can be set at once.
        /// </summary>
        private byte isnontransacted;

        /// <summary>
        /// This denotes IsNonTransacted of the ItemOU
        /// </summary>
        /// 
        public virtual byte IsNonTransacted
        {
            get { return isnontransacted; }
            set { isnontransacted = value; }
        }

        private byte reservationtype;

        /// <summary>
        /// This denotes Reservation of the ItemOU
        /// </summary>
        /// 
        public virtual byte ReservationType
        {
            get { return reservationtype; }
            set { reservationtype = value; }
        }

    }
}
