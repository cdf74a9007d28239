/*
 * Holds one nesting plan: the sheet item, SKU and lot used, sheet and component weights, wastage,
 * timing figures and approval people, plus its detail lines. Each value sits behind a virtual
 * property with no checks or calculations. Detail lines go in NestingPlanDetailArray and point
 * back through NestingPlanDetail.NestingPlan, which callers must set on both sides.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;
using Evrenia.PayrollDAL.Poco;
namespace TalraVia.Poco
{
	public class NestingPlan : GB4Transaction
	{
		private int id;
		private string code;
		private System.DateTime plandate;
		private byte plantype;
		/// <summary>
		/// Item and SKU here resolve to TalraVia.Poco types, since the enclosing namespace is
		/// searched before the using directives.
		/// </summary>
		private Item sheetitem;
		private SKU sheetsku;
		private TalraVia.Poco.Lot lot;
		private TalraVia.Poco.PackNumber packnumber;
		private string sheetdimension;
		private string referencenumber;
		private System.DateTime referencedate;
		/// <summary>
		/// Weight and wastage figures are stored, not derived; with SheetWeight 100 and
		/// TotalComponentWeight 80, Wastage stays at whatever was assigned rather than becoming 20,
		/// and WastagePercentage likewise stays unset rather than becoming 20.
		/// </summary>
		private double sheetweight;
		private double totalcomponentweight;
		private double wastage;
		private double wastagepercentage;
		private string filereference;
		private string cmsid;
		private Employee planpreparedby;
		private Employee planapprovedby;
		/// <summary>
		/// Nesting, setup and cycle times are shorts, limited to 32767; an int cast down to short
		/// in an unchecked context wraps instead of failing.
		/// </summary>
		private short nestingtime;
		private string remarks;
		private double runlength;
		private short setuptime;
		private short cycletime;
		/// <summary>
		/// Null until assigned, so reading the detail lines of a new plan needs a null check.
		/// </summary>
		private IList<TalraVia.Poco.NestingPlanDetail> nestingplandetailarray;
		public virtual int Id
		{
			get { return id; }
			set { this.id = value; }
		}
		public virtual string Code
		{
			get { return code; }
			set { this.code = value; }
		}
		public virtual System.DateTime PlanDate
		{
			get { return plandate; }
			set { this.plandate = value; }
		}
		public virtual byte PlanType
		{
			get { return plantype; }
			set { this.plantype = value; }
		}
		public virtual Item SheetItem
		{
			get { return sheetitem; }
			set { this.sheetitem = value; }
		}
		public virtual SKU SheetSKU
		{
			get { return sheetsku; }
			set { this.sheetsku = value; }
		}
		public virtual TalraVia.Poco.Lot Lot
		{
			get { return lot; }
			set { this.lot = value; }
		}
		public virtual TalraVia.Poco.PackNumber PackNumber
		{
			get { return packnumber; }
			set { this.packnumber = value; }
		}
		public virtual string SheetDimension
		{
			get { return sheetdimension; }
			set { this.sheetdimension = value; }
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
		public virtual double SheetWeight
		{
			get { return sheetweight; }
			set { this.sheetweight = value; }
		}
		public virtual double TotalComponentWeight
		{
			get { return totalcomponentweight; }
			set { this.totalcomponentweight = value; }
		}
		public virtual double Wastage
		{
			get { return wastage; }
			set { this.wastage = value; }
		}
		public virtual double WastagePercentage
		{
			get { return wastagepercentage; }
			set { this.wastagepercentage = value; }
		}
		public virtual string FileReference
		{
			get { return filereference; }
			set { this.filereference = value; }
		}
		public virtual string CMSID
		{
			get { return cmsid; }
			set { this.cmsid = value; }
		}
		public virtual Employee PlanPreparedBy
		{
			get { return planpreparedby; }
			set { this.planpreparedby = value; }
		}
		public virtual Employee PlanApprovedBy
		{
			get { return planapprovedby; }
			set { this.planapprovedby = value; }
		}
		public virtual short NestingTime
		{
			get { return nestingtime; }
			set { this.nestingtime = value; }
		}
		public virtual string Remarks
		{
			get { return remarks; }
			set { this.remarks = value; }
		}
		public virtual double RunLength
		{
			get { return runlength; }
			set { this.runlength = value; }
		}
		public virtual short SetUpTime
		{
			get { return setuptime; }
			set { this.setuptime = value; }
		}
		public virtual short CycleTime
		{
			get { return cycletime; }
			set { this.cycletime = value; }
		}
		/// <summary>
		/// TotalComponentWeight on the plan is not summed from these lines' TotalWeight values.
		/// </summary>
		public virtual IList<TalraVia.Poco.NestingPlanDetail> NestingPlanDetailArray
		{
			get { return nestingplandetailarray; }
			set { this.nestingplandetailarray = value; }
		}
	}
}
