/*
 * Carries one detail line of an MM document for reporting as a flat set of state: each private
 * field backs one public property whose getter returns the field and whose setter stores the value
 * as given, with no checks, rounding or conversion. No member computes anything, and no property
 * reads or updates another, so totals, taxes, quantities and links to earlier or later documents
 * hold only what the filling code put there. Calls can come in any order. The constructor sets
 * nothing, so reference fields and collections start null, numbers start at zero and dates at
 * DateTime.MinValue; only the two excise register numbers start at -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.PayrollDAL.Poco.Reporting;
using Evrenia.AccountsDAL.Poco;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.PackingSlip;
using TalraVia.DTO.Lot;
using TalraVia.DTO.Item;
using Evrenia.AdminDAL.Poco;
using TalraVia.Poco;

namespace TalraVia.Poco.Reporting
{
	/// <summary>
	/// MMDetailReport
	/// </summary>
	public class MMDetailReport
	{
		#region Property Variables
		/// <summary>
		/// Id and DocumentId are independent ints that both default to 0; nothing here checks one
		/// against the other, so a line read back with DocumentId 0 was never given one.
		/// </summary>
		private int id;
		private int documentid;
		/// <summary>
		/// SlNo is a short, so it holds values up to 32767. An int must be cast to fit, and in an
		/// unchecked context (short)40000 wraps to -25536 without any error.
		/// </summary>
		private short slno;
		private string productdescription;
		/// <summary>
		/// Quantities here are double, while several later quantities (TotalPendingQuantity,
		/// NextAdjQuantity, FreeQuantity, CurrentStock and others) are decimal. Moving a value
		/// between the two needs an explicit cast. (decimal)2.5 gives 2.5m, but casting a double
		/// NaN or infinity to decimal throws OverflowException.
		/// </summary>
		private double transactionquantity;
		/// <summary>
		/// TransactionUOM and the other report-type references start null. Code that reads a member
		/// through them, such as TransactionUOM's own properties, must check for null first.
		/// </summary>
		private UOMReport transactionuom;
		/// <summary>
		/// ItemExcessType and the other byte-typed type codes accept only 0 to 255. Casting a
		/// larger int in an unchecked context wraps it, so (byte)256 stores 0. No code here limits
		/// which codes are valid.
		/// </summary>
		private byte itemexcesstype;
		private double itemexcesspercentage;
		/// <summary>
		/// TransactionActualQuantity and ActualQuantity are stored separately from
		/// TransactionQuantity. No setter derives one from another.
		/// </summary>
		private double transactionactualquantity;
		/// <summary>
		/// QuantityConversionType and QuantityConversion are kept as plain values. Setting
		/// TransactionQuantity to 10 and QuantityConversion to 2.5 leaves ActualQuantity at 0 until
		/// something assigns it, because no property applies the conversion.
		/// </summary>
		private byte quantityconversiontype;
		private double quantityconversion;
		private double actualquantity;
		private byte stockposttype;
		private double itempostedquantity;
		private double packquantity;
		private PackReport pack;
		/// <summary>
		/// TransactionRate, Rate, RateFC and RateGC are four unrelated doubles here. Changing one
		/// leaves the others as they were, so a maintainer who changes a rate must update each
		/// variant the report shows.
		/// </summary>
		private double transactionrate;
		private UOMReport transactionrateuom;
		/// <summary>
		/// RateConversionType and RateConversion, like the quantity conversion pair, only hold
		/// values. TransactionRate is not multiplied or divided by them anywhere in this class.
		/// </summary>
		private byte rateconversiontype;
		private double rateconversion;
		private double ratefc;
		private ItemReport item;
		private SKUReport sku;
		/// <summary>
		/// TransactionCurrency is a reference and TransactionCurrencyConversion a separate double.
		/// Nothing keeps the conversion factor consistent with the currency object assigned beside
		/// it.
		/// </summary>
		private CurrencyReport transactioncurrency;
		private double transactioncurrencyconversion;
		private double rate;
		/// <summary>
		/// Discounts appear in several unlinked forms: DiscountPercentage and DiscountAmount,
		/// DiscountAmt and DiscountPer, the string Discount, and the input/calculated pairs further
		/// down. Setting any one of them leaves all the others unchanged.
		/// </summary>
		private double discountpercentage;
		private double discountamount;
		/// <summary>
		/// The item cost and value doubles (basic cost, minus, plus, mother minus and plus, net
		/// value, realisation value, net cost, posted cost) are stored as given. ItemNetValue is
		/// not computed from ItemBasicValue, ItemPlus or ItemMinus, so for example 100, 5 and 10
		/// yield a net value of 0 unless it is set.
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
		/// <summary>
		/// KitType is a byte code and KitId an int reference number. Neither is validated against
		/// the other.
		/// </summary>
		private byte kittype;
		private int kitid;
		/// <summary>
		/// IsGeneratedLine is a byte flag, while IsFree further down is an int. Comparisons must
		/// use the matching type, and any nonzero value is only a number here, not a bool.
		/// </summary>
		private byte isgeneratedline;
		private double itemgrossweight;
		private double itembasicvalue;
		private int loadingslipid;
		private short gracedays;
		/// <summary>
		/// DateTime fields cannot be null and default to DateTime.MinValue. Code that prints or
		/// compares these dates has to treat MinValue as "not set", since no nullable type marks
		/// the absence.
		/// </summary>
		private DateTime requireddeliverydate;
		private DateTime plandeliverydate;
		private RoutingReport routing;
		/// <summary>
		/// DetailCharges holds a single ChargeReport, separate from the charge lists
		/// MMChargesDetailArray and ItemwiseOtherChargesArray. Nothing here copies between the
		/// single object and the lists.
		/// </summary>
		private ChargeReport detailcharges;
		private double goodquantity;
		private double rejectedquantity;
		private double reworkquantity;
		private double otherquantity;
		/// <summary>
		/// StockOnHand is a double, while CurrentStock and StockPositionQuantity are decimal. The
		/// three are independent fields, and comparing them needs an explicit conversion.
		/// </summary>
		private double stockonhand;
		private string binnumber;
		/// <summary>
		/// Document reference data repeats in chains named Pre, PrePre, PrePrePre and PrePrePrePre.
		/// Each chain has its own id, number, dates, modified-by values and quantities. The chains
		/// are not linked in code, so filling one level never fills another.
		/// </summary>
		private int preprepredocumentid;
		private string preprepredocumentnumber;
		private DateTime preprepredocumentdate;
		private string preprepremodifiedby;
		private DateTime preprepremodifiedon;
		private int predocumentid;
		private string predocumentnumber;
		private DateTime predocumentdate;
		private string premodifiedby;
		private DateTime premodifiedon;
		private string predocumentreferencenumber;
		private DateTime predocumentreferencedate;
		private string prepartyreferencenumber;
		private DateTime prepartyreferencedate;
		private string prepremodifiedby;
		private DateTime prepremodifiedon;
		private int prepredocumentid;
		private string prepredocumentnumber;
		private DateTime prepredocumentdate;
		private string prepredocumentreferencenumber;
		private DateTime prepredocumentreferencedate;
		private string preprepartyreferencenumber;
		private DateTime preprepartyreferencedate;
		/// <summary>
		/// AllotedDocumentDetailId is an int that defaults to 0. That default cannot be told apart
		/// from a real value of 0 without outside knowledge.
		/// </summary>
		private int alloteddocumentdetailid;
		/// <summary>
		/// The FC-suffixed value doubles sit beside the unsuffixed and GC-suffixed ones. Each is
		/// set on its own, and no property converts between them using
		/// TransactionCurrencyConversion or GCCurrencyConversion.
		/// </summary>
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
		/// <summary>
		/// PackDetailTotalGrossWeight and PackDetailTotalNetWeight are not summed from
		/// DocPackDetailDTOs. They keep whatever total was assigned, even if the list later
		/// changes.
		/// </summary>
		private double packdetailtotalgrossweight;
		private double packdetailtotalnetweight;
		/// <summary>
		/// CEXMinNumber and CEXMaxNumber are ints, while MINPackNumber and MAXPackNumber are
		/// strings. Comparing the strings uses text order, so "10" sorts before "9". Any range
		/// check on pack numbers must parse them first.
		/// </summary>
		private int cexminnumber;
		private int cexmaxnumber;
		private string minpacknumber;
		private string maxpacknumber;
		private string packlotnumber;
		/// <summary>
		/// NumberOfPacks is a long. Assigning it to an int field such as a serial number needs a
		/// cast that can wrap above int.MaxValue.
		/// </summary>
		private long numberofpacks;
		private string maxpackdimension;
		private double totaltareweight;
		private AccountReport account;
		/// <summary>
		/// DocPackDetailDTOs and NewDocPackDetailDTOs are two separate lists of the same DTO type.
		/// Both start null, and neither is built from the other.
		/// </summary>
		private List<DocPackDetailDTO> docpackdetaildto;
		private List<DocPackDetailDTO> newdocpackdetaildtos;
		/// <summary>
		/// The charge, schedule, cost-centre allocation and process collections are typed as IList,
		/// so callers may assign any IList implementation, including a fixed-size array. On an
		/// array, Add throws NotSupportedException.
		/// </summary>
		private IList<MMChargesReport> mmchargesdetails;
		private IList<MMScheduleReport> mmschedule;
		private IList<CostCenterAllocationReport> mmcostcenterallocation;
		private IList<MMDetailProcessReport> mmdetailprocess;
		private IList<MMChargesReport> itemwiseothercharges;
		/// <summary>
		/// These two are the only fields with initial values. Starting at -1 instead of 0 lets a
		/// reader tell "never assigned" apart from a real page or number 0.
		/// </summary>
		private int salesdetailexciseregisterpageno = -1;
		private int salesdetailexciseregisterlastno = -1;
		/// <summary>
		/// The quality fields mix byte codes (record type, sample count, status), double rates and
		/// a string. NumberOfSamples as a byte caps the count at 255.
		/// </summary>
		private byte qualityrecordtype;
		private byte numberofsamples;
		private byte qualitystatus;
		private double qualitydebitrate;
		private double qualitycreditrate;
		private string qualityremarks;
		private byte drcrstatus;
		private VoucherReport drcrnote;
		/// <summary>
		/// The type is written with its full namespace. That pins GateEntry to the PayrollDAL
		/// reporting type even though several other reporting namespaces are imported, so a
		/// same-named type in one of them would not make this line ambiguous.
		/// </summary>
		private Evrenia.PayrollDAL.Poco.Reporting.GateEntryReport gateentry;
		private byte isforecastconsume;
		private double forecastconsumedquantity;
		private ExciseReport exciseregister;
		private MAllocationReport allocation;
		/// <summary>
		/// ApplicableFrom, ApplicableTo and ProcessedTill are not checked for order. ApplicableTo
		/// can be earlier than ApplicableFrom, and all three read as DateTime.MinValue until set.
		/// </summary>
		private DateTime applicablefrom;
		private DateTime applicableto;
		private DateTime processedtill;
		/// <summary>
		/// BillingType, Frequency, PriceType, PrePostType, PartialPeriod and PriceFixType are byte
		/// codes with no meaning enforced here. PricePlanId is an int reference kept beside them.
		/// </summary>
		private byte billingtype;
		private byte frequency;
		private byte pricetype;
		private byte preposttype;
		private byte partialperiod;
		private int priceplanid;
		private byte pricefixtype;
		/// <summary>
		/// The consumption figures are decimal. AvgConsumption and DayAvgConsumption are not
		/// derived from TotalConsumption, so a caller must fill each of them.
		/// </summary>
		private decimal totalconsumption;
		private decimal avgconsumption;
		private decimal stockpositionquantity;
		private decimal dayavgconsumption;
		private double productcosttotalcost;
		/// <summary>
		/// Many amounts come in InputValue/CalculatedValue pairs. The two halves are separate
		/// doubles, and neither is copied into the other when set.
		/// </summary>
		private double discountpercentageinputvalue;
		private double discountpercentagecalculatedvalue;
		private double discountamountinputvalue;
		private double discountamountcalculatedvalue;
		/// <summary>
		/// AssesableValue is stored as given and not computed from the basic value or discounts.
		/// </summary>
		private double assesablevalue;
		/// <summary>
		/// Each tax kind has its own pair of input and calculated doubles, repeated for the IN,
		/// ITC, INC and TCS variants. Their sum is never formed here, so any total tax figure must
		/// come from elsewhere.
		/// </summary>
		private double cgstcalculatedvalue;
		private double cgstinputvalue;
		private double sgstcalculatedvalue;
		private double sgstinputvalue;
		private double igstcalculatedvalue;
		/// <summary>
		/// The backing field name carries a doubled letter, but it is the field that IGSTInputValue
		/// reads and writes. Renaming it must keep that pairing.
		/// </summary>
		private double igsttinputvalue;
		private double cessgstcalculatedvalue;
		/// <summary>
		/// CESSGSTTinputValue is the property that reads and writes this field.
		/// </summary>
		private double cessgsttinputvalue;
		private double cgstincalculatedvalue;
		private double cgstininputvalue;
		private double sgstincalculatedvalue;
		private double sgstininputvalue;
		private double igstincalculatedvalue;
		private double igstininputvalue;
		private double cessgstincalculatedvalue;
		private double cessgstininputvalue;
		private double cgstitccalculatedvalue;
		private double cgstitcinputvalue;
		private double sgstitccalculatedvalue;
		private double sgstitcinputvalue;
		private double igstitccalculatedvalue;
		private double igstitcinputvalue;
		private double cessgstinccalculatedvalue;
		private double cessgstincinputvalue;
		private double cgsttcscalculatedvalue;
		private double cgsttcsinputvalue;
		private double sgsttcscalculatedvalue;
		private double sgsttcsinputvalue;
		private double igsttcscalculatedvalue;
		private double igsttcsinputvalue;
		private double cessgsttcscalculatedvalue;
		private double cessgsttcsinputvalue;
		/// <summary>
		/// LotId and LotNumber, and MaxLotId and MaxLotNumber, are separate id/text pairs. Setting
		/// an id does not look up or change its number.
		/// </summary>
		private int lotid;
		private string lotnumber;
		private int maxlotid;
		private string maxlotnumber;
		private string packnumber;
		private string packdimension;
		private double tareweight;
		/// <summary>
		/// BatchNumbers is a single string and is not split or joined here. Whatever separator the
		/// filling code uses is kept as-is.
		/// </summary>
		private string batchnumbers;
		/// <summary>
		/// Cgst, Sgst and Igst are strings, apart from the double tax values above. Turning them
		/// into numbers needs parsing, which can fail on empty or non-numeric text.
		/// </summary>
		private string cgst;
		private string sgst;
		private string igst;
		private double discountamt;
		private double discountper;
		private string discount;
		/// <summary>
		/// Quantities for each earlier document level come in four doubles: allocation,
		/// transaction, transaction actual and actual. They default to 0, and no property compares
		/// them with this line's own quantities.
		/// </summary>
		private double preallocationquantity;
		private double pretransactionquantity;
		private double pretransactionactualquantity;
		private double preactualquantity;
		private double prepreallocationquantity;
		private double prepretransactionquantity;
		private double prepretransactionactualquantity;
		private double prepreactualquantity;
		private double preprepreallocationquantity;
		private double preprepretransactionquantity;
		private double preprepretransactionactualquantity;
		private double preprepreactualquantity;
		/// <summary>
		/// These PrePrePre reference fields are declared apart from the rest of their chain, but
		/// they work the same way. Each is read and written only through its own property.
		/// </summary>
		private string preprepredocumentreferencenumber;
		private DateTime preprepredocumentreferencedate;
		private string prepreprepartyreferencenumber;
		private DateTime prepreprepartyreferencedate;
		/// <summary>
		/// PreDocumentDetailSlNo and PrePreDocumentDetailSlNo are short, but
		/// PrePrePrePreDocumentDetailSlNo is int. Copying the deeper value into a shorter one needs
		/// a cast that wraps above 32767.
		/// </summary>
		private short predocumentdetailslno;
		private short prepredocumentdetailslno;
		private string itempartycode;
		private string itempartyname;
		/// <summary>
		/// ItemId, ItemCode and ItemName are kept apart from the Item reference. Setting Item
		/// leaves these three untouched, and setting them leaves Item as it was.
		/// </summary>
		private int itemid;
		private string itemcode;
		private string itemname;
		/// <summary>
		/// Model and brand each come as an int id plus code and name strings. ModelImageViewUrl is
		/// only text and is not checked.
		/// </summary>
		private int modelid;
		private string modelcode;
		private string modelname;
		private string modelimageviewurl;
		private int brandid;
		private string brandcode;
		private string brandname;
		/// <summary>
		/// The freight and packing-and-forwarding amounts follow the same input/calculated pattern
		/// as the taxes. Percentage and amount forms are held apart, and neither is derived from
		/// the other.
		/// </summary>
		private double freightpercalculatedvalue;
		private double freightperinputvalue;
		private double freightamtcalculatedvalue;
		private double freightamtinputvalue;
		private double pandfpercalculatedvalue;
		private double pandfperinputvalue;
		private double pandfamtcalculatedvalue;
		private double pandfamtinputvalue;
		private double gsttaxvalcalculatedvalue;
		private double insurancecalculatedvalue;
		private double ugstcalculatedvalue;
		private double ugstinputvalue;
		/// <summary>
		/// MrpRate and BillValueDetail are doubles, and the bill value is not calculated from rate
		/// and quantity here.
		/// </summary>
		private double mrprate;
		private double billvaluedetail;
		private byte deliverytype;
		/// <summary>
		/// The NextAdj fields hold one later adjustment with ids, number, dates and a decimal
		/// quantity. The NextNextAdj set holds a second one. Only one of each fits, so a line with
		/// more adjustments keeps whatever was assigned last.
		/// </summary>
		private int nextadjobjectheaderid;
		private int nextadjobjecttypeid;
		private int nextadjobjectid;
		private DateTime nextadjdocumentdate;
		private string nextadjdocumentnumber;
		private decimal nextadjquantity;
		private string nextadjreferencenumber;
		private DateTime nextadjreferencedate;
		private int nextnextadjobjectheaderid;
		private int nextnextadjobjecttypeid;
		private int nextnextadjobjectid;
		private DateTime nextnextadjdocumentdate;
		private string nextnextadjdocumentnumber;
		private decimal nextnextadjquantity;
		private string nextnextadjreferencenumber;
		private DateTime nextnextadjreferencedate;
		/// <summary>
		/// TotalPendingQuantity is decimal and is not computed from NextAdjQuantity,
		/// NextNextAdjQuantity or TransactionQuantity.
		/// </summary>
		private decimal totalpendingquantity;
		private string prepreprepredocumentnumber;
		private int prepreprepredocumentid;
		private DateTime prepreprepredocumentdate;
		private string prepreprepredocumentreferencenumber;
		private DateTime prepreprepredocumentreferencedate;
		private string preprepreprepartyreferencenumber;
		private DateTime preprepreprepartyreferencedate;
		private int prepreprepredocumentdetailid;
		private string prepreprepremodifiedby;
		private DateTime prepreprepremodifiedon;
		private double prepreprepreallocationquantity;
		private double prepreprepretransactionquantity;
		private double prepreprepretransactionactualquantity;
		private double prepreprepreactualquantity;
		/// <summary>
		/// This slot number is int, unlike the short slot numbers of the nearer levels.
		/// </summary>
		private int prepreprepredocumentdetailslno;
		/// <summary>
		/// CaseCount, Cases and PCS are decimal, so fractional case counts are stored unchanged. No
		/// property derives cases or pieces from the other two.
		/// </summary>
		private decimal casecount;
		private decimal cases;
		private decimal pcs;
		/// <summary>
		/// The only reader and writer of this field is the property SOLVOFENCode.
		/// </summary>
		private string hsncode;
		/// <summary>
		/// The DTO lists below all start null and are exposed as List&lt;T&gt;. The getters return
		/// the held list itself, so adding to it changes this object's contents, and assigning the
		/// same list to two lines shares it between them.
		/// </summary>
		private List<MMDocumentLotDetailDTO> mmdocumentlotdetail;
		private List<MMDocumentParameterDTO> documentparameter;
		private List<MMDocumentLotInProductionParameterDTO> lotbasedproductionparameter;
		private List<ProductionPackingParameterDTO> productionpackingparameter;
		private List<MMDocumentDetailPackSetDetailDTO> packsetdetails;
		private List<MMDocumentLotDetailWithQtyDTO> mmdocumentlotdetailwithqty;
		private List<MMDocumentItemFeatureDTO> mmdocumentitemfeature;
		/// <summary>
		/// MMDocumentItemFeatureDescription is a separate string, not built from
		/// MMDocumentItemFeatureArray.
		/// </summary>
		private string mmdocumentitemfeaturedescription;
		private string referenceemployeecode;
		private string referenceemployeename;
		/// <summary>
		/// The detail reference and inspection fields are string/DateTime pairs with no link
		/// between them. An unset date reads as DateTime.MinValue even when its number is filled.
		/// </summary>
		private string detailreferencedocumentnumber;
		private DateTime detailreferencedocumentdate;
		private string detailreferencenumber;
		private DateTime detailreferencetdate;
		private string detailpartyreferencenumber;
		private DateTime detailpartyreferencetdate;
		private string detailinspectionnumber;
		private DateTime detailinspectiondate;
		private string detailinspectionreferencenumber;
		private string detailinspectionremarks;
		/// <summary>
		/// MFGDate and ExpiryDate are not checked against each other, so an expiry date before the
		/// manufacture date is stored without complaint.
		/// </summary>
		private DateTime mfgdate;
		private DateTime expirydate;
		/// <summary>
		/// D1 to D5 are five decimals exposed as D1 to D5.
		/// </summary>
		private decimal d1;
		private decimal d2;
		private decimal d3;
		private decimal d4;
		private decimal d5;
		/// <summary>
		/// The size-set fields pair int ids with code, name, a short slot number and a string
		/// SizeValue. None is looked up from the others.
		/// </summary>
		private int sizesetdetailid;
		private int sizesetid;
		private string sizesetcode;
		private string sizesetname;
		private short sizesetdetailslno;
		private string sizevalue;
		/// <summary>
		/// FreeQuantity is decimal and is not subtracted from or added to the double quantities
		/// above.
		/// </summary>
		private decimal freequantity;
		/// <summary>
		/// BomId, BomCode and BomName are an unlinked id/code/name triple.
		/// </summary>
		private int bomid;
		private string bomcode;
		private string bomname;
		private List<MMDocumentDetailBinLedgerDTO> binledger;
		private List<MMItemPackDetailDTO> mmitempackdetailarray;
		private List<ItemDetailReportDTO> itemdetailreportarray;
		private DateTime lastpurchasedate;
		private decimal lastpurchaseqty;
		/// <summary>
		/// GCCurrencyConversion and the GC-suffixed values are held apart from the FC and
		/// unsuffixed ones. No property multiplies by the conversion factor, so each GC value must
		/// be assigned directly.
		/// </summary>
		private double gccurrencyconversion;
		private double rategc;
		private double itembasicvaluegc;
		private double itemamountplusgc;
		private double itemamountminusgc;
		private double itemotheramountplusgc;
		private double itemotheramountminusgc;
		private double itemgrossvaluegc;
		private double itemcostvaluegc;
		private double itemrealisationvaluegc;
		private double itemnetvaluegc;
		private double billvaluedetailgc;
		/// <summary>
		/// FreeForDocumentDetailId, FreeForText and IsFree are stored independently. IsFree being
		/// nonzero does not require FreeForDocumentDetailId to be set.
		/// </summary>
		private int freefordocumentdetailid;
		private string freefortext;
		private int isfree;
		/// <summary>
		/// The alias fields hold strings plus a decimal AliasQuantityPer and an int
		/// AliasItemGroupId. DrawingNumber sits beside AliasDrawingNumber, and neither is a
		/// fallback for the other.
		/// </summary>
		private string itemaliasdescription;
		private string itemaliasname;
		private string aliascataloguenumber;
		private decimal aliasquantityper;
		private int aliasitemgroupid;
		private string itemaliasgroupcode;
		private string itemaliasgroupname;
		private string aliasdrawingnumber;
		private string drawingnumber;
		/// <summary>
		/// PackingTotalNetWeight and PackingTotalGrossWeight are separate from the pack-detail
		/// totals and from ItemNetWeight and ItemGrossWeight. Nothing keeps these sums in step.
		/// </summary>
		private double packingtotalnetweight;
		private double packingtotalgrossweight;
		private List<ProductionPackingParameterDTO> mmpackingparameter;
		private decimal currentstock;
		/// <summary>
		/// CostCenter is a single reference, separate from MMCostCenterAllocationArray.
		/// </summary>
		private CostCenterReport costcenter;
		private List<MMItemReasonDetailDTO> mmitemreasondetaildtos;
		/// <summary>
		/// DistinctProcessName is a plain string and is not built from MMDetailProcessArray.
		/// </summary>
		private string distinctprocessname;
		/// <summary>
		/// MergeRate and MergeValue are decimals that sit outside the double rate and value fields.
		/// MergeValue is not rate times quantity here.
		/// </summary>
		private decimal mergerate;
		private decimal mergevalue;
		/// <summary>
		/// The vehicle-related strings are stored as given, with no format or length check.
		/// </summary>
		private string chassisnumber;
		private string enginenumber;
		private string vinnumber;
		private string modelgroup;
		private string modelvariant;
		private string seating;
		private string color;
		private string oemmodelcode;
		/// <summary>
		/// The finance party block is a set of strings (codes, names, five address lines, zip,
		/// mail, phone and GSTIN). Any of them may be null.
		/// </summary>
		private string financepartycode;
		private string financepartyname;
		private string financepartybranchcode;
		private string financepartybranchname;
		private string financepartyaddressline1;
		private string financepartyaddressline2;
		private string financepartyaddressline3;
		private string financepartyaddressline4;
		private string financepartyaddressline5;
		private string financepartyzipcode;
		private string financmail;
		private string financephone;
		private string financegstin;
		/// <summary>
		/// NextProcessId, NextProcessCode and NextProcessName are an unlinked id/code/name triple.
		/// </summary>
		private int nextprocessid;
		private string nextprocesscode;
		private string nextprocessname;
		/// <summary>
		/// StoreProductionLotDetailDTOs is typed as IList, unlike most DTO lists here, so any IList
		/// implementation may be assigned.
		/// </summary>
		private IList<StoreProductionLotDetailDTO> storeproductionlotdetaildtos;

		/// <summary>
		/// These three properties are not virtual, so derived types cannot override them, unlike
		/// the virtual properties in the next region.
		/// </summary>
		public decimal CaseCount { get { return casecount; } set { casecount = value; } }
		public decimal Cases { get { return cases; } set { cases = value; } }
		public decimal PCS { get { return pcs; } set { pcs = value; } }

		#endregion
		#region Constructors
		/// <summary>
		/// The constructor has an empty body. A new instance holds only the field defaults and the
		/// two -1 excise numbers, and callers set everything else through the properties.
		/// </summary>
		public MMDetailReport()
		{
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Virtual properties like this one can be overridden in a derived type. Non-virtual ones
		/// further down, such as PackNumber or ItemCode, cannot.
		/// </summary>
		public virtual int Id
		{
			get { return id; }
			set { id = value; }
		}
		public virtual int DocumentId
		{
			get { return documentid; }
			set { documentid = value; }
		}
		public virtual short SlNo
		{
			get { return slno; }
			set { slno = value; }
		}
		public virtual string ProductDescription
		{
			get { return productdescription; }
			set { productdescription = value; }
		}
		/// <summary>
		/// Getters and setters in this region only read and write their field. An assignment takes
		/// effect at once and raises no change notification.
		/// </summary>
		public virtual double TransactionQuantity
		{
			get { return transactionquantity; }
			set { transactionquantity = value; }
		}
		public virtual UOMReport TransactionUOM
		{
			get { return transactionuom; }
			set { transactionuom = value; }
		}
		public virtual byte ItemExcessType
		{
			get { return itemexcesstype; }
			set { itemexcesstype = value; }
		}
		public virtual double ItemExcessPercentage
		{
			get { return itemexcesspercentage; }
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
			set { quantityconversion = value; }
		}
		/// <summary>
		/// ActualQuantity keeps only what was assigned. It does not reflect StockPostType or
		/// ItemPostedQuantity.
		/// </summary>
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
		public virtual PackReport Pack
		{
			get { return pack; }
			set { pack = value; }
		}
		public virtual double TransactionRate
		{
			get { return transactionrate; }
			set { transactionrate = value; }
		}
		public virtual UOMReport TransactionRateUOM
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
		/// <summary>
		/// Item and SKU are object references. The same object may be shared by several detail
		/// lines, and changing it through one line is seen by all of them.
		/// </summary>
		public virtual ItemReport Item
		{
			get { return item; }
			set { item = value; }
		}
		public virtual SKUReport SKU
		{
			get { return sku; }
			set { sku = value; }
		}
		public virtual CurrencyReport TransactionCurrency
		{
			get { return transactioncurrency; }
			set { transactioncurrency = value; }
		}
		public virtual double TransactionCurrencyConversion
		{
			get { return transactioncurrencyconversion; }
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
		public virtual byte KitType
		{
			get { return kittype; }
			set { kittype = value; }
		}
		public virtual int KitId
		{
			get { return kitid; }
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
		/// <summary>
		/// Routing and DetailCharges return the stored references as they are, null if never set.
		/// </summary>
		public virtual RoutingReport Routing
		{
			get { return routing; }
			set { routing = value; }
		}
		public virtual ChargeReport DetailCharges
		{
			get { return detailcharges; }
			set { detailcharges = value; }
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
		public virtual double StockOnHand
		{
			get { return stockonhand; }
			set { stockonhand = value; }
		}
		public virtual string BinNumber
		{
			get { return binnumber; }
			set { binnumber = value; }
		}
		/// <summary>
		/// The PrePrePre properties expose their fields one to one. There is no array or index over
		/// the Pre levels, so code that walks the levels must name each property.
		/// </summary>
		public virtual int PrePrePreDocumentId
		{
			get { return preprepredocumentid; }
			set { preprepredocumentid = value; }
		}
		public virtual string PrePrePreDocumentNumber
		{
			get { return preprepredocumentnumber; }
			set { preprepredocumentnumber = value; }
		}
		public virtual DateTime PrePrePreDocumentDate
		{
			get { return preprepredocumentdate; }
			set { preprepredocumentdate = value; }
		}
		public virtual string PrePrePreModifiedBy
		{
			get { return preprepremodifiedby; }
			set { preprepremodifiedby = value; }
		}
		public virtual DateTime PrePrePreModifiedOn
		{
			get { return preprepremodifiedon; }
			set { preprepremodifiedon = value; }
		}
		public virtual int PreDocumentId
		{
			get { return predocumentid; }
			set { predocumentid = value; }
		}
		public virtual string PreDocumentNumber
		{
			get { return predocumentnumber; }
			set { predocumentnumber = value; }
		}
		public virtual DateTime PreDocumentDate
		{
			get { return predocumentdate; }
			set { predocumentdate = value; }
		}
		public virtual string PreModifiedBy
		{
			get { return premodifiedby; }
			set { premodifiedby = value; }
		}
		public virtual DateTime PreModifiedOn
		{
			get { return premodifiedon; }
			set { premodifiedon = value; }
		}
		public virtual string PreDocumentReferenceNumber
		{
			get { return predocumentreferencenumber; }
			set { predocumentreferencenumber = value; }
		}
		public virtual DateTime PreDocumentReferenceDate
		{
			get { return predocumentreferencedate; }
			set { predocumentreferencedate = value; }
		}
		public virtual string PrePartyReferenceNumber
		{
			get { return prepartyreferencenumber; }
			set { prepartyreferencenumber = value; }
		}
		public virtual DateTime PrePartyReferenceDate
		{
			get { return prepartyreferencedate; }
			set { prepartyreferencedate = value; }
		}
		public virtual string PrePreModifiedBy
		{
			get { return prepremodifiedby; }
			set { prepremodifiedby = value; }
		}
		public virtual DateTime PrePreModifiedOn
		{
			get { return prepremodifiedon; }
			set { prepremodifiedon = value; }
		}
		public virtual int PrePreDocumentId
		{
			get { return prepredocumentid; }
			set { prepredocumentid = value; }
		}
		public virtual string PrePreDocumentNumber
		{
			get { return prepredocumentnumber; }
			set { prepredocumentnumber = value; }
		}
		public virtual DateTime PrePreDocumentDate
		{
			get { return prepredocumentdate; }
			set { prepredocumentdate = value; }
		}
		public virtual string PrePreDocumentReferenceNumber
		{
			get { return prepredocumentreferencenumber; }
			set { prepredocumentreferencenumber = value; }
		}
		public virtual DateTime PrePreDocumentReferenceDate
		{
			get { return prepredocumentreferencedate; }
			set { prepredocumentreferencedate = value; }
		}
		public virtual string PrePrePartyReferenceNumber
		{
			get { return preprepartyreferencenumber; }
			set { preprepartyreferencenumber = value; }
		}
		public virtual DateTime PrePrePartyReferenceDate
		{
			get { return preprepartyreferencedate; }
			set { preprepartyreferencedate = value; }
		}
		/// <summary>
		/// AllotedDocumentDetailId is the only allotment value on the line, and it is not checked
		/// against any document id.
		/// </summary>
		public virtual int AllotedDocumentDetailId
		{
			get { return alloteddocumentdetailid; }
			set { alloteddocumentdetailid = value; }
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
		public virtual double PackDetailTotalGrossWeight
		{
			get { return packdetailtotalgrossweight; }
			set { packdetailtotalgrossweight = value; }
		}
		public virtual double PackDetailTotalNetWeight
		{
			get { return packdetailtotalnetweight; }
			set { packdetailtotalnetweight = value; }
		}
		/// <summary>
		/// CEXMinNumber is not checked to be at most CEXMaxNumber, and either can be negative.
		/// </summary>
		public virtual int CEXMinNumber
		{
			get { return cexminnumber; }
			set { cexminnumber = value; }
		}
		public virtual int CEXMaxNumber
		{
			get { return cexmaxnumber; }
			set { cexmaxnumber = value; }
		}
		public virtual string MINPackNumber
		{
			get { return minpacknumber; }
			set { minpacknumber = value; }
		}
		public virtual string MAXPackNumber
		{
			get { return maxpacknumber; }
			set { maxpacknumber = value; }
		}
		public virtual long NumberOfPacks
		{
			get { return numberofpacks; }
			set { numberofpacks = value; }
		}
		public virtual string PackLotNumber
		{
			get { return packlotnumber; }
			set { packlotnumber = value; }
		}
		public virtual string MAXPackDimension
		{
			get { return maxpackdimension; }
			set { maxpackdimension = value; }
		}
		public virtual double TotalTareWeight
		{
			get { return totaltareweight; }
			set { totaltareweight = value; }
		}
		public virtual AccountReport Account
		{
			get { return account; }
			set { account = value; }
		}
		public virtual double ProductCostTotalCost
		{
			get { return productcosttotalcost; }
			set { productcosttotalcost = value; }
		}
		/// <summary>
		/// DocPackDetailDTOs is virtual while NewDocPackDetailDTOs next to it is not.
		/// </summary>
		public virtual List<DocPackDetailDTO> DocPackDetailDTOs
		{
			get { return docpackdetaildto; }
			set { docpackdetaildto = value; }
		}
		/// <summary>
		/// Assigning a list here replaces the reference but does not touch DocPackDetailDTOs.
		/// </summary>
		public List<DocPackDetailDTO> NewDocPackDetailDTOs
		{
			get { return newdocpackdetaildtos; }
			set { newdocpackdetaildtos = value; }
		}
		public virtual IList<MMChargesReport> MMChargesDetailArray
		{
			get { return mmchargesdetails; }
			set { mmchargesdetails = value; }
		}
		public virtual IList<MMScheduleReport> MMScheduleArray
		{
			get { return mmschedule; }
			set { mmschedule = value; }
		}
		public virtual IList<CostCenterAllocationReport> MMCostCenterAllocationArray
		{
			get { return mmcostcenterallocation; }
			set { mmcostcenterallocation = value; }
		}
		public virtual IList<MMDetailProcessReport> MMDetailProcessArray
		{
			get { return mmdetailprocess; }
			set { mmdetailprocess = value; }
		}
		public virtual IList<MMChargesReport> ItemwiseOtherChargesArray
		{
			get { return itemwiseothercharges; }
			set { itemwiseothercharges = value; }
		}
		/// <summary>
		/// Reading -1 here means the setter was never called, or -1 was assigned on purpose. Code
		/// that prints the page number must handle that value.
		/// </summary>
		public virtual int SalesDetailExciseRegisterPageNo
		{
			get { return salesdetailexciseregisterpageno; }
			set { salesdetailexciseregisterpageno = value; }
		}
		public virtual int SalesDetailExciseRegisterLastNo
		{
			get { return salesdetailexciseregisterlastno; }
			set { salesdetailexciseregisterlastno = value; }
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
		public virtual VoucherReport DrCrNote
		{
			get { return drcrnote; }
			set { drcrnote = value; }
		}
		/// <summary>
		/// GateEntry exposes the PayrollDAL reporting type, so callers need that namespace or the
		/// full name to work with the result.
		/// </summary>
		public virtual Evrenia.PayrollDAL.Poco.Reporting.GateEntryReport GateEntry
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
		public virtual ExciseReport ExciseRegister
		{
			get { return exciseregister; }
			set { exciseregister = value; }
		}
		public virtual MAllocationReport Allocation
		{
			get { return allocation; }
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
		/// The decimal consumption properties take no double input without a cast, which keeps the
		/// values exact but makes the caller convert.
		/// </summary>
		public virtual decimal TotalConsumption
		{
			get { return totalconsumption; }
			set { totalconsumption = value; }
		}
		public virtual decimal AvgConsumption
		{
			get { return avgconsumption; }
			set { avgconsumption = value; }
		}
		public virtual decimal DayAvgConsumption
		{
			get { return dayavgconsumption; }
			set { dayavgconsumption = value; }
		}
		public virtual decimal StockPositionQuantity
		{
			get { return stockpositionquantity; }
			set { stockpositionquantity = value; }
		}
		/// <summary>
		/// PackNumber through TareWeight are non-virtual. TareWeight is a different field from
		/// ItemTareWeight and TotalTareWeight.
		/// </summary>
		public string PackNumber
		{
			get { return packnumber; }
			set { packnumber = value; }
		}
		public int LotId
		{
			get { return lotid; }
			set { lotid = value; }
		}
		public string LotNumber
		{
			get { return lotnumber; }
			set { lotnumber = value; }
		}
		public int MaxLotId
		{
			get { return maxlotid; }
			set { maxlotid = value; }
		}
		public string MaxLotNumber
		{
			get { return maxlotnumber; }
			set { maxlotnumber = value; }
		}
		public string PackDimension
		{
			get { return packdimension; }
			set { packdimension = value; }
		}
		public double TareWeight
		{
			get { return tareweight; }
			set { tareweight = value; }
		}
		public virtual double PreAllocationQuantity
		{
			get { return preallocationquantity; }
			set { preallocationquantity = value; }
		}
		public virtual double PreTransactionQuantity
		{
			get { return pretransactionquantity; }
			set { pretransactionquantity = value; }
		}
		public virtual double PreTransactionActualQuantity
		{
			get { return pretransactionactualquantity; }
			set { pretransactionactualquantity = value; }
		}
		public virtual double PreActualQuantity
		{
			get { return preactualquantity; }
			set { preactualquantity = value; }
		}
		public virtual double PrePreAllocationQuantity
		{
			get { return prepreallocationquantity; }
			set { prepreallocationquantity = value; }
		}
		public virtual double PrePreTransactionQuantity
		{
			get { return prepretransactionquantity; }
			set { prepretransactionquantity = value; }
		}
		public virtual double PrePreTransactionActualQuantity
		{
			get { return prepretransactionactualquantity; }
			set { prepretransactionactualquantity = value; }
		}
		public virtual double PrePreActualQuantity
		{
			get { return prepreactualquantity; }
			set { prepreactualquantity = value; }
		}
		public virtual double PrePrePreAllocationQuantity
		{
			get { return preprepreallocationquantity; }
			set { preprepreallocationquantity = value; }
		}
		public virtual double PrePrePreTransactionQuantity
		{
			get { return preprepretransactionquantity; }
			set { preprepretransactionquantity = value; }
		}
		public virtual double PrePrePreTransactionActualQuantity
		{
			get { return preprepretransactionactualquantity; }
			set { preprepretransactionactualquantity = value; }
		}
		public virtual double PrePrePreActualQuantity
		{
			get { return preprepreactualquantity; }
			set { preprepreactualquantity = value; }
		}
		public virtual string PrePrePreDocumentReferenceNumber
		{
			get { return preprepredocumentreferencenumber; }
			set { preprepredocumentreferencenumber = value; }
		}
		public virtual DateTime PrePrePreDocumentReferenceDate
		{
			get { return preprepredocumentreferencedate; }
			set { preprepredocumentreferencedate = value; }
		}
		public virtual string PrePrePrePartyReferenceNumber
		{
			get { return prepreprepartyreferencenumber; }
			set { prepreprepartyreferencenumber = value; }
		}
		public virtual DateTime PrePrePrePartyReferenceDate
		{
			get { return prepreprepartyreferencedate; }
			set { prepreprepartyreferencedate = value; }
		}
		public virtual short PreDocumentDetailSlNo
		{
			get { return predocumentdetailslno; }
			set { predocumentdetailslno = value; }
		}
		public virtual short PrePreDocumentDetailSlNo
		{
			get { return prepredocumentdetailslno; }
			set { prepredocumentdetailslno = value; }
		}
		public string ItemPartyCode
		{
			get { return itempartycode; }
			set { itempartycode = value; }
		}
		public string ItemPartyName
		{
			get { return itempartyname; }
			set { itempartyname = value; }
		}
		/// <summary>
		/// ItemId is virtual while ItemCode and ItemName are not, though all three just wrap their
		/// fields.
		/// </summary>
		public virtual int ItemId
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
		public virtual int ModelId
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
		public string ModelImageViewUrl
		{
			get { return modelimageviewurl; }
			set { modelimageviewurl = value; }
		}
		public virtual int BrandId
		{
			get { return brandid; }
			set { brandid = value; }
		}
		public string BrandCode
		{
			get { return brandcode; }
			set { brandcode = value; }
		}
		public string BrandName
		{
			get { return brandname; }
			set { brandname = value; }
		}
		/// <summary>
		/// The input and calculated discount properties are non-virtual and independent. Writing
		/// the input never refreshes the calculated value.
		/// </summary>
		public double DiscountPercentageInputValue
		{
			get { return discountpercentageinputvalue; }
			set { discountpercentageinputvalue = value; }
		}
		public double DiscountPercentageCalculatedValue
		{
			get { return discountpercentagecalculatedvalue; }
			set { discountpercentagecalculatedvalue = value; }
		}
		public double DiscountAmountInputValue
		{
			get { return discountamountinputvalue; }
			set { discountamountinputvalue = value; }
		}
		public double DiscountAmountCalculatedValue
		{
			get { return discountamountcalculatedvalue; }
			set { discountamountcalculatedvalue = value; }
		}
		public double AssesableValue
		{
			get { return assesablevalue; }
			set { assesablevalue = value; }
		}
		public double CGSTCalculatedValue
		{
			get { return cgstcalculatedvalue; }
			set { cgstcalculatedvalue = value; }
		}
		public double CGSTInputValue
		{
			get { return cgstinputvalue; }
			set { cgstinputvalue = value; }
		}
		public double SGSTCalculatedValue
		{
			get { return sgstcalculatedvalue; }
			set { sgstcalculatedvalue = value; }
		}
		public double SGSTInputValue
		{
			get { return sgstinputvalue; }
			set { sgstinputvalue = value; }
		}
		public double IGSTCalculatedValue
		{
			get { return igstcalculatedvalue; }
			set { igstcalculatedvalue = value; }
		}
		/// <summary>
		/// IGSTInputValue uses the igsttinputvalue field, the one with the extra letter.
		/// </summary>
		public double IGSTInputValue
		{
			get { return igsttinputvalue; }
			set { igsttinputvalue = value; }
		}
		public double CESSGSTCalculatedValue
		{
			get { return cessgstcalculatedvalue; }
			set { cessgstcalculatedvalue = value; }
		}
		/// <summary>
		/// The property name has the same extra letter as its field, and callers must use it as
		/// written.
		/// </summary>
		public double CESSGSTTinputValue
		{
			get { return cessgsttinputvalue; }
			set { cessgsttinputvalue = value; }
		}
		public double CGSTINCalculatedValue
		{
			get { return cgstincalculatedvalue; }
			set { cgstincalculatedvalue = value; }
		}
		public double CGSTINInputValue
		{
			get { return cgstininputvalue; }
			set { cgstininputvalue = value; }
		}
		public double SGSTINCalculatedValue
		{
			get { return sgstincalculatedvalue; }
			set { sgstincalculatedvalue = value; }
		}
		public double SGSTINInputValue
		{
			get { return sgstininputvalue; }
			set { sgstininputvalue = value; }
		}
		public double IGSTINCalculatedValue
		{
			get { return igstincalculatedvalue; }
			set { igstincalculatedvalue = value; }
		}
		public double IGSTINInputValue
		{
			get { return igstininputvalue; }
			set { igstininputvalue = value; }
		}
		public double CESSGSTINCalculatedValue
		{
			get { return cessgstincalculatedvalue; }
			set { cessgstincalculatedvalue = value; }
		}
		public double CESSGSTINInputValue
		{
			get { return cessgstininputvalue; }
			set { cessgstininputvalue = value; }
		}
		public double CGSTITCCalculatedValue
		{
			get { return cgstitccalculatedvalue; }
			set { cgstitccalculatedvalue = value; }
		}
		public double CGSTITCInputValue
		{
			get { return cgstitcinputvalue; }
			set { cgstitcinputvalue = value; }
		}
		public double SGSTITCCalculatedValue
		{
			get { return sgstitccalculatedvalue; }
			set { sgstitccalculatedvalue = value; }
		}
		public double SGSTITCInputValue
		{
			get { return sgstitcinputvalue; }
			set { sgstitcinputvalue = value; }
		}
		public double IGSTITCCalculatedValue
		{
			get { return igstitccalculatedvalue; }
			set { igstitccalculatedvalue = value; }
		}
		public double IGSTITCInputValue
		{
			get { return igstitcinputvalue; }
			set { igstitcinputvalue = value; }
		}
		public double CESSGSTINCCalculatedValue
		{
			get { return cessgstinccalculatedvalue; }
			set { cessgstinccalculatedvalue = value; }
		}
		public double CESSGSTINCInputValue
		{
			get { return cessgstincinputvalue; }
			set { cessgstincinputvalue = value; }
		}
		public double CGSTTCSCalculatedValue
		{
			get { return cgsttcscalculatedvalue; }
			set { cgsttcscalculatedvalue = value; }
		}
		public double CGSTTCSInputValue
		{
			get { return cgsttcsinputvalue; }
			set { cgsttcsinputvalue = value; }
		}
		public double SGSTTCSCalculatedValue
		{
			get { return sgsttcscalculatedvalue; }
			set { sgsttcscalculatedvalue = value; }
		}
		public double SGSTTCSInputValue
		{
			get { return sgsttcsinputvalue; }
			set { sgsttcsinputvalue = value; }
		}
		public double IGSTTCSCalculatedValue
		{
			get { return igsttcscalculatedvalue; }
			set { igsttcscalculatedvalue = value; }
		}
		public double IGSTTCSInputValue
		{
			get { return igsttcsinputvalue; }
			set { igsttcsinputvalue = value; }
		}
		public double CESSGSTTCSCalculatedValue
		{
			get { return cessgsttcscalculatedvalue; }
			set { cessgsttcscalculatedvalue = value; }
		}
		public double CESSGSTTCSInputValue
		{
			get { return cessgsttcsinputvalue; }
			set { cessgsttcsinputvalue = value; }
		}
		public virtual string BatchNumbers
		{
			get { return batchnumbers; }
			set { batchnumbers = value; }
		}
		/// <summary>
		/// Cgst, Sgst and Igst return strings, so numeric tax values must come from the double
		/// properties instead.
		/// </summary>
		public virtual string Cgst
		{
			get { return cgst; }
			set { cgst = value; }
		}
		public virtual string Sgst
		{
			get { return sgst; }
			set { sgst = value; }
		}
		public virtual string Igst
		{
			get { return igst; }
			set { igst = value; }
		}
		/// <summary>
		/// DiscountAmt and DiscountPer are non-virtual doubles, separate from the virtual
		/// DiscountAmount and DiscountPercentage.
		/// </summary>
		public double DiscountAmt
		{
			get { return discountamt; }
			set { discountamt = value; }
		}
		public double DiscountPer
		{
			get { return discountper; }
			set { discountper = value; }
		}
		public virtual string Discount
		{
			get { return discount; }
			set { discount = value; }
		}
		public virtual double FREIGHTPERCalculatedValue
		{
			get { return freightpercalculatedvalue; }
			set { freightpercalculatedvalue = value; }
		}
		public virtual double FREIGHTPERInputValue
		{
			get { return freightperinputvalue; }
			set { freightperinputvalue = value; }
		}
		public virtual double FREIGHTAMTCalculatedValue
		{
			get { return freightamtcalculatedvalue; }
			set { freightamtcalculatedvalue = value; }
		}
		public virtual double FREIGHTAMTInputValue
		{
			get { return freightamtinputvalue; }
			set { freightamtinputvalue = value; }
		}
		public virtual double PANDFPERCalculatedValue
		{
			get { return pandfpercalculatedvalue; }
			set { pandfpercalculatedvalue = value; }
		}
		public virtual double PANDFPERInputValue
		{
			get { return pandfperinputvalue; }
			set { pandfperinputvalue = value; }
		}
		public virtual double PANDFAMTCalculatedValue
		{
			get { return pandfamtcalculatedvalue; }
			set { pandfamtcalculatedvalue = value; }
		}
		public virtual double PANDFAMTInputValue
		{
			get { return pandfamtinputvalue; }
			set { pandfamtinputvalue = value; }
		}
		public virtual double GSTTAXVALCalculatedValue
		{
			get { return gsttaxvalcalculatedvalue; }
			set { gsttaxvalcalculatedvalue = value; }
		}
		public virtual double INSURANCECalculatedValue
		{
			get { return insurancecalculatedvalue; }
			set { insurancecalculatedvalue = value; }
		}
		public virtual double UGSTCalculatedValue
		{
			get { return ugstcalculatedvalue; }
			set { ugstcalculatedvalue = value; }
		}
		public virtual double UGSTInputValue
		{
			get { return ugstinputvalue; }
			set { ugstinputvalue = value; }
		}
		public virtual double MrpRate
		{
			get { return mrprate; }
			set { mrprate = value; }
		}
		public virtual double BillValueDetail
		{
			get { return billvaluedetail; }
			set { billvaluedetail = value; }
		}
		public virtual byte DeliveryType
		{
			get { return deliverytype; }
			set { deliverytype = value; }
		}
		/// <summary>
		/// The NextAdj properties are non-virtual. The two adjustment slots do not refer to each
		/// other, and either can be left empty.
		/// </summary>
		public int NextAdjObjectHeaderId
		{
			get { return nextadjobjectheaderid; }
			set { nextadjobjectheaderid = value; }
		}
		public int NextAdjObjectTypeId
		{
			get { return nextadjobjecttypeid; }
			set { nextadjobjecttypeid = value; }
		}
		public int NextAdjObjectId
		{
			get { return nextadjobjectid; }
			set { nextadjobjectid = value; }
		}
		public DateTime NextAdjDocumentDate
		{
			get { return nextadjdocumentdate; }
			set { nextadjdocumentdate = value; }
		}
		public string NextAdjDocumentNumber
		{
			get { return nextadjdocumentnumber; }
			set { nextadjdocumentnumber = value; }
		}
		public decimal NextAdjQuantity
		{
			get { return nextadjquantity; }
			set { nextadjquantity = value; }
		}
		public string NextAdjReferenceNumber
		{
			get { return nextadjreferencenumber; }
			set { nextadjreferencenumber = value; }
		}
		public DateTime NextAdjReferenceDate
		{
			get { return nextadjreferencedate; }
			set { nextadjreferencedate = value; }
		}
		public int NextNextAdjObjectHeaderId
		{
			get { return nextnextadjobjectheaderid; }
			set { nextnextadjobjectheaderid = value; }
		}
		public int NextNextAdjObjectTypeId
		{
			get { return nextnextadjobjecttypeid; }
			set { nextnextadjobjecttypeid = value; }
		}
		public int NextNextAdjObjectId
		{
			get { return nextnextadjobjectid; }
			set { nextnextadjobjectid = value; }
		}
		public DateTime NextNextAdjDocumentDate
		{
			get { return nextnextadjdocumentdate; }
			set { nextnextadjdocumentdate = value; }
		}
		public string NextNextAdjDocumentNumber
		{
			get { return nextnextadjdocumentnumber; }
			set { nextnextadjdocumentnumber = value; }
		}
		public decimal NextNextAdjQuantity
		{
			get { return nextnextadjquantity; }
			set { nextnextadjquantity = value; }
		}
		public string NextNextAdjReferenceNumber
		{
			get { return nextnextadjreferencenumber; }
			set { nextnextadjreferencenumber = value; }
		}
		public DateTime NextNextAdjReferenceDate
		{
			get { return nextnextadjreferencedate; }
			set { nextnextadjreferencedate = value; }
		}
		/// <summary>
		/// TotalPendingQuantity returns only the stored decimal and is never recomputed from the
		/// adjustment quantities.
		/// </summary>
		public decimal TotalPendingQuantity
		{
			get { return totalpendingquantity; }
			set { totalpendingquantity = value; }
		}
		/// <summary>
		/// This property reads and writes the hsncode field.
		/// </summary>
		public string SOLVOFENCode
		{
			get { return hsncode; }
			set { hsncode = value; }
		}
		public string PrePrePrePreDocumentNumber
		{
			get { return prepreprepredocumentnumber; }
			set { prepreprepredocumentnumber = value; }
		}
		public int PrePrePrePreDocumentId
		{
			get { return prepreprepredocumentid; }
			set { prepreprepredocumentid = value; }
		}
		public DateTime PrePrePrePreDocumentDate
		{
			get { return prepreprepredocumentdate; }
			set { prepreprepredocumentdate = value; }
		}
		public string PrePrePrePreDocumentReferenceNumber
		{
			get { return prepreprepredocumentreferencenumber; }
			set { prepreprepredocumentreferencenumber = value; }
		}
		public DateTime PrePrePrePreDocumentReferenceDate
		{
			get { return prepreprepredocumentreferencedate; }
			set { prepreprepredocumentreferencedate = value; }
		}
		public string PrePrePrePrePartyReferenceNumber
		{
			get { return preprepreprepartyreferencenumber; }
			set { preprepreprepartyreferencenumber = value; }
		}
		public DateTime PrePrePrePrePartyReferenceDate
		{
			get { return preprepreprepartyreferencedate; }
			set { preprepreprepartyreferencedate = value; }
		}
		public int PrePrePrePreDocumentDetailId
		{
			get { return prepreprepredocumentdetailid; }
			set { prepreprepredocumentdetailid = value; }
		}
		public string PrePrePrePreModifiedBy
		{
			get { return prepreprepremodifiedby; }
			set { prepreprepremodifiedby = value; }
		}
		public DateTime PrePrePrePreModifiedOn
		{
			get { return prepreprepremodifiedon; }
			set { prepreprepremodifiedon = value; }
		}
		public double PrePrePrePreAllocationQuantity
		{
			get { return prepreprepreallocationquantity; }
			set { prepreprepreallocationquantity = value; }
		}
		public double PrePrePrePreTransactionQuantity
		{
			get { return prepreprepretransactionquantity; }
			set { prepreprepretransactionquantity = value; }
		}
		public double PrePrePrePreTransactionActualQuantity
		{
			get { return prepreprepretransactionactualquantity; }
			set { prepreprepretransactionactualquantity = value; }
		}
		public double PrePrePrePreActualQuantity
		{
			get { return prepreprepreactualquantity; }
			set { prepreprepreactualquantity = value; }
		}
		/// <summary>
		/// This slot number is int, unlike PreDocumentDetailSlNo and PrePreDocumentDetailSlNo.
		/// </summary>
		public int PrePrePrePreDocumentDetailSlNo
		{
			get { return prepreprepredocumentdetailslno; }
			set { prepreprepredocumentdetailslno = value; }
		}
		/// <summary>
		/// The property is named like the DTO type it holds a list of, so inside this class the
		/// name MMDocumentLotDetailDTO can mean either the type or this property depending on
		/// context.
		/// </summary>
		public virtual List<MMDocumentLotDetailDTO> MMDocumentLotDetailDTO
		{
			get { return mmdocumentlotdetail; }
			set { mmdocumentlotdetail = value; }
		}
		public List<MMDocumentParameterDTO> DocumentParameterArray
		{
			get { return documentparameter; }
			set { documentparameter = value; }
		}
		public List <MMDocumentLotInProductionParameterDTO> DocumentLotBasedProductionParameterArray
		{
			get { return lotbasedproductionparameter; }
			set { lotbasedproductionparameter = value; }
		}

		public List <ProductionPackingParameterDTO> ProductionPackingParameterArray
		{
			get { return productionpackingparameter; }
			set { productionpackingparameter = value; }
		}
		public List <MMDocumentDetailPackSetDetailDTO> PackSetDetailsArray
		{
			get { return packsetdetails; }
			set { packsetdetails = value; }
		}
		public List<MMDocumentLotDetailWithQtyDTO> MMDocumentLotDetailWithQtyArray
		{
			get { return mmdocumentlotdetailwithqty; }
			set { mmdocumentlotdetailwithqty = value; }
		}
		public List<MMDocumentItemFeatureDTO> MMDocumentItemFeatureArray
		{
			get { return mmdocumentitemfeature; }
			set { mmdocumentitemfeature = value; }
		}
		public string MMDocumentItemFeatureDescription
		{
			get { return mmdocumentitemfeaturedescription; }
			set { mmdocumentitemfeaturedescription = value; }
		}
		public string ReferenceEmployeeCode
		{
			get { return referenceemployeecode; }
			set { referenceemployeecode = value; }
		}
		public string ReferenceEmployeeName
		{
			get { return referenceemployeename; }
			set { referenceemployeename = value; }
		}


		public string DetailReferenceDocumentNumber
		{
			get { return detailreferencedocumentnumber; }
			set { detailreferencedocumentnumber = value; }
		}
		public DateTime DetailReferenceDocumentDate
		{
			get { return detailreferencedocumentdate; }
			set { detailreferencedocumentdate = value; }
		}
		public string DetailReferenceNumber
		{
			get { return detailreferencenumber; }
			set { detailreferencenumber = value; }
		}
		/// <summary>
		/// DetailReferencetDate and DetailPartyReferencetDate keep the extra letter in their names,
		/// and callers bind to those exact names.
		/// </summary>
		public DateTime DetailReferencetDate
		{
			get { return detailreferencetdate; }
			set { detailreferencetdate = value; }
		}
		public string DetailPartyReferenceNumber
		{
			get { return detailpartyreferencenumber; }
			set { detailpartyreferencenumber = value; }
		}
		public DateTime DetailPartyReferencetDate
		{
			get { return detailpartyreferencetdate; }
			set { detailpartyreferencetdate = value; }
		}

		public string DetailInspectionNumber
		{
			get { return detailinspectionnumber; }
			set { detailinspectionnumber = value; }
		}
		public DateTime DetailInspectionDate
		{
			get { return detailinspectiondate; }
			set { detailinspectiondate = value; }
		}
		public string DetailInspectionReferenceNumber
		{
			get { return detailinspectionreferencenumber; }
			set { detailinspectionreferencenumber = value; }
		}

		public string DetailInspectionRemarks
		{
			get { return detailinspectionremarks; }
			set { detailinspectionremarks = value; }
		}
		public DateTime MFGDate
		{
			get { return mfgdate; }
			set { mfgdate = value; }
		}
		public DateTime ExpiryDate
		{
			get { return expirydate; }
			set { expirydate = value; }
		}
		/// <summary>
		/// D1 to D5 are independent decimal slots with no defined order or total.
		/// </summary>
		public decimal D1
		{
			get { return d1; }
			set { d1 = value; }
		}
		public decimal D2
		{
			get { return d2; }
			set { d2 = value; }
		}
		public decimal D3
		{
			get { return d3; }
			set { d3 = value; }
		}
		public decimal D4
		{
			get { return d4; }
			set { d4 = value; }
		}
		public decimal D5
		{
			get { return d5; }
			set { d5 = value; }
		}
		public int SizeSetDetailId
		{
			get { return sizesetdetailid; }
			set { sizesetdetailid = value; }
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
		public short SizeSetDetailSlNo
		{
			get { return sizesetdetailslno; }
			set { sizesetdetailslno = value; }
		}
		public string SizeValue
		{
			get { return sizevalue; }
			set { sizevalue = value; }
		}
		public decimal FreeQuantity
		{
			get { return freequantity; }
			set { freequantity = value; }
		}
		public int BomId
		{
			get { return bomid; }
			set { bomid = value; }
		}
		public string BomCode
		{
			get { return bomcode; }
			set { bomcode = value; }
		}
		public string BomName
		{
			get { return bomname; }
			set { bomname = value; }
		}

		/// <summary>
		/// BinLedgerArray returns the stored list or null. Callers that loop over it must test for
		/// null first, because the constructor creates no list.
		/// </summary>
		public List <MMDocumentDetailBinLedgerDTO > BinLedgerArray
		{
			get { return binledger; }
			set { binledger = value; }
		}

		public List<MMItemPackDetailDTO> MMItemPackDetailArray
		{
			get { return mmitempackdetailarray; }
			set { mmitempackdetailarray = value; }
		}
		public List<ItemDetailReportDTO> ItemDetailReportArray
		{
			get { return itemdetailreportarray; }
			set { itemdetailreportarray = value; }
		}
		public decimal LastPurchaseQty
		{
			get { return lastpurchaseqty; }
			set { lastpurchaseqty = value; }
		}
		public DateTime LastPurchaseDate
		{
			get { return lastpurchasedate; }
			set { lastpurchasedate = value; }
		}
		/// <summary>
		/// GCCurrencyConversion defaults to 0. Multiplying a value by it before it is set gives 0,
		/// and dividing by it gives infinity in double arithmetic.
		/// </summary>
		public virtual double GCCurrencyConversion
		{
			get { return gccurrencyconversion; }
			set { gccurrencyconversion = value; }
		}
		public virtual double RateGC
		{
			get { return rategc; }
			set { rategc = value; }
		}
		public virtual double ItemBasicValueGC
		{
			get { return itembasicvaluegc; }
			set { itembasicvaluegc = value; }
		}
		public virtual double ItemAmountPlusGC
		{
			get { return itemamountplusgc; }
			set { itemamountplusgc = value; }
		}
		public virtual double ItemAmountMinusGC
		{
			get { return itemamountminusgc; }
			set { itemamountminusgc = value; }
		}
		public virtual double ItemOtherAmountPlusGC
		{
			get { return itemotheramountplusgc; }
			set { itemotheramountplusgc = value; }
		}
		public virtual double ItemOtherAmountMinusGC
		{
			get { return itemotheramountminusgc; }
			set { itemotheramountminusgc = value; }
		}
		public virtual double ItemGrossValueGC
		{
			get { return itemgrossvaluegc; }
			set { itemgrossvaluegc = value; }
		}
		public virtual double ItemCostValueGC
		{
			get { return itemcostvaluegc; }
			set { itemcostvaluegc = value; }
		}
		public virtual double ItemRealisationValueGC
		{
			get { return itemrealisationvaluegc; }
			set { itemrealisationvaluegc = value; }
		}
		public virtual double ItemNetValueGC
		{
			get { return itemnetvaluegc; }
			set { itemnetvaluegc = value; }
		}
		public virtual double BillValueDetailGC
		{
			get { return billvaluedetailgc; }
			set { billvaluedetailgc = value; }
		}
		public int FreeForDocumentDetailId
		{
			get { return freefordocumentdetailid; }
			set { freefordocumentdetailid = value; }
		}
		public string FreeForText
		{
			get { return freefortext; }
			set { freefortext = value; }
		}
		/// <summary>
		/// IsFree is an int, so values other than 0 and 1 are accepted and kept.
		/// </summary>
		public int IsFree
		{
			get { return isfree; }
			set { isfree = value; }
		}
		public string ItemAliasDescription
		{
			get { return itemaliasdescription; }
			set { itemaliasdescription = value; }
		}
		public string ItemAliasName
		{
			get { return itemaliasname; }
			set { itemaliasname = value; }
		}
		public string AliasCatalogueNumber
		{
			get { return aliascataloguenumber; }
			set { aliascataloguenumber = value; }
		}
		public decimal AliasQuantityPer
		{
			get { return aliasquantityper; }
			set { aliasquantityper = value; }
		}
		public int AliasItemGroupId
		{
			get { return aliasitemgroupid; }
			set { aliasitemgroupid = value; }
		}
		public string ItemAliasGroupCode
		{
			get { return itemaliasgroupcode; }
			set { itemaliasgroupcode = value; }
		}
		public string ItemAliasGroupName
		{
			get { return itemaliasgroupname; }
			set { itemaliasgroupname = value; }
		}
		public string AliasDrawingNumber
		{
			get { return aliasdrawingnumber; }
			set { aliasdrawingnumber = value; }
		}
		public string DrawingNumber
		{
			get { return drawingnumber; }
			set { drawingnumber = value; }
		}
		public virtual double PackingTotalNetWeight
		{
			get { return packingtotalnetweight; }
			set { packingtotalnetweight = value; }
		}
		public virtual double PackingTotalGrossWeight
		{
			get { return packingtotalgrossweight; }
			set { packingtotalgrossweight = value; }
		}
		/// <summary>
		/// MMPackingParameterArray holds the same DTO type as ProductionPackingParameterArray but
		/// uses its own field. The two lists are separate.
		/// </summary>
		public List<ProductionPackingParameterDTO> MMPackingParameterArray
		{
			get { return mmpackingparameter; }
			set { mmpackingparameter = value; }
		}
		public decimal CurrentStock
		{
			get { return currentstock; }
			set { currentstock = value; }
		}
		public virtual CostCenterReport CostCenter
		{
			get { return costcenter; }
			set { costcenter = value; }
		}
		public virtual List<MMItemReasonDetailDTO> MMItemReasonDetailDTOs
		{
			get { return mmitemreasondetaildtos; }
			set { mmitemreasondetaildtos = value; }
		}
		public string DistinctProcessName
		{
			get { return distinctprocessname; }
			set { distinctprocessname = value; }
		}
		/// <summary>
		/// MergeRate and MergeValue are plain decimal stores with no link to MergeValue's rate and
		/// quantity.
		/// </summary>
		public decimal MergeRate
		{
			get { return mergerate; }
			set { mergerate = value; }
		}
		public decimal MergeValue
		{
			get { return mergevalue; }
			set { mergevalue = value; }
		}
		public string ChassisNumber
		{
			get { return chassisnumber; }
			set { chassisnumber = value; }
		}
		public string EngineNumber
		{
			get { return enginenumber; }
			set { enginenumber = value; }
		}
		public string VINNumber
		{
			get { return vinnumber; }
			set { vinnumber = value; }
		}
		public string ModelGroup
		{
			get { return modelgroup; }
			set { modelgroup = value; }
		}
		public string ModelVariant
		{
			get { return modelvariant; }
			set { modelvariant = value; }
		}
		public string Seating
		{
			get { return seating; }
			set { seating = value; }
		}
		public string Color
		{
			get { return color; }
			set { color = value; }
		}
		public string OEMModelCode
		{
			get { return oemmodelcode; }
			set { oemmodelcode = value; }
		}
		public string FinancePartyCode
		{
			get { return financepartycode; }
			set { financepartycode = value; }
		}
		public string FinancePartyName
		{
			get { return financepartyname; }
			set { financepartyname = value; }
		}
		public string FinancePartyBranchCode
		{
			get { return financepartybranchcode; }
			set { financepartybranchcode = value; }
		}
		public string FinancePartyBranchName
		{
			get { return financepartybranchname; }
			set { financepartybranchname = value; }
		}
		public string FinancePartyAddressLine1
		{
			get { return financepartyaddressline1; }
			set { financepartyaddressline1 = value; }
		}
		public string FinancePartyAddressLine2
		{
			get { return financepartyaddressline2; }
			set { financepartyaddressline2 = value; }
		}
		public string FinancePartyAddressLine3
		{
			get { return financepartyaddressline3; }
			set { financepartyaddressline3 = value; }
		}
		public string FinancePartyAddressLine4
		{
			get { return financepartyaddressline4; }
			set { financepartyaddressline4 = value; }
		}
		public string FinancePartyAddressLine5
		{
			get { return financepartyaddressline5; }
			set { financepartyaddressline5 = value; }
		}
		public string FinancePartyZipCode
		{
			get { return financepartyzipcode; }
			set { financepartyzipcode = value; }
		}
		/// <summary>
		/// FinancMail is spelled differently from the other finance property names, and callers
		/// bind to that exact name.
		/// </summary>
		public string FinancMail
		{
			get { return financmail; }
			set { financmail = value; }
		}
		public string FinancePhone
		{
			get { return financephone; }
			set { financephone = value; }
		}
		public string FinanceGSTIN
		{
			get { return financegstin; }
			set { financegstin = value; }
		}
		public int NextProcessId
		{
			get { return nextprocessid; }
			set { nextprocessid = value; }
		}
		public string NextProcessCode
		{
			get { return nextprocesscode; }
			set { nextprocesscode = value; }
		}
		public string NextProcessName
		{
			get { return nextprocessname; }
			set { nextprocessname = value; }
		}
		/// <summary>
		/// StoreProductionLotDetailDTOs is the last member. Like the other collections it stays
		/// null until assigned, and it returns its stored reference without copying.
		/// </summary>
		public IList<StoreProductionLotDetailDTO> StoreProductionLotDetailDTOs
		{
			get { return storeproductionlotdetaildtos; }
			set { storeproductionlotdetaildtos = value; }
		}

		#endregion
	}
}
