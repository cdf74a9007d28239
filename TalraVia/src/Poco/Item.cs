/*
 * Stores a large set of item attributes as private fields, each exposed by a virtual get/set
 * property that reads or writes its own field directly, with no validation, conversion or side
 * effect. Whatever a caller assigns is exactly what later reads return, and no member derives one
 * value from another. Related records are held as object references: categories, unit sets, tax
 * tables, employees, currencies and other items. Two child collections are held as IList
 * references. The class has no constructor or field initializers, so every field starts at its
 * type's default until a caller or loader sets it, and no call order is required.
 */
using System;
using System.Collections.Generic;
using Omu.ValueInjecter;

namespace TalraVia.Poco
{
	#region Item
	
	/// <summary>
	/// Runtime serialization copies fields, not properties, so renaming or retyping any private
	/// field here changes the serialized shape. Every object reachable from an Item, including the
	/// entries of both lists and the other Item references, must itself be serializable or
	/// serializing an Item throws.
	/// </summary>
	[Serializable]
	public class Item : Evrenia.DevadminDAL.Poco.GB4Master
	{
		
		/// <summary>
		/// The same Gcm type backs DutyFormType, PlanningGroup and VatCommodity as well. The
		/// compiler therefore cannot catch a Gcm meant for one of these being assigned to another.
		/// </summary>
		private Evrenia.FrameworkDAL.Poco.Gcm.Gcm itemtype;
		
		private ItemCategory category;
		
		private ItemSubCategory subcategory;
		
		private ItemGroup itemgroup;
		
		private ItemBrand itembrand;
		
		private Model model;
		
		private PriceCategory pricecategory;
		
		private MaterialGroup materialgroup;
		
		private MProcessGroup processgroup;
		
		private MaterialAccount materialaccount;
		
		/// <summary>
		/// Most flags here are held as byte rather than bool, and the setter accepts any value from
		/// 0 to 255. An unchecked cast from a wider type wraps, e.g. (byte)257 stores 1, so callers
		/// should range-check before casting.
		/// </summary>
		private byte issaleableitem;
		
		private byte isactivity;
		
		/// <summary>
		/// DateTime is a value type, so an item never given a date reads back as DateTime.MinValue,
		/// not null. Code testing for "no date" must compare against that default.
		/// </summary>
		private DateTime introduceddate;
		
		private byte itemortemplate;
		
		private string drawingnumber;
		
		private string cataloguenumber;
		
		private Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet parameterset;
		
		private byte isitemrevised;
		
		/// <summary>
		/// ItemRevisedFrom and ItemRevisedTo are stored independently. Nothing here keeps From
		/// earlier than To, and both read as DateTime.MinValue until set.
		/// </summary>
		private DateTime itemrevisedfrom;
		
		private DateTime itemrevisedto;
		
		private byte isdutyapplicable;
		
		private byte iscenvatapplicable;
		
		private DutyTable dutytable;
		
		private Evrenia.FrameworkDAL.Poco.Gcm.Gcm dutyformtype;
		
		private TaxTable taxtable;
		
		private byte istaxtypechangeable;
		
		private byte vatclaimtype;
		
		/// <summary>
		/// Starts at 0 and is set only by callers; this class never assigns it itself.
		/// </summary>
		private int id;
		
		/// <summary>
		/// String fields default to null, not to an empty string, so reading Code, Name, ShortName
		/// or Description on a fresh object and calling a string method on it throws
		/// NullReferenceException.
		/// </summary>
		private string code;
		
		private string name;
		
		private string shortname;
		
		private string description;
		
		private int codecategoryid;
		
		private byte istransactable;
		
		private byte ispurchasable;
		
		private byte isinternalorder;
		
		private byte isbuyback;
		
		private byte isvariablesizeitem;
		
		private byte isspare;
		
		private byte isbuywithoutorder;
		
		private byte bomtype;
		
		private byte ispackingsdetailsrequired;
		
		private PackSet packset;
		
		private Pack defaultpack;
		
		/// <summary>
		/// Double-typed quantity; fractional values are kept as given, and a fresh object reads 0.
		/// </summary>
		private double casecount;
		
		private byte masterplanmethod;
		
		private byte mrpplanmethod;
		
		/// <summary>
		/// Held as short, range -32768 to 32767. An unchecked cast from int wraps, e.g.
		/// (short)40000 stores -25536, so larger periods must be checked before assignment.
		/// </summary>
		private short leadtime;
		
		private short reviewperiod;
		
		private double minimumorderquantity;
		
		/// <summary>
		/// MinLevel and MaxLevel are separate doubles, and the class never compares them. A reader
		/// must not assume MinLevel &lt;= MaxLevel holds.
		/// </summary>
		private double minlevel;
		
		private double maxlevel;
		
		private double lotsize;
		
		private byte ratetype;
		
		private byte pricefortype;
		
		/// <summary>
		/// Points at another Item, so Item graphs can form cycles, e.g. A.LinkItem = B and
		/// B.LinkItem = A. Any recursive walk over these references must track visited objects to
		/// terminate.
		/// </summary>
		private Item linkitem;
		
		private double linkvariation;
		
		private string pricingreferencenumber;
		
		private byte isdiscountapplicable;
		
		/// <summary>
		/// Double with no range limit; a value such as 150 or -5 is stored unchanged.
		/// </summary>
		private double maximumdiscountpercentage;
		
		private byte isfreeapplicable;
		
		private double mrprate;
		
		private byte inspectiontype;
		
		private Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet qualityparameterset;
		
		private byte isexpirytrackingrequired;
		
		private short lifeindays;
		
		private byte isserviceapplicable;
		
		private byte iswarrantyapplicable;
		
		private short warrantyperiod;
		
		private byte isposttocustomerproduct;
		
		private byte isinstallationtrackingrequired;
		
		private byte isdefectivetobereturned;
		
		/// <summary>
		/// Held as int, unlike the byte-typed Is* flags. Copying it into one of those needs an
		/// explicit cast, which wraps above 255.
		/// </summary>
		private int isskutrackingapplicable;
		
		private SKU defaultsku;
		
		private byte isstyleapplicable;
		
		private byte iscolorapplicable;
		
		private byte issizeapplicable;
		
		private byte isprocessapplicable;
		
		private byte ismakeapplicable;
		
		private byte ispricepointapplicable;
		
		private byte isgradeapplicable;
		
		private byte isseasonapplicable;
		
		/// <summary>
		/// Height, Weight, Length, Breath and Thickness are independent doubles; nothing here
		/// computes one from the others.
		/// </summary>
		private double height;
		
		private double weight;
		
		private double length;
		
		private double breath;
		
		private double thickness;
		
		private byte isstockposting;
		
		private byte isbatchstock;
		
		private byte isuniquebatch;
		
		private byte stockvaluationtype;
		
		private byte tollerancetype;
		
		private double tollerancevalue;
		
		private Evrenia.FrameworkDAL.Poco.UOM.UOM purchaseuom;
		
		private Evrenia.FrameworkDAL.Poco.UOM.UOM stockuom;
		
		/// <summary>
		/// Reads 0 on a fresh object. Double division by it does not throw, e.g. 10 / 0.0 gives
		/// Infinity and 0 / 0.0 gives NaN, so a caller dividing by an unset factor gets a
		/// non-finite result rather than an exception.
		/// </summary>
		private double conversionfactor;
		
		private Evrenia.FrameworkDAL.Poco.UOM.UOMSet uomset;
		
		private Routing routing;
		
		private byte isexciseapplicable;
		
		/// <summary>
		/// PurchaseRate, PurchaseRateInclusive and PurchaseCostNLC are stored separately. Setting
		/// PurchaseRate to 100 leaves PurchaseRateInclusive at whatever was last assigned, which is
		/// 0 on a new object.
		/// </summary>
		private double purchaserate;
		
		private double purchaserateinclusive;
		
		private double purchasecostnlc;
		
		/// <summary>
		/// SalesRate and SalesRateInclusive follow the same rule: neither is recalculated when the
		/// other changes.
		/// </summary>
		private double salesrate;
		
		private double salesrateinclusive;
		
		/// <summary>
		/// Planner and ProcurmentIncharge share the Employee type and may reference the same
		/// instance; changes made through one are visible through the other.
		/// </summary>
		private Evrenia.PayrollDAL.Poco.Employee planner;
		
		private Evrenia.PayrollDAL.Poco.Employee procurmentincharge;
		
		private Evrenia.FrameworkDAL.Poco.Gcm.Gcm planninggroup;
		
		private byte productionnature;
		
		private byte ismakeorbuy;
		
		private byte ismanufacturable;
		
		private byte isbulkissueitem;
		
		private double shrinkagepercentage;
		
		private double componentyield;
		
		private double preprocessingleadtime;
		
		private double processingleadtime;
		
		private double postprocessingleadtime;
		
		private double leadtimelotsize;
		
		private double fixedleadtime;
		
		private double variableleadtime;
		
		private double variablequantity;
		
		private double manufacturingleadtime;
		
		private double leadtimeoffset;
		
		private double bomyieldpercentage;
		
		private byte safetystockmethod;
		
		private double safetydays;
		
		private double mrpplannedpercentage;
		
		private byte lotmethod;
		
		private byte inventorymethod;
		
		private byte lowestlevelinbom;
		
		private byte isbintrackingrequired;
		
		private DutyTariff dutytariff;
		
		/// <summary>
		/// A second self-reference alongside LinkItem and RevisedFromItem, so it can also close a
		/// cycle. RawMaterialSKU and RawMaterialQuantity are not tied to it by this class and can
		/// disagree with it.
		/// </summary>
		private Item rawmaterialitem;
		
		private SKU rawmaterialsku;
		
		private double rawmaterialquantity;
		
		private NestingPlan nestingplan;
		
		private Evrenia.AdminDAL.Poco.Currency purchasecurrency;
		
		/// <summary>
		/// The rate carries no currency of its own. It is paired with LastPurchaseCurrency only by
		/// convention, and updating one does not touch the other.
		/// </summary>
		private double lastpurchaserate;
		
		private Evrenia.AdminDAL.Poco.Currency lastpurchasecurrency;
		
		private string defaultcmsid;
		
		private byte isasset;
		
		private Evrenia.FMDAL.Poco.AssetType assettype;
		
		private byte assetlinktype;
		
		private byte assetbatchlinktype;
		
		private Evrenia.FMDAL.Poco.Asset asset;
		
		private double bomtollerancevalue;
		
		/// <summary>
		/// Null until assigned. The setter keeps the caller's list reference without copying, so
		/// later changes to that list are seen through ItemDetailArray, and vice versa.
		/// </summary>
		private IList<ItemDetail> itemdetailarray;
		
		private Evrenia.CRMDAL.Poco.CallSet callset;
		
		private IList<ItemAddon> itemaddon;
		
		/// <summary>
		/// Another Item reference. A chain of revisions can loop back on itself, e.g. A revised
		/// from B and B from A, so a walk following it needs a visited set.
		/// </summary>
		private Item revisedfromitem;
		
		private string revisionnumber;
		
		private string thumbnail;
		
		private Evrenia.FrameworkDAL.Poco.Gcm.Gcm vatcommodity;
		
		private byte gsttype;
		
		private byte itctype;
		
		private DutyTariff gsttariff;
		
		private DutyTable gsttable;
		
		private SizeSetDetail sizesetdetail;
		
		private Color color;
		
		private BOM defaultbom;
		
		private CycleClass cycleclass;
		
		/// <summary>
		/// Held as int, so fractional percentages cannot be stored; casting 12.5 to int gives 12.
		/// No 0 to 100 limit is applied.
		/// </summary>
		private int samplespercentage;
		
		private string qualityplanreferenceno;
		
		private byte reservationtype;
		
		private Evrenia.MaintenanceDAL.Poco.Activity activity;
		
		private byte isewtype;
		
		private ItemCategory ewcategory;
		
		/// <summary>
		/// EWPriceFrom and EWPriceTo are independent doubles, and this class does not check that
		/// From &lt;= To.
		/// </summary>
		private double ewpricefrom;
		
		private double ewpriceto;
		
		/// <summary>
		/// Month counts here are short values, with the same wrapping rule on unchecked casts as
		/// LeadTime.
		/// </summary>
		private short comprehensivemonths;
		
		private short noncomprehensivemonths;
		
		private Evrenia.AccountsDAL.Poco.Party ewvendor;
		
		private short maxmonths;
		
		private byte isewown;
		
		private byte isprepaid;
		
		private short noofperiods;
		
		private Evrenia.AccountsDAL.Poco.DeferalPlan deferalplan;
		
		private SizeSet sizeset;
		
		private MeasureType measuretype;
		
		private SKUSetting skusetting;

		private SupplyGroup supplygroup;

		/// <summary>
		/// Held as a byte, so it tops out at 255. In an unchecked context, incrementing 255 wraps
		/// the stored value to 0.
		/// </summary>
		private byte drawingrevisionnumber;

		private int shapeid;

		private int materialid;

		/// <summary>
		/// D1 to D5 are plain doubles with a separate display unit and display value per slot.
		/// Setting D1 does not update DisplayD1, and the reverse is also true.
		/// </summary>
		private double d1;

		private double d2;

		private double d3;

		private double d4;

		private double d5;

		/// <summary>
		/// Unit references default to null, and each slot's unit is independent of PurchaseUOM and
		/// StockUOM.
		/// </summary>
		private Evrenia.FrameworkDAL.Poco.UOM.UOM d1displayunit;

		private Evrenia.FrameworkDAL.Poco.UOM.UOM d2displayunit;

		private Evrenia.FrameworkDAL.Poco.UOM.UOM d3displayunit;

		private Evrenia.FrameworkDAL.Poco.UOM.UOM d4displayunit;

		private Evrenia.FrameworkDAL.Poco.UOM.UOM d5displayunit;

		private double displayd1;

		private double displayd2;

		private double displayd3;

		private double displayd4;

		private double displayd5;

		/// <summary>
		/// StandardLengthBase, WeightPerMeter and VolumePerMeter are stored only. No weight or
		/// volume for a length is derived from them here.
		/// </summary>
		private double standardlengthbase;

		private double weightpermeter;

		private double volumepermeter;
		
		/// <summary>
		/// Plain pass-through to the id field. The base type may declare its own members, so
		/// callers should read Id through an Item reference to get this one.
		/// </summary>
		public virtual int Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		
		public virtual string Code
		{
			get
			{
				return code;
			}
			set
			{
				code = value;
			}
		}
		
		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		
		public virtual string ShortName
		{
			get
			{
				return shortname;
			}
			set
			{
				shortname = value;
			}
		}
		
		public virtual string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}
		
		public virtual int CodeCategoryId
		{
			get
			{
				return codecategoryid;
			}
			set
			{
				codecategoryid = value;
			}
		}
		
		/// <summary>
		/// Returns the stored Gcm instance itself, not a copy. Mutating the returned object changes
		/// it for every holder of that reference.
		/// </summary>
		public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm ItemType
		{
			get
			{
				return itemtype;
			}
			set
			{
				itemtype = value;
			}
		}
		
		public virtual ItemCategory Category
		{
			get
			{
				return category;
			}
			set
			{
				category = value;
			}
		}
		
		public virtual ItemSubCategory SubCategory
		{
			get
			{
				return subcategory;
			}
			set
			{
				subcategory = value;
			}
		}
		
		public virtual ItemGroup ItemGroup
		{
			get
			{
				return itemgroup;
			}
			set
			{
				itemgroup = value;
			}
		}
		
		public virtual ItemBrand ItemBrand
		{
			get
			{
				return itembrand;
			}
			set
			{
				itembrand = value;
			}
		}
		
		public virtual Model Model
		{
			get
			{
				return model;
			}
			set
			{
				model = value;
			}
		}
		
		public virtual PriceCategory PriceCategory
		{
			get
			{
				return pricecategory;
			}
			set
			{
				pricecategory = value;
			}
		}
		
		public virtual MaterialGroup MaterialGroup
		{
			get
			{
				return materialgroup;
			}
			set
			{
				materialgroup = value;
			}
		}
		
		public virtual MProcessGroup ProcessGroup
		{
			get
			{
				return processgroup;
			}
			set
			{
				processgroup = value;
			}
		}
		
		public virtual MaterialAccount MaterialAccount
		{
			get
			{
				return materialaccount;
			}
			set
			{
				materialaccount = value;
			}
		}
		
		public virtual byte IsSaleableItem
		{
			get
			{
				return issaleableitem;
			}
			set
			{
				issaleableitem = value;
			}
		}
		
		public virtual byte IsActivity
		{
			get
			{
				return isactivity;
			}
			set
			{
				isactivity = value;
			}
		}
		
		public virtual DateTime IntroducedDate
		{
			get
			{
				return introduceddate;
			}
			set
			{
				introduceddate = value;
			}
		}
		
		public virtual byte ItemorTemplate
		{
			get
			{
				return itemortemplate;
			}
			set
			{
				itemortemplate = value;
			}
		}
		
		public virtual string DrawingNumber
		{
			get
			{
				return drawingnumber;
			}
			set
			{
				drawingnumber = value;
			}
		}
		
		public virtual string CatalogueNumber
		{
			get
			{
				return cataloguenumber;
			}
			set
			{
				cataloguenumber = value;
			}
		}
		
		public virtual Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet ParameterSet
		{
			get
			{
				return parameterset;
			}
			set
			{
				parameterset = value;
			}
		}
		
		public virtual byte IsItemRevised
		{
			get
			{
				return isitemrevised;
			}
			set
			{
				isitemrevised = value;
			}
		}
		
		/// <summary>
		/// Any DateTime is accepted, including DateTime.MinValue; no check against ItemRevisedTo is
		/// made.
		/// </summary>
		public virtual DateTime ItemRevisedFrom
		{
			get
			{
				return itemrevisedfrom;
			}
			set
			{
				itemrevisedfrom = value;
			}
		}
		
		public virtual DateTime ItemRevisedTo
		{
			get
			{
				return itemrevisedto;
			}
			set
			{
				itemrevisedto = value;
			}
		}
		
		public virtual byte IsDutyApplicable
		{
			get
			{
				return isdutyapplicable;
			}
			set
			{
				isdutyapplicable = value;
			}
		}
		
		public virtual byte IsCENVATApplicable
		{
			get
			{
				return iscenvatapplicable;
			}
			set
			{
				iscenvatapplicable = value;
			}
		}
		
		public virtual DutyTable DutyTable
		{
			get
			{
				return dutytable;
			}
			set
			{
				dutytable = value;
			}
		}
		
		public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm DutyFormType
		{
			get
			{
				return dutyformtype;
			}
			set
			{
				dutyformtype = value;
			}
		}
		
		public virtual TaxTable TaxTable
		{
			get
			{
				return taxtable;
			}
			set
			{
				taxtable = value;
			}
		}
		
		public virtual byte IsTaxTypeChangeable
		{
			get
			{
				return istaxtypechangeable;
			}
			set
			{
				istaxtypechangeable = value;
			}
		}
		
		public virtual byte VATClaimType
		{
			get
			{
				return vatclaimtype;
			}
			set
			{
				vatclaimtype = value;
			}
		}
		
		public virtual byte IsTransactable
		{
			get
			{
				return istransactable;
			}
			set
			{
				istransactable = value;
			}
		}
		
		public virtual byte IsPurchasable
		{
			get
			{
				return ispurchasable;
			}
			set
			{
				ispurchasable = value;
			}
		}
		
		public virtual byte IsInternalOrder
		{
			get
			{
				return isinternalorder;
			}
			set
			{
				isinternalorder = value;
			}
		}
		
		public virtual byte IsBuyBack
		{
			get
			{
				return isbuyback;
			}
			set
			{
				isbuyback = value;
			}
		}
		
		public virtual byte IsVariablesizeItem
		{
			get
			{
				return isvariablesizeitem;
			}
			set
			{
				isvariablesizeitem = value;
			}
		}
		
		public virtual byte IsSpare
		{
			get
			{
				return isspare;
			}
			set
			{
				isspare = value;
			}
		}
		
		public virtual byte IsBuyWithoutOrder
		{
			get
			{
				return isbuywithoutorder;
			}
			set
			{
				isbuywithoutorder = value;
			}
		}
		
		public virtual byte BOMType
		{
			get
			{
				return bomtype;
			}
			set
			{
				bomtype = value;
			}
		}
		
		public virtual byte IsPackingsDetailsRequired
		{
			get
			{
				return ispackingsdetailsrequired;
			}
			set
			{
				ispackingsdetailsrequired = value;
			}
		}
		
		public virtual PackSet PackSet
		{
			get
			{
				return packset;
			}
			set
			{
				packset = value;
			}
		}
		
		public virtual Pack DefaultPack
		{
			get
			{
				return defaultpack;
			}
			set
			{
				defaultpack = value;
			}
		}
		
		public virtual double CaseCount
		{
			get
			{
				return casecount;
			}
			set
			{
				casecount = value;
			}
		}
		
		public virtual byte MasterPlanMethod
		{
			get
			{
				return masterplanmethod;
			}
			set
			{
				masterplanmethod = value;
			}
		}
		
		public virtual byte MRPPlanMethod
		{
			get
			{
				return mrpplanmethod;
			}
			set
			{
				mrpplanmethod = value;
			}
		}
		
		public virtual short LeadTime
		{
			get
			{
				return leadtime;
			}
			set
			{
				leadtime = value;
			}
		}
		
		public virtual short ReviewPeriod
		{
			get
			{
				return reviewperiod;
			}
			set
			{
				reviewperiod = value;
			}
		}
		
		public virtual double MinimumOrderQuantity
		{
			get
			{
				return minimumorderquantity;
			}
			set
			{
				minimumorderquantity = value;
			}
		}
		
		public virtual double MinLevel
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
		
		public virtual double MaxLevel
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
		
		public virtual double LotSize
		{
			get
			{
				return lotsize;
			}
			set
			{
				lotsize = value;
			}
		}
		
		public virtual byte RateType
		{
			get
			{
				return ratetype;
			}
			set
			{
				ratetype = value;
			}
		}
		
		public virtual byte PriceForType
		{
			get
			{
				return pricefortype;
			}
			set
			{
				pricefortype = value;
			}
		}
		
		/// <summary>
		/// Nothing stops LinkItem from being set to this very instance; a self-link is stored like
		/// any other reference.
		/// </summary>
		public virtual Item LinkItem
		{
			get
			{
				return linkitem;
			}
			set
			{
				linkitem = value;
			}
		}
		
		public virtual double LinkVariation
		{
			get
			{
				return linkvariation;
			}
			set
			{
				linkvariation = value;
			}
		}
		
		public virtual string PricingReferenceNumber
		{
			get
			{
				return pricingreferencenumber;
			}
			set
			{
				pricingreferencenumber = value;
			}
		}
		
		public virtual byte IsDiscountApplicable
		{
			get
			{
				return isdiscountapplicable;
			}
			set
			{
				isdiscountapplicable = value;
			}
		}
		
		public virtual double MaximumDiscountPercentage
		{
			get
			{
				return maximumdiscountpercentage;
			}
			set
			{
				maximumdiscountpercentage = value;
			}
		}
		
		public virtual byte IsFreeApplicable
		{
			get
			{
				return isfreeapplicable;
			}
			set
			{
				isfreeapplicable = value;
			}
		}
		
		public virtual double MRPRate
		{
			get
			{
				return mrprate;
			}
			set
			{
				mrprate = value;
			}
		}
		
		public virtual byte InspectionType
		{
			get
			{
				return inspectiontype;
			}
			set
			{
				inspectiontype = value;
			}
		}
		
		public virtual Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet QualityParameterSet
		{
			get
			{
				return qualityparameterset;
			}
			set
			{
				qualityparameterset = value;
			}
		}
		
		public virtual byte IsExpirytrackingRequired
		{
			get
			{
				return isexpirytrackingrequired;
			}
			set
			{
				isexpirytrackingrequired = value;
			}
		}
		
		/// <summary>
		/// Short-typed day count, so any lifetime above 32767 days cannot be stored without
		/// wrapping.
		/// </summary>
		public virtual short LifeinDays
		{
			get
			{
				return lifeindays;
			}
			set
			{
				lifeindays = value;
			}
		}
		
		public virtual byte IsServiceApplicable
		{
			get
			{
				return isserviceapplicable;
			}
			set
			{
				isserviceapplicable = value;
			}
		}
		
		public virtual byte IsWarrantyApplicable
		{
			get
			{
				return iswarrantyapplicable;
			}
			set
			{
				iswarrantyapplicable = value;
			}
		}
		
		public virtual short WarrantyPeriod
		{
			get
			{
				return warrantyperiod;
			}
			set
			{
				warrantyperiod = value;
			}
		}
		
		public virtual byte IsPostToCustomerProduct
		{
			get
			{
				return isposttocustomerproduct;
			}
			set
			{
				isposttocustomerproduct = value;
			}
		}
		
		public virtual byte IsInstallationTrackingRequired
		{
			get
			{
				return isinstallationtrackingrequired;
			}
			set
			{
				isinstallationtrackingrequired = value;
			}
		}
		
		public virtual byte IsDefectiveToBeReturned
		{
			get
			{
				return isdefectivetobereturned;
			}
			set
			{
				isdefectivetobereturned = value;
			}
		}
		
		/// <summary>
		/// Callers comparing this against byte flags get int arithmetic, and assigning a byte to it
		/// needs no cast.
		/// </summary>
		public virtual int IsSKUTrackingapplicable
		{
			get
			{
				return isskutrackingapplicable;
			}
			set
			{
				isskutrackingapplicable = value;
			}
		}
		
		public virtual SKU DefaultSKU
		{
			get
			{
				return defaultsku;
			}
			set
			{
				defaultsku = value;
			}
		}
		
		public virtual byte IsStyleApplicable
		{
			get
			{
				return isstyleapplicable;
			}
			set
			{
				isstyleapplicable = value;
			}
		}
		
		public virtual byte IsColorApplicable
		{
			get
			{
				return iscolorapplicable;
			}
			set
			{
				iscolorapplicable = value;
			}
		}
		
		public virtual byte IsSizeApplicable
		{
			get
			{
				return issizeapplicable;
			}
			set
			{
				issizeapplicable = value;
			}
		}
		
		public virtual byte IsProcessApplicable
		{
			get
			{
				return isprocessapplicable;
			}
			set
			{
				isprocessapplicable = value;
			}
		}
		
		public virtual byte IsMakeApplicable
		{
			get
			{
				return ismakeapplicable;
			}
			set
			{
				ismakeapplicable = value;
			}
		}
		
		public virtual byte IsPricePointApplicable
		{
			get
			{
				return ispricepointapplicable;
			}
			set
			{
				ispricepointapplicable = value;
			}
		}
		
		public virtual byte IsGradeApplicable
		{
			get
			{
				return isgradeapplicable;
			}
			set
			{
				isgradeapplicable = value;
			}
		}
		
		public virtual byte IsSeasonApplicable
		{
			get
			{
				return isseasonapplicable;
			}
			set
			{
				isseasonapplicable = value;
			}
		}
		
		public virtual double Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}
		
		public virtual double Weight
		{
			get
			{
				return weight;
			}
			set
			{
				weight = value;
			}
		}
		
		public virtual double Length
		{
			get
			{
				return length;
			}
			set
			{
				length = value;
			}
		}
		
		public virtual double Breath
		{
			get
			{
				return breath;
			}
			set
			{
				breath = value;
			}
		}
		
		public virtual double Thickness
		{
			get
			{
				return thickness;
			}
			set
			{
				thickness = value;
			}
		}
		
		public virtual byte IsStockPosting
		{
			get
			{
				return isstockposting;
			}
			set
			{
				isstockposting = value;
			}
		}
		
		public virtual byte IsBatchStock
		{
			get
			{
				return isbatchstock;
			}
			set
			{
				isbatchstock = value;
			}
		}
		
		public virtual byte IsUniqueBatch
		{
			get
			{
				return isuniquebatch;
			}
			set
			{
				isuniquebatch = value;
			}
		}
		
		public virtual byte StockValuationType
		{
			get
			{
				return stockvaluationtype;
			}
			set
			{
				stockvaluationtype = value;
			}
		}
		
		public virtual byte TolleranceType
		{
			get
			{
				return tollerancetype;
			}
			set
			{
				tollerancetype = value;
			}
		}
		
		public virtual double TolleranceValue
		{
			get
			{
				return tollerancevalue;
			}
			set
			{
				tollerancevalue = value;
			}
		}
		
		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM PurchaseUOM
		{
			get
			{
				return purchaseuom;
			}
			set
			{
				purchaseuom = value;
			}
		}
		
		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM StockUOM
		{
			get
			{
				return stockuom;
			}
			set
			{
				stockuom = value;
			}
		}
		
		/// <summary>
		/// Setting this does not touch PurchaseUOM or StockUOM. The factor and both units must be
		/// kept consistent by whoever assigns them.
		/// </summary>
		public virtual double ConversionFactor
		{
			get
			{
				return conversionfactor;
			}
			set
			{
				conversionfactor = value;
			}
		}
		
		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOMSet UOMSet
		{
			get
			{
				return uomset;
			}
			set
			{
				uomset = value;
			}
		}
		
		public virtual Routing Routing
		{
			get
			{
				return routing;
			}
			set
			{
				routing = value;
			}
		}
		
		public virtual byte IsExciseApplicable
		{
			get
			{
				return isexciseapplicable;
			}
			set
			{
				isexciseapplicable = value;
			}
		}
		
		public virtual double PurchaseRate
		{
			get
			{
				return purchaserate;
			}
			set
			{
				purchaserate = value;
			}
		}
		
		public virtual double PurchaseRateInclusive
		{
			get
			{
				return purchaserateinclusive;
			}
			set
			{
				purchaserateinclusive = value;
			}
		}
		
		public virtual double PurchaseCostNLC
		{
			get
			{
				return purchasecostnlc;
			}
			set
			{
				purchasecostnlc = value;
			}
		}
		
		public virtual double SalesRate
		{
			get
			{
				return salesrate;
			}
			set
			{
				salesrate = value;
			}
		}
		
		public virtual double SalesRateInclusive
		{
			get
			{
				return salesrateinclusive;
			}
			set
			{
				salesrateinclusive = value;
			}
		}
		
		public virtual Evrenia.PayrollDAL.Poco.Employee Planner
		{
			get
			{
				return planner;
			}
			set
			{
				planner = value;
			}
		}
		
		public virtual Evrenia.PayrollDAL.Poco.Employee ProcurmentIncharge
		{
			get
			{
				return procurmentincharge;
			}
			set
			{
				procurmentincharge = value;
			}
		}
		
		public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm PlanningGroup
		{
			get
			{
				return planninggroup;
			}
			set
			{
				planninggroup = value;
			}
		}
		
		public virtual byte ProductionNature
		{
			get
			{
				return productionnature;
			}
			set
			{
				productionnature = value;
			}
		}
		
		public virtual byte IsMakeOrBuy
		{
			get
			{
				return ismakeorbuy;
			}
			set
			{
				ismakeorbuy = value;
			}
		}
		
		public virtual byte IsManufacturable
		{
			get
			{
				return ismanufacturable;
			}
			set
			{
				ismanufacturable = value;
			}
		}
		
		public virtual byte IsBulkIssueItem
		{
			get
			{
				return isbulkissueitem;
			}
			set
			{
				isbulkissueitem = value;
			}
		}
		
		public virtual double ShrinkagePercentage
		{
			get
			{
				return shrinkagepercentage;
			}
			set
			{
				shrinkagepercentage = value;
			}
		}
		
		public virtual double ComponentYield
		{
			get
			{
				return componentyield;
			}
			set
			{
				componentyield = value;
			}
		}
		
		public virtual double PreProcessingLeadTime
		{
			get
			{
				return preprocessingleadtime;
			}
			set
			{
				preprocessingleadtime = value;
			}
		}
		
		public virtual double ProcessingLeadTime
		{
			get
			{
				return processingleadtime;
			}
			set
			{
				processingleadtime = value;
			}
		}
		
		public virtual double PostProcessingLeadTime
		{
			get
			{
				return postprocessingleadtime;
			}
			set
			{
				postprocessingleadtime = value;
			}
		}
		
		public virtual double LeadTimeLotSize
		{
			get
			{
				return leadtimelotsize;
			}
			set
			{
				leadtimelotsize = value;
			}
		}
		
		public virtual double FixedLeadTime
		{
			get
			{
				return fixedleadtime;
			}
			set
			{
				fixedleadtime = value;
			}
		}
		
		public virtual double VariableLeadTime
		{
			get
			{
				return variableleadtime;
			}
			set
			{
				variableleadtime = value;
			}
		}
		
		public virtual double VariableQuantity
		{
			get
			{
				return variablequantity;
			}
			set
			{
				variablequantity = value;
			}
		}
		
		public virtual double ManufacturingLeadTime
		{
			get
			{
				return manufacturingleadtime;
			}
			set
			{
				manufacturingleadtime = value;
			}
		}
		
		public virtual double LeadTimeOffSet
		{
			get
			{
				return leadtimeoffset;
			}
			set
			{
				leadtimeoffset = value;
			}
		}
		
		public virtual double BOMYieldPercentage
		{
			get
			{
				return bomyieldpercentage;
			}
			set
			{
				bomyieldpercentage = value;
			}
		}
		
		public virtual byte SafetyStockMethod
		{
			get
			{
				return safetystockmethod;
			}
			set
			{
				safetystockmethod = value;
			}
		}
		
		public virtual double SafetyDays
		{
			get
			{
				return safetydays;
			}
			set
			{
				safetydays = value;
			}
		}
		
		public virtual double MRPPlannedPercentage
		{
			get
			{
				return mrpplannedpercentage;
			}
			set
			{
				mrpplannedpercentage = value;
			}
		}
		
		public virtual byte LotMethod
		{
			get
			{
				return lotmethod;
			}
			set
			{
				lotmethod = value;
			}
		}
		
		public virtual byte InventoryMethod
		{
			get
			{
				return inventorymethod;
			}
			set
			{
				inventorymethod = value;
			}
		}
		
		public virtual byte LowestLevelInBOM
		{
			get
			{
				return lowestlevelinbom;
			}
			set
			{
				lowestlevelinbom = value;
			}
		}
		
		public virtual byte IsBinTrackingRequired
		{
			get
			{
				return isbintrackingrequired;
			}
			set
			{
				isbintrackingrequired = value;
			}
		}
		
		public virtual DutyTariff DutyTariff
		{
			get
			{
				return dutytariff;
			}
			set
			{
				dutytariff = value;
			}
		}
		
		/// <summary>
		/// String reference that defaults to null. An empty string and null are distinct stored
		/// values.
		/// </summary>
		public virtual string DefaultCmsId
		{
			get
			{
				return defaultcmsid;
			}
			set
			{
				defaultcmsid = value;
			}
		}
		
		/// <summary>
		/// The getter returns the live list, so Add or Remove on the result changes this item's
		/// contents directly. On a fresh object it returns null, so callers must assign a list
		/// before iterating or adding.
		/// </summary>
		public virtual IList<ItemDetail> ItemDetailArray
		{
			get
			{
				return itemdetailarray;
			}
			set
			{
				itemdetailarray = value;
			}
		}
		
		public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm VatCommodity
		{
			get
			{
				return vatcommodity;
			}
			set
			{
				vatcommodity = value;
			}
		}
		
		public virtual Item RawMaterialItem
		{
			get
			{
				return rawmaterialitem;
			}
			set
			{
				rawmaterialitem = value;
			}
		}
		
		public virtual SKU RawMaterialSKU
		{
			get
			{
				return rawmaterialsku;
			}
			set
			{
				rawmaterialsku = value;
			}
		}
		
		public virtual double RawMaterialQuantity
		{
			get
			{
				return rawmaterialquantity;
			}
			set
			{
				rawmaterialquantity = value;
			}
		}
		
		public virtual NestingPlan NestingPlan
		{
			get
			{
				return nestingplan;
			}
			set
			{
				nestingplan = value;
			}
		}
		
		public virtual Evrenia.AdminDAL.Poco.Currency PurchaseCurrency
		{
			get
			{
				return purchasecurrency;
			}
			set
			{
				purchasecurrency = value;
			}
		}
		
		public virtual double LastPurchaseRate
		{
			get
			{
				return lastpurchaserate;
			}
			set
			{
				lastpurchaserate = value;
			}
		}
		
		public virtual Evrenia.AdminDAL.Poco.Currency LastPurchaseCurrency
		{
			get
			{
				return lastpurchasecurrency;
			}
			set
			{
				lastpurchasecurrency = value;
			}
		}
		
		public virtual byte IsAsset
		{
			get
			{
				return isasset;
			}
			set
			{
				isasset = value;
			}
		}
		
		public virtual Evrenia.FMDAL.Poco.AssetType AssetType
		{
			get
			{
				return assettype;
			}
			set
			{
				assettype = value;
			}
		}
		
		public virtual byte AssetLinkType
		{
			get
			{
				return assetlinktype;
			}
			set
			{
				assetlinktype = value;
			}
		}
		
		public virtual byte AssetBatchLinkType
		{
			get
			{
				return assetbatchlinktype;
			}
			set
			{
				assetbatchlinktype = value;
			}
		}
		
		public virtual Evrenia.FMDAL.Poco.Asset Asset
		{
			get
			{
				return asset;
			}
			set
			{
				asset = value;
			}
		}
		
		public virtual double BOMTolleranceValue
		{
			get
			{
				return bomtollerancevalue;
			}
			set
			{
				bomtollerancevalue = value;
			}
		}
		
		/// <summary>
		/// Same rule as ItemDetailArray: null until assigned, and the caller's list reference is
		/// kept without copying, so changes are shared.
		/// </summary>
		public virtual IList<ItemAddon> ItemAddon
		{
			get
			{
				return itemaddon;
			}
			set
			{
				itemaddon = value;
			}
		}
		
		public virtual byte GSTType
		{
			get
			{
				return gsttype;
			}
			set
			{
				gsttype = value;
			}
		}
		
		public virtual byte ITCType
		{
			get
			{
				return itctype;
			}
			set
			{
				itctype = value;
			}
		}
		
		public virtual DutyTariff GSTTariff
		{
			get
			{
				return gsttariff;
			}
			set
			{
				gsttariff = value;
			}
		}
		
		public virtual DutyTable GSTTable
		{
			get
			{
				return gsttable;
			}
			set
			{
				gsttable = value;
			}
		}
		
		public virtual SizeSetDetail SizeSetDetail
		{
			get
			{
				return sizesetdetail;
			}
			set
			{
				sizesetdetail = value;
			}
		}
		
		public virtual Color Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}
		
		public virtual Evrenia.CRMDAL.Poco.CallSet CallSet
		{
			get
			{
				return callset;
			}
			set
			{
				callset = value;
			}
		}
		
		/// <summary>
		/// The setter accepts negative values and values over 100 alike.
		/// </summary>
		public virtual int SamplesPercentage
		{
			get
			{
				return samplespercentage;
			}
			set
			{
				samplespercentage = value;
			}
		}
		
		public virtual string QualityPlanReferenceNo
		{
			get
			{
				return qualityplanreferenceno;
			}
			set
			{
				qualityplanreferenceno = value;
			}
		}
		
		public virtual BOM DefaultBOM
		{
			get
			{
				return defaultbom;
			}
			set
			{
				defaultbom = value;
			}
		}
		
		public virtual CycleClass CycleClass
		{
			get
			{
				return cycleclass;
			}
			set
			{
				cycleclass = value;
			}
		}
		
		public virtual byte ReservationType
		{
			get
			{
				return reservationtype;
			}
			set
			{
				reservationtype = value;
			}
		}
		
		public virtual Evrenia.MaintenanceDAL.Poco.Activity Activity
		{
			get
			{
				return activity;
			}
			set
			{
				activity = value;
			}
		}
		
		public virtual byte IsEWType
		{
			get
			{
				return isewtype;
			}
			set
			{
				isewtype = value;
			}
		}
		
		public virtual ItemCategory EWCategory
		{
			get
			{
				return ewcategory;
			}
			set
			{
				ewcategory = value;
			}
		}
		
		public virtual double EWPriceFrom
		{
			get
			{
				return ewpricefrom;
			}
			set
			{
				ewpricefrom = value;
			}
		}
		
		public virtual double EWPriceTo
		{
			get
			{
				return ewpriceto;
			}
			set
			{
				ewpriceto = value;
			}
		}
		
		public virtual short ComprehensiveMonths
		{
			get
			{
				return comprehensivemonths;
			}
			set
			{
				comprehensivemonths = value;
			}
		}
		
		public virtual short NonComprehensiveMonths
		{
			get
			{
				return noncomprehensivemonths;
			}
			set
			{
				noncomprehensivemonths = value;
			}
		}
		
		public virtual Evrenia.AccountsDAL.Poco.Party EWVendor
		{
			get
			{
				return ewvendor;
			}
			set
			{
				ewvendor = value;
			}
		}
		
		/// <summary>
		/// Another short month count; it is not compared with ComprehensiveMonths or
		/// NonComprehensiveMonths.
		/// </summary>
		public virtual short MaxMonths
		{
			get
			{
				return maxmonths;
			}
			set
			{
				maxmonths = value;
			}
		}
		
		public virtual byte IsEWOwn
		{
			get
			{
				return isewown;
			}
			set
			{
				isewown = value;
			}
		}
		
		public virtual byte IsPrepaid
		{
			get
			{
				return isprepaid;
			}
			set
			{
				isprepaid = value;
			}
		}
		
		/// <summary>
		/// Short period count, which can be stored as 0 or negative; nothing here rejects such
		/// values.
		/// </summary>
		public virtual short NoOfPeriods
		{
			get
			{
				return noofperiods;
			}
			set
			{
				noofperiods = value;
			}
		}
		
		public virtual Evrenia.AccountsDAL.Poco.DeferalPlan DeferalPlan
		{
			get
			{
				return deferalplan;
			}
			set
			{
				deferalplan = value;
			}
		}
		
		public virtual SizeSet SizeSet
		{
			get
			{
				return sizeset;
			}
			set
			{
				sizeset = value;
			}
		}
		
		public virtual MeasureType MeasureType
		{
			get
			{
				return measuretype;
			}
			set
			{
				measuretype = value;
			}
		}
		
		public virtual SKUSetting SKUSetting
		{
			get
			{
				return skusetting;
			}
			set
			{
				skusetting = value;
			}
		}
		
		public virtual SupplyGroup SupplyGroup
		{
			get
			{
				return supplygroup;
			}
			set
			{
				supplygroup = value;
			}
		}

		/// <summary>
		/// The setter accepts this very instance, making an item its own predecessor.
		/// </summary>
		public virtual Item RevisedFromItem
		{
			get
			{
				return revisedfromitem;
			}
			set
			{
				revisedfromitem = value;
			}
		}
		
		public virtual string RevisionNumber
		{
			get
			{
				return revisionnumber;
			}
			set
			{
				revisionnumber = value;
			}
		}

		public virtual string ThumbNail
		{
			get
			{
				return thumbnail;
			}
			set
			{
				thumbnail = value;
			}
		}

		/// <summary>
		/// Byte-typed, so only 0 to 255 revisions can be represented before wrapping.
		/// </summary>
		public virtual byte DrawingRevisionNumber
		{
			get
			{
				return drawingrevisionnumber;
			}
			set
			{
				drawingrevisionnumber = value;
			}
		}

		public virtual int ShapeId
		{
			get
			{
				return shapeid;
			}
			set
			{
				shapeid = value;
			}
		}

		public virtual int MaterialId
		{
			get
			{
				return materialid;
			}
			set
			{
				materialid = value;
			}
		}

		/// <summary>
		/// Setting D1 leaves D1DisplayUnit and DisplayD1 untouched, so the three can drift apart if
		/// only one is updated.
		/// </summary>
		public virtual double D1
		{
			get
			{
				return d1;
			}
			set
			{
				d1 = value;
			}
		}

		public virtual double D2
		{
			get
			{
				return d2;
			}
			set
			{
				d2 = value;
			}
		}

		public virtual double D3
		{
			get
			{
				return d3;
			}
			set
			{
				d3 = value;
			}
		}

		public virtual double D4
		{
			get
			{
				return d4;
			}
			set
			{
				d4 = value;
			}
		}

		public virtual double D5
		{
			get
			{
				return d5;
			}
			set
			{
				d5 = value;
			}
		}

		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM D1DisplayUnit
		{
			get
			{
				return d1displayunit;
			}
			set
			{
				d1displayunit = value;
			}
		}

		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM D2DisplayUnit
		{
			get
			{
				return d2displayunit;
			}
			set
			{
				d2displayunit = value;
			}
		}

		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM D3DisplayUnit
		{
			get
			{
				return d3displayunit;
			}
			set
			{
				d3displayunit = value;
			}
		}

		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM D4DisplayUnit
		{
			get
			{
				return d4displayunit;
			}
			set
			{
				d4displayunit = value;
			}
		}

		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM D5DisplayUnit
		{
			get
			{
				return d5displayunit;
			}
			set
			{
				d5displayunit = value;
			}
		}

		/// <summary>
		/// Stored as given; it is not computed from D1 and D1DisplayUnit.
		/// </summary>
		public virtual double DisplayD1
		{
			get
			{
				return displayd1;
			}
			set
			{
				displayd1 = value;
			}
		}

		public virtual double DisplayD2
		{
			get
			{
				return displayd2;
			}
			set
			{
				displayd2 = value;
			}
		}

		public virtual double DisplayD3
		{
			get
			{
				return displayd3;
			}
			set
			{
				displayd3 = value;
			}
		}

		public virtual double DisplayD4
		{
			get
			{
				return displayd4;
			}
			set
			{
				displayd4 = value;
			}
		}

		public virtual double DisplayD5
		{
			get
			{
				return displayd5;
			}
			set
			{
				displayd5 = value;
			}
		}

		/// <summary>
		/// Independent of Length; a reader must not assume the two match.
		/// </summary>
		public virtual double StandardLengthBase
		{
			get
			{
				return standardlengthbase;
			}
			set
			{
				standardlengthbase = value;
			}
		}

		/// <summary>
		/// Not recomputed when Weight or StandardLengthBase changes.
		/// </summary>
		public virtual double WeightPerMeter
		{
			get
			{
				return weightpermeter;
			}
			set
			{
				weightpermeter = value;
			}
		}

		/// <summary>
		/// Stored only; no volume is derived from it or the dimension fields here.
		/// </summary>
		public virtual double VolumePerMeter
		{
			get
			{
				return volumepermeter;
			}
			set
			{
				volumepermeter = value;
			}
		}
	}
	#endregion
}
