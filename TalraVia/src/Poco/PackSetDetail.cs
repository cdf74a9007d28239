/*
 * Holds one line of a pack set: the parent PackSet, its serial number in that set, the Pack it
 * refers to, and a conversion type and factor. Each is a plain virtual property over a backing
 * field, with no checks.
 */
namespace TalraVia.Poco {
 	public class PackSetDetail {
		private int id;
		private PackSet packset;
		private short slno;
		private Pack pack;
		private byte conversiontype;
		/// <summary>
		/// Starts at 0 until set, and the setter accepts any double, including 0 and negative
		/// values.
		/// </summary>
		private double conversionfactor;

		#region Virtual Members

		public virtual int Id {
			get {return id;}
			set {id = value;}
		}
		public virtual PackSet PackSet {
			get {return packset;}
			set {packset = value;}
		}
		public virtual short SlNo {
			get {return slno;}
			set {slno = value;}
		} 
		public virtual Pack Pack {
			get {return pack;}
			set {pack = value;}
		}
		public virtual byte ConversionType {
			get {return conversiontype;}
			set {conversiontype= value;}
		}
		public virtual double ConversionFactor {
			get {return conversionfactor;}
			set {conversionfactor = value;}
		}
		#endregion		
			
		public PackSetDetail() {}		
	}
}
