using System.Collections.Generic;
using Evrenia.CRMDAL.DTO.Task;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.CRMDAL.CustomeCode.Task
{
    /// <summary>
    /// Reads of the tasks (MTASK).
    /// </summary>
    public interface ITaskDAL
    {
        /// <summary>
        /// The tasks matching the criteria (TaskId, AssignedToEmployeeId) with their planned hours
        /// and the hours still left after the time booked on them in activity entries.
        /// </summary>
        List<TaskListsDTO> GetTaskListBasedOnActivity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
