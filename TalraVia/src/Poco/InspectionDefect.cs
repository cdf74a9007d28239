using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
	///<summary>
	///Source Table Name:InspectionDefect
	///</summary>
	public class InspectionDefect
	{
		/// <summary>
		/// The class is not marked Serializable, unlike InspectionArea, so binary serialization of
		/// a graph that reaches a defect will fail.
		/// </summary>
		private int id;
		/// <summary>
		/// Back reference to the owning line; it should be the same object whose
		/// InspectionDefectArray lists this defect.
		/// </summary>
		private InspectionDetail inspectiondetail;
		/// <summary>
		/// SlNo is a short, so numbering within one line stays below 32768.
		/// </summary>
		private short slno;
		/// <summary>
		/// QuantityMark is a nullable Float column held in a plain double, so a missing value reads
		/// back as 0.
		/// </summary>
		private double quantitymark;
		private Defect defect;
		/// <summary>
		/// The After fields pair with the fields without the suffix; the nullable ones read back as
		/// 0 when empty, which cannot be told apart from a real zero.
		/// </summary>
		private short numberofdefects;
		private short points;
		private short numberofdefectsafter;
		private short pointsafter;

		///<summary>
		///Source Table Column Name:Id
		///<para/>[Primary Key] [1] [I] [Not Null] [Int]
		///</summary>
		public virtual int Id
		{
			get { return id; }
			set { id = value; }
		}

		///<summary>
		///Source Table Column Name:InspectionDetail
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual InspectionDetail InspectionDetail
		{
			get { return inspectiondetail; }
			set { inspectiondetail = value; }
		}

		///<summary>
		///Source Table Column Name:SLNo
		///<para/>[Not Null] [Short]
		///</summary>
		public virtual short SlNo
		{
			get { return slno; }
			set { slno = value; }
		}

		///<summary>
		///Source Table Column Name:QuantityMark
		///<para/>[None] [Float]
		///</summary>
		public virtual double QuantityMark
		{
			get { return quantitymark; }
			set { quantitymark = value; }
		}

		///<summary>
		///Source Table Column Name:Defect
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual Defect Defect
		{
			get { return defect; }
			set { defect = value; }
		}

		///<summary>
		///Source Table Column Name:NumberOfDefects
		///<para/>[None] [Short]
		///</summary>
		public virtual short NumberOfDefects
		{
			get { return numberofdefects; }
			set { numberofdefects = value; }
		}

		///<summary>
		///Source Table Column Name:Points
		///<para/>[Not Null] [Short]
		///</summary>
		public virtual short Points
		{
			get { return points; }
			set { points = value; }
		}

		///<summary>
		///Source Table Column Name:NumberOfDefectsAfter
		///<para/>[None] [Short]
		///</summary>
		public virtual short NumberOfDefectsAfter
		{
			get { return numberofdefectsafter; }
			set { numberofdefectsafter = value; }
		}

		///<summary>
		///Source Table Column Name:PointsAfter
		///<para/>[None] [Short]
		///</summary>
		public virtual short PointsAfter
		{
			get { return pointsafter; }
			set { pointsafter = value; }
		}
	}
}
