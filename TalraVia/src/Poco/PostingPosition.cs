/*
 * Holds one posting record for an employee, as a transaction object that derives from
 * GB4Transaction. It carries planned and actual date ranges, exit and re-entry dates, status and
 * first-hitch values, numbering and reference details, and the employee, shift pattern, unit,
 * period, party and branch. It also carries approval data. Neighbouring postings are linked by
 * integer ids, not object references, and every property only reads or writes its backing field.
 */
using System;
using System.Xml.Serialization;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.PayrollDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Gcm;
using Evrenia.FrameworkDAL.Poco.User;


namespace TalraVia.Poco {
 	public class PostingPosition : GB4Transaction {
		private int id;
		/// <summary>
		/// A short serial number. Nothing here assigns or increments it, so it holds whatever the
		/// caller sets.
		/// </summary>
		private short hitchslno;
		/// <summary>
		/// Planned and actual ranges are kept in separate fields. Setting FromDate or ToDate leaves
		/// PlanFromDate and PlanToDate unchanged, and nothing checks that a from date comes before
		/// its to date.
		/// </summary>
		private DateTime planfromdate;
		private DateTime plantodate;
		private DateTime fromdate;
		private DateTime todate;
		private byte postingstatus;
		/// <summary>
		/// These dates are non-nullable, so a date that is not yet known reads as
		/// DateTime.MinValue.
		/// </summary>
		private DateTime plannedexitdate;
		private DateTime plannedreentrydate;
		private DateTime actualexitdate;
		private DateTime actualreentrydate;
		private string remarks;
		private int referenceid;
		private string postingnumber;
		private DateTime postingdate;
		private string referencenumber;
		private DateTime referencedate;
		private string partyreferencenumber;
		private DateTime partyreferencedate;
		/// <summary>
		/// Exposed through the MMDetail property.
		/// </summary>
		private MMDetail mmmdetail;
		private Employee employee;
		/// <summary>
		/// Previous and next postings are stored as plain ints that default to 0, not as object
		/// references. Following the chain means looking up each id, and an unset link reads as 0.
		/// </summary>
		private int previouspostingpositionid;
		private int nextpostingpositionid;
		private ShiftPattern shiftpattern;
		private OrganizationUnit ou;
		private Period period;
		private BIZTransactionType biztransactiontype;
		private Party party;
		private PartyBranch partybranch;
		private Gcm worktype;
		private Gcm postingtype;
		/// <summary>
		/// A byte, not a bool, so any value from 0 to 255 can be stored.
		/// </summary>
		private byte isfirsthitch;
		/// <summary>
		/// The approval rate, date and user are independent fields. Setting one does not fill the
		/// others.
		/// </summary>
		private double approvedrate;
		private DateTime approveddate;
		private User approvedby;
		/// <summary>
		/// The department is stored as an int id, unlike most linked records here, which are object
		/// references.
		/// </summary>
		private int departmentid;

	#region Virtual Members

	public virtual Gcm WorkType {
		get {return worktype;}
		set {worktype = value;}
	}

	public virtual Gcm PostingType {
		get {return postingtype;}
		set {postingtype = value;}
	}
	public virtual byte IsFirstHitch {
		get {return isfirsthitch;}
		set {isfirsthitch = value;}
	}

	public virtual double ApprovedRate {
		get {return approvedrate;}
		set {approvedrate = value;}
	}

	public virtual DateTime ApprovedDate {
		get {return approveddate;}
		set {approveddate = value;}
	}

	public virtual User ApprovedBy {
		get {return approvedby;}
		set {approvedby = value;}
	}
	public virtual int DepartmentId {
		get {return departmentid;}
		set {departmentid = value;}
	}

	

	public virtual int Id {
		get {return id;}
		set {id = value;}
	}
	public virtual short HitchSlno {
		get {return hitchslno;}
		set {hitchslno = value;}
	}

	public virtual DateTime PlanFromDate {
		get {return planfromdate;}
		set {planfromdate = value;}
	}

	public virtual DateTime PlanToDate {
		get {return plantodate;}
		set {plantodate = value;}
	}

	public virtual DateTime FromDate {
		get {return fromdate;}
		set {fromdate = value;}
	}

	public virtual DateTime ToDate {
		get {return todate;}
		set {todate = value;}
	}

	public virtual byte PostingStatus {
		get {return postingstatus;}
		set {postingstatus = value;}
	}

	public virtual DateTime PlannedExitDate {
		get {return plannedexitdate;}
		set {plannedexitdate = value;}
	}

	public virtual DateTime PlannedReentryDate {
		get {return plannedreentrydate;}
		set {plannedreentrydate = value;}
	}

	public virtual DateTime ActualExitDate {
		get {return actualexitdate;}
		set {actualexitdate = value;}
	}

	public virtual DateTime ActualReentryDate {
		get {return actualreentrydate;}
		set {actualreentrydate = value;}
	}

	public virtual string Remarks {
		get {return remarks;}
		set {remarks = value;}
	}

	public virtual int ReferenceId {
		get {return referenceid;}
		set {referenceid = value;}
	}

	public virtual string PostingNumber {
		get {return postingnumber;}
		set {postingnumber = value;}
	}

	public virtual DateTime PostingDate {
		get {return postingdate;}
		set {postingdate = value;}
	}

	public virtual string ReferenceNumber {
		get {return referencenumber;}
		set {referencenumber = value;}
	}

	public virtual DateTime ReferenceDate {
		get {return referencedate;}
		set {referencedate = value;}
	}

	public virtual string PartyReferenceNumber {
		get {return partyreferencenumber;}
		set {partyreferencenumber = value;}
	}

	public virtual DateTime PartyReferenceDate {
		get {return partyreferencedate;}
		set {partyreferencedate = value;}
	}

	public virtual MMDetail MMDetail {
		get {return mmmdetail;}
		set {mmmdetail = value;}
	}

	public virtual Employee Employee {
		get {return employee;}
		set {employee = value;}
	}

	public virtual int PreviousPostingPositionId {
		get {return previouspostingpositionid;}
		set {previouspostingpositionid = value;}
	}

	public virtual int NextPostingPositionId {
		get {return nextpostingpositionid;}
		set {nextpostingpositionid = value;}
	}

	public virtual ShiftPattern ShiftPattern {
		get {return shiftpattern;}
		set {shiftpattern = value;}
	}

	public virtual OrganizationUnit OU {
		get {return ou;}
		set {ou = value;}
	}

	public virtual Period Period {
		get {return period;}
		set {period = value;}
	}

	public virtual BIZTransactionType BIZTransactionType {
		get {return biztransactiontype;}
		set {biztransactiontype = value;}
	}

	public virtual Party Party {
		get {return party;}
		set {party = value;}
	}

	public virtual PartyBranch PartyBranch {
		get {return partybranch;}
		set {partybranch = value;}
	}
		#endregion
		/// <summary>
		/// Leaves references null, numbers at 0 and dates at DateTime.MinValue.
		/// </summary>
		public PostingPosition() {}
	}
}
