/*
 * Holds one serial-numbered line of an ECR that describes a change to a bill of materials. It
 * records a change type byte, the old and new BOMDetail lines with the old final quantity, the
 * affected item and SKU, a quantity with its unit of measure, a revised quantity and a stage text.
 * It has no base class and no logic, so every value is stored exactly as set.
 */
using System;

namespace TalraVia.Poco
{
    public class ECRDetail
    {
        private System.Int32 id;
        private ECR ecr;
        /// <summary>
        /// Slno is an Int16, so it ranges from −32768 to 32767.
        /// </summary>
        private System.Int16 slno;
        private System.Byte changetype;
        /// <summary>
        /// The old and new BOM lines are separate references. Either can be null, and nothing ties
        /// which one is filled to the value of ChangeType.
        /// </summary>
        private BOMDetail oldbomline;
        private System.Double oldfinalquantity;
        private BOMDetail newbomline;
        private Item item;
        private SKU sku;
        private System.Double quantity;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;
        /// <summary>
        /// Quantity and revised quantity are independent doubles. The revised value is not computed
        /// from Quantity or from OldFinalQuantity.
        /// </summary>
        private System.Double revisedquantity;
        private System.String stage;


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

        public virtual System.Int16 Slno
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        public virtual System.Byte ChangeType
        {
            get { return this.changetype; }
            set { this.changetype = value; }
        }

        public virtual BOMDetail OldBOM
        {
            get { return this.oldbomline; }
            set { this.oldbomline = value; }
        }
        public virtual System.Double OldFinalQuantity
        {
            get { return this.oldfinalquantity; }
            set { this.oldfinalquantity = value; }
        }
        public virtual BOMDetail NewBOM
        {
            get { return this.newbomline; }
            set { this.newbomline = value; }
        }
        public virtual Item Item
        {
            get { return this.item; }
            set { this.item = value; }
        }
        public virtual SKU SKU
        {
            get { return this.sku; }
            set { this.sku = value; }
        }
        public virtual System.Double Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }
        public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM UOM
        {
            get { return this.uom; }
            set { this.uom = value; }
        }
        public virtual System.Double RevisedQuantity
        {
            get { return this.revisedquantity; }
            set { this.revisedquantity = value; }
        }
        public virtual System.String Stage
        {
            get { return this.stage; }
            set { this.stage = value; }
        }
        public ECRDetail() : base() { }
    }
}
