/*
 * Carries one report row as a mutable record in which each public property reads and writes its
 * own private field, and no setter checks or rounds what it receives. The ModeOfDelivery setter
 * alone has a side effect: it rewrites ModeOfDeliveryName from an enum cast, so a custom name has
 * to be assigned after the mode. CurrentMonth and CurrentYear are the only values filled without a
 * caller. They are read from the local clock during construction and can be overwritten later.
 * Paired figures such as base and FC amounts, dates and their month numbers, or ids and their
 * texts sit side by side and are never reconciled.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// A flat row for the pending-orders register. Header, detail, delivery, foreign-currency and
    /// current-month figures all sit on one object, and any field that is never filled keeps its
    /// type default.
    /// </summary>
    public class MMPendingRegisterReportQueryDTO
    {
        /// <summary>
        /// Every int identifier starts at 0, the type default. A source can also supply 0 as a real
        /// value, so reading 0 does not show whether the field was filled or simply left alone.
        /// </summary>
        private int documentid;
        private int biztransactiontypeid;
        /// <summary>
        /// String fields start as null. Code that reads Length or calls a method such as Trim on an
        /// unfilled field throws NullReferenceException, so callers that format these values need a
        /// null check or a coalesce.
        /// </summary>
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int ouid;
        private string oucode;
        private string ouname;
        /// <summary>
        /// DocumentDate, ReferenceDate, the delivery dates and the pre-document dates are all
        /// DateTime values. Each stays DateTime.MinValue when the source gives nothing.
        /// </summary>
        private DateTime documentdate;
        /// <summary>
        /// Document and reference numbers are held as text, so they compare character by character.
        /// In an ordinal sort "10" comes before "9", and a list ordered by DocumentNumber is not in
        /// numeric order unless the texts are padded to equal length.
        /// </summary>
        private string documentnumber;
        private string referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// PeriodId is stored with no link to DocumentDate or DocumentMonth, so a row can carry a
        /// period that does not match its date. Each holds only what the filler assigned.
        /// </summary>
        private int periodid;
        private int partyid;
        private string partycode;
        private string partyname;
        private string partyshortname;
        /// <summary>
        /// PartyBranchId is independent of PartyId. Nothing here checks that the branch belongs to
        /// the party, and changing PartyId leaves the branch, code, name and short name as they
        /// were.
        /// </summary>
        private int partybranchid;
        private int taxtransactiontypeid;
        private string taxtransactiontypecode;
        private string taxtransactiontypename;
        /// <summary>
        /// Decimal fields start at 0m and keep the scale they are given. 12.50m still formats as
        /// 12.50, unlike a double. No rounding to the currency's number of decimals happens
        /// anywhere in this class.
        /// </summary>
        private decimal totalnetvalue;
        private int allocationid;
        private string allocationname;
        private string allocationdescription;
        private string allocationshortname;
        private int departmentid;
        private string departmentcode;
        private string departmentname;
        private int inchargeid;
        private string inchargecode;
        private string inchargename;
        /// <summary>
        /// CurrencyId and the five currency text fields are set separately. Assigning a new
        /// CurrencyId does not reload or clear the code, name, symbol, full text or
        /// CurrencyDecimal, so all six must be written together to stay consistent.
        /// </summary>
        private int currencyid;
        private string currencycode;
        private string currencyname;
        private string currencysymbol;
        private string currencyfull;
        /// <summary>
        /// Held as a string, not a number, so any arithmetic on it needs parsing first.
        /// </summary>
        private string currencydecimal;
        /// <summary>
        /// Backs the DocumentDetailId property.
        /// </summary>
        private int doucmentdetailid;
        /// <summary>
        /// SlNo is a short with a range of -32768 to 32767. Filling it from an int needs an
        /// explicit cast: in an unchecked context 40000 becomes -25536 (40000 minus 65536), and in
        /// a checked context the cast throws OverflowException.
        /// </summary>
        private short slno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        /// <summary>
        /// ActualQuantity, TransactionActualQuantity, PendingQuantity, ScheduleQuantity and
        /// GoodQuantity are separate decimals, and none is derived from another. A pending quantity
        /// larger than the actual one, or a negative one, is stored exactly as given.
        /// </summary>
        private decimal actualquantity;
        /// <summary>
        /// A byte holds 0 to 255 and defaults to 0. This class maps the number to no meaning and no
        /// text, unlike ModeOfDelivery, so any label for it must come from the caller.
        /// </summary>
        private byte stockposttype;
        private decimal transactionactualquantity;
        private string uomcode;
        /// <summary>
        /// Rate is never multiplied by a quantity here. With Rate at 2.5 and ActualQuantity at 4,
        /// ItemNetValue stays 0m until something assigns it, not 10. The same holds for ItemNetCost
        /// and ItemPostedCost.
        /// </summary>
        private decimal rate;
        private decimal itemnetcost;
        private decimal itempostedcost;
        private decimal itemnetvalue;
        /// <summary>
        /// Unfilled delivery dates hold DateTime.MinValue, which sorts before every real date. An
        /// ascending sort on RequiredDeliveryDate or PlanDeliveryDate therefore puts rows without a
        /// date first.
        /// </summary>
        private DateTime requireddeliverydate;
        private DateTime plandeliverydate;
        private string remarks;
        private decimal pendingquantity;
        /// <summary>
        /// ScheduleDate and ScheduleQuantity are stored apart from the required and planned
        /// delivery dates. None of the three is copied from or compared with another.
        /// </summary>
        private DateTime scheduledate;
        private decimal schedulequantity;
        /// <summary>
        /// Only the ModeOfDelivery setter writes this together with ModeOfDeliveryName. Writing the
        /// field directly leaves the name out of step.
        /// </summary>
        private byte modeofdelivery;
        /// <summary>
        /// This field starts as null even though modeofdelivery starts at 0. Field defaults do not
        /// run the ModeOfDelivery setter, so a name appears only after an explicit assignment to
        /// ModeOfDelivery, including an assignment of 0.
        /// </summary>
        private string modeofdeliveryname;
        private decimal ratefc;
        /// <summary>
        /// Delivery terms, delivery instructions and special instruction are free text. They are
        /// stored as given, with no trimming, length limit or null replacement in this class.
        /// </summary>
        private string deliveryterms;
        private string deliveryinstructions;
        /// <summary>
        /// PaymentTermsId and its code, name and remarks are independent fields. Assigning a new id
        /// does not clear or reload the text fields, so a stale name can sit beside a new id.
        /// </summary>
        private int paymenttermsid;
        private string paymenttermscode;
        private string paymenttermsname;
        private string paymenttermsremarks;
        private string specialinstruction;
        /// <summary>
        /// An int, so a negative value is possible if the source supplies one. No range check is
        /// made here.
        /// </summary>
        private int ageing;
        /// <summary>
        /// PreDocument and PrePreDocument each form a separate set of id, date and number. Nothing
        /// links either set to DocumentId or to the other. An unfilled set reads as 0,
        /// DateTime.MinValue and null.
        /// </summary>
        private int predocumentid;
        private DateTime predocumentdate;
        private string predocumentnumber;
        private int prepredocumentid;
        private DateTime prepredocumentdate;
        private string prepredocumentnumber;
        /// <summary>
        /// TotalItemGrossValue is not summed from ItemGrossValue here. If the same header total is
        /// copied onto several rows of one document, summing it over those rows counts it once per
        /// row.
        /// </summary>
        private decimal totalitemgrossvalue;
        private decimal totalitemgrossvaluefc;
        /// <summary>
        /// The destination country, the origin country and the two ports are separate groups of id
        /// and text. No setter checks that an id matches its code or name, or that a port lies in a
        /// given country.
        /// </summary>
        private int tocountryid;
        private string tocountrycode;
        private string tocountryname;
        private decimal documentrealisationvaluefc;
        /// <summary>
        /// Each base amount and its FC twin, such as ItemGrossValue and ItemGrossValueFC, is
        /// assigned on its own. Nothing converts one into the other with RateFC or any other rate,
        /// so both must be filled to be read.
        /// </summary>
        private decimal itemgrossvalue;
        private decimal itemgrossvaluefc;
        private decimal itembasicvaluefc;
        /// <summary>
        /// No setter combines ItemBasicValueFC with the plus and minus amounts. With a basic value
        /// of 100, a plus of 5 and a minus of 3, ItemNetValueFC stays 0m unless it is assigned.
        /// Decimal allows negatives, so the sign is whatever the source sends.
        /// </summary>
        private decimal itemamountplusfc;
        private decimal itemamountminusfc;
        private decimal itemotheramountplusfc;
        private decimal itemotheramountminusfc;
        private decimal itemcostvalue; 
        /// <summary>
        /// No gross weight is derived from the net and tare weights. Both default to 0m, and a tare
        /// larger than the net weight is stored without complaint.
        /// </summary>
        private decimal itemnetweight;
        private decimal itemtareweight;
        private decimal itemcostvaluefc;
        private decimal itemrealisationvaluefc;
        private decimal itemnetvaluefc;
        private int fromcountryid;
        private string fromcountrycode;
        private string fromcountryname;
        private int fromportid;
        private string fromportname;
        private int toportid;
        private string toportname;
        /// <summary>
        /// A byte caps the count at 255. A larger value cannot be stored here and will fail or wrap
        /// in whatever code converts it.
        /// </summary>
        private byte noofdays;
        /// <summary>
        /// GoodQuantity is kept apart from CurrentMonthGoodQuantity. Neither is computed from the
        /// other or from ActualQuantity.
        /// </summary>
        private decimal goodquantity;
        /// <summary>
        /// Read from the local clock once, when the object is constructed, not each time the
        /// property is read. An object built at 23:59 on 31 January keeps month 1 after midnight.
        /// </summary>
        private int currentmonth = Convert.ToInt32(DateTime.Now.ToString("MM"));
        /// <summary>
        /// The year comes from the same construction-time clock reading as the month, so both
        /// describe the moment the row was created. ToString uses the current culture's calendar,
        /// which can give a different year number under a non-Gregorian culture.
        /// </summary>
        private int currentyear = Convert.ToInt32(DateTime.Now.ToString("yyyy"));
        /// <summary>
        /// DocumentMonth has no 1 to 12 check, so a source value of 0 or 13 is stored as it is.
        /// </summary>
        private int documentmonth;
        /// <summary>
        /// SKUId and SKUName are set independently of ItemId and ItemCode. No check ties the SKU to
        /// the item on the same row.
        /// </summary>
        private int skuid;
        private string skuname;
        /// <summary>
        /// ExpectedDateOfDelivery is a fourth delivery date, kept apart from RequiredDeliveryDate,
        /// PlanDeliveryDate and ScheduleDate. It defaults to DateTime.MinValue like them.
        /// </summary>
        private DateTime expecteddateofdelivery;
        private int expectedmonthofdelivery;
        /// <summary>
        /// Int64 leaves room for row counts beyond the int range.
        /// </summary>
        private Int64 row;
        /// <summary>
        /// The three current-month quantities are independent. Nothing checks that good, rejected
        /// and rework quantities add up to ActualQuantity, PendingQuantity or ScheduleQuantity.
        /// </summary>
        private decimal currentmonthgoodquantity;
        private decimal currentmonthrejectedquantity;
        private decimal currentmonthreworkquantity;
        private decimal currentmonthitemnetvalue;
        private decimal actualinwardvalue;
        /// <summary>
        /// The current and next month in these two names are not tied to the CurrentMonth property.
        /// Each decimal holds only what was assigned, and neither moves when CurrentMonth changes.
        /// </summary>
        private decimal expectedinwardvaluecurrentmonth;
        private decimal expectedinwardvaluenextmonth;

        #region Header
        /// <summary>
        /// Like every plain property below, the getter returns the backing field and the setter
        /// stores the value with no check or notification. Values can therefore be changed at any
        /// time after a row has been filled.
        /// </summary>
        public int DocumentId
        {
            get   {
                return documentid;
            }
            set
            {
                documentid = value;
            }
        }
        public int BIZTransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }

        public string BIZTransactionTypeCode
        {
            get
            {
                return biztransactiontypecode;
            }
            set
            {
                biztransactiontypecode = value;
            }
        }

        public string BIZTransactionTypeName
        {
            get
            {
                return biztransactiontypename;
            }
            set
            {
                biztransactiontypename = value;
            }
        }

        public int OUId
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }

        public string OUCode
        {
            get
            {
                return oucode;
            }
            set
            {
                oucode = value;
            }
        }

        public string OUName
        {
            get
            {
                return ouname;
            }
            set
            {
                ouname = value;
            }
        }
        /// <summary>
        /// The stored DateTime keeps its Kind. A value taken from DateTime.Now is Local, while one
        /// built elsewhere may be Unspecified, and this property keeps whichever it was given
        /// without converting time zones.
        /// </summary>
        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                documentdate = value;
            }
        }

        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }

        public string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }

        public DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }

        public int PeriodId
        {
            get
            {
                return periodid;
            }
            set
            {
                periodid = value;
            }
        }

        /// <summary>
        /// PartyId and the three party texts are written separately. Replacing PartyId alone leaves
        /// the old code, name and short name on the row.
        /// </summary>
        public int PartyId
        {
            get
            {
                return partyid;
            }
            set
            {
                partyid = value;
            }
        }

        public string PartyCode
        {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }

        public string PartyName
        {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }

        public string PartyShortName
        {
            get
            {
                return partyshortname;
            }
            set
            {
                partyshortname = value;
            }
        }

        public int PartyBranchId
        {
            get
            {
                return partybranchid;
            }
            set
            {
                partybranchid = value;
            }
        }

        public int TaxTransactionTypeId
        {
            get
            {
                return taxtransactiontypeid;
            }
            set
            {
                taxtransactiontypeid = value;
            }
        }

        public string TaxtransactionTypeCode
        {
            get
            {
                return taxtransactiontypecode;
            }
            set
            {
                taxtransactiontypecode = value;
            }
        }

        public string TaxtransactionTypeName
        {
            get
            {
                return taxtransactiontypename;
            }
            set
            {
                taxtransactiontypename = value;
            }
        }

        /// <summary>
        /// TotalNetValue is stored as assigned and is not recomputed from ItemNetValue or from any
        /// FC figure on the row.
        /// </summary>
        public decimal TotalNetValue
        {
            get
            {
                return totalnetvalue;
            }
            set
            {
                totalnetvalue = value;
            }
        }

        public int AllocationId
        {
            get
            {
                return allocationid;
            }
            set
            {
                allocationid = value;
            }
        }

        public string AllocationName
        {
            get
            {
                return allocationname;
            }
            set
            {
                allocationname = value;
            }
        }

        public string AllocationDescription
        {
            get
            {
                return allocationdescription;
            }
            set
            {
                allocationdescription = value;
            }
        }

        public string AllocationShortName
        {
            get
            {
                return allocationshortname;
            }
            set
            {
                allocationshortname = value;
            }
        }

        public int DepartmentId
        {
            get
            {
                return departmentid;
            }
            set
            {
                departmentid = value;
            }
        }

        public string DepartmentCode
        {
            get
            {
                return departmentcode;
            }
            set
            {
                departmentcode = value;
            }
        }

        public string DepartmentName
        {
            get
            {
                return departmentname;
            }
            set
            {
                departmentname = value;
            }
        }

        public int InchargeId
        {
            get
            {
                return inchargeid;
            }
            set
            {
                inchargeid = value;
            }
        }

        public string InchargeCode
        {
            get
            {
                return inchargecode;
            }
            set
            {
                inchargecode = value;
            }
        }

        public string InchargeName
        {
            get
            {
                return inchargename;
            }
            set
            {
                inchargename = value;
            }
        }

        public int CurrencyId
        {
            get
            {
                return currencyid;
            }
            set
            {
                currencyid = value;
            }
        }

        public string CurrencyCode
        {
            get
            {
                return currencycode;
            }
            set
            {
                currencycode = value;
            }
        }

        public string CurrencyName
        {
            get
            {
                return currencyname;
            }
            set
            {
                currencyname = value;
            }
        }

        public string CurrencySymbol
        {
            get
            {
                return currencysymbol;
            }
            set
            {
                currencysymbol = value;
            }
        }

        public string CurrencyFull
        {
            get
            {
                return currencyfull;
            }
            set
            {
                currencyfull = value;
            }
        }

        /// <summary>
        /// The backing string starts as null. For an unfilled row, Convert.ToInt32(CurrencyDecimal)
        /// returns 0, while int.Parse(CurrencyDecimal) throws ArgumentNullException, so the choice
        /// of conversion decides what happens on empty rows.
        /// </summary>
        public string CurrencyDecimal
        {
            get
            {
                return currencydecimal;
            }
            set
            {
                currencydecimal = value;
            }
        }

        #endregion Header

        #region Detail
        /// <summary>
        /// This is the only member that reads or writes doucmentdetailid.
        /// </summary>
        public int DocumentDetailId
        {
            get
            {
                return doucmentdetailid;
            }
            set
            {
                doucmentdetailid = value;
            }
        }

        public short SlNo
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }

        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        public int ItemCategoryId
        {
            get
            {
                return itemcategoryid;
            }
            set
            {
                itemcategoryid = value;
            }
        }

        public string ItemCategoryCode
        {
            get
            {
                return itemcategorycode;
            }
            set
            {
                itemcategorycode = value;
            }
        }

        public string ItemCategoryName
        {
            get
            {
                return itemcategoryname;
            }
            set
            {
                itemcategoryname = value;
            }
        }

        public decimal ActualQuantity
        {
            get
            {
                return actualquantity;
            }
            set
            {
                actualquantity = value;
            }
        }

        /// <summary>
        /// The stored byte is returned unchanged. The class keeps no name for it and offers no
        /// derived property.
        /// </summary>
        public byte StockPostType
        {
            get
            {
                return stockposttype;
            }
            set
            {
                stockposttype = value;
            }
        }
        public decimal TransactionActualQuantity
        {
            get
            {
                return transactionactualquantity;
            }
            set
            {
                transactionactualquantity = value;
            }
        }


        public string UOMCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }

        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
            }
        }
        public decimal ItemNetCost
        {
            get
            {
                return itemnetcost;
            }
            set
            {
                itemnetcost = value;
            }
        }

        public decimal ItemPostedCost

        {
            get
            {
                return itempostedcost;
            }
            set
            {
                itempostedcost = value;
            }
        }

        public decimal ItemNetValue
        {
            get
            {
                return itemnetvalue;
            }
            set
            {
                itemnetvalue = value;
            }
        }

        public DateTime RequiredDeliveryDate
        {
            get
            {
                return requireddeliverydate;
            }
            set
            {
                requireddeliverydate = value;
            }
        }

        public DateTime PlanDeliveryDate
        {
            get
            {
                return plandeliverydate;
            }
            set
            {
                plandeliverydate = value;
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

        public decimal PendingQuantity
        {
            get
            {
                return pendingquantity;
            }
            set
            {
                pendingquantity = value;
            }
        }

        public DateTime ScheduleDate
        {
            get
            {
                return scheduledate;
            }
            set
            {
                scheduledate = value;
            }
        }

        public decimal ScheduleQuantity
        {
            get
            {
                return schedulequantity;
            }
            set
            {
                schedulequantity = value;
            }
        }

        /// <summary>
        /// In an object initializer the assignments run in the order written. ModeOfDeliveryName
        /// listed after ModeOfDelivery keeps its custom text, but listed before it is replaced by
        /// the enum name.
        /// </summary>
        public byte ModeOfDelivery
        {
            get
            {
                return modeofdelivery;
            }
            set
            {
                // The field is stored before the name is derived, and the cast below reads that
                // field. Both therefore describe the same byte once the setter returns.
                modeofdelivery = value;
                // The name is derived on every assignment of ModeOfDelivery. For example, setting
                // ModeOfDelivery to 1 replaces ModeOfDeliveryName with the enum member name for 1.
                // A byte with no matching enum member gives its digits as text, for example "7".
                // Any ModeOfDeliveryName set before this point is overwritten, so set the name
                // after the mode if a custom text is wanted.
                ModeOfDeliveryName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfDelivery)modeofdelivery).ToString();
            }
        }

        /// <summary>
        /// This setter does not touch ModeOfDelivery, so the two can disagree if only the name is
        /// changed.
        /// </summary>
        public string ModeOfDeliveryName { get => modeofdeliveryname; set => modeofdeliveryname = value; }

        /// <summary>
        /// RateFC is a plain decimal with no link to Rate, to CurrencyId or to any FC amount.
        /// Changing it recomputes nothing.
        /// </summary>
        public decimal RateFC
        {
            get
            {
                return ratefc;
            }
            set
            {
                ratefc = value;
            }
        }

        public string DeliveryTerms
        {
            get
            {
                return deliveryterms;
            }
            set
            {
                deliveryterms = value;
            }
        }

        public string DeliveryInstructions
        {
            get
            {
                return deliveryinstructions;
            }
            set
            {
                deliveryinstructions = value;
            }
        }

        public int PaymentTermsId
        {
            get
            {
                return paymenttermsid;
            }
            set
            {
                paymenttermsid = value;
            }
        }

        public string PaymentTermsCode
        {
            get
            {
                return paymenttermscode;
            }
            set
            {
                paymenttermscode = value;
            }
        }

        public string PaymentTermsName
        {
            get
            {
                return paymenttermsname;
            }
            set
            {
                paymenttermsname = value;
            }
        }

        public string PaymentTermsRemarks
        {
            get
            {
                return paymenttermsremarks;
            }
            set
            {
                paymenttermsremarks = value;
            }
        }

        public string SpecialInstruction
        {
            get
            {
                return specialinstruction;
            }
            set
            {
                specialinstruction = value;
            }
        }

        /// <summary>
        /// Ageing is not computed from DocumentDate, RequiredDeliveryDate or the clock. It holds
        /// only what was assigned.
        /// </summary>
        public int Ageing
        {
            get
            {
                return ageing;
            }
            set
            {
                ageing = value;
            }
        }
        public int PreDocumentId
        {
            get
            {
                return predocumentid;
            }
            set
            {
                predocumentid = value;
            }
        }
        public DateTime PreDocumentDate
        {
            get
            {
                return predocumentdate;
            }
            set
            {
                predocumentdate = value;
            }
        }
        public string PreDocumentNumber
        {
            get
            {
                return predocumentnumber;
            }
            set
            {
                predocumentnumber = value;
            }
        }

        public int PrePreDocumentId
        {
            get
            {
                return prepredocumentid;
            }
            set
            {
                prepredocumentid = value;
            }
        }
        public DateTime PrePreDocumentDate
        {
            get
            {
                return prepredocumentdate;
            }
            set
            {
                prepredocumentdate = value;
            }
        }
        public string PrePreDocumentNumber
        {
            get
            {
                return prepredocumentnumber;
            }
            set
            {
                prepredocumentnumber = value;
            }
        }



        public decimal TotalItemGrossValue
        {
            get
            {
                return totalitemgrossvalue;
            }
            set
            {
                totalitemgrossvalue = value;
            }
        }
        public decimal TotalItemGrossValueFC
        {
            get
            {
                return totalitemgrossvaluefc;
            }
            set
            {
                totalitemgrossvaluefc = value;
            }
        }

        public int ToCountryId
        {
            get
            {
                return tocountryid;
            }
            set
            {
                tocountryid = value;
            }
        }

        public string ToCountryCode
        {
            get
            {
                return tocountrycode;
            }
            set
            {
                tocountrycode = value;
            }
        }

        public string ToCountryName
        {
            get
            {
                return tocountryname;
            }
            set
            {
                tocountryname = value;
            }
        }

        /// <summary>
        /// DocumentRealisationValueFC is not summed from ItemRealisationValueFC. Header and item
        /// realisation figures are stored side by side.
        /// </summary>
        public decimal DocumentRealisationValueFC
        {
            get
            {
                return documentrealisationvaluefc;
            }
            set
            {
                documentrealisationvaluefc = value;
            }
        }

        public decimal ItemGrossValue
        {
            get
            {
                return itemgrossvalue;
            }
            set
            {
                itemgrossvalue = value;
            }
        }

        public decimal ItemGrossValueFC
        {
            get
            {
                return itemgrossvaluefc;
            }
            set
            {
                itemgrossvaluefc = value;
            }
        }

        public decimal ItemBasicValueFC
        {
            get
            {
                return itembasicvaluefc;
            }
            set
            {
                itembasicvaluefc = value;
            }
        }

        public decimal ItemAmountPlusFC
        {
            get
            {
                return itemamountplusfc;
            }
            set
            {
                itemamountplusfc = value;
            }
        }

        public decimal ItemAmountMinusFC
        {
            get
            {
                return itemamountminusfc;
            }
            set
            {
                itemamountminusfc = value;
            }
        }

        public decimal ItemOtherAmountPlusFC
        {
            get
            {
                return itemotheramountplusfc;
            }
            set
            {
                itemotheramountplusfc = value;
            }
        }

        public decimal ItemOtherAmountMinusFC
        {
            get
            {
                return itemotheramountminusfc;
            }
            set
            {
                itemotheramountminusfc = value;
            }
        }

        public decimal ItemCostValue
        {
            get
            {
                return itemcostvalue;
            }
            set
            {
                itemcostvalue = value;
            }
        }

        public decimal ItemNetWeight
        {
            get
            {
                return itemnetweight;
            }
            set
            {
                itemnetweight = value;
            }
        }

        public decimal ItemTareWeight
        {
            get
            {
                return itemtareweight;
            }
            set
            {
                itemtareweight = value;
            }
        }

        public decimal ItemCostValueFC
        {
            get
            {
                return itemcostvaluefc;
            }
            set
            {
                itemcostvaluefc = value;
            }
        }

        public decimal ItemRealisationValueFC
        {
            get
            {
                return itemrealisationvaluefc;
            }
            set
            {
                itemrealisationvaluefc = value;
            }
        }

        public decimal ItemNetValueFC
        {
            get
            {
                return itemnetvaluefc;
            }
            set
            {
                itemnetvaluefc = value;
            }
        }

        public int FromCountryId
        {
            get
            {
                return fromcountryid;
            }
            set
            {
                fromcountryid = value;
            }
        }

        public string FromCountryCode
        {
            get
            {
                return fromcountrycode;
            }
            set
            {
                fromcountrycode = value;
            }
        }

        public string FromCountryName
        {
            get
            {
                return fromcountryname;
            }
            set
            {
                fromcountryname = value;
            }
        }

        public int FromPortId
        {
            get
            {
                return fromportid;
            }
            set
            {
                fromportid = value;
            }
        }

        public string FromPortName
        {
            get
            {
                return fromportname;
            }
            set
            {
                fromportname = value;
            }
        }

        public int ToPortId
        {
            get
            {
                return toportid;
            }
            set
            {
                toportid = value;
            }
        }

        public string ToPortName
        {
            get
            {
                return toportname;
            }
            set
            {
                toportname = value;
            }
        }

        /// <summary>
        /// Storing an int here needs an explicit cast. In an unchecked context, (byte)300 gives 44
        /// because only the low eight bits remain; in a checked context the cast throws
        /// OverflowException.
        /// </summary>
        public byte NoOfDays
        {
            get
            {
                return noofdays;
            }
            set
            {
                noofdays = value;
            }
        }

        public decimal GoodQuantity
        {
            get
            {
                return goodquantity;
            }
            set
            {
                goodquantity = value;
            }
        }

        /// <summary>
        /// Settable, so a caller can replace the construction-time month, for example to report on
        /// another period.
        /// </summary>
        public int CurrentMonth
        {
            // The setter accepts any int, including 0, negative numbers or 13, because nothing
            // here limits it to 1 through 12.
            get
            {
                return currentmonth;
            }
            set
            {
                currentmonth = value;
            }
        }

        /// <summary>
        /// Overriding the year without the month, or the other way round, can pair values that
        /// never occurred together.
        /// </summary>
        public int CurrentYear
        {
            // The month and year initializers each call DateTime.Now separately, month first. A
            // row constructed across midnight at the end of 31 December can therefore pair month
            // 12 with the following year.
            get
            {
                return currentyear;
            }
            set
            {
                currentyear = value;
            }
        }

        /// <summary>
        /// Filled only by assignment. It is not derived from DocumentDate, so the two can differ.
        /// </summary>
        public int DocumentMonth
        {
            // An unfilled DocumentMonth is 0, and a clock-read CurrentMonth is at least 1. A
            // comparison between the two is meaningful only once DocumentMonth has been assigned.
            get
            {
                return documentmonth;
            }
            set
            {
                documentmonth = value;
            }
        }

        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }

        public DateTime ExpectedDateOfDelivery
        {
            get
            {
                return expecteddateofdelivery;
            }
            set
            {
                expecteddateofdelivery = value;
            }
        }

        /// <summary>
        /// Not derived from ExpectedDateOfDelivery either. Each must be set on its own.
        /// </summary>
        public int ExpectedMonthOfDelivery
        {
            // An unfilled value is 0, and nothing keeps it in step with ExpectedDateOfDelivery or
            // limits it to 1 through 12.
            get
            {
                return expectedmonthofdelivery;
            }
            set
            {
                expectedmonthofdelivery = value;
            }
        }

        public Int64 Row
        {
            // Row defaults to 0 and is not numbered automatically. Rows built in a loop all read 0
            // unless the filler assigns each one.
            get
            {
                return row;
            }
            set
            {
                row = value;
            }
        }


        /// <summary>
        /// CurrentMonthGoodQuantity is not filtered by the CurrentMonth property. The figure
        /// reflects only the month the filler had in mind when assigning it.
        /// </summary>
        public decimal CurrentMonthGoodQuantity
        {
            get
            {
                return currentmonthgoodquantity;
            }
            set
            {
                currentmonthgoodquantity = value;
            }
        }

        public decimal CurrentMonthRejectedQuantity
        {
            get
            {
                return currentmonthrejectedquantity;
            }
            set
            {
                currentmonthrejectedquantity = value;
            }
        }

        public decimal CurrentMonthReworkQuantity
        {
            get
            {
                return currentmonthreworkquantity;
            }
            set
            {
                currentmonthreworkquantity = value;
            }
        }

        public decimal CurrentMonthItemNetValue
        {
            get
            {
                return currentmonthitemnetvalue;
            }

            set
            {
                currentmonthitemnetvalue = value;
            }
        }

        /// <summary>
        /// ActualInwardValue is stored apart from the two expected inward values, and no difference
        /// or variance between them is computed here.
        /// </summary>
        public decimal ActualInwardValue
        {
            get
            {
                return actualinwardvalue;
            }

            set
            {
                actualinwardvalue = value;
            }
        }

        public decimal ExpectedInwardValueCurrentMonth
        {
            get
            {
                return expectedinwardvaluecurrentmonth;
            }

            set
            {
                expectedinwardvaluecurrentmonth = value;
            }
        }

        /// <summary>
        /// This value is stored on its own. It is not rolled into ExpectedInwardValueCurrentMonth
        /// when CurrentMonth is changed or when the clock moves into a new month.
        /// </summary>
        public decimal ExpectedInwardValueNextMonth
        {
            get
            {
                return expectedinwardvaluenextmonth;
            }

            set
            {
                expectedinwardvaluenextmonth = value;
            }
        }
        #endregion Detail
    }
}
