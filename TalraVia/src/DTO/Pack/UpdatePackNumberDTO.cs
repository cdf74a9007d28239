/*
 * Groups a pack number id, a bin id and remarks as three plain settable properties.
 */
namespace TalraVia.DTO.Pack
{
    public class UpdatePackNumberDTO
    {
        /// <summary>
        /// No field is initialized, so both ids start at 0 and Remarks starts at null.
        /// </summary>
        public UpdatePackNumberDTO() { }

        public int PackNumberId
        {
            get
            {
                return packnumberid;
            }
            set
            {
                packnumberid = value;
            }
        }

        /// <summary>
        /// BinId is not checked against any range; 0 and negative values are accepted.
        /// </summary>
        public int BinId
        {
            get
            {
                return binid;
            }
            set
            {
                binid = value;
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

        #region Private Data Members
        private int packnumberid;
        private int binid;
        private string remarks;
        #endregion
    }
}
