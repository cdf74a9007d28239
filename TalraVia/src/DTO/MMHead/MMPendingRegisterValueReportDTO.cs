/*
 * Holds the fields of one row of a pending register value report as plain get/set pairs, with no
 * logic, so a data layer can fill an instance and a report can read it back. Every property reads
 * or writes its own private field directly: no property validates, converts or derives a value
 * from another. Per-row values, such as Pending and PendingValue, sit next to total values, such
 * as TotalPending and TotalPendingValue, but the class never sums one into the other. The caller
 * must assign the totals and keep them consistent.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Adds only fields and properties to ReportPaginationDTO and declares no constructor, so the
    /// field initializers below are the only work done when an instance is created.
    /// </summary>
    public class MMPendingRegisterValueReportDTO :ReportPaginationDTO
    {

    #region Declaration
        
        /// <summary>
        /// Unassigned fields keep their type defaults: 0 for the numeric fields, null for the
        /// strings, and DateTime.MinValue for the dates. The exceptions are the few fields given
        /// initializers further down.
        /// </summary>
        private int        documentid;
        private string     documentnumber;
        /// <summary>
        /// Like the other DateTime fields without an initializer, this reads as DateTime.MinValue
        /// until it is set, so a report that prints it unset shows that minimum date rather than a
        /// blank.
        /// </summary>
        private DateTime   documentdate;
        private string     referencenumber;
        private DateTime   referencedate;
        private string     lrnumber;
        private DateTime   lrdate;
        private string     transporter;
        private int        partyid;
        private string     accountcode;
        private string     accountname;
        /// <summary>
        /// A short holds only -32768 to 32767, so an int cast into it in an unchecked context
        /// wraps; for example, (short)40000 stores -25536.
        /// </summary>
        private short      slno;
        private int        itemid;
        private string     itemcode;
        private string     itemname;
        private int        skuid;
        private string     skucode;
        private string     skuname;
        private int        biztransactionclassid;
        private string     biztransactionclasscode;
        private string     biztransactionclassname;
        /// <summary>
        /// RateFC and Rate are stored separately, and no exchange rate is applied between them
        /// here. Setting one leaves the other unchanged, and the same holds for the
        /// ItemRealisationValue/FC and PendingOrderFC/INR pairs.
        /// </summary>
        private decimal    ratefc;
        private decimal    rate;
        private string     currencycode;
        private DateTime   requireddeliverydate;
        private DateTime   plandeliverydate;
        /// <summary>
        /// Kept as a byte, 0 to 255, beside the separate string modeofdeliveryoriginal. The two are
        /// never synchronised, and an unchecked (byte)256 stores 0.
        /// </summary>
        private byte       modeofdelivery;
        private int        taxtransactiontypeid;
        private string     transactiontypename;
        private decimal    transactionactualquantity;
        private string     modeofdeliveryoriginal;
        private decimal    itempostedcost;
        private decimal    itemnetcost;
        private decimal    actualinwardvalue;
        /// <summary>
        /// Two independent decimals. Neither property computes the second value from the first.
        /// </summary>
        private decimal    pendingorderfc;
        private decimal    pendingorderinr;
        private decimal    pendingvalue;
        private string     uomcode;
        private string     tocountrycode;
        private string     tocountryname;
        private string     fromcountrycode;
        private string     fromcountryname;
        private string     fromportname;
        private string     toportname;
        /// <summary>
        /// A plain int count that this class never derives from any of its dates.
        /// </summary>
        private int        noofdays;
        private decimal    orderquantity;
        private decimal    pending;
        /// <summary>
        /// A long, exposed through the Int64 property Row; Int64 and long name the same type.
        /// </summary>
        private long       row;
        private DateTime   scheduledate;
        private decimal    schedulequantity;
        private decimal    schedulepending;
        private int        inchargeid;
        private string     inchargecode;
        private string     inchargename;
        /// <summary>
        /// Stored as given. It is not compared with or subtracted from the pending quantities
        /// anywhere in this class.
        /// </summary>
        private decimal    soh;
        private decimal    popending;
        private DateTime   expecteddateofdelivery;
        /// <summary>
        /// A long that the class never computes from the dates it holds; the value is whatever the
        /// caller assigns.
        /// </summary>
        private long       age;
        private decimal    conversionfactor;
        private decimal    uptocurrentmonth;
        private decimal    nextmonth;
        private decimal    balance;
        /// <summary>
        /// The Total* fields are independent of the per-row fields. For example, TotalPending stays
        /// 0 even after Pending is set to 5 on every row, until a caller assigns it.
        /// </summary>
        private decimal   totalitempostedcost;
        private decimal   totalitemnetcost;
        private decimal   totalorderquantity;
        private decimal   totalpending;
        private decimal   totalpendingvalue;
        private decimal   itemrealisationvalue;
        private decimal   itemrealisationvaluefc;
        private decimal   pendingitemrealisationvalue;
        private decimal   pendingitemrealisationvaluefc;
        /// <summary>
        /// A second long that is separate from row. Writing Roww does not change Row, and the
        /// reverse also holds.
        /// </summary>
        private long       roww;
        private string     predocumentnumber;
        private DateTime   predocumentdate;
        private string     prepredocumentnumber;
        private DateTime   prepredocumentdate;
        private int        amendmentslno;
        private string     lotnumber;
        private string     createdbyname;
        private string     modifiedbyname;
        /// <summary>
        /// Evaluated once when the instance is created, with DateTimeKind.Utc, so an unset
        /// ModifiedOn holds the construction time rather than DateTime.MinValue.
        /// </summary>
        private DateTime   modifiedon = DateTime.UtcNow;
        private string     itemcategorycode;
        private string     itemcategoryname;
        private string     itemsubcategorycode;
        private string     itemsubcategoryname;
        private string     agentcode;
        private string     agentname;
        private string     statecode;
        private string     statename;
        private string     areacode;
        private string     areaname;
        private string     documentstatus;
        private string     detailstatus;
        private string     itemstatus;
        private string     headdocumentstatus;
        private decimal    basicafterdisc;
        private string     partybranchcode;
        private string     partybranchname;
        private decimal    itemvalue;
        private string     partybranchshortname;
        private string     itempartycode;
        private string     itempartyname;
        private string     productdescription;
        /// <summary>
        /// pendingquantity and totalpendingquantity are distinct from pending and totalpending. The
        /// four can hold different values, since nothing copies between them.
        /// </summary>
        private decimal    pendingquantity;
        private decimal    totalpendingquantity;
        /// <summary>
        /// pendingvalues is a separate field from pendingvalue, and pendingitemrealisationvalues is
        /// separate from pendingitemrealisationvalue; each pair is read and written independently.
        /// </summary>
        private decimal    pendingvalues;
        private decimal    totalpendingvalues;
        private decimal    pendingitemrealisationvalues;
        private string     storecode;
        private string     storename;
        private int        storeid;
        /// <summary>
        /// These four fields are the only ones in the class with initializers besides modifiedon.
        /// The strings start as empty rather than null, so callers can concatenate or measure them
        /// without a null check, unless null is assigned later.
        /// </summary>
        private string     biztransactiontypename = "";
        private string     destination            = "";
        /// <summary>
        /// Unlike referencedate, documentdate and the other unset dates, this starts at the UTC
        /// construction time rather than DateTime.MinValue.
        /// </summary>
        private DateTime   partyreferencedate     = DateTime.UtcNow;
        private string     partyreferencenumber   = "";

        private DateTime mfgdate;
        private DateTime expirydate;
        /// <summary>
        /// Five plain decimals starting at 0. No code in this class reads, combines or validates
        /// them.
        /// </summary>
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        /// <summary>
        /// Held apart from orderquantity and pending. Nothing here adds it to or removes it from
        /// them.
        /// </summary>
        private decimal freequantity;
        private string sizevalue;

        /// <summary>
        /// The contact strings default to null, and contactdob defaults to DateTime.MinValue. All
        /// of them stay that way unless a caller assigns them.
        /// </summary>
        private string contactname ;
        private string contactfirstname;
        private string contactmailid;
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

        /// <summary>
        /// Three plain strings, null until set, with no link to the contact fields above.
        /// </summary>
        private string openphone;
        private string openname;
        private string openmail;
        private string packcode;
        private string packname;
        private string itemdescription;
        /// <summary>
        /// The last declared field. Like the other strings without an initializer, it reads as null
        /// when unassigned.
        /// </summary>
        private string drawingnumber;
        #endregion

        #region Properties

        /// <summary>
        /// An int, while SlNo is a short. Copying AmendmentSlNo into SlNo needs an explicit cast,
        /// which can wrap values above 32767.
        /// </summary>
        public int AmendmentSlNo
        {
            get { return amendmentslno; }
            set { amendmentslno = value; }
        }

        public decimal ItemRealisationValue
        {
            get { return itemrealisationvalue; }
            set { itemrealisationvalue = value; }
        }

        public decimal ItemRealisationValueFC
        {
            get { return itemrealisationvaluefc; }
            set { itemrealisationvaluefc = value; }
        }

        public decimal PendingItemRealisationValue
        {
            get { return pendingitemrealisationvalue; }
            set { pendingitemrealisationvalue = value; }
        }

        public decimal PendingItemRealisationValueFC
        {
            get { return pendingitemrealisationvaluefc; }
            set { pendingitemrealisationvaluefc = value; }
        }

        /// <summary>
        /// A pass-through, like every property here. It does not add up ItemPostedCost across rows.
        /// </summary>
        public decimal TotalItemPostedCost
        {
            get { return totalitempostedcost; }
            set { totalitempostedcost = value; }
        }

        public decimal TotalItemNetCost
        {
            get { return totalitemnetcost; }
            set { totalitemnetcost = value; }
        }

        public decimal TotalOrderQuantity
        {
            get { return totalorderquantity; }
            set { totalorderquantity = value; }
        }

        public decimal TotalPending
        {
            get { return totalpending; }
            set { totalpending = value; }
        }

        public decimal TotalPendingValue
        {
            get { return totalpendingvalue; }
            set { totalpendingvalue = value; }
        }

        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }

        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }

        /// <summary>
        /// PreDocumentDate and PrePreDocumentDate are independent DateTime values and default to
        /// DateTime.MinValue; nothing orders them against DocumentDate.
        /// </summary>
        public DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }

        public string PrePreDocumentNumber
        {
            get { return prepredocumentnumber; }
            set { prepredocumentnumber = value; }
        }

        public DateTime PrePreDocumentDate
        {
            get { return prepredocumentdate; }
            set { prepredocumentdate = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        /// <summary>
        /// The setter stores whatever it is given, including null or an empty string, with no
        /// trimming or checking; the same is true of every string property.
        /// </summary>
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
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

        public string LRNumber
        {
            get { return lrnumber; }
            set { lrnumber = value; }
        }

        public DateTime LRDate
        {
            get { return lrdate; }
            set { lrdate = value; }
        }

        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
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

        /// <summary>
        /// Exposes the short field directly, so callers with an int must cast before assigning.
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

        public decimal RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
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

        /// <summary>
        /// Exposes the byte field. It does not update ModeOfDeliveryOriginal.
        /// </summary>
        public byte ModeOfDelivery
        {
            get { return modeofdelivery; }
            set { modeofdelivery = value; }
        }

        public int TaxTransactionTypeId
        {
            get { return taxtransactiontypeid; }
            set { taxtransactiontypeid = value; }
        }

        public string TransactionTypeName
        {
            get { return transactiontypename; }
            set { transactiontypename = value; }
        }

        public decimal TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }

        public string ModeOfDeliveryOriginal
        {
            get { return modeofdeliveryoriginal; }
            set { modeofdeliveryoriginal = value; }
        }

        public decimal ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }

        public decimal ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }

        public decimal ActualInwardValue
        {
            get { return actualinwardvalue; }
            set { actualinwardvalue = value; }
        }

        public decimal PendingOrderFC
        {
            get { return pendingorderfc; }
            set { pendingorderfc = value; }
        }

        public decimal PendingOrderINR
        {
            get { return pendingorderinr; }
            set { pendingorderinr = value; }
        }

        public decimal PendingValue
        {
            get { return pendingvalue; }
            set { pendingvalue = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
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

        public string FromPortName
        {
            get { return fromportname; }
            set { fromportname = value; }
        }

        public string ToPortName
        {
            get { return toportname; }
            set { toportname = value; }
        }

        public int NoOfDays
        {
            get { return noofdays; }
            set { noofdays = value; }
        }

        public decimal OrderQuantity
        {
            get { return orderquantity; }
            set { orderquantity = value; }
        }

        public decimal Pending
        {
            get { return pending; }
            set { pending = value; }
        }

        /// <summary>
        /// Returns the long row field under its Int64 alias; the value may range over the full
        /// 64-bit span.
        /// </summary>
        public Int64 Row
        {
            get { return row; }
            set { row = value; }
        }

        public DateTime ScheduleDate
        {
            get { return scheduledate; }
            set { scheduledate = value; }
        }

        public decimal ScheduleQuantity
        {
            get { return schedulequantity; }
            set { schedulequantity = value; }
        }

        public decimal SchedulePending
        {
            get { return schedulepending; }
            set { schedulepending = value; }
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

        public decimal SOH
        {
            get { return soh; }
            set { soh = value; }
        }

        public decimal POPending
        {
            get { return popending; }
            set { popending = value; }
        }

        public DateTime ExpectedDateOfDelivery
        {
            get { return expecteddateofdelivery; }
            set { expecteddateofdelivery = value; }
        }

        /// <summary>
        /// Read and written directly. The getter does not recompute it from ExpectedDateOfDelivery
        /// or any other date.
        /// </summary>
        public long Age
        {
            get { return age; }
            set { age = value; }
        }

        public decimal ConversionFactor
        {
            get { return conversionfactor; }
            set { conversionfactor = value; }
        }

        public decimal UpToCurrentMonth
        {
            get { return uptocurrentmonth; }
            set { uptocurrentmonth = value; }
        }

        public decimal NextMonth
        {
            get { return nextmonth; }
            set { nextmonth = value; }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; }
        }

        /// <summary>
        /// A caller-supplied total, independent of both PendingQuantity and TotalPending.
        /// </summary>
        public decimal TotalPendingQuantity
        {
            get { return totalpendingquantity; }
            set { totalpendingquantity = value; }
        }

        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }

        public decimal TotalPendingValues
        {
            get { return totalpendingvalues; }
            set { totalpendingvalues = value; }
        }

        public decimal PendingValues
        {
            get { return pendingvalues; }
            set { pendingvalues = value; }
        }

        public decimal PendingItemRealisationValues
        {
            get { return pendingitemrealisationvalues; }
            set { pendingitemrealisationvalues = value; }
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
        /// Int32 is the same type as int, so this matches the storeid field exactly.
        /// </summary>
        public Int32 StoreId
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
        /// Separate from Row, as its backing field is.
        /// </summary>
        public Int64 Roww
        {
            get { return roww; }
            set { roww = value; }
        }

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        /// <summary>
        /// Returns the construction-time UTC stamp until a caller sets a value. After that the
        /// setter fully replaces it, including any DateTimeKind the caller passes.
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
        /// D1 through D5 are plain decimal pass-throughs that start at 0.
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
        /// Returns DateTime.MinValue for a row whose date was never assigned.
        /// </summary>
        public DateTime ContactDOB
        {
            get { return contactdob; }
            set { contactdob = value; }
        }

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

        public string OpenMail
        {
            get { return openmail; }
            set { openmail = value; }
        }

        /// <summary>
        /// Returns an empty string until set, unlike the null default of BIZTransactionClassName.
        /// </summary>
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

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
        /// Returns the construction-time UTC value until set, not DateTime.MinValue.
        /// </summary>
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        public string ItemDescription
        {
            get { return itemdescription; }
            set { itemdescription = value; }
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

        public string DocumentStatus
        {
            get { return documentstatus; }
            set { documentstatus = value; }
        }

        public string DetailStatus
        {
            get { return detailstatus; }
            set { detailstatus = value; }
        }

        public string ItemStatus
        {
            get { return itemstatus; }
            set { itemstatus = value; }
        }

        public string HeadDocumentStatus
        {
            get { return headdocumentstatus; }
            set { headdocumentstatus = value; }
        }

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

        public decimal ItemValue
        {
            get { return itemvalue; }
            set { itemvalue = value; }
        }

        public string PartyBranchShortName
        {
            get { return partybranchshortname; }
            set { partybranchshortname = value; }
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
        /// Passes through a nullable string with no checks, like the rest of the string properties.
        /// </summary>
        public string DrawingNumber
        {
            get { return drawingnumber; }
            set { drawingnumber = value; }
        }
        #endregion
    }
}
