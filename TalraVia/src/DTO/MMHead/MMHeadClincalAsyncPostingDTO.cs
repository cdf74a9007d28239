/*
 * Pairs an int Type with a login object; Type has no enum behind it, so any int is stored, and
 * LoginDTO starts null until assigned.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadClincalAsyncPostingDTO
    {
        private int type;
        public int Type
        {
            get { return type; }
            set { type = value; }
        }


        private Evrenia.FrameworkDAL.DTO.Login.LoginDTO logindto;
        public Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO
        {
            get { return logindto; }
            set { logindto = value; }
        }
    }
}
