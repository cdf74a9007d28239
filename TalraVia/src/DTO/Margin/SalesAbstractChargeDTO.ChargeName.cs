using Evrenia.DevadminDAL.DTO.Base;
#if NET6_0_OR_GREATER
#endif

namespace TalraVia.DTO.Margin
{
    public partial class SalesAbstractChargeDTO
    {
        private string chargename;
        public string ChargeName
        {
            get { return chargename; }
            set { chargename = value; }
        }
    }
}
