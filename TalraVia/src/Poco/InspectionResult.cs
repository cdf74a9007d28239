using System;
using Evrenia.FrameworkDAL.Poco.Entity;

namespace TalraVia.Poco
{
	///<summary>
	///Source Table Name:InspectionResult
	///</summary>
	public class InspectionResult
	{
		/// <summary>
		/// Quantity of an item, SKU and lot on an inspection line together with its outcome code.
		/// </summary>
		private int id;
		private InspectionDetail inspectiondetail;
		private short slno;
		private Item item;
		/// <summary>
		/// Item, SKU and Lot are repeated here rather than read from the parent line, so one line's
		/// results may name other stock.
		/// </summary>
		private SKU sku;
		private Lot lot;
		private double quantity;
		/// <summary>
		/// The outcome is a byte code whose meanings are not defined in this class; the value 0 is
		/// also what a new object holds.
		/// </summary>
		private byte inspectionresults;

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
		///Source Table Column Name:Item
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual Item Item
		{
			get { return item; }
			set { item = value; }
		}

		///<summary>
		///Source Table Column Name:SKU
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual SKU Sku
		{
			get { return sku; }
			set { sku = value; }
		}

		///<summary>
		///Source Table Column Name:Lot
		///<para/>[Not Null] [Int]
		///</summary>
		public virtual Lot Lot
		{
			get { return lot; }
			set { lot = value; }
		}

		///<summary>
		///Source Table Column Name:Quantity
		///<para/>[Not Null] [Float]
		///</summary>
		public virtual double Quantity
		{
			get { return quantity; }
			set { quantity = value; }
		}

		///<summary>
		///Source Table Column Name:InspectionResults
		///<para/>[Not Null] [Byte]
		///</summary>
		public virtual byte InspectionResults
		{
			get { return inspectionresults; }
			set { inspectionresults = value; }
		}
	}
}
