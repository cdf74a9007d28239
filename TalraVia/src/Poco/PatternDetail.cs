/*
 * Holds one line of a pattern: the parent Pattern, a serial number, the Item and SKU, a quantity,
 * a unit weight, a total weight and a byte IOType code.
 */
namespace TalraVia.Poco {
 	public class PatternDetail {
		private int id;
		private Pattern pattern;
		private short slno;
		private Item item;
		private SKU sku;
		private double quantity;
		private double weight;
		/// <summary>
		/// TotalWeight is stored on its own and is not computed. With Quantity 4 and Weight 2.5 it
		/// does not become 10; it keeps whatever was last set, because no accessor multiplies the
		/// two.
		/// </summary>
		private double totalweight;
		private byte iotype;

		#region Virtual Members

		public virtual byte IOType {
			get {return iotype;}
			set {iotype = value;}
		}
					

		public virtual int Id {
			get {return id;}
			set {id = value;}
		}
		public virtual Pattern Pattern {
			get {return pattern;}
			set {pattern = value;}
		}
		public virtual short SlNo {
			get {return slno;}
			set {slno = value;}
		} 
		public virtual Item Item {
			get {return item;}
			set {item = value;}
		}
		public virtual SKU SKU {
			get {return sku;}
			set {sku = value;}
		}
		public virtual double Quantity {
			get {return quantity;}
			set {quantity = value;}
		}

		public virtual double Weight {
			get {return weight;}
			set {weight = value;}
		}

		public virtual double TotalWeight {
			get {return totalweight;}
			set {totalweight = value;}
		}
		#endregion		
			
		public PatternDetail() {}		
	}
}
