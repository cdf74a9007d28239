/*
 * Wraps a single string of document ids, and nothing here splits or parses it into separate ids.
 */
namespace TalraVia.DTO.PaymentTerm
{
    public class PaymentTermDocumentDTO
    {
        
        private string documentids;

        public string DocumentIds
        {
            get { return documentids; }
            set { documentids = value; }
        }

        public PaymentTermDocumentDTO() { }
    }
}
