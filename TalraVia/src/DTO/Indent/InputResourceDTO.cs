/*
 * Describes one resource used in indent planning. It records the resource and its type and nature,
 * the employee or machine behind it, a time window and a duration. The window is held as dates,
 * short times and string forms. Properties are pass-throughs, and no field is derived from
 * another.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class InputResourceDTO
    {
        /// <summary>
        /// All ids here start at 0, not -1 as in IndentResourceDTO, so an unassigned id reads 0.
        /// </summary>
        private int resourceid;
        private string resourcecode;
        private string resourcename;
        private int resourcetypeid;
        private string resourcetypecode;
        private string resourcetypename;
        /// <summary>
        /// The nature is a byte (0 to 255) stored as given.
        /// </summary>
        private byte resourcenature;
        private int employeeid;
        private string employeecode;
        private string employeename;
        private int machineid;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// fromtime and totime are shorts. The Cal string fields are separate, so nothing keeps a
        /// numeric time and its text form in step.
        /// </summary>
        private short fromtime;
        private short totime;
        private string calfromtime;
        private string caltotime;
        private string calplanstart;
        private string calplanend;
        /// <summary>
        /// The plan dates and the from/to dates are two independent pairs. Each starts at
        /// DateTime.MinValue, and neither pair is checked for start-before-end.
        /// </summary>
        private DateTime planstartdate;
        private DateTime planenddate;
        private DateTime fromdate;
        private DateTime todate;
        /// <summary>
        /// duration is an int that is not computed from the dates or times, so it can disagree with
        /// them.
        /// </summary>
        private int duration;

        public int ResourceId { get => resourceid; set => resourceid = value; }
        public string ResourceCode { get => resourcecode; set => resourcecode = value; }
        public string ResourceName { get => resourcename; set => resourcename = value; }
        public int ResourceTypeId { get => resourcetypeid; set => resourcetypeid = value; }
        public string ResourceTypeCode { get => resourcetypecode; set => resourcetypecode = value; }
        public string ResourceTypeName { get => resourcetypename; set => resourcetypename = value; }
        public byte ResourceNature { get => resourcenature; set => resourcenature = value; }
        public int EmployeeId { get => employeeid; set => employeeid = value; }
        public string EmployeeCode { get => employeecode; set => employeecode = value; }
        public string EmployeeName { get => employeename; set => employeename = value; }
        public int MachineId { get => machineid; set => machineid = value; }
        public string MachineCode { get => machinecode; set => machinecode = value; }
        public string MachineName { get => machinename; set => machinename = value; }
        public short FromTime { get => fromtime; set => fromtime = value; }
        public short ToTime { get => totime; set => totime = value; }
        public string CalFromTime { get => calfromtime; set => calfromtime = value; }
        public string CalToTime { get => caltotime; set => caltotime = value; }
        public string CalPlanStart { get => calplanstart; set => calplanstart = value; }
        public string CalPlanEnd { get => calplanend; set => calplanend = value; }
        public DateTime PlanStartDate { get => planstartdate; set => planstartdate = value; }
        public DateTime PlanEndDate { get => planenddate; set => planenddate = value; }
        public DateTime FromDate { get => fromdate; set => fromdate = value; }
        public DateTime ToDate { get => todate; set => todate = value; }
        public int Duration { get => duration; set => duration = value; }
    }
}
