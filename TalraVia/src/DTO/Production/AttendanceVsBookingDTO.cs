/*
 * Describes one row of an attendance-versus-booking report per employee and date, holding
 * department identity, numeric time figures, a string twin with a Call prefix for most figures,
 * and a set of Total members with their own CallTotal twins. Every property is a direct get/set
 * over its own field. Nothing here computes, rounds or keeps a numeric member in step with its
 * string twin, so whoever fills the object must set both. The type extends ReportPaginationDTO and
 * so also carries whatever members that base declares.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class AttendanceVsBookingDTO : ReportPaginationDTO
    {
        private int employeeid;

        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }

        private string employeecode;

        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }

        private string employeename;

        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }

        private int departmentid;

        public int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }

        private string departmentcode;

        public string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }

        private string departmentname;

        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        /// <summary>
        /// StoppageDuration is int while WorkedHours and Networked are decimal. Assigning a decimal
        /// to any int member here needs an explicit cast, which truncates toward zero, so 7.5m
        /// becomes 7.
        /// </summary>
        private int stoppageduration;
        public int StoppageDuration
        {
            get { return stoppageduration; }
            set { stoppageduration = value; }
        }

        private decimal workedhours;

        public decimal WorkedHours
        {
            get { return workedhours; }
            set { workedhours = value; }
        }

        /// <summary>
        /// OtHours, Personal, Official, Booked, TaskBooked and NetBooked are all int, so they hold
        /// whole units only, unlike the decimal WorkedHours and Networked beside them.
        /// </summary>
        private int othours;

        public int OtHours
        {
            get { return othours; }
            set { othours = value; }
        }

        private int personal;

        public int Personal
        {
            get { return personal; }
            set { personal = value; }
        }

        private int official;

        public int Official
        {
            get { return official; }
            set { official = value; }
        }

        private decimal networked;

        public decimal Networked
        {
            get { return networked; }
            set { networked = value; }
        }

        private int booked;

        public int Booked
        {
            get { return booked; }
            set { booked = value; }
        }

        private int taskbooked;

        public int TaskBooked
        {
            get { return taskbooked; }
            set { taskbooked = value; }
        }

        private int netbooked;

        public int NetBooked
        {
            get { return netbooked; }
            set { netbooked = value; }
        }

        /// <summary>
        /// Utilization, BookingPer and StoppagePer are stored decimals. None is worked out from the
        /// booked or worked members here, and no range such as 0 to 100 is enforced.
        /// </summary>
        private decimal utilization;

        public decimal Utilization
        {
            get { return utilization; }
            set { utilization = value; }
        }

        private decimal bookingper;

        public decimal BookingPer
        {
            get { return bookingper; }
            set { bookingper = value; }
        }

        private decimal stoppageper;

        public decimal StoppagePer
        {
            get { return stoppageper; }
            set { stoppageper = value; }
        }

        /// <summary>
        /// AttendanceDate is a non-nullable DateTime, so a row built without it reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime attendancedate;

        public DateTime AttendanceDate
        {
            get { return attendancedate; }
            set { attendancedate = value; }
        }

        /// <summary>
        /// The Call members are strings kept independent of their numeric counterparts, so
        /// CallWorkedHours can hold any text or null whatever WorkedHours contains; BookingPer and
        /// StoppagePer have no Call twin.
        /// </summary>
        private string callworkedhours;

        public string CallWorkedHours
        {
            get { return callworkedhours; }
            set { callworkedhours = value; }
        }

        private string callothours;

        public string CallOtHours
        {
            get { return callothours; }
            set { callothours = value; }
        }

        private string callpersonal;

        public string CallPersonal
        {
            get { return callpersonal; }
            set { callpersonal = value; }
        }

        private string callofficial;

        public string CallOfficial
        {
            get { return callofficial; }
            set { callofficial = value; }
        }

        private string callnetworked;

        public string CallNetworked
        {
            get { return callnetworked; }
            set { callnetworked = value; }
        }

        private string callbooked;

        public string CallBooked
        {
            get { return callbooked; }
            set { callbooked = value; }
        }

        private string callstoppageduration;

        public string CallStoppageDuration
        {
            get { return callstoppageduration; }
            set { callstoppageduration = value; }
        }

        private string calltaskbooked;

        public string CallTaskBooked
        {
            get { return calltaskbooked; }
            set { calltaskbooked = value; }
        }

        private string callnetbooked;

        public string CallNetBooked
        {
            get { return callnetbooked; }
            set { callnetbooked = value; }
        }

        private string callutilization;

        public string CallUtilization
        {
            get { return callutilization; }
            set { callutilization = value; }
        }

        /// <summary>
        /// The Total members are separate fields from the per-row figures, so setting WorkedHours
        /// does not change TotalWorkedHours. Most totals keep their row counterpart's type, but
        /// TotalUtilizationHrs is int where Utilization is decimal, so 92.6m cast into it becomes
        /// 92.
        /// </summary>
        private decimal totalworkedhours;

        public decimal TotalWorkedHours
        {
            get { return totalworkedhours; }
            set { totalworkedhours = value; }
        }

        /// <summary>
        /// TotalWorkedofficialHours has no per-row member of the same name, and it is decimal
        /// although Official and TotalOfficial are int.
        /// </summary>
        private decimal totalworkedofficialhours;

        public decimal TotalWorkedofficialHours
        {
            get { return totalworkedofficialhours; }
            set { totalworkedofficialhours = value; }
        }

        private int totalothours;

        public int TotalOtHours
        {
            get { return totalothours; }
            set { totalothours = value; }
        }

        private int totalpersonal;

        public int TotalPersonal
        {
            get { return totalpersonal; }
            set { totalpersonal = value; }
        }

        private int totalofficial;

        public int TotalOfficial
        {
            get { return totalofficial; }
            set { totalofficial = value; }
        }

        private decimal totalnetworked;

        public decimal TotalNetworked
        {
            get { return totalnetworked; }
            set { totalnetworked = value; }
        }

        private int totalbooked;

        public int TotalBooked
        {
            get { return totalbooked; }
            set { totalbooked = value; }
        }

        private int totalstoppageduration;

        public int TotalStoppageDuration
        {
            get { return totalstoppageduration; }
            set { totalstoppageduration = value; }
        }

        private int totaltaskbooked;

        public int TotalTaskBooked
        {
            get { return totaltaskbooked; }
            set { totaltaskbooked = value; }
        }

        private int totalnetbooked;

        public int TotalNetBooked
        {
            get { return totalnetbooked; }
            set { totalnetbooked = value; }
        }

        private int totalutilizationhrs;

        public int TotalUtilizationHrs
        {
            get { return totalutilizationhrs; }
            set { totalutilizationhrs = value; }
        }

        /// <summary>
        /// Every Total member has a CallTotal string, paired the same way the Call strings pair
        /// with row figures, with no link enforced between the two.
        /// </summary>
        private string calltotalworkedhours;

        public string CallTotalWorkedHours
        {
            get { return calltotalworkedhours; }
            set { calltotalworkedhours = value; }
        }

        private string calltotalworkedofficialhours;

        public string CallTotalWorkedofficialHours
        {
            get { return calltotalworkedofficialhours; }
            set { calltotalworkedofficialhours = value; }
        }

        private string calltotalothours;

        public string CallTotalOtHours
        {
            get { return calltotalothours; }
            set { calltotalothours = value; }
        }

        private string calltotalpersonal;

        public string CallTotalPersonal
        {
            get { return calltotalpersonal; }
            set { calltotalpersonal = value; }
        }

        private string calltotalofficial;

        public string CallTotalOfficial
        {
            get { return calltotalofficial; }
            set { calltotalofficial = value; }
        }

        private string calltotalbooked;

        public string CallTotalBooked
        {
            get { return calltotalbooked; }
            set { calltotalbooked = value; }
        }

        private string calltotalnetworked;

        public string CallTotalNetworked
        {
            get { return calltotalnetworked; }
            set { calltotalnetworked = value; }
        }

        private string calltotalstoppageduration;

        public string CallTotalStoppageDuration
        {
            get { return calltotalstoppageduration; }
            set { calltotalstoppageduration = value; }
        }

        private string calltotaltaskbooked;

        public string CallTotalTaskBooked
        {
            get { return calltotaltaskbooked; }
            set { calltotaltaskbooked = value; }
        }

        private string calltotalnetbooked;

        public string CallTotalNetBooked
        {
            get { return calltotalnetbooked; }
            set { calltotalnetbooked = value; }
        }

        private string calltotalutilizationhrs;

        public string CallTotalUtilizationHrs
        {
            get { return calltotalutilizationhrs; }
            set { calltotalutilizationhrs = value; }
        }

        /// <summary>
        /// UtilPer is a separate decimal from Utilization and has no string twin; neither value is
        /// derived from the other.
        /// </summary>
        private decimal utilper;

        public decimal UtilPer
        {
            get { return utilper; }
            set { utilper = value; }
        }
    }
}
