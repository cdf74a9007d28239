/*
 * Describes one step in a routing version. It holds the step's serial number, stage and step
 * labels, the process, its path information, and the currency, party branch, work center and
 * rate-unit references. It also carries a location-type code, a rate, a lead time with its unit,
 * and the list of RoutingOperationReport entries for the step. RoutingVersionReport in turn holds
 * a list of these details, which gives a three-level nesting. No property computes or validates
 * anything.
 */
namespace TalraVia.Poco.Reporting 
{
	using System.Collections.Generic;
	using Evrenia.AdminDAL.Poco.Reporting;
	using Evrenia.AccountsDAL.Poco.Reporting;
	using Evrenia.FrameworkDAL.Poco.Reporting;

	public class RoutingVersionDetailReport 
	{
		private int id;
		private short slno;
		private string stage;
		private string step;
		private ProcessReport process;
		/// <summary>
		/// PathSlNo, PathType and Path describe the step's path as a short, a byte code and a
		/// string, each stored as given.
		/// </summary>
		private short pathslno;
		private byte pathtype;
		private string path;
		/// <summary>
		/// SplitOrMergeSlNos holds serial numbers as a single string; this class does not parse or
		/// check it against the SlNo values of other details.
		/// </summary>
		private string splitormergeslnos;
		private CurrencyReport currency;
		private PartyBranchReport partybranch;
		private WorkCenterReport workcenter;
		private UOMReport rateperuom;
		private byte locationtype;
		private double rate;
		/// <summary>
		/// ManufacturingLeadTime is stored here independently of the lead times on the contained
		/// operations, and is not summed from them.
		/// </summary>
		private double manufacturingleadtime;
		private byte leadtimeuom;
		/// <summary>
		/// The operation list is null until assigned, and the setter stores the given reference as
		/// is.
		/// </summary>
		private IList<RoutingOperationReport> routingoperationarray;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual short SlNo 
		{
			get { return this.slno; }
			set { this.slno = value; }
		}

		public virtual string Stage 
		{
			get { return this.stage; }
			set { this.stage = value; }
		}

		public virtual string Step 
		{
			get { return this.step; }
			set { this.step = value; }
		}

		public virtual ProcessReport Process 
		{
			get { return this.process; }
			set { this.process = value; }
		}

		public virtual short PathSlNo 
		{
			get { return this.pathslno; }
			set { this.pathslno = value; }
		}

		public virtual byte PathType 
		{
			get { return this.pathtype; }
			set { this.pathtype = value; }
		}

		public virtual string Path 
		{
			get { return this.path; }
			set { this.path = value; }
		}

		public virtual string SplitOrMergeSlNos 
		{
			get { return this.splitormergeslnos; }
			set { this.splitormergeslnos = value; }
		}

		public virtual CurrencyReport Currency 
		{
			get { return this.currency; }
			set { this.currency = value; }
		}

		public virtual PartyBranchReport PartyBranch 
		{
			get { return this.partybranch; }
			set { this.partybranch = value; }
		}

		public virtual WorkCenterReport WorkCenter 
		{
			get { return this.workcenter; }
			set { this.workcenter = value; }
		}

		public virtual UOMReport RatePerUOM 
		{
			get { return this.rateperuom; }
			set { this.rateperuom = value; }
		}

		public virtual byte LocationType 
		{
			get { return this.locationtype; }
			set { this.locationtype = value; }
		}

		public virtual double Rate 
		{
			get { return this.rate; }
			set { this.rate = value; }
		}

		public virtual double ManufacturingLeadTime 
		{
			get { return this.manufacturingleadtime; }
			set { this.manufacturingleadtime = value; }
		}

		public virtual byte LeadTimeUOM 
		{
			get { return this.leadtimeuom; }
			set { this.leadtimeuom = value; }
		}

		public virtual IList<RoutingOperationReport> RoutingOperationArray 
		{
			get { return this.routingoperationarray; }
			set { this.routingoperationarray = value; }
		}
	}

}
