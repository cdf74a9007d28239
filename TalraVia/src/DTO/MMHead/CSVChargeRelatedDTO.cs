/*
 * Pairs a reference number with a freight value, which is a double, so decimal fractions such as
 * 0.1 are stored inexactly.
 */
namespace TalraVia.DTO.MMHead
{
    public class CSVChargeRelatedDTO
    {
        string referencenumber;
        double freightvalue;

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public double FreightValue
        {
            get { return freightvalue; }
            set { freightvalue = value; }
        }
    }
}
