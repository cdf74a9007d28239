/*
 * Holds one packing transaction: the item, SKU and lot packed, from and to stores, pack definition
 * and counts, per-pack and total weights, and the pack number produced. Each value is a virtual
 * get/set pair with no logic, so totals and counts stay as assigned and are never worked out from
 * one another. The pack number is held both as an int id and as a text number, and nothing keeps
 * the two in step.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.FrameworkDAL.Poco.UOM;
namespace TalraVia.Poco
{
	public class Packing : GB4Transaction
	{
		private int id;
		private OrganizationUnit ou;
		private Period period;
		private BIZTransactionType biztransactiontype;
		private string packingnumber;
		private System.DateTime packingdate;
		private string referencenumber;
		private System.DateTime referencedate;
		private TalraVia.Poco.Shift shift;
		private Store store;
		/// <summary>
		/// Store and ToStore are independent references; nothing stops them pointing to the same
		/// store.
		/// </summary>
		private Store tostore;
		private TalraVia.Poco.Pack pack;
		private byte packtype;
		private byte materialtype;
		private TalraVia.Poco.Item item;
		private TalraVia.Poco.SKU sku;
		private TalraVia.Poco.Lot lot;
		/// <summary>
		/// The packer is a framework User, not a payroll Employee as elsewhere in these records.
		/// </summary>
		private User packedby;
		/// <summary>
		/// Unit quantity and its UOM are stored separately; changing UnitUOM does not convert
		/// UnitQuantity.
		/// </summary>
		private double unitquantity;
		private UOM unituom;
		private double unitsperpack;
		/// <summary>
		/// Pack count is a double, so fractional counts such as 2.5 are accepted.
		/// </summary>
		private double numbersofpacks;
		private double grossweightperpack;
		private double netweightperpack;
		/// <summary>
		/// Totals are not computed; GrossWeightPerPack 12.5 with NumbersOfPacks 4 leaves
		/// TotalGrossWeight at its last assigned value instead of 50.
		/// </summary>
		private double totalgrossweight;
		private double totalnetweight;
		/// <summary>
		/// Id and number of the same pack number are set separately, so changing one leaves the
		/// other stale.
		/// </summary>
		private int packnumberid;
		private string packnumbernumber;
		private string remarks;
		/// <summary>
		/// Dimension is free text, with no format checked.
		/// </summary>
		private string packdimension;
		/// <summary>
		/// Tare weight is not subtracted from any of the gross weights here.
		/// </summary>
		private double tareweight;
		public virtual int Id
		{
			get { return id; }
			set { this.id = value; }
		}
		public virtual OrganizationUnit OU
		{
			get { return ou; }
			set { this.ou = value; }
		}
		public virtual Period Period
		{
			get { return period; }
			set { this.period = value; }
		}
		public virtual BIZTransactionType BizTransactionType
		{
			get { return biztransactiontype; }
			set { this.biztransactiontype = value; }
		}
		public virtual string PackingNumber
		{
			get { return packingnumber; }
			set { this.packingnumber = value; }
		}
		public virtual System.DateTime PackingDate
		{
			get { return packingdate; }
			set { this.packingdate = value; }
		}
		public virtual string ReferenceNumber
		{
			get { return referencenumber; }
			set { this.referencenumber = value; }
		}
		public virtual System.DateTime ReferenceDate
		{
			get { return referencedate; }
			set { this.referencedate = value; }
		}
		public virtual TalraVia.Poco.Shift Shift
		{
			get { return shift; }
			set { this.shift = value; }
		}
		public virtual Store Store
		{
			get { return store; }
			set { this.store = value; }
		}
		public virtual Store ToStore
		{
			get { return tostore; }
			set { this.tostore = value; }
		}
		public virtual TalraVia.Poco.Pack Pack
		{
			get { return pack; }
			set { this.pack = value; }
		}
		public virtual byte PackType
		{
			get { return packtype; }
			set { this.packtype = value; }
		}
		public virtual byte MaterialType
		{
			get { return materialtype; }
			set { this.materialtype = value; }
		}
		public virtual TalraVia.Poco.Item Item
		{
			get { return item; }
			set { this.item = value; }
		}
		public virtual TalraVia.Poco.SKU SKU
		{
			get { return sku; }
			set { this.sku = value; }
		}
		public virtual TalraVia.Poco.Lot Lot
		{
			get { return lot; }
			set { this.lot = value; }
		}
		public virtual User PackedBy
		{
			get { return packedby; }
			set { this.packedby = value; }
		}
		public virtual double UnitQuantity
		{
			get { return unitquantity; }
			set { this.unitquantity = value; }
		}
		public virtual UOM UnitUOM
		{
			get { return unituom; }
			set { this.unituom = value; }
		}
		public virtual double UnitsPerPack
		{
			get { return unitsperpack; }
			set { this.unitsperpack = value; }
		}
		public virtual double NumbersOfPacks
		{
			get { return numbersofpacks; }
			set { this.numbersofpacks = value; }
		}
		public virtual double GrossWeightPerPack
		{
			get { return grossweightperpack; }
			set { this.grossweightperpack = value; }
		}
		public virtual double NetWeightPerPack
		{
			get { return netweightperpack; }
			set { this.netweightperpack = value; }
		}
		public virtual double TotalGrossWeight
		{
			get { return totalgrossweight; }
			set { this.totalgrossweight = value; }
		}
		public virtual double TotalNetWeight
		{
			get { return totalnetweight; }
			set { this.totalnetweight = value; }
		}
		public virtual int PackNumberId
		{
			get { return packnumberid; }
			set { this.packnumberid = value; }
		}
		public virtual string PackNumberNumber
		{
			get { return packnumbernumber; }
			set { this.packnumbernumber = value; }
		}
		public virtual string Remarks
		{
			get { return remarks; }
			set { this.remarks = value; }
		}
		public virtual string PackDimension
		{
			get { return packdimension; }
			set { this.packdimension = value; }
		}
		public virtual double TareWeight
		{
			get { return tareweight; }
			set { this.tareweight = value; }
		}
	}
}
