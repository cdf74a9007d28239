/*
 * Holds one issue record: a document number, its date and the issued quantity. An unset
 * DocumentDate is default(DateTime), which is DateTime.MinValue rather than null, so null cannot
 * be used to detect a missing date.
 */
namespace TalraVia.DTO.Item
{
    public class ProducitonMonitorIssueDTO
    {
        private string documentnumber;
        private System.DateTime documentdate;
        private decimal issuequantity;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public System.DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        public decimal IssueQuantity
        {
            get { return issuequantity; }
            set { issuequantity = value; }
        }
    }
}
