/*
 * Carries one party branch's settings as a flat set of properties, each a direct read and write of
 * its own private field. Ids and their display names are kept side by side (TaxTypeId with
 * TaxTypeName, PurchasePaymentTermId with PurchasePaymentTermName), and the class does not tie
 * each pair together, so whoever fills it sets both.
 */
namespace Evrenia.AccountsDAL.DTO.PartyBranch
{
    /// <summary>
    /// A party branch as read for a document: its currency, tax type, terms and payment terms, and person in charge.
    /// </summary>
    public class PartyBranchDTO
    {
        int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        /// <summary>
        /// Id of the party the branch belongs to; 0 until set, since int fields start at zero.
        /// </summary>
        int partybranchpartyid;
        public int PartyBranchPartyId
        {
            get { return partybranchpartyid; }
            set { partybranchpartyid = value; }
        }

        string partybranchcode;
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        int taxtypeid;
        public int TaxTypeId
        {
            get { return taxtypeid; }
            set { taxtypeid = value; }
        }

        /// <summary>
        /// Stored apart from TaxTypeId; changing the id leaves this name as it was.
        /// </summary>
        string taxtypename;
        public string TaxTypeName
        {
            get { return taxtypename; }
            set { taxtypename = value; }
        }

        int purchasepaymenttermid;
        public int PurchasePaymentTermId
        {
            get { return purchasepaymenttermid; }
            set { purchasepaymenttermid = value; }
        }

        string purchasepaymenttermname;
        public string PurchasePaymentTermName
        {
            get { return purchasepaymenttermname; }
            set { purchasepaymenttermname = value; }
        }

        int purchasetermssetid;
        public int PurchaseTermsSetId
        {
            get { return purchasetermssetid; }
            set { purchasetermssetid = value; }
        }

        /// <summary>
        /// Id of the person in charge, 0 when never assigned.
        /// </summary>
        int inchargeid;
        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }
    }
}
