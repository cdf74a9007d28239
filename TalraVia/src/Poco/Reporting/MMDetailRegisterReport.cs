/*
 * Holds one detail line of a register report as a flat set of values, with no behaviour beyond
 * storing and returning them. Every member is a public virtual property backed by a private field:
 * each getter returns the field and each setter overwrites it, with no checks, rounding or
 * conversion. Related objects such as the item, SKU, pack, routing and currency are held as
 * references to other report classes, and three lists hold allocations, schedules and pack
 * details. Nothing is derived inside the class, so quantities, rates and amounts agree with each
 * other only if whoever fills the object sets them that way.
 */
namespace TalraVia.Poco.Reporting  {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Evrenia.AdminDAL.Poco.Reporting;
	using Evrenia.FrameworkDAL.Poco.Reporting;
	
	/// <summary>
	/// No property depends on another, so code can create an empty instance and fill its members in
	/// any order, and a subclass can override any accessor because each one is virtual.
	/// </summary>
	public class MMDetailRegisterReport {
	
		/// <summary>
		/// id and documentid are plain ints with no link between them enforced here, and an
		/// unassigned id reads as zero, the same as an assigned zero.
		/// </summary>
		private int id;
		private int documentid;
		private short slno;
		private string productdescription;
		private double transactionquantity;
		private Evrenia.FrameworkDAL.Poco.Reporting.UOMReport transactionuom;
		/// <summary>
		/// This and the other byte fields (quantityconversiontype, stockposttype,
		/// rateconversiontype, kittype, isgeneratedline) store raw codes; the class gives them no
		/// meaning or range beyond 0 to 255.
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
		private PackReport pack;
		private double transactionrate;
		private Evrenia.FrameworkDAL.Poco.Reporting.UOMReport transactionrateuom;
		private byte rateconversiontype;
		private double rateconversion;
		private double ratefc;
		private ItemReport item;
		private SKUReport sku;
		private Evrenia.AdminDAL.Poco.Reporting.CurrencyReport transactioncurrency;
		private double transactioncurrencyconversion;
		private double rate;
		private double discountpercentage;
		private double discountamount;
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
		private byte kittype;
		private int kitid;
		private byte isgeneratedline;
		private double itemgrossweight;
		private double itembasicvalue;
		private int loadingslipid;
		private short gracedays;
		private DateTime requireddeliverydate;
		private DateTime plandeliverydate;
		private RoutingReport routing;
		/// <summary>
		/// None of the three list fields is created here, so a new instance returns null from the
		/// Array properties rather than an empty list, and code that iterates them must handle
		/// null.
		/// </summary>
		private IList<CostCenterAllocationReport> mmcostcenterallocation;
		private IList<MMScheduleReport> mmschedule;
		private int predocumentid;
		private string predocumentnumber;
		private System.DateTime predocumentdate;
		private int prepredocumentid;
		private string prepredocumentnumber;
		private System.DateTime prepredocumentdate;
		private int alloteddocumentdetailid;
		private double itemgrossvalue;
		private double itemgrossvaluefc;
		private double itembasicvaluefc;
		private double itemamountplusfc;
		private double itemamountminusfc;
		private double itemotheramountplusfc;
		private double itemotheramountminusfc;
		private double itemcostvalue;
		private double itemnetweight;
		private double itemtareweight;
		private double itemcostvaluefc;
		private double itemrealisationvaluefc;
		private double itemnetvaluefc;
		private double goodquantity;
		private IList<ItemwisePackReport> packdetail;

		public virtual int Id {
			get {
				return id;
			}
			set {
				id = value;
			}
		}

		public virtual int DocumentId {
			get {
				return documentid;
			}
			set {
				documentid = value;
			}
		}

		/// <summary>
		/// short holds -32768 to 32767; an int must be cast to assign it, and in an unchecked
		/// context 32768 wraps to -32768.
		/// </summary>
		public virtual short SlNo {
			get {
				return slno;
			}
			set {
				slno = value;
			}
		}

		public virtual string ProductDescription {
			get {
				return productdescription;
			}
			set {
				productdescription = value;
			}
		}

		/// <summary>
		/// Stored as double, so a value such as 0.1 is kept only approximately and sums over many
		/// lines can drift in the last digits.
		/// </summary>
		public virtual double TransactionQuantity {
			get {
				return transactionquantity;
			}
			set {
				transactionquantity = value;
			}
		}

		public virtual Evrenia.FrameworkDAL.Poco.Reporting.UOMReport TransactionUOM {
			get {
				return transactionuom;
			}
			set {
				transactionuom = value;
			}
		}

		public virtual byte ItemExcessType {
			get {
				return itemexcesstype;
			}
			set {
				itemexcesstype = value;
			}
		}

		public virtual double ItemExcessPercentage {
			get {
				return itemexcesspercentage;
			}
			set {
				itemexcesspercentage = value;
			}
		}

		/// <summary>
		/// Not computed from TransactionQuantity, ItemExcessPercentage or QuantityConversion;
		/// whatever the caller sets is returned unchanged.
		/// </summary>
		public virtual double TransactionActualQuantity {
			get {
				return transactionactualquantity;
			}
			set {
				transactionactualquantity = value;
			}
		}

		public virtual byte QuantityConversionType {
			get {
				return quantityconversiontype;
			}
			set {
				quantityconversiontype = value;
			}
		}

		public virtual double QuantityConversion {
			get {
				return quantityconversion;
			}
			set {
				quantityconversion = value;
			}
		}

		public virtual double ActualQuantity {
			get {
				return actualquantity;
			}
			set {
				actualquantity = value;
			}
		}

		public virtual byte StockPostType {
			get {
				return stockposttype;
			}
			set {
				stockposttype = value;
			}
		}

		public virtual double ItemPostedQuantity {
			get {
				return itempostedquantity;
			}
			set {
				itempostedquantity = value;
			}
		}

		public virtual double PackQuantity {
			get {
				return packquantity;
			}
			set {
				packquantity = value;
			}
		}

		public virtual PackReport Pack {
			get {
				return pack;
			}
			set {
				pack = value;
			}
		}

		/// <summary>
		/// TransactionRate, RateConversion and Rate are separate stored values: a rate of 10 with a
		/// conversion of 2 does not make Rate 20 unless the caller sets it.
		/// </summary>
		public virtual double TransactionRate {
			get {
				return transactionrate;
			}
			set {
				transactionrate = value;
			}
		}

		public virtual Evrenia.FrameworkDAL.Poco.Reporting.UOMReport TransactionRateUOM {
			get {
				return transactionrateuom;
			}
			set {
				transactionrateuom = value;
			}
		}

		public virtual byte RateConversionType {
			get {
				return rateconversiontype;
			}
			set {
				rateconversiontype = value;
			}
		}

		public virtual double RateConversion {
			get {
				return rateconversion;
			}
			set {
				rateconversion = value;
			}
		}

		public virtual double RateFC {
			get {
				return ratefc;
			}
			set {
				ratefc = value;
			}
		}

		public virtual ItemReport Item {
			get {
				return item;
			}
			set {
				item = value;
			}
		}

		public virtual SKUReport SKU {
			get {
				return sku;
			}
			set {
				sku = value;
			}
		}

		public virtual Evrenia.AdminDAL.Poco.Reporting.CurrencyReport TransactionCurrency {
			get {
				return transactioncurrency;
			}
			set {
				transactioncurrency = value;
			}
		}

		public virtual double TransactionCurrencyConversion {
			get {
				return transactioncurrencyconversion;
			}
			set {
				transactioncurrencyconversion = value;
			}
		}

		public virtual double Rate {
			get {
				return rate;
			}
			set {
				rate = value;
			}
		}

		/// <summary>
		/// Both discount forms are stored independently; setting DiscountPercentage to 5 leaves
		/// DiscountAmount unchanged.
		/// </summary>
		public virtual double DiscountPercentage {
			get {
				return discountpercentage;
			}
			set {
				discountpercentage = value;
			}
		}

		public virtual double DiscountAmount {
			get {
				return discountamount;
			}
			set {
				discountamount = value;
			}
		}

		public virtual double ItemBasicCost {
			get {
				return itembasiccost;
			}
			set {
				itembasiccost = value;
			}
		}

		/// <summary>
		/// Plus and minus adjustments are kept as separate values rather than one signed total, and
		/// a negative value is stored as given.
		/// </summary>
		public virtual double ItemMinus {
			get {
				return itemminus;
			}
			set {
				itemminus = value;
			}
		}

		public virtual double ItemPlus {
			get {
				return itemplus;
			}
			set {
				itemplus = value;
			}
		}

		public virtual double ItemMotherMinus {
			get {
				return itemmotherminus;
			}
			set {
				itemmotherminus = value;
			}
		}

		public virtual double ItemMotherPlus {
			get {
				return itemmotherplus;
			}
			set {
				itemmotherplus = value;
			}
		}

		public virtual double ItemNetValue {
			get {
				return itemnetvalue;
			}
			set {
				itemnetvalue = value;
			}
		}

		public virtual double ItemRealisationValue {
			get {
				return itemrealisationvalue;
			}
			set {
				itemrealisationvalue = value;
			}
		}

		public virtual double ItemNetCost {
			get {
				return itemnetcost;
			}
			set {
				itemnetcost = value;
			}
		}

		public virtual double ItemPostedCost {
			get {
				return itempostedcost;
			}
			set {
				itempostedcost = value;
			}
		}

		public virtual string Remarks {
			get {
				return remarks;
			}
			set {
				remarks = value;
			}
		}

		public virtual byte KitType {
			get {
				return kittype;
			}
			set {
				kittype = value;
			}
		}

		public virtual int KitId {
			get {
				return kitid;
			}
			set {
				kitid = value;
			}
		}

		/// <summary>
		/// Held as a byte rather than a bool, so any value from 0 to 255 can be stored, and readers
		/// must decide how to treat values other than 0 and 1.
		/// </summary>
		public virtual byte IsGeneratedLine {
			get {
				return isgeneratedline;
			}
			set {
				isgeneratedline = value;
			}
		}

		public virtual double ItemGrossWeight {
			get {
				return itemgrossweight;
			}
			set {
				itemgrossweight = value;
			}
		}

		public virtual double ItemBasicValue {
			get {
				return itembasicvalue;
			}
			set {
				itembasicvalue = value;
			}
		}

		public virtual int LoadingSlipId {
			get {
				return loadingslipid;
			}
			set {
				loadingslipid = value;
			}
		}

		public virtual short GraceDays {
			get {
				return gracedays;
			}
			set {
				gracedays = value;
			}
		}

		/// <summary>
		/// DateTime is a value type, so an unset delivery date reads as DateTime.MinValue rather
		/// than null, and the setter keeps whatever Kind the value carries.
		/// </summary>
		public virtual DateTime RequiredDeliveryDate {
			get {
				return requireddeliverydate;
			}
			set {
				requireddeliverydate = value;
			}
		}

		public virtual DateTime PlanDeliveryDate {
			get {
				return plandeliverydate;
			}
			set {
				plandeliverydate = value;
			}
		}

		public virtual RoutingReport Routing {
			get {
				return routing;
			}
			set {
				routing = value;
			}
		}

		/// <summary>
		/// The setter stores the caller's list itself, not a copy, so later changes to that list
		/// show through this property.
		/// </summary>
		public virtual IList<CostCenterAllocationReport> MMCostCenterAllocationArray {
			get {
				return mmcostcenterallocation;
			}
			set {
				mmcostcenterallocation = value;
			}
		}

		public virtual IList<MMScheduleReport> MMScheduleArray {
			get {
				return mmschedule;
			}
			set {
				mmschedule = value;
			}
		}

		public virtual int PreDocumentId {
			get {
				return predocumentid;
			}
			set {
				predocumentid = value;
			}
		}

		public virtual string PreDocumentNumber {
			get {
				return predocumentnumber;
			}
			set {
				predocumentnumber = value;
			}
		}

		public virtual System.DateTime PreDocumentDate {
			get {
				return predocumentdate;
			}
			set {
				predocumentdate = value;
			}
		}

		/// <summary>
		/// The PrePre trio has the same types as the Pre trio and each field is set on its own, so
		/// PrePreDocumentNumber can hold a value while PrePreDocumentId stays 0.
		/// </summary>
		public virtual int PrePreDocumentId {
			get {
				return prepredocumentid;
			}
			set {
				prepredocumentid = value;
			}
		}

		public virtual string PrePreDocumentNumber {
			get {
				return prepredocumentnumber;
			}
			set {
				prepredocumentnumber = value;
			}
		}

		public virtual System.DateTime PrePreDocumentDate {
			get {
				return prepredocumentdate;
			}
			set {
				prepredocumentdate = value;
			}
		}

		public virtual double ItemGrossValue {
			get {
				return itemgrossvalue;
			}
			set {
				itemgrossvalue = value;
			}
		}

		/// <summary>
		/// Each FC property is stored separately from its plain counterpart, such as
		/// ItemGrossValue, and no TransactionCurrencyConversion is applied between them.
		/// </summary>
		public virtual double ItemGrossValueFC {
			get {
				return itemgrossvaluefc;
			}
			set {
				itemgrossvaluefc = value;
			}
		}

		public virtual double ItemBasicValueFC {
			get {
				return itembasicvaluefc;
			}
			set {
				itembasicvaluefc = value;
			}
		}

		public virtual double ItemAmountPlusFC {
			get {
				return itemamountplusfc;
			}
			set {
				itemamountplusfc = value;
			}
		}

		public virtual double ItemAmountMinusFC {
			get {
				return itemamountminusfc;
			}
			set {
				itemamountminusfc = value;
			}
		}

		public virtual double ItemOtherAmountPlusFC {
			get {
				return itemotheramountplusfc;
			}
			set {
				itemotheramountplusfc = value;
			}
		}

		public virtual double ItemOtherAmountMinusFC {
			get {
				return itemotheramountminusfc;
			}
			set {
				itemotheramountminusfc = value;
			}
		}

		public virtual double ItemCostValue {
			get {
				return itemcostvalue;
			}
			set {
				itemcostvalue = value;
			}
		}

		/// <summary>
		/// The three weights are independent: a gross of 12 and a tare of 2 do not give a net of 10
		/// here unless ItemNetWeight is set too.
		/// </summary>
		public virtual double ItemNetWeight {
			get {
				return itemnetweight;
			}
			set {
				itemnetweight = value;
			}
		}

		public virtual double ItemTareWeight {
			get {
				return itemtareweight;
			}
			set {
				itemtareweight = value;
			}
		}

		public virtual double ItemCostValueFC {
			get {
				return itemcostvaluefc;
			}
			set {
				itemcostvaluefc = value;
			}
		}

		public virtual double ItemRealisationValueFC {
			get {
				return itemrealisationvaluefc;
			}
			set {
				itemrealisationvaluefc = value;
			}
		}

		public virtual double ItemNetValueFC {
			get {
				return itemnetvaluefc;
			}
			set {
				itemnetvaluefc = value;
			}
		}

		/// <summary>
		/// Stored as given, with no check against TransactionQuantity or ActualQuantity.
		/// </summary>
		public virtual double GoodQuantity {
			get {
				return goodquantity;
			}
			set {
				goodquantity = value;
			}
		}

		/// <summary>
		/// The name ends in Array but the type is IList, so its length is read through Count.
		/// </summary>
		public virtual IList<ItemwisePackReport> PackDetailArray {
			get {
				return packdetail;
			}
			set {
				packdetail = value;
			}
		}

		/// <summary>
		/// Sets nothing, so until a setter runs numeric fields are zero, strings, objects and lists
		/// are null, and DateTime fields are DateTime.MinValue.
		/// </summary>
		public MMDetailRegisterReport() {
		}
	}
}
