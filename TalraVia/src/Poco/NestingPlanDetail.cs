/*
 * Holds one line of a nesting plan: an item and SKU with a count, per-unit and total weight, run
 * length and duration, and a link back to its plan. Totals are stored alongside per-unit figures
 * and are never multiplied out here.
 */
using System;
namespace TalraVia.Poco
{
	public class NestingPlanDetail
	{
		private int id;
		private TalraVia.Poco.NestingPlan nestingplan;
		/// <summary>
		/// Serial number as a short; nothing keeps it unique within the plan.
		/// </summary>
		private short slno;
		/// <summary>
		/// Line type is a raw byte code with no meaning assigned in this class.
		/// </summary>
		private byte type;
		private TalraVia.Poco.Item item;
		private TalraVia.Poco.SKU sku;
		/// <summary>
		/// Count as a short, so quantities above 32767 cannot be stored.
		/// </summary>
		private short quantity;
		private double weight;
		/// <summary>
		/// Not computed; Weight 2.5 and Quantity 4 leave TotalWeight as assigned instead of 10.
		/// </summary>
		private double totalweight;
		private string remarks;
		private string dimension;
		private double runlength;
		private double totalrunlength;
		/// <summary>
		/// Duration and its total are shorts like the plan's times, with the same 32767 limit and
		/// wrap on unchecked cast.
		/// </summary>
		private short duration;
		private short totalduration;
		/// <summary>
		/// Holds a bare int id for a related record rather than an object reference, so nothing
		/// here checks that it matches an existing record.
		/// </summary>
		private int indentmaterialpartid;
		public virtual int Id
		{
			get { return id; }
			set { this.id = value; }
		}
		public virtual TalraVia.Poco.NestingPlan NestingPlan
		{
			get { return nestingplan; }
			set { this.nestingplan = value; }
		}
		public virtual short SlNo
		{
			get { return slno; }
			set { this.slno = value; }
		}
		public virtual byte Type
		{
			get { return type; }
			set { this.type = value; }
		}
		public virtual TalraVia.Poco.Item Item
		{
			get { return item; }
			set { this.item = value; }
		}
		public virtual TalraVia.Poco.SKU SKU
		{
			get { return sku; }
			set { this.sku = value; }
		}
		public virtual short Quantity
		{
			get { return quantity; }
			set { this.quantity = value; }
		}
		public virtual double Weight
		{
			get { return weight; }
			set { this.weight = value; }
		}
		public virtual double TotalWeight
		{
			get { return totalweight; }
			set { this.totalweight = value; }
		}
		public virtual string Remarks
		{
			get { return remarks; }
			set { this.remarks = value; }
		}
		public virtual string Dimension
		{
			get { return dimension; }
			set { this.dimension = value; }
		}
		public virtual double RunLength
		{
			get { return runlength; }
			set { this.runlength = value; }
		}
		public virtual double TotalRunLength
		{
			get { return totalrunlength; }
			set { this.totalrunlength = value; }
		}
		public virtual short Duration
		{
			get { return duration; }
			set { this.duration = value; }
		}
		public virtual short TotalDuration
		{
			get { return totalduration; }
			set { this.totalduration = value; }
		}
		public virtual int IndentMaterialPartId
		{
			get { return indentmaterialpartid; }
			set { this.indentmaterialpartid = value; }
		}
	}
}
