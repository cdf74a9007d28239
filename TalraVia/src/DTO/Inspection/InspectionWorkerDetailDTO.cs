/*
 * Links one user to an inspection as a worker row, by inspection id, a short serial number and the
 * user's id, code and name. The properties are plain pass-throughs with no checks.
 */
namespace TalraVia.DTO.Inspection
{
    public class InspectionWorkerDetailDTO
    {
        private int inspectionworkerdetailid;
        /// <summary>
        /// Holds the parent inspection id, which InspectionDTO does not copy into its worker rows
        /// itself.
        /// </summary>
        private int inspectionid;
        private short inspectionworkerdetailslno;
        private int userid;
        private string usercode;
        private string username;

        public int InspectionWorkerDetailId
        {
            get { return inspectionworkerdetailid; }
            set { inspectionworkerdetailid = value; }
        }

        public int InspectionId
        {
            get { return inspectionid; }
            set { inspectionid = value; }
        }

        public short InspectionWorkerDetailSlNo
        {
            get { return inspectionworkerdetailslno; }
            set { inspectionworkerdetailslno = value; }
        }

        public int UserId
        {
            get { return userid; }
            set { userid = value; }
        }

        public string UserCode
        {
            get { return usercode; }
            set { usercode = value; }
        }

        public string UserName
        {
            get { return username; }
            set { username = value; }
        }
    }
}
