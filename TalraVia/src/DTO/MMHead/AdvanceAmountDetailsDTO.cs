/*
 * Holds one advance amount together with the document number and business name it is reported
 * against; each property only reads or writes its own private field, with no checks.
 */
namespace TalraVia.DTO.MMHead
{
    public class AdvanceAmountDetailsDTO
    {
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        private string bizname;
        public string BizName
        {
            get { return bizname; }
            set { bizname = value; }
        }
        /// <summary>
        /// Stored as decimal, so base-ten amounts such as 0.10 stay exact; an instance that never
        /// sets it reports 0 rather than a missing value.
        /// </summary>
        private decimal advanceamount;
        public decimal AdvanceAmount
        {
            get { return advanceamount; }
            set { advanceamount = value; }
        }
    }
}
