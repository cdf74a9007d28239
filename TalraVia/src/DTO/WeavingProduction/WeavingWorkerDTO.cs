/*
 * Holds one worker line for a weaving detail row as plain get/set properties with no logic or
 * validation. The line has a serial number, an employee given as id, code and name, and a shift
 * type.
 */
namespace TalraVia.DTO.WeavingProduction
{
    public class WeavingWorkerDTO
    {
        #region Process Detail Members

        private int weavingworkerid;
        private int weavingdetailid;
        /// <summary>
        /// A short serial number starting at 0. Nothing here keeps it unique within a detail row.
        /// </summary>
        private short weavingworkerslno;
        /// <summary>
        /// EmployeeId, EmployeeCode and EmployeeName are independent, so setting one leaves the
        /// others unchanged.
        /// </summary>
        private int employeeid;
        private string employeecode;
        private string employeename;
        /// <summary>
        /// A byte (0 to 255) starting at 0. Nothing here restricts which values are allowed.
        /// </summary>
        private byte weavingworkershifttype;

        #endregion Process Detail Members

        #region Process Detail Members Properties

        public int WeavingWorkerId
        {
            get { return weavingworkerid; }
            set { weavingworkerid = value; }
        }
        public int WeavingDetailId
        {
            get { return weavingdetailid; }
            set { weavingdetailid = value; }
        }
        public short WeavingWorkerSlNo
        {
            get { return weavingworkerslno; }
            set { weavingworkerslno = value; }
        }
        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }
        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }
        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }
        public byte WeavingWorkerShiftType
        {
            get { return weavingworkershifttype; }
            set { weavingworkershifttype = value; }
        }

        #endregion Process Detail Members Properties
    }
}
