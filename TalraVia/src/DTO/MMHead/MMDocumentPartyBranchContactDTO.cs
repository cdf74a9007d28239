/*
 * Holds one contact for a party branch within a document: a full name and its first, middle and
 * last parts, a salutation, a designation and the contact details, all as independent strings. No
 * member is derived from another, so PartyBranchContactName is not built from the name parts and
 * can disagree with them.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMDocumentPartyBranchContactDTO
    {
        /// <summary>
        /// DocumentId and PartyBranchId both default to 0 and are not validated, so a contact built
        /// without them still reads as linked to id 0.
        /// </summary>
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private string partybranchcontactname;
        public string PartyBranchContactName
        {
            get { return partybranchcontactname; }
            set { partybranchcontactname = value; }
        }

        /// <summary>
        /// Each name part may be null on its own; joining them, for example with string.Join over
        /// the non-null parts, is left to the caller.
        /// </summary>
        private string partybranchcontactfirstname;
        public string PartyBranchContactFirstName
        {
            get { return partybranchcontactfirstname; }
            set { partybranchcontactfirstname = value; }
        }

        private string partybranchcontactmiddlename;
        public string PartyBranchContactMiddleName
        {
            get { return partybranchcontactmiddlename; }
            set { partybranchcontactmiddlename = value; }
        }

        private string partybranchcontactlastname;
        public string PartyBranchContactLastName
        {
            get { return partybranchcontactlastname; }
            set { partybranchcontactlastname = value; }
        }

        private string partybranchcontactsalutation;
        public string PartyBranchContactSalutation
        {
            get { return partybranchcontactsalutation; }
            set { partybranchcontactsalutation = value; }
        }

        /// <summary>
        /// Phone, mobile and mail id are plain strings with no format check, and null, empty and
        /// any text are all stored as given.
        /// </summary>
        private string partybranchcontactphone;
        public string PartyBranchContactPhone
        {
            get { return partybranchcontactphone; }
            set { partybranchcontactphone = value; }
        }

        private string partybranchcontactmobile;
        public string PartyBranchContactMobile
        {
            get { return partybranchcontactmobile; }
            set { partybranchcontactmobile = value; }
        }

        private string partybranchcontactdesignation;
        public string PartyBranchContactDesignation
        {
            get { return partybranchcontactdesignation; }
            set { partybranchcontactdesignation = value; }
        }

        private string partybranchcontactmailid;
        public string PartyBranchContactMailId
        {
            get { return partybranchcontactmailid; }
            set { partybranchcontactmailid = value; }
        }
    }
}
