/*
 * Maps a claim header row for saving through the generic session. SaveClaim sets Version, which is
 * not declared here, so that member and others come from GB4Transaction. SaveClaim fills this
 * class by converting a ClaimDTO and then sets the id, version and standard fields itself.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace Evrenia.MaintenanceDAL.Poco
{
    /// <summary>
    /// A claim of expenses (TCLAIM), raised for an employee against a document line.
    /// </summary>
    [Serializable]
    public class Claim : GB4Transaction
    {
        #region "Class Variables"

        /// <summary>
        /// Taken from the CLAIM number series before the save; ClaimDetail rows point back to it
        /// through their claimid.
        /// </summary>
        private int id;
        /// <summary>
        /// Generated from the transaction type and claim date when the incoming number is blank.
        /// </summary>
        private string claimnumber;
        private DateTime claimdate;
        private string referencenumber;
        private DateTime referencedate;
        private DateTime paymentdate;
        private DateTime periodfrom;
        private DateTime periodto;
        /// <summary>
        /// Held as one byte, so only codes 0 to 255 fit.
        /// </summary>
        private byte claimostatus;
        private int biztransactiontypeid;
        /// <summary>
        /// The organisation unit is kept as a plain id, so no unit object is loaded with the claim.
        /// </summary>
        private int ouid;
        private int periodid;
        private int payperiodid;
        private int allocationid;
        private int employeeid;
        private int billsreceivedbyid;
        private int approvedbyid;
        /// <summary>
        /// Holds the source document line id. SaveClaim also links the other way, writing this
        /// claim's id into TMMDETAIL.CLAIMID when MMDetailId is above 0.
        /// </summary>
        private int mmdetailid;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string ClaimNumber { get { return claimnumber; } set { this.claimnumber = value; } }
        public virtual DateTime ClaimDate { get { return claimdate; } set { this.claimdate = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { this.referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { this.referencedate = value; } }
        public virtual DateTime PaymentDate { get { return paymentdate; } set { this.paymentdate = value; } }
        public virtual DateTime PeriodFrom { get { return periodfrom; } set { this.periodfrom = value; } }
        public virtual DateTime PeriodTo { get { return periodto; } set { this.periodto = value; } }
        public virtual byte ClaimOStatus { get { return claimostatus; } set { this.claimostatus = value; } }
        public virtual int BizTransactionTypeId { get { return biztransactiontypeid; } set { this.biztransactiontypeid = value; } }
        public virtual int OUId { get { return ouid; } set { this.ouid = value; } }
        public virtual int PeriodId { get { return periodid; } set { this.periodid = value; } }
        public virtual int PayPeriodId { get { return payperiodid; } set { this.payperiodid = value; } }
        public virtual int AllocationId { get { return allocationid; } set { this.allocationid = value; } }
        public virtual int EmployeeId { get { return employeeid; } set { this.employeeid = value; } }
        public virtual int BillsReceivedById { get { return billsreceivedbyid; } set { this.billsreceivedbyid = value; } }
        public virtual int ApprovedById { get { return approvedbyid; } set { this.approvedbyid = value; } }
        public virtual int MMDetailId { get { return mmdetailid; } set { this.mmdetailid = value; } }

        #endregion
    }
}
