/*
 * Holds one line of a payment term: the parent, a serial number, a byte payment type, a day count,
 * a date type as text, a payment percentage and a cash discount. Because the class is marked
 * Serializable, every field goes through the runtime serializer, including the referenced
 * PaymentTerm and CashDiscount objects.
 */
using System;
using System.Xml.Serialization;
using Evrenia.AccountsDAL;


namespace TalraVia.Poco {
    [Serializable]
 	public class PaymentTermDetail {
		private int id;
		private PaymentTerm paymentterm;
		private short slno;
		private byte paymenttype;
		private short numberofdays;
		private string wefdatetype;
		/// <summary>
		/// The percentage is not validated, and this class does not check that the lines of one
		/// term add up to 100.
		/// </summary>
		private double paymentpercentage;
		private CashDiscount cashdiscount;

		#region Virtual Members

		public virtual int Id {
			get {return id;}
			set {id = value;}
		}
		public virtual PaymentTerm PaymentTerm {
			get {return paymentterm;}
			set {paymentterm = value;}
		}
		public virtual short SlNo {
			get {return slno;}
			set {slno = value;}
		} 
		public virtual byte PaymentType {
			get {return paymenttype;}
			set {paymenttype = value;}
		}
		public virtual short NumberOfDays {
			get {return numberofdays;}
			set {numberofdays = value;}
		}
		public virtual string WEFDateType {
			get {return wefdatetype;}
			set {wefdatetype = value;}
		}
		public virtual double PaymentPercentage {
			get {return paymentpercentage;}
			set {paymentpercentage = value;}
		}
		public virtual CashDiscount CashDiscount {
			get {return cashdiscount;}
			set {cashdiscount = value;}
		}
		#endregion		
			
		public PaymentTermDetail() {}		
	}
}
