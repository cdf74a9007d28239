/*
 * Has the same two-member shape as AdvanceToGSTAsyncDTO, a CriteriaDTO and a LoginDTO. The setters
 * store the given value as is, and the getters return it.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.GB4TOGST
{
    public class GB4ToGSTAsyncDTO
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
