/*
 * Holds a lot number against a document and document detail pair; both ids are plain ints
 * defaulting to 0, LotNumber defaults to null, and nothing is checked on assignment.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMDocumentLotDetailDTO
    {
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
    }
}
