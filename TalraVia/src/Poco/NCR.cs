/*
 * Holds one NCR record as plain state, with no logic of its own: each field sits behind a virtual
 * get/set property that stores and returns the value unchanged, with no checks. Related records
 * are linked by direct references (employees, work center, process, voucher, defect), except one
 * link held as an Entity type plus an int id. Line items sit in NCRMaterialArray, and each
 * NCRMaterial points back through its NCR property. Nothing here keeps the two directions in step,
 * so callers must set both. Nothing recomputes the stored totals from the lines either.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.Gcm;
using Evrenia.PayrollDAL.Poco;
namespace TalraVia.Poco
{
	/// <summary>
	/// Inherits GB4Transaction, and every member declared here is a field with a matching virtual
	/// property, so a derived class can override any accessor.
	/// </summary>
	public class NCR : GB4Transaction
	{
		private int id;
		private BIZTransactionType biztransactiontype;
		private OrganizationUnit ou;
		private string number;
		/// <summary>
		/// DateTime fields that are never assigned hold DateTime.MinValue rather than null, so an
		/// unset date cannot be told apart from that value here.
		/// </summary>
		private System.DateTime date;
		private string referencenumber;
		private System.DateTime referencedate;
		private Gcm suppliercategory;
		private Gcm partprocesscategory;
		/// <summary>
		/// Kept as a byte, not a bool, so any value from 0 to 255 is accepted; the class gives no
		/// meaning to particular values.
		/// </summary>
		private byte ismaterialrelated;
		/// <summary>
		/// Together with objecttype, this names a related record by type and numeric id instead of
		/// a reference; nothing checks that the id exists for that type.
		/// </summary>
		private int objectid;
		private Entity objecttype;
		private PartyBranch partybranch;
		private System.DateTime senton;
		private TalraVia.Poco.WorkCenter workcenter;
		private TalraVia.Poco.Process process;
		private Employee employee;
		private TalraVia.Poco.Allocation allocation;
		private Employee observedby;
		private System.DateTime observedon;
		/// <summary>
		/// The four totals are plain stored numbers; for example, adding a line whose NCRValue is
		/// 50 leaves TotalNCRValue unchanged until a caller assigns it.
		/// </summary>
		private double totalncrvalue;
		private double totalrejectionvalue;
		private double totalreworkvalue;
		private double totalothervalue;
		/// <summary>
		/// Status is a raw byte code with no transitions enforced, so any value can be set in any
		/// order.
		/// </summary>
		private byte ncrstatus;
		/// <summary>
		/// Raised, approved and closed by are independent references; setting ClosedBy does not set
		/// ClosedOn or change NCRStatus.
		/// </summary>
		private Employee raisedby;
		private Employee approvedby;
		private Employee closedby;
		private System.DateTime closedon;
		private Voucher voucher;
		private string voucherremarks;
		private string problemdescription;
		private System.DateTime correctiveactiontakenon;
		private string correctiveaction;
		private Reason rootcause;
		private string rootcausedescription;
		private byte isdocumentlinked;
		private string documentnumber;
		private string recommendedaction;
		private string standardrequirement;
		private string qacomments;
		private System.DateTime documentdate;
		private TalraVia.Poco.Defect defect;
		private string capfreferencenumber;
		private byte iscorrectiveactionrequired;
		/// <summary>
		/// Starts as null, not an empty list, so code that reads the lines must check for null or
		/// assign a list first.
		/// </summary>
		private IList<TalraVia.Poco.NCRMaterial> ncrmaterialarray;
		public virtual int Id
		{
			get { return id; }
			set { this.id = value; }
		}
		public virtual BIZTransactionType BIZTransactionType
		{
			get { return biztransactiontype; }
			set { this.biztransactiontype = value; }
		}
		public virtual OrganizationUnit OU
		{
			get { return ou; }
			set { this.ou = value; }
		}
		public virtual string Number
		{
			get { return number; }
			set { this.number = value; }
		}
		public virtual System.DateTime Date
		{
			get { return date; }
			set { this.date = value; }
		}
		public virtual string ReferenceNumber
		{
			get { return referencenumber; }
			set { this.referencenumber = value; }
		}
		public virtual System.DateTime ReferenceDate
		{
			get { return referencedate; }
			set { this.referencedate = value; }
		}
		public virtual Gcm SupplierCategory
		{
			get { return suppliercategory; }
			set { this.suppliercategory = value; }
		}
		public virtual Gcm PartProcessCategory
		{
			get { return partprocesscategory; }
			set { this.partprocesscategory = value; }
		}
		public virtual byte IsMaterialRelated
		{
			get { return ismaterialrelated; }
			set { this.ismaterialrelated = value; }
		}
		public virtual int ObjectId
		{
			get { return objectid; }
			set { this.objectid = value; }
		}
		public virtual Entity ObjectType
		{
			get { return objecttype; }
			set { this.objecttype = value; }
		}
		public virtual PartyBranch PartyBranch
		{
			get { return partybranch; }
			set { this.partybranch = value; }
		}
		public virtual System.DateTime Senton
		{
			get { return senton; }
			set { this.senton = value; }
		}
		public virtual TalraVia.Poco.WorkCenter WorkCenter
		{
			get { return workcenter; }
			set { this.workcenter = value; }
		}
		public virtual TalraVia.Poco.Process Process
		{
			get { return process; }
			set { this.process = value; }
		}
		public virtual Employee Employee
		{
			get { return employee; }
			set { this.employee = value; }
		}
		public virtual TalraVia.Poco.Allocation Allocation
		{
			get { return allocation; }
			set { this.allocation = value; }
		}
		public virtual Employee ObservedBy
		{
			get { return observedby; }
			set { this.observedby = value; }
		}
		public virtual System.DateTime ObservedOn
		{
			get { return observedon; }
			set { this.observedon = value; }
		}
		public virtual double TotalNCRValue
		{
			get { return totalncrvalue; }
			set { this.totalncrvalue = value; }
		}
		public virtual double TotalRejectionValue
		{
			get { return totalrejectionvalue; }
			set { this.totalrejectionvalue = value; }
		}
		public virtual double TotalReworkValue
		{
			get { return totalreworkvalue; }
			set { this.totalreworkvalue = value; }
		}
		public virtual double TotalOtherValue
		{
			get { return totalothervalue; }
			set { this.totalothervalue = value; }
		}
		public virtual byte NCRStatus
		{
			get { return ncrstatus; }
			set { this.ncrstatus = value; }
		}
		public virtual Employee RaisedBy
		{
			get { return raisedby; }
			set { this.raisedby = value; }
		}
		public virtual Employee ApprovedBy
		{
			get { return approvedby; }
			set { this.approvedby = value; }
		}
		public virtual Employee ClosedBy
		{
			get { return closedby; }
			set { this.closedby = value; }
		}
		public virtual System.DateTime ClosedOn
		{
			get { return closedon; }
			set { this.closedon = value; }
		}
		public virtual Voucher Voucher
		{
			get { return voucher; }
			set { this.voucher = value; }
		}
		public virtual string VoucherRemarks
		{
			get { return voucherremarks; }
			set { this.voucherremarks = value; }
		}
		public virtual string ProblemDescription
		{
			get { return problemdescription; }
			set { this.problemdescription = value; }
		}
		public virtual System.DateTime CorrectiveActionTakenOn
		{
			get { return correctiveactiontakenon; }
			set { this.correctiveactiontakenon = value; }
		}
		public virtual string CorrectiveAction
		{
			get { return correctiveaction; }
			set { this.correctiveaction = value; }
		}
		public virtual Reason RootCause
		{
			get { return rootcause; }
			set { this.rootcause = value; }
		}
		public virtual string RootCauseDescription
		{
			get { return rootcausedescription; }
			set { this.rootcausedescription = value; }
		}
		/// <summary>
		/// Adding an NCRMaterial here does not set that material's NCR property, and setting that
		/// property does not add the material here.
		/// </summary>
		public virtual IList<TalraVia.Poco.NCRMaterial> NCRMaterialArray
		{
			get { return ncrmaterialarray; }
			set { this.ncrmaterialarray = value; }
		}
		public virtual byte IsDocumentLinked
		{
			get { return isdocumentlinked; }
			set { this.isdocumentlinked = value; }
		}
		public virtual string DocumentNumber
		{
			get { return documentnumber; }
			set { this.documentnumber = value; }
		}
		public virtual string RecommendedAction
		{
			get { return recommendedaction; }
			set { this.recommendedaction = value; }
		}
		public virtual string StandardRequirement
		{
			get { return standardrequirement; }
			set { this.standardrequirement = value; }
		}
		public virtual string QAComments
		{
			get { return qacomments; }
			set { this.qacomments = value; }
		}
		public virtual System.DateTime DocumentDate
		{
			get { return documentdate; }
			set { this.documentdate = value; }
		}
		public virtual TalraVia.Poco.Defect Defect
		{
			get { return defect; }
			set { this.defect = value; }
		}
		public virtual string CAPFReferenceNumber
		{
			get { return capfreferencenumber; }
			set { this.capfreferencenumber = value; }
		}
		/// <summary>
		/// Byte flag like the others; no check ties it to CorrectiveAction or
		/// CorrectiveActionTakenOn being filled in.
		/// </summary>
		public virtual byte IsCorrectiveActionRequired
		{
			get { return iscorrectiveactionrequired; }
			set { this.iscorrectiveactionrequired = value; }
		}
	}
}
