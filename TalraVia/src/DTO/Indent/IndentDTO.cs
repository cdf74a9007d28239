/*
 * Holds one indent's header values as plain get/set properties over private fields, inheriting
 * from FinalRootFrame, together with two child lists whose element types are defined elsewhere. No
 * property validates, converts or derives anything: each getter returns exactly what the last
 * setter stored, or else the field's initial value. Those initial values are the conventions to
 * keep in mind: most reference ids start at -1, IndentId starts at 0, several business dates start
 * at the UTC time the object is constructed, and several Int32 flags start at 1. Ids, codes and
 * names are kept side by side as separate fields, and nothing keeps them in step, so changing an
 * id leaves its code and name untouched.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Adds the indent header members below to whatever FinalRootFrame provides; none of them is
    /// marked override or new, so no base member is replaced.
    /// </summary>
    public class IndentDTO : FinalRootFrame
    {
        /// <summary>
        /// Declared before its backing field numberofrecords, which C# allows. That field has no
        /// initializer, so the count reads 0 until it is set. Being Int64, it can hold counts above
        /// Int32.MaxValue (2,147,483,647).
        /// </summary>
        public Int64 NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, unlike most String fields in this class, so
        /// Label.Length can be read on a fresh instance without a null check.
        /// </summary>
        private String label = "";

        public String Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// Starts at 0, while CombineIndentId, OUId and most other reference ids start at -1; a
        /// check for an unset value must compare IndentId with 0 but those ids with -1.
        /// </summary>
        private Int32 indentid = 0;

        public Int32 IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }



        /// <summary>
        /// Starts at -1 here, but IndentPicklistDTO's CombineIndentId has no initializer and starts
        /// at 0, so code copying between the two must not treat 0 and -1 as the same state.
        /// </summary>
        private Int32 combineindentid = -1;

        public Int32 CombineIndentId
        {
            get { return combineindentid; }
            set { combineindentid = value; }
        }

        /// <summary>
        /// Int16 caps the amendment serial number at 32,767. Assigning an Int32 needs an explicit
        /// cast, and in an unchecked context that cast wraps, so 32,768 becomes -32,768.
        /// </summary>
        private Int16 indentamendmentslno = 0;

        public Int16 IndentAmendmentSlNo
        {
            get { return indentamendmentslno; }
            set { indentamendmentslno = value; }
        }

        /// <summary>
        /// Only the id starts at -1; the matching code and name fields below start as null, so a
        /// fresh instance has id -1 with a null code and a null name.
        /// </summary>
        private Int32 biztransactiontypeid = -1;

        public Int32 BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        private String biztransactiontypecode;

        public String BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        private String biztransactiontypename;

        public String BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        /// <summary>
        /// Has no initializer, so it starts at 0 rather than the -1 used by BizTransactionTypeId.
        /// </summary>
        private Int32 biztransactiontypebiztransactiontypeclassid;

        public Int32 BizTransactionTypeBIZTransactionTypeClassId
        {
            get { return biztransactiontypebiztransactiontypeclassid; }
            set { biztransactiontypebiztransactiontypeclassid = value; }
        }

        private String biztransactiontypebiztransactiontypeclassname;

        public String BizTransactionTypeBIZTransactionTypeClassName
        {
            get { return biztransactiontypebiztransactiontypeclassname; }
            set { biztransactiontypebiztransactiontypeclassname = value; }
        }

        /// <summary>
        /// A Byte holds 0 to 255 and starts at 0 here; no check limits which of those values may be
        /// stored.
        /// </summary>
        private Byte biztransactiontypenogenerationtype;

        public Byte BizTransactionTypeNOGenerationType
        {
            get { return biztransactiontypenogenerationtype; }
            set { biztransactiontypenogenerationtype = value; }
        }

        private Int32 ouid = -1;

        public Int32 OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private String oucode;

        public String OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private String ouname;

        public String OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        private Int32 periodid = -1;

        public Int32 PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        private String periodcode;

        public String PeriodCode
        {
            get { return periodcode; }
            set { periodcode = value; }
        }

        private String periodname;

        public String PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }

        /// <summary>
        /// PeriodFromDate and PeriodToDate have no initializer, so they start at DateTime.MinValue,
        /// unlike IndentIndentDate, which starts at the construction time. Nothing here checks that
        /// the from date comes before the to date.
        /// </summary>
        private DateTime periodfromdate;

        public DateTime PeriodFromDate
        {
            get { return periodfromdate; }
            set { periodfromdate = value; }
        }

        private DateTime periodtodate;

        public DateTime PeriodToDate
        {
            get { return periodtodate; }
            set { periodtodate = value; }
        }

        /// <summary>
        /// DateTime.UtcNow is read once per instance when the field initializer runs, so a new
        /// object carries its creation time with DateTimeKind.Utc. Comparing it with a local-time
        /// value without conversion shifts it by the machine's UTC offset.
        /// </summary>
        private DateTime indentdate = DateTime.UtcNow;

        public DateTime IndentIndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        private String indentnumber;

        public String IndentIndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        private String indentreferencenumber;

        public String IndentReferenceNumber
        {
            get { return indentreferencenumber; }
            set { indentreferencenumber = value; }
        }

        /// <summary>
        /// Initialized by its own UtcNow read, separate from indentdate, so on one instance the two
        /// defaults can differ by a few ticks; an equality test between them cannot rely on the
        /// defaults matching.
        /// </summary>
        private DateTime indentreferencedate = DateTime.UtcNow;

        public DateTime IndentReferenceDate
        {
            get { return indentreferencedate; }
            set { indentreferencedate = value; }
        }

        /// <summary>
        /// An Int32 starting at 0, stored apart from the Byte IndentIndentNatureType further down;
        /// setting one does not change the other.
        /// </summary>
        private Int32 indentnature;

        public Int32 IndentNature
        {
            get { return indentnature; }
            set { indentnature = value; }
        }

        private Int32 processid = -1;

        public Int32 ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private String processcode;

        public String ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private String processname;

        public String ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        /// <summary>
        /// Has no initializer, so it starts at 0; no check limits which Int32 values can be stored.
        /// </summary>
        private Int32 indenttype;

        public Int32 IndentIndentType
        {
            get { return indenttype; }
            set { indenttype = value; }
        }

        private Int32 partybranchid = -1;

        public Int32 PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private String partybranchcode;

        public String PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        private String partybranchname;

        public String PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        /// <summary>
        /// Starts at -1 like PartyBranchId, but the two are separate fields, and setting the branch
        /// does not fill in its party id or party name.
        /// </summary>
        private Int32 partybranchpartybranchpartyid = -1;

        public Int32 PartyBranchPartyBranchPartyId
        {
            get { return partybranchpartybranchpartyid; }
            set { partybranchpartybranchpartyid = value; }
        }

        private String partybranchpartybranchpartyname;

        public String PartyBranchPartyBranchPartyName
        {
            get { return partybranchpartybranchpartyname; }
            set { partybranchpartybranchpartyname = value; }
        }

        private Int32 workcenterid = -1;

        public Int32 WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        private String workcentercode;

        public String WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        private String workcentername;

        public String WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        private Int32 workcenterdepartmentid = -1;

        public Int32 WorkCenterDepartmentId
        {
            get { return workcenterdepartmentid; }
            set { workcenterdepartmentid = value; }
        }

        private String workcenterdepartmentcode;

        public String WorkCenterDepartmentCode
        {
            get { return workcenterdepartmentcode; }
            set { workcenterdepartmentcode = value; }
        }

        private String workcenterdepartmentname;

        public String WorkCenterDepartmentName
        {
            get { return workcenterdepartmentname; }
            set { workcenterdepartmentname = value; }
        }

        /// <summary>
        /// Int16 allows up to 32,767, well above the 1,440 minutes in a day; the value is stored as
        /// given with no range check.
        /// </summary>
        private Int16 workcenterworkingminutes;

        public Int16 WorkCenterWorkingMinutes
        {
            get { return workcenterworkingminutes; }
            set { workcenterworkingminutes = value; }
        }

        /// <summary>
        /// Stored as an Int16 with no conversion to a time type; nothing in this class fixes how
        /// the number is encoded.
        /// </summary>
        private Int16 workcenterstarttime;

        public Int16 WorkCenterStartTime
        {
            get { return workcenterstarttime; }
            set { workcenterstarttime = value; }
        }

        private Int32 workcentercalendarid = -1;

        public Int32 WorkCenterCalendarId
        {
            get { return workcentercalendarid; }
            set { workcentercalendarid = value; }
        }

        private String workcentercalendarcode;

        public String WorkCenterCalendarCode
        {
            get { return workcentercalendarcode; }
            set { workcentercalendarcode = value; }
        }

        private String workcentercalendarname;

        public String WorkCenterCalendarName
        {
            get { return workcentercalendarname; }
            set { workcentercalendarname = value; }
        }

        /// <summary>
        /// Int16 with no initializer, so it starts at 0 and tops out at 32,767.
        /// </summary>
        private Int16 indentplannednumberofmachine;

        public Int16 IndentPlannedNumberOfMachine
        {
            get { return indentplannednumberofmachine; }
            set { indentplannednumberofmachine = value; }
        }

        /// <summary>
        /// Kept as a Byte rather than bool, so any value from 0 to 255 can be stored; code that
        /// reads it as a flag has to decide how to treat values other than 0 and 1.
        /// </summary>
        private Byte indentisbatchrequired;

        public Byte IndentIsBatchRequired
        {
            get { return indentisbatchrequired; }
            set { indentisbatchrequired = value; }
        }

        /// <summary>
        /// Both expected dates default to the construction time rather than MinValue, so an
        /// unfilled instance still looks as if it has real dates. Nothing orders the first delivery
        /// before the completion.
        /// </summary>
        private DateTime indentexpectedfirstdeliverydate = DateTime.UtcNow;

        public DateTime IndentExpectedFirstDeliveryDate
        {
            get { return indentexpectedfirstdeliverydate; }
            set { indentexpectedfirstdeliverydate = value; }
        }

        private DateTime indentexpectedcompletiondate = DateTime.UtcNow;

        public DateTime IndentExpectedCompletionDate
        {
            get { return indentexpectedcompletiondate; }
            set { indentexpectedcompletiondate = value; }
        }

        /// <summary>
        /// The Receivedby* properties are backed by fields named user*, so ReceivedbyId reads and
        /// writes userid; searching for the property name will not find the field.
        /// </summary>
        private Int32 userid = -1;

        public Int32 ReceivedbyId
        {
            get { return userid; }
            set { userid = value; }
        }

        private String usercode;

        public String ReceivedbyCode
        {
            get { return usercode; }
            set { usercode = value; }
        }

        private String username;

        public String ReceivedbyName
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// ReceivedbyMail and ReceivedbyMobile are stored as free text with no format check, and
        /// start as null.
        /// </summary>
        private String usermail;

        public String ReceivedbyMail
        {
            get { return usermail; }
            set { usermail = value; }
        }

        private String usermobile;

        public String ReceivedbyMobile
        {
            get { return usermobile; }
            set { usermobile = value; }
        }

        /// <summary>
        /// Starts at -1, while ChangeReasonCode, ChangeReasonName and IndentChangeRemarks start as
        /// null.
        /// </summary>
        private Int32 changereasonid = -1;

        public Int32 ChangeReasonId
        {
            get { return changereasonid; }
            set { changereasonid = value; }
        }

        private String changereasoncode;

        public String ChangeReasonCode
        {
            get { return changereasoncode; }
            set { changereasoncode = value; }
        }

        private String changereasonname;

        public String ChangeReasonName
        {
            get { return changereasonname; }
            set { changereasonname = value; }
        }

        /// <summary>
        /// Another UtcNow default, read per instance when the object is built, so it holds the
        /// creation time until a caller overwrites it.
        /// </summary>
        private DateTime indentreceivedon = DateTime.UtcNow;

        public DateTime IndentReceivedOn
        {
            get { return indentreceivedon; }
            set { indentreceivedon = value; }
        }

        private String indentremarks;

        public String IndentRemarks
        {
            get { return indentremarks; }
            set { indentremarks = value; }
        }

        private String indentchangeremarks;

        public String IndentChangeRemarks
        {
            get { return indentchangeremarks; }
            set { indentchangeremarks = value; }
        }

        /// <summary>
        /// The created and modified audit fields have no initializers. Their ids start at 0, their
        /// names at null and their dates at DateTime.MinValue, unlike the UtcNow defaults on the
        /// business dates above.
        /// </summary>
        private Int32 indentcreatedbyid;

        public Int32 IndentCreatedById
        {
            get { return indentcreatedbyid; }
            set { indentcreatedbyid = value; }
        }

        private String indentcreatedbyname;

        public String IndentCreatedByName
        {
            get { return indentcreatedbyname; }
            set { indentcreatedbyname = value; }
        }

        private DateTime indentcreatedon;

        public DateTime IndentCreatedOn
        {
            get { return indentcreatedon; }
            set { indentcreatedon = value; }
        }

        private Int32 indentmodifiedbyid;

        public Int32 IndentModifiedById
        {
            get { return indentmodifiedbyid; }
            set { indentmodifiedbyid = value; }
        }

        private String indentmodifiedbyname;

        public String IndentModifiedByName
        {
            get { return indentmodifiedbyname; }
            set { indentmodifiedbyname = value; }
        }

        private DateTime indentmodifiedon;

        public DateTime IndentModifiedOn
        {
            get { return indentmodifiedon; }
            set { indentmodifiedon = value; }
        }

        /// <summary>
        /// IndentStatus is a Byte starting at 0, and IndentVersion below is an Int16 starting at 0;
        /// neither is changed automatically when other properties are set.
        /// </summary>
        private Byte indentstatus;

        public Byte IndentStatus
        {
            get { return indentstatus; }
            set { indentstatus = value; }
        }

        private Int16 indentversion;

        public Int16 IndentVersion
        {
            get { return indentversion; }
            set { indentversion = value; }
        }

        private Byte indentsourcetype;

        public Byte IndentSourceType
        {
            get { return indentsourcetype; }
            set { indentsourcetype = value; }
        }

        /// <summary>
        /// Starts at 1, as do IsDismantling, IsPeggingRequired and
        /// IsProductionAutoCloseDuringRejection, while IsGridDeleteRequiredDuringAmendment starts
        /// at 0. All of these are Int32 rather than bool, so any integer can be stored.
        /// </summary>
        private Int32 isused = 1;

        public Int32 IsUsed
        {
            get { return isused; }
            set { isused = value; }
        }

        /// <summary>
        /// Pending is Decimal, UpdateQty is Double and CheckQty is Int32. Converting between
        /// Decimal and Double needs an explicit cast in either direction, and a Double-to-Int32
        /// cast truncates toward zero, so 2.9 becomes 2.
        /// </summary>
        private Decimal pending;

        public Decimal Pending
        {
            get { return pending; }
            set { pending = value; }
        }

        /// <summary>
        /// Starts at -1, unlike IndentIndentType and IndentNature, which start at 0.
        /// </summary>
        private Int32 indentpostingtype = -1;

        public Int32 IndentPostingType
        {
            get { return indentpostingtype; }
            set { indentpostingtype = value; }
        }

        private Int32 isdismantling = 1;

        public Int32 IsDismantling
        {
            get { return isdismantling; }
            set { isdismantling = value; }
        }

        /// <summary>
        /// Combine and IsSingle are Bytes that start at 0; Combine is separate from
        /// CombineIndentId, and setting one does not touch the other.
        /// </summary>
        private Byte combine;

        public Byte Combine
        {
            get { return combine; }
            set { combine = value; }
        }

        private Byte issingle;

        public Byte IsSingle
        {
            get { return issingle; }
            set { issingle = value; }
        }

        private Byte indentindentnaturetype;

        public Byte IndentIndentNatureType
        {
            get { return indentindentnaturetype; }
            set { indentindentnaturetype = value; }
        }

        /// <summary>
        /// Each instance creates its own empty list, so IndentDetailArray is non-null on a fresh
        /// object and two instances never share a list by default. The setter stores the given
        /// reference as it is: assigning null makes the getter return null, and assigning another
        /// object's list makes both objects see the same items.
        /// </summary>
        private List<IndentDetailDTO> indentdetail = new List<IndentDetailDTO>();

        public List<IndentDetailDTO> IndentDetailArray
        {
            get { return indentdetail; }
            set { indentdetail = value; }
        }
        /// <summary>
        /// Follows the same rule as IndentDetailArray: a new empty list for each instance, replaced
        /// by reference through the setter.
        /// </summary>
        private List<WhereUsedDTO> whereused = new List<WhereUsedDTO>();

        public List<WhereUsedDTO> WhereUsed
        {
            get { return whereused; }
            set { whereused = value; }
        }

        /// <summary>
        /// Backing field for NumberOfRecords at the top of the class; its position has no effect
        /// because it has no initializer.
        /// </summary>
        private Int64 numberofrecords;

        /// <summary>
        /// A Double can carry binary rounding (0.1 + 0.2 gives 0.30000000000000004), so comparing
        /// UpdateQty exactly with other quantities can fail where a decimal comparison would
        /// succeed.
        /// </summary>
        private Double updateqty;

        public Double UpdateQty
        {
            get { return updateqty; }
            set { updateqty = value; }
        }
        private Int32 checkqty = 0;

        public Int32 CheckQty
        {
            get { return checkqty; }
            set { checkqty = value; }
        }

        /// <summary>
        /// A Byte starting at 0 and kept separate from ProcessId, ProcessCode and ProcessName, so
        /// changing the process does not reset it.
        /// </summary>
        private Byte processisdie;

        public Byte ProcessIsDie
        {
            get { return processisdie; }
            set { processisdie = value; }
        }

        /// <summary>
        /// The Temp* members are plain storage like the rest. TempShortingCheckingRequired is a
        /// String, not a flag type, so it holds whatever text the caller supplies.
        /// </summary>
        private Int32 tempisflexiblerouting;

        public Int32 TempIsFlexibleRouting
        {
            get { return tempisflexiblerouting; }
            set { tempisflexiblerouting = value; }
        }

        private String temppredecessor;

        public String TempPreDecessor
        {
            get { return temppredecessor; }
            set { temppredecessor = value; }
        }

        private String tempshortingcheckingrequired;

        public String TempShortingCheckingRequired
        {
            get { return tempshortingcheckingrequired; }
            set { tempshortingcheckingrequired = value; }
        }
        private Int32 ispeggingrequired = 1;

        public Int32 IsPeggingRequired
        {
            get { return ispeggingrequired; }
            set { ispeggingrequired = value; }
        }

        /// <summary>
        /// Holds the ids as a single String that starts as null; nothing here splits or checks it,
        /// so parsing is left to the code that reads it.
        /// </summary>
        private String peggingmmdetailids;

        public String PeggingMMDetailIds
        {
            get { return peggingmmdetailids; }
            set { peggingmmdetailids = value; }
        }

        /// <summary>
        /// Int32 with no initializer, so it starts at 0.
        /// </summary>
        private Int32 duringgenerationlineid;

        public Int32 DuringGenerationLineId
        {
            get { return duringgenerationlineid; }
            set { duringgenerationlineid = value; }
        }
        /// <summary>
        /// A String that starts empty, not a DateTime, so assignment does no date parsing or UTC
        /// handling; an empty value can be told apart from null.
        /// </summary>
        private String mrpactiondate = "";

        public String MrpActionDate
        {
            get { return mrpactiondate; }
            set { mrpactiondate = value; }
        }

        private Int32 isproductionautocloseduringrejection = 1;

        public Int32 IsProductionAutoCloseDuringRejection
        {
            get { return isproductionautocloseduringrejection; }
            set { isproductionautocloseduringrejection = value; }
        }
        private Int32 isgriddeleterequiredduringamendment = 0;

        public Int32 IsGridDeleteRequiredDuringAmendment
        {
            get { return isgriddeleterequiredduringamendment; }
            set { isgriddeleterequiredduringamendment = value; }
        }

        /// <summary>
        /// Starts at 1 rather than 0; as a double it is stored as given, with no check that it is
        /// positive.
        /// </summary>
        private double minimumamendmentquantity = 1;

        public double MinimumAmendmentQuantity
        {
            get { return minimumamendmentquantity; }
            set { minimumamendmentquantity = value; }
        }



    }

}
