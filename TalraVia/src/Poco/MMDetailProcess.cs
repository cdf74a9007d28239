/*
 * Holds one process entry attached to a material-management line as a plain data object, with
 * virtual properties that only read or write private fields. DocumentDetail points back to the
 * owning MMDetail, whose MMDetailProcessArray holds such entries, but neither setter updates the
 * other side, so the caller must keep both links consistent.
 */
namespace TalraVia.Poco
{
    /// <summary>
    /// Defines details that allow to perform the process
    /// </summary>
    public class MMDetailProcess
    {
        private int id;
        private MMDetail documentdetail;
        private short slno;
        /// <summary>
        /// Process and SubProcess share the Process type; nothing here requires them to differ or
        /// to be related.
        /// </summary>
        private Process process;
        private ProcessType processtype;
        private Process subprocess;
        /// <summary>
        /// ProcessMode and IsProcessType are byte codes that accept any value from 0 to 255 and
        /// start at 0.
        /// </summary>
        private byte processmode;
        private byte isprocesstype;
        /// <summary>
        /// Independent of the Rate fields on MMDetail; no value is copied or summed between them.
        /// </summary>
        private double rate;

        /// <summary>
        /// Represents unique identification number of the MMDetailProcess object
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Represents MMDetail object
        /// </summary>
        public virtual MMDetail DocumentDetail
        {
            get { return documentdetail; }
            set { documentdetail = value; }
        }

        /// <summary>
        /// Represents slno, used for ordering purpose
        /// </summary>
        public virtual short SlNo
        {
            get { return slno; ; }
            set { slno = value; ; }
        }

        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

        public virtual ProcessType ProcessType
        {
            get { return processtype; }
            set { processtype = value; }
        }

        public virtual Process SubProcess
        {
            get { return subprocess; }
            set { subprocess = value; }
        }

        public virtual byte ProcessMode
        {
            get { return processmode; }
            set { processmode = value; }
        }

        public virtual byte IsProcessType
        {
            get { return isprocesstype; }
            set { isprocesstype = value; }
        }


        public virtual double Rate
        {
            get { return rate; }
            set { rate = value; }
        }
    }
}
