/*
 * Holds the outcome for one submitted document: its reference number, the posted document's id and
 * number, and an error text.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMHeadDynamicoutputDTO
    {
        private string refdocumentnumber;
        private int posteddocumentid;
        private string posteddocumentnumber;
        private string error;

        public string ReferenceDocumentNumber { get => refdocumentnumber; set => refdocumentnumber = value; }
        /// <summary>
        /// Unset, PostedDocumentId reads 0 and Error reads null.
        /// </summary>
        public int PostedDocumentId { get => posteddocumentid; set => posteddocumentid = value; }
        public string PostedDocumentNumber { get => posteddocumentnumber; set => posteddocumentnumber = value; }
        public string Error { get => error; set => error = value; }
    }
}
