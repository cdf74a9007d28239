/*
 * Pairs an item number with one GSTR1CDNAMTDETDTO holding taxable value, rate and tax amounts. It
 * is the unamended counterpart of GSTR1CDNAAMTDTO, and itm_det stays null until set.
 */
namespace TalraVia.DTO.GSTR
{
    public class GSTR1CDNAMTDTO
    {
        /// <summary>
        /// Item Number
        /// </summary>
        private int NUM;
        public int num
        {
            get { return NUM; }
            set { NUM = value; }
        }

        /// <summary>
        /// Item Details
        /// </summary>
        private GSTR1CDNAMTDETDTO ITM_DET;
        public GSTR1CDNAMTDETDTO itm_det
        {
            get { return ITM_DET; }
            set { ITM_DET = value; }
        }
    }
}
