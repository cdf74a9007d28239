/*
 * Pairs a CriteriaDTO with a LoginDTO in one object; the class creates neither, so each property
 * reads null until something assigns it.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.MMHead
{
    public class BillPassingAsyncDTO
    {
        private CriteriaDTO criteriadto;
        public CriteriaDTO CriteriaDTO
        {
            get
            {
                return criteriadto;
            }
            set
            {
                criteriadto = value;
            }
        }
        private LoginDTO logindto;
        public LoginDTO LoginDTO
        {
            get
            {
                return logindto;
            }
            set
            {
                logindto = value;
            }
        }

    }
}
