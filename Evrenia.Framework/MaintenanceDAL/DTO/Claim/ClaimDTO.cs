/*
 * Carries a claim header and its lines into SaveClaim, which reads the transaction type, claim
 * date, claim number and MMDetailId from it. SaveClaim writes back the new claim id and each
 * line's id. The properties just read and write their fields, so defaults such as 0 ids, null
 * strings and DateTime.MinValue dates reach the saving code unchanged.
 */
using System;
using System.Collections.Generic;

namespace Evrenia.MaintenanceDAL.DTO.Claim
{
    /// <summary>
    /// A claim with its lines.
    /// </summary>
    public class ClaimDTO
    {
        /// <summary>
        /// SaveClaim overwrites this with the id it draws from the CLAIM number series, so a value
        /// set by the caller is not kept.
        /// </summary>
        int claimid;
        /// <summary>
        /// Passed with claimclaimdate to the claim-number generator when claimclaimnumber is null
        /// or empty.
        /// </summary>
        int biztransactiontypeid;
        int tempreferencedocumentdetailid;
        int tempdocumentdetailid;
        /// <summary>
        /// When this is above 0, SaveClaim sets CLAIMID to the new claim on the TMMDETAIL row with
        /// this id; 0 or less leaves TMMDETAIL untouched.
        /// </summary>
        int mmdetailid;
        int payperiodid;
        int periodid;
        int ouid;
        /// <summary>
        /// A null or empty number makes SaveClaim generate one; any other value is saved as given.
        /// </summary>
        string claimclaimnumber;
        DateTime claimclaimdate;
        string claimreferencenumber;
        DateTime claimreferencedate;
        DateTime loadedclaimclaimdate;
        DateTime referenceclaimdate;
        DateTime paymentdate;
        DateTime claimperiodfrom;
        DateTime claimperiodto;
        int allocationid;
        int employeeid;
        int billsreceivedbyid;
        int approvedbyid;
        byte claimstatus;
        byte claimclaimostatus;
        /// <summary>
        /// SaveClaim starts a new claim at version 1 itself, whatever this field holds.
        /// </summary>
        short claimversion;
        /// <summary>
        /// Starts as an empty list, so a new DTO fails SaveClaim's check until lines are added;
        /// setting it to null fails the same check.
        /// </summary>
        List<ClaimDetailDTO> claimdetailarray = new List<ClaimDetailDTO>();

        public int ClaimId { get { return claimid; } set { claimid = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public int TempReferenceDocumentDetailId { get { return tempreferencedocumentdetailid; } set { tempreferencedocumentdetailid = value; } }
        public int TempDocumentDetailId { get { return tempdocumentdetailid; } set { tempdocumentdetailid = value; } }
        public int MMDetailId { get { return mmdetailid; } set { mmdetailid = value; } }
        public int PayPeriodId { get { return payperiodid; } set { payperiodid = value; } }
        public int PeriodId { get { return periodid; } set { periodid = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public string ClaimClaimNumber { get { return claimclaimnumber; } set { claimclaimnumber = value; } }
        public DateTime ClaimClaimDate { get { return claimclaimdate; } set { claimclaimdate = value; } }
        public string ClaimReferenceNumber { get { return claimreferencenumber; } set { claimreferencenumber = value; } }
        public DateTime ClaimReferenceDate { get { return claimreferencedate; } set { claimreferencedate = value; } }
        public DateTime LoadedClaimClaimDate { get { return loadedclaimclaimdate; } set { loadedclaimclaimdate = value; } }
        public DateTime ReferenceClaimDate { get { return referenceclaimdate; } set { referenceclaimdate = value; } }
        public DateTime PaymentDate { get { return paymentdate; } set { paymentdate = value; } }
        public DateTime ClaimPeriodFrom { get { return claimperiodfrom; } set { claimperiodfrom = value; } }
        public DateTime ClaimPeriodTo { get { return claimperiodto; } set { claimperiodto = value; } }
        public int AllocationId { get { return allocationid; } set { allocationid = value; } }
        public int EmployeeId { get { return employeeid; } set { employeeid = value; } }
        public int BillsReceivedById { get { return billsreceivedbyid; } set { billsreceivedbyid = value; } }
        public int ApprovedById { get { return approvedbyid; } set { approvedbyid = value; } }
        public byte ClaimStatus { get { return claimstatus; } set { claimstatus = value; } }
        public byte ClaimClaimOStatus { get { return claimclaimostatus; } set { claimclaimostatus = value; } }
        public short ClaimVersion { get { return claimversion; } set { claimversion = value; } }
        public List<ClaimDetailDTO> ClaimDetailArray { get { return claimdetailarray; } set { claimdetailarray = value; } }
    }
}
