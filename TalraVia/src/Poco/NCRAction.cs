/*
 * Holds one action line as plain state, with virtual get/set properties and no logic. Each action
 * refers both to its NCR and to the NCRMaterial line it belongs under; nothing checks that the
 * material's own NCR is the same object. The quantity, rate and value numbers are stored
 * separately and never derived from one another.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.CRMDAL.Poco;
using Evrenia.PayrollDAL.Poco;
namespace TalraVia.Poco
{
	public class NCRAction
	{
		private int id;
		/// <summary>
		/// Both parent references are set independently; the action is not added to
		/// NCRMaterial.NCRActionArray when these are assigned.
		/// </summary>
		private TalraVia.Poco.NCR ncr;
		private TalraVia.Poco.NCRMaterial ncrmaterial;
		/// <summary>
		/// A short holds serial numbers from -32768 to 32767; nothing keeps them unique or in
		/// sequence within a material.
		/// </summary>
		private short slno;
		private byte nature;
		private byte actiontype;
		private string particulars;
		private string referencenumber;
		private System.DateTime referencedate;
		/// <summary>
		/// Value is not derived here; with Quantity 10 and Rate 2.5, Value stays at its last
		/// assigned number until a caller sets it, for example to 25.
		/// </summary>
		private double quantity;
		private double rate;
		private double values;
		private double scrapvalue;
		/// <summary>
		/// Assignee type is a raw byte next to three possible assignees (work center, party branch,
		/// employee); setting one does not clear the others.
		/// </summary>
		private byte assigntotype;
		/// <summary>
		/// Unqualified WorkCenter resolves to TalraVia.Poco.WorkCenter, because types in the
		/// enclosing namespace take precedence over those brought in by using directives.
		/// </summary>
		private WorkCenter workcenter;
		private PartyBranch partybranch;
		private Employee assigntoemployee;
		private System.DateTime plandate;
		private System.DateTime actionduedate;
		private byte actionstatus;
		private string remarks;
		private Task task;
		public virtual int Id
		{
			get { return id; }
			set { this.id = value; }
		}
		public virtual TalraVia.Poco.NCRMaterial NCRMaterial
		{
			get { return ncrmaterial; }
			set { this.ncrmaterial = value; }
		}
		public virtual TalraVia.Poco.NCR NCR
		{
			get { return ncr; }
			set { this.ncr = value; }
		}
		public virtual short Slno
		{
			get { return slno; }
			set { this.slno = value; }
		}
		public virtual byte Nature
		{
			get { return nature; }
			set { this.nature = value; }
		}
		public virtual byte ActionType
		{
			get { return actiontype; }
			set { this.actiontype = value; }
		}
		public virtual string Particulars
		{
			get { return particulars; }
			set { this.particulars = value; }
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
		public virtual double Quantity
		{
			get { return quantity; }
			set { this.quantity = value; }
		}
		public virtual double Rate
		{
			get { return rate; }
			set { this.rate = value; }
		}
		/// <summary>
		/// Property Value reads and writes the field named values; both names refer to the same
		/// number.
		/// </summary>
		public virtual double Value
		{
			get { return values; }
			set { this.values = value; }
		}
		public virtual double ScrapValue
		{
			get { return scrapvalue; }
			set { this.scrapvalue = value; }
		}
		public virtual byte AssignToType
		{
			get { return assigntotype; }
			set { this.assigntotype = value; }
		}
		public virtual WorkCenter WorkCenter
		{
			get { return workcenter; }
			set { this.workcenter = value; }
		}
		public virtual PartyBranch PartyBranch
		{
			get { return partybranch; }
			set { this.partybranch = value; }
		}
		public virtual Employee AssignToEmployee
		{
			get { return assigntoemployee; }
			set { this.assigntoemployee = value; }
		}
		public virtual System.DateTime PlanDate
		{
			get { return plandate; }
			set { this.plandate = value; }
		}
		public virtual System.DateTime ActionDueDate
		{
			get { return actionduedate; }
			set { this.actionduedate = value; }
		}
		public virtual byte ActionStatus
		{
			get { return actionstatus; }
			set { this.actionstatus = value; }
		}
		public virtual string Remarks
		{
			get { return remarks; }
			set { this.remarks = value; }
		}
		public virtual Task Task
		{
			get { return task; }
			set { this.task = value; }
		}
	}
}
