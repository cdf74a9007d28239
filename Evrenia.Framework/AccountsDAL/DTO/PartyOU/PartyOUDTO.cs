/*
 * Holds one party branch's per-OU limits and terms as independent fields with no logic. The limits
 * and their allowed flags are separate values, so the class itself enforces no limit and never
 * checks a limit against its flag.
 */
namespace Evrenia.AccountsDAL.DTO.PartyOU
{
    /// <summary>
    /// A party's account settings within one OU (MPARTYACCOUNTOU): credit and debit limits and whether they are allowed, its terms and payment terms.
    /// </summary>
    public class PartyOUDTO
    {
        /// <summary>
        /// Identifies the branch the settings belong to; no OU id is stored in this class.
        /// </summary>
        int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        double partyoucreditlimit;
        public double PartyOUCreditLimit
        {
            get { return partyoucreditlimit; }
            set { partyoucreditlimit = value; }
        }

        /// <summary>
        /// A byte, not a bool, so any value from 0 to 255 fits; it starts at 0, and the same holds
        /// for PartyOUDebitAllowed.
        /// </summary>
        byte partyoucreditallowed;
        public byte PartyOUCreditAllowed
        {
            get { return partyoucreditallowed; }
            set { partyoucreditallowed = value; }
        }

        double partyoudebitlimit;
        public double PartyOUDebitLimit
        {
            get { return partyoudebitlimit; }
            set { partyoudebitlimit = value; }
        }

        byte partyoudebitallowed;
        public byte PartyOUDebitAllowed
        {
            get { return partyoudebitallowed; }
            set { partyoudebitallowed = value; }
        }

        /// <summary>
        /// Sales and purchase each get their own terms set and payment term id; all four start at 0
        /// and are set independently.
        /// </summary>
        int salestermssetid;
        public int SalesTermsSetId
        {
            get { return salestermssetid; }
            set { salestermssetid = value; }
        }

        int salespaymenttermid;
        public int SalesPaymentTermId
        {
            get { return salespaymenttermid; }
            set { salespaymenttermid = value; }
        }

        int purchasetermssetid;
        public int PurchaseTermsSetId
        {
            get { return purchasetermssetid; }
            set { purchasetermssetid = value; }
        }

        int purchasepaymenttermid;
        public int PurchasePaymentTermId
        {
            get { return purchasepaymenttermid; }
            set { purchasepaymenttermid = value; }
        }

        int mrppartytypeid;
        public int MRPPartyTypeId
        {
            get { return mrppartytypeid; }
            set { mrppartytypeid = value; }
        }
    }
}
