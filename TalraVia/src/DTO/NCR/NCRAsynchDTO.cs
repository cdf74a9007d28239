/*
 * Bundles a list of NCRDTO objects with one LoginDTO for a single call; neither is initialized, so
 * both read null until a caller sets them.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.NCR
{
	public class NCRAsynchDTO
	{
        private List<NCRDTO> ncrdtos;
        private LoginDTO logindto;
        public List<NCRDTO> NCRDTO
        {
            get { return ncrdtos;  }
            set { ncrdtos = value; }
        }
        public LoginDTO LoginDTO
        {
            get { return logindto; }
            set { logindto = value; }
        }
    }
}
