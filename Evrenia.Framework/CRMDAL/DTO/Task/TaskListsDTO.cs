/*
 * Holds one row of the task list query, which aliases its columns to these property names.
 */
using System;

namespace Evrenia.CRMDAL.DTO.Task
{
    /// <summary>
    /// A task with its planned and remaining hours.
    /// </summary>
    public class TaskListsDTO
    {
        int taskid;
        int assignedtoemployeeid;
        int plannedhours;
        int remaininghours;

        public int TaskId { get { return taskid; } set { taskid = value; } }
        public int AssignedToEmployeeId { get { return assignedtoemployeeid; } set { assignedtoemployeeid = value; } }
        public int PlannedHours { get { return plannedhours; } set { plannedhours = value; } }
        /// <summary>
        /// Computed by the query and not stored; it goes negative when more time is booked than
        /// planned.
        /// </summary>
        public int RemainingHours { get { return remaininghours; } set { remaininghours = value; } }
    }
}
