/*
 * Pairs a party branch id with one FieldCode and FieldValue string, so each extra field needs
 * another instance, and nothing here stops a branch from holding duplicate codes.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMDocumentPartyBranchAddonDTO
    {
        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private string fieldcode;
        public string FieldCode
        {
            get { return fieldcode; }
            set { fieldcode = value; }
        }

        private string fieldvalue;
        public string FieldValue
        {
            get { return fieldvalue; }
            set { fieldvalue = value; }
        }
    }
}
