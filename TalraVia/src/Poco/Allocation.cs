/*
 * Holds one allocation record as a plain data object: every member is a private field exposed
 * through a virtual get/set property with no validation, computation or side effects. It links to
 * another Allocation, to a BIZTransactionType and to a Process, and it names two further records
 * generically, each as an Entity type paired with an int id, once for a header and once for a
 * line. Its quantities are separate doubles that the class never relates to one another. Unset
 * numeric fields stay 0 and unset references stay null.
 */
namespace TalraVia.Poco
{
    using System;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.FrameworkDAL.Poco.Entity;

    /// <summary>
    /// Unlike most record types here it has no base class, so it carries only the members declared
    /// below; each property is virtual, so a derived type can override any accessor.
    /// </summary>
    public class Allocation
    {
        /// <summary>
        /// Points to another instance of this same class; the setter accepts any value, null
        /// included, so a chain of allocations is only as consistent as the code that fills it.
        /// </summary>
        private TalraVia.Poco.Allocation allotedallocation;
        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;
        private int id;
        /// <summary>
        /// Nature and Type are plain ints whose meaning is not defined in this class; any int value
        /// is stored unchanged.
        /// </summary>
        private int nature;
        /// <summary>
        /// ObjectHeaderType with ObjectHeaderId, and ObjectType with ObjectId, each name a record
        /// by pairing an Entity with a numeric key; nothing here checks that the key belongs to
        /// that entity.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.Entity.Entity objectheadertype;
        private int objectheaderid;
        private Evrenia.FrameworkDAL.Poco.Entity.Entity objecttype;
        private int objectid;
        /// <summary>
        /// The quantity fields are independent doubles: no total is derived from them and none is
        /// limited by another, so every value is stored exactly as set.
        /// </summary>
        private double otherquantity;
        private TalraVia.Poco.Process process;
        private double quantity;
        private double rejectedquantity;
        private double reworkquantity;
        private double freequantity;
        private int type;

        public virtual TalraVia.Poco.Allocation AllotedAllocation
        {
            get
            {
                return this.allotedallocation;
            }
            set
            {
                this.allotedallocation = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType BizTransactionType
        {
            get
            {
                return this.biztransactiontype;
            }
            set
            {
                this.biztransactiontype = value;
            }
        }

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

        public virtual int Nature
        {
            get
            {
                return this.nature;
            }
            set
            {
                this.nature = value;
            }
        }

        public virtual Evrenia.FrameworkDAL.Poco.Entity.Entity ObjectHeaderType
        {
            get
            {
                return this.objectheadertype;
            }
            set
            {
                this.objectheadertype = value;
            }
        }

        public virtual int ObjectHeaderId
        {
            get
            {
                return this.objectheaderid;
            }
            set
            {
                this.objectheaderid = value;
            }
        }

        public virtual Evrenia.FrameworkDAL.Poco.Entity.Entity ObjectType
        {
            get
            {
                return this.objecttype;
            }
            set
            {
                this.objecttype = value;
            }
        }

        public virtual int ObjectId
        {
            get
            {
                return this.objectid;
            }
            set
            {
                this.objectid = value;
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

        public virtual TalraVia.Poco.Process Process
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

        public virtual double Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                this.quantity = value;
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

        public virtual double FreeQuantity
        {
            get
            {
                return this.freequantity;
            }
            set
            {
                this.freequantity = value;
            }
        }

        public virtual int Type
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
    }
}
