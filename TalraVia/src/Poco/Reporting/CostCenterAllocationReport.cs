/*
 * Records one allocation of a quantity to a cost center. The allocation points at its owning
 * document twice: once as an entity reference plus an integer id for the header, and once for the
 * line. Each property is a virtual get/set with no checks, so a derived class can override any
 * accessor. Unlike several siblings, the class carries no Serializable attribute.
 */
namespace TalraVia.Poco.Reporting 
{
	using Evrenia.AccountsDAL.Poco.Reporting;
	using Evrenia.FrameworkDAL.Poco.Reporting;

	public class CostCenterAllocationReport 
	{
		private int id;
		/// <summary>
		/// ObjectHeaderType and ObjectHeaderId form a pair, as do ObjectType and ObjectId, and
		/// nothing here keeps the two halves of a pair consistent; a caller must set both.
		/// </summary>
		private EntityReport objectheadertype;
		private int objectheaderid;
		private EntityReport objecttype;
		private int objectid;
		/// <summary>
		/// This field is a byte, so it holds 0 to 255; (byte)256 wraps to 0 in an unchecked
		/// context, and the setter will not catch it.
		/// </summary>
		private byte costcategoryslno;
		private CostCategoryReport costcategory;
		private short slno;
		private CostCenterReport costcenter;
		private double allocatedquantity;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual EntityReport ObjectHeaderType 
		{
			get { return this.objectheadertype; }
			set { this.objectheadertype = value; }
		}

		public virtual int ObjectHeaderId 
		{
			get { return this.objectheaderid; }
			set { this.objectheaderid = value; }
		}

		public virtual EntityReport ObjectType 
		{
			get { return this.objecttype; }
			set { this.objecttype = value; }
		}

		public virtual int ObjectId 
		{
			get { return this.objectid; }
			set { this.objectid = value; }
		}

		public virtual byte CostCategorySlno 
		{
			get { return this.costcategoryslno; }
			set { this.costcategoryslno = value; }
		}

		public virtual CostCategoryReport CostCategory 
		{
			get { return this.costcategory; }
			set { this.costcategory = value; }
		}

		public virtual short Slno 
		{
			get { return this.slno; }
			set { this.slno = value; }
		}

		public virtual CostCenterReport CostCenter 
		{
			get { return this.costcenter; }
			set { this.costcenter = value; }
		}

		public virtual double AllocatedQuantity 
		{
			get { return this.allocatedquantity; }
			set { this.allocatedquantity = value; }
		}
	}

}
