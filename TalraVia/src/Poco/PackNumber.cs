/*
 * Holds one pack record as a plain data object. It links the pack to its unit, store, work centre,
 * branch, item, SKU, lot, pack and bin, and carries its number, a breakdown of quantities,
 * weights, dates and several status codes. Each property only reads or writes its backing field,
 * so nothing is checked, computed or kept in step. Changing Quantity, for instance, does not
 * recompute NetQuantity or any other quantity. The members are virtual, so a subclass can override
 * any accessor.
 */
using System;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;

namespace TalraVia.Poco {
 	public class PackNumber {
		private int id;
		private OrganizationUnit ou;
		private Store store;
		private WorkCenter workcenter;
		private PartyBranch partybranch;
		private Item item;
		private SKU sku;
		private Lot lot;
		private Pack pack;
		/// <summary>
		/// Kept as a raw byte. The setter accepts any value from 0 to 255, and this class does not
		/// say what each code means.
		/// </summary>
		private byte packtype;
		private string number;
		/// <summary>
		/// The quantity and weight fields are independent doubles that start at 0. No property
		/// derives one from another, so a breakdown such as Good plus Rejected plus Rework plus
		/// Other is not forced to equal Quantity.
		/// </summary>
		private double quantity;
		private double shadowquantity;
		private double shortage;
		private double excess;
		private double netquantity;
		private double goodquantity;
		private double rejectedquantity;
		private double reworkquantity;
		private double otherquantity;
		private double grossweight;
		private double netweight;
		/// <summary>
		/// Both dates are non-nullable DateTime, so an unset date reads as DateTime.MinValue, not
		/// null. Code that tests for a missing date must compare against that value.
		/// </summary>
		private DateTime startdate;
		private DateTime expirydate;
		private short points;
		/// <summary>
		/// Status is free text, while PackStatus and InspectedStatus are byte codes. All three are
		/// stored separately and none of them updates another.
		/// </summary>
		private string status;
		private string shade;
		private byte packstatus;
		private double pick;
		private byte inspectedstatus;
		/// <summary>
		/// Reference fields start as null. Callers that read Bin, Lot or any other linked object on
		/// a record where it was never set will get null.
		/// </summary>
		private Bin bin;
		private string remarks;

		public virtual int Id {
			get {return id;}
			set {id = value;}
		}

		public virtual OrganizationUnit OU {
			get {return ou;}
			set {ou = value;}
		}

		public virtual Store Store {
			get {return store;}
			set {store = value;}
		}

		public virtual WorkCenter WorkCenter {
			get {return workcenter;}
			set {workcenter = value;}
		}

		public virtual PartyBranch PartyBranch {
			get {return partybranch;}
			set {partybranch = value;}
		}

		public virtual Item Item {
			get {return item;}
			set {item = value;}
		}

		public virtual SKU SKU {
			get {return sku;}
			set {sku = value;}
		}

		public virtual Lot Lot {
			get {return lot;}
			set {lot = value;}
		}

		public virtual Pack Pack {
			get {return pack;}
			set {pack = value;}
		}

		public virtual string Number {
			get {return number;}
			set {number = value;}
		}
		
					
		public virtual byte PackType {
			get {return packtype;}
			set {packtype = value;}
		}

		public virtual double Quantity {
			get {return quantity;}
			set {quantity = value;}
		}

		public virtual double Shortage {
			get {return shortage;}
			set {shortage = value;}
		}

		public virtual double Excess {
			get {return excess;}
			set {excess = value;}
		}

		public virtual double NetQuantity {
			get {return netquantity;}
			set {netquantity = value;}
		}

		public virtual double GoodQuantity {
			get {return goodquantity;}
			set {goodquantity = value;}
		}

		public virtual double RejectedQuantity {
			get {return rejectedquantity;}
			set {rejectedquantity = value;}
		}

		public virtual double ReworkQuantity {
			get {return reworkquantity;}
			set {reworkquantity = value;}
		}

		public virtual double OtherQuantity {
			get {return otherquantity;}
			set {otherquantity = value;}
		}

		public virtual double GrossWeight {
			get {return grossweight;}
			set {grossweight = value;}
		}

		public virtual double NetWeight {
			get {return netweight;}
			set {netweight = value;}
		}

		public virtual double ShadowQuantity {
			get {return shadowquantity;}
			set {shadowquantity = value;}
		}

		public virtual DateTime StartDate {
			get {return startdate;}
			set {startdate = value;}
		}

		public virtual DateTime ExpiryDate {
			get {return expirydate;}
			set {expirydate = value;}
		}

		public virtual short Points {
			get {return points;}
			set {points = value;}
		}

		public virtual string Shade {
			get {return shade;}
			set {shade = value;}
		}

		public virtual string Status {
			get {return status;}
			set {status = value;}
		}

		public virtual byte PackStatus {
			get {return packstatus;}
			set {packstatus = value;}
		}

		public virtual double Pick {
			get {return pick;}
			set {pick = value;}
		}
					
		public virtual byte InspectedStatus {
			get {return inspectedstatus;}
			set {inspectedstatus = value;}
		}

		public virtual Bin Bin {
			get {return bin;}
			set {bin = value;}
		}

		public virtual string Remarks {
			get {return remarks;}
			set {remarks = value;}
		}
		/// <summary>
		/// Leaves every field at its default: null references, zero numbers and DateTime.MinValue
		/// dates.
		/// </summary>
		public PackNumber() {}		
	}
}
