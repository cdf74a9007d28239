/*
 * Describes one process step attached to a fabric: a serial number, a byte flag, and an id, code
 * and name for each of process type, process and sub-process. Every property only stores and
 * returns its field. FabricDTO holds these objects in FabricProcessArray.
 */
namespace TalraVia.DTO.Fabric
{
    public class FabricProcessDTO
    {
        private int fabricprocessid;
        private int fabricid;
        private string fabricname;
        private short fabricprocessslno;
        /// <summary>
        /// A byte rather than a bool, so any value from 0 to 255 can be stored; nothing here limits
        /// it to 0 and 1 or ties it to which ids are filled.
        /// </summary>
        private byte fabricprocessisprocesstype;
        /// <summary>
        /// Each id travels with its own code and name, and nothing keeps the three in agreement.
        /// Changing an id means setting its code and name as well, and unset ids read as 0.
        /// </summary>
        private int processtypeid;
        private string processtypecode;
        private string processtypename;
        private int processid;
        private string processcode;
        private string processname;
        private int subprocessid;
        private string subprocesscode;
        private string subprocessname;




        public int FabricProcessId
        {
            get { return fabricprocessid; }
            set { fabricprocessid = value; }
        }
        public int FabricId
        {
            get { return fabricid; }
            set { fabricid = value; }
        }
        public string FabricName
        {
            get { return fabricname; }
            set { fabricname = value; }
        }
        /// <summary>
        /// A short serial number kept apart from list position in FabricProcessArray; nothing here
        /// checks it for duplicates or gaps.
        /// </summary>
        public short FabricProcessSlNo
        {
            get { return fabricprocessslno; }
            set { fabricprocessslno = value; }
        }

        public byte FabricProcessIsProcessType
        {
            get { return fabricprocessisprocesstype; }
            set { fabricprocessisprocesstype = value; }
        }

        public int ProcessTypeId
        {
            get { return processtypeid; }
            set { processtypeid = value; }
        }

        public string ProcessTypeCode
        {
            get { return processtypecode;   }
            set { processtypecode = value; }
        }

        public string ProcessTypeName
        {
            get { return processtypename; }
            set { processtypename = value; }
        }

        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        public int SubProcessId
        {
            get { return subprocessid; }
            set { subprocessid = value; }
        }

        public string SubProcessCode
        {
            get { return subprocesscode; }
            set { subprocesscode = value; }
        }

        public string SubProcessName
        {
            get { return subprocessname; }
            set { subprocessname = value; }
        }
    }
}
