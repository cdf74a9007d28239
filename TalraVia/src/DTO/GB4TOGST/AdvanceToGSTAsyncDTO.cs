/*
 * Bundles a CriteriaDTO with a LoginDTO in one object. Each sits in a private field and is exposed
 * unchanged through a get/set property, with no validation.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.GB4TOGST
{
    public class AdvanceToGSTAsyncDTO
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
