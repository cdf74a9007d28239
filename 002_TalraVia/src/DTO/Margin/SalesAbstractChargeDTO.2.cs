using Evrenia.DevadminDAL.DTO.Base;
#if NET6_0_OR_GREATER
#endif

namespace TalraVia.DTO.Margin
{
    public class SalesAbstractChargeDTO
    {
        private string chargename;
        public string ChargeName
        {
            get { return chargename; }
            set { chargename = value; }
        }
    }
}
