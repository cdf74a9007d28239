/*
 * Records one serial-numbered impact of an ECR. It holds the item and SKU; where they sit (store,
 * work center or party branch); the quantity affected beside the ECR item quantity; and an object
 * reference made of four integer ids. It also holds the business transaction type with a document
 * number and date, an action byte, remarks and an expected date. It has no base class and keeps
 * every value exactly as assigned.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;

namespace TalraVia.Poco
{
    public class ECRImpact
    {
        private System.Int32 id;
        private ECR ecr;
        /// <summary>
        /// IsECRECN is a byte rather than a bool, so any value from 0 to 255 can be stored, and the
        /// class gives no meaning to any of them.
        /// </summary>
        private System.Byte isecrecn;
        private System.Int16 slno;
        private System.Byte type;
        private Item item;
        private SKU sku;
        /// <summary>
        /// Store, work center and party branch are three separate references. Nothing here requires
        /// exactly one of them to be set, so all three may be null.
        /// </summary>
        private Store store;
        private WorkCenter workcenter;
        private Evrenia.AccountsDAL.Poco.PartyBranch partybranch;
        private System.Double quantity;
        /// <summary>
        /// ECR item quantity sits beside Quantity, and this class neither relates one to the other
        /// nor scales one by the other.
        /// </summary>
        private System.Double ecritemquantity;
        /// <summary>
        /// The four object ids are plain integers rather than entity references, so nothing ties
        /// them to loaded objects, and an id that was never set reads as 0.
        /// </summary>
        private System.Int32 objectheadertypeid;
        private System.Int32 objecttypeid;
        private System.Int32 objectheaderid;
        private System.Int32 objectid;
        private BIZTransactionType biztransactiontype;
        private System.String documentnumber;
        private System.DateTime documentdate;
        private System.Byte ecraction;
        private System.String remarks;
        /// <summary>
        /// Expected date and document date default to DateTime.MinValue until they are assigned.
        /// </summary>
        private System.DateTime expecteddate;

        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }

        public virtual ECR ECR
        {
            get { return this.ecr; }
            set { this.ecr = value; }
        }

        public virtual System.Byte IsECRECN
        {
            get { return this.isecrecn; }
            set { this.isecrecn = value; }
        }

        public virtual System.Int16 Slno
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

		public virtual System.Byte Type
		{
			get { return this.type; }
			set { this.type = value; }
		}
        public virtual Item Item
        {
            get { return this.item; }
            set { this.item = value; }
        }
        public virtual SKU Sku
        {
            get { return this.sku; }
            set { this.sku = value; }
        }
        public virtual Store Store
        {
            get { return this.store; }
            set { this.store = value; }
        }
        public virtual WorkCenter WorkCenter
        {
            get { return this.workcenter; }
            set { this.workcenter = value; }
        }
        public virtual Evrenia.AccountsDAL.Poco.PartyBranch PartyBranch
        {
            get { return this.partybranch; }
            set { this.partybranch = value; }
        }
        public virtual System.Double Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }
        public virtual System.Double ECRItemQuantity
        {
            get { return this.ecritemquantity; }
            set { this.ecritemquantity = value; }
        }
		public virtual System.Int32 ObjectHeaderTypeId
		{
			get { return this.objectheadertypeid; }
			set { this.objectheadertypeid = value; }
		}

		public virtual System.Int32 ObjectTypeId
		{
			get { return this.objecttypeid; }
			set { this.objecttypeid = value; }
		}

		public virtual System.Int32 ObjectHeaderId
		{
			get { return this.objectheaderid; }
			set { this.objectheaderid = value; }
		}

		public virtual System.Int32 ObjectId
		{
			get { return this.objectid; }
			set { this.objectid = value; }
		}
        public virtual BIZTransactionType BIZTransactionType
        {
            get { return this.biztransactiontype; }
            set { this.biztransactiontype = value; }
        }
        public virtual System.String DocumentNumber
        {
            get { return this.documentnumber; }
            set { this.documentnumber = value; }
        }
        public virtual System.DateTime DocumentDate
        {
            get { return this.documentdate; }
            set { this.documentdate = value; }
        }
        public virtual System.Byte ECRAction
        {
            get { return this.ecraction; }
            set { this.ecraction = value; }
        }

        public virtual System.String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }

        public virtual System.DateTime ExpectedDate
        {
            get { return this.expecteddate; }
            set { this.expecteddate = value; }
        }
        public ECRImpact() : base() { }
    }
}
