using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Terms;

namespace TalraVia.CustomCode.Terms
{
    /// <summary>
    /// Interface class for TermsDAL
    /// </summary>
    public interface ITermsDAL
    {
        /// <summary>
        /// Takes only the set id with no LoginDTO.
        /// </summary>
        string DeleteTermsSetDetail(int TermsSetId);
    }
}
