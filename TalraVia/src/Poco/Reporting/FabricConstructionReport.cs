/*
 * Stores one construction line of a fabric: its serial number, a construction-type code, the yarn
 * count and color used, the number of ends and a beam-type code. A FabricReport holds a list of
 * these. Each line points back to its fabric only through the integer FabricId, not through an
 * object reference.
 */
namespace TalraVia.Poco.Reporting 
{
	using System;

	[Serializable]
	public class FabricConstructionReport 
	{
		private int id;
		private int fabricid;
		private byte constructiontype;
		private short slno;
		/// <summary>
		/// Count and Color hold object references that stay null until they are assigned;
		/// CountReport and ColorReport are both serializable, so they can be serialized along with
		/// this line.
		/// </summary>
		private CountReport count;
		private ColorReport color;
		private double ends;
		private byte beamtype;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual int FabricId 
		{
			get { return this.fabricid; }
			set { this.fabricid = value; }
		}

		public virtual byte ConstructionType 
		{
			get { return this.constructiontype; }
			set { this.constructiontype = value; }
		}

		/// <summary>
		/// SlNo is a short, so it can hold values up to 32767.
		/// </summary>
		public virtual short SlNo 
		{
			get { return this.slno; }
			set { this.slno = value; }
		}

		public virtual CountReport Count 
		{
			get { return this.count; }
			set { this.count = value; }
		}

		public virtual ColorReport Color 
		{
			get { return this.color; }
			set { this.color = value; }
		}

		public virtual double Ends 
		{
			get { return this.ends; }
			set { this.ends = value; }
		}

		public virtual byte BeamType 
		{
			get { return this.beamtype; }
			set { this.beamtype = value; }
		}
	}

}
