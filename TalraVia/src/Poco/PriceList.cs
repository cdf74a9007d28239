/*
 * Holds one versioned price entry for an item and SKU within an organisation unit. It carries a
 * version serial number, an effective date range, the MRP, the item cost, and basic purchase,
 * sales and transfer rates. It also holds a price list type, an IsSlab flag and a list of detail
 * lines. It derives from GB4Master.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;


namespace TalraVia.Poco {
 	public class PriceList : GB4Master {
		/// <summary>
		/// A long, unlike the int ids in the other classes here, so it can hold values above
		/// 2,147,483,647.
		/// </summary>
		private long id;
		private OrganizationUnit ou;
		private Item item;
		private SKU sku;
		private short versionslno;
		/// <summary>
		/// Nothing checks that EffectiveFrom comes before EffectiveTo. An unset end date reads as
		/// DateTime.MinValue, and this class gives that value no special meaning.
		/// </summary>
		private DateTime effectivefrom;
		private DateTime effectiveto;
		private double mrprate;
		private double itemcost;
		private double basicpurchaserate;
		private double basicsalesrate;
		private double basictransferrate;
		private string remarks;
		private PriceListType pricelisttype;
		/// <summary>
		/// Null until assigned, so callers must set the list before adding detail lines.
		/// </summary>
		private IList<PriceListDetail> pricelistdetailarray;
		/// <summary>
		/// A byte, not a bool. Nothing here ties its value to whether PriceListDetailArray has
		/// entries.
		/// </summary>
		private byte isslab;

		#region Virtual Members

		public virtual long Id {
			get {return id;}
			set {id = value;}
		}

		public virtual OrganizationUnit OU {
			get {return ou;}
			set {ou = value;}
		}
		public virtual Item Item {
			get {return item;}
			set {item = value;}
		}
		public virtual SKU SKU {
			get {return sku;}
			set {sku = value;}
		}
		public virtual short VersionSlNo {
			get {return versionslno;}
			set {versionslno= value;}
		}
		public virtual DateTime EffectiveFrom {
			get {return effectivefrom;}
			set {effectivefrom = value;}
		}
		public virtual DateTime EffectiveTo {
			get {return effectiveto;}
			set {effectiveto = value;}
		}
		public virtual double MRPRate {
			get {return mrprate;}
			set {mrprate = value;}
		}
		public virtual double ItemCost {
			get {return itemcost;}
			set {itemcost = value;}
		}
		public virtual double BasicPurchaseRate {
			get {return basicpurchaserate;}
			set {basicpurchaserate = value;}
		}
		public virtual double BasicSalesRate {
			get {return basicsalesrate;}
			set {basicsalesrate = value;}
		}
		public virtual double BasicTransferRate {
			get {return basictransferrate;}
			set {basictransferrate = value;}
		}
		public virtual string Remarks {
			get {return remarks;}
			set {remarks = value;}
		}
		public virtual PriceListType PriceListType {
			get {return pricelisttype;}
			set {pricelisttype = value;}
		}
		public virtual IList<PriceListDetail> PriceListDetailArray {
			get {return pricelistdetailarray;}
			set {pricelistdetailarray = value;}
		}
		public virtual byte IsSlab {
			get {return isslab;}
			set {isslab= value;}
		}		
		#endregion		
			
		public PriceList() {}
	}
}
