/*
 * Holds five values as a struct: an id, a number, a lot number, a quantity and a status. Assigning
 * or passing it copies all five fields. A copy held in a List cannot have a property changed in
 * place through the indexer. A default instance has 0 for the id and quantity and null for the
 * three strings.
 */
namespace TalraVia.DTO.Pack
{
    public struct PackNumberPicklistDTO
    {
        private int packnumberpicklistid;
        private string packnumberpicklistnumber;
        private string lotnumber;
        private double quantity;
        private string packnumberstatus;

        public int PackNumberPicklistId
        {
            set { packnumberpicklistid = value; }
            get { return packnumberpicklistid; }
        }

        public string PackNumberPicklistNumber
        {
            set { packnumberpicklistnumber = value; }
            get { return packnumberpicklistnumber; }
        }

        public string LotNumber
        {
            set { lotnumber = value; }
            get { return lotnumber; }
        }

        public double Quantity
        {
            set { quantity = value; }
            get { return quantity; }
        }

        public string PackNumberStatus
        {
            set { packnumberstatus = value; }
            get { return packnumberstatus; }
        }
    }
}
