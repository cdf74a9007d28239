/*
 * Records one serial-numbered stock line of an ECR. It holds the item and SKU, location type and
 * ownership type bytes, the store, work center or party branch that holds the stock, the quantity
 * and ECR item quantity, an action byte and remarks. It mirrors ECRImpact without the document and
 * object references, has no base class and performs no checks.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;

namespace TalraVia.Poco
{
    public class ECRStock
    {
        private System.Int32 id;
        private ECR ecr;
        /// <summary>
        /// IsECRECN is a byte, so values other than 0 and 1 are stored unchanged.
        /// </summary>
        private System.Byte isecrecn;
        private System.Int16 slno;
        private System.Byte type;
        private Item item;
        private SKU sku;
        /// <summary>
        /// Location type and ownership type are raw bytes. Nothing here ties LocationType to which
        /// of Store, WorkCenter or PartyBranch is filled in, so a row can carry a location type
        /// while all three are null.
        /// </summary>
        private System.Byte locationtype;
        private System.Byte ownershiptype;
        private Store store;
        private WorkCenter workcenter;
        private PartyBranch partybranch;
        /// <summary>
        /// Quantity and ECR item quantity are stored side by side as doubles with no computed
        /// relation between them, and a new object has both at 0.
        /// </summary>
        private System.Double quantity;
        private System.Double ecritemquantity;
        /// <summary>
        /// ECR action is a byte from 0 to 255 and is kept exactly as assigned.
        /// </summary>
        private System.Byte ecraction;
        private System.String remarks;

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
        public virtual System.Byte LocationType
        {
            get { return this.locationtype; }
            set { this.locationtype = value; }
        }
        public virtual System.Byte OwnershipType
        {
            get { return this.ownershiptype; }
            set { this.ownershiptype = value; }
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
        public virtual PartyBranch PartyBranch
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
        public ECRStock() : base() { }
    }
}
