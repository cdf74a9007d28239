/*
 * Item wrappers for credit and debit notes of unregistered parties. GSTR1CDNURAITEMDTO fills the
 * itms of the amended note and GSTR1CDNURITEMDTO those of the unamended one. Both pair an int num
 * with an itm_det whose six decimal fields match. The two detail types are still distinct classes,
 * so one cannot be assigned to the other.
 */
namespace TalraVia.DTO.GSTR
{
    public class GSTR1CDNURAITEMDTO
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
        private GSTR1CDNURAITEMDTLDTO ITM_DET;
        public GSTR1CDNURAITEMDTLDTO itm_det
        {
            get { return ITM_DET; }
            set { ITM_DET = value; }
        }
    }

    public class GSTR1CDNURITEMDTO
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
        private GSTR1CDNURITEMDTLDTO ITM_DET;
        public GSTR1CDNURITEMDTLDTO itm_det
        {
            get { return ITM_DET; }
            set { ITM_DET = value; }
        }
    }
}
