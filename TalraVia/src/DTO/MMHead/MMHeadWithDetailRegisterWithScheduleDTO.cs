/*
 * Holds one flat record that places document-level data, line-level item data and several
 * sub-levels side by side in a single mutable class. The document level covers numbers, dates,
 * party, stores, base and foreign-currency totals, and tax and duty types. The item level covers
 * quantities, units, rates, costs, weights and quality results. The sub-levels are schedules,
 * cost-center allocations, previous-document links, pack lots, item aliases and extra register
 * columns. Every public property is a plain read/write wrapper over one private field, with no
 * validation, no computed values and no link between properties. Any consistency between totals,
 * conversions and quantities therefore rests with whoever fills the object. With no nested
 * collections, a document with several lines, schedules or allocations can only be carried as
 * several instances.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// No constructor is declared, so C# supplies a public parameterless one. It leaves every field
    /// at its type default: 0 for numeric fields, null for strings and DateTime.MinValue for dates.
    /// Values arrive only through the setters, in any order, because no setter reads or changes any
    /// other field.
    /// </summary>
    public class MMHeadWithDetailRegisterWithScheduleDTO
    {
        /// <summary>
        /// documentid is a plain int, so an instance whose id was never assigned reads 0, the same
        /// value a caller would see after assigning 0 explicitly.
        /// </summary>
        private int documentid;
        /// <summary>
        /// documentdate is a non-nullable DateTime, so an unassigned date reads as
        /// DateTime.MinValue and cannot be told apart from that value set on purpose; the same
        /// holds for every DateTime field below.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        private DateTime referencedate;
        private string referencenumber;
        /// <summary>
        /// The party is held as an id plus a separate code and name. Nothing ties them together:
        /// assigning a new partyid leaves accountcode and accountname as they were, so the three
        /// can describe different parties if only one is updated.
        /// </summary>
        private int partyid;
        private string accountcode;
        private string accountname;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        /// <summary>
        /// Three independent store triples follow: store, from-store and to-store. No field checks
        /// another, so fromstoreid may equal tostoreid, and storeid need not match either of them.
        /// </summary>
        private int storeid;
        private string storecode;
        private string storename;
        private int fromstoreid;
        private string fromstorecode;
        private string fromstorename;
        private int tostoreid;
        private string tostorecode;
        private string tostorename;
        /// <summary>
        /// Department and allocation ids sit beside their code and name strings in the same way;
        /// allocation carries a name but no code field.
        /// </summary>
        private int departmentid;
        private string departmentcode;
        private string departmentname;
        private int allocationid;
        private string allocationname;
        private string description;
        /// <summary>
        /// Document totals in base currency are stored values, not sums. Setting
        /// totalitembasicvalue to 1000 and totalitemamountplus to 50 leaves totalnetvalue and
        /// documentvalue at whatever was last assigned, which is 0 if nobody set them.
        /// </summary>
        private decimal totalquantity;
        private decimal totalpacks;
        private decimal totalitembasicvalue;
        private decimal totalitemamountplus;
        private decimal totalitemamountminus;
        private decimal totalotheramountplus;
        private decimal totalotheramountminus;
        private decimal totalnetvalue;
        /// <summary>
        /// roundoff and documentvalue are separate fields. No rounding happens here: a decimal such
        /// as 100.456m is kept with all three places until a caller rounds it and stores the
        /// result.
        /// </summary>
        private decimal roundoff;
        private decimal documentvalue;
        /// <summary>
        /// currencyconversion is only stored. None of the FC fields below is computed from it:
        /// changing currencyconversion from 1 to 80 leaves totalnetvaluefc and documentvaluefc
        /// unchanged.
        /// </summary>
        private int currencyid;
        private string currencycode;
        private string currencyname;
        private decimal currencyconversion;
        /// <summary>
        /// The FC fields mirror the base-currency totals above name for name; each pair is
        /// independent, so a base total can change while its FC twin keeps an older value.
        /// </summary>
        private decimal totalitembasicvaluefc;
        private decimal totalitemamountplusfc;
        private decimal totalitemamountminusfc;
        private decimal totalotheramountplusfc;
        private decimal totalotheramountminusfc;
        private decimal totalnetvaluefc;
        private decimal roundofffc;
        private decimal documentvaluefc;
        /// <summary>
        /// The three weight totals are unrelated in code. With totalgrossweight 120 and
        /// totaltareweight 20, totalnetweight still reads 0 until a caller assigns 100 or any other
        /// value.
        /// </summary>
        private decimal totalgrossweight;
        private decimal totaltareweight;
        private decimal totalnetweight;
        /// <summary>
        /// These copy counters are Int16, limited to -32768..32767. Assigning an int needs an
        /// explicit cast, which in an unchecked context wraps: (Int16)40000 yields -25536.
        /// </summary>
        private Int16 nooforiginalcopy;
        private Int16 noofcopytaken;
        /// <summary>
        /// Tax and duty transaction types each use the id, code and name pattern; the duty type has
        /// no stored link to the dutyamount field on the line.
        /// </summary>
        private int taxtransactiontypeid;
        private string taxtransactiontypecode;
        private string taxtransactiontypename;
        private int dutytransactiontypeid;
        private string dutytransactiontypecode;
        private string dutytransactiontypename;
        /// <summary>
        /// lrdate and lrnumber are independent, so a number can be present while the date still
        /// reads DateTime.MinValue.
        /// </summary>
        private DateTime lrdate;
        private string lrnumber;
        private int inchargeid;
        private string inchargecode;
        private string inchargename;
        /// <summary>
        /// Line-level fields start here. slno is Int16 with the same range and cast behaviour as
        /// the copy counters. Nothing checks that two instances for one document carry different
        /// line numbers.
        /// </summary>
        private Int16 slno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// The quantity chain is stored, not derived. With transactionquantity 10 and
        /// quantityconversion 12, actualquantity stays 0; a caller that wants the product 120 has
        /// to assign it.
        /// </summary>
        private decimal transactionquantity;
        private int transactionuomid;
        private string transactionuom;
        private decimal transactionactualquantity;
        private decimal quantityconversion;
        private decimal actualquantity;
        /// <summary>
        /// stockposttype is a bare int with no enumeration attached, so its accepted values are not
        /// defined or checked by this class.
        /// </summary>
        private int stockposttype;
        private decimal itempostedquantity;
        /// <summary>
        /// packquantity is a decimal, while packlotnumberofpacks further down is an int; the two
        /// are not connected in code.
        /// </summary>
        private decimal packquantity;
        private int packid;
        private string packcode;
        private string packname;
        /// <summary>
        /// The rate unit name is held in transactionrateUuom, which backs the TransactionRateUOM
        /// property; search by that field name when tracing reads and writes.
        /// </summary>
        private decimal transactionrate;
        private int transactionrateuomid;
        private string transactionrateUuom;
        /// <summary>
        /// The line's transaction currency is a separate triple plus conversion. No code compares
        /// it with the document currency or derives one conversion from the other.
        /// </summary>
        private int transactioncurrencyid;
        private string transactioncurrencycode;
        private string transactioncurrencyname;
        private decimal transactioncurrencyconversion;
        /// <summary>
        /// Pricing values are separate stored numbers. With rate 50 and discountamount 5,
        /// basicafterdisc is not set to 45 here; it keeps whatever a caller assigned.
        /// </summary>
        private decimal rate;
        private decimal discountamount;
        private decimal itembasiccost;
        /// <summary>
        /// Line plus and minus amounts, both item and other, are not summed into itemnetvalue or
        /// itemgrossvalue by this class.
        /// </summary>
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
        /// <summary>
        /// gracedays is Int16, while daysoverdue below is int. Neither is computed from
        /// requirededliverydate or plandeliverydate.
        /// </summary>
        private Int16 gracedays;
        private DateTime requirededliverydate;
        private DateTime plandeliverydate;
        /// <summary>
        /// goodQuantity, with its capital Q, backs GoodQuantity. The good, rejected, rework and
        /// other quantities are not checked against transactionquantity: 8 + 1 + 3 = 12 against a
        /// quantity of 10 is accepted as is.
        /// </summary>
        private decimal goodQuantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        /// <summary>
        /// dutyamount, balancequantity and balanceduty are stored values; assigning dutyamount does
        /// not reduce or refresh balanceduty.
        /// </summary>
        private decimal dutyamount;
        private decimal balancequantity;
        private decimal balanceduty;
        private decimal itemgrossvalue;
        /// <summary>
        /// Line FC values mirror the base line values by name with no conversion applied. The field
        /// itemcostcaluefc backs the ItemCostValueFC property.
        /// </summary>
        private decimal itembasicvaluefc;
        private decimal itemamountplusfc;
        private decimal itemamountminusfc;
        private decimal itemotheramountplusfc;
        private decimal itemotheramountminusfc;
        private decimal itemgrossvaluefc;
        private decimal itemcostvalue;
        private decimal itemnetweight;
        private decimal itemtareweight;
        private decimal itemcostcaluefc;
        private decimal itemrealisationvaluefc;
        private decimal itemnetvaluefc;
        /// <summary>
        /// Quality fields keep numeric codes as plain ints; what each qualityrecordtype or
        /// qualitystatus value means is not set by this class.
        /// </summary>
        private int qualityrecordtype;
        private int numberofsamples;
        private int qualitystatus;
        private decimal qualitydebitrate;
        private decimal qualitycreditrate;
        private string qualityremarks;
        /// <summary>
        /// drcrstatus is an int with no range check, so any int can be stored.
        /// </summary>
        private int drcrstatus;
        /// <summary>
        /// Schedule fields describe one schedule entry per instance. The schedule party and branch
        /// are independent of the header party, and schedulepartybranchId backs
        /// SchedulePartyBranchId.
        /// </summary>
        private Int16 scheduleslno;
        private int schedulepartyid;
        private string scheduleaccountcode;
        private string scheduleaccountname;
        private int schedulepartybranchId;
        private string schedulepartybranchcode;
        private string schedulepartybranchname;
        private DateTime scheduledate;
        /// <summary>
        /// Schedule quantities are not compared with each other: schedulegoodquantity plus the
        /// rejected, rework and other quantities need not add up to schedulequantity.
        /// </summary>
        private decimal schedulequantity;
        private decimal schedulegoodquantity;
        private decimal schedulerejectedquantity;
        private decimal schedulereworkquantity;
        private decimal scheduleotherquantity;
        private string scheduleremarks;
        /// <summary>
        /// Cost-center allocation has two serial numbers, one for the cost category and one for the
        /// cost center, both Int16; neither is checked for uniqueness.
        /// </summary>
        private Int16 costcenteralloccostcategoryslno;
        private int costcenteralloccostcategoryid;
        private string costcenteralloccostcategorycode;
        private string costcenteralloccostcategoryname;
        private Int16 costcenterallocslno;
        private int costcenteralloccostcenterid;
        private string costcenteralloccostcentercode;
        private string costcenteralloccostcentername;
        /// <summary>
        /// costcenterallocallocatedquantity is not compared with the line quantities, so
        /// allocations on several instances may total more or less than the line.
        /// </summary>
        private decimal costcenterallocallocatedquantity;
        /// <summary>
        /// Two earlier documents are linked by id, date and number. Each field defaults
        /// independently, so a link may have an id of 0 together with a date of DateTime.MinValue.
        /// </summary>
        private int predocumentid;
        private DateTime predocumentdate;
        private string predocumentnumber;
        private int prepredocumentid;
        private DateTime prepredocumentdate;
        private string prepredocumentnumber;
        /// <summary>
        /// The pack-lot field Packlotlotnumber, starting with a capital P, backs PackLotLotNumber.
        /// The pack-lot pack triple is separate from the line's packid, packcode and packname.
        /// </summary>
        private int packlotlotid;
        private string Packlotlotnumber;
        private int packlotpackid;
        private string packlotpackcode;
        private string packlotpackname;
        private int packlotnumberofpacks;
        private decimal packlotgoodquantity;
        /// <summary>
        /// The business transaction type and class carry only an id and a code, with no name field.
        /// </summary>
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private int biztransactionclassid;
        private string biztransactionclasscode;
        /// <summary>
        /// The payment fields use both "terms" and "term" in their names, for example
        /// paymenttermsid beside paymenttermcode; the property names follow the same mix.
        /// </summary>
        private int paymenttermsid;
        private string paymenttermcode;
        private string paymenttermname;
        private string paymenttermsremarks;
        /// <summary>
        /// headremarks is one of several remark strings, alongside description, qualityremarks,
        /// scheduleremarks and paymenttermsremarks; each is stored separately and defaults to null.
        /// </summary>
        private string headremarks;

        /// <summary>
        /// The alias block keeps alternate identifiers for the item. aliasqtyper is a decimal and
        /// aliasstatus an int code, neither validated.
        /// </summary>
        private int aliasid;
        private string aliasname;
        private string aliasdescription;
        private string aliascatalogueno;
        private string aliasdrawingno;
        private decimal aliasqtyper;
        private int aliasstatus;
        private string aliasgroupcode;
        private string aliasgroupname;

        /// <summary>
        /// The register columns for agent, area and state are stored as code and name strings only,
        /// with no id fields.
        /// </summary>
        private string agentcode;
        private string agentname;
        private string areacode;
        private string areaname;
        private string statecode;
        private string statename;

        /// <summary>
        /// Item category and sub-category are code and name strings, not linked to itemid in code.
        /// </summary>
        private string itemcategorycode;
        private string itemcategoryname;
        private string itemsubcategorycode;
        private string itemsubcategoryname;
        /// <summary>
        /// numberofreocrds, a long, backs NumberOfReocrds. The class never counts instances or
        /// rows, so the value is only what a caller assigned, 0 otherwise.
        /// </summary>
        private long numberofreocrds;
        private decimal basicafterdisc;
        /// <summary>
        /// amendmentdate reads DateTime.MinValue until set, like the other dates.
        /// </summary>
        private DateTime amendmentdate;
        /// <summary>
        /// daysoverdue is a plain int, so negative values are stored as given.
        /// </summary>
        private int daysoverdue;
        /// <summary>
        /// The final* values are separate from itemminus, itemplus, itembasicvalue and
        /// itemnetvalue. Assigning one set does not update the other.
        /// </summary>
        private decimal finalitemminus;
        private decimal finalitemplus;
        private decimal finalitembasicvalue;
        private decimal finalitemnetvalue;

        /// <summary>
        /// Returns the stored day count without computing it from any date property, so a reader
        /// sees only the last assigned value.
        /// </summary>
        public int DaysOverdue
        {
            get { return daysoverdue; }
            set { daysoverdue = value; }
        }

        /// <summary>
        /// AmendmentDate is independent of DocumentDate; no ordering between the two is checked.
        /// </summary>
        public DateTime AmendmentDate
        {
            get { return amendmentdate; }
            set { amendmentdate = value; }
        }


        /// <summary>
        /// Reading DocumentId before any assignment returns 0.
        /// </summary>
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        /// <summary>
        /// DocumentDate returns DateTime.MinValue when never assigned.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        /// <summary>
        /// AccountCode and AccountName can be set without PartyId, and the reverse; they are three
        /// separate stores.
        /// </summary>
        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }

        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }

        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
        /// <summary>
        /// FromStoreId and ToStoreId accept any ints, including the same value for both.
        /// </summary>
        public int FromStoreId
        {
            get { return fromstoreid; }
            set { fromstoreid = value; }
        }

        public string FromStoreCode
        {
            get { return fromstorecode; }
            set { fromstorecode = value; }
        }

        public string FromStoreName
        {
            get { return fromstorename; }
            set { fromstorename = value; }
        }
        public int ToStoreId
        {
            get { return tostoreid; }
            set { tostoreid = value; }
        }

        public string ToStoreCode
        {
            get { return tostorecode; }
            set { tostorecode = value; }
        }

        public string ToStoreName
        {
            get { return tostorename; }
            set { tostorename = value; }
        }

        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }

        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }


        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// TotalQuantity and TotalPacks are both decimals, so fractional packs are stored as given.
        /// </summary>
        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }


        public decimal TotalPacks
        {
            get { return totalpacks; }
            set { totalpacks = value; }
        }

        public decimal TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }


        public decimal TotalItemAmountPlus
        {
            get { return totalitemamountplus; }
            set { totalitemamountplus = value; }
        }


        public decimal TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }

        public decimal TotalOtherAmountPlus
        {
            get { return totalotheramountplus; }
            set { totalotheramountplus = value; }
        }

        public decimal TotalOtherAmountMinus
        {
            get { return totalotheramountminus; }
            set { totalotheramountminus = value; }
        }

        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }

        /// <summary>
        /// RoundOff is not applied to DocumentValue; both are read back exactly as assigned.
        /// </summary>
        public decimal RoundOff
        {
            get { return roundoff; }
            set { roundoff = value; }
        }

        public decimal DocumentValue
        {
            get { return documentvalue; }
            set { documentvalue = value; }
        }

        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }


        /// <summary>
        /// CurrencyConversion can be 0 or negative, since the setter stores any decimal.
        /// </summary>
        public decimal CurrencyConversion
        {
            get { return currencyconversion; }
            set { currencyconversion = value; }
        }

        public decimal TotalItemBasicValueFC
        {
            get { return totalitembasicvaluefc; }
            set { totalitembasicvaluefc = value; }
        }

        public decimal TotalItemAmountPlusFC
        {
            get { return totalitemamountplusfc; }
            set { totalitemamountplusfc = value; }
        }

        public decimal TotalItemAmountMinusFC
        {
            get { return totalitemamountminusfc; }
            set { totalitemamountminusfc = value; }
        }

        public decimal TotalOtherAmountPlusFC
        {
            get { return totalotheramountplusfc; }
            set { totalotheramountplusfc = value; }
        }

        public decimal TotalOtherAmountMinusFC
        {
            get { return totalotheramountminusfc; }
            set { totalotheramountminusfc = value; }
        }


        /// <summary>
        /// TotalNetValueFC is independent of TotalNetValue and CurrencyConversion.
        /// </summary>
        public decimal TotalNetValueFC
        {
            get { return totalnetvaluefc; }
            set { totalnetvaluefc = value; }
        }

        public decimal RoundOffFC
        {
            get { return roundofffc; }
            set { roundofffc = value; }
        }

        public decimal DocumentValueFC
        {
            get { return documentvaluefc; }
            set { documentvaluefc = value; }
        }

        public decimal TotalGrossWeight
        {
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }

        public decimal TotalTareWeight
        {
            get { return totaltareweight; }
            set { totaltareweight = value; }
        }

        public decimal TotalNetWeight
        {
            get { return totalnetweight; }
            set { totalnetweight = value; }
        }

        /// <summary>
        /// NoOfOriginalCopy and NoOfCopyTaken are not compared, so the copies taken may exceed the
        /// originals.
        /// </summary>
        public Int16 NoOfOriginalCopy
        {
            get { return nooforiginalcopy; }
            set { nooforiginalcopy = value; }
        }

        public Int16 NoOfCopyTaken
        {
            get { return noofcopytaken; }
            set { noofcopytaken = value; }
        }

        public int TaxTransactionTypeId
        {
            get { return taxtransactiontypeid; }
            set { taxtransactiontypeid = value; }
        }

        public string TaxTransactionTypeCode
        {
            get { return taxtransactiontypecode; }
            set { taxtransactiontypecode = value; }
        }

        public string TaxTransactionTypeName
        {
            get { return taxtransactiontypename; }
            set { taxtransactiontypename = value; }
        }


        public int DutyTransactionTypeId
        {
            get { return dutytransactiontypeid; }
            set { dutytransactiontypeid = value; }
        }

        public string DutyTransactionTypeCode
        {
            get { return dutytransactiontypecode; }
            set { dutytransactiontypecode = value; }
        }

        public string DutyTransactionTypeName
        {
            get { return dutytransactiontypename; }
            set { dutytransactiontypename = value; }
        }


        /// <summary>
        /// LRDate reads DateTime.MinValue while LRNumber may still be null; both are unset
        /// defaults.
        /// </summary>
        public DateTime LRDate
        {
            get { return lrdate; }
            set { lrdate = value; }
        }

        public string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }

        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }

        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }

        // Head Details

        public Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public int ItemId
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

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        /// <summary>
        /// TransactionQuantity accepts negative or zero values, as no setter here checks ranges.
        /// </summary>
        public decimal TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }

        public int TransactionUOMId
        {
            get { return transactionuomid; }
            set { transactionuomid = value; }
        }

        public string TransactionUOM
        {
            get { return transactionuom; }
            set { transactionuom = value; }
        }

        public decimal TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }


        /// <summary>
        /// QuantityConversion is read back exactly as stored; 0 is accepted.
        /// </summary>
        public decimal QuantityConversion
        {
            get { return quantityconversion; }
            set { quantityconversion = value; }
        }

        /// <summary>
        /// ActualQuantity is not refreshed when TransactionQuantity or QuantityConversion change.
        /// </summary>
        public decimal ActualQuantity
        {
            get { return actualquantity; }
            set { actualquantity = value; }
        }

        public int StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }

        public decimal ItemPostedQuantity
        {
            get { return itempostedquantity; }
            set { itempostedquantity = value; }
        }

        public decimal PackQuantity
        {
            get { return packquantity; }
            set { packquantity = value; }
        }

        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }

        public string PackCode
        {
            get { return packcode; }
            set { packcode = value; }
        }

        public string PackName
        {
            get { return packname; }
            set { packname = value; }
        }

        public decimal TransactionRate
        {
            get { return transactionrate; }
            set { transactionrate = value; }
        }

        public int TransactionRateUOMId
        {
            get { return transactionrateuomid; }
            set { transactionrateuomid = value; }
        }

        /// <summary>
        /// TransactionRateUOM reads and writes transactionrateUuom.
        /// </summary>
        public string TransactionRateUOM
        {
            get { return transactionrateUuom; }
            set { transactionrateUuom = value; }
        }

        public int TransactionCurrencyId
        {
            get { return transactioncurrencyid; }
            set { transactioncurrencyid = value; }
        }

        public string TransactionCurrencyCode
        {
            get { return transactioncurrencycode; }
            set { transactioncurrencycode = value; }
        }

        public string TransactionCurrencyName
        {
            get { return transactioncurrencyname; }
            set { transactioncurrencyname = value; }
        }

        public decimal TransactionCurrencyConversion
        {
            get { return transactioncurrencyconversion; }
            set { transactioncurrencyconversion = value; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public decimal DiscountAmount
        {
            get { return discountamount; }
            set { discountamount = value; }
        }

        public decimal ItemBasicCost
        {
            get { return itembasiccost; }
            set { itembasiccost = value; }
        }

        public decimal ItemMinus
        {
            get { return itemminus; }
            set { itemminus = value; }
        }

        public decimal ItemPlus
        {
            get { return itemplus; }
            set { itemplus = value; }
        }

        public decimal ItemOtherMinus
        {
            get { return itemotherminus; }
            set { itemotherminus = value; }
        }

        public decimal ItemOtherPlus
        {
            get { return itemotherplus; }
            set { itemotherplus = value; }
        }


        /// <summary>
        /// ItemNetValue is not recomputed from ItemBasicValue, ItemPlus, ItemMinus or the other
        /// amounts.
        /// </summary>
        public decimal ItemNetValue
        {
            get { return itemnetvalue; }
            set { itemnetvalue = value; }
        }

        public decimal ItemRealisationValue
        {
            get { return itemrealisationvalue; }
            set { itemrealisationvalue = value; }
        }

        public decimal ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }

        public decimal ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }

        public decimal ItemGrossWeight
        {
            get { return itemgrossweight; }
            set { itemgrossweight = value; }
        }

        public decimal ItemBasicValue
        {
            get { return itembasicvalue; }
            set { itembasicvalue = value; }
        }


        public Int16 GraceDays
        {
            get { return gracedays; }
            set { gracedays = value; }
        }

        /// <summary>
        /// RequiredDeliveryDate and PlanDeliveryDate are not compared; a plan date before or after
        /// the required date is stored as given.
        /// </summary>
        public DateTime RequiredDeliveryDate
        {
            get { return requirededliverydate; }
            set { requirededliverydate = value; }
        }

        public DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }


        /// <summary>
        /// GoodQuantity reads and writes goodQuantity.
        /// </summary>
        public decimal GoodQuantity
        {
            get { return goodQuantity; }
            set { goodQuantity = value; }
        }

        public decimal RejectedQuantity
        {
            get { return rejectedquantity; }
            set { rejectedquantity = value; }
        }

        public decimal ReworkQuantity
        {
            get { return reworkquantity; }
            set { reworkquantity = value; }
        }

        public decimal OtherQuantity
        {
            get { return otherquantity; }
            set { otherquantity = value; }
        }

        public decimal DutyAmount
        {
            get { return dutyamount; }
            set { dutyamount = value; }
        }

        /// <summary>
        /// BalanceQuantity is a stored value that is not reduced when other quantities change.
        /// </summary>
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }

        public decimal BalanceDuty
        {
            get { return balanceduty; }
            set { balanceduty = value; }
        }

        public decimal ItemGrossValue
        {
            get { return itemgrossvalue; }
            set { itemgrossvalue = value; }
        }

        public decimal ItemBasicValueFC
        {
            get { return itembasicvaluefc; }
            set { itembasicvaluefc = value; }
        }

        public decimal ItemAmountPlusFC
        {
            get { return itemamountplusfc; }
            set { itemamountplusfc = value; }
        }

        public decimal ItemAmountMinusFC
        {
            get { return itemamountminusfc; }
            set { itemamountminusfc = value; }
        }


        public decimal ItemOtherAmountPlusFC
        {
            get { return itemotheramountplusfc; }
            set { itemotheramountplusfc = value; }
        }

        public decimal ItemOtherAmountMinusFC
        {
            get { return itemotheramountminusfc; }
            set { itemotheramountminusfc = value; }
        }
        public decimal ItemGrossValueFC
        {
            get { return itemgrossvaluefc; }
            set { itemgrossvaluefc = value; }
        }

        public decimal ItemCostValue
        {
            get { return itemcostvalue; }
            set { itemcostvalue = value; }
        }

        public decimal ItemNetWeight
        {
            get { return itemnetweight; }
            set { itemnetweight = value; }
        }

        public decimal ItemTareWeight
        {
            get { return itemtareweight; }
            set { itemtareweight = value; }
        }

        /// <summary>
        /// ItemCostValueFC reads and writes itemcostcaluefc.
        /// </summary>
        public decimal ItemCostValueFC
        {
            get { return itemcostcaluefc; }
            set { itemcostcaluefc = value; }
        }

        public decimal ItemRealisationValueFC
        {
            get { return itemrealisationvaluefc; }
            set { itemrealisationvaluefc = value; }
        }

        public decimal ItemNetValueFC
        {
            get { return itemnetvaluefc; }
            set { itemnetvaluefc = value; }
        }

        public int QualityRecordType
        {
            get { return qualityrecordtype; }
            set { qualityrecordtype = value; }
        }

        public int NumberOfSamples
        {
            get { return numberofsamples; }
            set { numberofsamples = value; }
        }

        public int QualityStatus
        {
            get { return qualitystatus; }
            set { qualitystatus = value; }
        }
        public decimal QualityDebitRate
        {
            get { return qualitydebitrate; }
            set { qualitydebitrate = value; }
        }


        public decimal QualityCreditRate
        {
            get { return qualitycreditrate; }
            set { qualitycreditrate = value; }
        }


        public string QualityRemarks
        {
            get { return qualityremarks; }
            set { qualityremarks = value; }
        }


        /// <summary>
        /// DRCRStatus stores any int.
        /// </summary>
        public int DRCRStatus
        {
            get { return drcrstatus; }
            set { drcrstatus = value; }
        }



        /// <summary>
        /// ScheduleSlNo is Int16; an int source value needs a cast, with the same wrapping as the
        /// other Int16 members.
        /// </summary>
        public Int16 ScheduleSlNo
        {
            get { return scheduleslno; }
            set { scheduleslno = value; }
        }

        public int SchedulePartyId
        {
            get { return schedulepartyid; }
            set { schedulepartyid = value; }
        }

        public string ScheduleAccountCode
        {
            get { return scheduleaccountcode; }
            set { scheduleaccountcode = value; }
        }

        public string ScheduleAccountName
        {
            get { return scheduleaccountname; }
            set { scheduleaccountname = value; }
        }

        /// <summary>
        /// SchedulePartyBranchId reads and writes schedulepartybranchId.
        /// </summary>
        public int SchedulePartyBranchId
        {
            get { return schedulepartybranchId; }
            set { schedulepartybranchId = value; }
        }

        public string SchedulePartyBranchCode
        {
            get { return schedulepartybranchcode; }
            set { schedulepartybranchcode = value; }
        }

        public string SchedulePartyBranchName
        {
            get { return schedulepartybranchname; }
            set { schedulepartybranchname = value; }
        }

        public DateTime ScheduleDate
        {
            get { return scheduledate; }
            set { scheduledate = value; }
        }

        /// <summary>
        /// ScheduleQuantity is not compared with the line's TransactionQuantity.
        /// </summary>
        public decimal ScheduleQuantity
        {
            get { return schedulequantity; }
            set { schedulequantity = value; }
        }


        public decimal ScheduleGoodQuantity
        {
            get { return schedulegoodquantity; }
            set { schedulegoodquantity = value; }
        }


        public decimal ScheduleRejectedQuantity
        {
            get { return schedulerejectedquantity; }
            set { schedulerejectedquantity = value; }
        }

        public decimal ScheduleReworkQuantity
        {
            get { return schedulereworkquantity; }
            set { schedulereworkquantity = value; }
        }

        public decimal ScheduleOtherQuantity
        {
            get { return scheduleotherquantity; }
            set { scheduleotherquantity = value; }
        }

        public string ScheduleRemarks
        {
            get { return scheduleremarks; }
            set { scheduleremarks = value; }
        }


        public Int16 CostCenterAllocCostCategorySlNo
        {
            get { return costcenteralloccostcategoryslno; }
            set { costcenteralloccostcategoryslno = value; }
        }

        public int CostCenterAllocCostCategoryId
        {
            get { return costcenteralloccostcategoryid; }
            set { costcenteralloccostcategoryid = value; }
        }

        public string CostCenterAllocCostCategoryCode
        {
            get { return costcenteralloccostcategorycode; }
            set { costcenteralloccostcategorycode = value; }
        }

        public string CostCenterAllocCostCategoryName
        {
            get { return costcenteralloccostcategoryname; }
            set { costcenteralloccostcategoryname = value; }
        }


        public Int16 CostCenterAllocSlNo
        {
            get { return costcenterallocslno; }
            set { costcenterallocslno = value; }
        }

        public int CostCenterAllocCostCenterId
        {
            get { return costcenteralloccostcenterid; }
            set { costcenteralloccostcenterid = value; }
        }

        public string CostCenterAllocCostCenterCode
        {
            get { return costcenteralloccostcentercode; }
            set { costcenteralloccostcentercode = value; }
        }

        public string CostCenterAllocCostCenterName
        {
            get { return costcenteralloccostcentername; }
            set { costcenteralloccostcentername = value; }
        }

        /// <summary>
        /// CostCenterAllocAllocatedQuantity is not summed or checked across instances.
        /// </summary>
        public decimal CostCenterAllocAllocatedQuantity
        {
            get { return costcenterallocallocatedquantity; }
            set { costcenterallocallocatedquantity = value; }
        }

        public int PreDocumentId
        {
            get { return predocumentid; }
            set { predocumentid = value; }
        }

        public DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }

        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }



        /// <summary>
        /// The PrePreDocument values are separate from the PreDocument values; either link can be
        /// filled while the other keeps its defaults.
        /// </summary>
        public int PrePreDocumentId
        {
            get { return prepredocumentid; }
            set { prepredocumentid = value; }
        }

        public DateTime PrePreDocumentDate
        {
            get { return prepredocumentdate; }
            set { prepredocumentdate = value; }
        }

        public string PrePreDocumentNumber
        {
            get { return prepredocumentnumber; }
            set { prepredocumentnumber = value; }
        }

        public int PackLotLotId
        {
            get { return packlotlotid; }
            set { packlotlotid = value; }
        }


        /// <summary>
        /// PackLotLotNumber reads and writes Packlotlotnumber.
        /// </summary>
        public string PackLotLotNumber
        {
            get { return Packlotlotnumber; }
            set { Packlotlotnumber = value; }
        }

        public int PackLotPackId
        {
            get { return packlotpackid; }
            set { packlotpackid = value; }
        }

        public string PackLotPackCode
        {
            get { return packlotpackcode; }
            set { packlotpackcode = value; }
        }

        public string PackLotPackName
        {
            get { return packlotpackname; }
            set { packlotpackname = value; }
        }

        /// <summary>
        /// PackLotNumberOfPacks is an int, so fractional pack counts cannot be held here, unlike
        /// PackQuantity.
        /// </summary>
        public int PackLotNumberOfPacks
        {
            get { return packlotnumberofpacks; }
            set { packlotnumberofpacks = value; }
        }

        public decimal PackLotGoodQuantity
        {
            get { return packlotgoodquantity; }
            set { packlotgoodquantity = value; }
        }

        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }

        public string BIZTransactionClassCode
        {
            get { return biztransactionclasscode; }
            set { biztransactionclasscode = value; }
        }

        public int PaymentTermsId
        {
            get { return paymenttermsid; }
            set { paymenttermsid = value; }
        }

        public string PaymentTermCode
        {
            get { return paymenttermcode; }
            set { paymenttermcode = value; }
        }

        public string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }

        public string PaymentTermsRemarks
        {
            get { return paymenttermsremarks; }
            set { paymenttermsremarks = value; }
        }
        public string HeadRemarks
        {
            get { return headremarks; }
            set { headremarks = value; }
        }
        /// <summary>
        /// NumberOfReocrds holds only what was assigned; the class does not count anything itself.
        /// </summary>
        public long NumberOfReocrds
        {
            get { return numberofreocrds; }
            set { numberofreocrds = value; }
        }

        public decimal FinalItemMinus
        {
            get { return finalitemminus; }
            set { finalitemminus = value; }
        }

        public decimal FinalItemPlus
        {
            get { return finalitemplus; }
            set { finalitemplus = value; }
        }

        public decimal FinalItemBasicValue
        {
            get { return finalitembasicvalue; }
            set { finalitembasicvalue = value; }
        }

        /// <summary>
        /// FinalItemNetValue does not update ItemNetValue, and the reverse also holds.
        /// </summary>
        public decimal FinalItemNetValue
        {
            get { return finalitemnetvalue; }
            set { finalitemnetvalue = value; }
        }

        public int AliasId
        {
            get { return aliasid; }
            set { aliasid = value; }
        }


        public string AliasName
        {
            get { return aliasname; }
            set { aliasname = value; }
        }

        public string AliasDescription
        {
            get { return aliasdescription; }
            set { aliasdescription = value; }
        }

        public string AliasCatalogueNo
        {
            get { return aliascatalogueno; }
            set { aliascatalogueno = value; }
        }

        public string AliasDrawingNo
        {
            get { return aliasdrawingno; }
            set { aliasdrawingno = value; }
        }

        /// <summary>
        /// AliasQtyPer is a decimal with no range check; 0 and negatives are stored.
        /// </summary>
        public decimal AliasQtyPer
        {
            get { return aliasqtyper; }
            set { aliasqtyper = value; }
        }

        /// <summary>
        /// AliasStatus is a bare int code.
        /// </summary>
        public int AliasStatus
        {
            get { return aliasstatus; }
            set { aliasstatus = value; }
        }

        public string AliasGroupCode
        {
            get { return aliasgroupcode; }
            set { aliasgroupcode = value; }
        }


        public string AliasGroupName
        {
            get { return aliasgroupname; }
            set { aliasgroupname = value; }
        }

        // Register Additional parameter.
        public string AgentCode
        {
            get { return agentcode; }
            set { agentcode = value; }
        }

        public string AgentName
        {
            get { return agentname; }
            set { agentname = value; }
        }

        public string AreaCode
        {
            get { return areacode; }
            set { areacode = value; }
        }

        public string AreaName
        {
            get { return areaname; }
            set { areaname = value; }
        }

        public string StateCode
        {
            get { return statecode; }
            set { statecode = value; }
        }

        public string StateName
        {
            get { return statename; }
            set { statename = value; }
        }


        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }

        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }

        public string ItemSubCategoryCode
        {
            get { return itemsubcategorycode; }
            set { itemsubcategorycode = value; }
        }

        public string ItemSubCategoryName
        {
            get { return itemsubcategoryname; }
            set { itemsubcategoryname = value; }
        }

        /// <summary>
        /// BasicAfterDisc is not derived from Rate, DiscountAmount or ItemBasicValue.
        /// </summary>
        public decimal BasicAfterDisc
        {
            get { return basicafterdisc; }
            set { basicafterdisc = value; }
        }

    }
}
