/*
 * Holds one flattened NCR report row. It covers the NCR header (numbers, dates, status, the people
 * who raised, observed, approved and closed it, and values by category), one material line (item,
 * SKU, quantities, rate, defect and reason) and one action line (nature, type, quantity,
 * assignment, plan and due dates), plus a list of NCRRCADTO entries. Every scalar is a private
 * field behind a pass-through property with no checks and no derived values. Ids and quantities
 * start at 0, dates at DateTime.MinValue and strings at null, except for three strings that start
 * empty, DefectId, which starts at -1, and the list, which is created empty.
 */
namespace TalraVia.DTO.NCR
{
    using System;
    using Evrenia.DevadminDAL.DTO.Base; using System.Collections.Generic;
    /// <summary>
    /// Derives from ReportPaginationDTO, so any paging members of that base are set on the same
    /// object as the NCR row values below.
    /// </summary>
    public class NCRReportDTO:ReportPaginationDTO
    {
		int ncrid;

		public int NCRId { get { return this.ncrid; } set { this.ncrid = value; } }
		int ncrobjectid;

		public int NCRObjectId { get { return this.ncrobjectid; } set { this.ncrobjectid = value; } }
		int biztransactiontypeid;

		/// <summary>
		/// The transaction type, like most references here, is carried as an id plus a code and a
		/// name; the three are set independently, so nothing keeps the text matching the id.
		/// </summary>
		public int BIZTransactionTypeId { get { return this.biztransactiontypeid; } set { this.biztransactiontypeid = value; } }
		string biztransactiontypecode;

		public string BIZTransactionTypeCode { get { return this.biztransactiontypecode; } set { this.biztransactiontypecode = value; } }
		string biztransactiontypename;

		public string BIZTransactionTypeName { get { return this.biztransactiontypename; } set { this.biztransactiontypename = value; } }
		int ouid;

		public int OUId { get { return this.ouid; } set { this.ouid = value; } }
		string oucode;

		public string OUCode { get { return this.oucode; } set { this.oucode = value; } }
		string ouname;

		public string OUName { get { return this.ouname; } set { this.ouname = value; } }
		/// <summary>
		/// NCRNumber and NCRReferenceNumber, with their dates, are independent values; no format or
		/// uniqueness is enforced on either number here.
		/// </summary>
		string ncrnumber;

		public string NCRNumber { get { return this.ncrnumber; } set { this.ncrnumber = value; } }
		/// <summary>
		/// NCRDate and every other DateTime member is non-nullable, so an unassigned date reads as
		/// DateTime.MinValue and can only be told apart from a real date by comparing against that
		/// value.
		/// </summary>
		DateTime ncrdate;

		public DateTime NCRDate { get { return this.ncrdate; } set { this.ncrdate = value; } }
		string ncrreferencenumber;

		public string NCRReferenceNumber { get { return this.ncrreferencenumber; } set { this.ncrreferencenumber = value; } }
		DateTime ncrreferencedate;

		public DateTime NCRReferenceDate { get { return this.ncrreferencedate; } set { this.ncrreferencedate = value; } }
		int suppliercategoryid;

		public int SupplierCategoryId { get { return this.suppliercategoryid; } set { this.suppliercategoryid = value; } }
		string suppliercategorycode;

		public string SupplierCategoryCode { get { return this.suppliercategorycode; } set { this.suppliercategorycode = value; } }
		string suppliercategoryname;

		public string SupplierCategoryName { get { return this.suppliercategoryname; } set { this.suppliercategoryname = value; } }
		int partprocesscategoryid;

		public int PartProcessCategoryId { get { return this.partprocesscategoryid; } set { this.partprocesscategoryid = value; } }
		string partprocesscategorycode;

		public string PartProcessCategoryCode { get { return this.partprocesscategorycode; } set { this.partprocesscategorycode = value; } }

		/// <summary>
		/// ItemDrawingNumber is its own plain string that starts null; it is not derived from the
		/// part process category fields around it.
		/// </summary>
		string itemdrawingnumber;
		public string ItemDrawingNumber { get { return this.itemdrawingnumber; } set { this.itemdrawingnumber = value; } }

		string partprocesscategoryname;

		public string PartProcessCategoryName { get { return this.partprocesscategoryname; } set { this.partprocesscategoryname = value; } }
		/// <summary>
		/// NCRIsMaterialRelated, like the other NCRIs flags, is an int rather than a bool, so this
		/// class accepts any integer and does not limit it to 0 or 1.
		/// </summary>
		int ncrismaterialrelated;

		public int NCRIsMaterialRelated { get { return this.ncrismaterialrelated; } set { this.ncrismaterialrelated = value; } }
		int objecttypeid;

		public int ObjectTypeId { get { return this.objecttypeid; } set { this.objecttypeid = value; } }
		string objecttypecode;

		public string ObjectTypeCode { get { return this.objecttypecode; } set { this.objecttypecode = value; } }
		string objecttypename;

		public string ObjectTypeName { get { return this.objecttypename; } set { this.objecttypename = value; } }
		int partybranchid;

		public int PartyBranchId { get { return this.partybranchid; } set { this.partybranchid = value; } }
		string partybranchcode;

		public string PartyBranchCode { get { return this.partybranchcode; } set { this.partybranchcode = value; } }
		string partybranchname;

		public string PartyBranchName { get { return this.partybranchname; } set { this.partybranchname = value; } }

		/// <summary>
		/// WorkCenterNames, PartyBranchIds and PartyBranchNames are separate members from the
		/// singular WorkCenterName, PartyBranchId and PartyBranchName; setting one member of such a
		/// pair leaves the other unchanged.
		/// </summary>
		string workcenternames;
		public string WorkCenterNames { get { return this.workcenternames; } set { this.workcenternames = value; } }

		int partybranchids;
		public int PartyBranchIds { get { return this.partybranchids; } set { this.partybranchids = value; } }

		string partybranchnames;
		public string PartyBranchNames { get { return this.partybranchnames; } set { this.partybranchnames = value; } }

		string partybranchpartycode;
		public string PartyBranchPartyCode { get { return this.partybranchpartycode; } set { this.partybranchpartycode = value; } }

		string partybranchpartyname;
		public string PartyBranchPartyName { get { return this.partybranchpartyname; } set { this.partybranchpartyname = value; } }

		DateTime ncrsenton;

		public DateTime NCRSenton { get { return this.ncrsenton; } set { this.ncrsenton = value; } }
		int workcenterid;

		public int WorkCenterId { get { return this.workcenterid; } set { this.workcenterid = value; } }
		string workcentercode;

		public string WorkCenterCode { get { return this.workcentercode; } set { this.workcentercode = value; } }
		string workcentername;

		public string WorkCenterName { get { return this.workcentername; } set { this.workcentername = value; } }
		int processid;

		public int ProcessId { get { return this.processid; } set { this.processid = value; } }
		string processcode;

		public string ProcessCode { get { return this.processcode; } set { this.processcode = value; } }
		string processname;

		public string ProcessName { get { return this.processname; } set { this.processname = value; } }
		int employeeid;

		public int EmployeeId { get { return this.employeeid; } set { this.employeeid = value; } }
		string employeecode;

		public string EmployeeCode { get { return this.employeecode; } set { this.employeecode = value; } }
		string employeename;

		public string EmployeeName { get { return this.employeename; } set { this.employeename = value; } }
		int allocationid;

		public int AllocationId { get { return this.allocationid; } set { this.allocationid = value; } }
		int observedbyid;

		public int ObservedById { get { return this.observedbyid; } set { this.observedbyid = value; } }
		string observedbycode;

		public string ObservedByCode { get { return this.observedbycode; } set { this.observedbycode = value; } }
		string observedbyname;

		public string ObservedByName { get { return this.observedbyname; } set { this.observedbyname = value; } }
		DateTime ncrobservedon;

		public DateTime NCRObservedOn { get { return this.ncrobservedon; } set { this.ncrobservedon = value; } }
		/// <summary>
		/// The four header totals are stored separately. NCRTotalNCRValue is not computed from the
		/// rejection, rework and other values, so a caller that changes one total must update the
		/// others itself.
		/// </summary>
		decimal ncrtotalncrvalue;

		public decimal NCRTotalNCRValue { get { return this.ncrtotalncrvalue; } set { this.ncrtotalncrvalue = value; } }
		decimal ncrtotalrejectionvalue;

		public decimal NCRTotalRejectionValue { get { return this.ncrtotalrejectionvalue; } set { this.ncrtotalrejectionvalue = value; } }
		decimal ncrtotalreworkvalue;

		public decimal NCRTotalReworkValue { get { return this.ncrtotalreworkvalue; } set { this.ncrtotalreworkvalue = value; } }
		decimal ncrtotalothervalue;

		public decimal NCRTotalOtherValue { get { return this.ncrtotalothervalue; } set { this.ncrtotalothervalue = value; } }
		/// <summary>
		/// NCRNCRStatus is a raw int, and this class places no restriction on which values it may
		/// hold.
		/// </summary>
		int ncrncrstatus;

		public int NCRNCRStatus { get { return this.ncrncrstatus; } set { this.ncrncrstatus = value; } }
		int raisedbyid;

		/// <summary>
		/// RaisedBy, ApprovedBy and ClosedBy each carry an id, a code and a name. ClosedById and
		/// NCRClosedOn are set independently, so a row can hold a closer with a MinValue close
		/// date, or a close date with a zero closer id.
		/// </summary>
		public int RaisedById { get { return this.raisedbyid; } set { this.raisedbyid = value; } }
		string raisedbycode;

		public string RaisedByCode { get { return this.raisedbycode; } set { this.raisedbycode = value; } }
		string raisedbyname;

		public string RaisedByName { get { return this.raisedbyname; } set { this.raisedbyname = value; } }
		int approvedbyid;

		public int ApprovedById { get { return this.approvedbyid; } set { this.approvedbyid = value; } }
		string approvedbycode;

		public string ApprovedByCode { get { return this.approvedbycode; } set { this.approvedbycode = value; } }
		string approvedbyname;

		public string ApprovedByName { get { return this.approvedbyname; } set { this.approvedbyname = value; } }
		int closedbyid;

		public int ClosedById { get { return this.closedbyid; } set { this.closedbyid = value; } }
		string closedbycode;

		public string ClosedByCode { get { return this.closedbycode; } set { this.closedbycode = value; } }
		string closedbyname;

		public string ClosedByName { get { return this.closedbyname; } set { this.closedbyname = value; } }
		DateTime ncrclosedon;

		public DateTime NCRClosedOn { get { return this.ncrclosedon; } set { this.ncrclosedon = value; } }
		/// <summary>
		/// VoucherId and VoucherVoucherNumber are independent; the number is not looked up from the
		/// id.
		/// </summary>
		int voucherid;

		public int VoucherId { get { return this.voucherid; } set { this.voucherid = value; } }
		string vouchervouchernumber;

		public string VoucherVoucherNumber { get { return this.vouchervouchernumber; } set { this.vouchervouchernumber = value; } }
		string ncrvoucherremarks;

		public string NCRVoucherRemarks { get { return this.ncrvoucherremarks; } set { this.ncrvoucherremarks = value; } }
		string ncrproblemdescription;

		public string NCRProblemDescription { get { return this.ncrproblemdescription; } set { this.ncrproblemdescription = value; } }
		DateTime ncrcorrectiveactiontakenon;

		public DateTime NCRCorrectiveActionTakenOn { get { return this.ncrcorrectiveactiontakenon; } set { this.ncrcorrectiveactiontakenon = value; } }
		string ncrcorrectiveaction;

		public string NCRCorrectiveAction { get { return this.ncrcorrectiveaction; } set { this.ncrcorrectiveaction = value; } }
		int rootcauseid;

		public int RootCauseId { get { return this.rootcauseid; } set { this.rootcauseid = value; } }
		string rootcausecode;

		public string RootCauseCode { get { return this.rootcausecode; } set { this.rootcausecode = value; } }
		string rootcausename;

		public string RootCauseName { get { return this.rootcausename; } set { this.rootcausename = value; } }
		string ncrrootcausedescription;

		public string NCRRootCauseDescription { get { return this.ncrrootcausedescription; } set { this.ncrrootcausedescription = value; } }
		/// <summary>
		/// NCRIsDocumentLinked is an int flag stored apart from NCRDocumentNumber and
		/// NCRDocumentDate, so a nonzero flag does not ensure that a number is present.
		/// </summary>
		int ncrisdocumentlinked;

		public int NCRIsDocumentLinked { get { return this.ncrisdocumentlinked; } set { this.ncrisdocumentlinked = value; } }
		string ncrdocumentnumber;

		public string NCRDocumentNumber { get { return this.ncrdocumentnumber; } set { this.ncrdocumentnumber = value; } }

		/// <summary>
		/// Unlike the other strings, this one and the next two start as empty strings, so reading
		/// them on a fresh instance gives "" rather than null.
		/// </summary>
		string ncrrecommendedaction = "";

		public string NCRRecommendedAction { get { return this.ncrrecommendedaction; } set { this.ncrrecommendedaction = value; } }

		string ncrstandardrequirement = "";

		public string NCRStandardRequirement { get { return this.ncrstandardrequirement; } set { this.ncrstandardrequirement = value; } }

		string ncrqacomments = "";

		public string NCRQAComments { get { return this.ncrqacomments; } set { this.ncrqacomments = value; } }

		DateTime ncrdocumentdate;

		public DateTime NCRDocumentDate { get { return this.ncrdocumentdate; } set { this.ncrdocumentdate = value; } }

		/// <summary>
		/// DefectId is the only id in this class with an initializer: it starts at -1 instead of 0.
		/// A row whose defect was never assigned therefore carries -1, and code that tests for an
		/// unset defect must account for that starting value.
		/// </summary>
		int defectid = -1;

		public int DefectId { get { return this.defectid; } set { this.defectid = value; } }

		string defectcode;

		public string DefectCode { get { return this.defectcode; } set { this.defectcode = value; } }
		string defectname;

		public string DefectName { get { return this.defectname; } set { this.defectname = value; } }
		/// <summary>
		/// The material fields from here to NCRMaterialRemarks describe a single material entry per
		/// instance; this class has no collection of materials.
		/// </summary>
		int ncrmaterialslno;

		public int NCRMaterialSlNo { get { return this.ncrmaterialslno; } set { this.ncrmaterialslno = value; } }
		int itemid;

		public int ItemId { get { return this.itemid; } set { this.itemid = value; } }
		string itemcode;

		public string ItemCode { get { return this.itemcode; } set { this.itemcode = value; } }
		string itemname;

		public string ItemName { get { return this.itemname; } set { this.itemname = value; } }
		int skuid;

		public int SKUId { get { return this.skuid; } set { this.skuid = value; } }
		string skuname;

		public string SKUName { get { return this.skuname; } set { this.skuname = value; } }
		string skucode;

		public string SKUCode { get { return this.skucode; } set { this.skucode = value; } }
		/// <summary>
		/// The material's NCR, rejected, rework and other quantities, and NCRMaterialNCRValue, are
		/// stored as given. This class does not check that the parts add up to the NCR quantity or
		/// that the value equals quantity times rate.
		/// </summary>
		decimal ncrmaterialncrquantity;

		public decimal NCRMaterialNCRQuantity { get { return this.ncrmaterialncrquantity; } set { this.ncrmaterialncrquantity = value; } }
		decimal ncrmaterialrejectedquantity;

		public decimal NCRMaterialRejectedQuantity { get { return this.ncrmaterialrejectedquantity; } set { this.ncrmaterialrejectedquantity = value; } }
		decimal ncrmaterialreworkquantity;

		public decimal NCRMaterialReworkQuantity { get { return this.ncrmaterialreworkquantity; } set { this.ncrmaterialreworkquantity = value; } }
		decimal ncrmaterialotherquantity;

		public decimal NCRMaterialOtherQuantity { get { return this.ncrmaterialotherquantity; } set { this.ncrmaterialotherquantity = value; } }
		decimal ncrmaterialrate;

		public decimal NCRMaterialRate { get { return this.ncrmaterialrate; } set { this.ncrmaterialrate = value; } }
		decimal ncrmaterialncrvalue;

		public decimal NCRMaterialNCRValue { get { return this.ncrmaterialncrvalue; } set { this.ncrmaterialncrvalue = value; } }
		string ncrmaterialncrstage;

		public string NCRMaterialNCRStage { get { return this.ncrmaterialncrstage; } set { this.ncrmaterialncrstage = value; } }
		string ncrmaterialncrdetails;

		public string NCRMaterialNCRDetails { get { return this.ncrmaterialncrdetails; } set { this.ncrmaterialncrdetails = value; } }
		/// <summary>
		/// ReasonId with its code and name is separate from DefectId and RootCauseId, and each of
		/// the three is set on its own.
		/// </summary>
		int reasonid;

		public int ReasonId { get { return this.reasonid; } set { this.reasonid = value; } }
		string reasoncode;

		public string ReasonCode { get { return this.reasoncode; } set { this.reasoncode = value; } }
		string reasonname;

		public string ReasonName { get { return this.reasonname; } set { this.reasonname = value; } }
		string ncrmaterialremarks;

		public string NCRMaterialRemarks { get { return this.ncrmaterialremarks; } set { this.ncrmaterialremarks = value; } }
		/// <summary>
		/// The action fields, from NCRActionId to NCRActionRemarks, likewise describe one action
		/// per instance.
		/// </summary>
		int ncractionid;

		public int NCRActionId { get { return this.ncractionid; } set { this.ncractionid = value; } }
		int ncractionslno;

		public int NCRActionSlno { get { return this.ncractionslno; } set { this.ncractionslno = value; } }
		int ncractionnature;

		public int NCRActionNature { get { return this.ncractionnature; } set { this.ncractionnature = value; } }
		int ncractionactiontype;

		public int NCRActionActionType { get { return this.ncractionactiontype; } set { this.ncractionactiontype = value; } }
		string ncractionparticulars;

		public string NCRActionParticulars { get { return this.ncractionparticulars; } set { this.ncractionparticulars = value; } }
		string ncractionreferencenumber;

		public string NCRActionReferenceNumber { get { return this.ncractionreferencenumber; } set { this.ncractionreferencenumber = value; } }
		DateTime ncractionreferencedate;

		public DateTime NCRActionReferenceDate { get { return this.ncractionreferencedate; } set { this.ncractionreferencedate = value; } }
		decimal ncractionquantity;

		public decimal NCRActionQuantity { get { return this.ncractionquantity; } set { this.ncractionquantity = value; } }
		decimal ncractionrate;

		public decimal NCRActionRate { get { return this.ncractionrate; } set { this.ncractionrate = value; } }
		/// <summary>
		/// NCRActionValue is stored independently of NCRActionQuantity and NCRActionRate, and no
		/// product is computed: a quantity of 2 at a rate of 5 still reads a value of 0 until the
		/// value is set.
		/// </summary>
		decimal ncractionvalues;

		public decimal NCRActionValue { get { return this.ncractionvalues; } set { this.ncractionvalues = value; } }
		decimal ncractionscrapvalue;

		public decimal NCRActionScrapValue { get { return this.ncractionscrapvalue; } set { this.ncractionscrapvalue = value; } }
		
		/// <summary>
		/// AssignToEmployeeId and AssignToEmployeeName are set separately, and
		/// NCRActionAssignToType is not checked against them.
		/// </summary>
		int assigntoemployeeid;

		public int AssignToEmployeeId { get { return this.assigntoemployeeid; } set { this.assigntoemployeeid = value; } }
		string assigntoemployeename;

		public string AssignToEmployeeName { get { return this.assigntoemployeename; } set { this.assigntoemployeename = value; } }
		DateTime ncractionplandate;

		public DateTime NCRActionPlanDate { get { return this.ncractionplandate; } set { this.ncractionplandate = value; } }
		/// <summary>
		/// NCRActionPlanDate and NCRActionActionDueDate are independent; nothing here requires the
		/// due date to fall after the plan date.
		/// </summary>
		DateTime ncractionactionduedate;

		public DateTime NCRActionActionDueDate { get { return this.ncractionactionduedate; } set { this.ncractionactionduedate = value; } }
		int ncractionactionstatus;

		public int NCRActionActionStatus { get { return this.ncractionactionstatus; } set { this.ncractionactionstatus = value; } }
		int ncractionassigntotype;

		public int NCRActionAssignToType { get { return this.ncractionassigntotype; } set { this.ncractionassigntotype = value; } }
		/// <summary>
		/// A plain string that starts null and has no link to NCRActionReferenceNumber.
		/// </summary>
		string ncrcapfreferencenumber;

		public string NCRCAPFReferenceNumber { get { return this.ncrcapfreferencenumber; } set { this.ncrcapfreferencenumber = value; } }
		string ncractionremarks;

		public string NCRActionRemarks { get { return this.ncractionremarks; } set { this.ncractionremarks = value; } }

		/// <summary>
		/// This int flag has no link to NCRCorrectiveAction or NCRCorrectiveActionTakenOn; setting
		/// it neither clears those values nor requires them.
		/// </summary>
		int ncriscorrectiveactionrequired;

		public int NCRIsCorrectiveActionRequired { get { return this.ncriscorrectiveactionrequired; } set { this.ncriscorrectiveactionrequired = value; } }


		/// <summary>
		/// Separate from NCRMaterialSlNo: the row carries both the material record's id and its
		/// serial number, and each can be set on its own.
		/// </summary>
		int ncrmaterialid;

		public int NCRMaterialId { get { return this.ncrmaterialid; } set { this.ncrmaterialid = value; } }


		/// <summary>
		/// ItemPartyCode and ItemPartyName hold text only; this class has no ItemPartyId member to
		/// pair with them.
		/// </summary>
		string itempartycode;

		public string ItemPartyCode
		{
			get { return this.itempartycode; }
			set { this.itempartycode = value; }
		}

		string itempartyname;

		public string ItemPartyName
		{
			get { return this.itempartyname; }
			set { this.itempartyname = value; }
		}

		/// <summary>
		/// The only collection member. It is created empty, so items can be added without a null
		/// check, but the setter replaces it with whatever list it is given, including null.
		/// </summary>
		IList<NCRRCADTO> ncrrcadtos = new List<NCRRCADTO>();
		public IList<NCRRCADTO> NCRRCADTOs { get { return this.ncrrcadtos; } set { this.ncrrcadtos = value; } }
	}
}
