/*
 * Pairs a single MMHeadDTO with a LoginDTO so both travel as one object; each property stores its
 * reference as given, and both are null until assigned.
 */
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadItemPartyAsyncDTO
    {
        private MMHeadDTO mmheaddto;

        public MMHeadDTO MMHeadDTO
        {
            get
            {
                return mmheaddto;
            }
            set
            {
                mmheaddto = value;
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
