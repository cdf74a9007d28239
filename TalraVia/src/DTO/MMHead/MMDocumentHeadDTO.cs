/*
 * Holds the header values of one document as private fields behind get/set properties, grouped by
 * kind: ints for ids, strings for codes, names and addresses, doubles and decimals for totals,
 * bytes for coded flags, and DateTime, enum and list fields. Each property reads or writes exactly
 * one field, and no member calls another, so values enter and leave only through the code that
 * fills and reads the object, in any order. Several ids start at -1 instead of 0, and the comment
 * list is the only list that exists before a setter runs. The class declares no constructor and no
 * Equals override, so two headers holding the same values still compare unequal by reference.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Comment;
using TalraVia.DTO.MMReports;
using TalraVia.DTO.PackingSlip;


#endregion

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Data holder for one stock, purchase or sales document header. No property checks or converts
    /// its value, and no field depends on another, so every rule between fields rests with whatever
    /// code fills the object.
    /// </summary>
    public class MMDocumentHeadDTO
    {
        #region Integers

        /// <summary>
        /// Key of this header. It starts at 0, and nothing here relates it to ObjectId,
        /// PrimaryDocumentId or the revised-from and revised-to ids. Those are separate ints that
        /// the caller fills on its own.
        /// </summary>
        private int mmheadid;

        /// <summary>
        /// The transaction type id is stored apart from its code, name, display name and class and
        /// sub-class values. Changing the id leaves those strings and ids as they were, so a caller
        /// that switches types must reset them too.
        /// </summary>
        private int biztransactiontypeid;
        /// <summary>
        /// Backs BizTransactionTypeBIZTransactionTypeClassId. The class code and name for the same
        /// class sit in the string section, and neither is looked up from this id.
        /// </summary>
        private int biztransactiontypebiztransactiontypeclassid;
        private int biztransactionsubclassid;
        private int biztransactionid;
        /// <summary>
        /// Store id tied to the transaction type. It is held apart from StoreId, FromStoreId and
        /// ToStoreId, and nothing here compares the four.
        /// </summary>
        private int biztransactiontypestoreid;
        /// <summary>
        /// ModuleId, ModuleCode and ModuleName are three unrelated fields as far as this class
        /// goes. Any one of them may be set without the others.
        /// </summary>
        private int moduleid;
        /// <summary>
        /// Selection class id. The selection type that goes with it is a byte in the byte section,
        /// set independently.
        /// </summary>
        private int biztransactiontypeselectionclassid;
        /// <summary>
        /// Start of the OU ids for the OU, its company, branch, division, currency and address.
        /// Each starts at 0, so a fresh header reads 0 for all of them.
        /// </summary>
        private int ouid;
        private int oucompanyid;
        private int oubranchid;
        private int oudivisionid;
        /// <summary>
        /// Starts at 0, while the document CurrencyId starts at -1. On a fresh header the two ids
        /// therefore differ even though neither has been set, so one "unset" test cannot serve
        /// both.
        /// </summary>
        private int oucurrencyid;
        /// <summary>
        /// OU address ids. This block has the full address shape shared with the party-branch,
        /// bill-to, ship-to and LC party-branch blocks: object, object type, city, country,
        /// standard region, state and state country ids.
        /// </summary>
        private int ouaddressid;
        private int ouaddressobjecttypeid;
        private int ouaddressobjectid;
        private int ouaddresscityid;
        private int ouaddresscountryid;
        private int ouaddressstandardregionid;
        private int ouaddressstateid;
        private int ouaddressstatecountryid;
        /// <summary>
        /// Period id. The period code, name and from and to dates are stored separately, and
        /// nothing here checks that MMHeadDate lies inside that range.
        /// </summary>
        private int mmheadperiodid;

        /// <summary>
        /// Main party id. PartyBranchPartyId, ShipToPartyId, ShipToPartyBranchPartyId,
        /// AllocationPartyId, LCPartyId, InsurancePartyId and ExemptionPartyId are further party
        /// ids with no tie to this one.
        /// </summary>
        private int partyid;
        private int partyaccountlinkid;
        /// <summary>
        /// Held as int, while most coded type values in this class are bytes. A value above 255
        /// fits here but would overflow if copied into one of the byte fields without a check.
        /// </summary>
        private int accounttype;
        private int partybranchid;
        /// <summary>
        /// The branch's own party id is a second party id beside PartyId. A caller may give them
        /// different values, and this class keeps both as given.
        /// </summary>
        private int partybranchpartyid;
        private int partybranchaddressid;
        private int partybranchaddressobjecttypeid;
        private int partybranchaddressobjectid;
        private int partybranchaddresscityid;
        private int partybranchaddresscountryid;
        private int partybranchaddressstandardregionid;
        private int partybranchaddressstateid;
        private int partybranchaddressstatecountryid;
        /// <summary>
        /// Party contact ids. The contact's object id and object type id are plain ints and are not
        /// derived from PartyId or PartyBranchId.
        /// </summary>
        private int partycontactid;
        private int partycontactobjectid;
        private int partycontactobjecttypeid;
        /// <summary>
        /// Agent id. The agent code, name and mail id are strings set on their own.
        /// </summary>
        private int partyagentid;
        /// <summary>
        /// Sub-ledger link id, paired with a code and a name in the string section.
        /// </summary>
        private int subledgerlinkid;
        /// <summary>
        /// Bill-to address ids. The lines, excise and tax numbers, and the city, country, region
        /// and state names and codes of this address are separate strings filled on their own.
        /// </summary>
        private int billtoaddressid;
        private int billtoaddressobjecttypeid;
        private int billtoaddressobjectid;
        private int billtoaddresscityid;
        private int billtoaddresscountryid;
        private int billtoaddressstandardregionid;
        private int billtoaddressstateid;
        private int billtoaddressstatecountryid;
        /// <summary>
        /// Ship-to address ids. They are independent of the ship-to party ids further down, so an
        /// address can be set without a ship-to party and the reverse.
        /// </summary>
        private int shiptoaddressid;
        private int shiptoaddressobjecttypeid;
        private int shiptoaddressobjectid;
        private int shiptoaddresscityid;
        private int shiptoaddresscountryid;
        private int shiptoaddressstandardregionid;
        private int shiptoaddressstateid;
        private int shiptoaddressstatecountryid;
        /// <summary>
        /// The store address block is shorter than the party blocks. It has a region id instead of
        /// a standard region id, and no object, object type or state country ids.
        /// </summary>
        private int storeid;
        private int storeaddressid;
        private int storeaddresscityid;
        private int storeaddresscountryid;
        private int storeaddressregionid;
        private int storeaddressstateid;
        /// <summary>
        /// From-store and to-store ids sit beside StoreId. Each of the three has its own code, name
        /// and byte type, and none is copied from another.
        /// </summary>
        private int fromstoreid;
        private int tostoreid;
        /// <summary>
        /// Department id, with a code and a name held as strings.
        /// </summary>
        private int departmentid;
        /// <summary>
        /// Allocation ids for the allocation, its type and its party. GenerateAllocationId further
        /// down is a separate int that starts at -1 instead of 0.
        /// </summary>
        private int allocationid;
        private int allocationtypeid;
        private int allocationpartyid;
        /// <summary>
        /// Starts at -1, not 0, so code that reads it sees -1 until a currency is set. Ids left at
        /// their default read as 0.
        /// </summary>
        private int currencyid = -1;
        /// <summary>
        /// Starts at -1 like CurrencyId, unlike most ids here, which start at 0.
        /// </summary>
        private int paymenttermid = -1;
        /// <summary>
        /// In-charge ids cover the person, the department, the designation and the designation
        /// type. Their codes and names are separate strings.
        /// </summary>
        private int inchargeid;
        private int inchargedepartmentid;
        private int inchargedesignationid;
        private int inchargedesignationtypeid;
        /// <summary>
        /// The tax and duty transaction types each have an id, a code, a name and a byte location
        /// type. Only the duty type also has a tracking type.
        /// </summary>
        private int taxtransactiontypeid;
        private int dutytransactiontypeid;
        /// <summary>
        /// The duty tracking type is an int, while the two location types are bytes, so the coded
        /// values in this group do not share one range.
        /// </summary>
        private int dutytransactiontypetrackingtype;
        /// <summary>
        /// Transport ids for the transporter, the vehicle and the driver. Each has code or number
        /// strings that are set on their own.
        /// </summary>
        private int transporterid;
        private int vehicleid;
        private int driverid;
        /// <summary>
        /// Trip and counter session ids are plain ints. No code or name fields for them exist in
        /// this class.
        /// </summary>
        private int mmheadtripid;
        private int mmheadcountersessionid;
        /// <summary>
        /// CountryId, ToCountryId and CountryOfFinalId are three separate country ids. Each has its
        /// own code and name strings.
        /// </summary>
        private int countryid;
        /// <summary>
        /// Port ids. A port has an id and a name here but no code field.
        /// </summary>
        private int fromportid;
        private int toportid;
        /// <summary>
        /// Merchandiser id, with code, name, mail and mobile strings set separately.
        /// </summary>
        private int merchandiserid;
        /// <summary>
        /// Parameter set id, with code and name strings.
        /// </summary>
        private int parametersetid;
        /// <summary>
        /// A single charges id, separate from the charges lists. Nothing ties it to any row in
        /// MMChargesArray.
        /// </summary>
        private int mmheaddocumentchargesid;
        /// <summary>
        /// Single voucher id. The list of linked vouchers is a different field, exposed as
        /// MMHeadLinkVoucherDTO, and this id is not kept in step with that list.
        /// </summary>
        private int voucherid;
        /// <summary>
        /// Lot id. The lot number is the string field lotlotnumber.
        /// </summary>
        private int lotid;
        /// <summary>
        /// Created-by and modified-by ids. Their code, name, contact and date fields are set
        /// separately, so a new user id leaves the old name in place until the name is set too.
        /// </summary>
        private int mmheadcreatedbyid;
        private int mmheadmodifiedbyid;
        /// <summary>
        /// Duty-paid party branch id. The branch code and name, and the duty-paid bill number and
        /// date, are held in other fields.
        /// </summary>
        private int dutypaidpartybranchid;
        /// <summary>
        /// Held as int, while most flags here are bytes. Any int can be stored, and nothing limits
        /// it to 0 or 1.
        /// </summary>
        private int variancetrackingrequired;
        /// <summary>
        /// Also an int flag like VarianceTrackingRequired. BOMId beside it is a separate id, and
        /// this flag does not guard it.
        /// </summary>
        private int cbomrequired;
        private int bomid;
        private int tocountryid;
        /// <summary>
        /// Starts at -1, so an unset value cannot be mistaken for an allocation with id 0.
        /// </summary>
        private int generateallocationid = -1;
        /// <summary>
        /// Terms set id. The set's type and its sales and purchase applicability are bytes, and its
        /// detail rows are the TermsSetDetailArray list. None of these is loaded from this id here.
        /// </summary>
        private int termssetid;
        /// <summary>
        /// Reason id, with reason code and name strings.
        /// </summary>
        private int reasonid;
        /// <summary>
        /// Gate entry id, with a gate entry number string.
        /// </summary>
        private int gateentryid;
        /// <summary>
        /// Excise register id. The last number in that register is a separate int that this class
        /// stores as given and never increments.
        /// </summary>
        private int exciseregisterid;
        private int mmheadexciseregisterlastno;
        /// <summary>
        /// Revision links are plain ids. Nothing here keeps the from-id on one header matching the
        /// to-id on another, or stops a header from naming itself.
        /// </summary>
        private int revisedfromdocumentid;
        private int revisedtodocumentid;
        /// <summary>
        /// Primary document id, held apart from the revision ids and from MMHeadId.
        /// </summary>
        private int primarydocumentid;
        /// <summary>
        /// Ship-to party ids. They are separate from the main party ids and from the ship-to
        /// address ids, so each must be set on its own.
        /// </summary>
        private int shiptopartyid;
        private int shiptopartybranchid;
        private int shiptopartybranchpartyid;
        /// <summary>
        /// Contract type id, with code and name strings.
        /// </summary>
        private int contracttypeid;
        /// <summary>
        /// Starts at -1, while TermsSetId starts at 0. The two terms-set ids do not share an unset
        /// value.
        /// </summary>
        private int documenttermsetid = -1;
        /// <summary>
        /// Insurance id. The insurance block also has its own vehicle id and party id, separate
        /// from VehicleId and PartyId.
        /// </summary>
        private int insuranceid;
        /// <summary>
        /// Country of final destination id, one of three separate country ids in this class.
        /// </summary>
        private int countryoffinalid;
        /// <summary>
        /// Starts at -1, while PartyBankId starts at 0. Checks for "no bank" must use the right
        /// value for each.
        /// </summary>
        private int ourbankid = -1;
        /// <summary>
        /// Starts at 0. LCPartyBankId is a third bank id and also starts at 0.
        /// </summary>
        private int partybankid;
        /// <summary>
        /// LC id. The LC party, branch and address ids that follow mirror the main party-branch
        /// address shape but are held apart from it.
        /// </summary>
        private int lcid;
        private int lcpartyid;
        private int lcpartybranchid;
        private int lcpartybranchaddressid;
        private int lcpartybranchaddressobjecttypeid;
        private int lcpartybranchaddressobjectid;
        private int lcpartybranchaddresscityid;
        private int lcpartybranchaddresscountryid;
        private int lcpartybranchaddressstandardregionid;
        private int lcpartybranchaddressstateid;
        private int lcpartybranchaddressstatecountryid;
        /// <summary>
        /// LC currency id. It starts at 0, unlike the document CurrencyId, which starts at -1.
        /// </summary>
        private int lccurrencyid;
        /// <summary>
        /// LC bank account id and LC party bank id, held apart from OurBankId and PartyBankId.
        /// </summary>
        private int lcourbankaccountid;
        private int lcpartybankid;
        /// <summary>
        /// License id. No other license fields exist in this class.
        /// </summary>
        private int licenseid;
        /// <summary>
        /// An int, separate from the string OULevelDefaultBankAccountType. Neither is converted
        /// into the other.
        /// </summary>
        private int ouleveldefaultbankaccountbanktype;
        /// <summary>
        /// Insurance vehicle id, separate from the transport VehicleId.
        /// </summary>
        private int insurancevehicleid;
        private int insurancepartyid;
        /// <summary>
        /// Exemption ids for the exemption, its party, its party branch and its type. Each comes
        /// with code and name strings set on their own.
        /// </summary>
        private int exemptionid;
        private int exemptionpartyid;
        private int exemptionpartybranchid;
        private int exemptiontypeid;
        /// <summary>
        /// Code define id. The code category code and name are separate strings.
        /// </summary>
        private int codedefineid;
        /// <summary>
        /// Contact ids. They have the shape of the party contact ids but are separate fields, so
        /// ContactObjectId is not PartyContactObjectId.
        /// </summary>
        private int contactid;
        private int contactobjectid;
        private int contactobjecttypeid;
        /// <summary>
        /// Contact address ids follow the shorter store-address shape, with a region id and no
        /// object or state country ids.
        /// </summary>
        private int contactaddressid;
        private int contactaddresscityid;
        private int contactaddresscountryid;
        private int contactaddressregionid;
        private int contactaddressstateid;
        /// <summary>
        /// Object id and object type id are plain ints, with no link to MMHeadId or
        /// BizTransactionTypeId here.
        /// </summary>
        private int objectid;
        private int objecttypeid;
        /// <summary>
        /// Client id. The ClientId property reads and writes it like any other field.
        /// </summary>
        private int clientid;
        #endregion

        #region Shorts

        /// <summary>
        /// The copy counters are short, so they hold at most 32767. A larger value does not fit
        /// without a cast.
        /// </summary>
        private short mmheadnooforginalcopy;
        /// <summary>
        /// Copies taken is stored apart from the number of originals. Nothing here stops it from
        /// exceeding that number.
        /// </summary>
        private short mmheadnoofcopytaken;
        /// <summary>
        /// Version is a short too. In an unchecked context, adding 1 to 32767 wraps it to -32768.
        /// </summary>
        private short mmheadversion;
        /// <summary>
        /// Amendment serial number, also a short. It is independent of MMHeadRevisionNumber, which
        /// is text.
        /// </summary>
        private short mmheadamendmentslno;

        #endregion

        #region Strings

        /// <summary>
        /// Start of the string fields. Each starts null, not empty, so code that concatenates or
        /// compares them must allow for null.
        /// </summary>
        private string ourcodewithparty;
        /// <summary>
        /// Transaction type strings. The code, name and display name are stored separately, and the
        /// display name is not built from the code or the name.
        /// </summary>
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// Class and sub-class codes and names, held as text beside their ids.
        /// </summary>
        private string biztransactionclasscode;
        private string biztransactionclassname;
        private string biztransactionsubclasscode;
        private string biztransactionsubclassname;
        private string biztransactioncode;
        private string biztransactionname;
        private string biztransactiontypedisplayname;
        /// <summary>
        /// Module code and name strings, held apart from ModuleId.
        /// </summary>
        private string modulecode;
        private string modulename;
        /// <summary>
        /// Free-text purpose. No length or content check happens here.
        /// </summary>
        private string purpose;
        /// <summary>
        /// OU strings. The code, name, short name and display name are four separate values, none
        /// derived from another.
        /// </summary>
        private string oucode;
        private string ouname;
        private string oushortname;
        private string oudisplayname;
        /// <summary>
        /// OU company strings, followed by the import-export code. Its date is the DateTime
        /// IECDate, set separately.
        /// </summary>
        private string oucompanycode;
        private string oucompanyname;
        private string oucompanyshortname;
        private string importexportcode;
        /// <summary>
        /// OU branch and division strings, each group held apart from its id.
        /// </summary>
        private string oubranchcode;
        private string oubranchname;
        private string oubranchshortname;
        private string oudivisioncode;
        private string oudivisionname;
        private string oudivisionshortname;
        /// <summary>
        /// The OU currency strings have the same shape as the document currency strings but are
        /// different fields.
        /// </summary>
        private string oucurrencycode;
        private string oucurrencyname;
        private string oucurrencysymbol;
        private string oucurrencyfull;
        /// <summary>
        /// Held as text, so code that needs a number must parse it.
        /// </summary>
        private string oucurrencydecimal;
        private string oucurrencydecimalname;
        /// <summary>
        /// OU address lines one to five. Each starts null, and none is required here.
        /// </summary>
        private string ouaddressline1;
        private string ouaddressline2;
        private string ouaddressline3;
        private string ouaddressline4;
        private string ouaddressline5;
        /// <summary>
        /// OU excise fields, all text. Nothing here checks their format.
        /// </summary>
        private string ouaddressexcisecircle;
        /// <summary>
        /// Read and written by OUAddressExciseCodeNumber.
        /// </summary>
        private string ouaddressexcisecodeNumber;
        private string ouaddressexcisecollectrate;
        private string ouaddressexcisedivision;
        private string ouaddressexcisenotification;
        private string ouaddressexciserange;
        private string ouaddressexciseregisternumber;
        /// <summary>
        /// OU address contact strings: fax, geo code, mail, mobile, phone and web.
        /// </summary>
        private string ouaddressfax;
        private string ouaddressgeocode;
        private string ouaddressmail;
        private string ouaddressmobile;
        /// <summary>
        /// OU tax numbers held as text: PAN, service tax, TAN, VAT CST, VAT TIN and, further down,
        /// GSTIN. None of them is validated here.
        /// </summary>
        private string ouaddresspan;
        private string ouaddressphone;
        private string ouaddressservicetaxnumber;
        private string ouaddresstan;
        private string ouaddressvatcstnumber;
        private string ouaddressvattinnumber;
        private string ouaddressweb;
        private string ouaddresszipcode;
        /// <summary>
        /// OU address city, country and standard region names and codes, stored apart from the
        /// matching ids.
        /// </summary>
        private string ouaddresscityname;
        private string ouaddresscitycode;
        private string ouaddresscountryname;
        private string ouaddresscountrycode;
        private string ouaddressstandardregionname;
        private string ouaddressstandardregioncode;
        /// <summary>
        /// OU GSTIN as text, with no length or format check.
        /// </summary>
        private string ouaddressgstin;
        /// <summary>
        /// OU state strings. The GST state code and TIN start are separate strings beside the state
        /// code and name.
        /// </summary>
        private string ouaddressstatecode;
        private string ouaddressstatename;
        private string ouaddressstategststatecode;
        private string ouaddressstatetinstart;
        private string ouaddressstatecountrycode;
        private string ouaddressstatecountryname;
        /// <summary>
        /// Period code and name strings.
        /// </summary>
        private string mmheadperiodcode;
        private string mmheadperiodname;
        /// <summary>
        /// Document number as text. No format or uniqueness check happens here.
        /// </summary>
        private string mmheadnumber;
        /// <summary>
        /// Reference number, paired with the DateTime MMHeadReferenceDate.
        /// </summary>
        private string mmheadreferencenumber;


        /// <summary>
        /// Party code, name and short name, held apart from PartyId.
        /// </summary>
        private string partycode;
        private string partyname;
        private string partyshortname;
        /// <summary>
        /// Party branch strings, then the branch's own party code, name and short name, which are
        /// separate from PartyCode and PartyName.
        /// </summary>
        private string partybranchcode;
        private string partybranchname;
        private string partybranchshortname;
        private string partybranchpartycode;
        private string partybranchpartyname;
        private string partybranchpartyshortname;
        /// <summary>
        /// Party branch address strings, in the same order as the OU address strings.
        /// </summary>
        private string partybranchaddressline1;
        private string partybranchaddressline2;
        private string partybranchaddressline3;
        private string partybranchaddressline4;
        private string partybranchaddressline5;
        private string partybranchaddressexcisecircle;
        /// <summary>
        /// Read and written by PartyBranchAddressExciseCodeNumber.
        /// </summary>
        private string partybranchaddressexcisecodeNumber;
        private string partybranchaddressexcisecollectrate;
        private string partybranchaddressexcisedivision;
        private string partybranchaddressexcisenotification;
        private string partybranchaddressexciserange;
        private string partybranchaddressexciseregisternumber;
        private string partybranchaddressfax;
        private string partybranchaddressgeocode;
        private string partybranchaddressmail;
        private string partybranchaddressmobile;
        private string partybranchaddresspan;
        private string partybranchaddressphone;
        private string partybranchaddressservicetaxnumber;
        private string partybranchaddresstan;
        private string partybranchaddressvatcstnumber;
        private string partybranchaddressvattinnumber;
        private string partybranchaddressweb;
        private string partybranchaddresszipcode;
        private string partybranchaddresscityname;
        private string partybranchaddresscitycode;
        private string partybranchaddresscountryname;
        private string partybranchaddresscountrycode;
        private string partybranchaddressstandardregionname;
        private string partybranchaddressstandardregioncode;
        /// <summary>
        /// Party branch GSTIN as text.
        /// </summary>
        private string partybranchaddressgstin;
        private string partybranchaddressstatecode;
        private string partybranchaddressstatename;
        private string partybranchaddressstategststatecode;
        private string partybranchaddressstatetinstart;
        private string partybranchaddressstatecountrycode;
        private string partybranchaddressstatecountryname;
        /// <summary>
        /// Party contact strings. The full name and the first, middle and last names are separate
        /// fields, and none is built from the others.
        /// </summary>
        private string partycontactname;
        private string partycontactmailid;
        private string partycontactfirstname;
        private string partycontactlastname;
        private string partycontactmiddlename;
        private string partycontactsalutation;
        private string partycontactdesignation;
        private string partycontactmobileno;
        private string partycontactphoneno;
        /// <summary>
        /// The party's own reference number, paired with MMHeadPartyReferenceDate and separate from
        /// MMHeadReferenceNumber.
        /// </summary>
        private string mmheadpartyreferencenumber;
        /// <summary>
        /// Agent code, name and mail id.
        /// </summary>
        private string partyagentcode;
        private string partyagentname;
        private string partyagentmailid;
        /// <summary>
        /// Sub-ledger link code and name.
        /// </summary>
        private string subledgerlinkcode;
        private string subledgerlinkname;
        /// <summary>
        /// Bill-to address strings, in the same order as the party branch address strings.
        /// </summary>
        private string billtoaddressline1;
        private string billtoaddressline2;
        private string billtoaddressline3;
        private string billtoaddressline4;
        private string billtoaddressline5;
        private string billtoaddressexcisecircle;
        /// <summary>
        /// Read and written by BillToAddressExciseCodeNumber.
        /// </summary>
        private string billtoaddressexcisecodeNumber;
        private string billtoaddressexcisecollectrate;
        private string billtoaddressexcisedivision;
        private string billtoaddressexcisenotification;
        private string billtoaddressexciserange;
        private string billtoaddressexciseregisternumber;
        private string billtoaddressfax;
        private string billtoaddressgeocode;
        private string billtoaddressmail;
        private string billtoaddressmobile;
        private string billtoaddresspan;
        private string billtoaddressphone;
        private string billtoaddressservicetaxnumber;
        private string billtoaddresstan;
        private string billtoaddressvatcstnumber;
        private string billtoaddressvattinnumber;
        private string billtoaddressweb;
        private string billtoaddresszipcode;
        private string billtoaddresscityname;
        private string billtoaddresscitycode;
        private string billtoaddresscountryname;
        private string billtoaddresscountrycode;
        private string billtoaddressstandardregionname;
        private string billtoaddressstandardregioncode;
        /// <summary>
        /// Bill-to GSTIN, separate from the party branch and ship-to GSTINs.
        /// </summary>
        private string billtoaddressgstin;
        private string billtoaddressstatecode;
        private string billtoaddressstatename;
        private string billtoaddressstategststatecode;
        private string billtoaddressstatetinstart;
        private string billtoaddressstatecountrycode;
        private string billtoaddressstatecountryname;
        /// <summary>
        /// Ship-to address strings, in the same order as the bill-to strings.
        /// </summary>
        private string shiptoaddressline1;
        private string shiptoaddressline2;
        private string shiptoaddressline3;
        private string shiptoaddressline4;
        private string shiptoaddressline5;
        private string shiptoaddressexcisecircle;
        /// <summary>
        /// Read and written by ShipToAddressExciseCodeNumber.
        /// </summary>
        private string shiptoaddressexcisecodeNumber;
        private string shiptoaddressexcisecollectrate;
        private string shiptoaddressexcisedivision;
        private string shiptoaddressexcisenotification;
        private string shiptoaddressexciserange;
        private string shiptoaddressexciseregisternumber;
        private string shiptoaddressfax;
        private string shiptoaddressgeocode;
        private string shiptoaddressmail;
        private string shiptoaddressmobile;
        private string shiptoaddresspan;
        private string shiptoaddressphone;
        private string shiptoaddressservicetaxnumber;
        private string shiptoaddresstan;
        private string shiptoaddressvatcstnumber;
        private string shiptoaddressvattinnumber;
        private string shiptoaddressweb;
        private string shiptoaddresszipcode;
        private string shiptoaddresscityname;
        private string shiptoaddresscitycode;
        private string shiptoaddresscountryname;
        private string shiptoaddresscountrycode;
        private string shiptoaddressstandardregionname;
        private string shiptoaddressstandardregioncode;
        /// <summary>
        /// Ship-to GSTIN, held apart from the bill-to GSTIN.
        /// </summary>
        private string shiptoaddressgstin;
        private string shiptoaddressstatecode;
        private string shiptoaddressstatename;
        private string shiptoaddressstategststatecode;
        private string shiptoaddressstatetinstart;
        private string shiptoaddressstatecountrycode;
        private string shiptoaddressstatecountryname;
        /// <summary>
        /// Store code and name strings, separate from StoreId.
        /// </summary>
        private string storecode;
        private string storename;
        /// <summary>
        /// Store address strings. This block uses its own field names, such as zipcode and vat
        /// number, which differ from the party blocks.
        /// </summary>
        private string storeaddressline1;
        private string storeaddressline2;
        private string storeaddressline3;
        private string storeaddressline4;
        private string storeaddressline5;
        private string storeaddresszipcode;
        private string storeaddresscityname;
        private string storeaddresscountryname;
        private string storeaddressregionname;
        private string storeaddressphone;
        private string storeaddressmobile;
        private string storeaddressfax;
        private string storeaddressmail;
        private string storeaddressweb;
        /// <summary>
        /// The store block uses vat number and vat cst number where the party blocks use VAT TIN
        /// and VAT CST. Copying between blocks needs a field-by-field map.
        /// </summary>
        private string storeaddressvatnumber;
        private string storeaddressvatcstnumber;
        private string storeaddresspan;
        private string storeaddresstan;
        private string storeaddressexcisedivision;
        private string storeaddressexciserange;
        /// <summary>
        /// The name ends in lowercase codenumber here, while the party-style blocks end theirs in
        /// codeNumber. A search for one spelling misses the other.
        /// </summary>
        private string storeaddressexcisecodenumber;
        private string storeaddressexcisecircle;
        private string storeaddressexcisecollectrate;
        private string storeaddressexciseregisternumber;
        private string storeaddressexcisenotification;
        /// <summary>
        /// Store GSTIN, state code and name. The GST state code and TIN start names here leave out
        /// the word state that the party blocks use.
        /// </summary>
        private string storeaddressgstin;
        private string storeaddressstatecode;
        private string storeaddressstatename;
        private string storeaddressgststatecode;
        private string storeaddresstinstart;
        /// <summary>
        /// From-store and to-store codes and names.
        /// </summary>
        private string fromstorecode;
        private string fromstorename;
        private string tostorecode;
        private string tostorename;
        /// <summary>
        /// Department code and name.
        /// </summary>
        private string departmentcode;
        private string departmentname;
        /// <summary>
        /// Allocation name and description strings.
        /// </summary>
        private string allocationname;
        private string allocationdescription;
        private string allocationdhortname;
        /// <summary>
        /// Allocation type code and name, then the allocation party code and name.
        /// </summary>
        private string allocationtypecode;
        private string allocationtypename;
        private string allocationpartycode;
        private string allocationpartyname;
        private string allocationshortname;
        /// <summary>
        /// Document currency strings, separate from the OU currency strings.
        /// </summary>
        private string currencycode;
        private string currencyname;
        private string currencysymbol;
        private string currencyfull;
        /// <summary>
        /// Text, like OUCurrencyDecimal.
        /// </summary>
        private string currencydecimal;
        private string currencydecimalname;
        /// <summary>
        /// Payment term code and name.
        /// </summary>
        private string paymenttermcode;
        private string paymenttermname;
        /// <summary>
        /// PaymentTermRemarks and MMHeadPaymentTermsRemarks are two payment-term remarks fields.
        /// Setting one leaves the other unchanged.
        /// </summary>
        private string paymenttermremarks;
        private string mmheadpaymenttermsremarks;
        /// <summary>
        /// Header remarks as free text.
        /// </summary>
        private string mmheadremarks;
        /// <summary>
        /// In-charge strings, including family names and the department and designation codes and
        /// names.
        /// </summary>
        private string inchargecode;
        private string inchargename;
        private string inchargeprimarymail;
        private string inchargeprimarymobile;
        private string inchargefathername;
        private string inchargemothername;
        private string inchargespousename;
        private string inchargedepartmentcode;
        private string inchargedepartmentname;
        private string inchargedesignationcode;
        private string inchargedesignationname;
        /// <summary>
        /// Special instruction text.
        /// </summary>
        private string mmheadspecialinstruction;
        /// <summary>
        /// Tax and duty transaction type codes and names.
        /// </summary>
        private string taxtransactiontypecode;
        private string taxtransactiontypename;
        private string dutytransactiontypecode;
        private string dutytransactiontypename;
        /// <summary>
        /// Transporter code, name, short name and GSTIN.
        /// </summary>
        private string transportercode;
        private string transportername;
        private string transportershortname;
        private string transportergstin;
        /// <summary>
        /// Vehicle number text, apart from VehicleId and InsuranceVehicleNumber.
        /// </summary>
        private string vehiclenumber;
        /// <summary>
        /// Driver code and name.
        /// </summary>
        private string drivercode;
        private string driverdrivername;
        /// <summary>
        /// LR number, paired with MMHeadLRDate. The LR billed number further down is a separate
        /// string.
        /// </summary>
        private string mmheadlrnumber;
        /// <summary>
        /// Delivery terms and instructions as text, apart from the byte DeliveryTermType.
        /// </summary>
        private string mmheaddeliveryterms;
        private string mmheaddeliveryinstructions;
        /// <summary>
        /// Country code and name for CountryId.
        /// </summary>
        private string countrycode;
        private string countryname;
        /// <summary>
        /// Port names. There are no port codes in this class.
        /// </summary>
        private string fromportname;
        private string toportname;
        /// <summary>
        /// Merchandiser strings.
        /// </summary>
        private string merchandisercode;
        private string merchandisername;
        private string merchandiserprimarymail;
        private string merchandiserprimarymobile;
        /// <summary>
        /// Parameter set code and name.
        /// </summary>
        private string parametersetcode;
        private string parametersetname;
        /// <summary>
        /// Season as text.
        /// </summary>
        private string mmheadseason;
        /// <summary>
        /// Voucher number text, apart from VoucherId.
        /// </summary>
        private string vouchervouchernumber;
        /// <summary>
        /// Lot number text, apart from LotId.
        /// </summary>
        private string lotlotnumber;
        /// <summary>
        /// Forms received and issued type and number strings. Each set also has a byte status, a
        /// date and a double value.
        /// </summary>
        private string mmheadformsreceivedtype;
        private string mmheadformsreceivednumber;
        private string mmheadformsissuedtype;
        private string mmheadformsissuednumber;
        /// <summary>
        /// Created-by strings: code, name, mail, mobile, phone and remarks.
        /// </summary>
        private string mmheadcreatedbycode;
        private string mmheadcreatedbyname;
        private string mmheadcreatedbyprimarymail;
        private string mmheadcreatedbyprimarymobile;
        private string mmheadcreatedbyprimaryphone;
        private string mmheadcreatedbyremarks;
        /// <summary>
        /// Modified-by strings. This group also has a designation code and name, which the
        /// created-by group does not.
        /// </summary>
        private string mmheadmodifiedbycode;
        private string mmheadmodifiedbyname;
        private string mmheadmodifiedbydesignationcode;
        private string mmheadmodifiedbydesignationname;
        private string mmheadmodifiedbyprimarymail;
        private string mmheadmodifiedbyprimarymobile;
        private string mmheadmodifiedbyremarks;
        private string mmheadmodifiedbyprimaryphone;
        /// <summary>
        /// Duty-paid bill number and the duty-paid branch code and name.
        /// </summary>
        private string mmheaddutypaidbillnumber;
        private string dutypaidpartybranchcode;
        private string dutypaidpartybranchname;

        /// <summary>
        /// Destination country code and name for ToCountryId.
        /// </summary>
        private string tocountrycode;
        private string tocountryname;
        /// <summary>
        /// Terms set name.
        /// </summary>
        private string termssetname;
        /// <summary>
        /// Reason code and name.
        /// </summary>
        private string reasoncode;
        private string reasonname;
        /// <summary>
        /// Gate entry number text.
        /// </summary>
        private string gateentrynumber;
        /// <summary>
        /// Excise register name.
        /// </summary>
        private string exciseregistername;
        /// <summary>
        /// LR billed number, separate from MMHeadLRNumber.
        /// </summary>
        private string mmheadlrbillednumber;
        /// <summary>
        /// Name for GenerateAllocationId.
        /// </summary>
        private string generateallocationname;
        
        /// <summary>
        /// The sales and purchase employee groups hold code, name, mail and mobile only. Neither
        /// has an id field here.
        /// </summary>
        private string salesemployeecode;
        private string salesemployeename;
        private string salesemployeeprimarymail;
        private string salesemployeeprimarymobile;
        private string purchaseemployeecode;
        private string purchaseemployeename;
        private string purchaseemployeeprimarymail;
        private string purchaseemployeeprimarymobile;
        /// <summary>
        /// Reference document item code and name, with a decimal good quantity further down.
        /// </summary>
        private string refdocitemcode;
        private string refdocitemname;
        /// <summary>
        /// Revision number as text, while MMHeadVersion and MMHeadAmendmentSlNo are shorts. The
        /// three are not linked.
        /// </summary>
        private string mmheadrevisionnumber;
        /// <summary>
        /// Ship-to party strings, then the ship-to branch and the branch's party, mirroring the
        /// main party strings.
        /// </summary>
        private string shiptopartycode;
        private string shiptopartyname;
        private string shiptopartyshortname;
        private string shiptopartybranchcode;
        private string shiptopartybranchname;
        private string shiptopartybranchshortname;
        private string shiptopartybranchpartycode;
        private string shiptopartybranchpartyname;
        private string shiptopartybranchpartyshortname;
        /// <summary>
        /// Contract type code and name.
        /// </summary>
        private string contracttypecode;
        private string contracttypename;
        /// <summary>
        /// Name for DocumentTermSetId.
        /// </summary>
        private string documenttermsetname;
        /// <summary>
        /// Backs a virtual property, as do the accounted number and the container number below.
        /// </summary>
        private string mmheadpartymaterialnumber;
        private string mmheadpartyaccountednumber;
        private string mmheadcontainerno;

        /// <summary>
        /// Insurance policy number.
        /// </summary>
        private string insurancepolicynumber;
        /// <summary>
        /// Country of final destination code and name.
        /// </summary>
        private string countryoffinalcode;
        private string countryoffinalname;
        /// <summary>
        /// Freight remarks text, apart from the byte FreightType.
        /// </summary>
        private string freightremarks;
        /// <summary>
        /// Final destination text, apart from the LC final destination string.
        /// </summary>
        private string finaldestination;
        /// <summary>
        /// BL, SB and ARE numbers. Each has a matching DateTime field, and the ARE also has a byte
        /// type.
        /// </summary>
        private string blnumber;
        private string sbnumber;
        private string arenumber;
        /// <summary>
        /// Vessel number and pre-carriage text, apart from their LC counterparts.
        /// </summary>
        private string vesselno;
        private string precarriage;
        /// <summary>
        /// Read and written by the property CExciseseAlNo.
        /// </summary>
        private string cexcisesealno;
        
        /// <summary>
        /// Bottle seal number, then carton and pack descriptions and carton marks.
        /// </summary>
        private string bottlesealno;
        private string cartondescription;
        private string packdescription;
        private string cartonmarks;
        /// <summary>
        /// Receipt place text, apart from LCReceiptPlace.
        /// </summary>
        private string receiptplace;
        /// <summary>
        /// Our bank code, name and remarks for OurBankId.
        /// </summary>
        private string ourbankcode;
        private string ourbankname;
        private string ourbankremarks;
        /// <summary>
        /// Party bank code and name for PartyBankId.
        /// </summary>
        private string partybankcode;
        private string partybankname;
        /// <summary>
        /// LC entry and reference numbers. Each pairs with a DateTime field.
        /// </summary>
        private string lcentrynumber;
        private string lcreferencenumber;
        /// <summary>
        /// LC party and branch strings.
        /// </summary>
        private string lcpartycode;
        private string lcpartyname;
        private string lcpartyshortname;
        private string lcpartybranchcode;
        private string lcpartybranchname;
        private string lcpartybranchshortname;
        /// <summary>
        /// LC party branch address strings, in the same order as the main party branch address
        /// strings.
        /// </summary>
        private string lcpartybranchaddressline1;
        private string lcpartybranchaddressline2;
        private string lcpartybranchaddressline3;
        private string lcpartybranchaddressline4;
        private string lcpartybranchaddressline5;
        private string lcpartybranchaddressexcisecircle;
        /// <summary>
        /// Read and written by LCPartyBranchAddressExciseCodeNumber.
        /// </summary>
        private string lcpartybranchaddressexcisecodeNumber;
        private string lcpartybranchaddressexcisecollectrate;
        private string lcpartybranchaddressexcisedivision;
        private string lcpartybranchaddressexcisenotification;
        private string lcpartybranchaddressexciserange;
        private string lcpartybranchaddressexciseregisternumber;
        private string lcpartybranchaddressfax;
        private string lcpartybranchaddressgeocode;
        private string lcpartybranchaddressmail;
        private string lcpartybranchaddressmobile;
        private string lcpartybranchaddresspan;
        private string lcpartybranchaddressphone;
        private string lcpartybranchaddressservicetaxnumber;
        private string lcpartybranchaddresstan;
        private string lcpartybranchaddressvatcstnumber;
        private string lcpartybranchaddressvattinnumber;
        private string lcpartybranchaddressweb;
        private string lcpartybranchaddresszipcode;
        private string lcpartybranchaddresscityname;
        private string lcpartybranchaddresscitycode;
        private string lcpartybranchaddresscountryname;
        private string lcpartybranchaddresscountrycode;
        private string lcpartybranchaddressstandardregionname;
        private string lcpartybranchaddressstandardregioncode;
        private string lcpartybranchaddressgstin;
        private string lcpartybranchaddressstatecode;
        private string lcpartybranchaddressstatename;
        private string lcpartybranchaddressstategststatecode;
        private string lcpartybranchaddressstatetinstart;
        private string lcpartybranchaddressstatecountrycode;
        private string lcpartybranchaddressstatecountryname;
        /// <summary>
        /// LC number and description, apart from the LC entry and reference numbers.
        /// </summary>
        private string lcno;
        private string lcdescription;
        /// <summary>
        /// LC currency code, symbol and name for LCCurrencyId.
        /// </summary>
        private string lccurrencycode;
        private string lccurrencysymbol;
        private string lccurrencyname;
        /// <summary>
        /// Marks and numbers as text.
        /// </summary>
        private string lcmarkandnos;
        /// <summary>
        /// Freight terms text, read and written by LCFrieghtTerms. LCFright is a separate byte.
        /// </summary>
        private string lcfrieghtterms;
        /// <summary>
        /// LC bank account and party bank codes and names.
        /// </summary>
        private string lcourbankaccountcode;
        private string lcourbankaccountname;
        private string lcpartybankcode;
        private string lcpartybankname;
        /// <summary>
        /// LC origin, destination, pre-carriage, receipt place, vessel, load port, discharge port
        /// and final destination strings.
        /// </summary>
        private string lcorigin;
        private string lcdestination;
        private string lcprecarriage;
        private string lcreceiptplace;
        private string lcvesselno;
        private string lcloadport;
        private string lcdischargeport;
        private string lcfinaldestination;
        /// <summary>
        /// LC payment and delivery remarks.
        /// </summary>
        private string lcpaymentremarks;
        private string lcdeliveryremarks;
        /// <summary>
        /// Item party reference number, paired with ItemPartyReferenceDate.
        /// </summary>
        private string itempartyreferencenumber;
        /// <summary>
        /// Ship-to and bill-to address names and codes, separate from the ids and lines of those
        /// addresses.
        /// </summary>
        private string shiptoaddressname;
        private string billtoaddressname;
        private string shiptoaddresscode;
        private string billtoaddresscode;
        /// <summary>
        /// EB number text.
        /// </summary>
        private string ebnumber;
        /// <summary>
        /// These string dates sit beside the DateTime properties of the same events. Neither one is
        /// set from the other, so a change to MMHeadDate leaves DocDate as it was.
        /// </summary>
        private string docdate;
        private string refdate;
        private string ptrefdate;
        /// <summary>
        /// Read and written by CreateOn. It holds text only, so no date parsing happens when it is
        /// set.
        /// </summary>
        private string creaton;
        private string modion;
        private string despatchon;

        /// <summary>
        /// OU-level default bank account strings: number, type, IFSC code, bank, branch and SWIFT
        /// code. None of them is validated here.
        /// </summary>
        private string ouleveldefaultbankaccountnumber;
        private string ouleveldefaultbankaccounttype;
        private string ouleveldefaultbankaccountifsccode;
        private string ouleveldefaultbank;
        private string ouleveldefaultbankname;
        private string ouleveldefaultbankbranch;
        private string ouleveldefaultbankbranchname;
        private string ouleveldefaultbankswiftcode;
        /// <summary>
        /// Insurance vehicle number, party code and name, and remarks.
        /// </summary>
        private string insurancevehiclenumber;
        private string insurancepartycode;
        private string insurancepartyname;
        private string insuranceremarks;
        private string exemptionuumber;
        /// <summary>
        /// Exemption reference and party reference numbers. Each has its own DateTime.
        /// </summary>
        private string exemptionreferencenumber;
        private string exemptionpartyreferencenumber;
        /// <summary>
        /// Exemption party, branch and type codes and names.
        /// </summary>
        private string exemptionpartycode;
        private string exemptionpartyname;
        private string exemptionpartybranchcode;
        private string exemptionpartybranchname;
        private string exemptiontypecode;
        private string exemptiontypename;
        /// <summary>
        /// Exemption remarks.
        /// </summary>
        private string exemptionremarks;
        /// <summary>
        /// The IRN, signed QR code and acknowledgement number are plain strings. This class neither
        /// parses nor checks them.
        /// </summary>
        private string irn;
        private string signedqrcode;
        private string ackknowledgementnumber;
        /// <summary>
        /// Code category code and name for CodeDefineId.
        /// </summary>
        private string codecategorycode;
        private string codecategoryname;
        /// <summary>
        /// Party branch MSME number as text.
        /// </summary>
        private string partybranchmsmeno;
        /// <summary>
        /// Contact strings, in the same shape as the party contact strings.
        /// </summary>
        private string contactname;
        private string contactmailid;
        private string contactfirstname;
        private string contactlastname;
        private string contactmiddlename;
        /// <summary>
        /// Read and written by ContactSalution.
        /// </summary>
        private string contactsalution;
        private string contactdesignation;
        private string contactmobileno;
        private string contactphoneno;
        /// <summary>
        /// Contact address strings, in the store-address shape.
        /// </summary>
        private string contactaddressline1;
        private string contactaddressline2;
        private string contactaddressline3;
        private string contactaddressline4;
        private string contactaddressline5;
        private string contactaddresszipcode;
        private string contactaddresscityname;
        private string contactaddresscountryname;
        private string contactaddressregionname;
        private string contactaddressphone;
        private string contactaddressmobile;
        private string contactaddressfax;
        private string contactaddressmail;
        private string contactaddressweb;
        private string contactaddressvatnumber;
        private string contactaddressvatcstnumber;
        private string contactaddresspan;
        private string contactaddresstan;
        private string contactaddressexcisedivision;
        private string contactaddressexciserange;
        private string contactaddressexcisecodenumber;
        private string contactaddressexcisecircle;
        private string contactaddressexcisecollectrate;
        private string contactaddressexciseregisternumber;
        private string contactaddressexcisenotification;
        private string contactaddressgstin;
        private string contactaddressstatecode;
        private string contactaddressstatename;
        private string contactaddressgststatecode;
        private string contactaddresstinstart;
        /// <summary>
        /// Open name, phone, mail and GST number have no id field.
        /// </summary>
        private string openname;
        private string openphone;
        private string openmail;
        private string opengstno;
        /// <summary>
        /// The bill-to party code and name have no id field, unlike the ship-to party.
        /// </summary>
        private string billtopartycode;
        private string billtopartyname;
        /// <summary>
        /// Allocation in-charge code and name, and the allocation primary mobile and mail.
        /// </summary>
        private string allocationinchargecode;
        private string allocationinchargename;
        private string allocationprimarymobile;
        private string allocationprimarymail;
        #endregion

        #region Doubles

        /// <summary>
        /// Start of the double totals. Each starts at 0.0 and is stored as given.
        /// </summary>
        private double mmheadtotalquantity;
        /// <summary>
        /// Total packs as a double, so a fractional pack count can be stored.
        /// </summary>
        private double mmheadtotalpacks;
        /// <summary>
        /// Local totals. Each has an FC twin below, and nothing keeps the pairs in step.
        /// </summary>
        private double mmheadtotalitembasicvalue;
        private double mmheadtotalitemamountplus;
        private double mmheadtotalitemamountminus;
        private double mmheadtotalotheramountplus;
        private double mmheadtotalotheramountminus;
        private double mmheadtotalnetvalue;
        /// <summary>
        /// Any double is accepted, including a negative round-off.
        /// </summary>
        private double mmheadroundoff;
        private double mmheadvalue;
        /// <summary>
        /// Cost value and realisation value are separate stored totals.
        /// </summary>
        private double mmheadcostvalue;
        private double mmheadrealisationvalue;
        /// <summary>
        /// Conversion rate as a double. It reads 0 on a fresh header.
        /// </summary>
        private double mmheadcurrencyconversion;
        /// <summary>
        /// FC totals, matching the local totals by name.
        /// </summary>
        private double mmheadtotalitembasicvaluefc;
        private double mmheadtotalitemamountplusfc;
        private double mmheadtotalitemamountminusfc;
        private double mmheadtotalotheramountplusfc;
        private double mmheadtotalotheramountminusfc;
        private double mmheadtotalnetvaluefc;
        private double mmheadroundofffc;
        private double mmheadvaluefc;
        /// <summary>
        /// Gross, tare and net weights.
        /// </summary>
        private double mmheadtotalgrossweight;
        private double mmheadtotaltareweight;
        private double mmheadtotalnetweight;
        /// <summary>
        /// Vehicle empty, load and net weights, separate from the document weights above.
        /// </summary>
        private double mmheadvehicleemptyweight;
        private double mmheadvehicleloadweight;
        private double mmheadvehiclenetweight;
        /// <summary>
        /// LR amount, paired with the LR number and date and the byte LR payment type.
        /// </summary>
        private double mmheadlramount;
        /// <summary>
        /// Forms received and issued values.
        /// </summary>
        private double mmheadformsreceivedvalue;
        private double mmheadformsissuedvalue;
        /// <summary>
        /// Gross item totals in local and foreign currency.
        /// </summary>
        private double mmheadtotalitemgrossvalue;
        private double mmheadtotalitemgrossvaluefc;
        /// <summary>
        /// Foreign-currency realisation value. MMHeadRealisationValue is the local field, and the
        /// two are not linked.
        /// </summary>
        private double mmheaddocumentrealisationvaluefc;
        /// <summary>
        /// Cash-on-delivery amount.
        /// </summary>
        private double mmheadcodamount;
        /// <summary>
        /// Maximum pack quantity as a double.
        /// </summary>
        private double maxpackquantity;
        /// <summary>
        /// Duty, service tax and bill amounts.
        /// </summary>
        private double dutyamount;
        private double servicetaxamount;
        private double billvalue;
        /// <summary>
        /// Account posting figures. The closing is stored apart from the opening, debit and credit
        /// and is not computed from them here.
        /// </summary>
        private double acpostdebit;
        private double acpostcredit;
        private double acpostopening;
        private double acpostclosing;

        /// <summary>
        /// Advance amount and advance head amount are two separate doubles.
        /// </summary>
        private double advanceamount;
        private double advanceheadamount;
        /// <summary>
        /// The letter of credit, insurance and exemption amounts are decimal, while the document
        /// totals are double. Mixing them in arithmetic needs an explicit cast.
        /// </summary>
        private decimal lcamount;
        /// <summary>
        /// A day count held as decimal, so a fractional number of days can be stored.
        /// </summary>
        private decimal lcnoofdays;
        /// <summary>
        /// Two LC rates, a conversion rate and an entered conversion rate, kept apart.
        /// </summary>
        private decimal lcconversionrate;
        private decimal lcenteredconversionrate;
        /// <summary>
        /// LC utilisation and fluctuation figures, stored as given.
        /// </summary>
        private decimal lcopenutilised;
        private decimal lcutilised;
        private decimal lcfluctuation;

        /// <summary>
        /// Insurance coverage and premium amounts as decimal.
        /// </summary>
        private decimal insurancecoverageamount;
        private decimal insurancepremiumamount;
        /// <summary>
        /// Exemption figures as decimal.
        /// </summary>
        private decimal exemptionamount;
        private decimal exemptionopeningvalue;
        private decimal exemptionopeningbalance;
        private decimal exemptionavailed;
        private decimal exemptionbalance;
        /// <summary>
        /// Decimal, while MMHeadTotalQuantity is a double.
        /// </summary>
        private decimal refdocgoodquantity;

        #endregion

        #region Bytes

        /// <summary>
        /// The byte fields hold coded values and 0/1 flags. Each one defaults to 0 when it is not
        /// set.
        /// </summary>
        private byte biztransactiontypenogenerationtype;
        private byte biztransactiontypeisdelierytracking;
        /// <summary>
        /// Selection type as a byte, beside the int selection class id.
        /// </summary>
        private byte biztransactiontypeselectiontype;
        private byte biztransactiontypeisallocation;
        private byte biztransactiontypeispackingquantity;
        /// <summary>
        /// OU address nature and type codes.
        /// </summary>
        private byte ouaddressaddressnature;
        private byte ouaddressaddresstype;
        private byte partybranchaddressaddressnature;
        private byte partybranchaddressaddresstype;
        /// <summary>
        /// Party contact nature and sex codes.
        /// </summary>
        private byte partycontactnature;
        private byte partycontactsex;
        /// <summary>
        /// Bill-to and ship-to address nature and type codes.
        /// </summary>
        private byte billtoaddressaddressnature;
        private byte billtoaddressaddresstype;
        private byte shiptoaddressaddressnature;
        private byte shiptoaddressaddresstype;
        /// <summary>
        /// The store, from-store and to-store each have a type code, plus the store address nature
        /// and type.
        /// </summary>
        private byte storetype;
        private byte storeaddressnature;
        private byte storeaddresstype;
        private byte fromstoretype;
        private byte tostoretype;
        /// <summary>
        /// MMHeadIsAccountPost, IsAccountPosting and the enum IsAccountPostName are three separate
        /// fields. Setting one does not change the others.
        /// </summary>
        private byte mmheadisaccountpost;
        /// <summary>
        /// Tax and duty location type codes.
        /// </summary>
        private byte taxtransactiontypelocationtype;
        private byte dutytransactiontypelocationtype;
        /// <summary>
        /// The shipment type, mode of delivery, capital use and nature codes each have an enum twin
        /// in the object section.
        /// </summary>
        private byte mmheadshipmenttype;
        private byte mmheadmodeofdelivery;
        private byte mmheadiscapitaluse;
        private byte mmheadnature;
        /// <summary>
        /// Forms received and issued status codes.
        /// </summary>
        private byte mmheadformsreceivedstatus;
        private byte mmheadformsissuedstatus;
        /// <summary>
        /// MMHeadStatus and MMHeadDocumentStatus are two separate status bytes.
        /// </summary>
        private byte mmheadstatus;
        private byte isaccountposting;
        /// <summary>
        /// Stock posting code.
        /// </summary>
        private byte mmheadstockposting;
        /// <summary>
        /// From and to quality type codes.
        /// </summary>
        private byte mmheadfromqualitytype;
        private byte mmheadtoqualitytype;
        private byte mmheaddocumentstatus;
        /// <summary>
        /// Document type code.
        /// </summary>
        private byte mmheaddocumenttype;
        /// <summary>
        /// The standard bill and separate bill flags are stored apart, and nothing stops both from
        /// being 1.
        /// </summary>
        private byte mmheadisstandardbill;
        private byte mmheadisseparatebill;
        /// <summary>
        /// Material receipt status code.
        /// </summary>
        private byte mmheadmaterialreceiptstatus;
        /// <summary>
        /// Delivery term, freight, ARE and insurance type codes.
        /// </summary>
        private byte deliverytermtype;
        private byte freighttype;
        private byte aretype;
        /// <summary>
        /// InsuranceType and InsuranceInsuranceType are two separate bytes.
        /// </summary>
        private byte insurancetype;
        /// <summary>
        /// LC codes and flags.
        /// </summary>
        private byte lcispartialshipment;
        /// <summary>
        /// Read through LCFright, separate from the text LCFrieghtTerms and from FreightType.
        /// </summary>
        private byte lcfright;
        private byte lcpartybranchaddressaddressnature;
        private byte lcpartybranchaddressaddresstype;
        private byte lctype;
        private byte lcpaytype;
        private byte lcnature;
        private byte lctranshipment;
        private byte lctransactionlctype;
        /// <summary>
        /// Insurance block codes: type, period type and status.
        /// </summary>
        private byte insuranceinsurancetype;
        private byte insuranceperiodtype;
        private byte insurancestatus;
        /// <summary>
        /// Mode of payment code, with the enum twin modeofpaymentName.
        /// </summary>
        private byte mmheadmodeofpayment;
        /// <summary>
        /// LR payment type code.
        /// </summary>
        private byte mmheadlrpaymenttype;
        /// <summary>
        /// Terms set type, then the sales and purchase applicability flags. Nothing stops both
        /// flags from being 0, or both from being 1.
        /// </summary>
        private byte termssettype;
        private byte termssetissalesapplicable;
        private byte termssetispurchaseapplicable;
        /// <summary>
        /// Contact nature and sex codes, then the contact address nature and type.
        /// </summary>
        private byte contactnature;
        private byte contactsex;
        private byte contactaddressnature;
        private byte contactaddresstype;
        #endregion

        #region Objects

        //DateTime

        private DateTime ouoverlockdate;
        /// <summary>
        /// The DateTime fields start at DateTime.MinValue. Code that needs to know whether a date
        /// was set must compare with that value.
        /// </summary>
        private DateTime iecdate;
        /// <summary>
        /// Period bounds. Nothing checks that from comes before to.
        /// </summary>
        private DateTime mmheadperiodfrom;
        private DateTime mmheadperiodto;
        /// <summary>
        /// MMHeadDate is separate from MMHeadDocumentDate further down, and nothing copies one into
        /// the other.
        /// </summary>
        private DateTime mmheaddate;
        /// <summary>
        /// Reference date for MMHeadReferenceNumber.
        /// </summary>
        private DateTime mmheadreferencedate;
        /// <summary>
        /// Party contact date of birth.
        /// </summary>
        private DateTime partycontactdob;
        private DateTime mmheadpartyreferencedate;
        /// <summary>
        /// Allocation date range, not checked for order.
        /// </summary>
        private DateTime allocationfromdate;
        private DateTime allocationtodate;
        /// <summary>
        /// LR date, then the forms received and issued dates.
        /// </summary>
        private DateTime mmheadlrdate;
        private DateTime mmheadformsreceiveddate;
        private DateTime mmheadformsissueddate;
        /// <summary>
        /// Created-on and modified-on timestamps. Their text twins, CreateOn and ModiOn, are
        /// strings in the string section.
        /// </summary>
        private DateTime mmheadcreatedon;
        private DateTime mmheadmodifiedon;
        /// <summary>
        /// Duty-paid bill date.
        /// </summary>
        private DateTime mmheaddutypaidbilldate;
        /// <summary>
        /// Despatch date, with DespatchOn as a separate string.
        /// </summary>
        private DateTime mmheaddespatchedon;
        /// <summary>
        /// Last valid till date.
        /// </summary>
        private DateTime lastvalidtill;
        /// <summary>
        /// Effective from and to dates, not checked for order.
        /// </summary>
        private DateTime mmheadeffectivefrom;
        private DateTime mmheadeffectiveto;
        /// <summary>
        /// Revision date for MMHeadRevisionNumber.
        /// </summary>
        private DateTime mmheadrevisiondate;
        /// <summary>
        /// BL, SB and ARE dates.
        /// </summary>
        private DateTime bldate;
        private DateTime sbdate;
        private DateTime aredate;
        /// <summary>
        /// LC entry, reference, LC and expiry dates.
        /// </summary>
        private DateTime lcentrydate;
        private DateTime lcreferencedate;
        private DateTime lcdate;
        private DateTime lcexpirydate;
        /// <summary>
        /// Item party reference date, party material date and party accounted date. The last two
        /// back virtual properties.
        /// </summary>
        private DateTime itempartyreferencedate;
        private DateTime mmheadpartymaterialdate;
        private DateTime mmheadpartyaccounteddate;
        /// <summary>
        /// Insurance dates: start, end, last paid on, last paid till and premium due.
        /// </summary>
        private DateTime insurancestartdate;
        private DateTime insuranceenddate;
        private DateTime insurancelastpaidon;
        private DateTime insurancelastpaidtill;
        private DateTime insurancepremiumdueon;
        /// <summary>
        /// Exemption dates.
        /// </summary>
        private DateTime exemptiondate;
        private DateTime exemptionreferencedate;
        private DateTime exemptionpartyreferncedate;
        /// <summary>
        /// Acknowledgement date for AckKnowledgementNumber.
        /// </summary>
        private DateTime ackknowledgementdate;
        /// <summary>
        /// Contact date of birth.
        /// </summary>
        private DateTime contactdob;
        /// <summary>
        /// Document date, separate from MMHeadDate.
        /// </summary>
        private DateTime mmheaddocumentdate;
        /// <summary>
        /// Exemption validity range. Nothing checks its order.
        /// </summary>
        private DateTime exemptionvalidfrom;
        private DateTime exemptionvalidto;

        /// <summary>
        /// These enum fields are stored apart from the byte codes, such as MMHeadModeOfPayment.
        /// Setting one does not update the other.
        /// </summary>
        private Gb4EnumDTO.ModeOfPayment modeofpaymentName;
        /// <summary>
        /// Enum twin of the IsAccountPost byte. A fresh header holds the enum value 0.
        /// </summary>
        private Gb4EnumDTO.IsAccountPost isaccountpostname;
        /// <summary>
        /// Shipment type, mode of delivery, capital use and document nature enums. Each starts at
        /// the enum value 0.
        /// </summary>
        private Gb4EnumDTO.ShipmentType shipmenttypename;
        private Gb4EnumDTO.ModeOfDelivery modeofdeliveryname;
        private Gb4EnumDTO.IsCapitalUse iscapitalusename;
        private Gb4EnumDTO.DocumentNature naturename;
        #endregion

        #region ArrayLists

        /// <summary>
        /// Every list except CommentDTOs starts as null. Callers must check for null or assign a
        /// list before they add items.
        /// </summary>
        private List<MMDocumentChargesDTO> mmcharges;
        private List<MMDocumentChargesDTO> mmothercharges;
        private List<MMDocumentChargesDTO> mmadditionalcharges;
        /// <summary>
        /// Detail rows. Null until a list is assigned, like the charges lists above it.
        /// </summary>
        private List<MMDocumentDetailDTO> mmdetail;
        /// <summary>
        /// Exposed as the property SOLVOFENSummaryDTO, which has the same name as its element type.
        /// </summary>
        private List<SOLVOFENSummaryDTO> hsnsummary;
        /// <summary>
        /// Exposed as TAXSummaryDTO, which has the same name as its element type.
        /// </summary>
        private List<TAXSummaryDTO> taxsummary;
        /// <summary>
        /// Exposed as MMDocumentVoucherInstrumentDTO.
        /// </summary>
        private List<MMDocumentVoucherInstrumentDTO> voucherinstrument;
        /// <summary>
        /// Exposed as DocumentHeadLotBasedProductionParameterArray.
        /// </summary>
        private List<MMDocumentLotInProductionParameterDTO> headlotbasedproductionparameter;
        /// <summary>
        /// Exposed as HeadProductionPackingParameterArray.
        /// </summary>
        private List<ProductionPackingParameterDTO> headproductionpackingparameter;
        /// <summary>
        /// Exposed as HeadDocumentPartyBranchAddonArray.
        /// </summary>
        private List<MMDocumentPartyBranchAddonDTO> headdocumentpartybranchaddon;
        /// <summary>
        /// Exposed as MMheadBillSummaryDTOs.
        /// </summary>
        private List<MMHeadBillSummaryDTO> mmheadbillsummarydtos;
        /// <summary>
        /// Set to null explicitly. That is the same value the other lists get by default.
        /// </summary>
        private List<MMHeadLinkVoucherDTO> voucher = null;
        /// <summary>
        /// Exposed as MMPartyBranchContactArray.
        /// </summary>
        private List<MMDocumentPartyBranchContactDTO> mmpartybranchcontact;
        /// <summary>
        /// Exposed as MMHeadWithCostingReportArray.
        /// </summary>
        private List<MMHeadWithCostingReportDTO> mmheadwithcostingreportarray;
        /// <summary>
        /// Exposed as HeadDocPackDetailDTO.
        /// </summary>
        private List<DocPackDetailDTO> headdocpackdetaildto;
        /// <summary>
        /// Exposed as BankDetailsDTO, which has the same name as its element type.
        /// </summary>
        private List<BankDetailsDTO> bankdetailsdto;
        /// <summary>
        /// Exposed as MMDocumentMails.
        /// </summary>
        private List<MMDocumentMailsDTO> mmdocumentmails;
        /// <summary>
        /// Typed as IList rather than List, so a caller may store any IList implementation. If that
        /// is an array, Add throws NotSupportedException.
        /// </summary>
        private IList<MMDocumentTermsSetDetailDTO> termssetdetailarray;
        /// <summary>
        /// Exposed as ERPGlassPrescriptionArray.
        /// </summary>
        private List<ERPGlassPrescriptionMMDocuemntDTO> erpglassPrescription;
        /// <summary>
        /// The only list created up front, so comments can be added without a null check. A setter
        /// can still replace it with null.
        /// </summary>
        private List<CommentDTO> commentdtos = new List<CommentDTO>();
        #endregion
        #region Public Properties

        /// <summary>
        /// A plain pass-through like the other properties. It reads 0 on a fresh header.
        /// </summary>
        public int ClientId
        {
            get { return clientid; }
            set { clientid = value; }
        }

        /// <summary>
        /// The getter and setter touch only mmheadid. Assigning it does not update ObjectId or any
        /// child row.
        /// </summary>
        public int MMHeadId
        {
            get { return this.mmheadid; }
            set { this.mmheadid = value; }
        }
        /// <summary>
        /// Null until set.
        /// </summary>
        public string OurCodeWithParty
        {
            get { return this.ourcodewithparty; }
            set { this.ourcodewithparty = value; }
        }
        /// <summary>
        /// Setting a new type id leaves BizTransactionTypeCode, BizTransactionTypeName and
        /// BizTransactionTypeDisplayName as they were.
        /// </summary>
        public int BizTransactionTypeId
        {
            get { return this.biztransactiontypeid; }
            set { this.biztransactiontypeid = value; }
        }
        public string BizTransactionTypeCode
        {
            get { return this.biztransactiontypecode; }
            set { this.biztransactiontypecode = value; }
        }
        public string BizTransactionTypeName
        {
            get { return this.biztransactiontypename; }
            set { this.biztransactiontypename = value; }
        }
        /// <summary>
        /// A byte code, so any value from 0 to 255 can be stored.
        /// </summary>
        public byte BizTransactionTypeNOGenerationType
        {
            get { return this.biztransactiontypenogenerationtype; }
            set { this.biztransactiontypenogenerationtype = value; }
        }
        
        /// <summary>
        /// Backs biztransactiontypebiztransactiontypeclassid.
        /// </summary>
        public int BizTransactionTypeBIZTransactionTypeClassId
        {
            get { return this.biztransactiontypebiztransactiontypeclassid; }
            set { this.biztransactiontypebiztransactiontypeclassid = value; }
        }
        public string BIZTransactionClassCode
        {
            get { return this.biztransactionclasscode; }
            set { this.biztransactionclasscode = value; }
        }
        public string BIZTransactionClassName
        {
            get { return this.biztransactionclassname; }
            set { this.biztransactionclassname = value; }
        }
        public int BIZTransactionSubClassId
        {
            get { return this.biztransactionsubclassid; }
            set { this.biztransactionsubclassid = value; }
        }
        public string BIZTransactionSubClassCode
        {
            get { return this.biztransactionsubclasscode; }
            set { this.biztransactionsubclasscode = value; }
        }
        public string BIZTransactionSubClassName
        {
            get { return this.biztransactionsubclassname; }
            set { this.biztransactionsubclassname = value; }
        }
        public int BIZTransactionId
        {
            get { return this.biztransactionid; }
            set { this.biztransactionid = value; }
        }
        public string BIZTransactionCode
        {
            get { return this.biztransactioncode; }
            set { this.biztransactioncode = value; }
        }
        public string BIZTransactionName
        {
            get { return this.biztransactionname; }
            set { this.biztransactionname = value; }
        }
        public byte BizTransactionTypeIsDelieryTracking
        {
            get { return this.biztransactiontypeisdelierytracking; }
            set { this.biztransactiontypeisdelierytracking = value; }
        }
        public string BizTransactionTypeDisplayName
        {
            get { return this.biztransactiontypedisplayname; }
            set { this.biztransactiontypedisplayname = value; }
        }
        public int BizTransactionTypeStoreId
        {
            get { return this.biztransactiontypestoreid; }
            set { this.biztransactiontypestoreid = value; }
        }
        public int ModuleId
        {
            get { return this.moduleid; }
            set { this.moduleid = value; }
        }
        public string ModuleCode
        {
            get { return this.modulecode; }
            set { this.modulecode = value; }
        }
        public string ModuleName
        {
            get { return this.modulename; }
            set { this.modulename = value; }
        }
        public string Purpose
        {
            get { return this.purpose; }
            set { this.purpose = value; }
        }
        /// <summary>
        /// A byte selection type, set independently of the int BizTransactionTypeSelectionClassId.
        /// </summary>
        public byte BizTransactionTypeSelectionType
        {
            get { return this.biztransactiontypeselectiontype; }
            set { this.biztransactiontypeselectiontype = value; }
        }
        public byte BizTransactionTypeIsAllocation
        {
            get { return this.biztransactiontypeisallocation; }
            set { this.biztransactiontypeisallocation = value; }
        }
        public int BizTransactionTypeSelectionClassId
        {
            get { return this.biztransactiontypeselectionclassid; }
            set { this.biztransactiontypeselectionclassid = value; }
        }
        public byte BizTransactionTypeIsPackingQuantity
        {
            get { return this.biztransactiontypeispackingquantity; }
            set { this.biztransactiontypeispackingquantity = value; }
        }

        /// <summary>
        /// Setting the OU id does not fill OUCode or the OU company, branch, division and address
        /// values.
        /// </summary>
        public int OUId
        {
            get { return this.ouid; }
            set { this.ouid = value; }
        }
        public string OUCode
        {
            get { return this.oucode; }
            set { this.oucode = value; }
        }
        public string OUName
        {
            get { return this.ouname; }
            set { this.ouname = value; }
        }
        public string OUShortName
        {
            get { return this.oushortname; }
            set { this.oushortname = value; }
        }
        public string OUDisplayName
        {
            get { return this.oudisplayname; }
            set { this.oudisplayname = value; }
        }
        /// <summary>
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime OUOverLockDate
        {
            get { return this.ouoverlockdate; }
            set { this.ouoverlockdate = value; }
        }
        public int OUCompanyId
        {
            get { return this.oucompanyid; }
            set { this.oucompanyid = value; }
        }
        public string OUCompanyCode
        {
            get { return this.oucompanycode; }
            set { this.oucompanycode = value; }
        }
        public string OUCompanyName
        {
            get { return this.oucompanyname; }
            set { this.oucompanyname = value; }
        }
        public string OUCompanyShortName
        {
            get { return this.oucompanyshortname; }
            set { this.oucompanyshortname = value; }
        }
        /// <summary>
        /// Import-export code. Its date is IECDate, set separately.
        /// </summary>
        public string ImportExportCode
        {
            get { return this.importexportcode; }
            set { this.importexportcode = value; }
        }
        public DateTime IECDate
        {
            get { return this.iecdate; }
            set { this.iecdate = value; }
        }
        public int OUBranchId
        {
            get { return this.oubranchid; }
            set { this.oubranchid = value; }
        }
        public string OUBranchCode
        {
            get { return this.oubranchcode; }
            set { this.oubranchcode = value; }
        }
        public string OUBranchName
        {
            get { return this.oubranchname; }
            set { this.oubranchname = value; }
        }
        public string OUBranchShortName
        {
            get { return this.oubranchshortname; }
            set { this.oubranchshortname = value; }
        }
        public int OUDivisionId
        {
            get { return this.oudivisionid; }
            set { this.oudivisionid = value; }
        }
        public string OUDivisionCode
        {
            get { return this.oudivisioncode; }
            set { this.oudivisioncode = value; }
        }
        public string OUDivisionName
        {
            get { return this.oudivisionname; }
            set { this.oudivisionname = value; }
        }
        public string OUDivisionShortName
        {
            get { return this.oudivisionshortname; }
            set { this.oudivisionshortname = value; }
        }
        /// <summary>
        /// Reads 0 on a fresh header, whereas CurrencyId reads -1.
        /// </summary>
        public int OUCurrencyId
        {
            get { return this.oucurrencyid; }
            set { this.oucurrencyid = value; }
        }
        public string OUCurrencyCode
        {
            get { return this.oucurrencycode; }
            set { this.oucurrencycode = value; }
        }
        public string OUCurrencyName
        {
            get { return this.oucurrencyname; }
            set { this.oucurrencyname = value; }
        }
        public string OUCurrencySymbol
        {
            get { return this.oucurrencysymbol; }
            set { this.oucurrencysymbol = value; }
        }
        public string OUCurrencyFull
        {
            get { return this.oucurrencyfull; }
            set { this.oucurrencyfull = value; }
        }
        /// <summary>
        /// Returned as text, so code that needs a number must parse it.
        /// </summary>
        public string OUCurrencyDecimal
        {
            get { return this.oucurrencydecimal; }
            set { this.oucurrencydecimal = value; }
        }
        public string OUCurrencyDecimalName
        {
            get { return this.oucurrencydecimalname; }
            set { this.oucurrencydecimalname = value; }
        }
        /// <summary>
        /// The OU address lines and tax numbers are separate properties that keep their values when
        /// this id changes.
        /// </summary>
        public int OUAddressId
        {
            get { return this.ouaddressid; }
            set { this.ouaddressid = value; }
        }
        public string OUAddressLine1
        {
            get { return this.ouaddressline1; }
            set { this.ouaddressline1 = value; }
        }
        public string OUAddressLine2
        {
            get { return this.ouaddressline2; }
            set { this.ouaddressline2 = value; }
        }
        public string OUAddressLine3
        {
            get { return this.ouaddressline3; }
            set { this.ouaddressline3 = value; }
        }
        public string OUAddressLine4
        {
            get { return this.ouaddressline4; }
            set { this.ouaddressline4 = value; }
        }
        public string OUAddressLine5
        {
            get { return this.ouaddressline5; }
            set { this.ouaddressline5 = value; }
        }
        /// <summary>
        /// A byte code, 0 on a fresh header.
        /// </summary>
        public byte OUAddressAddressNature
        {
            get { return this.ouaddressaddressnature; }
            set { this.ouaddressaddressnature = value; }
        }
        public byte OUAddressAddressType
        {
            get { return this.ouaddressaddresstype; }
            set { this.ouaddressaddresstype = value; }
        }
        public string OUAddressExciseCircle
        {
            get { return this.ouaddressexcisecircle; }
            set { this.ouaddressexcisecircle = value; }
        }
        /// <summary>
        /// Backs ouaddressexcisecodeNumber.
        /// </summary>
        public string OUAddressExciseCodeNumber
        {
            get { return this.ouaddressexcisecodeNumber; }
            set { this.ouaddressexcisecodeNumber = value; }
        }
        public string OUAddressExciseCollectrate
        {
            get { return this.ouaddressexcisecollectrate; }
            set { this.ouaddressexcisecollectrate = value; }
        }
        public string OUAddressExciseDivision
        {
            get { return this.ouaddressexcisedivision; }
            set { this.ouaddressexcisedivision = value; }
        }
        public string OUAddressExciseNotification
        {
            get { return this.ouaddressexcisenotification; }
            set { this.ouaddressexcisenotification = value; }
        }
        public string OUAddressExciseRange
        {
            get { return this.ouaddressexciserange; }
            set { this.ouaddressexciserange = value; }
        }
        public string OUAddressExciseRegisterNumber
        {
            get { return this.ouaddressexciseregisternumber; }
            set { this.ouaddressexciseregisternumber = value; }
        }
        public string OUAddressFax
        {
            get { return this.ouaddressfax; }
            set { this.ouaddressfax = value; }
        }
        public string OUAddressGeoCode
        {
            get { return this.ouaddressgeocode; }
            set { this.ouaddressgeocode = value; }
        }
        public string OUAddressMail
        {
            get { return this.ouaddressmail; }
            set { this.ouaddressmail = value; }
        }
        public string OUAddressMobile
        {
            get { return this.ouaddressmobile; }
            set { this.ouaddressmobile = value; }
        }
        public int OUAddressObjectTypeId
        {
            get { return this.ouaddressobjecttypeid; }
            set { this.ouaddressobjecttypeid = value; }
        }
        public string OUAddressPAN
        {
            get { return this.ouaddresspan; }
            set { this.ouaddresspan = value; }
        }
        public string OUAddressPhone
        {
            get { return this.ouaddressphone; }
            set { this.ouaddressphone = value; }
        }
        public string OUAddressServiceTaxNumber
        {
            get { return this.ouaddressservicetaxnumber; }
            set { this.ouaddressservicetaxnumber = value; }
        }
        public string OUAddressTAN
        {
            get { return this.ouaddresstan; }
            set { this.ouaddresstan = value; }
        }
        public string OUAddressVATCSTNumber
        {
            get { return this.ouaddressvatcstnumber; }
            set { this.ouaddressvatcstnumber = value; }
        }
        public string OUAddressVATTINNumber
        {
            get { return this.ouaddressvattinnumber; }
            set { this.ouaddressvattinnumber = value; }
        }
        public string OUAddressWeb
        {
            get { return this.ouaddressweb; }
            set { this.ouaddressweb = value; }
        }
        public int OUAddressObjectId
        {
            get { return this.ouaddressobjectid; }
            set { this.ouaddressobjectid = value; }
        }
        public string OUAddressZipCode
        {
            get { return this.ouaddresszipcode; }
            set { this.ouaddresszipcode = value; }
        }
        public string OUAddressCityName
        {
            get { return this.ouaddresscityname; }
            set { this.ouaddresscityname = value; }
        }
        public int OUAddressCityId
        {
            get { return this.ouaddresscityid; }
            set { this.ouaddresscityid = value; }
        }
        public string OUAddressCityCode
        {
            get { return this.ouaddresscitycode; }
            set { this.ouaddresscitycode = value; }
        }
        public string OUAddressCountryName
        {
            get { return this.ouaddresscountryname; }
            set { this.ouaddresscountryname = value; }
        }
        public string OUAddressCountryCode
        {
            get { return this.ouaddresscountrycode; }
            set { this.ouaddresscountrycode = value; }
        }
        public int OUAddressCountryId
        {
            get { return this.ouaddresscountryid; }
            set { this.ouaddresscountryid = value; }
        }
        public int OUAddressStandardRegionId
        {
            get { return this.ouaddressstandardregionid; }
            set { this.ouaddressstandardregionid = value; }
        }
        public string OUAddressStandardRegionName
        {
            get { return this.ouaddressstandardregionname; }
            set { this.ouaddressstandardregionname = value; }
        }
        public string OUAddressStandardRegionCode
        {
            get { return this.ouaddressstandardregioncode; }
            set { this.ouaddressstandardregioncode = value; }
        }
        /// <summary>
        /// GSTIN text, not checked for length or format here.
        /// </summary>
        public string OUAddressGSTIN
        {
            get { return this.ouaddressgstin; }
            set { this.ouaddressgstin = value; }
        }
        public int OUAddressStateId
        {
            get { return this.ouaddressstateid; }
            set { this.ouaddressstateid = value; }
        }
        public string OUAddressStateCode
        {
            get { return this.ouaddressstatecode; }
            set { this.ouaddressstatecode = value; }
        }
        public string OUAddressStateName
        {
            get { return this.ouaddressstatename; }
            set { this.ouaddressstatename = value; }
        }
        public string OUAddressStateGSTStateCode
        {
            get { return this.ouaddressstategststatecode; }
            set { this.ouaddressstategststatecode = value; }
        }
        public string OUAddressStateTINStart
        {
            get { return this.ouaddressstatetinstart; }
            set { this.ouaddressstatetinstart = value; }
        }
        public int OUAddressStateCountryId
        {
            get { return this.ouaddressstatecountryid; }
            set { this.ouaddressstatecountryid = value; }
        }
        public string OUAddressStateCountryCode
        {
            get { return this.ouaddressstatecountrycode; }
            set { this.ouaddressstatecountrycode = value; }
        }
        public string OUAddressStateCountryName
        {
            get { return this.ouaddressstatecountryname; }
            set { this.ouaddressstatecountryname = value; }
        }
        /// <summary>
        /// Period id. The period dates are separate DateTime properties.
        /// </summary>
        public int MMHeadPeriodId
        {
            get { return this.mmheadperiodid; }
            set { this.mmheadperiodid = value; }
        }
        public string MMHeadPeriodCode
        {
            get { return this.mmheadperiodcode; }
            set { this.mmheadperiodcode = value; }
        }
        public string MMHeadPeriodName
        {
            get { return this.mmheadperiodname; }
            set { this.mmheadperiodname = value; }
        }
        /// <summary>
        /// No check ensures this is not after MMHeadPeriodTo.
        /// </summary>
        public DateTime MMHeadPeriodFrom
        {
            get { return this.mmheadperiodfrom; }
            set { this.mmheadperiodfrom = value; }
        }
        public DateTime MMHeadPeriodTo
        {
            get { return this.mmheadperiodto; }
            set { this.mmheadperiodto = value; }
        }
        /// <summary>
        /// Separate from MMHeadDocumentDate and from the string DocDate.
        /// </summary>
        public DateTime MMHeadDate
        {
            get { return this.mmheaddate; }
            set { this.mmheaddate = value; }
        }
        /// <summary>
        /// Text. Nothing here checks uniqueness.
        /// </summary>
        public string MMHeadNumber
        {
            get { return this.mmheadnumber; }
            set { this.mmheadnumber = value; }
        }
        public string MMHeadReferenceNumber
        {
            get { return this.mmheadreferencenumber; }
            set { this.mmheadreferencenumber = value; }
        }
        public DateTime MMHeadReferenceDate
        {
            get { return this.mmheadreferencedate; }
            set { this.mmheadreferencedate = value; }
        }
        
        /// <summary>
        /// PartyCode and PartyName do not change when this id is set.
        /// </summary>
        public int PartyId
        {
            get { return this.partyid; }
            set { this.partyid = value; }
        }
        public string PartyCode
        {
            get { return this.partycode; }
            set { this.partycode = value; }
        }
        public string PartyName
        {
            get { return this.partyname; }
            set { this.partyname = value; }
        }
        public string PartyShortName
        {
            get { return this.partyshortname; }
            set { this.partyshortname = value; }
        }
        public int PartyAccountLinkId
        {
            get { return this.partyaccountlinkid; }
            set { this.partyaccountlinkid = value; }
        }
        /// <summary>
        /// An int, not a byte.
        /// </summary>
        public int AccountType
        {
            get { return this.accounttype; }
            set { this.accounttype = value; }
        }
        public int PartyBranchId
        {
            get { return this.partybranchid; }
            set { this.partybranchid = value; }
        }
        public string PartyBranchCode
        {
            get { return this.partybranchcode; }
            set { this.partybranchcode = value; }
        }
        public string PartyBranchName
        {
            get { return this.partybranchname; }
            set { this.partybranchname = value; }
        }
        public string PartyBranchShortName
        {
            get { return this.partybranchshortname; }
            set { this.partybranchshortname = value; }
        }
        /// <summary>
        /// The branch's own party id, which may differ from PartyId. Nothing here compares them.
        /// </summary>
        public int PartyBranchPartyId
        {
            get { return this.partybranchpartyid; }
            set { this.partybranchpartyid = value; }
        }
        public string PartyBranchPartyCode
        {
            get { return this.partybranchpartycode; }
            set { this.partybranchpartycode = value; }
        }
        public string PartyBranchPartyName
        {
            get { return this.partybranchpartyname; }
            set { this.partybranchpartyname = value; }
        }
        public string PartyBranchPartyShortName
        {
            get { return this.partybranchpartyshortname; }
            set { this.partybranchpartyshortname = value; }
        }
        /// <summary>
        /// Party branch address id. The address lines are separate properties.
        /// </summary>
        public int PartyBranchAddressId
        {
            get { return this.partybranchaddressid; }
            set { this.partybranchaddressid = value; }
        }
        public string PartyBranchAddressLine1
        {
            get { return this.partybranchaddressline1; }
            set { this.partybranchaddressline1 = value; }
        }
        public string PartyBranchAddressLine2
        {
            get { return this.partybranchaddressline2; }
            set { this.partybranchaddressline2 = value; }
        }
        public string PartyBranchAddressLine3
        {
            get { return this.partybranchaddressline3; }
            set { this.partybranchaddressline3 = value; }
        }
        public string PartyBranchAddressLine4
        {
            get { return this.partybranchaddressline4; }
            set { this.partybranchaddressline4 = value; }
        }
        public string PartyBranchAddressLine5
        {
            get { return this.partybranchaddressline5; }
            set { this.partybranchaddressline5 = value; }
        }
        public byte PartyBranchAddressAddressNature
        {
            get { return this.partybranchaddressaddressnature; }
            set { this.partybranchaddressaddressnature = value; }
        }
        public byte PartyBranchAddressAddressType
        {
            get { return this.partybranchaddressaddresstype; }
            set { this.partybranchaddressaddresstype = value; }
        }
        public string PartyBranchAddressExciseCircle
        {
            get { return this.partybranchaddressexcisecircle; }
            set { this.partybranchaddressexcisecircle = value; }
        }
        /// <summary>
        /// Backs partybranchaddressexcisecodeNumber.
        /// </summary>
        public string PartyBranchAddressExciseCodeNumber
        {
            get { return this.partybranchaddressexcisecodeNumber; }
            set { this.partybranchaddressexcisecodeNumber = value; }
        }
        public string PartyBranchAddressExciseCollectrate
        {
            get { return this.partybranchaddressexcisecollectrate; }
            set { this.partybranchaddressexcisecollectrate = value; }
        }
        public string PartyBranchAddressExciseDivision
        {
            get { return this.partybranchaddressexcisedivision; }
            set { this.partybranchaddressexcisedivision = value; }
        }
        public string PartyBranchAddressExciseNotification
        {
            get { return this.partybranchaddressexcisenotification; }
            set { this.partybranchaddressexcisenotification = value; }
        }
        public string PartyBranchAddressExciseRange
        {
            get { return this.partybranchaddressexciserange; }
            set { this.partybranchaddressexciserange = value; }
        }
        public string PartyBranchAddressExciseRegisterNumber
        {
            get { return this.partybranchaddressexciseregisternumber; }
            set { this.partybranchaddressexciseregisternumber = value; }
        }
        public string PartyBranchAddressFax
        {
            get { return this.partybranchaddressfax; }
            set { this.partybranchaddressfax = value; }
        }
        public string PartyBranchAddressGeoCode
        {
            get { return this.partybranchaddressgeocode; }
            set { this.partybranchaddressgeocode = value; }
        }
        public string PartyBranchAddressMail
        {
            get { return this.partybranchaddressmail; }
            set { this.partybranchaddressmail = value; }
        }
        public string PartyBranchAddressMobile
        {
            get { return this.partybranchaddressmobile; }
            set { this.partybranchaddressmobile = value; }
        }
        public int PartyBranchAddressObjectTypeId
        {
            get { return this.partybranchaddressobjecttypeid; }
            set { this.partybranchaddressobjecttypeid = value; }
        }
        public string PartyBranchAddressPAN
        {
            get { return this.partybranchaddresspan; }
            set { this.partybranchaddresspan = value; }
        }
        public string PartyBranchAddressPhone
        {
            get { return this.partybranchaddressphone; }
            set { this.partybranchaddressphone = value; }
        }
        public string PartyBranchAddressServiceTaxNumber
        {
            get { return this.partybranchaddressservicetaxnumber; }
            set { this.partybranchaddressservicetaxnumber = value; }
        }
        public string PartyBranchAddressTAN
        {
            get { return this.partybranchaddresstan; }
            set { this.partybranchaddresstan = value; }
        }
        public string PartyBranchAddressVATCSTNumber
        {
            get { return this.partybranchaddressvatcstnumber; }
            set { this.partybranchaddressvatcstnumber = value; }
        }
        public string PartyBranchAddressVATTINNumber
        {
            get { return this.partybranchaddressvattinnumber; }
            set { this.partybranchaddressvattinnumber = value; }
        }
        public string PartyBranchAddressWeb
        {
            get { return this.partybranchaddressweb; }
            set { this.partybranchaddressweb = value; }
        }
        public int PartyBranchAddressObjectId
        {
            get { return this.partybranchaddressobjectid; }
            set { this.partybranchaddressobjectid = value; }
        }
        public string PartyBranchAddressZipCode
        {
            get { return this.partybranchaddresszipcode; }
            set { this.partybranchaddresszipcode = value; }
        }
        public string PartyBranchAddressCityName
        {
            get { return this.partybranchaddresscityname; }
            set { this.partybranchaddresscityname = value; }
        }
        public int PartyBranchAddressCityId
        {
            get { return this.partybranchaddresscityid; }
            set { this.partybranchaddresscityid = value; }
        }
        public string PartyBranchAddressCityCode
        {
            get { return this.partybranchaddresscitycode; }
            set { this.partybranchaddresscitycode = value; }
        }
        public string PartyBranchAddressCountryName
        {
            get { return this.partybranchaddresscountryname; }
            set { this.partybranchaddresscountryname = value; }
        }
        public string PartyBranchAddressCountryCode
        {
            get { return this.partybranchaddresscountrycode; }
            set { this.partybranchaddresscountrycode = value; }
        }
        public int PartyBranchAddressCountryId
        {
            get { return this.partybranchaddresscountryid; }
            set { this.partybranchaddresscountryid = value; }
        }
        public int PartyBranchAddressStandardRegionId
        {
            get { return this.partybranchaddressstandardregionid; }
            set { this.partybranchaddressstandardregionid = value; }
        }
        public string PartyBranchAddressStandardRegionName
        {
            get { return this.partybranchaddressstandardregionname; }
            set { this.partybranchaddressstandardregionname = value; }
        }
        public string PartyBranchAddressStandardRegionCode
        {
            get { return this.partybranchaddressstandardregioncode; }
            set { this.partybranchaddressstandardregioncode = value; }
        }
        public string PartyBranchAddressGSTIN
        {
            get { return this.partybranchaddressgstin; }
            set { this.partybranchaddressgstin = value; }
        }
        public int PartyBranchAddressStateId
        {
            get { return this.partybranchaddressstateid; }
            set { this.partybranchaddressstateid = value; }
        }
        public string PartyBranchAddressStateCode
        {
            get { return this.partybranchaddressstatecode; }
            set { this.partybranchaddressstatecode = value; }
        }
        public string PartyBranchAddressStateName
        {
            get { return this.partybranchaddressstatename; }
            set { this.partybranchaddressstatename = value; }
        }
        public string PartyBranchAddressStateGSTStateCode
        {
            get { return this.partybranchaddressstategststatecode; }
            set { this.partybranchaddressstategststatecode = value; }
        }
        public string PartyBranchAddressStateTINStart
        {
            get { return this.partybranchaddressstatetinstart; }
            set { this.partybranchaddressstatetinstart = value; }
        }
        public int PartyBranchAddressStateCountryId
        {
            get { return this.partybranchaddressstatecountryid; }
            set { this.partybranchaddressstatecountryid = value; }
        }
        public string PartyBranchAddressStateCountryCode
        {
            get { return this.partybranchaddressstatecountrycode; }
            set { this.partybranchaddressstatecountrycode = value; }
        }
        public string PartyBranchAddressStateCountryName
        {
            get { return this.partybranchaddressstatecountryname; }
            set { this.partybranchaddressstatecountryname = value; }
        }
        /// <summary>
        /// Party contact id, separate from ContactId.
        /// </summary>
        public int PartyContactId
        {
            get { return this.partycontactid; }
            set { this.partycontactid = value; }
        }
        public string PartyContactName
        {
            get { return this.partycontactname; }
            set { this.partycontactname = value; }
        }
        public string PartyContactMailId
        {
            get { return this.partycontactmailid; }
            set { this.partycontactmailid = value; }
        }
        public byte PartyContactNature
        {
            get { return this.partycontactnature; }
            set { this.partycontactnature = value; }
        }
        /// <summary>
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime PartyContactDOB
        {
            get { return this.partycontactdob; }
            set { this.partycontactdob = value; }
        }
        public string PartyContactFirstName
        {
            get { return this.partycontactfirstname; }
            set { this.partycontactfirstname = value; }
        }
        public string PartyContactLastName
        {
            get { return this.partycontactlastname; }
            set { this.partycontactlastname = value; }
        }
        public string PartyContactMiddleName
        {
            get { return this.partycontactmiddlename; }
            set { this.partycontactmiddlename = value; }
        }
        public int PartyContactObjectId
        {
            get { return this.partycontactobjectid; }
            set { this.partycontactobjectid = value; }
        }
        public int PartyContactObjectTypeId
        {
            get { return this.partycontactobjecttypeid; }
            set { this.partycontactobjecttypeid = value; }
        }
        public string PartyContactSalutation
        {
            get { return this.partycontactsalutation; }
            set { this.partycontactsalutation = value; }
        }
        public byte PartyContactSex
        {
            get { return this.partycontactsex; }
            set { this.partycontactsex = value; }
        }
        public string PartyContactDesignation
        {
            get { return this.partycontactdesignation; }
            set { this.partycontactdesignation = value; }
        }
        public string PartyContactMobileNo
        {
            get { return this.partycontactmobileno; }
            set { this.partycontactmobileno = value; }
        }
        public string PartyContactPhoneNo
        {
            get { return this.partycontactphoneno; }
            set { this.partycontactphoneno = value; }
        }
        
        /// <summary>
        /// The party's reference number, separate from MMHeadReferenceNumber.
        /// </summary>
        public string MMHeadPartyReferenceNumber
        {
            get { return this.mmheadpartyreferencenumber; }
            set { this.mmheadpartyreferencenumber = value; }
        }
        public DateTime MMHeadPartyReferenceDate
        {
            get { return this.mmheadpartyreferencedate; }
            set { this.mmheadpartyreferencedate = value; }
        }
        public int PartyAgentId
        {
            get { return this.partyagentid; }
            set { this.partyagentid = value; }
        }
        public string PartyAgentCode
        {
            get { return this.partyagentcode; }
            set { this.partyagentcode = value; }
        }
        public string PartyAgentName
        {
            get { return this.partyagentname; }
            set { this.partyagentname = value; }
        }
        public string PartyAgentMailId
        {
            get { return this.partyagentmailid; }
            set { this.partyagentmailid = value; }
        }
        public int SubLedgerLinkId
        {
            get { return this.subledgerlinkid; }
            set { this.subledgerlinkid = value; }
        }
        public string SubLedgerLinkCode
        {
            get { return this.subledgerlinkcode; }
            set { this.subledgerlinkcode = value; }
        }
        public string SubLedgerLinkName
        {
            get { return this.subledgerlinkname; }
            set { this.subledgerlinkname = value; }
        }
        /// <summary>
        /// Bill-to address id. It is independent of BillToAddressCode and BillToAddressName further
        /// down.
        /// </summary>
        public int BillToAddressId
        {
            get { return this.billtoaddressid; }
            set { this.billtoaddressid = value; }
        }
        public string BillToAddressLine1
        {
            get { return this.billtoaddressline1; }
            set { this.billtoaddressline1 = value; }
        }
        public string BillToAddressLine2
        {
            get { return this.billtoaddressline2; }
            set { this.billtoaddressline2 = value; }
        }
        public string BillToAddressLine3
        {
            get { return this.billtoaddressline3; }
            set { this.billtoaddressline3 = value; }
        }
        public string BillToAddressLine4
        {
            get { return this.billtoaddressline4; }
            set { this.billtoaddressline4 = value; }
        }
        public string BillToAddressLine5
        {
            get { return this.billtoaddressline5; }
            set { this.billtoaddressline5 = value; }
        }
        public byte BillToAddressAddressNature
        {
            get { return this.billtoaddressaddressnature; }
            set { this.billtoaddressaddressnature = value; }
        }
        public byte BillToAddressAddressType
        {
            get { return this.billtoaddressaddresstype; }
            set { this.billtoaddressaddresstype = value; }
        }
        public string BillToAddressExciseCircle
        {
            get { return this.billtoaddressexcisecircle; }
            set { this.billtoaddressexcisecircle = value; }
        }
        /// <summary>
        /// Backs billtoaddressexcisecodeNumber.
        /// </summary>
        public string BillToAddressExciseCodeNumber
        {
            get { return this.billtoaddressexcisecodeNumber; }
            set { this.billtoaddressexcisecodeNumber = value; }
        }
        public string BillToAddressExciseCollectrate
        {
            get { return this.billtoaddressexcisecollectrate; }
            set { this.billtoaddressexcisecollectrate = value; }
        }
        public string BillToAddressExciseDivision
        {
            get { return this.billtoaddressexcisedivision; }
            set { this.billtoaddressexcisedivision = value; }
        }
        public string BillToAddressExciseNotification
        {
            get { return this.billtoaddressexcisenotification; }
            set { this.billtoaddressexcisenotification = value; }
        }
        public string BillToAddressExciseRange
        {
            get { return this.billtoaddressexciserange; }
            set { this.billtoaddressexciserange = value; }
        }
        public string BillToAddressExciseRegisterNumber
        {
            get { return this.billtoaddressexciseregisternumber; }
            set { this.billtoaddressexciseregisternumber = value; }
        }
        public string BillToAddressFax
        {
            get { return this.billtoaddressfax; }
            set { this.billtoaddressfax = value; }
        }
        public string BillToAddressGeoCode
        {
            get { return this.billtoaddressgeocode; }
            set { this.billtoaddressgeocode = value; }
        }
        public string BillToAddressMail
        {
            get { return this.billtoaddressmail; }
            set { this.billtoaddressmail = value; }
        }
        public string BillToAddressMobile
        {
            get { return this.billtoaddressmobile; }
            set { this.billtoaddressmobile = value; }
        }
        public int BillToAddressObjectTypeId
        {
            get { return this.billtoaddressobjecttypeid; }
            set { this.billtoaddressobjecttypeid = value; }
        }
        public string BillToAddressPAN
        {
            get { return this.billtoaddresspan; }
            set { this.billtoaddresspan = value; }
        }
        public string BillToAddressPhone
        {
            get { return this.billtoaddressphone; }
            set { this.billtoaddressphone = value; }
        }
        public string BillToAddressServiceTaxNumber
        {
            get { return this.billtoaddressservicetaxnumber; }
            set { this.billtoaddressservicetaxnumber = value; }
        }
        public string BillToAddressTAN
        {
            get { return this.billtoaddresstan; }
            set { this.billtoaddresstan = value; }
        }
        public string BillToAddressVATCSTNumber
        {
            get { return this.billtoaddressvatcstnumber; }
            set { this.billtoaddressvatcstnumber = value; }
        }
        public string BillToAddressVATTINNumber
        {
            get { return this.billtoaddressvattinnumber; }
            set { this.billtoaddressvattinnumber = value; }
        }
        public string BillToAddressWeb
        {
            get { return this.billtoaddressweb; }
            set { this.billtoaddressweb = value; }
        }
        public int BillToAddressObjectId
        {
            get { return this.billtoaddressobjectid; }
            set { this.billtoaddressobjectid = value; }
        }
        public string BillToAddressZipCode
        {
            get { return this.billtoaddresszipcode; }
            set { this.billtoaddresszipcode = value; }
        }
        public string BillToAddressCityName
        {
            get { return this.billtoaddresscityname; }
            set { this.billtoaddresscityname = value; }
        }
        public int BillToAddressCityId
        {
            get { return this.billtoaddresscityid; }
            set { this.billtoaddresscityid = value; }
        }
        public string BillToAddressCityCode
        {
            get { return this.billtoaddresscitycode; }
            set { this.billtoaddresscitycode = value; }
        }
        public string BillToAddressCountryName
        {
            get { return this.billtoaddresscountryname; }
            set { this.billtoaddresscountryname = value; }
        }
        public string BillToAddressCountryCode
        {
            get { return this.billtoaddresscountrycode; }
            set { this.billtoaddresscountrycode = value; }
        }
        public int BillToAddressCountryId
        {
            get { return this.billtoaddresscountryid; }
            set { this.billtoaddresscountryid = value; }
        }
        public int BillToAddressStandardRegionId
        {
            get { return this.billtoaddressstandardregionid; }
            set { this.billtoaddressstandardregionid = value; }
        }
        public string BillToAddressStandardRegionName
        {
            get { return this.billtoaddressstandardregionname; }
            set { this.billtoaddressstandardregionname = value; }
        }
        public string BillToAddressStandardRegionCode
        {
            get { return this.billtoaddressstandardregioncode; }
            set { this.billtoaddressstandardregioncode = value; }
        }
        public string BillToAddressGSTIN
        {
            get { return this.billtoaddressgstin; }
            set { this.billtoaddressgstin = value; }
        }
        public int BillToAddressStateId
        {
            get { return this.billtoaddressstateid; }
            set { this.billtoaddressstateid = value; }
        }
        public string BillToAddressStateCode
        {
            get { return this.billtoaddressstatecode; }
            set { this.billtoaddressstatecode = value; }
        }
        public string BillToAddressStateName
        {
            get { return this.billtoaddressstatename; }
            set { this.billtoaddressstatename = value; }
        }
        public string BillToAddressStateGSTStateCode
        {
            get { return this.billtoaddressstategststatecode; }
            set { this.billtoaddressstategststatecode = value; }
        }
        public string BillToAddressStateTINStart
        {
            get { return this.billtoaddressstatetinstart; }
            set { this.billtoaddressstatetinstart = value; }
        }
        public int BillToAddressStateCountryId
        {
            get { return this.billtoaddressstatecountryid; }
            set { this.billtoaddressstatecountryid = value; }
        }
        public string BillToAddressStateCountryCode
        {
            get { return this.billtoaddressstatecountrycode; }
            set { this.billtoaddressstatecountrycode = value; }
        }
        public string BillToAddressStateCountryName
        {
            get { return this.billtoaddressstatecountryname; }
            set { this.billtoaddressstatecountryname = value; }
        }
        /// <summary>
        /// Ship-to address id, separate from ShipToPartyId and ShipToAddressCode.
        /// </summary>
        public int ShipToAddressId
        {
            get { return this.shiptoaddressid; }
            set { this.shiptoaddressid = value; }
        }
        public string ShipToAddressLine1
        {
            get { return this.shiptoaddressline1; }
            set { this.shiptoaddressline1 = value; }
        }
        public string ShipToAddressLine2
        {
            get { return this.shiptoaddressline2; }
            set { this.shiptoaddressline2 = value; }
        }
        public string ShipToAddressLine3
        {
            get { return this.shiptoaddressline3; }
            set { this.shiptoaddressline3 = value; }
        }
        public string ShipToAddressLine4
        {
            get { return this.shiptoaddressline4; }
            set { this.shiptoaddressline4 = value; }
        }
        public string ShipToAddressLine5
        {
            get { return this.shiptoaddressline5; }
            set { this.shiptoaddressline5 = value; }
        }
        public byte ShipToAddressAddressNature
        {
            get { return this.shiptoaddressaddressnature; }
            set { this.shiptoaddressaddressnature = value; }
        }
        public byte ShipToAddressAddressType
        {
            get { return this.shiptoaddressaddresstype; }
            set { this.shiptoaddressaddresstype = value; }
        }
        public string ShipToAddressExciseCircle
        {
            get { return this.shiptoaddressexcisecircle; }
            set { this.shiptoaddressexcisecircle = value; }
        }
        /// <summary>
        /// Backs shiptoaddressexcisecodeNumber.
        /// </summary>
        public string ShipToAddressExciseCodeNumber
        {
            get { return this.shiptoaddressexcisecodeNumber; }
            set { this.shiptoaddressexcisecodeNumber = value; }
        }
        public string ShipToAddressExciseCollectrate
        {
            get { return this.shiptoaddressexcisecollectrate; }
            set { this.shiptoaddressexcisecollectrate = value; }
        }
        public string ShipToAddressExciseDivision
        {
            get { return this.shiptoaddressexcisedivision; }
            set { this.shiptoaddressexcisedivision = value; }
        }
        public string ShipToAddressExciseNotification
        {
            get { return this.shiptoaddressexcisenotification; }
            set { this.shiptoaddressexcisenotification = value; }
        }
        public string ShipToAddressExciseRange
        {
            get { return this.shiptoaddressexciserange; }
            set { this.shiptoaddressexciserange = value; }
        }
        public string ShipToAddressExciseRegisterNumber
        {
            get { return this.shiptoaddressexciseregisternumber; }
            set { this.shiptoaddressexciseregisternumber = value; }
        }
        public string ShipToAddressFax
        {
            get { return this.shiptoaddressfax; }
            set { this.shiptoaddressfax = value; }
        }
        public string ShipToAddressGeoCode
        {
            get { return this.shiptoaddressgeocode; }
            set { this.shiptoaddressgeocode = value; }
        }
        public string ShipToAddressMail
        {
            get { return this.shiptoaddressmail; }
            set { this.shiptoaddressmail = value; }
        }
        public string ShipToAddressMobile
        {
            get { return this.shiptoaddressmobile; }
            set { this.shiptoaddressmobile = value; }
        }
        public int ShipToAddressObjectTypeId
        {
            get { return this.shiptoaddressobjecttypeid; }
            set { this.shiptoaddressobjecttypeid = value; }
        }
        public string ShipToAddressPAN
        {
            get { return this.shiptoaddresspan; }
            set { this.shiptoaddresspan = value; }
        }
        public string ShipToAddressPhone
        {
            get { return this.shiptoaddressphone; }
            set { this.shiptoaddressphone = value; }
        }
        public string ShipToAddressServiceTaxNumber
        {
            get { return this.shiptoaddressservicetaxnumber; }
            set { this.shiptoaddressservicetaxnumber = value; }
        }
        public string ShipToAddressTAN
        {
            get { return this.shiptoaddresstan; }
            set { this.shiptoaddresstan = value; }
        }
        public string ShipToAddressVATCSTNumber
        {
            get { return this.shiptoaddressvatcstnumber; }
            set { this.shiptoaddressvatcstnumber = value; }
        }
        public string ShipToAddressVATTINNumber
        {
            get { return this.shiptoaddressvattinnumber; }
            set { this.shiptoaddressvattinnumber = value; }
        }
        public string ShipToAddressWeb
        {
            get { return this.shiptoaddressweb; }
            set { this.shiptoaddressweb = value; }
        }
        public int ShipToAddressObjectId
        {
            get { return this.shiptoaddressobjectid; }
            set { this.shiptoaddressobjectid = value; }
        }
        public string ShipToAddressZipCode
        {
            get { return this.shiptoaddresszipcode; }
            set { this.shiptoaddresszipcode = value; }
        }
        public string ShipToAddressCityName
        {
            get { return this.shiptoaddresscityname; }
            set { this.shiptoaddresscityname = value; }
        }
        public int ShipToAddressCityId
        {
            get { return this.shiptoaddresscityid; }
            set { this.shiptoaddresscityid = value; }
        }
        public string ShipToAddressCityCode
        {
            get { return this.shiptoaddresscitycode; }
            set { this.shiptoaddresscitycode = value; }
        }
        public string ShipToAddressCountryName
        {
            get { return this.shiptoaddresscountryname; }
            set { this.shiptoaddresscountryname = value; }
        }
        public string ShipToAddressCountryCode
        {
            get { return this.shiptoaddresscountrycode; }
            set { this.shiptoaddresscountrycode = value; }
        }
        public int ShipToAddressCountryId
        {
            get { return this.shiptoaddresscountryid; }
            set { this.shiptoaddresscountryid = value; }
        }
        public int ShipToAddressStandardRegionId
        {
            get { return this.shiptoaddressstandardregionid; }
            set { this.shiptoaddressstandardregionid = value; }
        }
        public string ShipToAddressStandardRegionName
        {
            get { return this.shiptoaddressstandardregionname; }
            set { this.shiptoaddressstandardregionname = value; }
        }
        public string ShipToAddressStandardRegionCode
        {
            get { return this.shiptoaddressstandardregioncode; }
            set { this.shiptoaddressstandardregioncode = value; }
        }
        public string ShipToAddressGSTIN
        {
            get { return this.shiptoaddressgstin; }
            set { this.shiptoaddressgstin = value; }
        }
        public int ShipToAddressStateId
        {
            get { return this.shiptoaddressstateid; }
            set { this.shiptoaddressstateid = value; }
        }
        public string ShipToAddressStateCode
        {
            get { return this.shiptoaddressstatecode; }
            set { this.shiptoaddressstatecode = value; }
        }
        public string ShipToAddressStateName
        {
            get { return this.shiptoaddressstatename; }
            set { this.shiptoaddressstatename = value; }
        }
        public string ShipToAddressStateGSTStateCode
        {
            get { return this.shiptoaddressstategststatecode; }
            set { this.shiptoaddressstategststatecode = value; }
        }
        public string ShipToAddressStateTINStart
        {
            get { return this.shiptoaddressstatetinstart; }
            set { this.shiptoaddressstatetinstart = value; }
        }
        public int ShipToAddressStateCountryId
        {
            get { return this.shiptoaddressstatecountryid; }
            set { this.shiptoaddressstatecountryid = value; }
        }
        public string ShipToAddressStateCountryCode
        {
            get { return this.shiptoaddressstatecountrycode; }
            set { this.shiptoaddressstatecountrycode = value; }
        }
        public string ShipToAddressStateCountryName
        {
            get { return this.shiptoaddressstatecountryname; }
            set { this.shiptoaddressstatecountryname = value; }
        }
        /// <summary>
        /// Store id, separate from BizTransactionTypeStoreId, FromStoreId and ToStoreId.
        /// </summary>
        public int StoreId
        {
            get { return this.storeid; }
            set { this.storeid = value; }
        }
        public string StoreCode
        {
            get { return this.storecode; }
            set { this.storecode = value; }
        }
        public string StoreName
        {
            get { return this.storename; }
            set { this.storename = value; }
        }
        public byte StoreType
        {
            get { return this.storetype; }
            set { this.storetype = value; }
        }
        public int StoreAddressId
        {
            get { return this.storeaddressid; }
            set { this.storeaddressid = value; }
        }
        public string StoreAddressLine1
        {
            get { return this.storeaddressline1; }
            set { this.storeaddressline1 = value; }
        }
        public string StoreAddressLine2
        {
            get { return this.storeaddressline2; }
            set { this.storeaddressline2 = value; }
        }
        public string StoreAddressLine3
        {
            get { return this.storeaddressline3; }
            set { this.storeaddressline3 = value; }
        }
        public string StoreAddressLine4
        {
            get { return this.storeaddressline4; }
            set { this.storeaddressline4 = value; }
        }
        public string StoreAddressLine5
        {
            get { return this.storeaddressline5; }
            set { this.storeaddressline5 = value; }
        }
        /// <summary>
        /// Named with ZIPCode in capitals, while the party blocks use ZipCode.
        /// </summary>
        public string StoreAddressZIPCode
        {
            get { return this.storeaddresszipcode; }
            set { this.storeaddresszipcode = value; }
        }
        /// <summary>
        /// Named StoreAddressNature, without the doubled Address of the party blocks.
        /// </summary>
        public byte StoreAddressNature
        {
            get { return this.storeaddressnature; }
            set { this.storeaddressnature = value; }
        }
        public byte StoreAddressType
        {
            get { return this.storeaddresstype; }
            set { this.storeaddresstype = value; }
        }
        public int StoreAddressCityId
        {
            get { return this.storeaddresscityid; }
            set { this.storeaddresscityid = value; }
        }
        public string StoreAddressCityName
        {
            get { return this.storeaddresscityname; }
            set { this.storeaddresscityname = value; }
        }
        public int StoreAddressCountryId
        {
            get { return this.storeaddresscountryid; }
            set { this.storeaddresscountryid = value; }
        }
        public string StoreAddressCountryName
        {
            get { return this.storeaddresscountryname; }
            set { this.storeaddresscountryname = value; }
        }
        /// <summary>
        /// A region id, where the party blocks use a standard region id.
        /// </summary>
        public int StoreAddressRegionId
        {
            get { return this.storeaddressregionid; }
            set { this.storeaddressregionid = value; }
        }
        public string StoreAddressRegionName
        {
            get { return this.storeaddressregionname; }
            set { this.storeaddressregionname = value; }
        }
        public string StoreAddressPhone
        {
            get { return this.storeaddressphone; }
            set { this.storeaddressphone = value; }
        }
        public string StoreAddressMobile
        {
            get { return this.storeaddressmobile; }
            set { this.storeaddressmobile = value; }
        }
        public string StoreAddressFax
        {
            get { return this.storeaddressfax; }
            set { this.storeaddressfax = value; }
        }
        public string StoreAddressMail
        {
            get { return this.storeaddressmail; }
            set { this.storeaddressmail = value; }
        }
        public string StoreAddressWeb
        {
            get { return this.storeaddressweb; }
            set { this.storeaddressweb = value; }
        }
        /// <summary>
        /// A vat number, where the party blocks have VATTINNumber instead.
        /// </summary>
        public string StoreAddressVatNumber
        {
            get { return this.storeaddressvatnumber; }
            set { this.storeaddressvatnumber = value; }
        }
        public string StoreAddressVatCstNumber
        {
            get { return this.storeaddressvatcstnumber; }
            set { this.storeaddressvatcstnumber = value; }
        }
        public string StoreAddressPAN
        {
            get { return this.storeaddresspan; }
            set { this.storeaddresspan = value; }
        }
        public string StoreAddressTAN
        {
            get { return this.storeaddresstan; }
            set { this.storeaddresstan = value; }
        }
        public string StoreAddressExciseDivision
        {
            get { return this.storeaddressexcisedivision; }
            set { this.storeaddressexcisedivision = value; }
        }
        public string StoreAddressExciseRange
        {
            get { return this.storeaddressexciserange; }
            set { this.storeaddressexciserange = value; }
        }
        public string StoreAddressExciseCodeNumber
        {
            get { return this.storeaddressexcisecodenumber; }
            set { this.storeaddressexcisecodenumber = value; }
        }
        public string StoreAddressExciseCircle
        {
            get { return this.storeaddressexcisecircle; }
            set { this.storeaddressexcisecircle = value; }
        }
        public string StoreAddressExciseCollectrate
        {
            get { return this.storeaddressexcisecollectrate; }
            set { this.storeaddressexcisecollectrate = value; }
        }
        public string StoreAddressExciseRegisterNumber
        {
            get { return this.storeaddressexciseregisternumber; }
            set { this.storeaddressexciseregisternumber = value; }
        }
        public string StoreAddressExciseNotification
        {
            get { return this.storeaddressexcisenotification; }
            set { this.storeaddressexcisenotification = value; }
        }
        public string StoreAddressGSTIN
        {
            get { return this.storeaddressgstin; }
            set { this.storeaddressgstin = value; }
        }
        public int StoreAddressStateId
        {
            get { return this.storeaddressstateid; }
            set { this.storeaddressstateid = value; }
        }
        public string StoreAddressStateCode
        {
            get { return this.storeaddressstatecode; }
            set { this.storeaddressstatecode = value; }
        }
        public string StoreAddressStateName
        {
            get { return this.storeaddressstatename; }
            set { this.storeaddressstatename = value; }
        }
        /// <summary>
        /// The GST state code here leaves out the word State that the party-block names use.
        /// </summary>
        public string StoreAddressGSTStateCode
        {
            get { return this.storeaddressgststatecode; }
            set { this.storeaddressgststatecode = value; }
        }
        public string StoreAddressTINStart
        {
            get { return this.storeaddresstinstart; }
            set { this.storeaddresstinstart = value; }
        }
        /// <summary>
        /// From-store id, held apart from StoreId.
        /// </summary>
        public int FromStoreId
        {
            get { return this.fromstoreid; }
            set { this.fromstoreid = value; }
        }
        public string FromStoreCode
        {
            get { return this.fromstorecode; }
            set { this.fromstorecode = value; }
        }
        public string FromStoreName
        {
            get { return this.fromstorename; }
            set { this.fromstorename = value; }
        }
        public byte FromStoreType
        {
            get { return this.fromstoretype; }
            set { this.fromstoretype = value; }
        }
        /// <summary>
        /// To-store id. Nothing checks that it differs from FromStoreId.
        /// </summary>
        public int ToStoreId
        {
            get { return this.tostoreid; }
            set { this.tostoreid = value; }
        }
        public string ToStoreCode
        {
            get { return this.tostorecode; }
            set { this.tostorecode = value; }
        }
        public string ToStoreName
        {
            get { return this.tostorename; }
            set { this.tostorename = value; }
        }
        public byte ToStoreType
        {
            get { return this.tostoretype; }
            set { this.tostoretype = value; }
        }
        public int DepartmentId
        {
            get { return this.departmentid; }
            set { this.departmentid = value; }
        }
        public string DepartmentCode
        {
            get { return this.departmentcode; }
            set { this.departmentcode = value; }
        }
        public string DepartmentName
        {
            get { return this.departmentname; }
            set { this.departmentname = value; }
        }
        /// <summary>
        /// Allocation id, separate from GenerateAllocationId.
        /// </summary>
        public int AllocationId
        {
            get { return this.allocationid; }
            set { this.allocationid = value; }
        }
        public string AllocationName
        {
            get { return this.allocationname; }
            set { this.allocationname = value; }
        }
        /// <summary>
        /// No check ensures this comes before AllocationToDate.
        /// </summary>
        public DateTime AllocationFromDate
        {
            get { return this.allocationfromdate; }
            set { this.allocationfromdate = value; }
        }
        public DateTime AllocationToDate
        {
            get { return this.allocationtodate; }
            set { this.allocationtodate = value; }
        }
        public string AllocationDescription
        {
            get { return this.allocationdescription; }
            set { this.allocationdescription = value; }
        }
        /// <summary>
        /// Exposes the field allocationdhortname.
        /// </summary>
        public string AllocationShortName
        {
            get { return this.allocationdhortname; }
            set { this.allocationdhortname = value; }
        }
        public int AllocationTypeId
        {
            get { return this.allocationtypeid; }
            set { this.allocationtypeid = value; }
        }
        public string AllocationTypeCode
        {
            get { return this.allocationtypecode; }
            set { this.allocationtypecode = value; }
        }
        public string AllocationTypeName
        {
            get { return this.allocationtypename; }
            set { this.allocationtypename = value; }
        }
        public int AllocationPartyId
        {
            get { return this.allocationpartyid; }
            set { this.allocationpartyid = value; }
        }
        public string AllocationPartyCode
        {
            get { return this.allocationpartycode; }
            set { this.allocationpartycode = value; }
        }
        public string AllocationPartyName
        {
            get { return this.allocationpartyname; }
            set { this.allocationpartyname = value; }
        }
        /// <summary>
        /// Exposes the field allocationshortname. The getter is AllocationPartyShortName, while
        /// AllocationShortName uses a different field.
        /// </summary>
        public string AllocationPartyShortName
        {
            get { return this.allocationshortname; }
            set { this.allocationshortname = value; }
        }
        /// <summary>
        /// A double, so a fractional total quantity is kept as given.
        /// </summary>
        public double MMHeadTotalQuantity
        {
            get { return this.mmheadtotalquantity; }
            set { this.mmheadtotalquantity = value; }
        }
        public double MMHeadTotalPacks
        {
            get { return this.mmheadtotalpacks; }
            set { this.mmheadtotalpacks = value; }
        }
        /// <summary>
        /// Local basic value. Its FC twin is MMHeadTotalItemBasicValueFC, set separately.
        /// </summary>
        public double MMHeadTotalItemBasicValue
        {
            get { return this.mmheadtotalitembasicvalue; }
            set { this.mmheadtotalitembasicvalue = value; }
        }
        /// <summary>
        /// The plus and minus totals keep whatever sign the caller supplies. Nothing here forces
        /// one.
        /// </summary>
        public double MMHeadTotalItemAmountPlus
        {
            get { return this.mmheadtotalitemamountplus; }
            set { this.mmheadtotalitemamountplus = value; }
        }
        public double MMHeadTotalItemAmountMinus
        {
            get { return this.mmheadtotalitemamountminus; }
            set { this.mmheadtotalitemamountminus = value; }
        }
        public double MMHeadTotalOtherAmountPlus
        {
            get { return this.mmheadtotalotheramountplus; }
            set { this.mmheadtotalotheramountplus = value; }
        }
        public double MMHeadTotalOtherAmountMinus
        {
            get { return this.mmheadtotalotheramountminus; }
            set { this.mmheadtotalotheramountminus = value; }
        }
        /// <summary>
        /// Stored as given. No property here adds the plus totals or subtracts the minus totals
        /// into this net value.
        /// </summary>
        public double MMHeadTotalNetValue
        {
            get { return this.mmheadtotalnetvalue; }
            set { this.mmheadtotalnetvalue = value; }
        }
        /// <summary>
        /// Round-off and the final MMHeadValue are kept as separate stored numbers. Nothing here
        /// checks that they agree.
        /// </summary>
        public double MMHeadRoundOff
        {
            get { return this.mmheadroundoff; }
            set { this.mmheadroundoff = value; }
        }
        /// <summary>
        /// Final header value, stored as given.
        /// </summary>
        public double MMHeadValue
        {
            get { return this.mmheadvalue; }
            set { this.mmheadvalue = value; }
        }
        /// <summary>
        /// Cost value, separate from MMHeadValue.
        /// </summary>
        public double MMHeadCostValue
        {
            get { return this.mmheadcostvalue; }
            set { this.mmheadcostvalue = value; }
        }
        public double MMHeadRealisationValue
        {
            get { return this.mmheadrealisationvalue; }
            set { this.mmheadrealisationvalue = value; }
        }
        /// <summary>
        /// Setting it does not fill CurrencyCode, CurrencyName or CurrencySymbol, which must be set
        /// as well.
        /// </summary>
        public int CurrencyId
        {
            get { return this.currencyid; }
            set { this.currencyid = value; }
        }
        public string CurrencyCode
        {
            get { return this.currencycode; }
            set { this.currencycode = value; }
        }
        public string CurrencyName
        {
            get { return this.currencyname; }
            set { this.currencyname = value; }
        }
        public string CurrencySymbol
        {
            get { return this.currencysymbol; }
            set { this.currencysymbol = value; }
        }
        public string CurrencyFull
        {
            get { return this.currencyfull; }
            set { this.currencyfull = value; }
        }
        public string CurrencyDecimal
        {
            get { return this.currencydecimal; }
            set { this.currencydecimal = value; }
        }
        public string CurrencyDecimalName
        {
            get { return this.currencydecimalname; }
            set { this.currencydecimalname = value; }
        }
        /// <summary>
        /// Stored as given. The FC totals are not computed from the local totals through this rate
        /// here.
        /// </summary>
        public double MMHeadCurrencyConversion
        {
            get { return this.mmheadcurrencyconversion; }
            set { this.mmheadcurrencyconversion = value; }
        }
        /// <summary>
        /// FC basic value. It stays 0 on a fresh header even after MMHeadCurrencyConversion is set.
        /// </summary>
        public double MMHeadTotalItemBasicValueFC
        {
            get { return this.mmheadtotalitembasicvaluefc; }
            set { this.mmheadtotalitembasicvaluefc = value; }
        }
        public double MMHeadTotalItemAmountPlusFC
        {
            get { return this.mmheadtotalitemamountplusfc; }
            set { this.mmheadtotalitemamountplusfc = value; }
        }
        public double MMHeadTotalItemAmountMinusFC
        {
            get { return this.mmheadtotalitemamountminusfc; }
            set { this.mmheadtotalitemamountminusfc = value; }
        }
        public double MMHeadTotalOtherAmountPlusFC
        {
            get { return this.mmheadtotalotheramountplusfc; }
            set { this.mmheadtotalotheramountplusfc = value; }
        }
        public double MMHeadTotalOtherAmountMinusFC
        {
            get { return this.mmheadtotalotheramountminusfc; }
            set { this.mmheadtotalotheramountminusfc = value; }
        }
        public double MMHeadTotalNetValueFC
        {
            get { return this.mmheadtotalnetvaluefc; }
            set { this.mmheadtotalnetvaluefc = value; }
        }
        public double MMHeadRoundOffFC
        {
            get { return this.mmheadroundofffc; }
            set { this.mmheadroundofffc = value; }
        }
        /// <summary>
        /// FC final value, separate from MMHeadValue.
        /// </summary>
        public double MMHeadValueFC
        {
            get { return this.mmheadvaluefc; }
            set { this.mmheadvaluefc = value; }
        }
        /// <summary>
        /// Gross weight, stored as given.
        /// </summary>
        public double MMHeadTotalGrossWeight
        {
            get { return this.mmheadtotalgrossweight; }
            set { this.mmheadtotalgrossweight = value; }
        }
        public double MMHeadTotalTareWeight
        {
            get { return this.mmheadtotaltareweight; }
            set { this.mmheadtotaltareweight = value; }
        }
        /// <summary>
        /// Stored as given. It is not computed here as gross weight minus tare weight.
        /// </summary>
        public double MMHeadTotalNetWeight
        {
            get { return this.mmheadtotalnetweight; }
            set { this.mmheadtotalnetweight = value; }
        }
        public short MMHeadNoOfOrginalCopy
        {
            get { return this.mmheadnooforginalcopy; }
            set { this.mmheadnooforginalcopy = value; }
        }
        public short MMHeadNoOfCopyTaken
        {
            get { return this.mmheadnoofcopytaken; }
            set { this.mmheadnoofcopytaken = value; }
        }
        /// <summary>
        /// Reads -1 on a fresh header, while PaymentTermCode and PaymentTermName stay null until
        /// set.
        /// </summary>
        public int PaymentTermId
        {
            get { return this.paymenttermid; }
            set { this.paymenttermid = value; }
        }
        public string PaymentTermCode
        {
            get { return this.paymenttermcode; }
            set { this.paymenttermcode = value; }
        }
        public string PaymentTermName
        {
            get { return this.paymenttermname; }
            set { this.paymenttermname = value; }
        }
        public string PaymentTermRemarks
        {
            get { return this.paymenttermremarks; }
            set { this.paymenttermremarks = value; }
        }
        public string MMHeadPaymentTermsRemarks
        {
            get { return this.mmheadpaymenttermsremarks; }
            set { this.mmheadpaymenttermsremarks = value; }
        }
        /// <summary>
        /// A byte code with the enum twin ModeofPayemntName.
        /// </summary>
        public byte MMHeadModeOfPayment
        {
            get { return this.mmheadmodeofpayment; }
            set { this.mmheadmodeofpayment = value; }
        }
        /// <summary>
        /// Returns the stored enum field. It is not derived from MMHeadModeOfPayment.
        /// </summary>
        public Gb4EnumDTO.ModeOfPayment ModeofPayemntName
        {
            get { return this.modeofpaymentName; }
            set { this.modeofpaymentName = value; }
        }
        public string MMHeadRemarks
        {
            get { return this.mmheadremarks; }
            set { this.mmheadremarks = value; }
        }
        /// <summary>
        /// In-charge id. The name and contact properties do not follow it.
        /// </summary>
        public int InchargeId
        {
            get { return this.inchargeid; }
            set { this.inchargeid = value; }
        }
        public string InchargeCode
        {
            get { return this.inchargecode; }
            set { this.inchargecode = value; }
        }
        public string InchargeName
        {
            get { return this.inchargename; }
            set { this.inchargename = value; }
        }
        public string InchargePrimaryMail
        {
            get { return this.inchargeprimarymail; }
            set { this.inchargeprimarymail = value; }
        }
        public string InchargePrimaryMobile
        {
            get { return this.inchargeprimarymobile; }
            set { this.inchargeprimarymobile = value; }
        }
        public string InchargeFatherName
        {
            get { return this.inchargefathername; }
            set { this.inchargefathername = value; }
        }
        public string InchargeMotherName
        {
            get { return this.inchargemothername; }
            set { this.inchargemothername = value; }
        }
        public string InchargeSpouseName
        {
            get { return this.inchargespousename; }
            set { this.inchargespousename = value; }
        }
        public int InchargeDepartmentId
        {
            get { return this.inchargedepartmentid; }
            set { this.inchargedepartmentid = value; }
        }
        public string InchargeDepartmentCode
        {
            get { return this.inchargedepartmentcode; }
            set { this.inchargedepartmentcode = value; }
        }
        public string InchargeDepartmentName
        {
            get { return this.inchargedepartmentname; }
            set { this.inchargedepartmentname = value; }
        }
        public int InchargeDesignationId
        {
            get { return this.inchargedesignationid; }
            set { this.inchargedesignationid = value; }
        }
        public string InchargeDesignationCode
        {
            get { return this.inchargedesignationcode; }
            set { this.inchargedesignationcode = value; }
        }
        public string InchargeDesignationName
        {
            get { return this.inchargedesignationname; }
            set { this.inchargedesignationname = value; }
        }
        public int InchargeDesignationTypeId
        {
            get { return this.inchargedesignationtypeid; }
            set { this.inchargedesignationtypeid = value; }
        }
        public string MMHeadSpecialInstruction
        {
            get { return this.mmheadspecialinstruction; }
            set { this.mmheadspecialinstruction = value; }
        }
        /// <summary>
        /// A byte flag. IsAccountPosting further down is a different byte.
        /// </summary>
        public byte MMHeadIsAccountPost
        {
            get { return this.mmheadisaccountpost; }
            set { this.mmheadisaccountpost = value; }
        }
        /// <summary>
        /// Enum twin of MMHeadIsAccountPost. It starts at the enum value 0.
        /// </summary>
        public Gb4EnumDTO.IsAccountPost IsAccountPostName
        {
            get { return this.isaccountpostname; }
            set { this.isaccountpostname = value; }
        }
        public int TaxTransactionTypeId
        {
            get { return this.taxtransactiontypeid; }
            set { this.taxtransactiontypeid = value; }
        }
        public string TaxTransactionTypeCode
        {
            get { return this.taxtransactiontypecode; }
            set { this.taxtransactiontypecode = value; }
        }
        public string TaxTransactionTypeName
        {
            get { return this.taxtransactiontypename; }
            set { this.taxtransactiontypename = value; }
        }
        public byte TaxTransactionTypeLocationType
        {
            get { return this.taxtransactiontypelocationtype; }
            set { this.taxtransactiontypelocationtype = value; }
        }
        public int DutyTransactionTypeId
        {
            get { return this.dutytransactiontypeid; }
            set { this.dutytransactiontypeid = value; }
        }
        public string DutyTransactionTypeCode
        {
            get { return this.dutytransactiontypecode; }
            set { this.dutytransactiontypecode = value; }
        }
        public string DutyTransactionTypeName
        {
            get { return this.dutytransactiontypename; }
            set { this.dutytransactiontypename = value; }
        }
        public byte DutyTransactionTypeLocationType
        {
            get { return this.dutytransactiontypelocationtype; }
            set { this.dutytransactiontypelocationtype = value; }
        }
        /// <summary>
        /// An int, while DutyTransactionTypeLocationType is a byte.
        /// </summary>
        public int DutyTransactionTypeTrackingType
        {
            get { return this.dutytransactiontypetrackingtype; }
            set { this.dutytransactiontypetrackingtype = value; }
        }
        public byte MMHeadShipmentType
        {
            get { return this.mmheadshipmenttype; }
            set { this.mmheadshipmenttype = value; }
        }
        /// <summary>
        /// Enum twin of MMHeadShipmentType, stored apart from it.
        /// </summary>
        public Gb4EnumDTO.ShipmentType ShipmentTypeName
        {
            get { return this.shipmenttypename; }
            set { this.shipmenttypename = value; }
        }
        public int TransporterId
        {
            get { return this.transporterid; }
            set { this.transporterid = value; }
        }
        public string TransporterCode
        {
            get { return this.transportercode; }
            set { this.transportercode = value; }
        }
        public string TransporterName
        {
            get { return this.transportername; }
            set { this.transportername = value; }
        }
        public string TransporterShortName
        {
            get { return this.transportershortname; }
            set { this.transportershortname = value; }
        }
        public string TransporterGSTIn
        {
            get { return this.transportergstin; }
            set { this.transportergstin = value; }
        }
        /// <summary>
        /// Transport vehicle id, separate from InsuranceVehicleId.
        /// </summary>
        public int VehicleId
        {
            get { return this.vehicleid; }
            set { this.vehicleid = value; }
        }
        public string VehicleNumber
        {
            get { return this.vehiclenumber; }
            set { this.vehiclenumber = value; }
        }
        /// <summary>
        /// The empty and load weights are stored as given, and MMHeadVehicleNetWeight does not read
        /// them.
        /// </summary>
        public double MMHeadVehicleEmptyWeight
        {
            get { return this.mmheadvehicleemptyweight; }
            set { this.mmheadvehicleemptyweight = value; }
        }
        public double MMHeadVehicleLoadWeight
        {
            get { return this.mmheadvehicleloadweight; }
            set { this.mmheadvehicleloadweight = value; }
        }
        /// <summary>
        /// Stored as given. It is not computed here as load weight minus empty weight.
        /// </summary>
        public double MMHeadVehicleNetWeight
        {
            get { return this.mmheadvehiclenetweight; }
            set { this.mmheadvehiclenetweight = value; }
        }
        public int DriverId
        {
            get { return this.driverid; }
            set { this.driverid = value; }
        }
        public string DriverCode
        {
            get { return this.drivercode; }
            set { this.drivercode = value; }
        }
        public string DriverDriverName
        {
            get { return this.driverdrivername; }
            set { this.driverdrivername = value; }
        }
        public byte MMHeadModeOfDelivery
        {
            get { return this.mmheadmodeofdelivery; }
            set { this.mmheadmodeofdelivery = value; }
        }
        /// <summary>
        /// Enum twin of MMHeadModeOfDelivery.
        /// </summary>
        public Gb4EnumDTO.ModeOfDelivery ModeOfDeliveryName
        {
            get { return this.modeofdeliveryname; }
            set { this.modeofdeliveryname = value; }
        }
        public string MMHeadLRNumber
        {
            get { return this.mmheadlrnumber; }
            set { this.mmheadlrnumber = value; }
        }
        public DateTime MMHeadLRDate
        {
            get { return this.mmheadlrdate; }
            set { this.mmheadlrdate = value; }
        }
        public int MMHeadTripId
        {
            get { return this.mmheadtripid; }
            set { this.mmheadtripid = value; }
        }
        public int MMHeadCounterSessionId
        {
            get { return this.mmheadcountersessionid; }
            set { this.mmheadcountersessionid = value; }
        }
        public string MMHeadDeliveryTerms
        {
            get { return this.mmheaddeliveryterms; }
            set { this.mmheaddeliveryterms = value; }
        }
        public string MMHeadDeliveryInstructions
        {
            get { return this.mmheaddeliveryinstructions; }
            set { this.mmheaddeliveryinstructions = value; }
        }
        public byte MMHeadIsCapitalUse
        {
            get { return this.mmheadiscapitaluse; }
            set { this.mmheadiscapitaluse = value; }
        }
        /// <summary>
        /// Enum twin of MMHeadIsCapitalUse.
        /// </summary>
        public Gb4EnumDTO.IsCapitalUse IsCapitalUseName
        {
            get { return this.iscapitalusename; }
            set { this.iscapitalusename = value; }
        }
        public byte MMHeadNature
        {
            get { return this.mmheadnature; }
            set { this.mmheadnature = value; }
        }
        /// <summary>
        /// Enum twin of MMHeadNature.
        /// </summary>
        public Gb4EnumDTO.DocumentNature NatureName
        {
            get { return this.naturename; }
            set { this.naturename = value; }
        }
        /// <summary>
        /// Country id. ToCountryId and CountryOfFinalId are separate.
        /// </summary>
        public int CountryId
        {
            get { return this.countryid; }
            set { this.countryid = value; }
        }
        public string CountryCode
        {
            get { return this.countrycode; }
            set { this.countrycode = value; }
        }
        public string CountryName
        {
            get { return this.countryname; }
            set { this.countryname = value; }
        }
        public int FromPortId
        {
            get { return this.fromportid; }
            set { this.fromportid = value; }
        }
        public string FromPortName
        {
            get { return this.fromportname; }
            set { this.fromportname = value; }
        }
        public int ToPortId
        {
            get { return this.toportid; }
            set { this.toportid = value; }
        }
        public string ToPortName
        {
            get { return this.toportname; }
            set { this.toportname = value; }
        }
        public int MerchandiserId
        {
            get { return this.merchandiserid; }
            set { this.merchandiserid = value; }
        }
        public string MerchandiserCode
        {
            get { return this.merchandisercode; }
            set { this.merchandisercode = value; }
        }
        public string MerchandiserName
        {
            get { return this.merchandisername; }
            set { this.merchandisername = value; }
        }
        public string MerchandiserPrimaryMail
        {
            get { return this.merchandiserprimarymail; }
            set { this.merchandiserprimarymail = value; }
        }
        public string MerchandiserPrimaryMobile
        {
            get { return this.merchandiserprimarymobile; }
            set { this.merchandiserprimarymobile = value; }
        }
        public int ParameterSetId
        {
            get { return this.parametersetid; }
            set { this.parametersetid = value; }
        }
        public string ParameterSetCode
        {
            get { return this.parametersetcode; }
            set { this.parametersetcode = value; }
        }
        public string ParameterSetName
        {
            get { return this.parametersetname; }
            set { this.parametersetname = value; }
        }
        public string MMHeadSeason
        {
            get { return this.mmheadseason; }
            set { this.mmheadseason = value; }
        }
        public int MMHeadDocumentChargesId
        {
            get { return this.mmheaddocumentchargesid; }
            set { this.mmheaddocumentchargesid = value; }
        }
        /// <summary>
        /// Single voucher id, apart from the MMHeadLinkVoucherDTO list.
        /// </summary>
        public int VoucherId
        {
            get { return this.voucherid; }
            set { this.voucherid = value; }
        }
        public string VoucherVoucherNumber
        {
            get { return this.vouchervouchernumber; }
            set { this.vouchervouchernumber = value; }
        }
        public int LotId
        {
            get { return this.lotid; }
            set { this.lotid = value; }
        }
        public string LotLotNumber
        {
            get { return this.lotlotnumber; }
            set { this.lotlotnumber = value; }
        }
        /// <summary>
        /// Forms received status byte. The type, number, date and value that go with it are set
        /// separately.
        /// </summary>
        public byte MMHeadFormsReceivedStatus
        {
            get { return this.mmheadformsreceivedstatus; }
            set { this.mmheadformsreceivedstatus = value; }
        }
        public string MMHeadFormsReceivedType
        {
            get { return this.mmheadformsreceivedtype; }
            set { this.mmheadformsreceivedtype = value; }
        }
        public string MMHeadFormsReceivedNumber
        {
            get { return this.mmheadformsreceivednumber; }
            set { this.mmheadformsreceivednumber = value; }
        }
        public DateTime MMHeadFormsReceivedDate
        {
            get { return this.mmheadformsreceiveddate; }
            set { this.mmheadformsreceiveddate = value; }
        }
        public double MMHeadFormsReceivedValue
        {
            get { return this.mmheadformsreceivedvalue; }
            set { this.mmheadformsreceivedvalue = value; }
        }
        public byte MMHeadFormsIssuedStatus
        {
            get { return this.mmheadformsissuedstatus; }
            set { this.mmheadformsissuedstatus = value; }
        }
        public string MMHeadFormsIssuedType
        {
            get { return this.mmheadformsissuedtype; }
            set { this.mmheadformsissuedtype = value; }
        }
        public string MMHeadFormsIssuedNumber
        {
            get { return this.mmheadformsissuednumber; }
            set { this.mmheadformsissuednumber = value; }
        }
        public DateTime MMHeadFormsIssuedDate
        {
            get { return this.mmheadformsissueddate; }
            set { this.mmheadformsissueddate = value; }
        }
        public double MMHeadFormsIssuedValue
        {
            get { return this.mmheadformsissuedvalue; }
            set { this.mmheadformsissuedvalue = value; }
        }
        /// <summary>
        /// Created-by id. The created-by name and contact strings keep their values when it
        /// changes.
        /// </summary>
        public int MMHeadCreatedById
        {
            get { return this.mmheadcreatedbyid; }
            set { this.mmheadcreatedbyid = value; }
        }
        public string MMHeadCreatedByCode
        {
            get { return this.mmheadcreatedbycode; }
            set { this.mmheadcreatedbycode = value; }
        }
        public string MMHeadCreatedByName
        {
            get { return this.mmheadcreatedbyname; }
            set { this.mmheadcreatedbyname = value; }
        }
        public string MMHeadCreatedByPrimaryMail
        {
            get { return this.mmheadcreatedbyprimarymail; }
            set { this.mmheadcreatedbyprimarymail = value; }
        }
        public string MMHeadCreatedByPrimaryMobile
        {
            get { return this.mmheadcreatedbyprimarymobile; }
            set { this.mmheadcreatedbyprimarymobile = value; }
        }
        public string MMHeadCreatedByPrimaryPhone
        {
            get { return this.mmheadcreatedbyprimaryphone; }
            set { this.mmheadcreatedbyprimaryphone = value; }
        }
        /// <summary>
        /// Created timestamp. CreateOn is its separate text form.
        /// </summary>
        public DateTime MMHeadCreatedOn
        {
            get { return this.mmheadcreatedon; }
            set { this.mmheadcreatedon = value; }
        }
        public string MMHeadCreatedByRemarks
        {
            get { return this.mmheadcreatedbyremarks; }
            set { this.mmheadcreatedbyremarks = value; }
        }
        /// <summary>
        /// Modified-by id.
        /// </summary>
        public int MMHeadModifiedById
        {
            get { return this.mmheadmodifiedbyid; }
            set { this.mmheadmodifiedbyid = value; }
        }
        public string MMHeadModifiedByCode
        {
            get { return this.mmheadmodifiedbycode; }
            set { this.mmheadmodifiedbycode = value; }
        }
        public string MMHeadModifiedByName
        {
            get { return this.mmheadmodifiedbyname; }
            set { this.mmheadmodifiedbyname = value; }
        }
        public string MMHeadModifiedByPrimaryMail
        {
            get { return this.mmheadmodifiedbyprimarymail; }
            set { this.mmheadmodifiedbyprimarymail = value; }
        }
        public string MMHeadModifiedByPrimaryMobile
        {
            get { return this.mmheadmodifiedbyprimarymobile; }
            set { this.mmheadmodifiedbyprimarymobile = value; }
        }
        public string MMHeadModifiedByPrimaryPhone
        {
            get { return this.mmheadmodifiedbyprimaryphone; }
            set { this.mmheadmodifiedbyprimaryphone = value; }
        }
        /// <summary>
        /// Modified timestamp. ModiOn is its separate text form.
        /// </summary>
        public DateTime MMHeadModifiedOn
        {
            get { return this.mmheadmodifiedon; }
            set { this.mmheadmodifiedon = value; }
        }
        public string MMHeadModifiedByRemarks
        {
            get { return this.mmheadmodifiedbyremarks; }
            set { this.mmheadmodifiedbyremarks = value; }
        }
        /// <summary>
        /// Status byte, separate from MMHeadDocumentStatus.
        /// </summary>
        public byte MMHeadStatus
        {
            get { return this.mmheadstatus; }
            set { this.mmheadstatus = value; }
        }
        /// <summary>
        /// A short, so code that increments it shares the 32767 limit noted on its field.
        /// </summary>
        public short MMHeadVersion
        {
            get { return this.mmheadversion; }
            set { this.mmheadversion = value; }
        }
        /// <summary>
        /// A byte, separate from MMHeadIsAccountPost.
        /// </summary>
        public byte IsAccountPosting
        {
            get { return this.isaccountposting; }
            set { this.isaccountposting = value; }
        }
        public string MMHeadDutyPaidBillNumber
        {
            get { return this.mmheaddutypaidbillnumber; }
            set { this.mmheaddutypaidbillnumber = value; }
        }
        public DateTime MMHeadDutyPaidBillDate
        {
            get { return this.mmheaddutypaidbilldate; }
            set { this.mmheaddutypaidbilldate = value; }
        }
        public int DutyPaidPartyBranchId
        {
            get { return this.dutypaidpartybranchid; }
            set { this.dutypaidpartybranchid = value; }
        }
        public string DutyPaidPartyBranchCode
        {
            get { return this.dutypaidpartybranchcode; }
            set { this.dutypaidpartybranchcode = value; }
        }
        public string DutyPaidPartyBranchName
        {
            get { return this.dutypaidpartybranchname; }
            set { this.dutypaidpartybranchname = value; }
        }
        /// <summary>
        /// An int flag. Any int value is stored.
        /// </summary>
        public int VarianceTrackingRequired
        {
            get { return this.variancetrackingrequired; }
            set { this.variancetrackingrequired = value; }
        }
        public int CBOMRequired
        {
            get { return this.cbomrequired; }
            set { this.cbomrequired = value; }
        }
        public int BOMId
        {
            get { return this.bomid; }
            set { this.bomid = value; }
        }
        /// <summary>
        /// Amendment serial number as a short.
        /// </summary>
        public short MMHeadAmendmentSlNo
        {
            get { return this.mmheadamendmentslno; }
            set { this.mmheadamendmentslno = value; }
        }
        public double MMHeadTotalItemGrossValue
        {
            get { return this.mmheadtotalitemgrossvalue; }
            set { this.mmheadtotalitemgrossvalue = value; }
        }
        public double MMHeadTotalItemGrossValueFC
        {
            get { return this.mmheadtotalitemgrossvaluefc; }
            set { this.mmheadtotalitemgrossvaluefc = value; }
        }
        public int ToCountryId
        {
            get { return this.tocountryid; }
            set { this.tocountryid = value; }
        }
        public string ToCountryCode
        {
            get { return this.tocountrycode; }
            set { this.tocountrycode = value; }
        }
        public string ToCountryName
        {
            get { return this.tocountryname; }
            set { this.tocountryname = value; }
        }
        /// <summary>
        /// FC realisation value. No local value is computed from it.
        /// </summary>
        public double MMHeadDocumentRealisationValueFC
        {
            get { return this.mmheaddocumentrealisationvaluefc; }
            set { this.mmheaddocumentrealisationvaluefc = value; }
        }
        /// <summary>
        /// Terms set id, starting at 0. DocumentTermSetId starts at -1.
        /// </summary>
        public int TermsSetId
        {
            get { return this.termssetid; }
            set { this.termssetid = value; }
        }
        public string TermsSetName
        {
            get { return this.termssetname; }
            set { this.termssetname = value; }
        }
        public byte TermsSetType
        {
            get { return this.termssettype; }
            set { this.termssettype = value; }
        }
        /// <summary>
        /// The sales and purchase applicability flags are independent bytes.
        /// </summary>
        public byte TermsSetIsSalesApplicable
        {
            get { return this.termssetissalesapplicable; }
            set { this.termssetissalesapplicable = value; }
        }
        public byte TermsSetIsPurchaseApplicable
        {
            get { return this.termssetispurchaseapplicable; }
            set { this.termssetispurchaseapplicable = value; }
        }

        /// <summary>
        /// Virtual, so a subclass or proxy may replace this accessor. The field starts null.
        /// </summary>
        public virtual IList<MMDocumentTermsSetDetailDTO> TermsSetDetailArray
        {
            get { return this.termssetdetailarray; }
            set { this.termssetdetailarray = value; }
        }
        public int ReasonId
        {
            get { return this.reasonid; }
            set { this.reasonid = value; }
        }
        public string ReasonCode
        {
            get { return this.reasoncode; }
            set { this.reasoncode = value; }
        }
        public string ReasonName
        {
            get { return this.reasonname; }
            set { this.reasonname = value; }
        }
        public int GateEntryId
        {
            get { return this.gateentryid; }
            set { this.gateentryid = value; }
        }
        public string GateEntryNumber
        {
            get { return this.gateentrynumber; }
            set { this.gateentrynumber = value; }
        }
        public DateTime MMHeadDespatchedOn
        {
            get { return this.mmheaddespatchedon; }
            set { this.mmheaddespatchedon = value; }
        }
        public int ExciseRegisterId
        {
            get { return this.exciseregisterid; }
            set { this.exciseregisterid = value; }
        }
        public string ExciseRegisterName
        {
            get { return this.exciseregistername; }
            set { this.exciseregistername = value; }
        }
        /// <summary>
        /// Stored as given. This class does not advance it.
        /// </summary>
        public int MMHeadExciseRegisterLastNo
        {
            get { return this.mmheadexciseregisterlastno; }
            set { this.mmheadexciseregisterlastno = value; }
        }
        public DateTime LastValidTill
        {
            get { return this.lastvalidtill; }
            set { this.lastvalidtill = value; }
        }
        public byte MMHeadStockPosting
        {
            get { return this.mmheadstockposting; }
            set { this.mmheadstockposting = value; }
        }
        public byte MMHeadFromQualityType
        {
            get { return this.mmheadfromqualitytype; }
            set { this.mmheadfromqualitytype = value; }
        }
        public byte MMHeadToQualityType
        {
            get { return this.mmheadtoqualitytype; }
            set { this.mmheadtoqualitytype = value; }
        }
        public byte MMHeadLRPaymentType
        {
            get { return this.mmheadlrpaymenttype; }
            set { this.mmheadlrpaymenttype = value; }
        }
        public double MMHeadLRAmount
        {
            get { return this.mmheadlramount; }
            set { this.mmheadlramount = value; }
        }
        public string MMHeadLRBilledNumber
        {
            get { return this.mmheadlrbillednumber; }
            set { this.mmheadlrbillednumber = value; }
        }
        /// <summary>
        /// Reads -1 on a fresh header.
        /// </summary>
        public int GenerateAllocationId
        {
            get { return this.generateallocationid; }
            set { this.generateallocationid = value; }
        }
        public string GenerateAllocationName
        {
            get { return this.generateallocationname; }
            set { this.generateallocationname = value; }
        }
        /// <summary>
        /// Effective range. Nothing checks its order.
        /// </summary>
        public DateTime MMHeadEffectiveFrom
        {
            get { return this.mmheadeffectivefrom; }
            set { this.mmheadeffectivefrom = value; }
        }
        public DateTime MMHeadEffectiveTo
        {
            get { return this.mmheadeffectiveto; }
            set { this.mmheadeffectiveto = value; }
        }
        public string MMHeadRevisionNumber
        {
            get { return this.mmheadrevisionnumber; }
            set { this.mmheadrevisionnumber = value; }
        }
        public DateTime MMHeadRevisionDate
        {
            get { return this.mmheadrevisiondate; }
            set { this.mmheadrevisiondate = value; }
        }
        /// <summary>
        /// Revised-from id. Nothing compares it with RevisedTodocumentId or MMHeadId.
        /// </summary>
        public int RevisedFromDocumentId
        {
            get { return this.revisedfromdocumentid; }
            set { this.revisedfromdocumentid = value; }
        }
        /// <summary>
        /// Revised-to id, separate from RevisedFromDocumentId. Nothing ensures that the two differ.
        /// </summary>
        public int RevisedTodocumentId
        {
            get { return this.revisedtodocumentid; }
            set { this.revisedtodocumentid = value; }
        }
        public int PrimaryDocumentId
        {
            get { return this.primarydocumentid; }
            set { this.primarydocumentid = value; }
        }
        public byte MMHeadDocumentStatus
        {
            get { return this.mmheaddocumentstatus; }
            set { this.mmheaddocumentstatus = value; }
        }
        public byte MMHeadDocumentType
        {
            get { return this.mmheaddocumenttype; }
            set { this.mmheaddocumenttype = value; }
        }
        /// <summary>
        /// Standard and separate bill flags. Nothing here keeps them exclusive.
        /// </summary>
        public byte MMHeadIsStandardBill
        {
            get { return this.mmheadisstandardbill; }
            set { this.mmheadisstandardbill = value; }
        }
        public byte MMHeadIsSeparateBill
        {
            get { return this.mmheadisseparatebill; }
            set { this.mmheadisseparatebill = value; }
        }
        /// <summary>
        /// Ship-to party id, separate from PartyId and ShipToAddressId.
        /// </summary>
        public int ShipToPartyId
        {
            get { return this.shiptopartyid; }
            set { this.shiptopartyid = value; }
        }
        public string ShipToPartyCode
        {
            get { return this.shiptopartycode; }
            set { this.shiptopartycode = value; }
        }
        public string ShipToPartyName
        {
            get { return this.shiptopartyname; }
            set { this.shiptopartyname = value; }
        }
        public string ShipToPartyShortName
        {
            get { return this.shiptopartyshortname; }
            set { this.shiptopartyshortname = value; }
        }
        public int ShipToPartyBranchId
        {
            get { return this.shiptopartybranchid; }
            set { this.shiptopartybranchid = value; }
        }
        public string ShipToPartyBranchCode
        {
            get { return this.shiptopartybranchcode; }
            set { this.shiptopartybranchcode = value; }
        }
        public string ShipToPartyBranchName
        {
            get { return this.shiptopartybranchname; }
            set { this.shiptopartybranchname = value; }
        }
        public string ShipToPartyBranchShortName
        {
            get { return this.shiptopartybranchshortname; }
            set { this.shiptopartybranchshortname = value; }
        }
        public int ShipToPartyBranchPartyId
        {
            get { return this.shiptopartybranchpartyid; }
            set { this.shiptopartybranchpartyid = value; }
        }
        public string ShipToPartyBranchPartyCode
        {
            get { return this.shiptopartybranchpartycode; }
            set { this.shiptopartybranchpartycode = value; }
        }
        public string ShipToPartyBranchPartyName
        {
            get { return this.shiptopartybranchpartyname; }
            set { this.shiptopartybranchpartyname = value; }
        }
        public string ShipToPartyBranchPartyShortName
        {
            get { return this.shiptopartybranchpartyshortname; }
            set { this.shiptopartybranchpartyshortname = value; }
        }
        public int ContractTypeId
        {
            get { return this.contracttypeid; }
            set { this.contracttypeid = value; }
        }
        public string ContractTypeCode
        {
            get { return this.contracttypecode; }
            set { this.contracttypecode = value; }
        }
        public string ContractTypeName
        {
            get { return this.contracttypename; }
            set { this.contracttypename = value; }
        }
        /// <summary>
        /// Reads -1 on a fresh header, while TermsSetId reads 0.
        /// </summary>
        public int DocumentTermSetId
        {
            get { return this.documenttermsetid; }
            set { this.documenttermsetid = value; }
        }
        public string DocumentTermSetName
        {
            get { return this.documenttermsetname; }
            set { this.documenttermsetname = value; }
        }
        public byte MMHeadMaterialReceiptStatus
        {
            get { return this.mmheadmaterialreceiptstatus; }
            set { this.mmheadmaterialreceiptstatus = value; }
        }
        /// <summary>
        /// Virtual like TermsSetDetailArray, so an override may change how this value is read or
        /// written.
        /// </summary>
        public virtual string MMHeadPartyMaterialNumber
        {
            get { return this.mmheadpartymaterialnumber; }
            set { this.mmheadpartymaterialnumber = value; }
        }
        /// <summary>
        /// Virtual like MMHeadPartyMaterialNumber. A subclass override takes effect even when the
        /// object is used as this type.
        /// </summary>
        public virtual DateTime MMHeadPartyMaterialDate
        {
            get { return this.mmheadpartymaterialdate; }
            set { this.mmheadpartymaterialdate = value; }
        }
        /// <summary>
        /// Virtual, as are the material and container members.
        /// </summary>
        public virtual string MMHeadPartyAccountedNumber
        {
            get { return this.mmheadpartyaccountednumber; }
            set { this.mmheadpartyaccountednumber = value; }
        }
        public virtual DateTime MMHeadPartyAccountedDate
        {
            get { return this.mmheadpartyaccounteddate; }
            set { this.mmheadpartyaccounteddate = value; }
        }
        /// <summary>
        /// Virtual container number.
        /// </summary>
        public virtual string MMHeadContainerNo
        {
            get { return this.mmheadcontainerno; }
            set { this.mmheadcontainerno = value; }
        }
        public double MMHeadCODAmount
        {
            get { return this.mmheadcodamount; }
            set { this.mmheadcodamount = value; }
        }
        /// <summary>
        /// Insurance id. The policy number and the other insurance properties do not follow it.
        /// </summary>
        public int InsuranceId
        {
            get { return this.insuranceid; }
            set { this.insuranceid = value; }
        }
        public string InsurancePolicyNumber
        {
            get { return this.insurancepolicynumber; }
            set { this.insurancepolicynumber = value; }
        }
        public byte DeliveryTermType
        {
            get { return this.deliverytermtype; }
            set { this.deliverytermtype = value; }
        }
        /// <summary>
        /// Country of final destination id.
        /// </summary>
        public int CountryOfFinalId
        {
            get { return this.countryoffinalid; }
            set { this.countryoffinalid = value; }
        }
        public string CountryOfFinalCode
        {
            get { return this.countryoffinalcode; }
            set { this.countryoffinalcode = value; }
        }
        public string CountryOfFinalName
        {
            get { return this.countryoffinalname; }
            set { this.countryoffinalname = value; }
        }
        public byte FreightType
        {
            get { return this.freighttype; }
            set { this.freighttype = value; }
        }
        public string FreightRemarks
        {
            get { return this.freightremarks; }
            set { this.freightremarks = value; }
        }
        public string FinalDestination
        {
            get { return this.finaldestination; }
            set { this.finaldestination = value; }
        }
        /// <summary>
        /// BL number text.
        /// </summary>
        public string BlNumber
        {
            get { return this.blnumber; }
            set { this.blnumber = value; }
        }
        public DateTime BlDate
        {
            get { return this.bldate; }
            set { this.bldate = value; }
        }
        public string SbNumber
        {
            get { return this.sbnumber; }
            set { this.sbnumber = value; }
        }
        public DateTime SbDate
        {
            get { return this.sbdate; }
            set { this.sbdate = value; }
        }
        /// <summary>
        /// ARE type byte.
        /// </summary>
        public byte AREType
        {
            get { return this.aretype; }
            set { this.aretype = value; }
        }
        public string ARENumber
        {
            get { return this.arenumber; }
            set { this.arenumber = value; }
        }
        public DateTime AREDate
        {
            get { return this.aredate; }
            set { this.aredate = value; }
        }
        public string VesselNo
        {
            get { return this.vesselno; }
            set { this.vesselno = value; }
        }
        public string PreCarriage
        {
            get { return this.precarriage; }
            set { this.precarriage = value; }
        }
        /// <summary>
        /// Backs cexcisesealno.
        /// </summary>
        public string CExciseseAlNo
        {
            get { return this.cexcisesealno; }
            set { this.cexcisesealno = value; }
        }
        public string BottleSealNo
        {
            get { return this.bottlesealno; }
            set { this.bottlesealno = value; }
        }
        public string CartonDescription
        {
            get { return this.cartondescription; }
            set { this.cartondescription = value; }
        }
        public string PackDescription
        {
            get { return this.packdescription; }
            set { this.packdescription = value; }
        }
        public string CartonMarks
        {
            get { return this.cartonmarks; }
            set { this.cartonmarks = value; }
        }
        public string ReceiptPlace
        {
            get { return this.receiptplace; }
            set { this.receiptplace = value; }
        }
        /// <summary>
        /// InsuranceInsuranceType is a separate byte.
        /// </summary>
        public byte InsuranceType
        {
            get { return this.insurancetype; }
            set { this.insurancetype = value; }
        }
        /// <summary>
        /// Reads -1 on a fresh header, while PartyBankId and LCPartyBankId read 0.
        /// </summary>
        public int OurBankId
        {
            get { return this.ourbankid; }
            set { this.ourbankid = value; }
        }
        public string OurBankCode
        {
            get { return this.ourbankcode; }
            set { this.ourbankcode = value; }
        }
        public string OurBankName
        {
            get { return this.ourbankname; }
            set { this.ourbankname = value; }
        }
        public string OurBankRemarks
        {
            get { return this.ourbankremarks; }
            set { this.ourbankremarks = value; }
        }
        public int PartyBankId
        {
            get { return this.partybankid; }
            set { this.partybankid = value; }
        }
        public string PartyBankCode
        {
            get { return this.partybankcode; }
            set { this.partybankcode = value; }
        }
        public string PartyBankName
        {
            get { return this.partybankname; }
            set { this.partybankname = value; }
        }
        /// <summary>
        /// LC id. The LC strings and amounts do not follow it.
        /// </summary>
        public int LCId
        {
            get { return this.lcid; }
            set { this.lcid = value; }
        }
        public string LCEntryNumber
        {
            get { return this.lcentrynumber; }
            set { this.lcentrynumber = value; }
        }
        public DateTime LCEntryDate
        {
            get { return this.lcentrydate; }
            set { this.lcentrydate = value; }
        }
        public string LCReferenceNumber
        {
            get { return this.lcreferencenumber; }
            set { this.lcreferencenumber = value; }
        }
        public DateTime LCReferenceDate
        {
            get { return this.lcreferencedate; }
            set { this.lcreferencedate = value; }
        }
        public int LCPartyId
        {
            get { return this.lcpartyid; }
            set { this.lcpartyid = value; }
        }
        public string LCPartyCode
        {
            get { return this.lcpartycode; }
            set { this.lcpartycode = value; }
        }
        public string LCPartyName
        {
            get { return this.lcpartyname; }
            set { this.lcpartyname = value; }
        }
        public string LCPartyShortName
        {
            get { return this.lcpartyshortname; }
            set { this.lcpartyshortname = value; }
        }
        public int LCPartyBranchId
        {
            get { return this.lcpartybranchid; }
            set { this.lcpartybranchid = value; }
        }
        public string LCPartyBranchCode
        {
            get { return this.lcpartybranchcode; }
            set { this.lcpartybranchcode = value; }
        }
        public string LCPartyBranchName
        {
            get { return this.lcpartybranchname; }
            set { this.lcpartybranchname = value; }
        }
        public string LCPartyBranchShortName
        {
            get { return this.lcpartybranchshortname; }
            set { this.lcpartybranchshortname = value; }
        }
        public int LCPartyBranchAddressId
        {
            get { return this.lcpartybranchaddressid; }
            set { this.lcpartybranchaddressid = value; }
        }
        public string LCPartyBranchAddressLine1
        {
            get { return this.lcpartybranchaddressline1; }
            set { this.lcpartybranchaddressline1 = value; }
        }
        public string LCPartyBranchAddressLine2
        {
            get { return this.lcpartybranchaddressline2; }
            set { this.lcpartybranchaddressline2 = value; }
        }
        public string LCPartyBranchAddressLine3
        {
            get { return this.lcpartybranchaddressline3; }
            set { this.lcpartybranchaddressline3 = value; }
        }
        public string LCPartyBranchAddressLine4
        {
            get { return this.lcpartybranchaddressline4; }
            set { this.lcpartybranchaddressline4 = value; }
        }
        public string LCPartyBranchAddressLine5
        {
            get { return this.lcpartybranchaddressline5; }
            set { this.lcpartybranchaddressline5 = value; }
        }
        public byte LCPartyBranchAddressAddressNature
        {
            get { return this.lcpartybranchaddressaddressnature; }
            set { this.lcpartybranchaddressaddressnature = value; }
        }
        public byte LCPartyBranchAddressAddressType
        {
            get { return this.lcpartybranchaddressaddresstype; }
            set { this.lcpartybranchaddressaddresstype = value; }
        }
        public string LCPartyBranchAddressExciseCircle
        {
            get { return this.lcpartybranchaddressexcisecircle; }
            set { this.lcpartybranchaddressexcisecircle = value; }
        }
        public string LCPartyBranchAddressExciseCodeNumber
        {
            get { return this.lcpartybranchaddressexcisecodeNumber; }
            set { this.lcpartybranchaddressexcisecodeNumber = value; }
        }
        public string LCPartyBranchAddressExciseCollectrate
        {
            get { return this.lcpartybranchaddressexcisecollectrate; }
            set { this.lcpartybranchaddressexcisecollectrate = value; }
        }
        public string LCPartyBranchAddressExciseDivision
        {
            get { return this.lcpartybranchaddressexcisedivision; }
            set { this.lcpartybranchaddressexcisedivision = value; }
        }
        public string LCPartyBranchAddressExciseNotification
        {
            get { return this.lcpartybranchaddressexcisenotification; }
            set { this.lcpartybranchaddressexcisenotification = value; }
        }
        public string LCPartyBranchAddressExciseRange
        {
            get { return this.lcpartybranchaddressexciserange; }
            set { this.lcpartybranchaddressexciserange = value; }
        }
        public string LCPartyBranchAddressExciseRegisterNumber
        {
            get { return this.lcpartybranchaddressexciseregisternumber; }
            set { this.lcpartybranchaddressexciseregisternumber = value; }
        }
        public string LCPartyBranchAddressFax
        {
            get { return this.lcpartybranchaddressfax; }
            set { this.lcpartybranchaddressfax = value; }
        }
        public string LCPartyBranchAddressGeoCode
        {
            get { return this.lcpartybranchaddressgeocode; }
            set { this.lcpartybranchaddressgeocode = value; }
        }
        public string LCPartyBranchAddressMail
        {
            get { return this.lcpartybranchaddressmail; }
            set { this.lcpartybranchaddressmail = value; }
        }
        public string LCPartyBranchAddressMobile
        {
            get { return this.lcpartybranchaddressmobile; }
            set { this.lcpartybranchaddressmobile = value; }
        }
        public int LCPartyBranchAddressObjectTypeId
        {
            get { return this.lcpartybranchaddressobjecttypeid; }
            set { this.lcpartybranchaddressobjecttypeid = value; }
        }
        public string LCPartyBranchAddressPAN
        {
            get { return this.lcpartybranchaddresspan; }
            set { this.lcpartybranchaddresspan = value; }
        }
        public string LCPartyBranchAddressPhone
        {
            get { return this.lcpartybranchaddressphone; }
            set { this.lcpartybranchaddressphone = value; }
        }
        public string LCPartyBranchAddressServiceTaxNumber
        {
            get { return this.lcpartybranchaddressservicetaxnumber; }
            set { this.lcpartybranchaddressservicetaxnumber = value; }
        }
        public string LCPartyBranchAddressTAN
        {
            get { return this.lcpartybranchaddresstan; }
            set { this.lcpartybranchaddresstan = value; }
        }
        public string LCPartyBranchAddressVATCSTNumber
        {
            get { return this.lcpartybranchaddressvatcstnumber; }
            set { this.lcpartybranchaddressvatcstnumber = value; }
        }
        public string LCPartyBranchAddressVATTINNumber
        {
            get { return this.lcpartybranchaddressvattinnumber; }
            set { this.lcpartybranchaddressvattinnumber = value; }
        }
        public string LCPartyBranchAddressWeb
        {
            get { return this.lcpartybranchaddressweb; }
            set { this.lcpartybranchaddressweb = value; }
        }
        public int LCPartyBranchAddressObjectId
        {
            get { return this.lcpartybranchaddressobjectid; }
            set { this.lcpartybranchaddressobjectid = value; }
        }
        public string LCPartyBranchAddressZipCode
        {
            get { return this.lcpartybranchaddresszipcode; }
            set { this.lcpartybranchaddresszipcode = value; }
        }
        public string LCPartyBranchAddressCityName
        {
            get { return this.lcpartybranchaddresscityname; }
            set { this.lcpartybranchaddresscityname = value; }
        }
        public int LCPartyBranchAddressCityId
        {
            get { return this.lcpartybranchaddresscityid; }
            set { this.lcpartybranchaddresscityid = value; }
        }
        public string LCPartyBranchAddressCityCode
        {
            get { return this.lcpartybranchaddresscitycode; }
            set { this.lcpartybranchaddresscitycode = value; }
        }
        public string LCPartyBranchAddressCountryName
        {
            get { return this.lcpartybranchaddresscountryname; }
            set { this.lcpartybranchaddresscountryname = value; }
        }
        public string LCPartyBranchAddressCountryCode
        {
            get { return this.lcpartybranchaddresscountrycode; }
            set { this.lcpartybranchaddresscountrycode = value; }
        }
        public int LCPartyBranchAddressCountryId
        {
            get { return this.lcpartybranchaddresscountryid; }
            set { this.lcpartybranchaddresscountryid = value; }
        }
        public int LCPartyBranchAddressStandardRegionId
        {
            get { return this.lcpartybranchaddressstandardregionid; }
            set { this.lcpartybranchaddressstandardregionid = value; }
        }
        public string LCPartyBranchAddressStandardRegionName
        {
            get { return this.lcpartybranchaddressstandardregionname; }
            set { this.lcpartybranchaddressstandardregionname = value; }
        }
        public string LCPartyBranchAddressStandardRegionCode
        {
            get { return this.lcpartybranchaddressstandardregioncode; }
            set { this.lcpartybranchaddressstandardregioncode = value; }
        }
        public string LCPartyBranchAddressGSTIN
        {
            get { return this.lcpartybranchaddressgstin; }
            set { this.lcpartybranchaddressgstin = value; }
        }
        public int LCPartyBranchAddressStateId
        {
            get { return this.lcpartybranchaddressstateid; }
            set { this.lcpartybranchaddressstateid = value; }
        }
        public string LCPartyBranchAddressStateCode
        {
            get { return this.lcpartybranchaddressstatecode; }
            set { this.lcpartybranchaddressstatecode = value; }
        }
        public string LCPartyBranchAddressStateName
        {
            get { return this.lcpartybranchaddressstatename; }
            set { this.lcpartybranchaddressstatename = value; }
        }
        public string LCPartyBranchAddressStateGSTStateCode
        {
            get { return this.lcpartybranchaddressstategststatecode; }
            set { this.lcpartybranchaddressstategststatecode = value; }
        }
        public string LCPartyBranchAddressStateTINStart
        {
            get { return this.lcpartybranchaddressstatetinstart; }
            set { this.lcpartybranchaddressstatetinstart = value; }
        }
        public int LCPartyBranchAddressStateCountryId
        {
            get { return this.lcpartybranchaddressstatecountryid; }
            set { this.lcpartybranchaddressstatecountryid = value; }
        }
        public string LCPartyBranchAddressStateCountryCode
        {
            get { return this.lcpartybranchaddressstatecountrycode; }
            set { this.lcpartybranchaddressstatecountrycode = value; }
        }
        public string LCPartyBranchAddressStateCountryName
        {
            get { return this.lcpartybranchaddressstatecountryname; }
            set { this.lcpartybranchaddressstatecountryname = value; }
        }
        public string LCNo
        {
            get { return this.lcno; }
            set { this.lcno = value; }
        }
        public DateTime LCDate
        {
            get { return this.lcdate; }
            set { this.lcdate = value; }
        }
        public string LCDescription
        {
            get { return this.lcdescription; }
            set { this.lcdescription = value; }
        }
        public int LCCurrencyId
        {
            get { return this.lccurrencyid; }
            set { this.lccurrencyid = value; }
        }
        public string LCCurrencyCode
        {
            get { return this.lccurrencycode; }
            set { this.lccurrencycode = value; }
        }
        public string LCCurrencySymbol
        {
            get { return this.lccurrencysymbol; }
            set { this.lccurrencysymbol = value; }
        }
        public string LCCurrencyName
        {
            get { return this.lccurrencyname; }
            set { this.lccurrencyname = value; }
        }
        /// <summary>
        /// Decimal LC amount, 0m on a fresh header.
        /// </summary>
        public decimal LCAmount
        {
            get { return this.lcamount; }
            set { this.lcamount = value; }
        }
        public byte LCType
        {
            get { return this.lctype; }
            set { this.lctype = value; }
        }
        public DateTime LCExpiryDate
        {
            get { return this.lcexpirydate; }
            set { this.lcexpirydate = value; }
        }
        public byte LCIsPartialShipment
        {
            get { return this.lcispartialshipment; }
            set { this.lcispartialshipment = value; }
        }
        
        public string LCMarkAndNos
        {
            get { return this.lcmarkandnos; }
            set { this.lcmarkandnos = value; }
        }
        /// <summary>
        /// Byte freight flag, separate from the LCFrieghtTerms text.
        /// </summary>
        public byte LCFright
        {
            get { return this.lcfright; }
            set { this.lcfright = value; }
        }
        public string LCFrieghtTerms
        {
            get { return this.lcfrieghtterms; }
            set { this.lcfrieghtterms = value; }
        }
        public int LCOurBankAccountId
        {
            get { return this.lcourbankaccountid; }
            set { this.lcourbankaccountid = value; }
        }
        public string LCOurBankAccountCode
        {
            get { return this.lcourbankaccountcode; }
            set { this.lcourbankaccountcode = value; }
        }
        public string LCOurBankAccountName
        {
            get { return this.lcourbankaccountname; }
            set { this.lcourbankaccountname = value; }
        }
        public int LCPartyBankId
        {
            get { return this.lcpartybankid; }
            set { this.lcpartybankid = value; }
        }
        public string LCPartyBankCode
        {
            get { return this.lcpartybankcode; }
            set { this.lcpartybankcode = value; }
        }
        public string LCPartyBankName
        {
            get { return this.lcpartybankname; }
            set { this.lcpartybankname = value; }
        }
        public byte LCPayType
        {
            get { return this.lcpaytype; }
            set { this.lcpaytype = value; }
        }
        /// <summary>
        /// A decimal day count.
        /// </summary>
        public decimal LCNoOfDays
        {
            get { return this.lcnoofdays; }
            set { this.lcnoofdays = value; }
        }
        public string LCOrigin
        {
            get { return this.lcorigin; }
            set { this.lcorigin = value; }
        }
        public string LCDestination
        {
            get { return this.lcdestination; }
            set { this.lcdestination = value; }
        }
        public string LCPrecarriage
        {
            get { return this.lcprecarriage; }
            set { this.lcprecarriage = value; }
        }
        public string LCReceiptPlace
        {
            get { return this.lcreceiptplace; }
            set { this.lcreceiptplace = value; }
        }
        public string LCVesselNo
        {
            get { return this.lcvesselno; }
            set { this.lcvesselno = value; }
        }
        public string LCLoadPort
        {
            get { return this.lcloadport; }
            set { this.lcloadport = value; }
        }
        public string LCDischargePort
        {
            get { return this.lcdischargeport; }
            set { this.lcdischargeport = value; }
        }
        public string LCFinalDestination
        {
            get { return this.lcfinaldestination; }
            set { this.lcfinaldestination = value; }
        }
        public string LCPaymentRemarks
        {
            get { return this.lcpaymentremarks; }
            set { this.lcpaymentremarks = value; }
        }
        public string LCDeliveryRemarks
        {
            get { return this.lcdeliveryremarks; }
            set { this.lcdeliveryremarks = value; }
        }
        /// <summary>
        /// A decimal rate stored apart from LCEnteredConversionRate. Neither is computed from the
        /// other.
        /// </summary>
        public decimal LCConVersionRate
        {
            get { return this.lcconversionrate; }
            set { this.lcconversionrate = value; }
        }
        public decimal LCEnteredConversionRate
        {
            get { return this.lcenteredconversionrate; }
            set { this.lcenteredconversionrate = value; }
        }
        public decimal LCOpenUtilised
        {
            get { return this.lcopenutilised; }
            set { this.lcopenutilised = value; }
        }
        public decimal LCUtilised
        {
            get { return this.lcutilised; }
            set { this.lcutilised = value; }
        }
        public decimal LCFluctuation
        {
            get { return this.lcfluctuation; }
            set { this.lcfluctuation = value; }
        }
        public byte LCNature
        {
            get { return this.lcnature; }
            set { this.lcnature = value; }
        }
        public byte LCTranshipment
        {
            get { return this.lctranshipment; }
            set { this.lctranshipment = value; }
        }
        /// <summary>
        /// Separate from LCType.
        /// </summary>
        public byte LCTransActionLCType
        {
            get { return this.lctransactionlctype; }
            set { this.lctransactionlctype = value; }
        }
        public int LicenseId
        {
            get { return this.licenseid; }
            set { this.licenseid = value; }
        }
        /// <summary>
        /// Maximum pack quantity as a double.
        /// </summary>
        public double MaxPackQuantity
        {
            get { return this.maxpackquantity; }
            set { this.maxpackquantity = value; }
        }
        public string ItemPartyReferenceNumber
        {
            get { return this.itempartyreferencenumber; }
            set { this.itempartyreferencenumber = value; }
        }
        public DateTime ItemPartyReferenceDate
        {
            get { return this.itempartyreferencedate; }
            set { this.itempartyreferencedate = value; }
        }
        /// <summary>
        /// Ship-to address name, separate from the address lines.
        /// </summary>
        public string ShipToAddressName
        {
            get { return this.shiptoaddressname; }
            set { this.shiptoaddressname = value; }
        }
        public string BillToAddressName
        {
            get { return this.billtoaddressname; }
            set { this.billtoaddressname = value; }
        }
        public string ShipToAddressCode
        {
            get { return this.shiptoaddresscode; }
            set { this.shiptoaddresscode = value; }
        }
        public string BillToAddressCode
        {
            get { return this.billtoaddresscode; }
            set { this.billtoaddresscode = value; }
        }
        public double DutyAmount
        {
            get { return this.dutyamount; }
            set { this.dutyamount = value; }
        }
        public double ServiceTaxAmount
        {
            get { return this.servicetaxamount; }
            set { this.servicetaxamount = value; }
        }
        public string EBNumber
        {
            get { return this.ebnumber; }
            set { this.ebnumber = value; }
        }
        public double BillValue
        {
            get { return this.billvalue; }
            set { this.billvalue = value; }
        }
        /// <summary>
        /// A date in text form. Nothing parses it.
        /// </summary>
        public string DocDate
        {
            get { return this.docdate; }
            set { this.docdate = value; }
        }
        public string RefDate
        {
            get { return this.refdate; }
            set { this.refdate = value; }
        }
        public string PtRefDate
        {
            get { return this.ptrefdate; }
            set { this.ptrefdate = value; }
        }
        /// <summary>
        /// Backs creaton.
        /// </summary>
        public string CreateOn
        {
            get { return this.creaton; }
            set { this.creaton = value; }
        }
        /// <summary>
        /// Backs modion.
        /// </summary>
        public string ModiOn
        {
            get { return this.modion; }
            set { this.modion = value; }
        }
        public string DespatchOn
        {
            get { return this.despatchon; }
            set { this.despatchon = value; }
        }
        /// <summary>
        /// Debit, stored as given.
        /// </summary>
        public double AcPostDebit
        {
            get { return this.acpostdebit; }
            set { this.acpostdebit = value; }
        }
        public double AcPostCredit
        {
            get { return this.acpostcredit; }
            set { this.acpostcredit = value; }
        }
        public double AcPostOpening
        {
            get { return this.acpostopening; }
            set { this.acpostopening = value; }
        }
        /// <summary>
        /// Closing, stored as given. It is not computed from the opening, debit and credit.
        /// </summary>
        public double AcPostClosing
        {
            get { return this.acpostclosing; }
            set { this.acpostclosing = value; }
        }

        /// <summary>
        /// Backs the field voucher and returns the list itself, not a copy. It is null on a fresh
        /// header.
        /// </summary>
        public List<MMHeadLinkVoucherDTO> MMHeadLinkVoucherDTO
        {
            get { return this.voucher; }
            set { this.voucher = value; }
        }
        /// <summary>
        /// Returns the stored list itself, so items a caller adds to it show up in this header.
        /// </summary>
        public List<BankDetailsDTO> BankDetailsDTO
        {
            get { return this.bankdetailsdto; }
            set { this.bankdetailsdto = value; }
        }

        /// <summary>
        /// Returns the stored list, null until assigned. The setter keeps the caller's reference,
        /// so later changes to that list show here too.
        /// </summary>
        public List<MMDocumentChargesDTO> MMChargesArray
        {
            get { return mmcharges; }
            set { mmcharges = value; }
        }


        /// <summary>
        /// Detail list, null on a fresh header. A caller must assign a list before adding rows.
        /// </summary>
        public List<MMDocumentDetailDTO> MMDetailArray
        {
            get { return mmdetail; }
            set { mmdetail = value; }
        }

        /// <summary>
        /// Backs hsnsummary.
        /// </summary>
        public List<SOLVOFENSummaryDTO> SOLVOFENSummaryDTO
        {
            get { return hsnsummary; }
            set { hsnsummary = value; }
        }

        /// <summary>
        /// Backs taxsummary.
        /// </summary>
        public List<TAXSummaryDTO> TAXSummaryDTO
        {
            get { return taxsummary; }
            set { taxsummary = value; }
        }

        /// <summary>
        /// Backs voucherinstrument.
        /// </summary>
        public List<MMDocumentVoucherInstrumentDTO> MMDocumentVoucherInstrumentDTO
        {
            get { return this.voucherinstrument; }
            set { this.voucherinstrument = value; }
        }

        public string OULevelDefaultBankAccountNumber
        {
            get { return this.ouleveldefaultbankaccountnumber; }
            set { this.ouleveldefaultbankaccountnumber = value; }
        }
        public string OULevelDefaultBankAccountType
        {
            get { return this.ouleveldefaultbankaccounttype; }
            set { this.ouleveldefaultbankaccounttype = value; }
        }
        public string OULevelDefaultBankAccountIFSCCode
        {
            get { return this.ouleveldefaultbankaccountifsccode; }
            set { this.ouleveldefaultbankaccountifsccode = value; }
        }
        /// <summary>
        /// An int bank type, beside the string account type.
        /// </summary>
        public int OULevelDefaultBankAccountBankType
        {
            get { return this.ouleveldefaultbankaccountbanktype; }
            set { this.ouleveldefaultbankaccountbanktype = value; }
        }
        public string OULevelDefaultBank
        {
            get { return this.ouleveldefaultbank; }
            set { this.ouleveldefaultbank = value; }
        }
        public string OULevelDefaultBankName
        {
            get { return this.ouleveldefaultbankname; }
            set { this.ouleveldefaultbankname = value; }
        }
        public string OULevelDefaultBankBranch
        {
            get { return this.ouleveldefaultbankbranch; }
            set { this.ouleveldefaultbankbranch = value; }
        }
        public string OULevelDefaultBankBranchName
        {
            get { return this.ouleveldefaultbankbranchname; }
            set { this.ouleveldefaultbankbranchname = value; }
        }
        public string OULevelDefaultBankSwiftCode
        {
            get { return this.ouleveldefaultbankswiftcode; }
            set { this.ouleveldefaultbankswiftcode = value; }
        }
        /// <summary>
        /// A byte, separate from InsuranceType.
        /// </summary>
        public byte InsuranceInsuranceType
        {
            get { return this.insuranceinsurancetype; }
            set { this.insuranceinsurancetype = value; }
        }
        /// <summary>
        /// Insurance vehicle id, apart from VehicleId.
        /// </summary>
        public int InsuranceVehicleId
        {
            get { return this.insurancevehicleid; }
            set { this.insurancevehicleid = value; }
        }
        public string InsuranceVehicleNumber
        {
            get { return this.insurancevehiclenumber; }
            set { this.insurancevehiclenumber = value; }
        }
        public int InsurancePartyId
        {
            get { return this.insurancepartyid; }
            set { this.insurancepartyid = value; }
        }
        public string InsurancePartyCode
        {
            get { return this.insurancepartycode; }
            set { this.insurancepartycode = value; }
        }
        public string InsurancePartyName
        {
            get { return this.insurancepartyname; }
            set { this.insurancepartyname = value; }
        }
        /// <summary>
        /// No check ensures the start comes before InsuranceEndDate.
        /// </summary>
        public DateTime InsuranceStartDate
        {
            get { return this.insurancestartdate; }
            set { this.insurancestartdate = value; }
        }
        public DateTime InsuranceEndDate
        {
            get { return this.insuranceenddate; }
            set { this.insuranceenddate = value; }
        }
        /// <summary>
        /// Decimal coverage amount.
        /// </summary>
        public decimal InsuranceCoverageAmount
        {
            get { return this.insurancecoverageamount; }
            set { this.insurancecoverageamount = value; }
        }
        public decimal InsurancePremiumAmount
        {
            get { return this.insurancepremiumamount; }
            set { this.insurancepremiumamount = value; }
        }
        public byte InsurancePeriodType
        {
            get { return this.insuranceperiodtype; }
            set { this.insuranceperiodtype = value; }
        }
        public DateTime InsuranceLastPaidOn
        {
            get { return this.insurancelastpaidon; }
            set { this.insurancelastpaidon = value; }
        }
        public DateTime InsuranceLastPaidTill
        {
            get { return this.insurancelastpaidtill; }
            set { this.insurancelastpaidtill = value; }
        }
        public DateTime InsurancePremiumDueOn
        {
            get { return this.insurancepremiumdueon; }
            set { this.insurancepremiumdueon = value; }
        }
        public byte InsuranceStatus
        {
            get { return this.insurancestatus; }
            set { this.insurancestatus = value; }
        }
        public string InsuranceRemarks
        {
            get { return this.insuranceremarks; }
            set { this.insuranceremarks = value; }
        }
        /// <summary>
        /// Bill summary rows, null until assigned.
        /// </summary>
        public List<MMHeadBillSummaryDTO> MMheadBillSummaryDTOs
        {
            get { return this.mmheadbillsummarydtos; }
            set { this.mmheadbillsummarydtos = value; }
        }
        public int ExemptionId
        {
            get { return this.exemptionid; }
            set { this.exemptionid = value; }
        }
        /// <summary>
        /// Exposes the field exemptionuumber under the name ExemptionNumber.
        /// </summary>
        public string ExemptionNumber
        {
            get { return this.exemptionuumber; }
            set { this.exemptionuumber = value; }
        }
        public DateTime ExemptionDate
        {
            get { return this.exemptiondate; }
            set { this.exemptiondate = value; }
        }
        public string ExemptionReferenceNumber
        {
            get { return this.exemptionreferencenumber; }
            set { this.exemptionreferencenumber = value; }
        }
        public DateTime ExemptionReferenceDate
        {
            get { return this.exemptionreferencedate; }
            set { this.exemptionreferencedate = value; }
        }
        public string ExemptionPartyReferenceNumber
        {
            get { return this.exemptionpartyreferencenumber; }
            set { this.exemptionpartyreferencenumber = value; }
        }
        /// <summary>
        /// Backs exemptionpartyreferncedate, which starts at DateTime.MinValue.
        /// </summary>
        public DateTime ExemptionPartyRefernceDate
        {
            get { return this.exemptionpartyreferncedate; }
            set { this.exemptionpartyreferncedate = value; }
        }
        public int ExemptionPartyId
        {
            get { return this.exemptionpartyid; }
            set { this.exemptionpartyid = value; }
        }
        public string ExemptionPartyCode
        {
            get { return this.exemptionpartycode; }
            set { this.exemptionpartycode = value; }
        }
        public string ExemptionPartyName
        {
            get { return this.exemptionpartyname; }
            set { this.exemptionpartyname = value; }
        }
        public int ExemptionPartyBranchId
        {
            get { return this.exemptionpartybranchid; }
            set { this.exemptionpartybranchid = value; }
        }
        public string ExemptionPartyBranchCode
        {
            get { return this.exemptionpartybranchcode; }
            set { this.exemptionpartybranchcode = value; }
        }
        public string ExemptionPartyBranchName
        {
            get { return this.exemptionpartybranchname; }
            set { this.exemptionpartybranchname = value; }
        }
        public int ExemptionTypeId
        {
            get { return this.exemptiontypeid; }
            set { this.exemptiontypeid = value; }
        }
        public string ExemptionTypeCode
        {
            get { return this.exemptiontypecode; }
            set { this.exemptiontypecode = value; }
        }
        public string ExemptionTypeName
        {
            get { return this.exemptiontypename; }
            set { this.exemptiontypename = value; }
        }
        /// <summary>
        /// Validity range, not checked for order.
        /// </summary>
        public DateTime ExemptionValidFrom
        {
            get { return this.exemptionvalidfrom; }
            set { this.exemptionvalidfrom = value; }
        }
        public DateTime ExemptionValidTo
        {
            get { return this.exemptionvalidto; }
            set { this.exemptionvalidto = value; }
        }
        /// <summary>
        /// Exemption amount as decimal.
        /// </summary>
        public decimal ExemptionAmount
        {
            get { return this.exemptionamount; }
            set { this.exemptionamount = value; }
        }
        public decimal ExemptionOpeningValue
        {
            get { return this.exemptionopeningvalue; }
            set { this.exemptionopeningvalue = value; }
        }
        public decimal ExemptionOpeningBalance
        {
            get { return this.exemptionopeningbalance; }
            set { this.exemptionopeningbalance = value; }
        }
        public decimal ExemptionAvailed
        {
            get { return this.exemptionavailed; }
            set { this.exemptionavailed = value; }
        }
        /// <summary>
        /// Stored as given. It is not computed here from the opening balance and the amount
        /// availed.
        /// </summary>
        public decimal ExemptionBalance
        {
            get { return this.exemptionbalance; }
            set { this.exemptionbalance = value; }
        }
        public string ExemptionRemarks
        {
            get { return this.exemptionremarks; }
            set { this.exemptionremarks = value; }
        }
        /// <summary>
        /// Backs headlotbasedproductionparameter. Null until assigned.
        /// </summary>
        public List<MMDocumentLotInProductionParameterDTO> DocumentHeadLotBasedProductionParameterArray
        {
            get { return this.headlotbasedproductionparameter; }
            set { this.headlotbasedproductionparameter = value; }
        }
        public List<ProductionPackingParameterDTO> HeadProductionPackingParameterArray
        {
            get { return this.headproductionpackingparameter; }
            set { this.headproductionpackingparameter = value; }
        }
        public List<MMDocumentPartyBranchAddonDTO> HeadDocumentPartyBranchAddonArray
        {
            get { return this.headdocumentpartybranchaddon; }
            set { this.headdocumentpartybranchaddon = value ; }
        }
        
        public List<DocPackDetailDTO> HeadDocPackDetailDTO
        {
            get { return this.headdocpackdetaildto; }
            set { this.headdocpackdetaildto = value; }
        }
        /// <summary>
        /// IRN text.
        /// </summary>
        public string IRN
        {
            get { return irn; }
            set { irn = value; }
        }
        /// <summary>
        /// Signed QR code as text. Nothing here decodes it.
        /// </summary>
        public string SignedQRCode
        {
            get { return signedqrcode; }
            set { signedqrcode = value; }
        }
        /// <summary>
        /// Acknowledgement number text, paired with AckKnowledgementDate.
        /// </summary>
        public string AckKnowledgementNumber
        {
            get { return ackknowledgementnumber; }
            set { ackknowledgementnumber = value; }
        }
        public DateTime AckKnowledgementDate
        {
            get { return ackknowledgementdate; }
            set { ackknowledgementdate = value; }
        }
        public int CodeDefineId
        {
            get { return codedefineid; }
            set { codedefineid = value; }
        }
        public string CodeCategoryCode
        {
            get { return codecategorycode; }
            set { codecategorycode = value; }
        }
        public string CodeCategoryName
        {
            get { return codecategoryname; }
            set { codecategoryname = value; }
        }
        public string PartyBranchMSMENo
        {
            get { return partybranchmsmeno; }
            set { partybranchmsmeno = value; }
        }
        /// <summary>
        /// Contact id, separate from PartyContactId.
        /// </summary>
        public int ContactId
        {
            get { return this.contactid; }
            set { this.contactid = value; }
        }
        public string ContactName
        {
            get { return this.contactname; }
            set { this.contactname = value; }
        }
        public string ContactMailId
        {
            get { return this.contactmailid; }
            set { this.contactmailid = value; }
        }
        public byte ContactNature
        {
            get { return this.contactnature; }
            set { this.contactnature = value; }
        }
        public DateTime ContactDOB
        {
            get { return this.contactdob; }
            set { this.contactdob = value; }
        }
        public string ContactFirstName
        {
            get { return this.contactfirstname; }
            set { this.contactfirstname = value; }
        }
        public string ContactLastName
        {
            get { return this.contactlastname; }
            set { this.contactlastname = value; }
        }
        public string ContactMiddleName
        {
            get { return this.contactmiddlename; }
            set { this.contactmiddlename = value; }
        }
        public int ContactObjectId
        {
            get { return this.contactobjectid; }
            set { this.contactobjectid = value; }
        }
        public int ContactObjectTypeId
        {
            get { return this.contactobjecttypeid; }
            set { this.contactobjecttypeid = value; }
        }
        /// <summary>
        /// Backs contactsalution. It is separate from PartyContactSalutation.
        /// </summary>
        public string ContactSalution
        {
            get { return this.contactsalution; }
            set { this.contactsalution = value; }
        }
        public byte ContactSex
        {
            get { return this.contactsex; }
            set { this.contactsex = value; }
        }
        public string ContactDesignation
        {
            get { return this.contactdesignation; }
            set { this.contactdesignation = value; }
        }
        public string ContactMobileNo
        {
            get { return this.contactmobileno; }
            set { this.contactmobileno = value; }
        }
        public string ContactPhoneNo
        {
            get { return this.contactphoneno; }
            set { this.contactphoneno = value; }
        }

        /// <summary>
        /// Contact address id.
        /// </summary>
        public int ContactAddressId
        {
            get { return this.contactaddressid; }
            set { this.contactaddressid = value; }
        }
        public string ContactAddressLine1
        {
            get { return this.contactaddressline1; }
            set { this.contactaddressline1 = value; }
        }
        public string ContactAddressLine2
        {
            get { return this.contactaddressline2; }
            set { this.contactaddressline2 = value; }
        }
        public string ContactAddressLine3
        {
            get { return this.contactaddressline3; }
            set { this.contactaddressline3 = value; }
        }
        public string ContactAddressLine4
        {
            get { return this.contactaddressline4; }
            set { this.contactaddressline4 = value; }
        }
        public string ContactAddressLine5
        {
            get { return this.contactaddressline5; }
            set { this.contactaddressline5 = value; }
        }
        /// <summary>
        /// Named with ZIPCode in capitals, as in the store block.
        /// </summary>
        public string ContactAddressZIPCode
        {
            get { return this.contactaddresszipcode; }
            set { this.contactaddresszipcode = value; }
        }
        public byte ContactAddressNature
        {
            get { return this.contactaddressnature; }
            set { this.contactaddressnature = value; }
        }
        public byte ContactAddressType
        {
            get { return this.contactaddresstype; }
            set { this.contactaddresstype = value; }
        }
        public int ContactAddressCityId
        {
            get { return this.contactaddresscityid; }
            set { this.contactaddresscityid = value; }
        }
        public string ContactAddressCityName
        {
            get { return this.contactaddresscityname; }
            set { this.contactaddresscityname = value; }
        }
        public int ContactAddressCountryId
        {
            get { return this.contactaddresscountryid; }
            set { this.contactaddresscountryid = value; }
        }
        public string ContactAddressCountryName
        {
            get { return this.contactaddresscountryname; }
            set { this.contactaddresscountryname = value; }
        }
        public int ContactAddressRegionId
        {
            get { return this.contactaddressregionid; }
            set { this.contactaddressregionid = value; }
        }
        public string ContactAddressRegionName
        {
            get { return this.contactaddressregionname; }
            set { this.contactaddressregionname = value; }
        }
        public string ContactAddressPhone
        {
            get { return this.contactaddressphone; }
            set { this.contactaddressphone = value; }
        }
        public string ContactAddressMobile
        {
            get { return this.contactaddressmobile; }
            set { this.contactaddressmobile = value; }
        }
        public string ContactAddressFax
        {
            get { return this.contactaddressfax; }
            set { this.contactaddressfax = value; }
        }
        public string ContactAddressMail
        {
            get { return this.contactaddressmail; }
            set { this.contactaddressmail = value; }
        }
        public string ContactAddressWeb
        {
            get { return this.contactaddressweb; }
            set { this.contactaddressweb = value; }
        }
        public string ContactAddressVatNumber
        {
            get { return this.contactaddressvatnumber; }
            set { this.contactaddressvatnumber = value; }
        }
        public string ContactAddressVatCstNumber
        {
            get { return this.contactaddressvatcstnumber; }
            set { this.contactaddressvatcstnumber = value; }
        }
        public string ContactAddressPAN
        {
            get { return this.contactaddresspan; }
            set { this.contactaddresspan = value; }
        }
        public string ContactAddressTAN
        {
            get { return this.contactaddresstan; }
            set { this.contactaddresstan = value; }
        }
        public string ContactAddressExciseDivision
        {
            get { return this.contactaddressexcisedivision; }
            set { this.contactaddressexcisedivision = value; }
        }
        public string ContactAddressExciseRange
        {
            get { return this.contactaddressexciserange; }
            set { this.contactaddressexciserange = value; }
        }
        public string ContactAddressExciseCodeNumber
        {
            get { return this.contactaddressexcisecodenumber; }
            set { this.contactaddressexcisecodenumber = value; }
        }
        public string ContactAddressExciseCircle
        {
            get { return this.contactaddressexcisecircle; }
            set { this.contactaddressexcisecircle = value; }
        }
        public string ContactAddressExciseCollectrate
        {
            get { return this.contactaddressexcisecollectrate; }
            set { this.contactaddressexcisecollectrate = value; }
        }
        public string ContactAddressExciseRegisterNumber
        {
            get { return this.contactaddressexciseregisternumber; }
            set { this.contactaddressexciseregisternumber = value; }
        }
        public string ContactAddressExciseNotification
        {
            get { return this.contactaddressexcisenotification; }
            set { this.contactaddressexcisenotification = value; }
        }
        public string ContactAddressGSTIN
        {
            get { return this.contactaddressgstin; }
            set { this.contactaddressgstin = value; }
        }
        public int ContactAddressStateId
        {
            get { return this.contactaddressstateid; }
            set { this.contactaddressstateid = value; }
        }
        public string ContactAddressStateCode
        {
            get { return this.contactaddressstatecode; }
            set { this.contactaddressstatecode = value; }
        }
        public string ContactAddressStateName
        {
            get { return this.contactaddressstatename; }
            set { this.contactaddressstatename = value; }
        }
        public string ContactAddressGSTStateCode
        {
            get { return this.contactaddressgststatecode; }
            set { this.contactaddressgststatecode = value; }
        }
        public string ContactAddressTINStart
        {
            get { return this.contactaddresstinstart; }
            set { this.contactaddresstinstart = value; }
        }
        /// <summary>
        /// Open name text.
        /// </summary>
        public string OpenName
        {
            get { return this.openname; }
            set { this.openname = value; }
        }
        public string OpenPhone
        {
            get { return this.openphone; }
            set { this.openphone = value; }
        }
        public string OpenMail
        {
            get { return this.openmail; }
            set { this.openmail = value; }
        }
        /// <summary>
        /// Advance amount. AdvanceHeadAmount is a separate double.
        /// </summary>
        public double AdvanceAmount
        {
            get { return this.advanceamount; }
            set { this.advanceamount = value; }
        }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<MMDocumentPartyBranchContactDTO> MMPartyBranchContactArray
        {
            get { return this.mmpartybranchcontact; }
            set { this.mmpartybranchcontact = value; }
        }
        
        /// <summary>
        /// Backs erpglassPrescription. Null until assigned.
        /// </summary>
        public List<ERPGlassPrescriptionMMDocuemntDTO> ERPGlassPrescriptionArray
        {
            get { return this.erpglassPrescription; }
            set { this.erpglassPrescription = value; }
        }

        public string OpenGSTNo
        {
            get { return this.opengstno; }
            set { this.opengstno = value; }
        }
        /// <summary>
        /// Separate from AdvanceAmount.
        /// </summary>
        public double AdvanceHeadAmount
        {
            get { return this.advanceheadamount; }
            set { this.advanceheadamount = value; }
        }
        /// <summary>
        /// Bill-to party code. There is no bill-to party id property.
        /// </summary>
        public string BillToPartyCode
        {
            get { return this.billtopartycode; }
            set { this.billtopartycode = value; }
        }
        public string BillToPartyName
        {
            get { return this.billtopartyname; }
            set { this.billtopartyname = value; }
        }
        /// <summary>
        /// Sales employee code. There is no sales employee id property.
        /// </summary>
        public string SalesEmployeeCode
        {
            get { return this.salesemployeecode; }
            set { this.salesemployeecode = value; }
        }
        public string SalesEmployeeName
        {
            get { return this.salesemployeename; }
            set { this.salesemployeename = value; }
        }

        public string SalesEmployeePrimaryMail
        {
            get { return this.salesemployeeprimarymail; }
            set { this.salesemployeeprimarymail = value; }
        }
        public string SalesEmployeePrimaryMobile
        {
            get { return this.salesemployeeprimarymobile; }
            set { this.salesemployeeprimarymobile = value; }
        }

        /// <summary>
        /// Purchase employee code. There is no purchase employee id property.
        /// </summary>
        public string PurchaseEmployeeCode
        {
            get { return this.purchaseemployeecode; }
            set { this.purchaseemployeecode = value; }
        }
        public string PurchaseEmployeeName
        {
            get { return this.purchaseemployeename; }
            set { this.purchaseemployeename = value; }
        }

        public string PurchaseEmployeePrimaryMail
        {
            get { return this.purchaseemployeeprimarymail; }
            set { this.purchaseemployeeprimarymail = value; }
        }
        public string PurchaseEmployeePrimaryMobile
        {
            get { return this.purchaseemployeeprimarymobile; }
            set { this.purchaseemployeeprimarymobile = value; }
        }
        public string RefDocItemCode
        {
            get { return this.refdocitemcode; }
            set { this.refdocitemcode = value; }
        }
        public string RefDocItemName
        {
            get { return this.refdocitemname; }
            set { this.refdocitemname = value; }
        }
        /// <summary>
        /// A decimal quantity, while MMHeadTotalQuantity is a double.
        /// </summary>
        public decimal RefDocGoodQuantity
        {
            get { return this.refdocgoodquantity; }
            set { this.refdocgoodquantity = value; }
        }
        
        /// <summary>
        /// Document date, separate from MMHeadDate and DocDate.
        /// </summary>
        public DateTime MMHeadDocumentDate
        {
            get { return this.mmheaddocumentdate; }
            set { this.mmheaddocumentdate = value; }
        }
        /// <summary>
        /// Modified-by designation code.
        /// </summary>
        public string MMHeadModifiedByDesignationCode
        {
            get { return this.mmheadmodifiedbydesignationcode; }
            set { this.mmheadmodifiedbydesignationcode = value; }
        }
        public string MMHeadModifiedByDesignationName
        {
            get { return this.mmheadmodifiedbydesignationname; }
            set { this.mmheadmodifiedbydesignationname = value; }
        }


        /// <summary>
        /// Mail list, null until assigned.
        /// </summary>
        public List<MMDocumentMailsDTO> MMDocumentMails
        {
            get
            {
                // Returns the stored reference, whether or not it is null.
                return this.mmdocumentmails;
            }
            set
            {
                // Stores the caller's list as it is.
                this.mmdocumentmails = value;
            }
        }
        public List<CommentDTO> CommentDTOs
        {
            get
            {
                // Returns the same list instance on each read, so rows added through one read are
                // present on the next.
                return this.commentdtos;
            }
            set
            {
                // Replaces the list outright. Comments in the old list are no longer reachable
                // through this header, and null is accepted.
                this.commentdtos = value;
            }
        }
        /// <summary>
        /// Object id, a plain int.
        /// </summary>
        public int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }
        /// <summary>
        /// Costing report list, null until assigned.
        /// </summary>
        public List<MMHeadWithCostingReportDTO> MMHeadWithCostingReportArray
        {
            get { return mmheadwithcostingreportarray; }
            set { mmheadwithcostingreportarray = value; }
        }

        /// <summary>
        /// Allocation in-charge code text.
        /// </summary>
        public string AllocationInChargeCode
        {
            get
            {
                return this.allocationinchargecode;
            }
            set
            {
                this.allocationinchargecode = value;
            }
        }
        public string AllocationInChargeName
        {
            get
            {
                return this.allocationinchargename;
            }
            set
            {
                this.allocationinchargename = value;
            }
        }
        /// <summary>
        /// Allocation primary mobile.
        /// </summary>
        public string AllocationPrimaryMobile
        {
            get
            {
                return this.allocationprimarymobile;
            }
            set
            {
                this.allocationprimarymobile = value;
            }
        }

        /// <summary>
        /// Allocation primary mail, the last property in the class.
        /// </summary>
        public string AllocationPrimaryMail
        {
            get
            {
                return this.allocationprimarymail;
            }
            set
            {
                this.allocationprimarymail = value;
            }
        }
        #endregion
    }
}
