/*
 * Describes one detail line of a pack. The line is tied to its pack by PackNumberId and to a
 * business transaction type. It points back to a source document through header and line entity/id
 * pairs. It carries item and SKU references, a set of quantities and weights, stock ledger and
 * reference numbers with their dates, and several byte-coded settings. All properties are plain
 * virtual accessors. The class has no Serializable attribute.
 */
namespace TalraVia.Poco.Reporting 
{ 
	using Evrenia.AdminDAL.Poco.Reporting;
	using Evrenia.FrameworkDAL.Poco.Reporting;
	using Evrenia.AccountsDAL.Poco.Reporting;

	public class PackDetailReport 
	{
		private int id;
		/// <summary>
		/// SlNo is a short, while ExciseSlno further down is an int, so the two serial numbers have
		/// different ranges.
		/// </summary>
		private short slno;
		private int packnumberid;
		private BIZTransactionTypeReport biztransactiontype;
		/// <summary>
		/// As in CostCenterAllocationReport, each entity reference is paired with an int id. The
		/// two halves of a pair are set separately and are not checked against each other.
		/// </summary>
		private EntityReport objectheadertype;
		private int objectheaderid;
		private EntityReport objecttype;
		private int objectid;
		private ItemReport item;
		private SKUReport sku;
		/// <summary>
		/// Quantity, Shortage, Excess and NetQuantity are stored separately. For example, setting
		/// Quantity to 100 and Shortage to 5 leaves NetQuantity unchanged rather than making it 95.
		/// </summary>
		private double quantity;
		private double shortage;
		private double excess;
		private double netquantity;
		/// <summary>
		/// The good, rejected, rework and other quantities are not checked to add up to Quantity or
		/// NetQuantity.
		/// </summary>
		private double goodquantity;
		private double rejectedquantity;
		private double reworkquantity;
		private double otherquantity;
		/// <summary>
		/// GrossWeight and NetWeight are independent doubles; nothing requires the net weight to be
		/// no more than the gross weight.
		/// </summary>
		private double grossweight;
		private double netweight;
		private string remarks;
		private OrganizationUnitReport ou;
		private StoreReport store;
		private string stockledgernumber;
		/// <summary>
		/// The DateTime fields are value types; when left unset they read DateTime.MinValue, and
		/// they cannot be null.
		/// </summary>
		private System.DateTime stockledgerdate;
		private string referencenumber;
		private System.DateTime referencedate;
		/// <summary>
		/// LocationType, StockPostType and MaterialOwnerShipType are raw bytes; any value from 0 to
		/// 255 is stored as given.
		/// </summary>
		private byte locationtype;
		private PartyBranchReport partybranch;
		private byte stockposttype;
		private byte materialownershiptype;
		private int exciseslno;

		public virtual int Id 
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public virtual short SlNo 
		{
			get { return this.slno; }
			set { this.slno = value; }
		}

		public virtual int PackNumberId 
		{
			get { return this.packnumberid; }
			set { this.packnumberid = value; }
		}

		public virtual BIZTransactionTypeReport BizTransactionType 
		{
			get { return this.biztransactiontype; }
			set { this.biztransactiontype = value; }
		}

		public virtual EntityReport ObjectHeaderType 
		{
			get { return this.objectheadertype; }
			set { this.objectheadertype = value; }
		}

		public virtual int ObjectHeaderId 
		{
			get { return this.objectheaderid; }
			set { this.objectheaderid = value; }
		}

		public virtual EntityReport ObjectType 
		{
			get { return this.objecttype; }
			set { this.objecttype = value; }
		}

		public virtual int ObjectId 
		{
			get { return this.objectid; }
			set { this.objectid = value; }
		}

		public virtual ItemReport Item 
		{
			get { return this.item; }
			set { this.item = value; }
		}

		public virtual SKUReport SKU 
		{
			get { return this.sku; }
			set { this.sku = value; }
		}

		public virtual double Quantity 
		{
			get { return this.quantity; }
			set { this.quantity = value; }
		}

		public virtual double Shortage 
		{
			get { return this.shortage; }
			set { this.shortage = value; }
		}

		public virtual double Excess 
		{
			get { return this.excess; }
			set { this.excess = value; }
		}

		public virtual double NetQuantity 
		{
			get { return this.netquantity; }
			set { this.netquantity = value; }
		}

		public virtual double GoodQuantity 
		{
			get { return this.goodquantity; }
			set { this.goodquantity = value; }
		}

		public virtual double RejectedQuantity 
		{
			get { return this.rejectedquantity; }
			set { this.rejectedquantity = value; }
		}

		public virtual double ReworkQuantity 
		{
			get { return this.reworkquantity; }
			set { this.reworkquantity = value; }
		}

		public virtual double OtherQuantity 
		{
			get { return this.otherquantity; }
			set { this.otherquantity = value; }
		}

		public virtual double GrossWeight 
		{
			get { return this.grossweight; }
			set { this.grossweight = value; }
		}

		public virtual double NetWeight 
		{
			get { return this.netweight; }
			set { this.netweight = value; }
		}

		public virtual string Remarks 
		{
			get { return this.remarks; }
			set { this.remarks = value; }
		}

		public virtual OrganizationUnitReport OU 
		{
			get { return this.ou; }
			set { this.ou = value; }
		}

		public virtual StoreReport Store 
		{
			get { return this.store; }
			set { this.store = value; }
		}

		public virtual string StockLedgerNumber 
		{
			get { return this.stockledgernumber; }
			set { this.stockledgernumber = value; }
		}

		/// <summary>
		/// The StockLedgerLate property reads and writes the stockledgerdate field; code that binds
		/// by name must use StockLedgerLate.
		/// </summary>
		public virtual System.DateTime StockLedgerLate 
		{
			get { return this.stockledgerdate; }
			set { this.stockledgerdate = value; }
		}

		/// <summary>
		/// ReferencenNumber is the accessor for the referencenumber field; name-based mapping must
		/// use this exact spelling.
		/// </summary>
		public virtual string ReferencenNumber 
		{
			get { return this.referencenumber; }
			set { this.referencenumber = value; }
		}

		public virtual System.DateTime ReferenceDate 
		{
			get { return this.referencedate; }
			set { this.referencedate = value; }
		}

		public virtual byte LocationType 
		{
			get { return this.locationtype; }
			set { this.locationtype = value; }
		}

		public virtual PartyBranchReport PartyBranch 
		{
			get { return this.partybranch; }
			set { this.partybranch = value; }
		}

		public virtual byte StockPostType 
		{
			get { return this.stockposttype; }
			set { this.stockposttype = value; }
		}

		public virtual byte MaterialOwnerShipType 
		{
			get { return this.materialownershiptype; }
			set { this.materialownershiptype = value; }
		}

		public virtual int ExciseSlno 
		{
			get { return this.exciseslno; }
			set { this.exciseslno = value; }
		}
	}
}
