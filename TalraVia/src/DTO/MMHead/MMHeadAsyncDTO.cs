/*
 * Bundles a list of MMHeadDTO records with a LoginDTO so both can be passed as one object; the
 * list is not created here and stays null until assigned.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadAsyncDTO
    {
        private List<MMHeadDTO> mmheaddtos;

        public List<MMHeadDTO> MMHeadDTOs
        {
            get
            {
                return mmheaddtos;
            }
            set
            {
                mmheaddtos = value;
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
