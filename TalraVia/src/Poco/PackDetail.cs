/*
 * Holds one line of packed contents: which item and SKU went into a pack, quantity splits, weights
 * and the stock posting details. It names the pack and the originating records by numeric ids and
 * Entity types rather than references, so it carries no object link to its owner. All properties
 * are virtual get/set pairs that store values without checks or calculations.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.AccountsDAL.Poco;
namespace TalraVia.Poco
{
	public class PackDetail
	{
		private int id;
		private short slno;
		/// <summary>
		/// Links to the pack number by int id only; there is no PackNumber reference here to
		/// navigate.
		/// </summary>
		private int packnumberid;
		private BIZTransactionType biztransactiontype;
		/// <summary>
		/// Two type and id pairs name the source document header and its line; they are set
		/// independently and not checked against each other or against DocumentDetail.
		/// </summary>
		private Entity objectheadertype;
		private int objectheaderid;
		private Entity objecttype;
		private int objectid;
		private Item item;
		private SKU sku;
		/// <summary>
		/// None of the quantities are derived; for example, Quantity 100, Shortage 5 and Excess 2
		/// leave NetQuantity as assigned rather than 97.
		/// </summary>
		private double quantity;
		private double shortage;
		private double excess;
		private double netquantity;
		/// <summary>
		/// Good, rejected, rework and other quantities are not checked to add up to NetQuantity or
		/// Quantity.
		/// </summary>
		private double goodquantity;
		private double rejectedquantity;
		private double reworkquantity;
		private double otherquantity;
		/// <summary>
		/// Gross, net and tare weights are separate stored numbers; nothing computes net weight
		/// from gross weight minus TareWeight.
		/// </summary>
		private double grossweight;
		private double netweight;
		private string remarks;
		private OrganizationUnit ou;
		private Store store;
		private string stockledgernumber;
		private System.DateTime stockledgerdate;
		private string referencenumber;
		private System.DateTime referencedate;
		/// <summary>
		/// Location, stock post and ownership types are raw byte codes; the class assigns no
		/// meaning to their values.
		/// </summary>
		private byte locationtype;
		private PartyBranch partybranch;
		private byte stockposttype;
		private byte materialownershiptype;
		/// <summary>
		/// An int serial kept apart from the short SlNo; the two are not related here.
		/// </summary>
		private int exciseslno;
		private double tareweight;
		/// <summary>
		/// Typed reference to the source document line, held in addition to the ObjectType and
		/// ObjectId pair.
		/// </summary>
		private MMDetail documentdetail;
		/// <summary>
		/// Planned quantity sits beside the actual quantities with no comparison or limit enforced.
		/// </summary>
		private double plannedquantity;
		public virtual int Id
		{
			get { return id; }
			set { this.id = value; }
		}
		public virtual short SlNo
		{
			get { return slno; }
			set { this.slno = value; }
		}
		public virtual int PackNumberId
		{
			get { return packnumberid; }
			set { this.packnumberid = value; }
		}
		public virtual BIZTransactionType BizTransactionType
		{
			get { return biztransactiontype; }
			set { this.biztransactiontype = value; }
		}
		public virtual Entity ObjectHeaderType
		{
			get { return objectheadertype; }
			set { this.objectheadertype = value; }
		}
		public virtual int ObjectHeaderId
		{
			get { return objectheaderid; }
			set { this.objectheaderid = value; }
		}
		public virtual Entity ObjectType
		{
			get { return objecttype; }
			set { this.objecttype = value; }
		}
		public virtual int ObjectId
		{
			get { return objectid; }
			set { this.objectid = value; }
		}
		public virtual Item Item
		{
			get { return item; }
			set { this.item = value; }
		}
		public virtual SKU SKU
		{
			get { return sku; }
			set { this.sku = value; }
		}
		public virtual double Quantity
		{
			get { return quantity; }
			set { this.quantity = value; }
		}
		public virtual double Shortage
		{
			get { return shortage; }
			set { this.shortage = value; }
		}
		public virtual double Excess
		{
			get { return excess; }
			set { this.excess = value; }
		}
		public virtual double NetQuantity
		{
			get { return netquantity; }
			set { this.netquantity = value; }
		}
		public virtual double GoodQuantity
		{
			get { return goodquantity; }
			set { this.goodquantity = value; }
		}
		public virtual double RejectedQuantity
		{
			get { return rejectedquantity; }
			set { this.rejectedquantity = value; }
		}
		public virtual double ReworkQuantity
		{
			get { return reworkquantity; }
			set { this.reworkquantity = value; }
		}
		public virtual double OtherQuantity
		{
			get { return otherquantity; }
			set { this.otherquantity = value; }
		}
		public virtual double GrossWeight
		{
			get { return grossweight; }
			set { this.grossweight = value; }
		}
		public virtual double NetWeight
		{
			get { return netweight; }
			set { this.netweight = value; }
		}
		public virtual string Remarks
		{
			get { return remarks; }
			set { this.remarks = value; }
		}
		public virtual OrganizationUnit OU
		{
			get { return ou; }
			set { this.ou = value; }
		}
		public virtual Store Store
		{
			get { return store; }
			set { this.store = value; }
		}
		public virtual string StockLedgerNumber
		{
			get { return stockledgernumber; }
			set { this.stockledgernumber = value; }
		}
		public virtual System.DateTime StockLedgerDate
		{
			get { return stockledgerdate; }
			set { this.stockledgerdate = value; }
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
		public virtual byte LocationType
		{
			get { return locationtype; }
			set { this.locationtype = value; }
		}
		public virtual PartyBranch PartyBranch
		{
			get { return partybranch; }
			set { this.partybranch = value; }
		}
		public virtual byte StockPostType
		{
			get { return stockposttype; }
			set { this.stockposttype = value; }
		}
		public virtual byte MaterialOwnerShipType
		{
			get { return materialownershiptype; }
			set { this.materialownershiptype = value; }
		}
		public virtual int ExciseSlno
		{
			get { return exciseslno; }
			set { this.exciseslno = value; }
		}
		public virtual double TareWeight
		{
			get { return tareweight; }
			set { this.tareweight = value; }
		}
		public virtual MMDetail DocumentDetail
		{
			get { return documentdetail; }
			set { this.documentdetail = value; }
		}
		public virtual double PlannedQuantity
		{
			get { return plannedquantity; }
			set { this.plannedquantity = value; }
		}
	}
}
