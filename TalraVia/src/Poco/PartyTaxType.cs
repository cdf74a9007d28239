/*
 * Holds a party tax type master record: a code, a name, byte codes for location type and
 * registration, and the list of its detail lines. It derives from GB4Master. The detail list is a
 * plain IList that stays null until it is assigned, so a caller must set it before adding any
 * lines.
 */
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco {
 	public class PartyTaxType : GB4Master {
		private int id;
		private string code;
		private string name;
		private byte locationtype;
		private byte registration;
		private IList<PartyTaxTypeDetail> partytaxtypedetailarray;

		#region Virtual Members

		public virtual int Id {
			get {return id;}
			set {id = value;}
		}
		public virtual string Code {
			get {return code;}
			set {code = value;}
		}

		public virtual string Name {
			get {return name;}
			set {name = value;}
		}

		public virtual byte LocationType {
			get {return locationtype;}
			set {locationtype = value;}
		}

		public virtual byte Registration {
			get {return registration;}
			set {registration = value;}
		}

		public virtual IList<PartyTaxTypeDetail> PartyTaxTypeDetailArray {
			get {return partytaxtypedetailarray;}
			set {partytaxtypedetailarray = value;}
		}
		#endregion		
			
		public PartyTaxType() {}
	}
}
