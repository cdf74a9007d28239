/*
 * Represents one material requirement under an IndentDetail. It ties a process, level and item
 * being processed to the material item or SKU, its unit of measure and a set of quantities. All
 * properties are virtual pass-throughs to private fields. The required, total, waste, net,
 * adjusted, final, rejected, rework and other quantities are each stored on their own, and no
 * property derives one from another. The IndentDetail reference is the back link for
 * IndentDetail.IndentMaterialArray, and setting it does not add this object to that list.
 */
using System;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    /// <summary>
    /// Serializable like IndentDetail. Because this object and its IndentDetail can reference each
    /// other, serializing either one brings in the other.
    /// </summary>
    [Serializable]
    public class IndentMaterial
    {
        private int id;
        /// <summary>
        /// Back reference to the owning line. Setting it does not touch the owner's
        /// IndentMaterialArray, so callers must update both sides themselves.
        /// </summary>
        private IndentDetail indentdetail;
        /// <summary>
        /// Two independent 16-bit serial numbers are kept: slno and materialslno. Each is limited
        /// to -32768 through 32767.
        /// </summary>
        private Int16 slno;
        private Process process;
        /// <summary>
        /// Level is a byte (0 to 255), 0 until assigned.
        /// </summary>
        private byte level;
        /// <summary>
        /// Item being processed. It is separate from the material item further down, and both may
        /// refer to the same Item or to different ones.
        /// </summary>
        private Item processforitem;
        private double processforqty;
        private Int16 materialslno;
        private Item item;
        /// <summary>
        /// Type and typeofdata are two separate byte codes with no enum, and neither is checked
        /// against the other.
        /// </summary>
        private byte type;
        private SKU sku;
        /// <summary>
        /// These quantities are stored independently. Setting WastePercentage or TotalQuantity does
        /// not recompute NetQuantity or FinalQuantity.
        /// </summary>
        private double requiredquantity;
        private double materialrequiredper;
        private double totalquantity;
        /// <summary>
        /// A plain double. Whether it holds 5 or 0.05 for five percent is not fixed by this class,
        /// since nothing here applies it.
        /// </summary>
        private double wastepercentage;
        private double netquantity;
        /// <summary>
        /// Unit of measure from the Evrenia.FrameworkDAL.Poco.UOM namespace, null until set.
        /// </summary>
        private UOM uom;
        private string remarks;
        /// <summary>
        /// Stored as a double with no range check, so fractional or negative values are accepted.
        /// </summary>
        private double ends;
        private double adjustquantity;
        private double finalquantity;
        private byte typeofdata;
        /// <summary>
        /// Rejected, rework and other quantities are recorded separately and are not subtracted
        /// from FinalQuantity here.
        /// </summary>
        private double rejectedquantity;
        private double reworkquantity;
        private double otherquantity;
        public virtual int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        public virtual IndentDetail IndentDetail
        {
            get
            {
                return this.indentdetail;
            }
            set
            {
                this.indentdetail = value;
            }
        }
        public virtual Int16 SlNo
        {
            get
            {
                return this.slno;
            }
            set
            {
                this.slno = value;
            }
        }
        public virtual Process Process
        {
            get
            {
                return this.process;
            }
            set
            {
                this.process = value;
            }
        }
        public virtual byte Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }
        public virtual Item ProcessForItem
        {
            get
            {
                return this.processforitem;
            }
            set
            {
                this.processforitem = value;
            }
        }
        public virtual double ProcessForQty
        {
            get
            {
                return this.processforqty;
            }
            set
            {
                this.processforqty = value;
            }
        }
        public virtual Int16 MaterialSlNo
        {
            get
            {
                return this.materialslno;
            }
            set
            {
                this.materialslno = value;
            }
        }
        public virtual Item Item
        {
            get
            {
                return this.item;
            }
            set
            {
                this.item = value;
            }
        }
        public virtual byte Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        public virtual SKU SKU
        {
            get
            {
                return this.sku;
            }
            set
            {
                this.sku = value;
            }
        }
        public virtual double RequiredQuantity
        {
            get
            {
                return this.requiredquantity;
            }
            set
            {
                this.requiredquantity = value;
            }
        }
        public virtual double MaterialRequiredPer
        {
            get
            {
                return this.materialrequiredper;
            }
            set
            {
                this.materialrequiredper = value;
            }
        }
        public virtual double TotalQuantity
        {
            get
            {
                return this.totalquantity;
            }
            set
            {
                this.totalquantity = value;
            }
        }
        public virtual double WastePercentage
        {
            get
            {
                return this.wastepercentage;
            }
            set
            {
                this.wastepercentage = value;
            }
        }
        public virtual double NetQuantity
        {
            get
            {
                return this.netquantity;
            }
            set
            {
                this.netquantity = value;
            }
        }
        /// <summary>
        /// The property and its type are both named UOM. C# reads the name as the type in the
        /// declaration and as this property in member access.
        /// </summary>
        public virtual UOM UOM
        {
            get
            {
                return this.uom;
            }
            set
            {
                this.uom = value;
            }
        }
        public virtual string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }

        public virtual double Ends
        {
            get
            {
                return this.ends;
            }
            set
            {
                this.ends = value;
            }
        }
        public virtual double AdjustQuantity
        {
            get
            {
                return this.adjustquantity;
            }
            set
            {
                this.adjustquantity = value;
            }
        }
        /// <summary>
        /// Returns the stored value only. It does not add AdjustQuantity to NetQuantity.
        /// </summary>
        public virtual double FinalQuantity
        {
            get
            {
                return this.finalquantity;
            }
            set
            {
                this.finalquantity = value;
            }
        }
        public virtual byte TypeOfData
        {
            get
            {
                return this.typeofdata;
            }
            set
            {
                this.typeofdata = value;
            }
        }
        public virtual double RejectedQuantity
        {
            get
            {
                return this.rejectedquantity;
            }
            set
            {
                this.rejectedquantity = value;
            }
        }
        public virtual double ReworkQuantity
        {
            get
            {
                return this.reworkquantity;
            }
            set
            {
                this.reworkquantity = value;
            }
        }
        public virtual double OtherQuantity
        {
            get
            {
                return this.otherquantity;
            }
            set
            {
                this.otherquantity = value;
            }
        }
    }
}
