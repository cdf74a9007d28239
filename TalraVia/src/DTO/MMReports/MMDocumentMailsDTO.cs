/*
 * Pairs a document id with one MailList string, which is stored whole and never split or checked
 * here. Unset values read as 0 and null.
 */
namespace TalraVia.DTO.MMReports
{
    public class MMDocumentMailsDTO
    {
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public string MailList
        {
            get { return  maillist;}
            set { maillist= value; }
        }
        private int documentid;
        private string maillist;

    }
}
