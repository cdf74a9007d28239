/*
 * Amended note item: a serial num plus one itm_det holding six decimal values. itm_det is null
 * until assigned.
 */
namespace TalraVia.DTO.GSTR{
    public class GSTR1CDNAAMTDTO{
        private int NUM;
        public int num{
            get{ return NUM;}
            set { NUM = value;}
        }
        
        private GSTR1CDNAAMTDTLDTO ITM_DET;
        public GSTR1CDNAAMTDTLDTO itm_det{
            get{ return ITM_DET;}
            set { ITM_DET = value;}
        }
    
    }
}
