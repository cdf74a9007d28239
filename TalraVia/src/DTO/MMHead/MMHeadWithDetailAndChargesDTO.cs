/*
 * Holds one flat record whose members are named for a document header, its item lines, charge
 * lines, cost-center allocations, pack lots and earlier linked documents, on top of whatever
 * ReportPaginationDTO contributes. Each public property reads and writes only its own private
 * backing field, with no validation, conversion or computed result, so a reader gets back exactly
 * what was last assigned. Totals, FC amounts, line amounts and charge amounts are independent
 * slots, and the code that builds the object must fill each one. Unassigned members keep the
 * language defaults: zero for numbers, DateTime.MinValue for dates and null for strings. No
 * assignment order is required.
 */
using System;

using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// A mutable reference type: two variables can refer to the same instance, and a value set
    /// through one is seen through the other. When several rows are filled in a loop, each row
    /// needs its own new instance. If one instance is reused, earlier rows are overwritten and
    /// every reference shows the last values set.
    /// </summary>
    public class MMHeadWithDetailAndChargesDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Declared as int while the property uses Int32. These are the same System.Int32 type, so
        /// no conversion happens between the field and the property.
        /// </summary>
        private int documentid;
        /// <summary>
        /// DateTime is a value type and none of the date fields is nullable. An unset date
        /// therefore reads as DateTime.MinValue rather than null. A consumer that must tell "no
        /// date" apart from a real one has to test for that value itself.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        private DateTime referencedate;
        private string referencenumber;
        private DateTime partyreferencedate;
        private string partyreferencenumber;
        /// <summary>
        /// Id fields start at 0 until assigned. The class cannot distinguish an id that was never
        /// set from one set to 0 on purpose.
        /// </summary>
        private Int32 partyid;
        private string accountcode;
        private string accountname;
        private Int32 partybranchid;
        private string partybranchcode;
        private string partybranchname;
        private Int32 storeid;
        private string storecode;
        private string storename;
        private Int32 fromstoreid;
        private string fromstorecode;
        private string fromstorename;
        private Int32 tostoreid;
        private string tostorecode;
        private string tostorename;
        private Int32 departmentid;
        private string departmentcode;
        private string departmentname;
        private Int32 allocationid;
        private string allocationname;
        private string description;
        /// <summary>
        /// The header totals are stored, not calculated. For example, setting TotalItemBasicValue
        /// to 100 and TotalItemAmountPlus to 18 leaves TotalNetValue and DocumentValue at 0 until
        /// they are assigned themselves. Any arithmetic a caller does on these decimals is checked
        /// by the runtime and throws OverflowException instead of wrapping.
        /// </summary>
        private decimal totalquantity;
        private decimal totalpacks;
        private decimal totalitembasicvalue;
        private decimal totalitemamountplus;
        private decimal totalitemamountminus;
        private decimal totalotheramountplus;
        private decimal totalotheramountminus;
        private decimal totalnetvalue;
        private decimal roundoff;
        private decimal documentvalue;
        private Int32 currencyid;
        private string currencycode;
        private string currencyname;
        /// <summary>
        /// The class never applies the conversion factor. If DocumentValue is 500 and
        /// CurrencyConversion is 2, DocumentValueFC still stays 0 until it is set directly. The
        /// same holds for each FC total declared below.
        /// </summary>
        private decimal currencyconversion;
        private decimal totalitembasicvaluefc;
        private decimal totalitemamountplusfc;
        private decimal totalitemamountminusfc;
        private decimal totalotheramountplusfc;
        private decimal totalotheramountminusfc;
        private decimal totalnetvaluefc;
        private decimal roundofffc;
        private decimal documentvaluefc;
        private decimal totalgrossweight;
        private decimal totaltareweight;
        private decimal totalnetweight;
        /// <summary>
        /// Int16 holds -32768 to 32767. A wider integer such as 40000 needs an explicit cast to be
        /// stored here, and in an unchecked context that cast wraps to -25536 without any error.
        /// </summary>
        private Int16 nooforiginalcopy;
        private Int16 noofcopytaken;
        private Int32 taxtransactiontypeid;
        private string taxtransactiontypecode;
        private string taxtransactiontypename;
        private Int32 dutytransactiontypeid;
        private string dutytransactiontypecode;
        private string dutytransactiontypename;
        private DateTime lrdate;
        private string lrnumber;
        private Int32 inchargeid;
        private string inchargecode;
        private string inchargename;
        /// <summary>
        /// Line serial numbers are Int16, so the same range and wrap behaviour apply as for the
        /// copy counters above.
        /// </summary>
        private Int16 slno;
        private Int32 itemid;
        private string itemcode;
        private string itemname;
        private Int32 skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Transaction quantity, conversion factor and actual quantity are three separate fields.
        /// Setting TransactionQuantity to 5 and QuantityConversion to 12 does not make
        /// ActualQuantity 60; it stays 0 unless assigned.
        /// </summary>
        private decimal transactionquantity;
        private Int32 transactionuomid;
        private string transactionuom;
        private decimal transactionactualquantity;
        private decimal quantityconversion;
        private decimal actualquantity;
        /// <summary>
        /// An integer code with no range check. Any Int32 value, including negative ones, is
        /// accepted and returned unchanged.
        /// </summary>
        private Int32 stockposttype;
        private decimal itempostedquantity;
        private decimal packquantity;
        private Int32 packid;
        private string packcode;
        private string packname;
        private decimal transactionrate;
        private Int32 transactionrateuomid;
        /// <summary>
        /// The backing field for TransactionRateUOM is spelled differently from the property. Code
        /// that reads fields by reflection, or searches for the field using the property's
        /// lowercase name, has to use this exact name.
        /// </summary>
        private string transactionrateUuom;
        private Int32 transactioncurrencyid;
        private string transactioncurrencycode;
        private string transactioncurrencyname;
        private decimal transactioncurrencyconversion;
        private decimal rate;
        private decimal discountamount;
        private decimal itembasiccost;
        private decimal itemminus;
        private decimal itemplus;
        private decimal itemotherminus;
        private decimal itemotherplus;
        private decimal itemnetvalue;
        private decimal itemrealisationvalue;
        private decimal itemnetcost;
        private decimal itempostedcost;
        private decimal itemgrossweight;
        private decimal itembasicvalue;
        private Int16 gracedays;
        /// <summary>
        /// The backing field for RequiredDeliveryDate is spelled differently from the property.
        /// Anything that matches on field names must use this spelling.
        /// </summary>
        private DateTime requirededliverydate;
        private DateTime plandeliverydate;
        /// <summary>
        /// Unlike the other fields, this one uses a capital letter inside its name. Its property is
        /// GoodQuantity, so case-sensitive field lookups must match this casing exactly.
        /// </summary>
        private decimal goodQuantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        private decimal dutyamount;
        private decimal balancequantity;
        private decimal balanceduty;
        private decimal itemgrossvalue;
        private decimal itembasicvaluefc;
        private decimal itemamountplusfc;
        private decimal itemamountminusfc;
        private decimal itemotheramountplusfc;
        private decimal itemotheramountminusfc;
        private decimal itemgrossvaluefc;
        private decimal itemcostvalue;
        private decimal itemnetweight;
        private decimal itemtareweight;
        /// <summary>
        /// Backs the ItemCostValueFC property despite the different spelling. It is a separate slot
        /// from itemcostvalue, and neither one is derived from the other.
        /// </summary>
        private decimal itemcostcaluefc;
        private decimal itemrealisationvaluefc;
        private decimal itemnetvaluefc;
        private Int32 qualityrecordtype;
        private Int32 numberofsamples;
        private Int32 qualitystatus;
        private decimal qualitydebitrate;
        private decimal qualitycreditrate;
        private string qualityremarks;
        /// <summary>
        /// Stored as a plain Int32, with no validation of which values are meaningful.
        /// </summary>
        private Int32 drcrstatus;
        /// <summary>
        /// The cost category and cost center each get their own serial number, both Int16, plus id,
        /// code and name. The allocated quantity is stored independently and is not checked against
        /// any line quantity.
        /// </summary>
        private Int16 costcenteralloccostcategoryslno;
        private Int32 costcenteralloccostcategoryid;
        private string costcenteralloccostcategorycode;
        private string costcenteralloccostcategoryname;
        private Int16 costcenterallocslno;
        private Int32 costcenteralloccostcenterid;
        private string costcenteralloccostcentercode;
        private string costcenteralloccostcentername;
        private decimal costcenterallocallocatedquantity;
        /// <summary>
        /// Two levels of linked-document references, each with its own id, date and number. The
        /// class does not keep the two levels consistent with each other or with the current
        /// document, so any combination of values can be stored.
        /// </summary>
        private Int32 predocumentid;
        private DateTime predocumentdate;
        private string predocumentnumber;
        private Int32 prepredocumentid;
        private DateTime prepredocumentdate;
        private string prepredocumentnumber;
        private Int32 packlotlotid;
        /// <summary>
        /// Starts with a capital letter, unlike its neighbours. It backs PackLotLotNumber, so
        /// case-sensitive reflection over fields must use this casing.
        /// </summary>
        private string Packlotlotnumber;
        private Int32 packlotpackid;
        private string packlotpackcode;
        private string packlotpackname;
        /// <summary>
        /// The pack count here is an Int32 whole number, while packquantity above is a decimal and
        /// can hold fractions. Moving a value from that decimal into this field needs an explicit
        /// cast, and the cast truncates toward zero, so 2.7 becomes 2.
        /// </summary>
        private Int32 packlotnumberofpacks;
        private decimal packlotgoodquantity;
        private Int32 biztransactiontypeid;
        private string biztransactiontypecode;
        private Int32 biztransactionclassid;
        private string biztransactionclasscode;
        private Int32 paymenttermsid;
        private string paymenttermcode;
        private string paymenttermname;
        private string paymenttermsremarks;
        private string headremarks;
        private Int32 mmchargesdocumentid;
        private Int32 mmchargesdocumentdetailid;
        private Int32 mmchargesdocumentchargesid;
        /// <summary>
        /// This charge serial number is Int32, while chargedetailslno further down is Int16.
        /// Copying this value into that one needs an explicit narrowing cast.
        /// </summary>
        private Int32 mmchargesslno;
        private Int32 formulaid;
        private string formulacode;
        private string formulaname;
        private decimal inputvalue;
        /// <summary>
        /// Stored as a byte, so only 0 to 255 fit. Casting 256 into it in an unchecked context
        /// gives 0.
        /// </summary>
        private byte inputtype;
        private decimal calculatedon;
        /// <summary>
        /// The base, calculated value, plus and minus amounts, and the FC calculated value of a
        /// charge line are all stored separately. For example, CalculatedOn 1000 with InputValue 5
        /// leaves CalculatedValue at 0 until it is set.
        /// </summary>
        private decimal calculatedvalue;
        private decimal amountplus;
        private decimal amountminus;
        private Int32 chargedetailid;
        private Int32 chargeid;
        private Int16 chargedetailslno;
        private string section;
        private Int32 chargeelementId;
        private string chargeelementcode;
        private string chargeelementname;
        private byte operationtype;
        private string chargenature;
        /// <summary>
        /// These flags are bytes, not bools, so any value from 0 to 255 can be stored. A reader
        /// that tests for exactly 1 will treat other non-zero values differently from one that
        /// tests for non-zero.
        /// </summary>
        private byte includeincost;
        private byte includeinrealisation;
        private byte inputvaluetype;
        private string inputdatafieldtype;
        private Int32 chargescurrencyid;
        private string chargescurrencycode;
        private string chargescurrencyname;
        private decimal chargescurrencyconversion;
        private decimal fccalculatedvalue;
        private string agentcode;
        private string agentname;
        private string areacode;
        private string areaname;
        private string statecode;
        private string statename;
        private string itemcategorycode;
        private string itemcategoryname;
        private string itemsubcategorycode;
        private string itemsubcategoryname;
        /// <summary>
        /// A long, so counts above Int32.MaxValue fit. The class only stores whatever count it is
        /// given and does not count anything itself.
        /// </summary>
        private long numberofreocrds;
        /// <summary>
        /// Stored independently of Rate and DiscountAmount. With Rate 10 and DiscountAmount 2,
        /// BasicAfterDisc stays 0 unless it is assigned.
        /// </summary>
        private decimal basicafterdisc;

        /// <summary>
        /// Every accessor from here down is a direct pass-through to one backing field, with no
        /// validation, change notification or side effect. Setting one property never alters
        /// another, so each reported value must be copied in explicitly.
        /// </summary>
        public Int32 DocumentId { get => documentid; set => documentid = value; }
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public DateTime ReferenceDate { get => referencedate; set => referencedate = value; }
        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public DateTime PartyReferenceDate { get => partyreferencedate; set => partyreferencedate = value; }
        public string PartyReferenceNumber { get => partyreferencenumber; set => partyreferencenumber = value; }
        public Int32 PartyId { get => partyid; set => partyid = value; }
        public string AccountCode { get => accountcode; set => accountcode = value; }
        public string AccountName { get => accountname; set => accountname = value; }
        public Int32 PartyBranchId { get => partybranchid; set => partybranchid = value; }
        public string PartyBranchCode { get => partybranchcode; set => partybranchcode = value; }
        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
        public Int32 StoreId { get => storeid; set => storeid = value; }
        public string StoreCode { get => storecode; set => storecode = value; }
        public string StoreName { get => storename; set => storename = value; }
        public Int32 FromStoreId { get => fromstoreid; set => fromstoreid = value; }
        public string FromStoreCode { get => fromstorecode; set => fromstorecode = value; }
        public string FromStoreName { get => fromstorename; set => fromstorename = value; }
        public Int32 ToStoreId { get => tostoreid; set => tostoreid = value; }
        public string ToStoreCode { get => tostorecode; set => tostorecode = value; }
        public string ToStoreName { get => tostorename; set => tostorename = value; }
        public Int32 DepartmentId { get => departmentid; set => departmentid = value; }
        public string DepartmentCode { get => departmentcode; set => departmentcode = value; }
        public string DepartmentName { get => departmentname; set => departmentname = value; }
        public Int32 AllocationId { get => allocationid; set => allocationid = value; }
        public string AllocationName { get => allocationname; set => allocationname = value; }
        public string Description { get => description; set => description = value; }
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
        public Int32 CurrencyId { get => currencyid; set => currencyid = value; }
        public string CurrencyCode { get => currencycode; set => currencycode = value; }
        public string CurrencyName { get => currencyname; set => currencyname = value; }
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
        /// short and Int16 are the same type, so these properties and their Int16 fields share the
        /// -32768 to 32767 range and need no conversion between them.
        /// </summary>
        public short NoOfOriginalCopy { get => nooforiginalcopy; set => nooforiginalcopy = value; }
        public short NoOfCopyTaken { get => noofcopytaken; set => noofcopytaken = value; }
        public Int32 TaxTransactionTypeId { get => taxtransactiontypeid; set => taxtransactiontypeid = value; }
        public string TaxTransactionTypeCode { get => taxtransactiontypecode; set => taxtransactiontypecode = value; }
        public string TaxTransactionTypeName { get => taxtransactiontypename; set => taxtransactiontypename = value; }
        public Int32 DutyTransactionTypeId { get => dutytransactiontypeid; set => dutytransactiontypeid = value; }
        public string DutyTransactionTypeCode { get => dutytransactiontypecode; set => dutytransactiontypecode = value; }
        public string DutyTransactionTypeName { get => dutytransactiontypename; set => dutytransactiontypename = value; }
        public DateTime LRDate { get => lrdate; set => lrdate = value; }
        public string LRNumber { get => lrnumber; set => lrnumber = value; }
        public Int32 InchargeId { get => inchargeid; set => inchargeid = value; }
        public string InchargeCode { get => inchargecode; set => inchargecode = value; }
        public string InchargeName { get => inchargename; set => inchargename = value; }
        /// <summary>
        /// Line serial numbers are not checked for uniqueness. Two objects can carry the same SlNo
        /// and DocumentId with nothing here to stop it.
        /// </summary>
        public short SlNo { get => slno; set => slno = value; }
        public Int32 ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public Int32 SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public decimal TransactionQuantity { get => transactionquantity; set => transactionquantity = value; }
        public Int32 TransactionUOMId { get => transactionuomid; set => transactionuomid = value; }
        public string TransactionUOM { get => transactionuom; set => transactionuom = value; }
        public decimal TransactionActualQuantity { get => transactionactualquantity; set => transactionactualquantity = value; }
        public decimal QuantityConversion { get => quantityconversion; set => quantityconversion = value; }
        public decimal ActualQuantity { get => actualquantity; set => actualquantity = value; }
        public Int32 StockPostType { get => stockposttype; set => stockposttype = value; }
        public decimal ItemPostedQuantity { get => itempostedquantity; set => itempostedquantity = value; }
        public decimal PackQuantity { get => packquantity; set => packquantity = value; }
        public Int32 PackId { get => packid; set => packid = value; }
        public string PackCode { get => packcode; set => packcode = value; }
        public string PackName { get => packname; set => packname = value; }
        public decimal TransactionRate { get => transactionrate; set => transactionrate = value; }
        public Int32 TransactionRateUOMId { get => transactionrateuomid; set => transactionrateuomid = value; }
        /// <summary>
        /// Reads and writes transactionrateUuom. The property and field names differ, so renaming
        /// either one needs care with reflection-based or name-based mapping.
        /// </summary>
        public string TransactionRateUOM { get => transactionrateUuom; set => transactionrateUuom = value; }
        public Int32 TransactionCurrencyId { get => transactioncurrencyid; set => transactioncurrencyid = value; }
        public string TransactionCurrencyCode { get => transactioncurrencycode; set => transactioncurrencycode = value; }
        public string TransactionCurrencyName { get => transactioncurrencyname; set => transactioncurrencyname = value; }
        /// <summary>
        /// The line-level currency id, code, name and conversion are kept separate from the
        /// header's CurrencyId and CurrencyConversion. Nothing forces the two to agree.
        /// </summary>
        public decimal TransactionCurrencyConversion { get => transactioncurrencyconversion; set => transactioncurrencyconversion = value; }
        public decimal Rate { get => rate; set => rate = value; }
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
        public short GraceDays { get => gracedays; set => gracedays = value; }
        /// <summary>
        /// Reads and writes requirededliverydate. When unset it returns DateTime.MinValue, as does
        /// PlanDeliveryDate beside it.
        /// </summary>
        public DateTime RequiredDeliveryDate { get => requirededliverydate; set => requirededliverydate = value; }
        public DateTime PlanDeliveryDate { get => plandeliverydate; set => plandeliverydate = value; }
        /// <summary>
        /// Reads and writes goodQuantity. Good, rejected, rework and other quantities are not
        /// required to add up to any line quantity.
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
        /// Reads and writes itemcostcaluefc, the differently spelled backing field, and not
        /// itemcostvalue, which backs ItemCostValue.
        /// </summary>
        public decimal ItemCostValueFC { get => itemcostcaluefc; set => itemcostcaluefc = value; }
        public decimal ItemRealisationValueFC { get => itemrealisationvaluefc; set => itemrealisationvaluefc = value; }
        public decimal ItemNetValueFC { get => itemnetvaluefc; set => itemnetvaluefc = value; }
        public Int32 QualityRecordType { get => qualityrecordtype; set => qualityrecordtype = value; }
        public Int32 NumberOfSamples { get => numberofsamples; set => numberofsamples = value; }
        public Int32 QualityStatus { get => qualitystatus; set => qualitystatus = value; }
        public decimal QualityDebitRate { get => qualitydebitrate; set => qualitydebitrate = value; }
        public decimal QualityCreditRate { get => qualitycreditrate; set => qualitycreditrate = value; }
        public string QualityRemarks { get => qualityremarks; set => qualityremarks = value; }
        public Int32 DRCRStatus { get => drcrstatus; set => drcrstatus = value; }
        public Int16 CostCenterAllocCostCategorySlNo { get => costcenteralloccostcategoryslno; set => costcenteralloccostcategoryslno = value; }
        public Int32 CostCenterAllocCostCategoryId { get => costcenteralloccostcategoryid; set => costcenteralloccostcategoryid = value; }
        public string CostCenterAllocCostCategoryCode { get => costcenteralloccostcategorycode; set => costcenteralloccostcategorycode = value; }
        public string CostCenterAllocCostCategoryName { get => costcenteralloccostcategoryname; set => costcenteralloccostcategoryname = value; }
        public Int16 CostCenterAllocSlNo { get => costcenterallocslno; set => costcenterallocslno = value; }
        public Int32 CostCenterAllocCostCenterId { get => costcenteralloccostcenterid; set => costcenteralloccostcenterid = value; }
        public string CostCenterAllocCostCenterCode { get => costcenteralloccostcentercode; set => costcenteralloccostcentercode = value; }
        public string CostCenterAllocCostCenterName { get => costcenteralloccostcentername; set => costcenteralloccostcentername = value; }
        public decimal CostCenterAllocAllocatedQuantity { get => costcenterallocallocatedquantity; set => costcenterallocallocatedquantity = value; }
        public Int32 PreDocumentId { get => predocumentid; set => predocumentid = value; }
        public DateTime PreDocumentDate { get => predocumentdate; set => predocumentdate = value; }
        public string PreDocumentNumber { get => predocumentnumber; set => predocumentnumber = value; }
        public Int32 PrePreDocumentId { get => prepredocumentid; set => prepredocumentid = value; }
        public DateTime PrePreDocumentDate { get => prepredocumentdate; set => prepredocumentdate = value; }
        public string PrePreDocumentNumber { get => prepredocumentnumber; set => prepredocumentnumber = value; }
        public Int32 PackLotLotId { get => packlotlotid; set => packlotlotid = value; }
        /// <summary>
        /// Reads and writes Packlotlotnumber, whose leading capital differs from every other
        /// backing field in the class.
        /// </summary>
        public string PackLotLotNumber { get => Packlotlotnumber; set => Packlotlotnumber = value; }
        public Int32 PackLotPackId { get => packlotpackid; set => packlotpackid = value; }
        public string PackLotPackCode { get => packlotpackcode; set => packlotpackcode = value; }
        public string PackLotPackName { get => packlotpackname; set => packlotpackname = value; }
        public Int32 PackLotNumberOfPacks { get => packlotnumberofpacks; set => packlotnumberofpacks = value; }
        public decimal PackLotGoodQuantity { get => packlotgoodquantity; set => packlotgoodquantity = value; }
        public Int32 BIZTransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public string BIZTransactionTypeCode { get => biztransactiontypecode; set => biztransactiontypecode = value; }
        public Int32 BIZTransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }
        public string BIZTransactionClassCode { get => biztransactionclasscode; set => biztransactionclasscode = value; }
        public Int32 PaymentTermsId { get => paymenttermsid; set => paymenttermsid = value; }
        public string PaymentTermCode { get => paymenttermcode; set => paymenttermcode = value; }
        public string PaymentTermName { get => paymenttermname; set => paymenttermname = value; }
        public string PaymentTermsRemarks { get => paymenttermsremarks; set => paymenttermsremarks = value; }
        public string HeadRemarks { get => headremarks; set => headremarks = value; }
        public Int32 MMChargesDocumentId { get => mmchargesdocumentid; set => mmchargesdocumentid = value; }
        public Int32 MMChargesDocumentDetailId { get => mmchargesdocumentdetailid; set => mmchargesdocumentdetailid = value; }
        public Int32 MMChargesDocumentChargesId { get => mmchargesdocumentchargesid; set => mmchargesdocumentchargesid = value; }
        /// <summary>
        /// MMChargesSlNo is Int32 while ChargeDetailSlNo below is short. Assigning the first to the
        /// second needs a cast, which can wrap outside the Int16 range.
        /// </summary>
        public Int32 MMChargesSlNo { get => mmchargesslno; set => mmchargesslno = value; }
        public Int32 FormulaId { get => formulaid; set => formulaid = value; }
        public string FormulaCode { get => formulacode; set => formulacode = value; }
        public string FormulaName { get => formulaname; set => formulaname = value; }
        public decimal InputValue { get => inputvalue; set => inputvalue = value; }
        /// <summary>
        /// These byte-typed codes accept 0 to 255 with no check that the value matches any known
        /// meaning.
        /// </summary>
        public byte InputType { get => inputtype; set => inputtype = value; }
        public decimal CalculatedOn { get => calculatedon; set => calculatedon = value; }
        public decimal CalculatedValue { get => calculatedvalue; set => calculatedvalue = value; }
        public decimal AmountPlus { get => amountplus; set => amountplus = value; }
        public decimal AmountMinus { get => amountminus; set => amountminus = value; }
        public Int32 ChargeDetailId { get => chargedetailid; set => chargedetailid = value; }
        public Int32 ChargeId { get => chargeid; set => chargeid = value; }
        /// <summary>
        /// A short serial number. Values above 32767 cannot be held and wrap if force-cast in an
        /// unchecked context.
        /// </summary>
        public short ChargeDetailSlNo { get => chargedetailslno; set => chargedetailslno = value; }
        public string Section { get => section; set => section = value; }
        public Int32 ChargeElementId { get => chargeelementId; set => chargeelementId = value; }
        public string ChargeElementCode { get => chargeelementcode; set => chargeelementcode = value; }
        public string ChargeElementName { get => chargeelementname; set => chargeelementname = value; }
        public byte OperationType { get => operationtype; set => operationtype = value; }
        public string ChargeNature { get => chargenature; set => chargenature = value; }
        /// <summary>
        /// Byte flags, not bools. Serialisers and data binders show them as numbers, and a consumer
        /// expecting true or false must convert them itself.
        /// </summary>
        public byte IncludeInCost { get => includeincost; set => includeincost = value; }
        public byte IncludeInRealisation { get => includeinrealisation; set => includeinrealisation = value; }
        public byte InputValueType { get => inputvaluetype; set => inputvaluetype = value; }
        public string InputDataFieldType { get => inputdatafieldtype; set => inputdatafieldtype = value; }
        public Int32 ChargesCurrencyId { get => chargescurrencyid; set => chargescurrencyid = value; }
        public string ChargesCurrencyCode { get => chargescurrencycode; set => chargescurrencycode = value; }
        public string ChargesCurrencyName { get => chargescurrencyname; set => chargescurrencyname = value; }
        public decimal ChargesCurrencyConversion { get => chargescurrencyconversion; set => chargescurrencyconversion = value; }
        /// <summary>
        /// Not derived from CalculatedValue and ChargesCurrencyConversion. It stays 0 unless
        /// assigned directly.
        /// </summary>
        public decimal FCCalculatedValue { get => fccalculatedvalue; set => fccalculatedvalue = value; }
        public string AgentCode { get => agentcode; set => agentcode = value; }
        public string AgentName { get => agentname; set => agentname = value; }
        public string AreaCode { get => areacode; set => areacode = value; }
        public string AreaName { get => areaname; set => areaname = value; }
        public string StateCode { get => statecode; set => statecode = value; }
        public string StateName { get => statename; set => statename = value; }
        public string ItemCategoryCode { get => itemcategorycode; set => itemcategorycode = value; }
        public string ItemCategoryName { get => itemcategoryname; set => itemcategoryname = value; }
        public string ItemSubCategoryCode { get => itemsubcategorycode; set => itemsubcategorycode = value; }
        public string ItemSubCategoryName { get => itemsubcategoryname; set => itemsubcategoryname = value; }
        /// <summary>
        /// Independent of Rate, DiscountAmount and ItemBasicValue. Whatever the builder assigns is
        /// returned unchanged, even if it disagrees with those fields.
        /// </summary>
        public decimal BasicAfterDisc { get => basicafterdisc; set => basicafterdisc = value; }
        /// <summary>
        /// Backed by a long and holds whatever count the builder supplies. Nothing in the class
        /// keeps it in step with how many objects actually exist.
        /// </summary>
        public long NumberOfReocrds { get => numberofreocrds; set => numberofreocrds = value; }
    }
}
