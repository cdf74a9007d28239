/*
 * Holds one report row as a mutable set of private fields, each behind a public get/set property,
 * and does no querying or arithmetic of its own. Related figures are never derived from one
 * another: base, FC and GC amounts, Final and unprefixed values, dates and their month numbers,
 * and ids and their codes are all stored exactly as assigned, so the code that fills a row must
 * keep them consistent. Only three things happen without a caller asking. Construction stamps
 * CurrentMonth from the local clock and ModifiedOn from the UTC clock, and setting ModeOfDelivery
 * also rewrites ModeOfDeliveryName through an enum cast. Any member left unassigned reads 0,
 * DateTime.MinValue or null, except Label and Destination, which read empty.
 */
using Evrenia.DevadminDAL.DTO.Enum;
using Evrenia.DevadminDAL.DTO.Base;
using System;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// One flat row of the pending register without delivery schedules: header, line, party,
    /// currency, pending quantities and values, and contact fields sit side by side so a report can
    /// bind to a single list. Paging settings come from the ReportPaginationDTO base.
    /// </summary>
    public class MMPendingRegisterReportQueryWithOutScheduleDTO : ReportPaginationDTO
    {
        //Head

        private int documentid;
        /// <summary>
        /// Transaction type and class each come as an id, code and name trio. The three members are
        /// stored independently, so setting the id neither fills nor clears the code or name, and a
        /// partly filled row can show 0 next to a non-null code.
        /// </summary>
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// The class trio is not tied to the type trio by any check here, so any combination of
        /// type and class ids is stored as given.
        /// </summary>
        private int biztransactionclassid;
        private string biztransactionclasscode;
        private string biztransactionclassname;
        /// <summary>
        /// OU id, code and name follow the same id, code and name pattern, with 0 and null as their
        /// unset values.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;
        /// <summary>
        /// DateTime fields without an initializer start at DateTime.MinValue, so an unfilled date
        /// shows as 01/01/0001 rather than blank unless the report layer checks for it.
        /// </summary>
        private DateTime documentdate;
        /// <summary>
        /// DocumentNumber is a string, so sorting by it is textual: under ordinal comparison "10"
        /// sorts before "9", and a consumer that wants numeric order has to parse it first.
        /// </summary>
        private string documentnumber;
        /// <summary>
        /// Reference and party reference each pair a string number with a date. Either half can be
        /// set alone, and an unset date reads as DateTime.MinValue next to a null number.
        /// </summary>
        private string referencenumber;
        private DateTime referencedate;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        /// <summary>
        /// PeriodId is a bare int with no matching code or name anywhere in this row.
        /// </summary>
        private int periodid;
        /// <summary>
        /// Party identity is spread over id, code, name and short name. The branch is held here
        /// only as PartyBranchId; its code and name sit far below as PartyBranchCode and
        /// PartyBranchName, in separate fields that the id does not fill.
        /// </summary>
        private int partyid;
        private string partycode;
        private string partyname;
        private string partyshortname;
        private int partybranchid;
        /// <summary>
        /// The tax transaction type uses the id, code and name trio; see the property declarations
        /// for the exact spelling of its code and name properties.
        /// </summary>
        private int taxtransactiontypeid;
        private string taxtransactiontypecode;
        private string taxtransactiontypename;
        /// <summary>
        /// TotalNetValue is a header total in base amounts. Nothing here sums line values into it,
        /// so on a row for one line of a multi-line document it can differ from that line's
        /// ItemNetValue.
        /// </summary>
        private decimal totalnetvalue;
        /// <summary>
        /// Allocation carries a name, description and short name but no code field, unlike
        /// department and incharge below.
        /// </summary>
        private int allocationid;
        private string allocationname;
        private string allocationdescription;
        private string allocationshortname;
        /// <summary>
        /// Department and incharge each use the id, code and name trio, stored independently like
        /// the others.
        /// </summary>
        private int departmentid;
        private string departmentcode;
        private string departmentname;
        private int inchargeid;
        private string inchargecode;
        private string inchargename;
        /// <summary>
        /// Currency comes as six members: id, code, name, symbol, a full text and CurrencyDecimal.
        /// CurrencyDecimal is a string, so any code that rounds amounts by it must parse it first,
        /// and a null or non-numeric text fails that parse.
        /// </summary>
        private int currencyid;
        private string currencycode;
        private string currencyname;
        private string currencysymbol;
        private string currencyfull;
        private string currencydecimal;
        /// <summary>
        /// The field name is spelled this way; DocumentDetailId is its only accessor.
        /// </summary>
        private int doucmentdetailid;
        /// <summary>
        /// A short, so serial numbers above 32767 cannot be held.
        /// </summary>
        private short slno;
        /// <summary>
        /// Item identity is id, code and name, followed by category id, code and name. Subcategory
        /// and item group appear further down as code and name pairs without ids.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int itemcategoryid;
        private string itemcategorycode;
        private string itemcategoryname;
        /// <summary>
        /// Line fields start here; DocumentDetailId with SlNo identifies the line within the
        /// document.
        /// </summary>
        private decimal actualquantity;
        /// <summary>
        /// StockPostType is free text; nothing here limits it to a fixed set of values.
        /// </summary>
        private string stockposttype;
        /// <summary>
        /// TransactionActualQuantity is held apart from ActualQuantity, and neither is derived from
        /// the other; the class keeps no ratio or unit conversion between them.
        /// </summary>
        private decimal transactionactualquantity;
        /// <summary>
        /// UOMCode is the only unit member, with no id or name, and it applies to no quantity by
        /// any link kept here.
        /// </summary>
        private string uomcode;
        /// <summary>
        /// Rate, RateFC and RateGC are three independent decimals. No product of a rate and a
        /// conversion factor is computed, so changing one leaves the other two as they were.
        /// </summary>
        private decimal rate;
        /// <summary>
        /// ItemNetCost and ItemPostedCost are separate cost figures. FinalItemNetCost and
        /// FinalItemPostedCost below are separate again, and FinalPostedCost is a third posted-cost
        /// member with a field of its own.
        /// </summary>
        private decimal itemnetcost;
        private decimal itempostedcost;
        private decimal itemnetvalue;
        /// <summary>
        /// Required, plan and expected delivery dates are three separate DateTime fields, each
        /// DateTime.MinValue until assigned, with no ordering check between them.
        /// </summary>
        private DateTime requireddeliverydate;
        private DateTime plandeliverydate;
        /// <summary>
        /// Remarks sits with the line fields. DetailRemarks, QualityRemarks and PaymentTermsRemarks
        /// further down are separate strings, so text written to one does not appear in the others.
        /// </summary>
        private string remarks;
        /// <summary>
        /// Pending quantities and values are split into good, rework, rejected and other buckets,
        /// each quantity stored next to its value.
        /// </summary>
        private decimal pendingquantity;
        private decimal pendingvalue;
        private decimal pendingreworkquantity;
        private decimal pendingreworkvalue;
        private decimal pendingrejectedquantity;
        private decimal pendingrejectedvalue;
        private decimal pendingotherquantity;
        private decimal pendingothervalue;
        /// <summary>
        /// PendingQuantity is not computed from the four buckets. A row with good 6, rework 2,
        /// rejected 1 and other 1 reads PendingQuantity as whatever was assigned, which equals 10
        /// only if the filling code set it so.
        /// </summary>
        private decimal pendinggoodquantity;
        private decimal pendinggoodvalue;
        /// <summary>
        /// Agent id, code and name form another independent trio, each 0 or null until set.
        /// </summary>
        private int agentid;
        private string agentcode;
        private string agentname;
        /// <summary>
        /// Stored as a byte so it can be cast to the ModeOfDelivery enum in the property setter.
        /// </summary>
        private byte modeofdelivery;
        /// <summary>
        /// Null until ModeOfDelivery is first assigned, even though the byte already reads 0. A
        /// freshly constructed row therefore shows no mode name rather than the name of enum value
        /// 0.
        /// </summary>
        private string modeofdeliveryname;

        private decimal ratefc;
        /// <summary>
        /// Delivery terms, delivery instructions and special instruction are free-text strings that
        /// start null and are not combined anywhere in this class.
        /// </summary>
        private string deliveryterms;
        private string deliveryinstructions;
        /// <summary>
        /// Payment terms carry id, code, name and remarks; the id is not used to look up the other
        /// three here.
        /// </summary>
        private int paymenttermsid;
        private string paymenttermscode;
        private string paymenttermsname;
        private string paymenttermsremarks;
        private string specialinstruction;
        /// <summary>
        /// Two earlier documents are recorded, each by id, date and number: the Pre set and the
        /// PrePre set. No lookup links them, so a row can carry a PreDocumentId of 0 next to a
        /// non-null PreDocumentNumber.
        /// </summary>
        private int predocumentid;
        private DateTime predocumentdate;
        private string predocumentnumber;
        private int prepredocumentid;
        private DateTime prepredocumentdate;
        private string prepredocumentnumber;
        /// <summary>
        /// Header gross totals in base and FC amounts; no line gross value is summed into either of
        /// them here.
        /// </summary>
        private decimal totalitemgrossvalue;
        private decimal totalitemgrossvaluefc;
        /// <summary>
        /// The destination country comes as id, code and name. The from-country further down has
        /// the same shape, while ports have only an id and a name.
        /// </summary>
        private int tocountryid;
        private string tocountrycode;
        private string tocountryname;
        /// <summary>
        /// DocumentRealisationValueFC is a header figure; its GC counterpart is
        /// DocumentRealisationValueGC, and there is no base-amount header realisation member.
        /// </summary>
        private decimal documentrealisationvaluefc;

        /// <summary>
        /// No formula links the line amounts to each other here. Setting ItemBasicValueFC to 100
        /// leaves ItemGrossValueFC at its previous value, which is 0 on a fresh row.
        /// </summary>
        private decimal itemgrossvalue;
        private decimal itemgrossvaluefc;
        private decimal itembasicvaluefc;
        private decimal itemamountplusfc;
        private decimal itemamountminusfc;
        private decimal itemotheramountplusfc;
        private decimal itemotheramountminusfc;
        private decimal itemcostvalue;
        /// <summary>
        /// Net and tare weights are plain decimals with no unit member and no check between them.
        /// FinalItemNetWeight and FinalItemTareWeight are separate fields that these do not fill.
        /// </summary>
        private decimal itemnetweight;
        private decimal itemtareweight;
        private decimal itemcostvaluefc;
        private decimal itemrealisationvaluefc;
        private decimal itemnetvaluefc;

        /// <summary>
        /// The from-country uses the same id, code and name trio as the to-country, with no check
        /// that the two differ.
        /// </summary>
        private int fromcountryid;
        private string fromcountrycode;
        private string fromcountryname;
        /// <summary>
        /// Ports keep only an id and a name; there is no port code field for either end.
        /// </summary>
        private int fromportid;
        private string fromportname;
        private int toportid;
        private string toportname;

        /// <summary>
        /// A byte, so the range is 0 to 255; assigning a larger int needs an explicit cast, which
        /// wraps (for example 300 becomes 44) unless done in a checked context.
        /// </summary>
        private byte noofdays;
        /// <summary>
        /// These four quantities are separate from the Pending buckets above, so setting
        /// GoodQuantity leaves PendingGoodQuantity unchanged, and the reverse also holds.
        /// </summary>
        private decimal goodquantity;
        private decimal rejectedquantity;
        private decimal reworkquantity;
        private decimal otherquantity;
        /// <summary>
        /// Taken from the local clock once, when the object is constructed, as a month number 1 to
        /// 12 (for example a row built in March holds 3); it does not move if the object outlives
        /// the month, and it is not the month of any document date.
        /// </summary>
        private int currentmonth = Convert.ToInt32(DateTime.Now.ToString("MM"));
        
        /// <summary>
        /// DocumentMonth is not derived from DocumentDate. A row dated in July reads DocumentMonth
        /// 0 until it is set to 7, so any comparison with CurrentMonth needs both filled.
        /// </summary>
        private int documentmonth;

        /// <summary>
        /// SKU id, name and code are a separate identity from ItemId, ItemCode and ItemName, and
        /// neither set fills the other.
        /// </summary>
        private int skuid;
        private string skuname;
        private string skucode;

        private DateTime expecteddateofdelivery;
        /// <summary>
        /// Like DocumentMonth, an int that starts at 0 and is not read from ExpectedDateOfDelivery.
        /// </summary>
        private int expectedmonthofdelivery;
        /// <summary>
        /// Starts as an empty string rather than null, so string operations on Label do not need a
        /// null check until a caller assigns null.
        /// </summary>
        private string label = "";

        /// <summary>
        /// ProductDescription, ItemDescription and, further down, AliasItemDescription are three
        /// independent strings, each null until set.
        /// </summary>
        private string productdescription;
        private string itemdescription;
        /// <summary>
        /// The Final fields are separate from the matching unprefixed fields and are not computed
        /// from them here; whatever fills the row must set both.
        /// </summary>
        private decimal finalitemnetvalue;
        /// <summary>
        /// Only values get Final counterparts per bucket: there are final good, rework, rejected
        /// and other values, but the sole final quantity is FinalPendingQty.
        /// </summary>
        private decimal finalpendingqty;
        private decimal finalpostedcost;
        private decimal finalitemnetcost;
        private decimal finalitemgrossvalue;
        private decimal finalitemgrossvaluefc;
        /// <summary>
        /// FinalInputValue and FinalOutputValue pair with InputValue and OutputValue further down,
        /// with no copying between the final and unprefixed members.
        /// </summary>
        private decimal finalinputvalue;
        private decimal finaloutputvalue;
        private decimal finalitempostedcost;
        private decimal finalpendingvalue;
        private decimal finalpendinggoodvalue;
        private decimal finalpendingreworkvalue;
        private decimal finalpendingrejectedvalue;
        private decimal finalpendingothervalue;
        
        private decimal finalitembasicvaluefc;
        private decimal finalitemcostvalue;
        private decimal finalitemnetweight;
        private decimal finalitemtareweight;
        private decimal finalitemcostvaluefc;
        private decimal finalitemrealisationvaluefc;
        private decimal finalitemnetvaluefc;
        /// <summary>
        /// BillValue is a header amount and BillValueDetail a line amount, with GC versions in
        /// BillValueGC and BillValueDetailGC; none of the four is derived from another here.
        /// </summary>
        private decimal billvalue;
        private decimal billvaluedetail;

        /// <summary>
        /// Item group has a code and a name only; no group id is held.
        /// </summary>
        private string itemgroupcode;
        private string itemgroupname;

        /// <summary>
        /// Creator and modifier are held as names, not ids. ModifiedOn is the only audit timestamp,
        /// and its default is the construction time of this object unless a caller assigns another.
        /// </summary>
        private string createdbyname;
        private string modifiedbyname;

        private string qualityremarks;
        /// <summary>
        /// Excise register last number and page number are ints starting at 0, so an unset register
        /// reads as page 0 rather than as missing.
        /// </summary>
        private int exciseregisterlastno;
        private int exciseregisterpageno;
        /// <summary>
        /// ReasonName stands alone, while DetailReasonId, DetailReasonCode and DetailReasonName
        /// further down form a separate trio; one does not fill the other.
        /// </summary>
        private string reasonname;

        /// <summary>
        /// PendingValueFC and PendingValueGC sit beside PendingValue as separate amounts; no
        /// conversion factor is applied between them.
        /// </summary>
        private decimal pendingvaluefc;

        private decimal advanceamount;
        /// <summary>
        /// State and area are code and name pairs with no ids.
        /// </summary>
        private string statecode;
        private string statename;
        private string areacode;
        private string areaname;
        private string itemsubcategorycode;
        private string itemsubcategoryname;

        /// <summary>
        /// Cost center follows the id, code and name trio, stored independently.
        /// </summary>
        private int costcenterid;
        private string costcentercode;
        private string costcentername;

        /// <summary>
        /// Base-amount realisation value for the line; the FC and GC versions are separate fields
        /// that it does not feed.
        /// </summary>
        private decimal itemrealisationvalue;
        /// <summary>
        /// DeliveryStatus is a string while StatusofDelivery below is an int; the two are
        /// independent, and setting one leaves the other as it was.
        /// </summary>
        private string deliverystatus;

        private int detailreasonid;
        private string detailreasoncode;
        private string detailreasonname;
        /// <summary>
        /// Line status, item status and HeadDocumentStatus are free-text strings; no shared set of
        /// values is enforced on them here.
        /// </summary>
        private string documentdetailstatus;
        private string itemstatus;
        private string detailremarks;

        private int statusofdelivery;
        private string headdocumentstatus;
        /// <summary>
        /// BasicAfterDisc is stored as given; no discount is applied to any basic value in this
        /// class to produce it.
        /// </summary>
        private decimal basicafterdisc;

        private string partybranchcode;
        private string partybranchname;
        /// <summary>
        /// PendingBalanceQuantity, PendingQuantity and FinalPendingQty are three separate fields,
        /// so the same row can hold three different numbers in them.
        /// </summary>
        private decimal pendingbalancequantity;

        /// <summary>
        /// A second party tied to the item, with id, code and name independent of PartyId,
        /// PartyCode and PartyName.
        /// </summary>
        private string itempartycode;
        private string itempartyname;
        private int itempartyid;
        /// <summary>
        /// AmendmentSlNo is an int, unlike SlNo, which is a short, so copying AmendmentSlNo into
        /// SlNo needs an explicit cast.
        /// </summary>
        private int amendmentslno;
        private decimal inputvalue;
        private decimal outputvalue;
        /// <summary>
        /// NoOfDaysPending is backed by this int, while NoOfDays above is a byte. The two are not
        /// linked, and only the int can hold a count above 255 or below 0.
        /// </summary>
        private int noofdaypending;

        /// <summary>
        /// Fields ending in GC hold group-currency amounts, FC foreign-currency amounts, and
        /// unsuffixed ones the base amounts; none is converted inside this class.
        /// </summary>
        private decimal gccurrencyconversion;
        /// <summary>
        /// Header GC totals for basic, plus, minus, other plus, other minus, net, round-off,
        /// document value, gross, realisation, cost and bill are stored as given. None is summed
        /// from the line GC fields.
        /// </summary>
        private decimal totalitembasicvaluegc;
        private decimal totalitemamountplusgc;
        private decimal totalitemamountminusgc;
        private decimal totalotheramountplusgc;
        private decimal totalotheramountminusgc;
        private decimal totalnetvaluegc;
        /// <summary>
        /// RoundOffGC has no base or FC counterpart in this row.
        /// </summary>
        private decimal roundoffgc;
        private decimal documentvaluegc;
        private decimal totalitemgrossvaluegc;
        private decimal documentrealisationvaluegc;
        private decimal documentcostvaluegc;
        private decimal billvaluegc;

        /// <summary>
        /// Closed quantity and closing values in base and GC; there is no FC closing value, and
        /// nothing here subtracts ClosedQuantity from any pending quantity.
        /// </summary>
        private decimal closedquantity;
        private decimal closingvalue;
        private decimal closingvaluegc;

        /// <summary>
        /// DetailGCCurrencyConversion reads and writes this line-level rate, kept apart from the
        /// header rate in gccurrencyconversion.
        /// </summary>
        private decimal gccurrencyconversiondetail;
        /// <summary>
        /// Line GC amounts run beside the FC line amounts above and add cost and realisation
        /// values. Each is stored as assigned; DetailGCCurrencyConversion is never multiplied in.
        /// </summary>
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

        private decimal pendingvaluegc;

        /// <summary>
        /// Store uses an id, code and name trio, stored independently.
        /// </summary>
        private string storecode;
        private string storename;
        private int storeid;
        /// <summary>
        /// Defaults to UTC at construction, while CurrentMonth uses local time, so near midnight at
        /// a month end the two can fall in different months.
        /// </summary>
        private DateTime modifiedon = DateTime.UtcNow;
        /// <summary>
        /// MFGDate and ExpiryDate are separate DateTime fields with no ordering check, so an expiry
        /// earlier than manufacture is stored as given; both read DateTime.MinValue until set.
        /// </summary>
        private DateTime mfgdate;
        private DateTime expirydate;
        /// <summary>
        /// D1 to D5 are five separate decimals, each 0 until set, with no relation kept between
        /// them or to any other field.
        /// </summary>
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        /// <summary>
        /// FreeQuantity is separate from ActualQuantity and the pending quantities; it is not added
        /// to or subtracted from them here.
        /// </summary>
        private decimal freequantity;
        /// <summary>
        /// SizeValue is text, so a size of 10 is held as the string "10" and compares as text, not
        /// as a number.
        /// </summary>
        private string sizevalue;

        //contact table


        private string contactname;
        /// <summary>
        /// ContactName and ContactFirstName are separate strings; neither is split from or joined
        /// into the other.
        /// </summary>
        private string contactfirstname;
        /// <summary>
        /// The contact has two mail fields, ContactMailId and ContactAddressMail, and OpenMail
        /// below is a third; all three are independent.
        /// </summary>
        private string contactmailid;
        /// <summary>
        /// new DateTime() is DateTime.MinValue, the same as leaving the field unset; callers cannot
        /// tell a missing birth date from one that was never assigned.
        /// </summary>
        private DateTime contactdob = new DateTime();

        /// <summary>
        /// ContactAddress is a single text field next to five numbered line fields. Filling the
        /// lines does not build ContactAddress, and filling ContactAddress does not split into the
        /// lines.
        /// </summary>
        private string contactaddress;
        private string contactaddressline1;
        private string contactaddressline2;
        private string contactaddressline3;
        private string contactaddressline4;
        private string contactaddressline5;
        /// <summary>
        /// Phone and mobile are strings, so leading zeros and symbols such as + are kept as typed.
        /// </summary>
        private string contactaddressphone;
        private string contactaddressmobile;
        private string contactaddressmail;

        /// <summary>
        /// The Open fields are separate from the contact fields and are not filled from them here.
        /// </summary>
        private string openphone;
        /// <summary>
        /// OpenPhone, OpenName and OpenMail each start null, unlike Destination beside them.
        /// </summary>
        private string openname;
        private string openmail;
        /// <summary>
        /// Starts as an empty string rather than null, unlike the other contact and open fields,
        /// which start null.
        /// </summary>
        private string destination = "";

        //lspack
        private string packcode;
        /// <summary>
        /// Pack has a code and a name only; no pack id is held.
        /// </summary>
        private string packname;

        /// <summary>
        /// StockGoodQuantity is separate from GoodQuantity and PendingGoodQuantity, and no value
        /// flows between them.
        /// </summary>
        private decimal stockgoodquantity;

        /// <summary>
        /// Alias catalogue number, alias description and alias drawing number are separate from
        /// ItemDescription and DrawingNumber. The item alias group below has a code and a name
        /// only.
        /// </summary>
        private string aliascataloguenumber;
        private string aliasitemdescription;
        private string aliasdrawingnumber;

        private string itemaliasgroupcode;
        private string itemaliasgroupname;
        private string drawingnumber;

        /// <summary>
        /// The properties below are plain get and set pairs; ModeOfDelivery is the only one with a
        /// side effect.
        /// </summary>
        public decimal PendingBalanceQuantity
        {
            // The getter returns the field as last written, so negative and zero quantities come
            // back unchanged.
            get { return pendingbalancequantity; }
            set { pendingbalancequantity = value; }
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
        public int ItemPartyId
        {
            get { return itempartyid; }
            set { itempartyid = value; }

        }

        /// <summary>
        /// AdvanceAmount is a plain decimal, stored with no currency member of its own beside it.
        /// </summary>
        public decimal AdvanceAmount
        {
            get { return advanceamount; }
            set { advanceamount = value; }
        }
         /// <summary>
         /// Any int is accepted, including 0 and negative numbers; the short SlNo is not updated
         /// from it.
         /// </summary>
         public int AmendmentSlNo
        {
            get { return amendmentslno; }
            set { amendmentslno = value; }
        }
        public string CreatedByName
        {
            get { return createdbyname; }
            set { createdbyname = value; }
        }
        public string ModifiedByName
        {
            get { return modifiedbyname; }
            set { modifiedbyname = value; }
        }
        /// <summary>
        /// Setting BillValue leaves BillValueDetail, BillValueGC and BillValueDetailGC unchanged.
        /// </summary>
        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }
        public decimal BillValueDetail
        {
            get { return billvaluedetail; }
            set { billvaluedetail = value; }
        }
        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }
        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }
        /// <summary>
        /// Reads and writes only its own field, so setting ItemNetValueFC does not change this
        /// value.
        /// </summary>
        public decimal FinalItemNetValueFC
        {
            get { return finalitemnetvaluefc; }
            set { finalitemnetvaluefc = value; }
        }
        public decimal FinalItemRealisationValueFC
        {
            get { return finalitemrealisationvaluefc; }
            set { finalitemrealisationvaluefc = value; }
        }
        public decimal FinalItemCostValueFC
        {
            get { return finalitemcostvaluefc; }
            set { finalitemcostvaluefc = value; }
        }
        public decimal FinalItemTareWeight
        {
            get { return finalitemtareweight; }
            set { finalitemtareweight = value; }
        }
        public decimal FinalItemNetWeight
        {
            get { return finalitemnetweight; }
            set { finalitemnetweight = value; }
        }
        public decimal FinalItemCostValue
        {
            get { return finalitemcostvalue; }
            set { finalitemcostvalue = value; }
        }
        public decimal FinalItemBasicValueFC
        {
            get { return finalitembasicvaluefc; }
            set { finalitembasicvaluefc = value; }
        }
        public decimal FinalPendingOtherValue
        {
            get { return finalpendingothervalue; }
            set { finalpendingothervalue = value; }
        }
        public decimal FinalPendingRejectedValue
        {
            get { return finalpendingrejectedvalue; }
            set { finalpendingrejectedvalue = value; }
        }
        public decimal FinalPendingReworkValue
        {
            get { return finalpendingreworkvalue; }
            set { finalpendingreworkvalue = value; }
        }
        public decimal FinalPendingGoodValue
        {
            get { return finalpendinggoodvalue; }
            set { finalpendinggoodvalue = value; }
        }
        /// <summary>
        /// FinalPendingValue is not recomputed from the four final bucket values; a row needs each
        /// of them assigned.
        /// </summary>
        public decimal FinalPendingValue
        {
            get { return finalpendingvalue; }
            set { finalpendingvalue = value; }
        }
        public decimal FinalItemNetCost
        {
            get { return finalitemnetcost; }
            set { finalitemnetcost = value; }
        }
        public decimal FinalItemPostedCost
        {
            get { return finalitempostedcost; }
            set { finalitempostedcost = value; }
        }
        public decimal FinalItemNetValue
        {
            get { return finalitemnetvalue; }
            set { finalitemnetvalue = value; }
        }
        /// <summary>
        /// FinalPendingQty is a decimal, so fractional pending quantities such as 2.5 are kept
        /// exactly.
        /// </summary>
        public decimal FinalPendingQty
        {
            get { return finalpendingqty; }
            set { finalpendingqty = value; }
        }
        public decimal FinalPostedCost
        {
            get { return finalpostedcost; }
            set { finalpostedcost = value; }
        }
        public decimal FinalItemGrossValue
        {
            get { return finalitemgrossvalue; }
            set { finalitemgrossvalue = value; }
        }
        public decimal FinalItemGrossValueFC
        {
            get { return finalitemgrossvaluefc; }
            set { finalitemgrossvaluefc = value; }
        }
        public decimal FinalInputValue
        {
            get { return finalinputvalue; }
            set { finalinputvalue = value; }
        }
        /// <summary>
        /// Spelled FinalOutPutValue with a capital P, as OutPutValue is further down. Reflection
        /// lookups by name are case-sensitive by default in .NET, so code that finds these
        /// properties by name must match that casing.
        /// </summary>
        public decimal FinalOutPutValue
        {
            get { return finaloutputvalue; }
            set { finaloutputvalue = value; }
        }
        /// <summary>
        /// InputValue and OutPutValue are stored apart, with no difference or ratio between them
        /// computed here.
        /// </summary>
        public decimal InputValue
        {
            get { return inputvalue; }
            set { inputvalue = value; }
        }
        public decimal OutPutValue
        {
            get { return outputvalue; }
            set { outputvalue = value; }
        }
        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }

        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
        }
        /// <summary>
        /// Exposed as NoOfDaysPending while the field is noofdaypending; rename both together if
        /// either changes.
        /// </summary>
        public int NoOfDaysPending
        {
            get { return noofdaypending; }
            set { noofdaypending = value; }
        }
        /// <summary>
        /// DocumentId is 0 on a fresh row; it is not read from PreDocumentId or PrePreDocumentId.
        /// </summary>
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        /// <summary>
        /// Ids here are plain ints with 0 as the unset value; a real id of 0, if one exists, cannot
        /// be told apart from unset.
        /// </summary>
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
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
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
        public string BIZTransactionClassName
        {
            get { return biztransactionclassname; }
            set { biztransactionclassname = value; }
        }
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        /// <summary>
        /// The date keeps whatever time of day and Kind the assigned DateTime carries; no
        /// truncation to a date is done here.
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
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        public string PartyShortName
        {
            get { return partyshortname; }
            set { partyshortname = value; }
        }
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        public int TaxTransactionTypeId
        {
            get { return taxtransactiontypeid; }
            set { taxtransactiontypeid = value; }
        }
        /// <summary>
        /// The code and name properties of the tax transaction type are spelled with a lower-case t
        /// after Tax, as TaxtransactionTypeCode and TaxtransactionTypeName. Lookups by name must
        /// use that casing.
        /// </summary>
        public string TaxtransactionTypeCode
        {
            get { return taxtransactiontypecode; }
            set { taxtransactiontypecode = value; }
        }
        public string TaxtransactionTypeName
        {
            get { return taxtransactiontypename; }
            set { taxtransactiontypename = value; }
        }
        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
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
        public string AllocationDescription
        {
            get { return allocationdescription; }
            set { allocationdescription = value; }
        }
        public string AllocationShortName
        {
            get { return allocationshortname; }
            set { allocationshortname = value; }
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
        /// <summary>
        /// CurrencyId does not fill the code, name, symbol, full text or decimal text; each must be
        /// assigned.
        /// </summary>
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
        public string CurrencySymbol
        {
            get { return currencysymbol; }
            set { currencysymbol = value; }
        }
        public string CurrencyFull
        {
            get { return currencyfull; }
            set { currencyfull = value; }
        }
        /// <summary>
        /// Held as text, so a value such as "2" must be parsed to 2 before it can be used with
        /// Math.Round on an amount.
        /// </summary>
        public string CurrencyDecimal
        {
            get { return currencydecimal; }
            set { currencydecimal = value; }
        }
        public int DocumentDetailId
        {
            get { return doucmentdetailid; }
            set { doucmentdetailid = value; }
        }
        /// <summary>
        /// Assigning an int needs an explicit cast to short. Unchecked, 40000 wraps to -25536
        /// before it reaches this setter.
        /// </summary>
        public short SlNo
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
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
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
        /// <summary>
        /// ActualQuantity is stored as given; it is not compared with PendingQuantity or
        /// ClosedQuantity here.
        /// </summary>
        public decimal ActualQuantity
        {
            get { return actualquantity; }
            set { actualquantity = value; }
        }
        public string StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        public decimal TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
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
        public decimal ItemNetValue
        {
            get { return itemnetvalue; }
            set { itemnetvalue = value; }
        }
        public DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set { requireddeliverydate = value; }
        }
        public DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// PendingQuantity is stored as given, with no floor at zero, so a negative number assigned
        /// here is returned as negative.
        /// </summary>
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }
        public decimal PendingValue
        {
            get { return pendingvalue; }
            set { pendingvalue = value; }
        }
        public decimal PendingGoodQuantity
        {
            get { return pendinggoodquantity; }
            set { pendinggoodquantity = value; }
        }
        public decimal PendingGoodValue
        {
            get { return pendinggoodvalue; }
            set { pendinggoodvalue = value; }
        }
        public decimal PendingReworkQuantity
        {
            get { return pendingreworkquantity; }
            set { pendingreworkquantity = value; }
        }
        public decimal PendingReworkValue
        {
            get { return pendingreworkvalue; }
            set { pendingreworkvalue = value; }
        }
        public decimal PendingRejectedQuantity
        {
            get { return pendingrejectedquantity; }
            set { pendingrejectedquantity = value; }
        }
        public decimal PendingRejectedValue
        {
            get { return pendingrejectedvalue; }
            set { pendingrejectedvalue = value; }
        }
        public decimal PendingOtherQuantity
        {
            get { return pendingotherquantity; }
            set { pendingotherquantity = value; }
        }
        public decimal PendingOtherValue
        {
            get { return pendingothervalue; }
            set { pendingothervalue = value; }
        }
        /// <summary>
        /// Declared as a byte, so it can hold 0 to 255 whatever the enum defines, and the getter
        /// returns the stored byte, never the enum.
        /// </summary>
        public byte ModeOfDelivery
        {
            get { return modeofdelivery; }
            // The field is written first so the cast reads the new value. The name is then written
            // through the ModeOfDeliveryName property rather than its field, so any logic later
            // added to that setter also runs here.
            set
            {
                modeofdelivery = value;
                // The byte is cast to the enum and ToString() is taken, so a value with no
                // matching enum member yields its digits (for example 7 gives "7") rather than
                // throwing.
                ModeOfDeliveryName = ((Gb4EnumDTO.ModeOfDelivery)modeofdelivery).ToString();
            }
        }
        /// <summary>
        /// Normally filled by the ModeOfDelivery setter; assigning it directly leaves the byte
        /// unchanged, so the two can disagree until ModeOfDelivery is set again.
        /// </summary>
        public string ModeOfDeliveryName
        {
            // Whichever of ModeOfDelivery and ModeOfDeliveryName is assigned last decides this
            // value. Setting ModeOfDelivery to 1 and then ModeOfDeliveryName to "X" returns "X",
            // while the reverse order returns the enum text for 1.
            get { return modeofdeliveryname; }
            set { modeofdeliveryname = value; }
        }

        /// <summary>
        /// RateFC is stored apart from Rate and RateGC, with no conversion applied when any of them
        /// is set.
        /// </summary>
        public decimal RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }
        public string DeliveryTerms
        {
            get { return deliveryterms; }
            set { deliveryterms = value; }
        }
        public string DeliveryInstructions
        {
            get { return deliveryinstructions; }
            set { deliveryinstructions = value; }
        }
        public int PaymentTermsId
        {
            get { return paymenttermsid; }
            set { paymenttermsid = value; }
        }
        public string PaymentTermsCode
        {
            get { return paymenttermscode; }
            set { paymenttermscode = value; }
        }
        public string PaymentTermsName
        {
            get { return paymenttermsname; }
            set { paymenttermsname = value; }
        }
        public string PaymentTermsRemarks
        {
            get { return paymenttermsremarks; }
            set { paymenttermsremarks = value; }
        }
        public string SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }
        /// <summary>
        /// PreDocumentId being 0 is the only sign of no earlier document; PreDocumentNumber and
        /// PreDocumentDate must be read alongside it.
        /// </summary>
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
        /// <summary>
        /// TotalItemGrossValue is a header figure repeated on each line's row; setting it on one
        /// row affects only that object.
        /// </summary>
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
        public int ToCountryId
        {
            get { return tocountryid; }
            set { tocountryid = value; }
        }
        public string ToCountryCode
        {
            get { return tocountrycode; }
            set { tocountrycode = value; }
        }
        public string ToCountryName
        {
            get { return tocountryname; }
            set { tocountryname = value; }
        }
        public decimal DocumentRealisationValueFC
        {
            get { return documentrealisationvaluefc; }
            set { documentrealisationvaluefc = value; }
        }
        public decimal ItemGrossValue
        {
            get { return itemgrossvalue; }
            set { itemgrossvalue = value; }
        }
        public decimal ItemGrossValueFC
        {
            get { return itemgrossvaluefc; }
            set { itemgrossvaluefc = value; }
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
        public decimal ItemCostValueFC
        {
            get { return itemcostvaluefc; }
            set { itemcostvaluefc = value; }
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
        public int FromCountryId
        {
            get { return fromcountryid; }
            set { fromcountryid = value; }
        }
        public string FromCountryCode
        {
            get { return fromcountrycode; }
            set { fromcountrycode = value; }
        }
        public string FromCountryName
        {
            get { return fromcountryname; }
            set { fromcountryname = value; }
        }
        public int FromPortId
        {
            get { return fromportid; }
            set { fromportid = value; }
        }
        public string FromPortName
        {
            get { return fromportname; }
            set { fromportname = value; }
        }
        public int ToPortId
        {
            get { return toportid; }
            set { toportid = value; }
        }
        public string ToPortName
        {
            get { return toportname; }
            set { toportname = value; }
        }
        public byte NoOfDays
        {
            get { return noofdays; }
            set { noofdays = value; }
        }
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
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
        /// <summary>
        /// Defaults to the construction-time month; a setter exists so callers can replace it, for
        /// example to compare against DocumentMonth on a fixed reporting month.
        /// </summary>
        public int CurrentMonth
        {
            // Returns the stored month, not a fresh clock reading, so two reads an hour apart
            // across a month end still agree.
            get { return currentmonth; }
            set { currentmonth = value; }
        }
        /// <summary>
        /// Any int is stored; nothing restricts it to 1 to 12, so 0 reads as unset and 13 is kept
        /// as 13.
        /// </summary>
        public int DocumentMonth
        {
            get { return documentmonth; }
            set { documentmonth = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public DateTime ExpectedDateOfDelivery
        {
            get { return expecteddateofdelivery; }
            set { expecteddateofdelivery = value; }
        }
        /// <summary>
        /// Like DocumentMonth, any int is accepted, and 0 means never assigned.
        /// </summary>
        public int ExpectedMonthOfDelivery
        {
            get { return expectedmonthofdelivery; }
            set { expectedmonthofdelivery = value; }
        }
        /// <summary>
        /// Any value is accepted, including null, which replaces the empty default.
        /// </summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// The header conversion factor is stored only and never applied by any property here, so
        /// changing it after the GC amounts are filled leaves those amounts as they were.
        /// </summary>
        public decimal GCCurrencyConversion
        {
            get { return gccurrencyconversion; }
            set { gccurrencyconversion = value; }
        }
        public decimal TotalItemBasicValueGC
        {
            get { return totalitembasicvaluegc; }
            set { totalitembasicvaluegc = value; }
        }
        public decimal TotalItemAmountPlusGC
        {
            get { return totalitemamountplusgc; }
            set { totalitemamountplusgc = value; }
        }
        public decimal TotalItemAmountMinusGC
        {
            get { return totalitemamountminusgc; }
            set { totalitemamountminusgc = value; }
        }
        /// <summary>
        /// Spelled TotalOtherAmountplusGC with a lower-case p, unlike TotalOtherAmountMinusGC;
        /// lookups by name must use that exact casing.
        /// </summary>
        public decimal TotalOtherAmountplusGC
        {
            get { return totalotheramountplusgc; }
            set { totalotheramountplusgc = value; }
        }
        public decimal TotalOtherAmountMinusGC
        {
            get { return totalotheramountminusgc; }
            set { totalotheramountminusgc = value; }
        }
        public decimal TotalNetValueGC
        {
            get { return totalnetvaluegc; }
            set { totalnetvaluegc = value; }
        }
        public decimal RoundOffGC
        {
            get { return roundoffgc; }
            set { roundoffgc = value; }
        }
        public decimal DocumentValueGC
        {
            get { return documentvaluegc; }
            set { documentvaluegc = value; }
        }
        public decimal TotalItemGrossValueGC
        {
            get { return totalitemgrossvaluegc; }
            set { totalitemgrossvaluegc = value; }
        }
        public decimal DocumentRealisationValueGC
        {
            get { return documentrealisationvaluegc; }
            set { documentrealisationvaluegc = value; }
        }
        public decimal DocumentCostValueGC
        {
            get { return documentcostvaluegc; }
            set { documentcostvaluegc = value; }
        }
        public decimal BillValueGC
        {
            get { return billvaluegc; }
            set { billvaluegc = value; }
        }
        /// <summary>
        /// Maps to gccurrencyconversiondetail, not to the header GCCurrencyConversion; the two can
        /// differ per line.
        /// </summary>
        public decimal DetailGCCurrencyConversion
        {
            get { return gccurrencyconversiondetail; }
            set { gccurrencyconversiondetail = value; }
        }
        public decimal RateGC
        {
            get { return rategc; }
            set { rategc = value; }
        }
        public decimal ItemBasicValueGC
        {
            get { return itembasicvaluegc; }
            set { itembasicvaluegc = value; }
        }
        public decimal ItemAmountPlusGC
        {
            get { return itemamountplusgc; }
            set { itemamountplusgc = value; }
        }
        public decimal ItemAmountMinusGC
        {
            get { return itemamountminusgc; }
            set { itemamountminusgc = value; }
        }
        public decimal ItemOtherAmountPlusGC
        {
            get { return itemotheramountplusgc; }
            set { itemotheramountplusgc = value; }
        }
        public decimal ItemOtherAmountMinusGC
        {
            get { return itemotheramountminusgc; }
            set { itemotheramountminusgc = value; }
        }
        public decimal ItemGrossValueGC
        {
            get { return itemgrossvaluegc; }
            set { itemgrossvaluegc = value; }
        }
        public decimal ItemCostValueGC
        {
            get { return itemcostvaluegc; }
            set { itemcostvaluegc = value; }
        }
        public decimal ItemRealisationValueGC
        {
            get { return itemrealisationvaluegc; }
            set { itemrealisationvaluegc = value; }
        }
        public decimal ItemNetValueGC
        {
            get { return itemnetvaluegc; }
            set { itemnetvaluegc = value; }
        }
        public decimal BillValueDetailGC
        {
            get { return billvaluedetailgc; }
            set { billvaluedetailgc = value; }
        }
        /// <summary>
        /// ClosedQuantity is stored without reference to ActualQuantity, so a closed quantity
        /// larger than the actual one is kept as given.
        /// </summary>
        public decimal ClosedQuantity
        {
            get { return closedquantity; }
            set { closedquantity = value; }
        }
        public decimal ClosingValue
        {
            get { return closingvalue; }
            set { closingvalue = value; }
        }
        public decimal ClosingValueGC
        {
            get { return closingvaluegc; }
            set { closingvaluegc = value; }
        }
        public decimal PendingValueGC
        {
            get { return pendingvaluegc; }
            set { pendingvaluegc = value; }
        }
        public string QualityRemarks
        {
            get { return qualityremarks; }
            set { qualityremarks = value; }
        }
        public int ExciseRegisterLastNo
        {
            get { return exciseregisterlastno; }
            set { exciseregisterlastno = value; }
        }
        public int ExciseRegisterPageNo
        {
            get { return exciseregisterpageno; }
            set { exciseregisterpageno = value; }
        }
        public string ReasonName
        {
            get { return reasonname; }
            set { reasonname = value; }
        }
        public decimal PendingValueFC
        {
            get { return pendingvaluefc; }
            set { pendingvaluefc = value; }
        }

        /// <summary>
        /// StoreId does not fill StoreCode or StoreName; each of the three is assigned separately.
        /// </summary>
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
        /// An assigned value replaces the UTC default and keeps its own Kind. DateTime comparison
        /// ignores Kind, so a local and a UTC value with the same ticks compare equal.
        /// </summary>
        public DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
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
        /// Each of D1 to D5 returns exactly what was last assigned, or 0.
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
        /// <summary>
        /// FreeQuantity accepts any decimal, including negatives, with no link to other quantities.
        /// </summary>
        public decimal FreeQuantity
        {
            get { return freequantity; }
            set { freequantity = value; }
        }
        public string SizeValue
        {
            get { return sizevalue; }
            set { sizevalue = value; }
        }

        //contact
        public string ContactName
        {
            get { return contactname; }
            set { contactname = value; }
        }
        public string ContactFirstName
        {
            get { return contactfirstname; }
            set { contactfirstname = value; }
        }
        public string ContactMailId
        {
            get { return contactmailid; }
            set { contactmailid = value; }
        }
        /// <summary>
        /// ContactDOB keeps any DateTime assigned, including its time of day.
        /// </summary>
        public DateTime ContactDOB
        {
            get { return contactdob; }
            set { contactdob = value; }
        }
        /// <summary>
        /// ContactAddress and the five line properties can be filled in any order; none rewrites
        /// another.
        /// </summary>
        public string ContactAddress
        {
            get { return contactaddress; }
            set { contactaddress = value; }
        }
        public string ContactAddressLine1
        {
            get { return contactaddressline1; }
            set { contactaddressline1 = value; }
        }
        public string ContactAddressLine2
        {
            get { return contactaddressline2; }
            set { contactaddressline2 = value; }
        }
        public string ContactAddressLine3
        {
            get { return contactaddressline3; }
            set { contactaddressline3 = value; }
        }
        public string ContactAddressLine4
        {
            get { return contactaddressline4; }
            set { contactaddressline4 = value; }
        }
        public string ContactAddressLine5
        {
            get { return contactaddressline5; }
            set { contactaddressline5 = value; }
        }
        public string ContactAddressPhone
        {
            get { return contactaddressphone; }
            set { contactaddressphone = value; }
        }
        public string ContactAddressMobile
        {
            get { return contactaddressmobile; }
            set { contactaddressmobile = value; }
        }
        public string ContactAddressMail
        {
            get { return contactaddressmail; }
            set { contactaddressmail = value; }
        }

        //open
        public string OpenPhone
        {
            get { return openphone; }
            set { openphone = value; }
        }
        public string OpenName
        {
            get { return openname; }
            set { openname = value; }
        }
        /// <summary>
        /// OpenMail is read and written on its own field, separate from ContactMailId and
        /// ContactAddressMail.
        /// </summary>
        public string OpenMail
        {
            get { return openmail; }
            set { openmail = value; }
        }
        /// <summary>
        /// Accepts null, which replaces the empty default.
        /// </summary>
        public string Destination
        {
            get { return destination; }
            set { destination = value; }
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
        /// <summary>
        /// StockGoodQuantity is stored as given and is not compared with PendingGoodQuantity here.
        /// </summary>
        public decimal StockGoodQuantity
        {
            get { return stockgoodquantity; }
            set { stockgoodquantity = value; }
        }
        public int AgentId
        {
            get { return agentid; }
            set { agentid = value; }
        }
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
        public int CostCenterId
        {
            get { return costcenterid; }
            set { costcenterid = value; }
        }
        public string CostCenterCode
        {
            get { return costcentercode; }
            set { costcentercode = value; }
        }
        public string CostCenterName
        {
            get { return costcentername; }
            set { costcentername = value; }
        }
        /// <summary>
        /// ItemRealisationValue is the base-amount figure; ItemRealisationValueFC and
        /// ItemRealisationValueGC are read from their own fields.
        /// </summary>
        public decimal ItemRealisationValue
        {
            get { return itemrealisationvalue; }
            set { itemrealisationvalue = value; }
        }
        public string DeliveryStatus
        {
            get { return deliverystatus; }
            set { deliverystatus = value; }
        }
        public int DetailReasonId
        {
            get { return detailreasonid; }
            set { detailreasonid = value; }
        }
        public string DetailReasonCode
        {
            get { return detailreasoncode; }
            set { detailreasoncode = value; }
        }
        public string DetailReasonName
        {
            get { return detailreasonname; }
            set { detailreasonname = value; }
        }

        public string DocumentDetailStatus
        {
            get { return documentdetailstatus; }
            set { documentdetailstatus = value; }
        }
        public string ItemStatus
        {
            get { return itemstatus; }
            set { itemstatus = value; }
        }
        public string DetailRemarks
        {
            get { return detailremarks; }
            set { detailremarks = value; }
        }

        /// <summary>
        /// Spelled StatusofDelivery with a lower-case o; lookups by name must use that casing. It
        /// is an int and has no link to the DeliveryStatus string.
        /// </summary>
        public int StatusofDelivery
        {
            get { return statusofdelivery; }
            set { statusofdelivery = value; }
        }
        public string HeadDocumentStatus
        {
            get { return headdocumentstatus; }
            set { headdocumentstatus = value; }
        }

        /// <summary>
        /// BasicAfterDisc returns what was assigned, with no discount worked out at read time.
        /// </summary>
        public decimal BasicAfterDisc
        {
            get { return basicafterdisc; }
            set { basicafterdisc = value; }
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
        /// <summary>
        /// The alias members are independent strings, each null until set, and none is filled from
        /// the item's own catalogue or description fields.
        /// </summary>
        public string AliasCatalogueNumber
        {
            get { return aliascataloguenumber; }
            set { aliascataloguenumber = value; }
        }
        public string AliasItemDescription
        {
            get { return aliasitemdescription; }
            set { aliasitemdescription = value; }
        }
        public string AliasDrawingNumber
        {
            get { return aliasdrawingnumber; }
            set { aliasdrawingnumber = value; }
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
        /// <summary>
        /// DrawingNumber and AliasDrawingNumber are independent strings, each null until set, and
        /// setting one leaves the other unchanged.
        /// </summary>
        public string DrawingNumber
        {
            get { return drawingnumber; }
            set { drawingnumber = value; }
        }
    }
}
