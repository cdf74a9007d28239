/*
 * Carries one flat row that joins a document's header data with one charge element's data. The
 * header part covers dates and numbers, party, branch, stores, allocation, tax and duty types, two
 * parallel sets of totals (plain and FC-suffixed), weights and copy counts. The charge part covers
 * code, name, calculated value, plus and minus amounts, input type and value, and a serial number.
 * Each property passes straight through to its private field except tinnumber, an auto-property
 * with no declared field, and CSTNumber, whose field is vatcstnumber. No total is computed from
 * another here, so whatever values are assigned are returned unchanged and nothing keeps them
 * consistent.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class DocumentLevelChargesReportDTO
    {
        /// <summary>
        /// Numeric fields set to 0 here would be 0 anyway by default; the explicit initialisers
        /// change nothing but make the starting value visible.
        /// </summary>
        private int documentid = 0;
        /// <summary>
        /// Dates without an initialiser hold DateTime.MinValue until assigned, so an unfilled date
        /// reads as that minimum rather than as null.
        /// </summary>
        private DateTime documentdate;

        private string documentnumber;

        private DateTime referencedate;

        private string referencenumber;

        private DateTime dutypaidbilldate;

        private string dutypaidbillnumber;

        /// <summary>
        /// Ids default to 0, so a row whose party, branch, store or allocation was never set
        /// reports id 0, not a missing value.
        /// </summary>
        private int partyid = 0;

        private string accountcode;

        private string accountname;

        private int partybranchid = 0;

        private string partybranchcode;

        private string partybranchname;

        private int storeid = 0;

        private string storecode;

        private string storename;

        private int fromstoreid = 0;

        private string fromstorecode;

        private string fromstorename;

        private int tostoreid = 0;

        private string tostorecode;

        private string tostorename;

        private int allocationid = 0;

        private string allocationname;

        private string description;

        /// <summary>
        /// Totals use decimal, so sums of money and quantities assigned to them keep exact decimal
        /// digits; no arithmetic on them happens in this type.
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

        /// <summary>
        /// DocumentValue is not derived from TotalNetValue and RoundOff here; if both are set,
        /// nothing checks that they add up.
        /// </summary>
        private decimal documentvalue = 0;

        private int currencyid = 0;

        private string currencycode;

        private string currencyname;

        /// <summary>
        /// CurrencyConversion starts at 0 and is only stored; no plain total is converted into its
        /// FC counterpart using it.
        /// </summary>
        private decimal currencyconversion = 0;

        /// <summary>
        /// The FC-suffixed totals mirror the plain totals field for field but are independent
        /// fields, so setting one set leaves the other at 0.
        /// </summary>
        private decimal totalitembasicvaluefc = 0;

        private decimal totalitemamountplusfc = 0;

        private decimal totalitemamountminusfc = 0;

        private decimal totalotheramountplusfc = 0;

        private decimal totalotheramountminusfc = 0;

        private decimal totalnetvaluefc = 0;

        private decimal roundofffc = 0;

        private decimal documentvaluefc = 0;

        /// <summary>
        /// Gross, tare and net weight are kept separately; nothing enforces net equals gross minus
        /// tare, so for gross 120 and tare 20 net stays 0 unless it is set to 100.
        /// </summary>
        private decimal totalgrossweight = 0;

        private decimal totaltareweight = 0;

        private decimal totalnetweight = 0;

        /// <summary>
        /// Int16 copy counts have no initialiser and default to 0; a larger int assigned through a
        /// cast wraps in an unchecked context.
        /// </summary>
        private Int16 nooforiginalcopy;

        private Int16 noofcopytaken;

        private decimal documentrealisationvalue = 0;

        private decimal totalitemgrossvalue = 0;

        private decimal totalitemgrossvaluefc = 0;

        private decimal documentcostvalue = 0;

        private decimal documentrealisationvaluefc = 0;

        private int taxtransactiontypeid = 0;

        private string taxtransactiontypecode;

        private string taxtransactiontypename;

        private int dutytransactiontypeid = 0;

        private string dutytransactiontypecode;

        private string dutytransactiontypename;

        private DateTime lrdate;

        private string lrnumber;

        private int inchargeid = 0;

        private string inchargecode;

        private string inchargename;

        private int biztransactiontypeid = 0;

        private string biztransactiontypecode;

        private int biztransactionclassid = 0;

        private string biztransactionclasscode;

        private int paymenttermsid = 0;

        private string headremarks;

        private string chargeelementcode;

        private string chargeelementname;

        /// <summary>
        /// calculatedvalue has no initialiser but still defaults to 0 as a decimal field.
        /// </summary>
        private decimal calculatedvalue;

        private decimal amountplus = 0;

        private decimal amountminus = 0;

        /// <summary>
        /// inputtype is a byte, so it holds 0 to 255; an int cast to it in an unchecked context
        /// keeps only its low 8 bits, so 256 becomes 0.
        /// </summary>
        private byte inputtype = 0;

        private decimal inputvalue = 0;

        private string excisecodenumber;

        private string vattinnumber;

        /// <summary>
        /// This field is exposed as CSTNumber, not under a name matching the field, so search for
        /// CSTNumber when tracing it.
        /// </summary>
        private string vatcstnumber;

        private string exciseregnumber;

        /// <summary>
        /// basicafterdisc has no initialiser and starts at 0 like the other decimal fields.
        /// </summary>
        private decimal basicafterdisc;

        /// <summary>
        /// chargeslno is an int, while SlNo in the other two types is Int16, so copying this value
        /// into those needs an explicit cast that can wrap above 32767.
        /// </summary>
        private int chargeslno = 0;

        /// <summary>
        /// ChargeSlNo is declared ahead of the other properties; declaration order has no effect on
        /// behaviour.
        /// </summary>
        public int ChargeSlNo
        {
            get { return chargeslno;  }
            set { chargeslno = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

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

        /// <summary>
        /// DutyPaidBillNumber and DutyPaidBillDate appear here in the reverse of their field order;
        /// each still maps only to its own field.
        /// </summary>
        public string DutyPaidBillNumber
        {
            get { return dutypaidbillnumber; }
            set { dutypaidbillnumber = value; }
        }

        public DateTime DutyPaidBillDate
        {
            get { return dutypaidbilldate; }
            set { dutypaidbilldate = value; }
        }
 
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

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

        public int FromStoreId
        {
            get { return fromstoreid;}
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

        public string ExciseRegNumber
        {
            get { return exciseregnumber; }
            set { exciseregnumber = value; }
        }

        public string VATTinNumber
        {
            get { return vattinnumber; }
            set { vattinnumber = value; }
        }

        public string ExciseCodeNumber
        {
            get { return excisecodenumber; }
            set { excisecodenumber = value; }
        }

        /// <summary>
        /// CSTNumber reads and writes vatcstnumber; there is no separate cstnumber field, so this
        /// is the only way to reach that value.
        /// </summary>
        public string CSTNumber
        {
            get { return vatcstnumber; }
            set { vatcstnumber = value; }
        }

        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value;  }
        }

        public string Description
        {
            get { return description;  }
            set { description = value; }
        }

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
            get { return totalitemamountplus;}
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
            get { return totalnetvalue;  }
            set { totalnetvalue = value; }
        }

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
            get { return currencyname;  }
            set { currencyname = value; }
        }

        /// <summary>
        /// Stores the conversion value as given; a value of 0 is accepted and no range is enforced.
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

        /// <summary>
        /// DocumentValueFC, like DocumentValue, is only stored and is not computed from the FC
        /// totals or RoundOffFC.
        /// </summary>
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

        /// <summary>
        /// The realisation and cost values are independent of DocumentValue; nothing here links or
        /// recalculates them.
        /// </summary>
        public decimal DocumentRealisationValue
        {
            get {return documentrealisationvalue ; }
            set { documentrealisationvalue = value; }
        }

        public decimal TotalItemGrossValue
        {
            get { return totalitemgrossvalue; }
            set { totalitemgrossvalue = value; }
        }

        public decimal TotalItemGrossValueFC
        {
            get { return totalitemgrossvaluefc; }
            set { totalitemgrossvaluefc = value; }
        }

        public decimal DocumentCostValue
        {
            get { return documentcostvalue; }
            set { documentcostvalue = value; }
        }

        public decimal DocumentRealisationValueFC
        {
            get { return documentrealisationvaluefc; }
            set { documentrealisationvaluefc = value; }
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

        public string HeadRemarks
        {
            get {  return headremarks; }
            set { headremarks = value; }
        }

        public string ChargeElementCode
        {
            get { return chargeelementcode; }
            set { chargeelementcode = value; }
        }

        public string ChargeElementName
        {
            get { return chargeelementname; }
            set { chargeelementname = value; }
        }

        /// <summary>
        /// CalculatedValue is kept apart from AmountPlus and AmountMinus; setting one leaves the
        /// others as they were.
        /// </summary>
        public decimal CalculatedValue
        {
            get { return calculatedvalue; }
            set { calculatedvalue = value; }
        }

        /// <summary>
        /// AmountPlus and AmountMinus accept any decimal, including negatives; the sign is not
        /// checked, so the split between them relies only on what is assigned.
        /// </summary>
        public decimal AmountPlus
        {
            get { return amountplus; }
            set { amountplus = value; }
        }

        public decimal AmountMinus
        {
            get { return amountminus; }
            set { amountminus = value; }
        }

        /// <summary>
        /// InputType is a byte property; values above 255 cannot be assigned without a cast.
        /// </summary>
        public byte InputType
        {
            get { return inputtype; }  
            set { inputtype = value; }
        }

        public decimal InputValue
        {
            get { return inputvalue; }
            set { inputvalue = value; }
        }

        public decimal BasicAfterDisc
        {
            get { return basicafterdisc; }
            set { basicafterdisc = value; }
        }
        /// <summary>
        /// tinnumber is an auto-property that starts as null and is unrelated to VATTinNumber, so
        /// setting either one leaves the other unchanged.
        /// </summary>
        public string tinnumber {get; set;}

    }
}
