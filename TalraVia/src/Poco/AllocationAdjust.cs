/*
 * Holds one adjustment as a plain data object derived from GB4Transaction, adding its own number,
 * dates, reason and quantities, and links to an allotted Allocation, item, SKU, store, work
 * center, organization unit, party and party branch. Each member is a private field behind a
 * virtual get/set property with no checks or side effects, so consistency between fields depends
 * on whoever fills them. Two BIZTransactionType references and two quantities are held side by
 * side, and the class never relates one of a pair to the other.
 */
namespace TalraVia.Poco
{
    using System;
    using Evrenia.AccountsDAL.Poco;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.DevadminDAL.Poco;

    /// <summary>
    /// Members declared here sit alongside those inherited from GB4Transaction; all are virtual, so
    /// a derived type can override any accessor.
    /// </summary>
    public class AllocationAdjust : GB4Transaction
    {
        private string adjustnumber;
        /// <summary>
        /// AdjustDate and ReferenceDate are non-nullable DateTime values, so an unset date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime adjustdate;
        /// <summary>
        /// A second BIZTransactionType held separately from biztransactiontype; the class neither
        /// copies one into the other nor requires them to match or to differ.
        /// </summary>
        private Evrenia.AdminDAL.Poco.BIZTransactionType adjustbiztransactiontype;
        /// <summary>
        /// AdjustedQuantity and Quantity are separate doubles; nothing here derives one from the
        /// other or limits their sign, so a negative value is stored as given.
        /// </summary>
        private double adjustedquantity;
        /// <summary>
        /// AdjustType, MatchType and Nature are bytes, so they hold only 0 to 255;
        /// Allocation.Nature is an int, so a value such as 300 taken from it needs an explicit
        /// cast, which in an unchecked context wraps it to 44.
        /// </summary>
        private byte adjusttype;
        /// <summary>
        /// Links the adjustment to an Allocation; the link is one-way, since Allocation holds no
        /// reference back to an adjustment.
        /// </summary>
        private TalraVia.Poco.Allocation allotedallocation;
        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;
        private int id;
        private Item item;
        private byte matchtype;
        private byte nature;
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        /// <summary>
        /// Party and PartyBranch are stored independently; nothing here ensures the branch belongs
        /// to the party.
        /// </summary>
        private Evrenia.AccountsDAL.Poco.Party party;
        private Evrenia.AccountsDAL.Poco.PartyBranch partybranch;
        /// <summary>
        /// Reason and ReferenceNumber are free text with no length or null checks in this class.
        /// </summary>
        private string reason;
        private double quantity;
        private string referencenumber;
        private System.DateTime referencedate;
        private TalraVia.Poco.SKU sku;
        private TalraVia.Poco.Store store;
        private TalraVia.Poco.WorkCenter workcenter;

        public virtual string AdjustNumber
        {
            get
            {
                return this.adjustnumber;
            }
            set
            {
                this.adjustnumber = value;
            }
        }

        public virtual System.DateTime AdjustDate
        {
            get
            {
                return this.adjustdate;
            }
            set
            {
                this.adjustdate = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType AdjustBizTransactionType
        {
            get
            {
                return this.adjustbiztransactiontype;
            }
            set
            {
                this.adjustbiztransactiontype = value;
            }
        }

        public virtual double AdjustedQuantity
        {
            get
            {
                return this.adjustedquantity;
            }
            set
            {
                this.adjustedquantity = value;
            }
        }

        public virtual byte AdjustType
        {
            get
            {
                return this.adjusttype;
            }
            set
            {
                this.adjusttype = value;
            }
        }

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

        public virtual byte MatchType
        {
            get
            {
                return this.matchtype;
            }
            set
            {
                this.matchtype = value;
            }
        }

        public virtual byte Nature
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

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get
            {
                return this.ou;
            }
            set
            {
                this.ou = value;
            }
        }

        public virtual Evrenia.AccountsDAL.Poco.Party Party
        {
            get
            {
                return this.party;
            }
            set
            {
                this.party = value;
            }
        }

        public virtual Evrenia.AccountsDAL.Poco.PartyBranch PartyBranch
        {
            get
            {
                return this.partybranch;
            }
            set
            {
                this.partybranch = value;
            }
        }

        public virtual string Reason
        {
            get
            {
                return this.reason;
            }
            set
            {
                this.reason = value;
            }
        }

        public virtual string ReferenceNumber
        {
            get
            {
                return this.referencenumber;
            }
            set
            {
                this.referencenumber = value;
            }
        }

        public virtual System.DateTime ReferenceDate
        {
            get
            {
                return this.referencedate;
            }
            set
            {
                this.referencedate = value;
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

        public virtual TalraVia.Poco.SKU SKU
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

        public virtual TalraVia.Poco.Store Store
        {
            get
            {
                return this.store;
            }
            set
            {
                this.store = value;
            }
        }

        public virtual TalraVia.Poco.WorkCenter WorkCenter
        {
            get
            {
                return this.workcenter;
            }
            set
            {
                this.workcenter = value;
            }
        }
    }
}
