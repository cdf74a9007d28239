/*
 * Holds one row of a pack detail report: the document detail, the pack number, the lot and a
 * second, maximum lot, the pack dimension text and the tare weight. Each value is a plain property
 * over one private field.
 */
namespace TalraVia.DTO.Pack
{
    public class PackDetailReportDTO
    {
        public PackDetailReportDTO() { }
        public int DocumentDetailId
        {
            get
            {
                return documentdetailid;
            }
            set
            {
                documentdetailid = value;
            }
        }

        public string PackNumber
        {
            get
            {
                return packnumber;
            }
            set
            {
                packnumber = value;
            }
        }

        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }

        public string LotNumber
        {
            get
            {
                return lotnumber;
            }
            set
            {
                lotnumber = value;
            }
        }

        /// <summary>
        /// MaxLotId and MaxLotNumber sit beside LotId and LotNumber as separate fields. Nothing in
        /// the class compares them or sets one from the other.
        /// </summary>
        public int MaxLotId
        {
            get
            {
                return maxlotid;
            }
            set
            {
                maxlotid = value;
            }
        }

        public string MaxLotNumber
        {
            get
            {
                return maxlotnumber;
            }
            set
            {
                maxlotnumber = value;
            }
        }

        public string PackDimension
        {
            get
            {
                return packdimension;
            }
            set
            {
                packdimension = value;
            }
        }

        /// <summary>
        /// A decimal, rather than the double used for weights in PackDetailDTO, so moving a value
        /// across needs an explicit conversion. A double-to-decimal conversion throws
        /// OverflowException for NaN or for values beyond decimal's range.
        /// </summary>
        public decimal TareWeight
        {
            get
            {
                return tareweight;
            }
            set
            {
                tareweight = value;
            }
        }

        #region Private Data Members       
        private int documentdetailid;
        private string packnumber;
        private int lotid;
        private string lotnumber;
        private int maxlotid;
        private string maxlotnumber;
        private string packdimension;
        private decimal tareweight;
        #endregion
    }
}
