/*
 * Holds a pack number paired with a bin number as two plain strings, with no validation, trimming
 * or format checks on either value.
 */
namespace TalraVia.DTO.Pack
{
    public class BinConfirmationDTO
    {
        private string packnumber;
        private string binnumber;
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }
    }
}
