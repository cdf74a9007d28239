/*
 * Holds one detail line of a work-type report as plain get/set properties over private fields. It
 * has no base class and computes nothing, so every value is exactly what the caller assigned.
 */
namespace TalraVia.DTO.ECR
{
    public class WorkTypeDetailReportDTO
    {
        #region Property

        private int worktypeid;
        public int WorkTypeId
        {
            get { return worktypeid; }
            set { worktypeid = value; }
        }



        private int worktypedetailid;
        public int WorkTypeDetailId
        {
            get { return worktypedetailid; }
            set { worktypedetailid = value; }
        }



        /// <summary>
        /// SlNo is an int that reads 0 when unset. The class neither numbers rows nor checks that
        /// the numbers are unique or in order.
        /// </summary>
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }



        /// <summary>
        /// The code and name strings, along with Description and Remarks, stay null until assigned.
        /// </summary>
        private string activitycode;
        public string ActivityCode
        {
            get { return activitycode; }
            set { activitycode = value; }
        }



        private string activityname;
        public string ActivityName
        {
            get { return activityname; }
            set { activityname = value; }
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



        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }



        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        #endregion
    }
}
