/*
 * Holds one bill allocation as a plain data object: a row that ties a voucher line to a bill, with
 * the bill's numbers and dates, its full amount and the part allocated. It points back to its
 * owning VoucherDetail, which lists it in VoucherBillAllocationArray, and the two references are
 * set independently. All properties are virtual pass-throughs to private fields with no
 * validation.
 */
using System;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// One bill a voucher line is set off against (TBILLALLOCATION).
    /// </summary>
    [Serializable]
    public class VoucherBillAllocation
    {
        #region "Class Variables"

        private int id;
        /// <summary>
        /// Back-reference to the owning line; null until assigned.
        /// </summary>
        private VoucherDetail voucherdetail;
        private int slno;
        /// <summary>
        /// Type is a byte code set by callers; 0 when unset.
        /// </summary>
        private byte type;
        private string detailnumber;
        /// <summary>
        /// The four dates default to DateTime.MinValue when never set.
        /// </summary>
        private DateTime detaildate;
        private string referencenumber;
        private DateTime referencedate;
        private DateTime duedate;
        private DateTime plandate;
        /// <summary>
        /// Both amounts are stored exactly as assigned; neither is derived from the other.
        /// </summary>
        private double fullamount;
        private double allocatedamount;
        /// <summary>
        /// AllocationLineId and AllocationLineDetailNumber are held separately, and setting one
        /// does not update the other.
        /// </summary>
        private int allocationlineid;
        private string allocationlinedetailnumber;
        private int currencyid;
        private int routeid;
        private int inchargeid;
        private int pricecategoryid;

        #endregion

        #region "Properties"

        /// <summary>
        /// Properties are virtual, so a subclass or runtime proxy can override them.
        /// </summary>
        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual VoucherDetail VoucherDetail { get { return voucherdetail; } set { this.voucherdetail = value; } }
        public virtual int Slno { get { return slno; } set { this.slno = value; } }
        public virtual byte Type { get { return type; } set { this.type = value; } }
        public virtual string DetailNumber { get { return detailnumber; } set { this.detailnumber = value; } }
        public virtual DateTime DetailDate { get { return detaildate; } set { this.detaildate = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { this.referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual DateTime DueDate { get { return duedate; } set { this.duedate = value; } }
        public virtual DateTime PlanDate { get { return plandate; } set { this.plandate = value; } }
        public virtual double FullAmount { get { return fullamount; } set { this.fullamount = value; } }
        public virtual double AllocatedAmount { get { return allocatedamount; } set { this.allocatedamount = value; } }
        public virtual int AllocationLineId { get { return allocationlineid; } set { this.allocationlineid = value; } }
        public virtual string AllocationLineDetailNumber { get { return allocationlinedetailnumber; } set { this.allocationlinedetailnumber = value; } }
        public virtual int CurrencyId { get { return currencyid; } set { this.currencyid = value; } }
        public virtual int RouteId { get { return routeid; } set { this.routeid = value; } }
        public virtual int InChargeId { get { return inchargeid; } set { this.inchargeid = value; } }
        public virtual int PriceCategoryId { get { return pricecategoryid; } set { this.pricecategoryid = value; } }

        #endregion
    }
}
