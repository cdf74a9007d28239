/*
 * Holds one flat report row as private fields, each exposed by a property whose getter returns the
 * field and whose setter stores the value unchanged. There is no validation, conversion or derived
 * value anywhere in the class. Data flows one way: the code that builds a row sets whichever
 * properties it has, and readers get the same values back. Nothing is shared between instances,
 * and no call order is needed because every setter is independent. Unset members keep their type
 * defaults: 0 for int and decimal, null for string and DateTime.MinValue for dates.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// One report row for a document register, carrying header details, party, stores, totals and
    /// one payment instrument. Inherits paging fields from ReportPaginationDTO, so each row also
    /// carries those paging values.
    /// </summary>
    public class RegisterWithPaymentDetailsDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Ids are plain int fields, so an id that was never set reads as 0. A reader cannot tell a
        /// missing id from a stored 0; the same holds for every id field further down.
        /// </summary>
        private int documentid;
        /// <summary>
        /// Nothing here makes DocumentId unique across rows. Two rows may carry the same id with
        /// different payment or total fields, and the class neither detects nor merges them.
        /// </summary>
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        /// <summary>
        /// A document number that was never set reads as null, so callers that format or compare it
        /// must allow for null.
        /// </summary>
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// DateTime is a value type, so a date left unset reads as DateTime.MinValue rather than
        /// null. Code that shows or filters these dates has to treat MinValue as "no date".
        /// </summary>
        private DateTime documentdate;
        /// <summary>
        /// The setter stores the DateTime as given, including its Kind, so a UTC value and a local
        /// value both pass through without conversion.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        /// <summary>
        /// The field is declared as String and the property as string. Both name System.String, so
        /// the two types match.
        /// </summary>
        private String referencenumber;
        /// <summary>
        /// ReferenceNumber and ReferenceDate are set separately. A row can hold a number with a
        /// MinValue date, or a real date with a null number.
        /// </summary>
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        private DateTime referencedate;
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        private String partyreferencenumber;
        /// <summary>
        /// The party reference pair is distinct from ReferenceNumber and ReferenceDate. The class
        /// keeps both pairs and copies neither into the other.
        /// </summary>
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        private DateTime partyreferencedate;
        /// <summary>
        /// Like the other dates, PartyReferenceDate reads DateTime.MinValue when the builder
        /// supplies none.
        /// </summary>
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        /// <summary>
        /// The duty paid bill number and date are independent fields. Nothing here keeps them in
        /// step, so either one can be set without the other.
        /// </summary>
        private String dutypaidbillnumber;
        public string DutyPaidBillNumber
        {
            get { return dutypaidbillnumber; }
            set { dutypaidbillnumber = value; }
        }
        private DateTime dutypaidbilldate;
        public DateTime DutyPaidBillDate
        {
            get { return dutypaidbilldate; }
            set { dutypaidbilldate = value; }
        }

        /// <summary>
        /// Each master reference is carried as an id with its code and name. The class never checks
        /// that the three belong to the same record.
        /// </summary>
        private int partyid;
        /// <summary>
        /// PartyId reads 0 on a row that never had it set. So a zero id beside a non-null PartyName
        /// can mean the builder filled only the text fields.
        /// </summary>
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private int partybranchid;
        /// <summary>
        /// The party branch group is independent of the party group. The class does not check that
        /// the branch belongs to PartyId, and setting one group leaves the other untouched.
        /// </summary>
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private string partybranchcode;
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        private string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        private int storeid;
        /// <summary>
        /// StoreId, FromStoreId and ToStoreId each default to 0. A reader choosing which store to
        /// show can therefore test for a non-zero id. For example, a row built with only
        /// FromStoreId = 5 reads StoreId 0 and ToStoreId 0.
        /// </summary>
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        private string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }
        private string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }

        /// <summary>
        /// The from and to stores sit beside StoreId as separate fields. Which of the three is
        /// filled depends on whoever builds the row.
        /// </summary>
        private int fromstoreid;
        public int FromStoreId
        {
            get { return fromstoreid; }
            set { fromstoreid = value; }
        }

        private string fromstorecode;
        public string FromStoreCode
        {
            get { return fromstorecode; }
            set { fromstorecode = value; }
        }
        private string fromstorename;
        public string FromStoreName
        {
            get { return fromstorename; }
            set { fromstorename = value; }
        }

        private int tostoreid;
        public int ToStoreId
        {
            get { return tostoreid; }
            set { tostoreid = value; }
        }

        private string tostorecode;
        public string ToStoreCode
        {
            get { return tostorecode; }
            set { tostorecode = value; }
        }
        private string tostorename;
        public string ToStoreName
        {
            get { return tostorename; }
            set { tostorename = value; }
        }

        private int departmentid;
        /// <summary>
        /// Department, incharge and route each follow the same id, code and name pattern. No link
        /// exists between these groups or with the stores.
        /// </summary>
        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }

        private string departmentcode;
        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }
        private string departmentname;
        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        /// <summary>
        /// The currency fields describe the document currency. The FC-suffixed amounts further down
        /// are the foreign currency counterparts of the plain amounts.
        /// </summary>
        private int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        private string currencycode;
        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        private string currencyname;
        public string CurrencyName
        {
            get { return currencyname; }
            set { currencyname = value; }
        }
        private string currencysymbol;
        /// <summary>
        /// CurrencySymbol is stored as text beside the currency code and name. The class applies it
        /// to none of the decimal amounts, which hold bare numbers.
        /// </summary>
        public string CurrencySymbol
        {
            get { return currencysymbol; }
            set { currencysymbol = value; }
        }

        private string paymenttermcode;
        /// <summary>
        /// The payment term has only code, name and remarks, with no id field, unlike the other
        /// master references in this class. A caller that needs to look it up has only the code to
        /// go on.
        /// </summary>
        public string PaymentTermCode
        {
            get { return paymenttermcode; }
            set { paymenttermcode = value; }
        }
        private string paymenttermname;
        public string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }
        private string paymenttermremarks;
        public string PaymentTermRemarks
        {
            get { return paymenttermremarks; }
            set { paymenttermremarks = value; }
        }

        private int inchargeid;
        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        private string inchargecode;
        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }
        private string inchargename;
        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }

        private int routeid;
        public int RouteId
        {
            get { return routeid; }
            set { routeid = value; }
        }

        private string routecode;
        public string RouteCode
        {
            get { return routecode; }
            set { routecode = value; }
        }
        private string routename;
        public string RouteName
        {
            get { return routename; }
            set { routename = value; }
        }

        private int taxtransactiontypeid;
        /// <summary>
        /// Tax, duty and business transaction types are three separate id, code and name groups.
        /// Setting one has no effect on the others.
        /// </summary>
        public int TaxTransactionTypeId
        {
            get { return taxtransactiontypeid; }
            set { taxtransactiontypeid = value; }
        }

        private string taxtransactiontypecode;
        public string TaxTransactionTypeCode
        {
            get { return taxtransactiontypecode; }
            set { taxtransactiontypecode = value; }
        }
        private string taxtransactiontypename;
        public string TaxTransactionTypeName
        {
            get { return taxtransactiontypename; }
            set { taxtransactiontypename = value; }
        }

        private int dutytransactiontypeid;
        public int DutyTransactionTypeId
        {
            get { return dutytransactiontypeid; }
            set { dutytransactiontypeid = value; }
        }

        private string dutytransactiontypecode;
        public string DutyTransactionTypeCode
        {
            get { return dutytransactiontypecode; }
            set { dutytransactiontypecode = value; }
        }
        private string dutytransactiontypename;
        public string DutyTransactionTypeName
        {
            get { return dutytransactiontypename; }
            set { dutytransactiontypename = value; }
        }

        private int biztransactiontypeid;
        /// <summary>
        /// The casing differs between members: BIZTransactionTypeId uses a capital T, while the
        /// code and name properties use a lowercase t. Binding or mapping by name has to use these
        /// exact spellings.
        /// </summary>
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        private string biztransactiontypecode;
        public string BIZtransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        private string biztransactiontypename;
        public string BIZtransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        private string remarks;
        /// <summary>
        /// Remarks, SpecialInstruction, DeliveryInstructions and DeliveryTerms are free text with
        /// no length or content check in this class.
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private string specialinstruction;
        public string SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }

        private string deliveryinstructions;
        public string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }

        private string deliveryterms;
        public string DeliveryTerms
        {
            get { return deliveryterms; }
            set { deliveryterms = value; }
        }

        private string statusname;
        public string StatusName
        {
            get { return statusname; }
            set { statusname = value; }
        }

        private string modeofpayment;
        /// <summary>
        /// The property name writes "of" in lowercase, ModeofPayment, so binding by name must use
        /// that exact spelling. It is a string separate from InstrumentType and InstrumentName
        /// below, and nothing keeps them consistent.
        /// </summary>
        public string ModeofPayment
        {
            get { return modeofpayment; }
            set { modeofpayment = value; }
        }

        private string shipmenttype;
        /// <summary>
        /// ShipmentType is free text rather than a numeric code. Comparisons with == on it are
        /// ordinal and case-sensitive, so "Air" and "air" differ.
        /// </summary>
        public string ShipmentType
        {
            get { return shipmenttype; }
            set { shipmenttype = value; }
        }

        /// <summary>
        /// Status is a numeric code kept next to StatusName. The class does not keep the two
        /// consistent.
        /// </summary>
        private int status;
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        private int vehicleid;
        /// <summary>
        /// VehicleId and VehicleNumber form a pair with no name field. As elsewhere, the id
        /// defaults to 0 and the number to null.
        /// </summary>
        public int VehicleId
        {
            get { return vehicleid; }
            set { vehicleid = value; }
        }

        private string vehiclenumber;
        public string VehicleNumber
        {
            get { return vehiclenumber; }
            set { vehiclenumber = value; }
        }

        private decimal totalquantity;
        /// <summary>
        /// Quantity and weight are decimal, so a fractional value such as 2.5 is kept exactly.
        /// Summing them in decimal avoids the binary rounding a double would add.
        /// </summary>
        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }

        private decimal totalgrossweight;
        public decimal TotalGrossWeight
        {
            get { return totalgrossweight; }
            set { totalgrossweight = value; }
        }

        /// <summary>
        /// Plus and minus amounts are stored as separate fields, each with an FC twin. The class
        /// computes no net figure from them; TotalNetValue is set from outside like any other
        /// field.
        /// </summary>
        private decimal itemamountplus;
        /// <summary>
        /// Setters accept negative values too, and nothing here fixes the sign convention of the
        /// minus fields. For example, ItemAmountPlus 100 and ItemAmountMinus 10 are just two stored
        /// values. A net of 90 exists only if a caller subtracts them, and it would come out as 110
        /// if the builder had stored the minus amount as -10.
        /// </summary>
        public decimal ItemAmountPlus
        {
            get { return itemamountplus; }
            set { itemamountplus = value; }
        }
        private decimal itemamountplusfc;
        /// <summary>
        /// The suffix is FC in capitals here but Fc on the other foreign currency members.
        /// Serializers and mappers that match names case-sensitively need the exact spelling.
        /// </summary>
        public decimal ItemAmountPlusFC
        {
            get { return itemamountplusfc; }
            set { itemamountplusfc = value; }
        }

        private decimal itemamountminus;
        public decimal ItemAmountMinus
        {
            get { return itemamountminus; }
            set { itemamountminus = value; }
        }
        private decimal itemamountminusfc;
        /// <summary>
        /// From here on the foreign currency members use the suffix Fc. The exceptions are
        /// ItemAmountPlusFC and FinalItemAmountPlusFC, which both use FC.
        /// </summary>
        public decimal ItemAmountMinusFc
        {
            get { return itemamountminusfc; }
            set { itemamountminusfc = value; }
        }

        private decimal otheramountminus;
        /// <summary>
        /// Other amounts are kept apart from item amounts in both directions. A caller that totals
        /// a document has to combine all four plain fields, or all four Fc fields, itself.
        /// </summary>
        public decimal OtherAmountMinus
        {
            get { return otheramountminus; }
            set { otheramountminus = value; }
        }
        private decimal otheramountminusfc;
        public decimal OtherAmountMinusFc
        {
            get { return otheramountminusfc; }
            set { otheramountminusfc = value; }
        }

        private decimal otheramountplus;
        public decimal OtherAmountPlus
        {
            get { return otheramountplus; }
            set { otheramountplus = value; }
        }
        private decimal otheramountplusfc;
        public decimal OtherAmountPlusFc
        {
            get { return otheramountplusfc; }
            set { otheramountplusfc = value; }
        }

        private decimal totalnetvalue;
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }

        private decimal totalnetvaluefc;
        /// <summary>
        /// TotalNetValueFc is set independently of TotalNetValue. The class holds no exchange rate,
        /// so the two cannot be checked or converted against each other here.
        /// </summary>
        public decimal TotalNetValueFc
        {
            get { return totalnetvaluefc; }
            set { totalnetvaluefc = value; }
        }

        private decimal totalitembasicvalue;
        /// <summary>
        /// The basic value totals are separate from the net totals. The class keeps no relation
        /// between TotalItemBasicValue and TotalNetValue.
        /// </summary>
        public decimal TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }

        private decimal totalitembasicvaluefc;
        public decimal TotalItemBasicValueFc
        {
            get { return totalitembasicvaluefc; }
            set { totalitembasicvaluefc = value; }
        }

        /// <summary>
        /// BillValue and DocumentValue are plain settable values. The class derives neither of them
        /// from the totals above.
        /// </summary>
        private decimal billvalue;
        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }
        private decimal documentvalue;
        /// <summary>
        /// DocumentValue sits beside BillValue with no rule relating them. Either may be 0 while
        /// the other is set.
        /// </summary>
        public decimal DocumentValue
        {
            get { return documentvalue; }
            set { documentvalue = value; }
        }

        /// <summary>
        /// The Final* block repeats the totals above field for field. Adding a total to one block
        /// without the other leaves them out of step.
        /// </summary>
        private decimal finaltotalquantity;
        /// <summary>
        /// Final values are not copied from the plain ones. A row whose builder fills only
        /// TotalQuantity = 12 reads FinalTotalQuantity as 0.
        /// </summary>
        public decimal FinalTotalQuantity
        {
            get { return finaltotalquantity; }
            set { finaltotalquantity = value; }
        }

        private decimal finaltotalgrossweight;
        public decimal FinalTotalGrossWeight
        {
            get { return finaltotalgrossweight; }
            set { finaltotalgrossweight = value; }
        }

        private decimal finalitemamountplus;
        public decimal FinalItemAmountPlus
        {
            get { return finalitemamountplus; }
            set { finalitemamountplus = value; }
        }
        private decimal finalitemamountplusfc;
        /// <summary>
        /// This Final property keeps the capital FC of ItemAmountPlusFC, while its Final neighbours
        /// use Fc. Name-based mapping must match each spelling.
        /// </summary>
        public decimal FinalItemAmountPlusFC
        {
            get { return finalitemamountplusfc; }
            set { finalitemamountplusfc = value; }
        }

        private decimal finalitemamountminus;
        public decimal FinalItemAmountMinus
        {
            get { return finalitemamountminus; }
            set { finalitemamountminus = value; }
        }
        private decimal finalitemamountminusfc;
        public decimal FinalItemAmountMinusFc
        {
            get { return finalitemamountminusfc; }
            set { finalitemamountminusfc = value; }
        }

        private decimal finalotheramountminus;
        public decimal FinalOtherAmountMinus
        {
            get { return finalotheramountminus; }
            set { finalotheramountminus = value; }
        }
        private decimal finalotheramountminusfc;
        public decimal FinalOtherAmountMinusFc
        {
            get { return finalotheramountminusfc; }
            set { finalotheramountminusfc = value; }
        }

        private decimal finalotheramountplus;
        public decimal FinalOtherAmountPlus
        {
            get { return finalotheramountplus; }
            set { finalotheramountplus = value; }
        }
        private decimal finalotheramountplusfc;
        public decimal FinalOtherAmountPlusFc
        {
            get { return finalotheramountplusfc; }
            set { finalotheramountplusfc = value; }
        }

        private decimal finaltotalnetvalue;
        /// <summary>
        /// FinalTotalNetValue is stored as given, like TotalNetValue. The class does not compute it
        /// from the Final plus and minus fields.
        /// </summary>
        public decimal FinalTotalNetValue
        {
            get { return finaltotalnetvalue; }
            set { finaltotalnetvalue = value; }
        }

        private decimal finaltotalnetvaluefc;
        public decimal FinalTotalNetValueFc
        {
            get { return finaltotalnetvaluefc; }
            set { finaltotalnetvaluefc = value; }
        }

        private decimal finaltotalitembasicvalue;
        public decimal FinalTotalItemBasicValue
        {
            get { return finaltotalitembasicvalue; }
            set { finaltotalitembasicvalue = value; }
        }

        private decimal finaltotalitembasicvaluefc;
        public decimal FinalTotalItemBasicValueFc
        {
            get { return finaltotalitembasicvaluefc; }
            set { finaltotalitembasicvaluefc = value; }
        }

        private decimal finalbillvalue;
        /// <summary>
        /// FinalBillValue and FinalDocumentValue pair with BillValue and DocumentValue and, like
        /// them, are stored as given.
        /// </summary>
        public decimal FinalBillValue
        {
            get { return finalbillvalue; }
            set { finalbillvalue = value; }
        }
        private decimal finaldocumentvalue;
        public decimal FinalDocumentValue
        {
            get { return finaldocumentvalue; }
            set { finaldocumentvalue = value; }
        }

        /// <summary>
        /// InstrumentType is an int code, and InstrumentTypeName and InstrumentName are separate
        /// text fields. Together with InstrumentAmount they describe a single payment instrument
        /// per row, so a document paid by several instruments needs several rows.
        /// </summary>
        private int instrumenttype;
        /// <summary>
        /// InstrumentType is an int, so it reads 0 when unset. The class gives no meaning to any
        /// code and does not match it to InstrumentTypeName.
        /// </summary>
        public int InstrumentType
        {
            get { return instrumenttype; }
            set { instrumenttype = value; }
        }

        private string instrumenttypename;
        public string InstrumentTypeName
        {
            get { return instrumenttypename; }
            set { instrumenttypename = value; }
        }
        private string instrumentname;
        /// <summary>
        /// InstrumentName is independent of InstrumentTypeName. Either can be null while the other
        /// is set.
        /// </summary>
        public string InstrumentName
        {
            get { return instrumentname; }
            set { instrumentname = value; }
        }

        private decimal instrumentamount;
        /// <summary>
        /// InstrumentAmount has no Fc twin and no Final twin, and nothing checks it against
        /// BillValue or DocumentValue. Suppose two rows carry the same document with BillValue 500
        /// and InstrumentAmount 300 and 200. Summing BillValue across them gives 1000, counting the
        /// document twice, while summing InstrumentAmount gives 500.
        /// </summary>
        public decimal InstrumentAmount
        {
            get { return instrumentamount; }
            set { instrumentamount = value; }
        }
    }
}
