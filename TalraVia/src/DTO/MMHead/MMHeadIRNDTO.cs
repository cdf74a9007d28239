/*
 * Pairs a document id with its IRN string, both behind plain get/set properties.
 */
namespace TalraVia.DTO.MMHead
{ 
public  class MMHeadIRNDTO
    {
        int documentid;
        string irn;

        public int DocumentId { get => documentid; set => documentid = value; }
        public string IRN { get => irn; set => irn = value; }
    }
}
