/*
 * Holds a fabric's specification in one object. It groups finished, on-loom and on-table reed,
 * pick and width values, a set of waste and crimp percentages, end counts, and descriptive
 * strings. It also holds the list of FabricConstructionReport lines that make up the fabric. Each
 * property is a virtual get/set that stores values without computing or validating anything. The
 * class is serializable, and so are FabricConstructionReport, CountReport and ColorReport, so the
 * whole shown graph can be binary-serialized together.
 */
namespace TalraVia.Poco.Reporting 
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public class FabricReport 
	{
		private int id;
		private string name;
		/// <summary>
		/// Reed and pick values are shorts, with a maximum of 32767, while widths are doubles; keep
		/// these types in step when mapping them to and from storage.
		/// </summary>
		private short finishedreed;
		private short finishedpick;
		private double finishedwidth;
		/// <summary>
		/// TotalEnds is a double, while WarpEnds, WeftEnds and BalanceEnds are ints. Nothing here
		/// ties TotalEnds to those counts or to NoOfRepeats.
		/// </summary>
		private double totalends;
		/// <summary>
		/// The twelve percentage fields from here down to fringe are independent doubles. No scale
		/// is enforced, so 2.5 and 0.025 are both accepted, and so are negative values.
		/// </summary>
		private double procurementwastepercentage;
		private double selvedgewastepercentage;
		private double dyeingwastepercentage;
		private double warpingsizingwastepercentage;
		private double weaverwastepercentage;
		private double ikatwastepercentage;
		private double countwastepercentage;
		private double sswastepercentage;
		private double weavercrimppercentage;
		private double twistwastepercentage;
		private double fringewastepercentage;
		private int warpends;
		private int weftends;
		/// <summary>
		/// NoOfRepeats and BalanceEnds are plain stored ints; changing WarpEnds does not
		/// recalculate them.
		/// </summary>
		private int noofrepeats;
		private int balanceends;
		/// <summary>
		/// Combo, Construction and Type are free-text strings that default to null.
		/// </summary>
		private string combo;
		private string construction;
		/// <summary>
		/// The on-loom and on-table fields mirror the finished reed, pick and width fields, but use
		/// their own mix of types: reed and pick are shorts, width is a double.
		/// </summary>
		private short onloomreed;
		private short ontablepick;
		private double onloomwidth;
		private short ontablereed;
		private double ontablewidth;
		private string type;
		/// <summary>
		/// The construction list is null until assigned; callers should check for null before
		/// iterating.
		/// </summary>
		private IList<FabricConstructionReport> fabricconstruction;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual string Name 
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public virtual short FinishedReed 
		{
			get { return this.finishedreed; }
			set { this.finishedreed = value; }
		}

		public virtual short FinishedPick 
		{
			get { return this.finishedpick; }
			set { this.finishedpick = value; }
		}

		public virtual double FinishedWidth 
		{
			get { return this.finishedwidth; }
			set { this.finishedwidth = value; }
		}

		public virtual double TotalEnds 
		{
			get { return this.totalends; }
			set { this.totalends = value; }
		}

		/// <summary>
		/// Several percentage properties spell the suffix PerCentage and others spell it
		/// Percentage. C# names are case-sensitive, so name-based mapping must match each spelling
		/// as it stands.
		/// </summary>
		public virtual double ProcurementWastePerCentage 
		{
			get { return this.procurementwastepercentage; }
			set { this.procurementwastepercentage = value; }
		}

		public virtual double SelvedgeWastePerCentage 
		{
			get { return this.selvedgewastepercentage; }
			set { this.selvedgewastepercentage = value; }
		}

		public virtual double DyeingWastePerCentage 
		{
			get { return this.dyeingwastepercentage; }
			set { this.dyeingwastepercentage = value; }
		}

		public virtual double WarpingSizingWastePerCentage 
		{
			get { return this.warpingsizingwastepercentage; }
			set { this.warpingsizingwastepercentage = value; }
		}

		public virtual double WeaverWastePercentage 
		{
			get { return this.weaverwastepercentage; }
			set { this.weaverwastepercentage = value; }
		}

		public virtual double IkatWastePercentage 
		{
			get { return this.ikatwastepercentage; }
			set { this.ikatwastepercentage = value; }
		}

		public virtual double CountWastePercentage 
		{
			get { return this.countwastepercentage; }
			set { this.countwastepercentage = value; }
		}

		public virtual double SSWastePercentage 
		{
			get { return this.sswastepercentage; }
			set { this.sswastepercentage = value; }
		}

		public virtual double WeaverCrimpPercentage 
		{
			get { return this.weavercrimppercentage; }
			set { this.weavercrimppercentage = value; }
		}

		public virtual double TwistWastePercentage 
		{
			get { return this.twistwastepercentage; }
			set { this.twistwastepercentage = value; }
		}

		public virtual double FringeWastePercentage 
		{
			get { return this.fringewastepercentage; }
			set { this.fringewastepercentage = value; }
		}

		public virtual int WarpEnds 
		{
			get { return this.warpends; }
			set { this.warpends = value; }
		}

		public virtual int WeftEnds 
		{
			get { return this.weftends; }
			set { this.weftends = value; }
		}

		public virtual int NoOfRepeats 
		{
			get { return this.noofrepeats; }
			set { this.noofrepeats = value; }
		}

		public virtual int BalanceEnds 
		{
			get { return this.balanceends; }
			set { this.balanceends = value; }
		}

		public virtual string Combo 
		{
			get { return this.combo; }
			set { this.combo = value; }
		}

		public virtual string Construction 
		{
			get { return this.construction; }
			set { this.construction = value; }
		}

		public virtual short OnLoomReed 
		{
			get { return this.onloomreed; }
			set { this.onloomreed = value; }
		}

		public virtual short OnTablePick 
		{
			get { return this.ontablepick; }
			set { this.ontablepick = value; }
		}

		public virtual double OnLoomWidth 
		{
			get { return this.onloomwidth; }
			set { this.onloomwidth = value; }
		}

		public virtual short OnTableReed 
		{
			get { return this.ontablereed; }
			set { this.ontablereed = value; }
		}

		public virtual double OnTableWidth 
		{
			get { return this.ontablewidth; }
			set { this.ontablewidth = value; }
		}

		public virtual string Type 
		{
			get { return this.type; }
			set { this.type = value; }
		}

		/// <summary>
		/// FabricConstructionArray reads and writes the fabricconstruction field. The setter stores
		/// the list reference it is given, so later changes made through that reference show up
		/// here.
		/// </summary>
		public virtual IList<FabricConstructionReport> FabricConstructionArray 
		{
			get { return this.fabricconstruction; }
			set { this.fabricconstruction = value; }
		}
	}
}
