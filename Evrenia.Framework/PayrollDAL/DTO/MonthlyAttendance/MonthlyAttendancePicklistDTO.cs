namespace Evrenia.PayrollDAL.DTO.MonthlyAttendance
{
    /// <summary>
    /// A monthly attendance (TMONTHLYATTENDANCE) as a list row.
    /// </summary>
    public class MonthlyAttendancePicklistDTO
    {
        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
