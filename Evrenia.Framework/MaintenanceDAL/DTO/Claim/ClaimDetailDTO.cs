/*
 * Carries one claim line into SaveClaim, which converts it to a ClaimDetail poco, saves it under
 * its parent claim and writes the saved id back here. Quantity, rate and the amount, conversion
 * and recovery figures are stored as given; nothing shown computes one from another.
 */
using System;

namespace Evrenia.MaintenanceDAL.DTO.Claim
{
    /// <summary>
    /// A line of a claim.
    /// </summary>
    public class ClaimDetailDTO
    {
        /// <summary>
        /// SaveClaim fills this with the line's id from the CLAIMDETAIL block once the line is
        /// saved.
        /// </summary>
        int claimdetailid;
        /// <summary>
        /// SaveClaim numbers saved lines by their list position, starting at 1, so the value here
        /// does not decide the stored serial number.
        /// </summary>
        short claimdetailslno;
        DateTime claimdetailclaimdetaildate;
        /// <summary>
        /// The ClaimDetail poco has no property of this name, unlike the other ids here.
        /// </summary>
        int tempreferencedocumentdetailid;
        int claimheadid;
        int employeeid;
        int expenseaccountid;
        int creditaccountid;
        /// <summary>
        /// Paired with claimdetailconversionrate; both are kept per line, so the lines of one claim
        /// can name different currencies.
        /// </summary>
        int currencyid;
        double claimdetailquantity;
        double claimdetailrate;
        double claimdetailamount;
        double claimdetailapprovedamount;
        double claimdetailbillamount;
        double claimdetailclaimamount;
        double claimdetaileligibleamount;
        double claimdetailconversionrate;
        /// <summary>
        /// Stored alongside recoveryvalue and recoverytype as separate figures; nothing here
        /// derives one from another, so keeping them consistent is up to the caller.
        /// </summary>
        double claimdetailrecoverypercentage;
        double claimdetailrecoveryvalue;
        byte claimdetailrecoverytype;

        public int ClaimDetailId { get { return claimdetailid; } set { claimdetailid = value; } }
        public short ClaimDetailSlNo { get { return claimdetailslno; } set { claimdetailslno = value; } }
        public DateTime ClaimDetailClaimDetailDate { get { return claimdetailclaimdetaildate; } set { claimdetailclaimdetaildate = value; } }
        public int TempReferenceDocumentDetailId { get { return tempreferencedocumentdetailid; } set { tempreferencedocumentdetailid = value; } }
        public int ClaimHeadId { get { return claimheadid; } set { claimheadid = value; } }
        public int EmployeeId { get { return employeeid; } set { employeeid = value; } }
        public int ExpenseAccountId { get { return expenseaccountid; } set { expenseaccountid = value; } }
        public int CreditAccountId { get { return creditaccountid; } set { creditaccountid = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public double ClaimDetailQuantity { get { return claimdetailquantity; } set { claimdetailquantity = value; } }
        public double ClaimDetailRate { get { return claimdetailrate; } set { claimdetailrate = value; } }
        public double ClaimDetailAmount { get { return claimdetailamount; } set { claimdetailamount = value; } }
        public double ClaimDetailApprovedAmount { get { return claimdetailapprovedamount; } set { claimdetailapprovedamount = value; } }
        public double ClaimDetailBillAmount { get { return claimdetailbillamount; } set { claimdetailbillamount = value; } }
        public double ClaimDetailClaimAmount { get { return claimdetailclaimamount; } set { claimdetailclaimamount = value; } }
        public double ClaimDetailEligibleAmount { get { return claimdetaileligibleamount; } set { claimdetaileligibleamount = value; } }
        public double ClaimDetailConversionRate { get { return claimdetailconversionrate; } set { claimdetailconversionrate = value; } }
        public double ClaimDetailRecoveryPercentage { get { return claimdetailrecoverypercentage; } set { claimdetailrecoverypercentage = value; } }
        public double ClaimDetailRecoveryValue { get { return claimdetailrecoveryvalue; } set { claimdetailrecoveryvalue = value; } }
        public byte ClaimDetailRecoveryType { get { return claimdetailrecoverytype; } set { claimdetailrecoverytype = value; } }
    }
}
