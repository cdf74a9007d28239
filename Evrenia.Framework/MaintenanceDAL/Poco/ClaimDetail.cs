/*
 * Maps one claim line row. It is tied to its header only by the int claimid rather than an object
 * reference, so saving a line needs just the header's id. Unlike Claim it has no base class, so
 * all its columns are the fields declared here. SaveClaim converts each ClaimDetailDTO into it and
 * then sets the id, claim id and serial number.
 */
using System;

namespace Evrenia.MaintenanceDAL.Poco
{
    /// <summary>
    /// A line of a claim (TCLAIMDETAIL).
    /// </summary>
    [Serializable]
    public class ClaimDetail
    {
        #region "Class Variables"

        /// <summary>
        /// Allocated from one CLAIMDETAIL block per claim as start number plus list position, so
        /// the lines of one claim get consecutive ids.
        /// </summary>
        private int id;
        private int claimid;
        /// <summary>
        /// One-based position of the line in the claim's list, set by SaveClaim; as a short it
        /// holds at most 32767.
        /// </summary>
        private short slno;
        private DateTime claimdetaildate;
        private int claimheadid;
        private int employeeid;
        private int expenseaccountid;
        private int creditaccountid;
        private int currencyid;
        private double quantity;
        /// <summary>
        /// Rate, amount and the other figures are doubles stored as given, so any rounding of money
        /// values is left to the code that fills them.
        /// </summary>
        private double rate;
        private double amount;
        private double approvedamount;
        private double billamount;
        private double claimamount;
        private double eligibleamount;
        private double conversionrate;
        private double recoverypercentage;
        private double recoveryvalue;
        /// <summary>
        /// Held as one byte; nothing in this class ties it to the two recovery figures above.
        /// </summary>
        private byte recoverytype;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual int ClaimId { get { return claimid; } set { this.claimid = value; } }
        public virtual short SlNo { get { return slno; } set { this.slno = value; } }
        public virtual DateTime ClaimDetailDate { get { return claimdetaildate; } set { this.claimdetaildate = value; } }
        public virtual int ClaimHeadId { get { return claimheadid; } set { this.claimheadid = value; } }
        public virtual int EmployeeId { get { return employeeid; } set { this.employeeid = value; } }
        public virtual int ExpenseAccountId { get { return expenseaccountid; } set { this.expenseaccountid = value; } }
        public virtual int CreditAccountId { get { return creditaccountid; } set { this.creditaccountid = value; } }
        public virtual int CurrencyId { get { return currencyid; } set { this.currencyid = value; } }
        public virtual double Quantity { get { return quantity; } set { this.quantity = value; } }
        public virtual double Rate { get { return rate; } set { this.rate = value; } }
        public virtual double Amount { get { return amount; } set { this.amount = value; } }
        public virtual double ApprovedAmount { get { return approvedamount; } set { this.approvedamount = value; } }
        public virtual double BillAmount { get { return billamount; } set { this.billamount = value; } }
        public virtual double ClaimAmount { get { return claimamount; } set { this.claimamount = value; } }
        public virtual double EligibleAmount { get { return eligibleamount; } set { this.eligibleamount = value; } }
        public virtual double ConversionRate { get { return conversionrate; } set { this.conversionrate = value; } }
        public virtual double RecoveryPercentage { get { return recoverypercentage; } set { this.recoverypercentage = value; } }
        public virtual double RecoveryValue { get { return recoveryvalue; } set { this.recoveryvalue = value; } }
        public virtual byte RecoveryType { get { return recoverytype; } set { this.recoverytype = value; } }

        #endregion
    }
}
