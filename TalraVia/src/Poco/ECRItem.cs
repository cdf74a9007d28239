/*
 * Describes one serial-numbered item row of an ECR. It holds a level, the item, a second Item
 * reference named ParentChild, a conversion and an ECR conversion, a flag byte for raising an ECR,
 * a linked ECR, a reason, remarks and a lock byte. It has no base class and holds data only.
 */
using System;
using Evrenia.AdminDAL.Poco;

namespace TalraVia.Poco
{
    public class ECRItem
    {
        private System.Int32 id;
        private ECR ecr;
        private System.Int16 slno;
        private System.Byte level;
        private Item item;
        /// <summary>
        /// ParentChild is typed as Item, so it refers to another item record and not to an ECRItem
        /// row.
        /// </summary>
        private Item parentchild;
        private System.Double conversion;
        /// <summary>
        /// Conversion and ECR conversion are independent doubles, and neither is derived from the
        /// other here.
        /// </summary>
        private System.Double ecrconversion;
        private System.Byte israiseecr;
        /// <summary>
        /// LinkECR is a second ECR reference alongside ECR. It stays null unless it is set,
        /// whatever value IsRaiseECR holds.
        /// </summary>
        private ECR linkecr;
        private Reason reason;
        private System.String remarks;
        /// <summary>
        /// IsLock is a byte rather than a bool, and no setter in this class is blocked when it is
        /// nonzero.
        /// </summary>
        private System.Byte islock;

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

        public virtual System.Byte Level
        {
            get { return this.level; }
            set { this.level = value; }
        }
        public virtual Item Item
        {
            get { return this.item; }
            set { this.item = value; }
        }
        public virtual Item ParentChild
        {
            get { return this.parentchild; }
            set { this.parentchild = value; }
        }
        public virtual System.Double Conversion
        {
            get { return this.conversion; }
            set { this.conversion = value; }
        }
        public virtual System.Double ECRConversion
        {
            get { return this.ecrconversion; }
            set { this.ecrconversion = value; }
        }
        public virtual System.Byte IsRaiseECR
        {
            get { return this.israiseecr; }
            set { this.israiseecr = value; }
        }
        public virtual ECR LinkECR
        {
            get { return this.linkecr; }
            set { this.linkecr = value; }
        }
        public virtual Reason Reason
        {
            get { return this.reason; }
            set { this.reason = value; }
        }
        public virtual System.String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }

        public virtual System.Byte IsLock
        {
            get { return this.islock; }
            set { this.islock = value; }
        }
        public ECRItem() : base() { }
    }
}
