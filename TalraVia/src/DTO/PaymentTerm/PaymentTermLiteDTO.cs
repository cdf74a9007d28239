/*
 * Pairs one document id with a payment term name in a two-field record that has a public
 * parameterless constructor and no other logic.
 */
namespace TalraVia.DTO.PaymentTerm
{
    public class PaymentTermLiteDTO
    {

        private int documentid;
        private string paymenttermname;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        public string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }

        public PaymentTermLiteDTO() { }
    }
}
