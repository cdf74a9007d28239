/*
 * Carries one flat register row that puts a document's head-level values (numbers, parties,
 * stores, totals) side by side with one detail line's values (item, quantities, rates, line
 * amounts). The class holds data only: each property reads and writes its own private field, and
 * no setter checks, rounds or recomputes anything. Totals, currency-converted copies and their
 * parts therefore agree only if the code filling the row makes them agree. The fields start from
 * two different sets of values, which matters to any code that tests whether a value was ever
 * filled.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Derives from ReportPaginationDTO, so an instance carries whatever that base adds alongside
    /// the members below. Nothing here overrides or touches base members, and the class adds no
    /// methods beyond property accessors. A caller that needs the inherited members must set them
    /// separately; filling the properties in this class leaves the base state exactly as the base
    /// constructor left it.
    /// </summary>
    public class HeadWithDetailRegisterDTO : ReportPaginationDTO
    {
        #region Fields
        /// <summary>
        /// Fields from here to the blank line have no initializer, so they start at the language
        /// defaults. Strings are null, not empty. Numbers are 0. DateTime values are
        /// default(DateTime), which is 0001-01-01 00:00:00 with Kind Unspecified. Code that formats
        /// or concatenates these strings must allow for null; the second group further down starts
        /// its strings at "" instead.
        /// </summary>
        private string itemdescription;
        private string vehiclenumber;
        private string materialreceiptstatus;
        private string partymaterialnumber;
        /// <summary>
        /// With no initializer, this date reads 0001-01-01 until something assigns it. This differs
        /// from dates in the second group, which start at the construction time. A check such as
        /// "date == default" works for this field but will never be true for DocumentDate or
        /// ReferenceDate, which begin at UtcNow.
        /// </summary>
        private DateTime partymaterialdate;
        /// <summary>
        /// The four value fields that start here pair with the quantity fields goodQuantity,
        /// rejectedquantity, reworkquantity and otherquantity further down. Nothing links a
        /// quantity to its value. Setting RejectedQuantity to 5 leaves RejectedValue at whatever it
        /// held before, 0 if never assigned.
        /// </summary>
        private decimal goodvalue;
        private decimal rejectedvalue;
        private decimal reworkvalue;
        private decimal othervalue;
        /// <summary>
        /// The realisation rate is kept twice, once plain and once with the Fc suffix. The two are
        /// stored independently, and no conversion between them is applied inside this class.
        /// </summary>
        private decimal realisationrate;
        private decimal realisationratefc;
        private string includeremarks;
        private string billingtype;
        private string frequency;
        private string pricetype;
        private string preposttype;
        private string partialperiod;
        private string pricefixtype;
        private decimal totalcost;
        private string itemgroupcode;
        private string itemgroupname;
        private decimal billvalue;
        private decimal billvaluedetail;
        /// <summary>
        /// The CGST, SGST and IGST amounts come in two sets: the calculated values and the input
        /// values. Each of the six is a separate decimal with no relation enforced between them.
        /// The same holds for the discount pair below, an amount and a percentage. If a caller
        /// stores DiscountPercentageInputValue = 10 on a basic value of 500,
        /// DiscountAmountCalculatedValue still reads 0 until it is set to 50 by the caller.
        /// </summary>
        private decimal cgstcalculatedvalue;
        private decimal sgstcalculatedvalue;
        private decimal igstcalculatedvalue;
        private decimal cgstinputvalue;
        private decimal sgstinputvalue;
        private decimal igstinputvalue;
        private decimal discountamountcalculatedvalue;
        private decimal discountpercentageinputvalue;
        /// <summary>
        /// Four bill line strings are held as separate fields, not as an array. Adding a fifth line
        /// means a new field and property; no loop or index reaches them.
        /// </summary>
        private string billline1;
        private string billline2;
        private string billline3;
        private string billline4;
        private string phone;
        private string gstinnumber;
        private string gststatecode;
        private string statecode;
        private string statename;
        /// <summary>
        /// This field is exposed through the property SOLVOFENCode, not through a property named
        /// after the field. Any code that maps columns to this row by property name must use
        /// SOLVOFENCode to reach this value.
        /// </summary>
        private string hsncode;
        /// <summary>
        /// The free flag is held as a short, not a bool, so any short value from -32768 to 32767
        /// can be stored. Code reading it must choose its own test, such as comparing to 0, because
        /// the type does not limit it to two states.
        /// </summary>
        private short isfree;
        /// <summary>
        /// The balance-as-on amount and the free amount are plain decimals with no initializer, so
        /// both read 0 until assigned. A reported 0 can mean either an actual zero or a value that
        /// was never filled.
        /// </summary>
        private decimal freeamount;
        private decimal balanceason;
        private string remarks;
        /// <summary>
        /// Unlike quantityconversion further down, which is a decimal, this conversion quantity is
        /// a string. It is not parsed or checked, so any text can be stored. Arithmetic on it needs
        /// an explicit parse by the caller.
        /// </summary>
        private string conversionquantity;
        private string stockposttypename;
        private string allocationpartyname;
        /// <summary>
        /// The amendment serial number is an int, while the line serial number slno is a short.
        /// They have different ranges: up to 2147483647 here, but only up to 32767 for SlNo.
        /// </summary>
        private int amendmentslno;
        private string documentstatus;
        private string reasoncode;
        private string reasonname;
        /// <summary>
        /// This id has no initializer and so starts at 0. The ids in the second field group start
        /// at -1. Code that treats -1 as "no reason chosen" would read an unassigned ReasonId as
        /// the id 0 instead.
        /// </summary>
        private int reasonid;
        private string partypricecategorycode;
        private string partypricecategoryname;
        private string servicerulecode;
        private string servicerulename;
        private string headreasonname;
        private decimal saleablerate;
        private int itempartyrequired;
        /// <summary>
        /// Lead time is a short, so values above 32767 cannot be stored. Assigning a larger int
        /// requires an explicit cast, which wraps in an unchecked context.
        /// </summary>
        private short leadtime;
        private string deliveryinstructions;
        private string deliveryterms;
        private decimal advanceamount;
        private string modelcode;
        private string modelname;
        private string itembrandcode;
        private string itembrandname;
        private string itemsubcategorycode;
        private string itemsubcategoryname;
        private string gsttariffcode;
        private string gsttariffname;
        private string referencepartycode;
        private string referencepartyname;
        /// <summary>
        /// Reason data exists at two levels. The reasonid/reasoncode/reasonname trio sits near the
        /// head fields, and this itemreason set has its own remarks and remarks-name strings. They
        /// are independent fields. Setting one set leaves the other untouched.
        /// </summary>
        private int itemreasonid;
        private string itemreasoncode;
        private string itemreasonname;
        private string itemreasonremarks;
        private string itemreasonremarksname;
        private string agentcode;
        private string agentname;
        private string areacode;
        private string areaname;
        private int costcenterid;
        private string costcentercode;
        private string costcentername;
        /// <summary>
        /// These reason quantities are separate from the rejected, rework and other quantities kept
        /// with the line values. Nothing here keeps them equal or checks that they add up.
        /// </summary>
        private decimal reasonrejectedquantity;
        private decimal reasonreworkquantity;
        private decimal reasonotherquantity;
        private int contracttypeid;
        private string contracttypecode;
        private string contracttypename;
        private int referencecontracttypeid;
        private string referencecontracttypecode;
        private string referencecontracttypename;
        private string headdocumentstatus;
        private decimal basicafterdisc;
        private string allocationtypename;
        private string allocationtypecode;
        private string irnnumber;
        private string acknowledgementnumber;
        /// <summary>
        /// The acknowledgement date sits in the no-initializer group, so it reads 0001-01-01 until
        /// set. The IRN number and acknowledgement number strings next to it read null until set.
        /// </summary>
        private DateTime acknowledgementdate;
        private decimal totalgstcalculatedvalue;
        private decimal itemamount;
        private string oucode;
        private string ouname;
        private string ewvendorcode;
        private string ewvendorname;
        private string createdbyname;
        private string modifiedbyname;
        /// <summary>
        /// The payment mode is held as an int, with a separate display string modeofpaymentname.
        /// Setting one does not set the other, so a row can carry a mode number whose name is still
        /// null.
        /// </summary>
        private int modeofpayment;
        private string productdescription;
        /// <summary>
        /// The final-prefixed fields that start here mirror many of the plain line fields:
        /// discount, basic cost, plus/minus amounts, net and realisation values, weights,
        /// quantities and the FC variants. They are separate storage and all start at 0. Copying a
        /// line value into its Final counterpart, or the reverse, is up to the caller.
        /// </summary>
        private decimal finaldiscountamount;
        private decimal finalitembasiccost;
        private decimal finalitemminus;
        private decimal finalitemplus;
        private decimal finalitemotherminus;
        private decimal finalitemotherplus;
        private decimal finalitemnetvalue;
        private decimal finalitemrealisationvalue;
        private decimal finalrealisationrate;
        private decimal finalrealisationratefc;
        private decimal finalitemnetcost;
        private decimal finalitempostedcost;
        private decimal finalitemgrossweight;
        private decimal finalitembasicvalue;
        /// <summary>
        /// Unlike gracedays in the second group, which is a short, the final grace days are a
        /// decimal. Values can carry fractions here but not in GraceDays. Assigning GraceDays to
        /// FinalGraceDays widens implicitly; the reverse needs an explicit cast that throws
        /// OverflowException above 32767.
        /// </summary>
        private decimal finalgracedays;
        private decimal finalgoodquantity;
        private decimal finalrejectedquantity;
        private decimal finalreworkquantity;
        private decimal finalotherquantity;
        private decimal finalgoodvalue;
        private decimal finalrejectedvalue;
        private decimal finalreworkvalue;
        private decimal finalothervalue;
        private decimal finaldutyamount;
        private decimal finalbalancequantity;
        private decimal finalbalanceduty;
        private decimal finalitemgrossvalue;
        private decimal finalitembasicvaluefc;
        private decimal finalitemamountplusfc;
        private decimal finalitemamountminusfc;
        private decimal finalitemotheramountplusfc;
        private decimal finalitemotheramountminusfc;
        private decimal finalitemgrossvaluefc;
        private decimal finalitemcostvalue;
        private decimal finalitemnetweight;
        private decimal finalitemtareweight;
        private decimal finalitemcostvaluefc;
        private decimal finalitemrealisationvaluefc;
        private decimal finalitemnetvaluefc;
        private decimal finalbillvalue;
        private decimal finalbasicafterdisc;
        /// <summary>
        /// The process, material and charges costs and the revenue are four independent decimals.
        /// Nothing here sums the costs or compares them with revenue.
        /// </summary>
        private decimal processcost;
        private decimal materialcost;
        private decimal chargescost;
        private decimal revenue;
        private string transportercode;
        private string transportername;
        private string recoverytype;
        /// <summary>
        /// The recovery percent and recovery value are stored separately. A percent of 5 on a value
        /// base of 1000 does not make RecoveryValue 50 here. Whoever fills the row must store both.
        /// </summary>
        private decimal recoverypercent;
        private decimal recoveryvalue;
        private int reservationtype;
        private string recoverypartybranchcode;
        private string recoverypartybranchname;
        private string claimnumber;
        /// <summary>
        /// Claim, inspection and reference-document dates are in the no-initializer group and read
        /// 0001-01-01 until set. Their matching number strings read null until set.
        /// </summary>
        private DateTime claimdate;
        private string inspectionnumber;
        private DateTime inspectiondate;
        private string referencedocumentnumber;
        private DateTime referencedocumentdate;
        private string referencedocumentreferencenumber;
        private string referenceemployeecode;
        private string referenceemployeename;
        private int useddocumentid;
        private string useddocumentnumber;
        /// <summary>
        /// Fields with the gc suffix form a third currency family beside the plain and FC amounts.
        /// The head-level GC conversion factor and totals start here; the detail-level ones follow
        /// below. None of them is derived from the plain amounts inside this class.
        /// </summary>
        private decimal gccurrencyconversion;
        private decimal totalitembasicvaluegc;
        private decimal totalitemamountplusgc;
        private decimal totalitemamountminusgc;
        private decimal totalotheramountplusgc;
        private decimal totalotheramountminusgc;
        private decimal totalnetvaluegc;
        private decimal roundoffgc;
        private decimal documentvaluegc;
        private decimal totalitemgrossvaluegc;
        private decimal documentrealisationvaluegc;
        private decimal documentcostvaluegc;
        private decimal billvaluegc;
        private decimal closedquantity;
        private decimal closingvalue;
        private decimal closingvaluegc;
        private decimal netvalue;
        private decimal netvaluegc;
        /// <summary>
        /// This is the detail-line GC conversion factor, exposed as DetailGCCurrencyConversion. Its
        /// word order in the field name differs from the property name. It is separate from the
        /// head-level gccurrencyconversion above, so a line can carry a factor different from its
        /// head.
        /// </summary>
        private decimal gccurrencyconversiondetail;
        private decimal rategc;
        private decimal itembasicvaluegc;
        private decimal itemamountplusgc;
        private decimal itemamountminusgc;
        private decimal itemotheramountplusgc;
        private decimal itemotheramountminusgc;
        private decimal itemgrossvaluegc;
        private decimal itemcostvaluegc;
        private decimal itemrealisationvaluegc;
        private decimal itemnetvaluegc;
        private decimal billvaluedetailgc;
        /// <summary>
        /// The two excise register numbers are ints with default 0. No relation between them is
        /// kept.
        /// </summary>
        private int exciseregisterlastno;
        private int exciseregisterpageno;
        /// <summary>
        /// The reference numbers and dates of the preceding documents at three levels (pre, prepre,
        /// preprepre) live here with no initializer. The matching ids, dates and numbers of those
        /// documents are in the second group, and they start at -1, UtcNow and "". So a single
        /// preceding-document chain mixes null and "" strings and 0001-01-01 and construction-time
        /// dates until every part is filled.
        /// </summary>
        private string predocumentrefnumber;
        private DateTime predocumentrefdate;
        private string predocumentpartyrefnumber;
        private DateTime predocumentpartyrefdate;
        private string prepredocumentrefnumber;
        private DateTime prepredocumentrefdate;
        private string prepredocumentpartyrefnumber;
        private DateTime prepredocumentpartyrefdate;
        private string preprepredocumentrefnumber;
        private DateTime preprepredocumentrefdate;
        private string preprepredocumentpartyrefnumber;
        private DateTime preprepredocumentpartyrefdate;
        private decimal vehicleloadweight;
        /// <summary>
        /// The manufacture and expiry dates both start at 0001-01-01. An unassigned pair therefore
        /// compares equal rather than showing an expiry after manufacture.
        /// </summary>
        private DateTime mfgdate;
        private DateTime expirydate;
        /// <summary>
        /// Five decimals with no initializer, each read 0 until assigned. Each is exposed
        /// one-to-one through the property of the same letters further down.
        /// </summary>
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        /// <summary>
        /// Free quantity is separate from freeamount and isfree above. Setting any one of the three
        /// leaves the other two unchanged.
        /// </summary>
        private decimal freequantity;
        private string sizevalue;
        private string contactname;
        private string contactfirstname;
        private string contactmailid;
        /// <summary>
        /// The contact birth date defaults to 0001-01-01. All contact strings around it, including
        /// the five address lines, start at null.
        /// </summary>
        private DateTime contactdob;
        private string contactaddress;
        private string contactaddressline1;
        private string contactaddressline2;
        private string contactaddressline3;
        private string contactaddressline4;
        private string contactaddressline5;
        private string contactaddressphone;
        private string contactaddressmobile;
        private string contactaddressmail;
        private string openphone;
        private string openname;
        private string openmail;
        /// <summary>
        /// Batch numbers are held in one string, not a collection. Any joining or splitting of
        /// several batches is done by the code that fills or reads it.
        /// </summary>
        private string batchnumbers;
        private string itemcategorycode;
        private string itemcategoryname;
        private int ebnumbertype;
        private int skuprocessid;
        private string skuprocesscode;
        private string skuprocessname;
        private string fromqualitytype;
        private string toqualitytype;
        private decimal discountchargeamount;
        private decimal returnamount;
        private decimal cancelamount;
        private decimal creditpaid;
        private decimal cashbalance;
        /// <summary>
        /// Five code strings and five name strings pair up by digit, V1Code with V1Name and so on.
        /// They are separate fields, and nothing ties a code to its name.
        /// </summary>
        private string v1code;
        private string v2code;
        private string v3code;
        private string v4code;
        private string v5code;
        private string v1name;
        private string v2name;
        private string v3name;
        private string v4name;
        private string v5name;
        private decimal prequantity;
        private decimal prebalancequantity;
        private string modeofpaymentname;
        /// <summary>
        /// Another five-level code and name set, paired by digit as with the V-series above. All
        /// ten start at null.
        /// </summary>
        private string l1code;
        private string l2code;
        private string l3code;
        private string l4code;
        private string l5code;
        private string l1name;
        private string l2name;
        private string l3name;
        private string l4name;
        private string l5name;
        /// <summary>
        /// The gross value and bill amount are separate from billvalue, billvaluedetail and the GC
        /// bill values. Each is stored on its own, and nothing here keeps them in step.
        /// </summary>
        private decimal grossvalue;
        private decimal billamount;
        private string partyshortname;
        private string itempartycode;
        private string itempartyname;
        /// <summary>
        /// The alias catalogue number, description and drawing number sit beside the item's own
        /// drawingnumber. Setting one does not fill the other.
        /// </summary>
        private string aliascataloguenumber;
        private string aliasitemdescription;
        private string aliasdrawingnumber;
        private string itemaliasgroupcode;
        private string itemaliasgroupname;
        private string drawingnumber;

        /// <summary>
        /// Fields from here to the end of the region have explicit initializers. Ids start at -1,
        /// strings at "", decimals and shorts at 0, and dates at DateTime.UtcNow. Initializers run
        /// each time an instance is created, before the constructor body. Every instance therefore
        /// gets fresh values, and the dates reflect that instance's construction time.
        /// </summary>
        private int documentid = -1;
        /// <summary>
        /// The document date starts at the UTC time of construction with Kind Utc, not at a local
        /// date. An instance built at 23:30 local time in a zone ahead of UTC can show the previous
        /// calendar day. Each UtcNow here is a separate call, so two date fields in one instance
        /// can differ by a few ticks.
        /// </summary>
        private DateTime documentdate = DateTime.UtcNow;
        private string documentnumber = "";
        private DateTime referencedate = DateTime.UtcNow;
        private string referencenumber = "";
        private int partyid = -1;
        private string accountcode = "";
        private string accountname = "";
        private int partybranchid = -1;
        private string partybranchcode = "";
        private string partybranchname = "";
        private int storeid = -1;
        private string storecode = "";
        private string storename = "";
        private int fromstoreid = -1;
        private string fromstorecode = "";
        private string fromstorename = "";
        private int tostoreid = -1;
        private string tostorecode = "";
        private string tostorename = "";
        private int departmentid = -1;
        private string departmentcode = "";
        private string departmentname = "";
        private int allocationid = -1;
        /// <summary>
        /// The allocation name and the description start at "". Unlike most strings in the first
        /// group, they never read null unless a caller assigns null.
        /// </summary>
        private string allocationname = "";
        private string description = "";
        /// <summary>
        /// The head totals start at 0 explicitly, which is the same value a decimal would have
        /// without an initializer. As elsewhere, TotalNetValue is not computed from the basic, plus
        /// and minus totals. For example, setting TotalItemBasicValue = 100 and TotalItemAmountPlus
        /// = 18 leaves TotalNetValue at 0 until it is set.
        /// </summary>
        private decimal totalquantity = 0;
        private decimal totalpacks = 0;
        private decimal totalitembasicvalue = 0;
        private decimal totalitemamountplus = 0;
        private decimal totalitemamountminus = 0;
        private decimal totalotheramountplus = 0;
        private decimal totalotheramountminus = 0;
        private decimal totalnetvalue = 0;
        private decimal roundoff = 0;
        private decimal documentvalue = 0;
        private int currencyid = -1;
        private string currencycode = "";
        private string currencyname = "";
        /// <summary>
        /// The currency conversion factor starts at 0, not 1. Any caller that divides a plain
        /// amount by it before it is set hits a DivideByZeroException for decimal. Multiplying by
        /// it gives 0.
        /// </summary>
        private decimal currencyconversion = 0;
        private decimal totalitembasicvaluefc = 0;
        private decimal totalitemamountplusfc = 0;
        private decimal totalitemamountminusfc = 0;
        private decimal totalotheramountplusfc = 0;
        private decimal totalotheramountminusfc = 0;
        private decimal totalnetvaluefc = 0;
        private decimal roundofffc = 0;
        private decimal documentvaluefc = 0;
        private decimal totalgrossweight = 0;
        private decimal totaltareweight = 0;
        private decimal totalnetweight = 0;
        /// <summary>
        /// The copy counters are shorts starting at 0. They hold up to 32767, and nothing here
        /// stops NoOfCopyTaken from exceeding NoOfOriginalCopy.
        /// </summary>
        private short nooforiginalcopy = 0;
        private short noofcopytaken = 0;
        private int taxtransactiontypeid = -1;
        private string taxtransactiontypecode = "";
        private string taxtransactiontypename = "";
        private int dutytransactiontypeid = -1;
        private string dutytransactiontypecode = "";
        private string dutytransactiontypename = "";
        private DateTime lrdate = DateTime.UtcNow;
        private string lrnumber = "";
        private int inchargeid = -1;
        private string inchargecode = "";
        private string inchargename = "";
        /// <summary>
        /// The line serial number is a short, so a line number beyond 32767 does not fit. The
        /// head's amendment number uses int.
        /// </summary>
        private short slno = 0;
        private int itemid = -1;
        private string itemcode = "";
        private string itemname = "";
        private int materialaccountid = -1;
        private string materialaccountcode = "";
        private string materialaccountname = "";
        private int detailaccountid = -1;
        private string detailaccountcode = "";
        private string detailaccountname = "";
        private int skuid = -1;
        private string skucode = "";
        private string skuname = "";
        /// <summary>
        /// The transaction quantity and its actual quantity are kept with a separate
        /// quantityconversion factor. Nothing multiplies them here. For example, a
        /// TransactionQuantity of 2 with a QuantityConversion of 12 does not set ActualQuantity to
        /// 24 unless the caller does so.
        /// </summary>
        private decimal transactionquantity = 0;
        private int transactionuomid = -1;
        private string transactionuom = "";
        private decimal transactionactualquantity = 0;
        private decimal quantityconversion = 0;
        private decimal actualquantity = 0;
        /// <summary>
        /// The stock post type starts at -1, like the ids, and is an int. Its display name
        /// stockposttypename is in the first group and starts at null.
        /// </summary>
        private int stockposttype = -1;
        private decimal itempostedquantity = 0;
        private decimal packquantity = 0;
        private int packid = -1;
        private string packcode = "";
        private string packname = "";
        private decimal transactionrate = 0;
        private int transactionrateuomid = -1;
        /// <summary>
        /// This field backs the TransactionRateUOM property. The property name is what name-based
        /// mapping sees, not the field name.
        /// </summary>
        private string transactionrateUuom = "";
        private int transactioncurrencyid = -1;
        private string transactioncurrencycode = "";
        private string transactioncurrencyname = "";
        /// <summary>
        /// The transaction currency conversion is separate from the head's currencyconversion and
        /// from the GC factors. All start at 0, and no conversion between them happens here.
        /// </summary>
        private decimal transactioncurrencyconversion = 0;
        private decimal rate = 0;
        private decimal ratefc = 0;
        private decimal mrprate = 0;
        private decimal discountamount = 0;
        private decimal itembasiccost = 0;
        private decimal itemminus = 0;
        private decimal itemplus = 0;
        private decimal itemotherminus = 0;
        private decimal itemotherplus = 0;
        private decimal itemnetvalue = 0;
        private decimal itemrealisationvalue = 0;
        private decimal itemnetcost = 0;
        private decimal itempostedcost = 0;
        private decimal itemgrossweight = 0;
        private decimal itembasicvalue = 0;
        /// <summary>
        /// Grace days are a short here but a decimal in finalgracedays. Code copying between the
        /// two must account for the different types.
        /// </summary>
        private short gracedays = 0;
        /// <summary>
        /// This field backs RequiredDeliveryDate and, like plandeliverydate, starts at construction
        /// time. An unassigned required date and plan date are therefore close to equal.
        /// </summary>
        private DateTime requirededliverydate = DateTime.UtcNow;
        private DateTime plandeliverydate = DateTime.UtcNow;
        /// <summary>
        /// This is the only field in the class spelled with an inner capital. It backs
        /// GoodQuantity, and the rejected, rework and other quantities that follow are plain lower
        /// case.
        /// </summary>
        private decimal goodQuantity = 0;
        private decimal rejectedquantity = 0;
        private decimal reworkquantity = 0;
        private decimal otherquantity = 0;
        private decimal dutyamount = 0;
        private decimal balancequantity = 0;
        private decimal balanceduty = 0;
        private decimal itemgrossvalue = 0;
        private decimal itembasicvaluefc = 0;
        private decimal itemamountplusfc = 0;
        private decimal itemamountminusfc = 0;
        private decimal itemotheramountplusfc = 0;
        private decimal itemotheramountminusfc = 0;
        private decimal itemgrossvaluefc = 0;
        private decimal itemcostvalue = 0;
        private decimal itemnetweight = 0;
        private decimal itemtareweight = 0;
        /// <summary>
        /// This field backs the ItemCostValueFC property. Searching for the property name will not
        /// find the field, so code that reads fields directly must use this exact spelling.
        /// </summary>
        private decimal itemcostcaluefc = 0;
        private decimal itemrealisationvaluefc = 0;
        private decimal itemnetvaluefc = 0;
        /// <summary>
        /// Unlike the ids, the quality record type, sample count, quality status and drcrstatus
        /// start at 0, not -1. They are ints with no limit to a set of values, so any int can be
        /// stored.
        /// </summary>
        private int qualityrecordtype = 0;
        private int numberofsamples = 0;
        private int qualitystatus = 0;
        private decimal qualitydebitrate = 0;
        private decimal qualitycreditrate = 0;
        private string qualityremarks = "";
        private int drcrstatus = 0;
        /// <summary>
        /// The ids, dates and numbers of the three preceding documents start at -1, UtcNow and "".
        /// Their reference and party-reference fields are in the first group with null and
        /// 0001-01-01 defaults, so a chain is only uniform once every part is set.
        /// </summary>
        private int predocumentid = -1;
        private DateTime predocumentdate = DateTime.UtcNow;
        private string predocumentnumber = "";
        private int prepredocumentid = -1;
        private DateTime prepredocumentdate = DateTime.UtcNow;
        private string prepredocumentnumber = "";
        private int preprepredocumentid = -1;
        private DateTime preprepredocumentdate = DateTime.UtcNow;
        private string preprepredocumentnumber = "";
        /// <summary>
        /// The business transaction type, class and type-selection class ids all start at -1. The
        /// type code and class code start at "". The type name is declared further down in the same
        /// group and also starts at "".
        /// </summary>
        private int biztransactiontypeid = -1;
        private string biztransactiontypecode = "";
        private int biztransactionclassid = -1;
        private string biztransactionclasscode = "";
        private int biztransactiontypeselectionclassid = -1;
        private int paymenttermsid = -1;
        private string paymenttermcode = "";
        private string paymenttermname = "";
        private string paymenttermsremarks = "";
        private string headremarks = "";
        private decimal totalvalue = 0;
        /// <summary>
        /// The party reference date, the applicable range, processed-till, the effective range,
        /// created-on and schedule date all start at the construction time. Because each is a
        /// separate UtcNow call, applicablefrom can be a few ticks earlier than applicableto in the
        /// same instance.
        /// </summary>
        private DateTime partyreferencedate = DateTime.UtcNow;
        private string partyreferencenumber = "";
        private DateTime applicablefrom = DateTime.UtcNow;
        private DateTime applicableto = DateTime.UtcNow;
        private DateTime processedtill = DateTime.UtcNow;
        private DateTime effectivefromdate = DateTime.UtcNow;
        private DateTime effectivetodate = DateTime.UtcNow;
        private DateTime createdon = DateTime.UtcNow;
        private DateTime scheduledate = DateTime.UtcNow;
        private int routeid = -1;
        private string routecode = "";
        private string routename = "";
        private DateTime modifiedon = DateTime.UtcNow;
        /// <summary>
        /// The record count is held as a long, so counts beyond int range fit. Its property keeps
        /// the name NumberOfReocrds, which is the name mapping code must use.
        /// </summary>
        private long numberofreocrds = 0;
        private string binnumber = "";
        private string biztransactiontypename = "";
        private string destination = "";
        private string processcode = "";
        private string processname = "";
        private string reasonremarks = "";
        private string ebnumber = "";
        /// <summary>
        /// The detail-level allocation id, name and description are separate from the head-level
        /// allocationid and allocationname above. The id starts at -1 and the strings at "".
        /// </summary>
        private int detailallocationid = -1;
        private string detailallocationname = "";
        private string detailallocationdescription = "";
        #endregion

        #region Constructor
        /// <summary>
        /// The public parameterless constructor has an empty body. All starting values come from
        /// the field initializers, which run when this constructor is called, so each new instance
        /// gets its own construction-time dates.
        /// </summary>
        public HeadWithDetailRegisterDTO()
        {
            
        }
        #endregion
      
        #region Properties
        /// <summary>
        /// Every property from here down is an expression-bodied get and set over one private
        /// field, with no checks, events or conversions. Reading a property returns exactly what
        /// was last assigned, or the field's starting value.
        /// </summary>
        public string OUCode { get => oucode; set => oucode = value; }
        public string OUName { get => ouname; set => ouname = value; }
        public string IRNNumber { get => irnnumber; set => irnnumber = value; }
        public string AcknowledgementNumber { get => acknowledgementnumber; set => acknowledgementnumber = value; }
        /// <summary>
        /// Returns 0001-01-01 until assigned, because its field has no initializer. The same is
        /// true of ClaimDate, InspectionDate, ReferenceDocumentDate, MFGDate, ExpiryDate and
        /// ContactDOB.
        /// </summary>
        public DateTime AcknowledgementDate { get => acknowledgementdate; set => acknowledgementdate = value; }
        public string AllocationTypeName { get => allocationtypename; set => allocationtypename = value; }
        public string AllocationTypeCode { get => allocationtypecode; set => allocationtypecode = value; }
        public string ModelCode { get => modelcode; set => modelcode = value; }
        public string ModelName { get => modelname; set => modelname = value; }
        public string ItemBrandCode { get => itembrandcode; set => itembrandcode = value; }
        public string ItemBrandName { get => itembrandname; set => itembrandname = value; }
        public string ItemSubCategoryCode { get => itemsubcategorycode; set => itemsubcategorycode = value; }
        public string ItemSubCategoryName { get => itemsubcategoryname; set => itemsubcategoryname = value; }
        public string EWVendorCode { get => ewvendorcode; set => ewvendorcode = value; }
        public string EWVendorName { get => ewvendorname; set => ewvendorname = value; }
        public string ServiceRuleCode { get => servicerulecode; set => servicerulecode = value; }
        public string ServiceRuleName { get => servicerulename; set => servicerulename = value; }
        public string PartyPriceCategoryCode { get => partypricecategorycode; set => partypricecategorycode = value; }
        public string PartyPriceCategoryName { get => partypricecategoryname; set => partypricecategoryname = value; }
        /// <summary>
        /// ReasonId reads 0 when unset, while ids such as DocumentId and ItemId read -1. Code that
        /// checks ids for "not set" must use the matching value for each property.
        /// </summary>
        public int ReasonId { get => reasonid; set => reasonid = value; }
        public string ReasonCode { get => reasoncode; set => reasoncode = value; }
        public string ReasonName { get => reasonname; set => reasonname = value; }
        public string HeadReasonName { get => headreasonname; set => headreasonname = value; }
        public string DocumentStatus { get => documentstatus; set => documentstatus = value; }
        public int AmendmentSlNo { get => amendmentslno; set => amendmentslno = value; }
        public string StockPostTypeName { get => stockposttypename; set => stockposttypename = value; }
        public string CreatedByName { get => createdbyname; set => createdbyname = value; }
        public string ModifiedByName { get => modifiedbyname; set => modifiedbyname = value; }
        public int RouteId { get => routeid; set => routeid = value; }
        public string RouteCode { get => routecode; set => routecode = value; }
        public string RouteName { get => routename; set => routename = value; }
        public string ConversionQuantity { get => conversionquantity; set => conversionquantity = value; }
        public int ModeOfPayment { get => modeofpayment; set => modeofpayment = value; }
        /// <summary>
        /// The six tax properties and the two discount properties pass values straight through. A
        /// caller storing a calculated tax must also store any total it feeds, such as
        /// TotalGSTCalculatedvalue, because nothing here adds them up.
        /// </summary>
        public decimal CGSTCalculatedValue { get => cgstcalculatedvalue; set => cgstcalculatedvalue = value; }
        public decimal SGSTCalculatedValue { get => sgstcalculatedvalue; set => sgstcalculatedvalue = value; }
        public decimal IGSTCalculatedValue { get => igstcalculatedvalue; set => igstcalculatedvalue = value; }
        public decimal CGSTInputValue { get => cgstinputvalue; set => cgstinputvalue = value; }
        public decimal SGSTInputValue { get => sgstinputvalue; set => sgstinputvalue = value; }
        public decimal IGSTInputValue { get => igstinputvalue; set => igstinputvalue = value; }
        public decimal DiscountAmountCalculatedValue { get => discountamountcalculatedvalue; set => discountamountcalculatedvalue = value; }
        public decimal DiscountPercentageInputValue { get => discountpercentageinputvalue; set => discountpercentageinputvalue = value; }
        public string BillLine1 { get => billline1; set => billline1 = value; }
        public string BillLine2 { get => billline2; set => billline2 = value; }
        public string BillLine3 { get => billline3; set => billline3 = value; }
        public string BillLine4 { get => billline4; set => billline4 = value; }
        public string Phone { get => phone; set => phone = value; }
        public string GSTINNumber { get => gstinnumber; set => gstinnumber = value; }
        public string GSTStateCode { get => gststatecode; set => gststatecode = value; }
        public string StateCode { get => statecode; set => statecode = value; }
        public string StateName { get => statename; set => statename = value; }
        /// <summary>
        /// Exposes the hsncode field under this property name. Mapping by column name reaches the
        /// field only through SOLVOFENCode.
        /// </summary>
        public string SOLVOFENCode { get => hsncode; set => hsncode = value; }
        /// <summary>
        /// Returns the stored short as is. Any value other than the one a reader compares against
        /// counts as whatever that reader decides, since nothing here limits it to 0 and 1.
        /// </summary>
        public short IsFree { get => isfree; set => isfree = value; }
        public decimal FreeAmount { get => freeamount; set => freeamount = value; }


        public decimal BalanceAsOn { get => balanceason; set => balanceason = value; }

        public string ItemGroupCode { get => itemgroupcode; set => itemgroupcode = value; }
        public string ItemGroupName { get => itemgroupname; set => itemgroupname = value; }

        public decimal BillValue { get => billvalue; set => billvalue = value; }
        public decimal BillValueDetail { get => billvaluedetail; set => billvaluedetail = value; }


        /// <summary>
        /// ModifiedOn and CreatedOn both start at this instance's construction time, not at any
        /// stored time. A row never filled from a source shows the moment the object was built.
        /// </summary>
        public DateTime ModifiedOn { get => modifiedon; set => modifiedon = value; }


        public decimal TotalCost { get => totalcost; set => totalcost = value; }
        public string BillingType { get => billingtype; set => billingtype = value; }
        public string Frequency { get => frequency; set => frequency = value; }
        public string PriceType { get => pricetype; set => pricetype = value; }
        public string PrePostType { get => preposttype; set => preposttype = value; }
        public string PartialPeriod { get => partialperiod; set => partialperiod = value; }
        public string PriceFixType { get => pricefixtype; set => pricefixtype = value; }
        /// <summary>
        /// ApplicableFrom and ApplicableTo both start at construction time. An unassigned range
        /// therefore covers only a few ticks, not an open period.
        /// </summary>
        public DateTime ApplicableFrom { get => applicablefrom; set => applicablefrom = value; }
        public DateTime ApplicableTo { get => applicableto; set => applicableto = value; }

        public DateTime ProcessedTill { get => processedtill; set => processedtill = value; }
        public DateTime EffectiveFromDate { get => effectivefromdate; set => effectivefromdate = value; }
        public DateTime EffectiveToDate { get => effectivetodate; set => effectivetodate = value; }
        public string IncludeRemarks { get => includeremarks; set => includeremarks = value; }


        public DateTime PartyReferenceDate { get => partyreferencedate; set => partyreferencedate = value; }
        public string PartyReferenceNumber { get => partyreferencenumber; set => partyreferencenumber = value; }

        public decimal RealisationRate { get => realisationrate; set => realisationrate = value; }
        public decimal RealisationRateFc { get => realisationratefc; set => realisationratefc = value; }
        public decimal GoodValue { get => goodvalue; set => goodvalue = value; }
        public decimal RejectedValue { get => rejectedvalue; set => rejectedvalue = value; }
        public decimal ReworkValue { get => reworkvalue; set => reworkvalue = value; }
        public decimal OtherValue { get => othervalue; set => othervalue = value; }



        public DateTime PartyMaterialDate { get => partymaterialdate; set => partymaterialdate = value; }
        public string PartyMaterialNumber { get => partymaterialnumber; set => partymaterialnumber = value; }

        public string VehicleNumber { get => vehiclenumber; set => vehiclenumber = value; }
        public string MaterialReceiptStatus { get => materialreceiptstatus; set => materialreceiptstatus = value; }
        /// <summary>
        /// DocumentId reads -1 until assigned. The same starting value applies to the other ids in
        /// the second field group, such as PartyId, StoreId and ItemId.
        /// </summary>
        public int DocumentId { get => documentid; set => documentid = value; }

        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public DateTime ReferenceDate { get => referencedate; set => referencedate = value; }
        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public int PartyId { get => partyid; set => partyid = value; }
        public string AccountCode { get => accountcode; set => accountcode = value; }
        public string AccountName { get => accountname; set => accountname = value; }


        public int PartyBranchId { get => partybranchid; set => partybranchid = value; }
        public string PartyBranchCode { get => partybranchcode; set => partybranchcode = value; }
        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
        public int StoreId { get => storeid; set => storeid = value; }
        public string StoreCode { get => storecode; set => storecode = value; }
        public string StoreName { get => storename; set => storename = value; }
        public int FromStoreId { get => fromstoreid; set => fromstoreid = value; }
        public string FromStoreCode { get => fromstorecode; set => fromstorecode = value; }
        public string FromStoreName { get => fromstorename; set => fromstorename = value; }
        public int ToStoreId { get => tostoreid; set => tostoreid = value; }
        public string ToStoreCode { get => tostorecode; set => tostorecode = value; }
        public string ToStoreName { get => tostorename; set => tostorename = value; }
        public int DepartmentId { get => departmentid; set => departmentid = value; }
        public string DepartmentCode { get => departmentcode; set => departmentcode = value; }
        public string DepartmentName { get => departmentname; set => departmentname = value; }
        public int AllocationId { get => allocationid; set => allocationid = value; }
        public string AllocationName { get => allocationname; set => allocationname = value; }
        public string Description { get => description; set => description = value; }
        /// <summary>
        /// Head totals and their FC versions are stored without any summing. If a row has lines of
        /// 40 and 60, TotalQuantity stays 0 unless the code filling the row sets it to 100.
        /// </summary>
        public decimal TotalQuantity { get => totalquantity; set => totalquantity = value; }
        public decimal TotalPacks { get => totalpacks; set => totalpacks = value; }
        public decimal TotalItemBasicValue { get => totalitembasicvalue; set => totalitembasicvalue = value; }
        public decimal TotalItemAmountPlus { get => totalitemamountplus; set => totalitemamountplus = value; }
        public decimal TotalItemAmountMinus { get => totalitemamountminus; set => totalitemamountminus = value; }
        public decimal TotalOtherAmountPlus { get => totalotheramountplus; set => totalotheramountplus = value; }
        public decimal TotalOtherAmountMinus { get => totalotheramountminus; set => totalotheramountminus = value; }
        public decimal TotalNetValue { get => totalnetvalue; set => totalnetvalue = value; }
        public decimal RoundOff { get => roundoff; set => roundoff = value; }
        public decimal DocumentValue { get => documentvalue; set => documentvalue = value; }
        public int CurrencyId { get => currencyid; set => currencyid = value; }
        public string CurrencyCode { get => currencycode; set => currencycode = value; }
        public string CurrencyName { get => currencyname; set => currencyname = value; }
        /// <summary>
        /// CurrencyConversion reads 0 until assigned. Dividing an FC amount by it first throws
        /// DivideByZeroException, so it must be set before any arithmetic that uses it as a
        /// divisor.
        /// </summary>
        public decimal CurrencyConversion { get => currencyconversion; set => currencyconversion = value; }
        public decimal TotalItemBasicValueFC { get => totalitembasicvaluefc; set => totalitembasicvaluefc = value; }
        public decimal TotalItemAmountPlusFC { get => totalitemamountplusfc; set => totalitemamountplusfc = value; }
        public decimal TotalItemAmountMinusFC { get => totalitemamountminusfc; set => totalitemamountminusfc = value; }
        public decimal TotalOtherAmountPlusFC { get => totalotheramountplusfc; set => totalotheramountplusfc = value; }
        public decimal TotalOtherAmountMinusFC { get => totalotheramountminusfc; set => totalotheramountminusfc = value; }
        public decimal TotalNetValueFC { get => totalnetvaluefc; set => totalnetvaluefc = value; }
        public decimal RoundOffFC { get => roundofffc; set => roundofffc = value; }
        public decimal DocumentValueFC { get => documentvaluefc; set => documentvaluefc = value; }
        public decimal TotalGrossWeight { get => totalgrossweight; set => totalgrossweight = value; }
        public decimal TotalTareWeight { get => totaltareweight; set => totaltareweight = value; }
        public decimal TotalNetWeight { get => totalnetweight; set => totalnetweight = value; }
        /// <summary>
        /// Both copy counts are shorts starting at 0. Assigning an int requires a cast.
        /// </summary>
        public short NoOfOriginalCopy { get => nooforiginalcopy; set => nooforiginalcopy = value; }
        public short NoOfCopyTaken { get => noofcopytaken; set => noofcopytaken = value; }
        public int TaxTransactionTypeId { get => taxtransactiontypeid; set => taxtransactiontypeid = value; }
        public string TaxTransactionTypeCode { get => taxtransactiontypecode; set => taxtransactiontypecode = value; }
        public string TaxTransactionTypeName { get => taxtransactiontypename; set => taxtransactiontypename = value; }
        public int DutyTransactionTypeId { get => dutytransactiontypeid; set => dutytransactiontypeid = value; }
        public string DutyTransactionTypeCode { get => dutytransactiontypecode; set => dutytransactiontypecode = value; }
        public string DutyTransactionTypeName { get => dutytransactiontypename; set => dutytransactiontypename = value; }
        public DateTime LRDate { get => lrdate; set => lrdate = value; }
        public string LRNumber { get => lrnumber; set => lrnumber = value; }
        public int InchargeId { get => inchargeid; set => inchargeid = value; }
        public string InchargeCode { get => inchargecode; set => inchargecode = value; }
        public string InchargeName { get => inchargename; set => inchargename = value; }
        /// <summary>
        /// SlNo is a short. Assigning an int line number requires a cast, and values above 32767
        /// cannot be held.
        /// </summary>
        public short SlNo { get => slno; set => slno = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string ItemDescription { get => itemdescription; set => itemdescription = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public int MaterialAccountId { get => materialaccountid; set => materialaccountid = value; }
        public string MaterialAccountCode { get => materialaccountcode; set => materialaccountcode = value; }
        public string MaterialAccountName { get => materialaccountname; set => materialaccountname = value; }
        public int DetailAccountId { get => detailaccountid; set => detailaccountid = value; }
        public string DetailAccountCode { get => detailaccountcode; set => detailaccountcode = value; }
        public string DetailAccountName { get => detailaccountname; set => detailaccountname = value; }
        public decimal TransactionQuantity { get => transactionquantity; set => transactionquantity = value; }
        public int TransactionUOMId { get => transactionuomid; set => transactionuomid = value; }
        public string TransactionUOM { get => transactionuom; set => transactionuom = value; }
        public decimal TransactionActualQuantity { get => transactionactualquantity; set => transactionactualquantity = value; }
        /// <summary>
        /// QuantityConversion is a decimal starting at 0. The similarly named ConversionQuantity
        /// property is a separate string, so one does not feed the other.
        /// </summary>
        public decimal QuantityConversion { get => quantityconversion; set => quantityconversion = value; }
        public decimal ActualQuantity { get => actualquantity; set => actualquantity = value; }
        public int StockPostType { get => stockposttype; set => stockposttype = value; }
        public decimal ItemPostedQuantity { get => itempostedquantity; set => itempostedquantity = value; }
        public decimal PackQuantity { get => packquantity; set => packquantity = value; }
        public int PackId { get => packid; set => packid = value; }
        public string PackCode { get => packcode; set => packcode = value; }
        public string PackName { get => packname; set => packname = value; }
        public decimal TransactionRate { get => transactionrate; set => transactionrate = value; }
        public int TransactionRateUOMId { get => transactionrateuomid; set => transactionrateuomid = value; }
        /// <summary>
        /// Backed by the field transactionrateUuom. The property name is the one that name-based
        /// mapping must use.
        /// </summary>
        public string TransactionRateUOM { get => transactionrateUuom; set => transactionrateUuom = value; }
        public int TransactionCurrencyId { get => transactioncurrencyid; set => transactioncurrencyid = value; }
        public string TransactionCurrencyCode { get => transactioncurrencycode; set => transactioncurrencycode = value; }
        public string TransactionCurrencyName { get => transactioncurrencyname; set => transactioncurrencyname = value; }
        public decimal TransactionCurrencyConversion { get => transactioncurrencyconversion; set => transactioncurrencyconversion = value; }
        public decimal Rate { get => rate; set => rate = value; }
        public decimal RateFc { get => ratefc; set => ratefc = value; }
        public decimal MRPRate { get => mrprate; set => mrprate = value; }
        public decimal DiscountAmount { get => discountamount; set => discountamount = value; }
        public decimal ItemBasicCost { get => itembasiccost; set => itembasiccost = value; }
        public decimal ItemMinus { get => itemminus; set => itemminus = value; }
        public decimal ItemPlus { get => itemplus; set => itemplus = value; }
        public decimal ItemOtherMinus { get => itemotherminus; set => itemotherminus = value; }
        public decimal ItemOtherPlus { get => itemotherplus; set => itemotherplus = value; }
        public decimal ItemNetValue { get => itemnetvalue; set => itemnetvalue = value; }
        public decimal ItemRealisationValue { get => itemrealisationvalue; set => itemrealisationvalue = value; }
        public decimal ItemNetCost { get => itemnetcost; set => itemnetcost = value; }
        public decimal ItemPostedCost { get => itempostedcost; set => itempostedcost = value; }
        public decimal ItemGrossWeight { get => itemgrossweight; set => itemgrossweight = value; }
        public decimal ItemBasicValue { get => itembasicvalue; set => itembasicvalue = value; }
        /// <summary>
        /// GraceDays is a short, while FinalGraceDays is a decimal, so the two cannot be assigned
        /// to each other without attention to type.
        /// </summary>
        public short GraceDays { get => gracedays; set => gracedays = value; }
        /// <summary>
        /// Backed by the field requirededliverydate. It starts at construction time like
        /// PlanDeliveryDate.
        /// </summary>
        public DateTime RequiredDeliveryDate { get => requirededliverydate; set => requirededliverydate = value; }
        public DateTime PlanDeliveryDate { get => plandeliverydate; set => plandeliverydate = value; }
        /// <summary>
        /// Backed by goodQuantity, the only camel-cased field in the class. Like the other quantity
        /// properties, it has no link to GoodValue.
        /// </summary>
        public decimal GoodQuantity { get => goodQuantity; set => goodQuantity = value; }
        public decimal RejectedQuantity { get => rejectedquantity; set => rejectedquantity = value; }
        public decimal ReworkQuantity { get => reworkquantity; set => reworkquantity = value; }
        public decimal OtherQuantity { get => otherquantity; set => otherquantity = value; }
        public decimal DutyAmount { get => dutyamount; set => dutyamount = value; }
        public decimal BalanceQuantity { get => balancequantity; set => balancequantity = value; }
        public decimal BalanceDuty { get => balanceduty; set => balanceduty = value; }
        public decimal ItemGrossValue { get => itemgrossvalue; set => itemgrossvalue = value; }
        public decimal ItemBasicValueFC { get => itembasicvaluefc; set => itembasicvaluefc = value; }
        public decimal ItemAmountPlusFC { get => itemamountplusfc; set => itemamountplusfc = value; }
        public decimal ItemAmountMinusFC { get => itemamountminusfc; set => itemamountminusfc = value; }
        public decimal ItemOtherAmountPlusFC { get => itemotheramountplusfc; set => itemotheramountplusfc = value; }
        public decimal ItemOtherAmountMinusFC { get => itemotheramountminusfc; set => itemotheramountminusfc = value; }
        public decimal ItemGrossValueFC { get => itemgrossvaluefc; set => itemgrossvaluefc = value; }
        public decimal ItemCostValue { get => itemcostvalue; set => itemcostvalue = value; }
        public decimal ItemNetWeight { get => itemnetweight; set => itemnetweight = value; }
        public decimal ItemTareWeight { get => itemtareweight; set => itemtareweight = value; }
        /// <summary>
        /// Backed by the field itemcostcaluefc. Code that reads fields directly must use that exact
        /// spelling.
        /// </summary>
        public decimal ItemCostValueFC { get => itemcostcaluefc; set => itemcostcaluefc = value; }
        public decimal ItemRealisationValueFC { get => itemrealisationvaluefc; set => itemrealisationvaluefc = value; }
        public decimal ItemNetValueFC { get => itemnetvaluefc; set => itemnetvaluefc = value; }
        public int QualityRecordType { get => qualityrecordtype; set => qualityrecordtype = value; }
        public int NumberOfSamples { get => numberofsamples; set => numberofsamples = value; }
        public int QualityStatus { get => qualitystatus; set => qualitystatus = value; }
        public decimal QualityDebitRate { get => qualitydebitrate; set => qualitydebitrate = value; }
        public decimal QualityCreditRate { get => qualitycreditrate; set => qualitycreditrate = value; }
        public string QualityRemarks { get => qualityremarks; set => qualityremarks = value; }
        /// <summary>
        /// DRCRStatus is a plain int starting at 0. Nothing restricts it to particular values.
        /// </summary>
        public int DRCRStatus { get => drcrstatus; set => drcrstatus = value; }
        /// <summary>
        /// The three levels of preceding documents each expose an id starting at -1, a date
        /// starting at construction time and a number starting at "". Their reference-number and
        /// party-reference properties further down start at null and 0001-01-01 instead.
        /// </summary>
        public int PreDocumentId { get => predocumentid; set => predocumentid = value; }
        public DateTime PreDocumentDate { get => predocumentdate; set => predocumentdate = value; }
        public string PreDocumentNumber { get => predocumentnumber; set => predocumentnumber = value; }
        public int PrePreDocumentId { get => prepredocumentid; set => prepredocumentid = value; }
        public DateTime PrePreDocumentDate { get => prepredocumentdate; set => prepredocumentdate = value; }
        public string PrePreDocumentNumber { get => prepredocumentnumber; set => prepredocumentnumber = value; }
        public int PrePrePreDocumentId { get => preprepredocumentid; set => preprepredocumentid = value; }
        public DateTime PrePrePreDocumentDate { get => preprepredocumentdate; set => preprepredocumentdate = value; }
        public string PrePrePreDocumentNumber { get => preprepredocumentnumber; set => preprepredocumentnumber = value; }
        public int BIZTransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public string BIZTransactionTypeCode { get => biztransactiontypecode; set => biztransactiontypecode = value; }
        public int BIZTransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }
        public string BIZTransactionClassCode { get => biztransactionclasscode; set => biztransactionclasscode = value; }
        public int BIZTransactionTypeSelectionClassId { get => biztransactiontypeselectionclassid; set => biztransactiontypeselectionclassid = value; }
        public int PaymentTermsId { get => paymenttermsid; set => paymenttermsid = value; }
        public string PaymentTermCode { get => paymenttermcode; set => paymenttermcode = value; }
        public string PaymentTermName { get => paymenttermname; set => paymenttermname = value; }
        public string PaymentTermsRemarks { get => paymenttermsremarks; set => paymenttermsremarks = value; }
        public string HeadRemarks { get => headremarks; set => headremarks = value; }
        public decimal TotalValue { get => totalvalue; set => totalvalue = value; }
        /// <summary>
        /// NumberOfReocrds is a long and keeps this exact spelling. Binding by name must match it
        /// letter for letter.
        /// </summary>
        public long NumberOfReocrds { get => numberofreocrds; set => numberofreocrds = value; }
        public string BinNumber { get => binnumber; set => binnumber = value; }

        public string ProductDescription { get => productdescription; set => productdescription = value; }
        public string Remarks { get => remarks; set => remarks = value; }
        /// <summary>
        /// The Final properties are independent copies of the plain line values and all read 0
        /// until assigned. Nothing here recalculates them from the plain values.
        /// </summary>
        public decimal FinalBillValue { get => finalbillvalue; set => finalbillvalue = value; }
        public decimal FinalDiscountAmount { get => finaldiscountamount; set => finaldiscountamount = value; }
        public decimal FinalBalanceQuantity { get => finalbalancequantity; set => finalbalancequantity = value; }
        public decimal FinalItemBasicCost { get => finalitembasiccost; set => finalitembasiccost = value; }
        public decimal FinalItemMinus { get => finalitemminus; set => finalitemminus = value; }
        public decimal FinalItemPlus { get => finalitemplus; set => finalitemplus = value; }
        public decimal FinalItemOtherMinus { get => finalitemotherminus; set => finalitemotherminus = value; }
        public decimal FinalItemOtherPlus { get => finalitemotherplus; set => finalitemotherplus = value; }
        public decimal FinalItemNetValue { get => finalitemnetvalue; set => finalitemnetvalue = value; }
        public decimal FinalItemRealisationValue { get => finalitemrealisationvalue; set => finalitemrealisationvalue = value; }
        public decimal FinalRealisationRate { get => finalrealisationrate; set => finalrealisationrate = value; }
        public decimal FinalRealisationRateFc { get => finalrealisationratefc; set => finalrealisationratefc = value; }
        public decimal FinalItemNetCost { get => finalitemnetcost; set => finalitemnetcost = value; }
        public decimal FinalItemPostedCost { get => finalitempostedcost; set => finalitempostedcost = value; }
        public decimal FinalItemBasicValue { get => finalitembasicvalue; set => finalitembasicvalue = value; }
        public decimal FinalItemGrossWeight { get => finalitemgrossweight; set => finalitemgrossweight = value; }
        /// <summary>
        /// FinalGraceDays is a decimal, unlike GraceDays. It can hold fractional values that
        /// GraceDays cannot.
        /// </summary>
        public decimal FinalGraceDays { get => finalgracedays; set => finalgracedays = value; }
        public decimal FinalGoodQuantity { get => finalgoodquantity; set => finalgoodquantity = value; }
        public decimal FinalRejectedQuantity { get => finalrejectedquantity; set => finalrejectedquantity = value; }
        public decimal FinalReworkQuantity { get => finalreworkquantity; set => finalreworkquantity = value; }
        public decimal FinalOtherQuantity { get => finalotherquantity; set => finalotherquantity = value; }
        public decimal FinalGoodValue { get => finalgoodvalue; set => finalgoodvalue = value; }
        public decimal FinalRejectedValue { get => finalrejectedvalue; set => finalrejectedvalue = value; }
        public decimal FinalReworkValue { get => finalreworkvalue; set => finalreworkvalue = value; }
        public decimal FinalOtherValue { get => finalothervalue; set => finalothervalue = value; }
        public decimal FinalDutyAmount { get => finaldutyamount; set => finaldutyamount = value; }
        public decimal FinalBalanceDuty { get => finalbalanceduty; set => finalbalanceduty = value; }
        public decimal FinalItemGrossValue { get => finalitemgrossvalue; set => finalitemgrossvalue = value; }
        public decimal FinalItemBasicValueFC { get => finalitembasicvaluefc; set => finalitembasicvaluefc = value; }
        public decimal FinalItemAmountPlusFC { get => finalitemamountplusfc; set => finalitemamountplusfc = value; }
        public decimal FinalItemAmountMinusFC { get => finalitemamountminusfc; set => finalitemamountminusfc = value; }
        public decimal FinalItemOtherAmountPlusFC { get => finalitemotheramountplusfc; set => finalitemotheramountplusfc = value; }
        public decimal FinalItemOtherAmountMinusFC { get => finalitemotheramountminusfc; set => finalitemotheramountminusfc = value; }
        public decimal FinalItemGrossValueFC { get => finalitemgrossvaluefc; set => finalitemgrossvaluefc = value; }
        public decimal FinalItemCostValue { get => finalitemcostvalue; set => finalitemcostvalue = value; }
        public decimal FinalItemNetWeight { get => finalitemnetweight; set => finalitemnetweight = value; }
        public decimal FinalItemTareWeight { get => finalitemtareweight; set => finalitemtareweight = value; }
        public decimal FinalItemCostValueFC { get => finalitemcostvaluefc; set => finalitemcostvaluefc = value; }
        public decimal FinalItemRealisationValueFC { get => finalitemrealisationvaluefc; set => finalitemrealisationvaluefc = value; }
        public decimal FinalItemNetValueFC { get => finalitemnetvaluefc; set => finalitemnetvaluefc = value; }
        public decimal FinalBasicAfterDisc { get => finalbasicafterdisc; set => finalbasicafterdisc = value; }
        public decimal MaterialCost { get => materialcost; set => materialcost = value; }
        public decimal ProcessCost { get => processcost; set => processcost = value; }
        public decimal ChargesCost { get => chargescost; set => chargescost = value; }
        public decimal Revenue { get => revenue; set => revenue = value; }
        public string AllocationPartyName { get => allocationpartyname; set => allocationpartyname = value; }
        public string TransporterCode { get => transportercode; set => transportercode = value; }
        public string TransporterName { get => transportername; set => transportername = value; }
        public string RecoveryType { get => recoverytype; set => recoverytype = value; }
        public decimal RecoveryPercent { get => recoverypercent; set => recoverypercent = value; }
        public decimal RecoveryValue { get => recoveryvalue; set => recoveryvalue = value; }
        public int ReservationType { get => reservationtype; set => reservationtype = value; }
        public string RecoveryPartyBranchCode { get => recoverypartybranchcode; set => recoverypartybranchcode = value; }
        public string RecoveryPartyBranchName { get => recoverypartybranchname; set => recoverypartybranchname = value; }

        public string ReferenceEmployeeName { get => referenceemployeename; set => referenceemployeename = value; }

        public string ReferenceEmployeeCode { get => referenceemployeecode; set => referenceemployeecode = value; }

        public string ClaimNumber { get => claimnumber; set => claimnumber = value; }
        public DateTime ClaimDate { get => claimdate; set => claimdate = value; }
        public string InspectionNumber { get => inspectionnumber; set => inspectionnumber = value; }
        public DateTime InspectionDate { get => inspectiondate; set => inspectiondate = value; }

        public string ReferenceDocumentNumber { get => referencedocumentnumber; set => referencedocumentnumber = value; }

        public DateTime ReferenceDocumentDate { get => referencedocumentdate; set => referencedocumentdate = value; }

        public string ReferenceDocumentReferenceNumber { get => referencedocumentreferencenumber; set => referencedocumentreferencenumber = value; }


        public int UsedDocumentId { get => useddocumentid; set => useddocumentid = value; }
        public string UsedDocumentNumber { get => useddocumentnumber; set => useddocumentnumber = value; }
        /// <summary>
        /// The GC properties form a third set of amounts beside the plain and FC sets. As with the
        /// others, TotalNetValueGC is not derived from its parts, and DocumentValueGC is not
        /// derived from TotalNetValueGC plus RoundOffGC.
        /// </summary>
        public decimal GCCurrencyConversion { get => gccurrencyconversion; set => gccurrencyconversion = value; }
        public decimal TotalItemBasicValueGC { get => totalitembasicvaluegc; set => totalitembasicvaluegc = value; }
        public decimal TotalItemAmountPlusGC { get => totalitemamountplusgc; set => totalitemamountplusgc = value; }
        public decimal TotalItemAmountMinusGC { get => totalitemamountminusgc; set => totalitemamountminusgc = value; }
        /// <summary>
        /// This name has a lower-case p in plus, unlike TotalItemAmountPlusGC above. Case-sensitive
        /// name matching must use it exactly as written.
        /// </summary>
        public decimal TotalOtherAmountplusGC { get => totalotheramountplusgc; set => totalotheramountplusgc = value; }
        public decimal TotalOtherAmountMinusGC { get => totalotheramountminusgc; set => totalotheramountminusgc = value; }
        public decimal TotalNetValueGC { get => totalnetvaluegc; set => totalnetvaluegc = value; }
        public decimal RoundOffGC { get => roundoffgc; set => roundoffgc = value; }
        public decimal DocumentValueGC { get => documentvaluegc; set => documentvaluegc = value; }
        public decimal TotalItemGrossValueGC { get => totalitemgrossvaluegc; set => totalitemgrossvaluegc = value; }
        public decimal DocumentRealisationValueGC { get => documentrealisationvaluegc; set => documentrealisationvaluegc = value; }
        public decimal DocumentCostValueGC { get => documentcostvaluegc; set => documentcostvaluegc = value; }
        public decimal BillValueGC { get => billvaluegc; set => billvaluegc = value; }
        /// <summary>
        /// Exposes the field gccurrencyconversiondetail. It is the line-level factor, separate from
        /// GCCurrencyConversion at head level.
        /// </summary>
        public decimal DetailGCCurrencyConversion { get => gccurrencyconversiondetail; set => gccurrencyconversiondetail = value; }
        public decimal RateGC { get => rategc; set => rategc = value; }
        public decimal ItemBasicValueGC { get => itembasicvaluegc; set => itembasicvaluegc = value; }
        public decimal ItemAmountPlusGC { get => itemamountplusgc; set => itemamountplusgc = value; }
        public decimal ItemAmountMinusGC { get => itemamountminusgc; set => itemamountminusgc = value; }
        public decimal ItemOtherAmountPlusGC { get => itemotheramountplusgc; set => itemotheramountplusgc = value; }
        public decimal ItemOtherAmountMinusGC { get => itemotheramountminusgc; set => itemotheramountminusgc = value; }
        public decimal ItemGrossValueGC { get => itemgrossvaluegc; set => itemgrossvaluegc = value; }
        public decimal ItemCostValueGC { get => itemcostvaluegc; set => itemcostvaluegc = value; }
        public decimal ItemRealisationValueGC { get => itemrealisationvaluegc; set => itemrealisationvaluegc = value; }
        public decimal ItemNetValueGC { get => itemnetvaluegc; set => itemnetvaluegc = value; }
        public decimal BillValueDetailGC { get => billvaluedetailgc; set => billvaluedetailgc = value; }
        public decimal ClosedQuantity { get => closedquantity; set => closedquantity = value; }
        public decimal ClosingValue { get => closingvalue; set => closingvalue = value; }
        public decimal ClosingValueGC { get => closingvaluegc; set => closingvaluegc = value; }
        public decimal NetValue { get => netvalue; set => netvalue = value; }
        public decimal NetValueGC { get => netvaluegc; set => netvaluegc = value; }
        public int ExciseRegisterLastNo { get => exciseregisterlastno; set => exciseregisterlastno = value; }
        public int ExciseRegisterPageNo { get => exciseregisterpageno; set => exciseregisterpageno = value; }
        /// <summary>
        /// The preceding documents' reference numbers and dates start at null and 0001-01-01,
        /// unlike their ids, dates and numbers, which start at -1, construction time and "". A null
        /// check and an empty check are both needed to treat the whole chain as unset.
        /// </summary>
        public string PreDocumentRefNumber { get => predocumentrefnumber; set => predocumentrefnumber = value; }
        public DateTime PreDocumentRefDate { get => predocumentrefdate; set => predocumentrefdate = value; }
        public string PreDocumentPartyRefNumber { get => predocumentpartyrefnumber; set => predocumentpartyrefnumber = value; }
        public DateTime PreDocumentPartyRefDate { get => predocumentpartyrefdate; set => predocumentpartyrefdate = value; }
        public string PrePreDocumentRefNumber { get => prepredocumentrefnumber; set => prepredocumentrefnumber = value; }
        public DateTime PrePreDocumentRefDate { get => prepredocumentrefdate; set => prepredocumentrefdate = value; }
        public string PrePreDocumentPartyRefNumber { get => prepredocumentpartyrefnumber; set => prepredocumentpartyrefnumber = value; }
        public DateTime PrePreDocumentPartyRefDate { get => prepredocumentpartyrefdate; set => prepredocumentpartyrefdate = value; }
        public string PrePrePreDocumentRefNumber { get => preprepredocumentrefnumber; set => preprepredocumentrefnumber = value; }
        public DateTime PrePrePreDocumentRefDate { get => preprepredocumentrefdate; set => preprepredocumentrefdate = value; }
        public string PrePrePreDocumentPartyRefNumber { get => preprepredocumentpartyrefnumber; set => preprepredocumentpartyrefnumber = value; }
        public DateTime PrePrePreDocumentPartyRefDate { get => preprepredocumentpartyrefdate; set => preprepredocumentpartyrefdate = value; }

        public decimal VehicleLoadWeight { get => vehicleloadweight; set => vehicleloadweight = value; }
        public decimal SaleableRate { get => saleablerate; set => saleablerate = value; }
        public int ItemPartyRequired { get => itempartyrequired; set => itempartyrequired = value; }
        public DateTime MFGDate { get => mfgdate; set => mfgdate = value; }
        public DateTime ExpiryDate { get => expirydate; set => expirydate = value; }
        /// <summary>
        /// Each of these five properties passes one decimal straight to and from its field of the
        /// same letters, starting at 0.
        /// </summary>
        public decimal D1 { get => d1; set => d1 = value; }
        public decimal D2 { get => d2; set => d2 = value; }
        public decimal D3 { get => d3; set => d3 = value; }
        public decimal D4 { get => d4; set => d4 = value; }
        public decimal D5 { get => d5; set => d5 = value; }
        public decimal FreeQuantity { get => freequantity; set => freequantity = value; }
        public string SizeValue { get => sizevalue; set => sizevalue = value; }
        public string ContactName { get => contactname; set => contactname = value; }
        public string ContactFirstName { get => contactfirstname; set => contactfirstname = value; }
        public string ContactMailId { get => contactmailid; set => contactmailid = value; }
        /// <summary>
        /// ContactDOB reads 0001-01-01 until assigned. The contact and open contact strings around
        /// it read null until assigned.
        /// </summary>
        public DateTime ContactDOB { get => contactdob; set => contactdob = value; }
        public string ContactAddress { get => contactaddress; set => contactaddress = value; }
        public string ContactAddressLine1 { get => contactaddressline1; set => contactaddressline1 = value; }
        public string ContactAddressLine2 { get => contactaddressline2; set => contactaddressline2 = value; }
        public string ContactAddressLine3 { get => contactaddressline3; set => contactaddressline3 = value; }
        public string ContactAddressLine4 { get => contactaddressline4; set => contactaddressline4 = value; }
        public string ContactAddressLine5 { get => contactaddressline5; set => contactaddressline5 = value; }
        public string ContactAddressPhone { get => contactaddressphone; set => contactaddressphone = value; }
        public string ContactAddressMobile { get => contactaddressmobile; set => contactaddressmobile = value; }
        public string ContactAddressMail { get => contactaddressmail; set => contactaddressmail = value; }
        public string OpenPhone { get => openphone; set => openphone = value; }
        public string OpenName { get => openname; set => openname = value; }
        public string OpenMail { get => openmail; set => openmail = value; }

        public string BIZTransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }

        public string Destination { get => destination; set => destination = value; }
        /// <summary>
        /// CreatedOn starts at construction time, not at a value read from storage. It changes only
        /// when assigned.
        /// </summary>
        public DateTime CreatedOn { get => createdon; set => createdon = value; }

        /// <summary>
        /// LeadTime is a short, limited to 32767. ScheduleDate below starts at construction time.
        /// </summary>
        public short LeadTime { get => leadtime; set => leadtime = value; }
        public DateTime ScheduleDate { get => scheduledate; set => scheduledate = value; }
        public string DeliveryInstructions { get => deliveryinstructions; set => deliveryinstructions = value; }
        public string DeliveryTerms { get => deliveryterms; set => deliveryterms = value; }
        public decimal AdvanceAmount { get => advanceamount; set => advanceamount = value; }
        public string BatchNumbers { get => batchnumbers; set => batchnumbers = value; }
        public string ItemCategoryCode { get => itemcategorycode; set => itemcategorycode = value; }
        public string ItemCategoryName { get => itemcategoryname; set => itemcategoryname = value; }
        public string ProcessCode { get => processcode; set => processcode = value; }
        public string ProcessName { get => processname; set => processname = value; }
        public string ReasonRemarks { get => reasonremarks; set => reasonremarks = value; }
        public string GSTTariffCode { get => gsttariffcode; set => gsttariffcode = value; }
        public string GSTTariffName { get => gsttariffname; set => gsttariffname = value; }
        public string ReferencePartyCode { get => referencepartycode; set => referencepartycode = value; }
        public string ReferencePartyName { get => referencepartyname; set => referencepartyname = value; }
        public string EBNumber { get => ebnumber; set => ebnumber = value; }
        /// <summary>
        /// EBNumberType is an int starting at 0, while EBNumber is a string starting at "". Setting
        /// one does not set the other.
        /// </summary>
        public int EBNumberType { get => ebnumbertype; set => ebnumbertype = value; }
        public int ItemReasonId { get => itemreasonid; set => itemreasonid = value; }
        public string ItemReasonCode { get => itemreasoncode; set => itemreasoncode = value; }
        public string ItemReasonName { get => itemreasonname; set => itemreasonname = value; }
        public string ItemReasonRemarks { get => itemreasonremarks; set => itemreasonremarks = value; }
        public string ItemReasonRemarksName { get => itemreasonremarksname; set => itemreasonremarksname = value; }
        public string AgentCode { get => agentcode; set => agentcode = value; }
        public string AgentName { get => agentname; set => agentname = value; }
        public string AreaCode { get => areacode; set => areacode = value; }
        public string AreaName { get => areaname; set => areaname = value; }
        public int CostCenterId { get => costcenterid; set => costcenterid = value; }
        public string CostCenterCode { get => costcentercode; set => costcentercode = value; }
        public string CostCenterName { get => costcentername; set => costcentername = value; }
        /// <summary>
        /// The reason quantities are independent of RejectedQuantity, ReworkQuantity and
        /// OtherQuantity. They are not checked against them.
        /// </summary>
        public decimal ReasonRejectedQuantity { get => reasonrejectedquantity; set => reasonrejectedquantity = value; }
        public decimal ReasonReworkQuantity { get => reasonreworkquantity; set => reasonreworkquantity = value; }
        public decimal ReasonOtherQuantity { get => reasonotherquantity; set => reasonotherquantity = value; }
        public int ContractTypeId { get => contracttypeid; set => contracttypeid = value; }
        public string ContractTypeCode { get => contracttypecode; set => contracttypecode = value; }
        public string ContractTypeName { get => contracttypename; set => contracttypename = value; }
        public int ReferenceContractTypeId { get => referencecontracttypeid; set => referencecontracttypeid = value; }
        public string ReferenceContractTypeCode { get => referencecontracttypecode; set => referencecontracttypecode = value; }
        public string ReferenceContractTypeName { get => referencecontracttypename; set => referencecontracttypename = value; }
        /// <summary>
        /// HeadDocumentStatus and DocumentStatus are separate strings, both starting at null. A row
        /// can therefore carry a head status and a line status that differ.
        /// </summary>
        public string HeadDocumentStatus { get => headdocumentstatus; set => headdocumentstatus = value; }

        public decimal BasicAfterDisc { get => basicafterdisc; set => basicafterdisc = value; }

        public int SKUProcessId { get => skuprocessid; set => skuprocessid = value; }
        public string SKUProcessCode { get => skuprocesscode; set => skuprocesscode = value; }
        public string SKUProcessName { get => skuprocessname; set => skuprocessname = value; }
        public string FromQualityType { get => fromqualitytype; set => fromqualitytype = value; }
        public string ToQualityType { get => toqualitytype; set => toqualitytype = value; }
        public int DetailAllocationId { get => detailallocationid; set => detailallocationid = value; }
        public string DetailAllocationName { get => detailallocationname; set => detailallocationname = value; }
        public string DetailAllocationDescription { get => detailallocationdescription; set => detailallocationdescription = value; }
        public decimal PreBalanceQuantity { get => prebalancequantity; set => prebalancequantity = value; }
        public decimal PreQuantity { get => prequantity; set => prequantity = value; }
        /// <summary>
        /// Codes and names pair by digit, V1Code with V1Name, and each starts at null. Setting a
        /// code does not look up or fill its name.
        /// </summary>
        public string V1Code { get => v1code; set => v1code = value; }
        public string V2Code { get => v2code; set => v2code = value; }
        public string V3Code { get => v3code; set => v3code = value; }
        public string V4Code { get => v4code; set => v4code = value; }
        public string V5Code { get => v5code; set => v5code = value; }
        public string V1Name { get => v1name; set => v1name = value; }
        public string V2Name { get => v2name; set => v2name = value; }
        public string V3Name { get => v3name; set => v3name = value; }
        public string V4Name { get => v4name; set => v4name = value; }
        public string V5Name { get => v5name; set => v5name = value; }
        public string ModeOfPaymentName { get => modeofpaymentname; set => modeofpaymentname = value; }
        /// <summary>
        /// As with the V-series, each code and name is stored separately and starts at null.
        /// </summary>
        public string L1Code { get => l1code; set => l1code = value; }
        public string L2Code { get => l2code; set => l2code = value; }
        public string L3Code { get => l3code; set => l3code = value; }
        public string L4Code { get => l4code; set => l4code = value; }
        public string L5Code { get => l5code; set => l5code = value; }
        public string L1Name { get => l1name; set => l1name = value; }
        public string L2Name { get => l2name; set => l2name = value; }
        public string L3Name { get => l3name; set => l3name = value; }
        public string L4Name { get => l4name; set => l4name = value; }
        public string L5Name { get => l5name; set => l5name = value; }


        /// <summary>
        /// CreditPaid and CashBalance are plain decimals starting at 0. Nothing here computes one
        /// from the other or from the bill values.
        /// </summary>
        public decimal CreditPaid { get => creditpaid; set => creditpaid = value; }
        public decimal CashBalance { get => cashbalance; set => cashbalance = value; }

        public decimal DiscountChargeAmount { get => discountchargeamount; set => discountchargeamount = value; }
        public decimal ReturnAmount { get => returnamount; set => returnamount = value; }
        public decimal CancelAmount { get => cancelamount; set => cancelamount = value; }
        /// <summary>
        /// GrossValue and BillAmount are separate from ItemGrossValue, BillValue and
        /// BillValueDetail. Each holds only what was assigned to it.
        /// </summary>
        public decimal GrossValue { get => grossvalue; set => grossvalue = value; }
        public decimal BillAmount { get => billamount; set => billamount = value; }


        public string PartyShortName { get => partyshortname; set => partyshortname = value; }
        public string ItemPartyCode { get => itempartycode; set => itempartycode = value; }
        public string ItemPartyName { get => itempartyname; set => itempartyname = value; }

        /// <summary>
        /// This name ends in a lower-case value. Case-sensitive mapping must match it exactly. The
        /// total is not summed from the CGST, SGST and IGST calculated values.
        /// </summary>
        public decimal TotalGSTCalculatedvalue { get => totalgstcalculatedvalue; set => totalgstcalculatedvalue = value; }

        public decimal ItemAmount { get => itemamount; set => itemamount = value; }

        /// <summary>
        /// The alias properties are stored beside the item's own description and drawing number.
        /// Setting an alias value leaves ItemDescription and DrawingNumber unchanged.
        /// </summary>
        public string AliasCatalogueNumber { get => aliascataloguenumber; set => aliascataloguenumber = value; }
        public string AliasItemDescription { get => aliasitemdescription; set => aliasitemdescription = value; }
        public string AliasDrawingNumber { get => aliasdrawingnumber; set => aliasdrawingnumber = value; }
        public string ItemAliasGroupCode { get => itemaliasgroupcode; set => itemaliasgroupcode = value; }
        public string ItemAliasGroupName { get => itemaliasgroupname; set => itemaliasgroupname = value; }
        /// <summary>
        /// DrawingNumber and AliasDrawingNumber are separate strings, both starting at null.
        /// </summary>
        public string DrawingNumber { get => drawingnumber; set => drawingnumber = value; }
        #endregion
    }
}
