/*
 * Holds one indent record as a flat set of mutable values, each kept in a private field and
 * exposed through a getter and setter that pass the value through without checks. Related records
 * (the business transaction type, class, subclass and transaction, the organizational unit with
 * its company, branch, division and currency, the period, process, party branch, work center, both
 * addresses, the receiving person and the audit users) are copied in as separate id, code and name
 * values instead of object references. Detail lines and reasons hang off the header as
 * collections. There are no methods, so no call order applies, but any value not yet set reads
 * back as its type's default.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// No constructor is declared, so C# supplies a public parameterless one and every field starts
    /// at its default: 0 for int, short, byte and decimal values, 0.0 for the double, null for
    /// strings and collections, DateTime.MinValue for dates and the zero value for the two
    /// enum-typed fields. Callers usually fill it with setters or an object initializer; anything
    /// they skip keeps that default.
    /// </summary>
    public class DocumentIndentDTO
    {
        /// <summary>
        /// Each property below follows this shape: a lower-case private field and a public property
        /// that returns or replaces it unchanged. Because the id is a plain int and not int?, an
        /// unset IndentId reads as 0, and nothing in this class tells that apart from an id of 0
        /// that was stored on purpose.
        /// </summary>
        private int indentid;
        public int IndentId { get { return this.indentid; } set { this.indentid = value; } }

        /// <summary>
        /// The id, code and name of the business transaction type are three independent values.
        /// Setting BizTransactionTypeId does not refresh the code or name, so code that changes one
        /// must set the other two to keep them matching.
        /// </summary>
        private int biztransactiontypeid;
        public int BizTransactionTypeId { get { return this.biztransactiontypeid; } set { this.biztransactiontypeid = value; } }

        private string biztransactiontypecode;
        public string BizTransactionTypeCode { get { return this.biztransactiontypecode; } set { this.biztransactiontypecode = value; } }

        private string biztransactiontypename;
        public string BizTransactionTypeName { get { return this.biztransactiontypename; } set { this.biztransactiontypename = value; } }

        /// <summary>
        /// The business transaction class is stored as an id, code and name, followed by a module
        /// id with ModuleCode and ModuleName. None of these is derived from another inside the
        /// class.
        /// </summary>
        private int biztransactionclassid;
        public int BizTransactionClassId { get { return this.biztransactionclassid; } set { this.biztransactionclassid = value; } }

        private string biztransactionclasscode;
        public string BizTransactionClassCode { get { return this.biztransactionclasscode; } set { this.biztransactionclasscode = value; } }

        private string biztransactionclassname;
        public string BizTransactionClassName { get { return this.biztransactionclassname; } set { this.biztransactionclassname = value; } }

        /// <summary>
        /// ModuleCode and ModuleName are stored next to this id but have no code-level tie to it.
        /// Replacing the id alone leaves the old code and name in place.
        /// </summary>
        private int biztransactionclassmoduleid;
        public int BizTransactionClassModuleId { get { return this.biztransactionclassmoduleid; } set { this.biztransactionclassmoduleid = value; } }

        private string modulecode;
        public string ModuleCode { get { return this.modulecode; } set { this.modulecode = value; } }

        private string modulename;
        public string ModuleName { get { return this.modulename; } set { this.modulename = value; } }

        /// <summary>
        /// The subclass id, code and name form one more independent triple, set and read like the
        /// type and class triples above.
        /// </summary>
        private int biztransactionsubclassid;
        public int BizTransactionSubClassId { get { return this.biztransactionsubclassid; } set { this.biztransactionsubclassid = value; } }

        private string biztransactionsubclasscode;
        public string BizTransactionSubClassCode { get { return this.biztransactionsubclasscode; } set { this.biztransactionsubclasscode = value; } }

        private string biztransactionsubclassname;
        public string BizTransactionSubClassName { get { return this.biztransactionsubclassname; } set { this.biztransactionsubclassname = value; } }

        /// <summary>
        /// The business transaction's own id, code and name are stored apart from the type, class
        /// and subclass values. The class does not check that they agree with those values.
        /// </summary>
        private int biztransactionid;
        public int BizTransactionId { get { return this.biztransactionid; } set { this.biztransactionid = value; } }

        private string biztransactioncode;
        public string BizTransactionCode { get { return this.biztransactioncode; } set { this.biztransactioncode = value; } }

        private string biztransactionname;
        public string BizTransactionName { get { return this.biztransactionname; } set { this.biztransactionname = value; } }

        /// <summary>
        /// IsDeliveryTracking is a byte, not a bool, so it holds any value from 0 to 255. A bool
        /// must be converted explicitly, for example (byte)(flag ? 1 : 0). Readers that test == 1
        /// and readers that test != 0 disagree when the stored value is 2.
        /// </summary>
        private byte isdeliverytracking;
        public byte IsDeliveryTracking { get { return this.isdeliverytracking; } set { this.isdeliverytracking = value; } }

        /// <summary>
        /// DisplayName is stored as given and is not built from the code or name values around it.
        /// </summary>
        private string displayname;
        public string DisplayName { get { return this.displayname; } set { this.displayname = value; } }

        /// <summary>
        /// StoreId is a bare int with no code or name stored beside it in this class.
        /// </summary>
        private int storeid;
        public int StoreId { get { return this.storeid; } set { this.storeid = value; } }       

        /// <summary>
        /// The organizational unit values start here and continue with company, branch, division
        /// and currency sub-groups. Each keeps its own id, code and name, and none is looked up
        /// from OUId.
        /// </summary>
        private int ouid;
        public int OUId { get { return this.ouid; } set { this.ouid = value; } }

        private string oucode;
        public string OUCode { get { return this.oucode; } set { this.oucode = value; } }

        private string ouname;
        public string OUName { get { return this.ouname; } set { this.ouname = value; } }

        private string oushortname;
        public string OUShortName { get { return this.oushortname; } set { this.oushortname = value; } }

        private string oudisplayname;
        public string OUDisplayName { get { return this.oudisplayname; } set { this.oudisplayname = value; } }

        /// <summary>
        /// OUOverLockDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null. A comparison such as IndentDate &gt; OUOverLockDate is true for any
        /// real date while this is unset.
        /// </summary>
        private DateTime ouoverlockdate;
        public DateTime OUOverLockDate { get { return this.ouoverlockdate; } set { this.ouoverlockdate = value; } }

        /// <summary>
        /// The company of the unit is kept as an id, code, name and short name. Nothing here checks
        /// it against OUId.
        /// </summary>
        private int oucompanyid;
        public int OUCompanyId { get { return this.oucompanyid; } set { this.oucompanyid = value; } }

        private string oucompanycode;
        public string OUCompanyCode { get { return this.oucompanycode; } set { this.oucompanycode = value; } }

        private string oucompanyname;
        public string OUCompanyName { get { return this.oucompanyname; } set { this.oucompanyname = value; } }

        private string oucompanyshortname;
        public string OUCompanyShortName { get { return this.oucompanyshortname; } set { this.oucompanyshortname = value; } }

        /// <summary>
        /// The branch of the unit is stored as its own id, code, name and short name, with the same
        /// independence as the company values.
        /// </summary>
        private int oubranchid;
        public int OUBranchId { get { return this.oubranchid; } set { this.oubranchid = value; } }

        private string oubranchcode;
        public string OUBranchCode { get { return this.oubranchcode; } set { this.oubranchcode = value; } }

        private string oubranchname;
        public string OUBranchName { get { return this.oubranchname; } set { this.oubranchname = value; } }

        private string oubranchshortname;
        public string OUBranchShortName { get { return this.oubranchshortname; } set { this.oubranchshortname = value; } }

        /// <summary>
        /// The division of the unit follows the same four-value shape as the company and branch.
        /// </summary>
        private int oudivisionid;
        public int OUDivisionId { get { return this.oudivisionid; } set { this.oudivisionid = value; } }

        private string oudivisioncode;
        public string OUDivisionCode { get { return this.oudivisioncode; } set { this.oudivisioncode = value; } }

        private string oudivisionname;
        public string OUDivisionName { get { return this.oudivisionname; } set { this.oudivisionname = value; } }

        private string oudivisionshortname;
        public string OUDivisionShortName { get { return this.oudivisionshortname; } set { this.oudivisionshortname = value; } }

        /// <summary>
        /// The currency of the unit is kept as an id, code, name, symbol, a full form and a decimal
        /// value. All of these except the id are strings taken as given.
        /// </summary>
        private int oucurrencyid;
        public int OUCurrencyId { get { return this.oucurrencyid; } set { this.oucurrencyid = value; } }

        private string oucurrencycode;
        public string OUCurrencyCode { get { return this.oucurrencycode; } set { this.oucurrencycode = value; } }

        private string oucurrencyname;
        public string OUCurrencyName { get { return this.oucurrencyname; } set { this.oucurrencyname = value; } }

        private string oucurrencysymbol;
        public string OUCurrencySymbol { get { return this.oucurrencysymbol; } set { this.oucurrencysymbol = value; } }

        private string oucurrencyfull;
        public string OUCurrencyFull { get { return this.oucurrencyfull; } set { this.oucurrencyfull = value; } }

        /// <summary>
        /// OUCurrencyDecimal is typed as a string, not a number. A caller that needs a count must
        /// parse it: int.Parse("2") gives 2, while int.Parse on an unset value (null) throws
        /// ArgumentNullException.
        /// </summary>
        private string oucurrencydecimal;
        public string OUCurrencyDecimal { get { return this.oucurrencydecimal; } set { this.oucurrencydecimal = value; } }

        

        /// <summary>
        /// The period is kept as an id, code and name plus a from and to date. The gap above it is
        /// blank lines only.
        /// </summary>
        private int periodid;
        public int PeriodId { get { return this.periodid; } set { this.periodid = value; } }

        private string periodcode;
        public string PeriodCode { get { return this.periodcode; } set { this.periodcode = value; } }

        private string periodname;
        public string PeriodName { get { return this.periodname; } set { this.periodname = value; } }

        /// <summary>
        /// PeriodFromDate and PeriodToDate accept any pair, and no order between them is enforced.
        /// When both are unset they are DateTime.MinValue, so a check like IndentDate &gt;=
        /// PeriodFromDate &amp;&amp; IndentDate &lt;= PeriodToDate is false for any later
        /// IndentDate.
        /// </summary>
        private DateTime periodfromdate;
        public DateTime PeriodFromDate { get { return this.periodfromdate; } set { this.periodfromdate = value; } }

        private DateTime periodtodate;
        public DateTime PeriodToDate { get { return this.periodtodate; } set { this.periodtodate = value; } }

        /// <summary>
        /// IndentDate is non-nullable and reads DateTime.MinValue until set. Its time part and
        /// DateTime.Kind are stored exactly as assigned.
        /// </summary>
        private DateTime indentdate;
        public DateTime IndentDate { get { return this.indentdate; } set { this.indentdate = value; } }        

        /// <summary>
        /// IndentNumber is a free string, and no format or uniqueness is enforced here.
        /// </summary>
        private string indentnumber;
        public string IndentNumber { get { return this.indentnumber; } set { this.indentnumber = value; } }

        /// <summary>
        /// ReferenceDate and ReferenceNumber are set separately. A number can be present while the
        /// date still holds DateTime.MinValue, and the reverse.
        /// </summary>
        private DateTime referencedate;
        public DateTime ReferenceDate { get { return this.referencedate; } set { this.referencedate = value; } }

        private string referencenumber;
        public string ReferenceNumber { get { return this.referencenumber; } set { this.referencenumber = value; } }

        /// <summary>
        /// Nature is the raw byte form, and NatureName below is an enum-typed companion. The class
        /// does not derive either from the other.
        /// </summary>
        private byte nature;
        public byte Nature { get { return this.nature; } set { this.nature = value; } }

        /// <summary>
        /// NatureName is stored separately from Nature. Setting only Nature leaves NatureName at
        /// the enum's zero value, so a caller must set both or convert one into the other with an
        /// explicit cast.
        /// </summary>
        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IndentNature naturename;
        public Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IndentNature NatureName { get { return this.naturename; } set { this.naturename = value; } }

        /// <summary>
        /// The process is stored as an id, code and name plus free-text ProcessRemarks. Like the
        /// other groups, nothing links them together.
        /// </summary>
        private int processid;
        public int ProcessId { get { return this.processid; } set { this.processid = value; } }

        private string processcode;
        public string ProcessCode { get { return this.processcode; } set { this.processcode = value; } }

        private string processname;
        public string ProcessName { get { return this.processname; } set { this.processname = value; } }

        private string processremarks;
        public string ProcessRemarks { get { return this.processremarks; } set { this.processremarks = value; } }

        /// <summary>
        /// GSTTariffId is held as a lone int, with no code or name stored beside it.
        /// </summary>
        private int gsttariffid;
        public int GSTTariffId { get { return this.gsttariffid; } set { this.gsttariffid = value; } }

        /// <summary>
        /// IndentType and IndentTypeName repeat the Nature pairing: a raw byte and an enum-typed
        /// value held in separate fields with no sync between them.
        /// </summary>
        private byte indenttype;
        public byte IndentType { get { return this.indenttype; } set { this.indenttype = value; } }

        private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IndentType indenttypename;
        public Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IndentType IndentTypeName { get { return this.indenttypename; } set { this.indenttypename = value; } }

        /// <summary>
        /// The party branch is kept as an id, code, name and short name, followed by the party it
        /// belongs to.
        /// </summary>
        private int partybranchid;
        public int PartyBranchId { get { return this.partybranchid; } set { this.partybranchid = value; } }

        private string partybranchcode;
        public string PartyBranchCode { get { return this.partybranchcode; } set { this.partybranchcode = value; } }

        private string partybranchname;
        public string PartyBranchName { get { return this.partybranchname; } set { this.partybranchname = value; } }

        private string partybranchshortname;
        public string PartyBranchShortName { get { return this.partybranchshortname; } set { this.partybranchshortname = value; } }

        /// <summary>
        /// The party values use the property names exactly as spelled here, including the
        /// PartybranchParty and PartybrancnParty prefixes. Name-based lookups such as
        /// Type.GetProperty are case-sensitive by default, so they must match these spellings
        /// letter for letter.
        /// </summary>
        private int partybranchpartyid;
        public int PartybranchPartyId { get { return this.partybranchpartyid; } set { this.partybranchpartyid = value; } }

        private string partybranchpartycode;
        public string PartybranchPartyCode { get { return this.partybranchpartycode; } set { this.partybranchpartycode = value; } }

        private string partybranchpartyname;
        public string PartybranchPartyName { get { return this.partybranchpartyname; } set { this.partybranchpartyname = value; } }

        private string partybrancnpartyshortname;
        public string PartybrancnPartyShortName { get { return this.partybrancnpartyshortname; } set { this.partybrancnpartyshortname = value; } }

        /// <summary>
        /// PartybrancnPartyAccountLinkId is a plain int. An unset value reads 0, the same as every
        /// other id here.
        /// </summary>
        private int partybrancnpartyaccountlinkid;
        public int PartybrancnPartyAccountLinkId { get { return this.partybrancnpartyaccountlinkid; } set { this.partybrancnpartyaccountlinkid = value; } }

        /// <summary>
        /// AccountType is a byte that takes any value from 0 to 255. No enum companion is stored
        /// for it.
        /// </summary>
        private byte accounttype;
        public byte AccountType { get { return this.accounttype; } set { this.accounttype = value; } }

        /// <summary>
        /// The work center is kept as an id, code and name.
        /// </summary>
        private int workcenterid;
        public int WorkCenterId { get { return this.workcenterid; } set { this.workcenterid = value; } }

        private string workcentercode;
        public string WorkCenterCode { get { return this.workcentercode; } set { this.workcentercode = value; } }

        private string workcentername;
        public string WorkCenterName { get { return this.workcentername; } set { this.workcentername = value; } }

        /// <summary>
        /// PlannedNumberOfMachine is a short, with a range of -32768 to 32767. Assigning an int
        /// needs an explicit cast, and in an unchecked context (short)40000 becomes -25536 because
        /// the value wraps past 32767.
        /// </summary>
        private short plannednumberofmachine;
        public short PlannedNumberOfMachine { get { return this.plannednumberofmachine; } set { this.plannednumberofmachine = value; } }

        /// <summary>
        /// The party branch address starts here and runs to PartyBranchAddressStateCountryName. The
        /// OU address from OUAddressId on has the same suffixes and types, so the same mapping
        /// fills both groups once the prefix is changed.
        /// </summary>
        private int partybranchaddressid;
        public int PartyBranchAddressId { get { return this.partybranchaddressid; } set { this.partybranchaddressid = value; } }

        /// <summary>
        /// The five address lines are separate nullable strings. string.Join treats a null line as
        /// empty, so string.Join(", ", "A", null, "B") gives "A, , B", and callers that format
        /// addresses need to skip unset lines themselves.
        /// </summary>
        private string partybranchaddressline1;
        public string PartyBranchAddressLine1 { get { return this.partybranchaddressline1; } set { this.partybranchaddressline1 = value; } }

        private string partybranchaddressline2;
        public string PartyBranchAddressLine2 { get { return this.partybranchaddressline2; } set { this.partybranchaddressline2 = value; } }

        private string partybranchaddressline3;
        public string PartyBranchAddressLine3 { get { return this.partybranchaddressline3; } set { this.partybranchaddressline3 = value; } }

        private string partybranchaddressline4;
        public string PartyBranchAddressLine4 { get { return this.partybranchaddressline4; } set { this.partybranchaddressline4 = value; } }

        private string partybranchaddressline5;
        public string PartyBranchAddressLine5 { get { return this.partybranchaddressline5; } set { this.partybranchaddressline5 = value; } }

        /// <summary>
        /// The address nature and address type are bytes with no enum companions stored, so their
        /// meanings come from whatever code sets them.
        /// </summary>
        private byte partybranchaddressaddressnature;
        public byte PartyBranchAddressAddressNature { get { return this.partybranchaddressaddressnature; } set { this.partybranchaddressaddressnature = value; } }

        private byte partybranchaddressaddresstype;
        public byte PartyBranchAddressAddressType { get { return this.partybranchaddressaddresstype; } set { this.partybranchaddressaddresstype = value; } }

        /// <summary>
        /// The excise fields are all free strings kept as given. Keeping them as text preserves
        /// leading zeros and mixed characters.
        /// </summary>
        private string partybranchaddressexcisecircle;
        public string PartyBranchAddressExciseCircle { get { return this.partybranchaddressexcisecircle; } set { this.partybranchaddressexcisecircle = value; } }

        private string partybranchaddressexcisecodeNumber;
        public string PartyBranchAddressExciseCodeNumber { get { return this.partybranchaddressexcisecodeNumber; } set { this.partybranchaddressexcisecodeNumber = value; } }

        private string partybranchaddressexcisecollectrate;
        public string PartyBranchAddressExciseCollectrate { get { return this.partybranchaddressexcisecollectrate; } set { this.partybranchaddressexcisecollectrate = value; } }

        private string partybranchaddressexcisedivision;
        public string PartyBranchAddressExciseDivision { get { return this.partybranchaddressexcisedivision; } set { this.partybranchaddressexcisedivision = value; } }

        private string partybranchaddressexcisenotification;
        public string PartyBranchAddressExciseNotification { get { return this.partybranchaddressexcisenotification; } set { this.partybranchaddressexcisenotification = value; } }

        private string partybranchaddressexciserange;
        public string PartyBranchAddressExciseRange { get { return this.partybranchaddressexciserange; } set { this.partybranchaddressexciserange = value; } }

        private string partybranchaddressexciseregisternumber;
        public string PartyBranchAddressExciseRegisterNumber { get { return this.partybranchaddressexciseregisternumber; } set { this.partybranchaddressexciseregisternumber = value; } }

        /// <summary>
        /// The fax, geo code, mail, mobile, phone and web contact values are unvalidated strings.
        /// For example, an e-mail without "@" is stored as is.
        /// </summary>
        private string partybranchaddressfax;
        public string PartyBranchAddressFax { get { return this.partybranchaddressfax; } set { this.partybranchaddressfax = value; } }

        private string partybranchaddressgeocode;
        public string PartyBranchAddressGeoCode { get { return this.partybranchaddressgeocode; } set { this.partybranchaddressgeocode = value; } }

        private string partybranchaddressmail;
        public string PartyBranchAddressMail { get { return this.partybranchaddressmail; } set { this.partybranchaddressmail = value; } }

        private string partybranchaddressmobile;
        public string PartyBranchAddressMobile { get { return this.partybranchaddressmobile; } set { this.partybranchaddressmobile = value; } }

        /// <summary>
        /// PartyBranchAddressObjectTypeId and PartyBranchAddressObjectId further down are two
        /// separate ints. Both read 0 until set, and the class does not check that they are set
        /// together.
        /// </summary>
        private int partybranchaddressobjecttypeid;
        public int PartyBranchAddressObjectTypeId { get { return this.partybranchaddressobjecttypeid; } set { this.partybranchaddressobjecttypeid = value; } }

        /// <summary>
        /// PAN, TAN and the service-tax and VAT numbers are strings, so values such as "0012" keep
        /// their leading zeros, which a numeric type would drop.
        /// </summary>
        private string partybranchaddresspan;
        public string PartyBranchAddressPAN { get { return this.partybranchaddresspan; } set { this.partybranchaddresspan = value; } }

        private string partybranchaddressphone;
        public string PartyBranchAddressPhone { get { return this.partybranchaddressphone; } set { this.partybranchaddressphone = value; } }

        private string partybranchaddressservicetaxnumber;
        public string PartyBranchAddressServiceTaxNumber { get { return this.partybranchaddressservicetaxnumber; } set { this.partybranchaddressservicetaxnumber = value; } }

        private string partybranchaddresstan;
        public string PartyBranchAddressTAN { get { return this.partybranchaddresstan; } set { this.partybranchaddresstan = value; } }

        private string partybranchaddressvatcstnumber;
        public string PartyBranchAddressVATCSTNumber { get { return this.partybranchaddressvatcstnumber; } set { this.partybranchaddressvatcstnumber = value; } }

        private string partybranchaddressvattinnumber;
        public string PartyBranchAddressVATTINNumber { get { return this.partybranchaddressvattinnumber; } set { this.partybranchaddressvattinnumber = value; } }

        private string partybranchaddressweb;
        public string PartyBranchAddressWeb { get { return this.partybranchaddressweb; } set { this.partybranchaddressweb = value; } }

        private int partybranchaddressobjectid;
        public int PartyBranchAddressObjectId { get { return this.partybranchaddressobjectid; } set { this.partybranchaddressobjectid = value; } }

        /// <summary>
        /// The zip code is a string, so "01234" keeps its leading zero; stored as an int it would
        /// become 1234.
        /// </summary>
        private string partybranchaddresszipcode;
        public string PartyBranchAddressZipCode { get { return this.partybranchaddresszipcode; } set { this.partybranchaddresszipcode = value; } }

        /// <summary>
        /// The city is stored as a name, an id and a code in that order. As with the other triples,
        /// setting the id does not change the name or code.
        /// </summary>
        private string partybranchaddresscityname;
        public string PartyBranchAddressCityName { get { return this.partybranchaddresscityname; } set { this.partybranchaddresscityname = value; } }

        private int partybranchaddresscityid;
        public int PartyBranchAddressCityId { get { return this.partybranchaddresscityid; } set { this.partybranchaddresscityid = value; } }

        private string partybranchaddresscitycode;
        public string PartyBranchAddressCityCode { get { return this.partybranchaddresscitycode; } set { this.partybranchaddresscitycode = value; } }

        /// <summary>
        /// The country of the address is kept as a name, code and id. This is separate from the
        /// state's own country values further down.
        /// </summary>
        private string partybranchaddresscountryname;
        public string PartyBranchAddressCountryName { get { return this.partybranchaddresscountryname; } set { this.partybranchaddresscountryname = value; } }

        private string partybranchaddresscountrycode;
        public string PartyBranchAddressCountryCode { get { return this.partybranchaddresscountrycode; } set { this.partybranchaddresscountrycode = value; } }

        private int partybranchaddresscountryid;
        public int PartyBranchAddressCountryId { get { return this.partybranchaddresscountryid; } set { this.partybranchaddresscountryid = value; } }

        /// <summary>
        /// The standard region is stored as an id, name and code with no link to the city, state or
        /// country values.
        /// </summary>
        private int partybranchaddressstandardregionid;
        public int PartyBranchAddressStandardRegionId { get { return this.partybranchaddressstandardregionid; } set { this.partybranchaddressstandardregionid = value; } }

        private string partybranchaddressstandardregionname;
        public string PartyBranchAddressStandardRegionName { get { return this.partybranchaddressstandardregionname; } set { this.partybranchaddressstandardregionname = value; } }

        private string partybranchaddressstandardregioncode;
        public string PartyBranchAddressStandardRegionCode { get { return this.partybranchaddressstandardregioncode; } set { this.partybranchaddressstandardregioncode = value; } }

        /// <summary>
        /// The GSTIN is a free string with no length or format check.
        /// </summary>
        private string partybranchaddressgstin;
        public string PartyBranchAddressGSTIN { get { return this.partybranchaddressgstin; } set { this.partybranchaddressgstin = value; } }

        /// <summary>
        /// The state group also carries a GST state code, a TIN start and the state's own country
        /// id, code and name. Nothing checks that this country matches PartyBranchAddressCountryId,
        /// so the two can differ.
        /// </summary>
        private int partybranchaddressstateid;
        public int PartyBranchAddressStateId { get { return this.partybranchaddressstateid; } set { this.partybranchaddressstateid = value; } }

        private string partybranchaddressstatecode;
        public string PartyBranchAddressStateCode { get { return this.partybranchaddressstatecode; } set { this.partybranchaddressstatecode = value; } }

        private string partybranchaddressstatename;
        public string PartyBranchAddressStateName { get { return this.partybranchaddressstatename; } set { this.partybranchaddressstatename = value; } }

        private string partybranchaddressstategststatecode;
        public string PartyBranchAddressStateGSTStateCode { get { return this.partybranchaddressstategststatecode; } set { this.partybranchaddressstategststatecode = value; } }

        private string partybranchaddressstatetinstart;
        public string PartyBranchAddressStateTINStart { get { return this.partybranchaddressstatetinstart; } set { this.partybranchaddressstatetinstart = value; } }

        private int partybranchaddressstatecountryid;
        public int PartyBranchAddressStateCountryId { get { return this.partybranchaddressstatecountryid; } set { this.partybranchaddressstatecountryid = value; } }

        private string partybranchaddressstatecountrycode;
        public string PartyBranchAddressStateCountryCode { get { return this.partybranchaddressstatecountrycode; } set { this.partybranchaddressstatecountrycode = value; } }

        private string partybranchaddressstatecountryname;
        public string PartyBranchAddressStateCountryName { get { return this.partybranchaddressstatecountryname; } set { this.partybranchaddressstatecountryname = value; } }

        /// <summary>
        /// The address of the organizational unit mirrors the party branch address group field for
        /// field, with an OUAddress prefix in place of PartyBranchAddress.
        /// </summary>
        private int ouaddressid;
        public int OUAddressId { get { return this.ouaddressid; } set { this.ouaddressid = value; } }

        /// <summary>
        /// These five lines behave like the party branch lines: null until set, with no trimming or
        /// joining done here.
        /// </summary>
        private string ouaddressline1;
        public string OUAddressLine1 { get { return this.ouaddressline1; } set { this.ouaddressline1 = value; } }

        private string ouaddressline2;
        public string OUAddressLine2 { get { return this.ouaddressline2; } set { this.ouaddressline2 = value; } }

        private string ouaddressline3;
        public string OUAddressLine3 { get { return this.ouaddressline3; } set { this.ouaddressline3 = value; } }

        private string ouaddressline4;
        public string OUAddressLine4 { get { return this.ouaddressline4; } set { this.ouaddressline4 = value; } }

        private string ouaddressline5;
        public string OUAddressLine5 { get { return this.ouaddressline5; } set { this.ouaddressline5 = value; } }

        /// <summary>
        /// The OU address nature and type are bytes with no enum companions, as in the party branch
        /// address.
        /// </summary>
        private byte ouaddressaddressnature;
        public byte OUAddressAddressNature { get { return this.ouaddressaddressnature; } set { this.ouaddressaddressnature = value; } }

        private byte ouaddressaddresstype;
        public byte OUAddressAddressType { get { return this.ouaddressaddresstype; } set { this.ouaddressaddresstype = value; } }

        /// <summary>
        /// The OU address excise values are free strings held as given.
        /// </summary>
        private string ouaddressexcisecircle;
        public string OUAddressExciseCircle { get { return this.ouaddressexcisecircle; } set { this.ouaddressexcisecircle = value; } }

        private string ouaddressexcisecodeNumber;
        public string OUAddressExciseCodeNumber { get { return this.ouaddressexcisecodeNumber; } set { this.ouaddressexcisecodeNumber = value; } }

        private string ouaddressexcisecollectrate;
        public string OUAddressExciseCollectrate { get { return this.ouaddressexcisecollectrate; } set { this.ouaddressexcisecollectrate = value; } }

        private string ouaddressexcisedivision;
        public string OUAddressExciseDivision { get { return this.ouaddressexcisedivision; } set { this.ouaddressexcisedivision = value; } }

        private string ouaddressexcisenotification;
        public string OUAddressExciseNotification { get { return this.ouaddressexcisenotification; } set { this.ouaddressexcisenotification = value; } }

        private string ouaddressexciserange;
        public string OUAddressExciseRange { get { return this.ouaddressexciserange; } set { this.ouaddressexciserange = value; } }

        private string ouaddressexciseregisternumber;
        public string OUAddressExciseRegisterNumber { get { return this.ouaddressexciseregisternumber; } set { this.ouaddressexciseregisternumber = value; } }

        /// <summary>
        /// The OU address contact values are stored without validation.
        /// </summary>
        private string ouaddressfax;
        public string OUAddressFax { get { return this.ouaddressfax; } set { this.ouaddressfax = value; } }

        private string ouaddressgeocode;
        public string OUAddressGeoCode { get { return this.ouaddressgeocode; } set { this.ouaddressgeocode = value; } }

        private string ouaddressmail;
        public string OUAddressMail { get { return this.ouaddressmail; } set { this.ouaddressmail = value; } }

        private string ouaddressmobile;
        public string OUAddressMobile { get { return this.ouaddressmobile; } set { this.ouaddressmobile = value; } }

        /// <summary>
        /// OUAddressObjectTypeId and OUAddressObjectId are separate ints, and both read 0 until
        /// set.
        /// </summary>
        private int ouaddressobjecttypeid;
        public int OUAddressObjectTypeId { get { return this.ouaddressobjecttypeid; } set { this.ouaddressobjecttypeid = value; } }

        /// <summary>
        /// The tax identifiers of the OU address are kept as strings so that leading zeros survive.
        /// </summary>
        private string ouaddresspan;
        public string OUAddressPAN { get { return this.ouaddresspan; } set { this.ouaddresspan = value; } }

        private string ouaddressphone;
        public string OUAddressPhone { get { return this.ouaddressphone; } set { this.ouaddressphone = value; } }

        private string ouaddressservicetaxnumber;
        public string OUAddressServiceTaxNumber { get { return this.ouaddressservicetaxnumber; } set { this.ouaddressservicetaxnumber = value; } }

        private string ouaddresstan;
        public string OUAddressTAN { get { return this.ouaddresstan; } set { this.ouaddresstan = value; } }

        private string ouaddressvatcstnumber;
        public string OUAddressVATCSTNumber { get { return this.ouaddressvatcstnumber; } set { this.ouaddressvatcstnumber = value; } }

        private string ouaddressvattinnumber;
        public string OUAddressVATTINNumber { get { return this.ouaddressvattinnumber; } set { this.ouaddressvattinnumber = value; } }

        private string ouaddressweb;
        public string OUAddressWeb { get { return this.ouaddressweb; } set { this.ouaddressweb = value; } }

        private int ouaddressobjectid;
        public int OUAddressObjectId { get { return this.ouaddressobjectid; } set { this.ouaddressobjectid = value; } }

        /// <summary>
        /// The OU zip code is a string for the same reason as the party branch zip code.
        /// </summary>
        private string ouaddresszipcode;
        public string OUAddressZipCode { get { return this.ouaddresszipcode; } set { this.ouaddresszipcode = value; } }

        /// <summary>
        /// The OU city name, id and code are independent values.
        /// </summary>
        private string ouaddresscityname;
        public string OUAddressCityName { get { return this.ouaddresscityname; } set { this.ouaddresscityname = value; } }

        private int ouaddresscityid;
        public int OUAddressCityId { get { return this.ouaddresscityid; } set { this.ouaddresscityid = value; } }

        private string ouaddresscitycode;
        public string OUAddressCityCode { get { return this.ouaddresscitycode; } set { this.ouaddresscitycode = value; } }

        /// <summary>
        /// The OU country name, code and id are stored apart from OUAddressStateCountry values.
        /// </summary>
        private string ouaddresscountryname;
        public string OUAddressCountryName { get { return this.ouaddresscountryname; } set { this.ouaddresscountryname = value; } }

        private string ouaddresscountrycode;
        public string OUAddressCountryCode { get { return this.ouaddresscountrycode; } set { this.ouaddresscountrycode = value; } }

        private int ouaddresscountryid;
        public int OUAddressCountryId { get { return this.ouaddresscountryid; } set { this.ouaddresscountryid = value; } }

        /// <summary>
        /// The OU standard region is kept as an id, name and code.
        /// </summary>
        private int ouaddressstandardregionid;
        public int OUAddressStandardRegionId { get { return this.ouaddressstandardregionid; } set { this.ouaddressstandardregionid = value; } }

        private string ouaddressstandardregionname;
        public string OUAddressStandardRegionName { get { return this.ouaddressstandardregionname; } set { this.ouaddressstandardregionname = value; } }

        private string ouaddressstandardregioncode;
        public string OUAddressStandardRegionCode { get { return this.ouaddressstandardregioncode; } set { this.ouaddressstandardregioncode = value; } }

        /// <summary>
        /// The OU GSTIN is an unchecked string.
        /// </summary>
        private string ouaddressgstin;
        public string OUAddressGSTIN { get { return this.ouaddressgstin; } set { this.ouaddressgstin = value; } }

        /// <summary>
        /// The OU state group carries its own GST state code, TIN start and country triple. The
        /// class does not compare the state's country with OUAddressCountryId.
        /// </summary>
        private int ouaddressstateid;
        public int OUAddressStateId { get { return this.ouaddressstateid; } set { this.ouaddressstateid = value; } }

        private string ouaddressstatecode;
        public string OUAddressStateCode { get { return this.ouaddressstatecode; } set { this.ouaddressstatecode = value; } }

        private string ouaddressstatename;
        public string OUAddressStateName { get { return this.ouaddressstatename; } set { this.ouaddressstatename = value; } }

        private string ouaddressstategststatecode;
        public string OUAddressStateGSTStateCode { get { return this.ouaddressstategststatecode; } set { this.ouaddressstategststatecode = value; } }

        private string ouaddressstatetinstart;
        public string OUAddressStateTINStart { get { return this.ouaddressstatetinstart; } set { this.ouaddressstatetinstart = value; } }

        private int ouaddressstatecountryid;
        public int OUAddressStateCountryId { get { return this.ouaddressstatecountryid; } set { this.ouaddressstatecountryid = value; } }

        private string ouaddressstatecountrycode;
        public string OUAddressStateCountryCode { get { return this.ouaddressstatecountrycode; } set { this.ouaddressstatecountrycode = value; } }

        private string ouaddressstatecountryname;
        public string OUAddressStateCountryName { get { return this.ouaddressstatecountryname; } set { this.ouaddressstatecountryname = value; } }

        /// <summary>
        /// IsBatchRequired is a byte flag like IsDeliveryTracking, so any value from 0 to 255 is
        /// accepted and 0 is the default.
        /// </summary>
        private byte isbatchrequired;
        public byte IsBatchRequired { get { return this.isbatchrequired; } set { this.isbatchrequired = value; } }

        /// <summary>
        /// ExpectedFirstDeliveryDate and ExpectedCompletionDate are non-nullable, and no order
        /// between them or against IndentDate is enforced. An unset date reads DateTime.MinValue,
        /// which sorts before any real date.
        /// </summary>
        private DateTime expectedfirstdeliverydate;
        public DateTime ExpectedFirstDeliveryDate { get { return this.expectedfirstdeliverydate; } set { this.expectedfirstdeliverydate = value; } }

        private DateTime expectedcompletiondate;
        public DateTime ExpectedCompletionDate { get { return this.expectedcompletiondate; } set { this.expectedcompletiondate = value; } }

        /// <summary>
        /// The receiving person is stored as an id, code and name plus father, mother and spouse
        /// names. The department and designation triples follow.
        /// </summary>
        private int receivedbyid;
        public int ReceivedById { get { return this.receivedbyid; } set { this.receivedbyid = value; } }

        private string receivedbycode;
        public string ReceivedByCode { get { return this.receivedbycode; } set { this.receivedbycode = value; } }

        private string receivedbyname;
        public string ReceivedByName { get { return this.receivedbyname; } set { this.receivedbyname = value; } }

        private string receivedbyfathername;
        public string ReceivedByFatherName { get { return this.receivedbyfathername; } set { this.receivedbyfathername = value; } }

        private string receivedbymothername;
        public string ReceivedByMotherName { get { return this.receivedbymothername; } set { this.receivedbymothername = value; } }

        private string receivedbyspousename;
        public string ReceivedBySpouseName { get { return this.receivedbyspousename; } set { this.receivedbyspousename = value; } }

        /// <summary>
        /// The department of the receiving person is an independent id, code and name.
        /// </summary>
        private int receivedbydepartmentid;
        public int ReceivedByDepartmentId { get { return this.receivedbydepartmentid; } set { this.receivedbydepartmentid = value; } }

        private string receivedbydepartmentcode;
        public string ReceivedByDepartmentCode { get { return this.receivedbydepartmentcode; } set { this.receivedbydepartmentcode = value; } }

        private string receivedbydepartmentname;
        public string ReceivedByDepartmentName { get { return this.receivedbydepartmentname; } set { this.receivedbydepartmentname = value; } }

        /// <summary>
        /// The designation of the receiving person is an independent id, code and name.
        /// </summary>
        private int receivedbydesignationid;
        public int ReceivedByDesignationId { get { return this.receivedbydesignationid; } set { this.receivedbydesignationid = value; } }

        private string receivedbydesignationcode;
        public string ReceivedByDesignationCode { get { return this.receivedbydesignationcode; } set { this.receivedbydesignationcode = value; } }

        private string receivedbydesignationname;
        public string ReceivedByDesignationName { get { return this.receivedbydesignationname; } set { this.receivedbydesignationname = value; } }

        /// <summary>
        /// PrimaryEMailId and PrimaryMobile have no prefix, and no code in this class ties them to
        /// the receiving person or to either address.
        /// </summary>
        private string primaryemailid;
        public string PrimaryEMailId { get { return this.primaryemailid; } set { this.primaryemailid = value; } }

        private string primarymobile;
        public string PrimaryMobile { get { return this.primarymobile; } set { this.primarymobile = value; } }

        /// <summary>
        /// ChangeReasonId is a single int. The ReasonDTOs collection near the end is held
        /// separately, and nothing here checks that this id appears in it.
        /// </summary>
        private int changereasonid;
        public int ChangeReasonId { get { return this.changereasonid; } set { this.changereasonid = value; } }

        /// <summary>
        /// ReceivedOn is a non-nullable DateTime and reads DateTime.MinValue until set.
        /// </summary>
        private DateTime receivedon;
        public DateTime ReceivedOn { get { return this.receivedon; } set { this.receivedon = value; } }

        /// <summary>
        /// Remarks and ChangeRemarks are two free-text fields, and neither is filled from the
        /// other.
        /// </summary>
        private string remarks;
        public string Remarks { get { return this.remarks; } set { this.remarks = value; } }

        private string changeremarks;
        public string ChangeRemarks { get { return this.changeremarks; } set { this.changeremarks = value; } }

        /// <summary>
        /// CombineIndentId is a plain int. An unset value reads 0, and the class gives no other way
        /// to show "no combined indent".
        /// </summary>
        private int combineindentid;
        public int CombineIndentId { get { return this.combineindentid; } set { this.combineindentid = value; } }

        /// <summary>
        /// Status is a raw byte with no enum companion stored, so any value from 0 to 255 is kept
        /// as given.
        /// </summary>
        private byte status;
        public byte Status { get { return this.status; } set { this.status = value; } }

        /// <summary>
        /// DocumentNumber is held separately from IndentNumber and ReferenceNumber, and no code
        /// here copies one into another.
        /// </summary>
        private string documentnumber;
        public string DocumentNumber { get { return this.documentnumber; } set { this.documentnumber = value; } }

        /// <summary>
        /// PartyCode and PartyName are separate from the PartybranchPartyCode and
        /// PartybranchPartyName values, so the two pairs can hold different text.
        /// </summary>
        private string partycode;
        public string PartyCode { get { return this.partycode; } set { this.partycode = value; } }

        private string partyname;
        public string PartyName { get { return this.partyname; } set { this.partyname = value; } }

        /// <summary>
        /// JReferenceNumber and JreferenceDate form a number and date pair set independently; the
        /// casing of their names differs, as written.
        /// </summary>
        private string jreferencenumber;
        public string JReferenceNumber { get { return this.jreferencenumber; } set { this.jreferencenumber = value; } }

        private DateTime jreferencedate;
        public DateTime JreferenceDate { get { return this.jreferencedate; } set { this.jreferencedate = value; } }


        /// <summary>
        /// PartyReferenceNumber and PartyReferenceDate are another independent number and date
        /// pair. The date reads DateTime.MinValue until set.
        /// </summary>
        private string partyreferencenumber;
        public string PartyReferenceNumber { get { return this.partyreferencenumber; } set { this.partyreferencenumber = value; } }

        private DateTime partyreferencedate;
        public DateTime PartyReferenceDate { get { return this.partyreferencedate; } set { this.partyreferencedate = value; } }

        /// <summary>
        /// DrawingNumber and HeatNumber are free strings with no format enforced.
        /// </summary>
        private string drawingnumber;
        public string DrawingNumber { get { return this.drawingnumber; } set { this.drawingnumber = value; } }

        private string heatnumber;
        public string HeatNumber { get { return this.heatnumber; } set { this.heatnumber = value; } }

        /// <summary>
        /// Quantity is a decimal, so base-ten values add exactly: 0.1m + 0.2m is 0.3m. No sign or
        /// range check is made, so negative quantities are stored as given.
        /// </summary>
        private decimal quantity;
        public decimal Quantity { get { return this.quantity; } set { this.quantity = value; } }


        /// <summary>
        /// The modifying user and the creating user are each kept as an id, code and name. Nothing
        /// here fills them automatically on save.
        /// </summary>
        private int modifiedbyid;
        public int ModifiedById { get { return this.modifiedbyid; } set { this.modifiedbyid = value; } }

        private string modifiedbycode;
        public string ModifiedByCode { get { return this.modifiedbycode; } set { this.modifiedbycode = value; } }

        private string modifiedbyname;
        public string ModifiedByName { get { return this.modifiedbyname; } set { this.modifiedbyname = value; } }

        private int createdbyid;
        public int CreatedById { get { return this.createdbyid; } set { this.createdbyid = value; } }

        private string createdbycode;
        public string CreatedByCode { get { return this.createdbycode; } set { this.createdbycode = value; } }

        private string createdbyname;
        public string CreatedByName { get { return this.createdbyname; } set { this.createdbyname = value; } }

        /// <summary>
        /// CreatedOn and ModifiedOn store whatever DateTime.Kind they are given. DateTime
        /// comparison looks only at ticks and ignores Kind, so mixing local and UTC values here
        /// gives misleading order checks.
        /// </summary>
        private DateTime createdon;
        public DateTime CreatedOn { get { return this.createdon; } set { this.createdon = value; } }

        private DateTime modifiedon;
        public DateTime ModifiedOn { get { return this.modifiedon; } set { this.modifiedon = value; } }


        /// <summary>
        /// The detail list starts as null, not as an empty list, so a caller must assign it before
        /// adding lines or iterating.
        /// </summary>
        private List<DocumentIndentDetailDTO> indentdetail;
        /// <summary>
        /// The getter returns the stored List reference itself. Adding or removing items through
        /// the returned list changes the detail lines held by this object, and assigning a new list
        /// replaces them all.
        /// </summary>
        public List<DocumentIndentDetailDTO> IndentDetailArray { get { return this.indentdetail; } set { this.indentdetail = value; } }

        /// <summary>
        /// The reasons are typed as IList, so any implementation can be stored, including an array.
        /// </summary>
        private IList<Evrenia.AdminDAL.DTO.Reason.ReasonDTO> reasondtos;
        /// <summary>
        /// If an array is assigned, calling Add through this property throws NotSupportedException,
        /// because arrays have a fixed size. The collection is null until set.
        /// </summary>
        public IList<Evrenia.AdminDAL.DTO.Reason.ReasonDTO> ReasonDTOs { get { return this.reasondtos; } set { this.reasondtos = value; } }


        /// <summary>
        /// CurrentStock is a double while Quantity is a decimal. C# has no implicit conversion
        /// between them, so arithmetic needs an explicit cast, and in double 0.1 + 0.2 gives
        /// 0.30000000000000004 rather than 0.3.
        /// </summary>
        private double currentstock;
        /// <summary>
        /// The setter is declared before the getter here. Accessor order in C# has no effect, so
        /// this behaves like every other property in the class.
        /// </summary>
        public double CurrentStock { set { this.currentstock = value; } get { return this.currentstock; } }



    }
}
