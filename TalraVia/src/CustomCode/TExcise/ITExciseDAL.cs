using TalraVia.DTO.TExcise;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.TExcise
{
    /// <summary>
    /// Interface class for TExciseDAL
    /// </summary>
    public interface ITExciseDAL
    {
        /// <summary>
        /// Takes only the excise id; the outcome comes back as a string.
        /// </summary>
        string DeleteExciseDetails(int ExciseId);
    }
}
