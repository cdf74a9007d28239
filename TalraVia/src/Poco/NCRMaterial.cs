/*
 * Holds one material line under an NCR: the item and SKU affected, quantities split by outcome, a
 * rate and a value, plus a list of follow-up actions. Properties are virtual get/set pairs with no
 * checks. It links up to its NCR and down to its NCRAction objects, and neither link updates the
 * other side.
 */
using System.Collections.Generic;
using Evrenia.AdminDAL.Poco;
namespace TalraVia.Poco
{
	public class NCRMaterial
	{
		private int id;
		private TalraVia.Poco.NCR ncr;
		private short slno;
		private TalraVia.Poco.Item item;
		private TalraVia.Poco.SKU sku;
		/// <summary>
		/// The split into rejected, rework and other is not checked against this total; for
		/// example, NCRQuantity 10 with Rejected 4, Rework 3 and Other 5 is stored as given.
		/// </summary>
		private double ncrquantity;
		private double rejectedquantity;
		private double reworkquantity;
		private double otherquantity;
		private double rate;
		/// <summary>
		/// Stored, not computed from a quantity times Rate, and not added into the parent NCR's
		/// totals by this class.
		/// </summary>
		private double ncrvalue;
		private string ncrstage;
		private string ncrdetails;
		private Reason reason;
		private string remarks;
		/// <summary>
		/// A separate Quantity field exists alongside NCRQuantity; the class does not relate the
		/// two.
		/// </summary>
		private double quantity;
		/// <summary>
		/// Null until assigned, like the parent's material list; actions added here do not get
		/// their NCRMaterial or NCR set automatically.
		/// </summary>
		private IList<TalraVia.Poco.NCRAction> ncractionarray;
		public virtual int Id
		{
			get { return id; }
			set { this.id = value; }
		}
		public virtual TalraVia.Poco.NCR NCR
		{
			get { return ncr; }
			set { this.ncr = value; }
		}
		public virtual short SlNo
		{
			get { return slno; }
			set { this.slno = value; }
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
		public virtual double NCRQuantity
		{
			get { return ncrquantity; }
			set { this.ncrquantity = value; }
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
		public virtual double Rate
		{
			get { return rate; }
			set { this.rate = value; }
		}
		public virtual double NCRValue
		{
			get { return ncrvalue; }
			set { this.ncrvalue = value; }
		}
		public virtual string NCRStage
		{
			get { return ncrstage; }
			set { this.ncrstage = value; }
		}
		public virtual string NCRDetails
		{
			get { return ncrdetails; }
			set { this.ncrdetails = value; }
		}
		public virtual Reason Reason
		{
			get { return reason; }
			set { this.reason = value; }
		}
		public virtual string Remarks
		{
			get { return remarks; }
			set { this.remarks = value; }
		}
		public virtual double Quantity
		{
			get { return quantity; }
			set { this.quantity = value; }
		}
		public virtual IList<TalraVia.Poco.NCRAction> NCRActionArray
		{
			get { return ncractionarray; }
			set { this.ncractionarray = value; }
		}
	}
}
