/*
 * Pairs a bin id with its bin number. Both are plain properties that default to 0 and null when
 * unset.
 */
namespace TalraVia.DTO.BinMaster
{
    public class ItemStoreBinDTO
    {
        private int binid;

        public int BinId
        {
            get { return binid; }
            set { binid = value; }
        }
        private string binnumber;

        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }
    }
}
