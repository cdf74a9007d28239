/*
 * Pairs a CriteriaDTO with a LoginDTO, each behind a plain get/set property. Nothing is checked or
 * derived, so callers must set both before passing it on.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.GB4TOGST
{
    public class NoteToGSTAsyncDTO
    {
        CriteriaDTO criteriadto;

        public CriteriaDTO CriteriaDTO
        {
            get { return criteriadto; }
            set { criteriadto = value; }
        }
        LoginDTO logindto;

        public LoginDTO LoginDTO
        {
            get { return logindto; }
            set { logindto = value; }
        }
    }
}
