/*
 * Carries a document's integer id and its number string, with no logic of its own.
 */
namespace TalraVia.DTO.MMHead
{
    public class DocumentsToPostLMWDTO
    {
        public int DocumentId { get; set; }
        public string DocumentNumber { get; set; }
    }
}
