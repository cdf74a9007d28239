/*
 * Carries one posting position between layers as plain get/set properties with no logic. It holds
 * the position's own plan and actual dates, exit and re-entry dates, statuses, posting and
 * reference numbers, audit stamps and version. It also holds id/code/name triples for the
 * employee, OU, period, business transaction type, party, party branch, work type, shift pattern,
 * posting type and approver, and the ids, numbers and dates of the previous and next positions.
 * The only behaviour sits in field initialisers: many linked ids start at -1, the first-hitch flag
 * starts at 1, and the approved date starts at the construction time. Every other member starts at
 * its type default of 0, null or DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.PostingPosition
{
    public class PostingPositionDTO
    {
        /// <summary>
        /// PostingPositionId has no initialiser, so a new instance reads 0, whereas EmployeeId and
        /// most other linked ids start at -1. An unset own id and an unset link id therefore hold
        /// different values.
        /// </summary>
        private int postingpositionid;
        public int PostingPositionId
        {
            get { return postingpositionid; }
            set { postingpositionid = value; }
        }
        /// <summary>
        /// The hitch serial number is a short, so it ranges from -32768 to 32767. Assigning an int
        /// needs an explicit cast, and in an unchecked context an out-of-range value wraps instead
        /// of failing.
        /// </summary>
        private short postingpositionhitchslno;
        public short PostingPositionHitchSlno
        {
            get { return postingpositionhitchslno; }
            set { postingpositionhitchslno = value; }
        }
        /// <summary>
        /// The plan from/to pair and the actual from/to pair below are independent DateTime values.
        /// Nothing here checks that a from date precedes its to date or that plan and actual agree,
        /// and any date left unset reads DateTime.MinValue.
        /// </summary>
        private DateTime postingpositionplanfromdate;
        public DateTime PostingPositionPlanFromDate
        {
            get { return postingpositionplanfromdate; }
            set { postingpositionplanfromdate = value; }
        }
        private DateTime postingpositionplantodate;
        public DateTime PostingPositionPlanToDate
        {
            get { return postingpositionplantodate; }
            set { postingpositionplantodate = value; }
        }
        private DateTime postingpositionfromdate;
        public DateTime PostingPositionFromDate
        {
            get { return postingpositionfromdate; }
            set { postingpositionfromdate = value; }
        }
        private DateTime postingpositiontodate;
        public DateTime PostingPositionToDate
        {
            get { return postingpositiontodate; }
            set { postingpositiontodate = value; }
        }
        /// <summary>
        /// Posting status is a byte from 0 to 255 and is separate from PostingPositionStatus
        /// further down. Both start at 0, and setting one does not change the other.
        /// </summary>
        private byte postingpositionpostingstatus;
        public byte PostingPositionPostingStatus
        {
            get { return postingpositionpostingstatus; }
            set { postingpositionpostingstatus = value; }
        }
        /// <summary>
        /// The planned and actual exit and re-entry dates have no initialiser, so on a new instance
        /// all four equal DateTime.MinValue until they are assigned.
        /// </summary>
        private DateTime postingpositionplannedexitdate;
        public DateTime PostingPositionPlannedExitDate
        {
            get { return postingpositionplannedexitdate; }
            set { postingpositionplannedexitdate = value; }
        }
        private DateTime postingpositionplannedreentrydate;
        public DateTime PostingPositionPlannedReentryDate
        {
            get { return postingpositionplannedreentrydate; }
            set { postingpositionplannedreentrydate = value; }
        }
        private DateTime postingpositionactualexitdate;
        public DateTime PostingPositionActualExitDate
        {
            get { return postingpositionactualexitdate; }
            set { postingpositionactualexitdate = value; }
        }
        private DateTime postingpositionactualreentrydate;
        public DateTime PostingPositionActualReentryDate
        {
            get { return postingpositionactualreentrydate; }
            set { postingpositionactualreentrydate = value; }
        }

        /// <summary>
        /// Remarks start as null rather than an empty string, so readers that concatenate or
        /// measure them must allow for null.
        /// </summary>
        private string postingpositionremarks;
        public string PostingPositionRemarks
        {
            get { return postingpositionremarks; }
            set { postingpositionremarks = value; }
        }

        /// <summary>
        /// The reference id, number and date, and the party reference number and date after them,
        /// are stored exactly as given. A new instance holds 0 for the id, null for the strings and
        /// DateTime.MinValue for the dates.
        /// </summary>
        private int postingpositionreferenceid;
        public int PostingPositionReferenceId
        {
            get { return postingpositionreferenceid; }
            set { postingpositionreferenceid = value; }
        }
        /// <summary>
        /// The posting number is free text and is not checked against the posting date or against
        /// the previous and next posting numbers.
        /// </summary>
        private string postingpositionpostingnumber;
        public string PostingPositionPostingNumber
        {
            get { return postingpositionpostingnumber; }
            set { postingpositionpostingnumber = value; }
        }
        private DateTime postingpositionpostingdate;
        public DateTime PostingPositionPostingDate
        {
            get { return postingpositionpostingdate; }
            set { postingpositionpostingdate = value; }
        }

        private string postingpositionreferencenumber;
        public string PostingPositionReferenceNumber
        {
            get { return postingpositionreferencenumber; }
            set { postingpositionreferencenumber = value; }
        }
        private DateTime postingpositionreferencedate;
        public DateTime PostingPositionReferenceDate
        {
            get { return postingpositionreferencedate; }
            set { postingpositionreferencedate = value; }
        }

        private string postingpositionpartyreferencenumber;
        public string PostingPositionPartyReferenceNumber
        {
            get { return postingpositionpartyreferencenumber; }
            set { postingpositionpartyreferencenumber = value; }
        }
        private DateTime postingpositionpartyreferencedate;
        public DateTime PostingPositionPartyReferenceDate
        {
            get { return postingpositionpartyreferencedate; }
            set { postingpositionpartyreferencedate = value; }
        }

        /// <summary>
        /// The MMDetail members hold a linked document's id, number, date, reference number and
        /// service rule as flat fields rather than a nested object. A caller fills or reads each
        /// one separately, and the ids here start at 0, not -1.
        /// </summary>
        private int mmdetailid;
        public int MMDetailId
        {
            get { return mmdetailid; }
            set { mmdetailid = value; }
        }
        private int mmdetaildocumentid;
        public int MMDetailDocumentId
        {
            get { return mmdetaildocumentid; }
            set { mmdetaildocumentid = value; }
        }
        private string mmdetaildocumentnumber;
        public string MMDetailDocumentNumber
        {
            get { return mmdetaildocumentnumber; }
            set { mmdetaildocumentnumber = value; }
        }
        private DateTime mmdetaildocumentdate;
        public DateTime MMDetailDocumentDate
        {
            get { return mmdetaildocumentdate; }
            set { mmdetaildocumentdate = value; }
        }
        private string mmdetaildocumentreferencenumber;
        public string MMDetailDocumentReferenceNumber
        {
            get { return mmdetaildocumentreferencenumber; }
            set { mmdetaildocumentreferencenumber = value; }
        }
        private int mmdetailserviceruleid;
        public int MMDetailServiceRuleId
        {
            get { return mmdetailserviceruleid; }
            set { mmdetailserviceruleid = value; }
        }
        private string mmdetailservicerulecode;
        public string MMDetailServiceRuleCode
        {
            get { return mmdetailservicerulecode; }
            set { mmdetailservicerulecode = value; }
        }
        private string mmdetailservicerulename;
        public string MMDetailServiceRuleName
        {
            get { return mmdetailservicerulename; }
            set { mmdetailservicerulename = value; }
        }
        /// <summary>
        /// EmployeeId starts at -1 rather than the int default of 0, so a new instance reports -1
        /// until a value is assigned. The code and name beside it start as null and are not derived
        /// from the id.
        /// </summary>
        private int employeeid = -1;
        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }
        private string employeecode;
        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }
        private string employeename;
        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }

        /// <summary>
        /// Previous and next ids both start at -1, so a new instance is linked on neither side.
        /// Each side also holds a copy of that neighbour's posting number and date, and nothing
        /// here keeps those copies in step with the neighbour record.
        /// </summary>
        private int previouspostingpositionid = -1;
        public int PreviousPostingPositionId
        {
            get { return previouspostingpositionid; }
            set { previouspostingpositionid = value; }
        }
        private string previouspostingpositionpostingnumber;
        public string PreviousPostingPositionPostingNumber
        {
            get { return previouspostingpositionpostingnumber; }
            set { previouspostingpositionpostingnumber = value; }
        }
        private DateTime previouspostingpositionpostingdate;
        public DateTime PreviousPostingPositionPostingDate
        {
            get { return previouspostingpositionpostingdate; }
            set { previouspostingpositionpostingdate = value; }
        }

        private int nextpostingpositionid = -1;
        public int NextPostingPositionId
        {
            get { return nextpostingpositionid; }
            set { nextpostingpositionid = value; }
        }
        private string nextpostingpositionpostingnumber;
        public string NextPostingPositionPostingNumber
        {
            get { return nextpostingpositionpostingnumber; }
            set { nextpostingpositionpostingnumber = value; }
        }
        private DateTime nextpostingpositionpostingdate;
        public DateTime NextPostingPositionPostingDate
        {
            get { return nextpostingpositionpostingdate; }
            set { nextpostingpositionpostingdate = value; }
        }

        /// <summary>
        /// The shift pattern id starts at -1, like the other linked ids, while its code and name
        /// start as null.
        /// </summary>
        private int shiftpatternid = -1;
        public int ShiftPatternId
        {
            get { return shiftpatternid; }
            set { shiftpatternid = value; }
        }
        private string shiftpatterncode;
        public string ShiftPatternCode
        {
            get { return shiftpatterncode; }
            set { shiftpatterncode = value; }
        }
        private string shiftpatternname;
        public string ShiftPatternName
        {
            get { return shiftpatternname; }
            set { shiftpatternname = value; }
        }

        /// <summary>
        /// OUId starts at -1, as do PeriodId and the business transaction type, party, party branch
        /// and work type ids that follow. By contrast, PriceListDTO.OUId has no initialiser and
        /// starts at 0.
        /// </summary>
        private int ouid = -1;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        private int periodid = -1;
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }
        private string periodcode;
        public string PeriodCode
        {
            get { return periodcode; }
            set { periodcode = value; }
        }
        private string periodname;
        public string PeriodName
        {
            get { return periodname; }
            set { periodname = value; }
        }
        private int biztransactiontypeid = -1;
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        private string biztransactiontypecode;
        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        private string biztransactiontypename;
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        /// <summary>
        /// PartyBranchId is stored beside PartyId with no check here that the branch belongs to
        /// that party; both start at -1.
        /// </summary>
        private int partyid = -1;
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

        private int partybranchid = -1;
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
        private int worktypeid = -1;
        public int WorkTypeId
        {
            get { return worktypeid; }
            set { worktypeid = value; }
        }
        private string worktypecode;
        public string WorkTypeCode
        {
            get { return worktypecode; }
            set { worktypecode = value; }
        }
        private string worktypename;
        public string WorkTypeName
        {
            get { return worktypename; }
            set { worktypename = value; }
        }
        /// <summary>
        /// The created-by and modified-by ids start at 0, not -1, and both timestamps start at
        /// DateTime.MinValue. No member here fills them automatically.
        /// </summary>
        private int postingpositioncreatedbyid;
        public int PostingPositionCreatedById
        {
            get { return postingpositioncreatedbyid; }
            set { postingpositioncreatedbyid = value; }
        }
        private DateTime postingpositioncreatedon;
        public DateTime PostingPositionCreatedOn
        {
            get { return postingpositioncreatedon; }
            set { postingpositioncreatedon = value; }
        }
        private int postingpositionmodifiedbyid;
        public int PostingPositionModifiedById
        {
            get { return postingpositionmodifiedbyid; }
            set { postingpositionmodifiedbyid = value; }
        }
        private DateTime postingpositionmodifiedon;
        public DateTime PostingPositionModifiedOn
        {
            get { return postingpositionmodifiedon; }
            set { postingpositionmodifiedon = value; }
        }
        /// <summary>
        /// The version is a short and the record status a byte. Both start at 0, and no member here
        /// increments or checks them.
        /// </summary>
        private short postingpositionversion;
        public short PostingPositionVersion
        {
            get { return postingpositionversion; }
            set { postingpositionversion = value; }
        }
        private byte postingpositionstatus;
        public byte PostingPositionStatus
        {
            get { return postingpositionstatus; }
            set { postingpositionstatus = value; }
        }
        /// <summary>
        /// The posting type id starts at -1, and its code and name are separate strings with no
        /// link to the id.
        /// </summary>
        private int postingtypeid = -1;
        public int PostingTypeId
        {
            get { return postingtypeid; }
            set { postingtypeid = value; }
        }
        private string postingtypecode;
        public string PostingTypeCode
        {
            get { return postingtypecode; }
            set { postingtypecode = value; }
        }
        private string postingtypename;
        public string PostingTypeName
        {
            get { return postingtypename; }
            set { postingtypename = value; }
        }

        /// <summary>
        /// First-hitch starts at 1, unlike the byte status fields, which start at 0. A new instance
        /// therefore counts as a first hitch until something assigns 0 or another byte value.
        /// </summary>
        private byte postingpositionisfirsthitch = 1;
        public byte PostingPositionIsFirstHitch
        {
            get { return postingpositionisfirsthitch; }
            set { postingpositionisfirsthitch = value; }
        }

        /// <summary>
        /// The approved rate is a double and carries binary floating-point rounding. For example,
        /// 0.1 + 0.2 does not equal 0.3 exactly, so comparisons against stored rates need a
        /// tolerance.
        /// </summary>
        private double postingpositionapprovedrate;
        public double PostingPositionApprovedRate
        {
            get { return postingpositionapprovedrate; }
            set { postingpositionapprovedrate = value; }
        }
        /// <summary>
        /// DateTime.Now is read once, as local time, when the field initialiser runs for each
        /// instance. An object built at time t and saved five minutes later still holds t unless
        /// the property is reassigned.
        /// </summary>
        private DateTime postingpositionapproveddate = DateTime.Now;
        public DateTime PostingPositionApprovedDate
        {
            get { return postingpositionapproveddate; }
            set { postingpositionapproveddate = value; }
        }
        /// <summary>
        /// The approver id starts at -1, and its code and name start as null, like the other linked
        /// records.
        /// </summary>
        private int approvedbyid = -1;
        public int ApprovedById
        {
            get { return approvedbyid; }
            set { approvedbyid = value; }
        }
        private string approvedbycode;
        public string ApprovedByCode
        {
            get { return approvedbycode; }
            set { approvedbycode = value; }
        }
        private string approvedbyname;
        public string ApprovedByName
        {
            get { return approvedbyname; }
            set { approvedbyname = value; }
        }
    }
}
