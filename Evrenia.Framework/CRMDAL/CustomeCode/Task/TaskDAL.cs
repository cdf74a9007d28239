/*
 * Lists tasks with their planned hours and the hours left after the time booked on them.
 * ApplyCriteria turns the SQL and a map from criterion names to columns into the filtered query.
 * The NHibernate data access then runs that query into TaskListsDTO rows, and the finally block
 * closes its connection.
 */
using System;
using System.Collections.Generic;
using Evrenia.CRMDAL.DTO.Task;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.CRMDAL.CustomeCode.Task
{
    /// <summary>
    /// Reads of the tasks (MTASK).
    /// </summary>
    public class TaskDAL : ITaskDAL
    {
        public List<TaskListsDTO> GetTaskListBasedOnActivity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // Division binds before subtraction: with 10 planned hours and lines of 90 and 60
            // minutes, 150/60 is taken from 10 before the cast. A task with no lines keeps
            // RemainingHours equal to PlannedHours because COALESCE gives 0.
            try
            {
                // Durations of activity lines are minutes; the remaining hours are whole hours.
                string Sql = CommonFunction.ApplyCriteria(@"SELECT t.TASKID AS TaskId, t.ASSIGNEDTOEMPLOYEEID AS AssignedToEmployeeId, t.PLANNEDHOURS AS PlannedHours,
                    CAST(t.PLANNEDHOURS - COALESCE((SELECT SUM(d.DURATION) FROM TACTIONDETAIL d WHERE d.TASKID = t.TASKID), 0) / 60 AS INTEGER) AS RemainingHours
                    FROM MTASK t WHERE 1 = 1",
                    new string[,] { { "TaskId", "t.TASKID" }, { "AssignedToEmployeeId", "t.ASSIGNEDTOEMPLOYEEID" } }, CriteriaDTO, LoginDTO);
                // Opened only after the SQL is built, so if ApplyCriteria throws, Generic is still
                // null and the finally block has nothing to close.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // No first row, row limit or ORDER BY is given here, so every matching task comes
                // back in the database's order.
                return Generic.ExceuteSelectQuery<TaskListsDTO>(Sql, LoginDTO);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (Generic != null)
                {
                    Generic.CloseConnection();
                }
            }
        }
    }
}
