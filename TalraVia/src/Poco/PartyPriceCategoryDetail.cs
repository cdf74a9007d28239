/*
 * Holds one line of a party price category: its parent, serial number and price category. It also
 * holds separate purchase, sales and transfer price list types, a payment term and credit
 * settings. Because the class is marked Serializable, the runtime serializer writes every private
 * field, and each referenced object type must itself be serializable for that to succeed.
 */
using System;
using System.Xml.Serialization;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.CostingDAL.Poco;


namespace TalraVia.Poco {
    [Serializable]
 	public class PartyPriceCategoryDetail {
		private int id;
		private PartyPriceCategory partypricecategory;
		private short slno;
		private PriceCategory pricecategory;
		private PriceListType purchasepricelisttype;
		private PriceListType salespricelisttype;
		private PriceListType transferpricelisttype;
		private PaymentTerm paymentterm;
		/// <summary>
		/// Decimal keeps the credit limit exact in base ten, unlike the double amounts in the other
		/// classes here. It starts at 0.
		/// </summary>
		private decimal creditlimit;
		private short creditdays;
		/// <summary>
		/// A byte, so the count is limited to 0 through 255. Storing a larger int needs an explicit
		/// cast, and in an unchecked context that cast wraps, so 300 becomes 44.
		/// </summary>
		private byte noofbills;

		#region Virtual Members

		public virtual int Id {
			get {return id;}
			set {id = value;}
		}
		public virtual PartyPriceCategory PartyPriceCategory {
			get {return partypricecategory;}
			set {partypricecategory = value;}
		}
		public virtual short SlNo {
			get {return slno;}
			set {slno = value;}
		} 
		public virtual PriceCategory PriceCategory {
			get {return pricecategory;}
			set {pricecategory = value;}
		}
		public virtual PriceListType PurchasePriceListType {
			get {return purchasepricelisttype;}
			set {purchasepricelisttype = value;}
		}
		public virtual PriceListType SalesPriceListType {
			get {return salespricelisttype;}
			set {salespricelisttype = value;}
		}
		public virtual PriceListType TransferPriceListType {
			get {return transferpricelisttype;}
			set {transferpricelisttype = value;}
		}
		public virtual PaymentTerm PaymentTerm {
			get {return paymentterm;}
			set {paymentterm = value;}
		}
		public virtual decimal CreditLimit {
			get {return creditlimit;}
			set {creditlimit = value;}
		}
		public virtual short CreditDays {
			get {return creditdays;}
			set {creditdays = value;}
		}
		public virtual byte NoOfBills {
			get {return noofbills;}
			set {noofbills = value;}
		}
		#endregion		
			
		public PartyPriceCategoryDetail() {}		
	}
}
