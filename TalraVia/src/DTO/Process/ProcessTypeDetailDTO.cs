/*
 * Holds one line of a process type: which process sits at which serial number in which process
 * type. Each side is carried as an id plus code and name strings. These are stored as given and
 * not checked against each other. All fields start at 0 or null.
 */
namespace TalraVia.DTO.Process
{
    public class ProcessTypeDetailDTO
    {
        #region private member variables

        private int processtypedetailid;
        /// <summary>
        /// Holds the owning process type's id. Adding this row to a ProcessTypeDTO's detail list
        /// does not set it, so it has to be assigned separately.
        /// </summary>
        private int processtypeid;
        private string processtypecode;
        private string processtypename;
        /// <summary>
        /// Serial number as a short. Nothing in this class orders or renumbers lines, and duplicate
        /// numbers are not refused.
        /// </summary>
        private short processtypedetailslno;
        private int processid;
        private string processcode;
        private string processname;
        #endregion

        #region public properties

        public int ProcessTypeDetailId
        {
            get
            {
                return processtypedetailid;
            }
            set
            {
                processtypedetailid = value;
            }
        }
        public int ProcessTypeId
        {
            get
            {
                return processtypeid;
            }
            set
            {
                processtypeid = value;
            }
        }
        public string ProcessTypeCode
        {
            get
            {
                return processtypecode;
            }
            set
            {
                processtypecode = value;
            }
        }
        public string ProcessTypeName
        {
            get
            {
                return processtypename;
            }
            set
            {
                processtypename = value;
            }
        }
        public short ProcessTypeDetailSlNo
        {
            get
            {
                return processtypedetailslno;
            }
            set
            {
                processtypedetailslno = value;
            }
        }
        /// <summary>
        /// Setting the process id leaves ProcessCode and ProcessName unchanged.
        /// </summary>
        public int ProcessId
        {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }
        public string ProcessCode
        {
            get
            {
                return processcode;
            }
            set
            {
                processcode = value;
            }
        }
        public string ProcessName
        {
            get
            {
                return processname;
            }
            set
            {
                processname = value;
            }
        }
        #endregion
    }
}
