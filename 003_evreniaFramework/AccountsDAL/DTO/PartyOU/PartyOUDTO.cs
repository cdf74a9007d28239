namespace Evrenia.AccountsDAL.DTO.PartyOU
{
    /// <summary>
    /// A party's account settings within one OU (MPARTYACCOUNTOU): its credit limit and whether credit is allowed.
    /// </summary>
    public class PartyOUDTO
    {
        double partyoucreditlimit;
        public double PartyOUCreditLimit
        {
            get { return partyoucreditlimit; }
            set { partyoucreditlimit = value; }
        }

        byte partyoucreditallowed;
        public byte PartyOUCreditAllowed
        {
            get { return partyoucreditallowed; }
            set { partyoucreditallowed = value; }
        }
    }
}
