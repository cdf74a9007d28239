using TalraVia.DTO.WorkPlan;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.WorkPlan
{
    /// <summary>
    /// Interface class for WorkPlanDAL
    /// </summary>
    public interface IWorkPlanDAL
    {
        /// <summary>
        /// Takes only the plan id; the outcome comes back as a string.
        /// </summary>
        string DeleteWorkPlan(int WorkPlanId);
    }
}
