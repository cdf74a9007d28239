/*
 * Holds one row of a machine calibration report as private fields exposed through get/set
 * properties, and derives from ReportPaginationDTO. A row pairs a main record (Id, Code, Name)
 * with an activity (ActivityId, ActivityCode, ActivityName). It also holds a start/end date range,
 * an original date, a task id and a named sub-period with its own from/to dates. No property
 * validates these values or relates them to one another.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public  class MachineCalibrationReportDTO : ReportPaginationDTO
        #region Private members
    {
        private int id;
        private string code;
        private string name;
        private string activitycode;
        private string activityname;
        private int activityid;
        /// <summary>
        /// StartDate and EndDate are stored without an ordering check, so an EndDate earlier than
        /// StartDate is kept as given.
        /// </summary>
        private DateTime startdate;
        private DateTime enddate;
        /// <summary>
        /// Every DateTime here is non-nullable and reads DateTime.MinValue when never set, which
        /// consumers must treat as no date.
        /// </summary>
        private DateTime originaldate;
        private string subperiodname;
        /// <summary>
        /// SubPeriodFromDate and SubPeriodToDate form a second range kept apart from StartDate and
        /// EndDate; nothing checks that one range lies inside the other.
        /// </summary>
        private DateTime subperiodfromdate;
        private DateTime subperiodtodate;
        private int taskid;
        /// <summary>
        /// Capacity is a decimal defaulting to 0, with no lower bound applied.
        /// </summary>
        private decimal capacity;
        /// <summary>
        /// Status and Type are free strings; no set of allowed values is enforced here.
        /// </summary>
        private string status;
        private string type;

        #endregion
        #region Public Properties

              public decimal Capacity
        {
            get { return capacity; }
            set { capacity = value; }
        }

              public DateTime SubPeriodFromDate
              {
                  get { return subperiodfromdate; }
                  set { subperiodfromdate = value; }
              }

              public DateTime SubPeriodToDate
              {
                  get { return subperiodtodate; }
                  set { subperiodtodate = value; }
              }

              public DateTime OriginalDate
              {
                  get { return originaldate; }
                  set { originaldate = value; }
              }

              public string SubPeriodName
              {
                  get { return subperiodname; }
                  set { subperiodname = value; }
              }

              public int TaskId
              {
                  get { return taskid; }
                  set { taskid = value; }
              }

              public string Type
              {
                  get { return type; }
                  set { type = value; }
              }

              public string Status
              {
                  get { return status; }
                  set { status = value; }
              }
              public int Id
              {
                  get { return id; }
                  set { id = value; }
              }

              public string Code
              {
                  get { return code; }
                  set { code = value; }
              }

              public string Name
              {
                  get { return name; }
                  set { name = value; }
              }

              public DateTime StartDate
              {
                  get { return startdate; }
                  set { startdate = value; }
              }

              public DateTime EndDate
              {
                  get { return enddate; }
                  set { enddate = value; }
              }

              public int ActivityId
              {
                  get { return activityid; }
                  set { activityid = value; }
              }

              public string ActivityCode
              {
                  get { return activitycode; }
                  set { activitycode = value; }
              }

              public string ActivityName
              {
                  get { return activityname; }
                  set { activityname = value; }
              }

        #endregion
    }
}
