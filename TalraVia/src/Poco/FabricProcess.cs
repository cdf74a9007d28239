/*
 * Records one process step of a Fabric: a serial number, a byte flag, and references to a
 * ProcessType, a Process and a sub-process. Its properties are virtual and unvalidated, and the
 * link back to Fabric is independent of Fabric.FabricProcessArray.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using PayrollPoco = Evrenia.PayrollDAL.Poco;

    public class FabricProcess
    {
        private int id;
        private Fabric fabric;
        private short slno;
        /// <summary>
        /// IsProcessType is a byte, not a bool. No property uses it to choose between ProcessType
        /// and Process, so both references can be set, or both null, at the same time.
        /// </summary>
        private byte isprocesstype;
        private ProcessType processtype;
        private Process process;
        /// <summary>
        /// SubProcess has the same Process type as Process. Nothing here requires it to differ from
        /// Process or to be set when Process is.
        /// </summary>
        private Process subprocess;

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public virtual Fabric Fabric
        {
            get
            {
                return fabric;
            }
            set
            {
                fabric = value;
            }
        }

        public virtual short SlNo
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }

        public virtual byte IsProcessType
        {
            get
            {
                return isprocesstype;
            }
            set
            {
                isprocesstype = value;
            }
        }

        public virtual ProcessType ProcessType
        {
            get
            {
                return processtype;
            }
            set
            {
                processtype = value;
            }
        }

        public virtual Process Process
        {
            get
            {
                return process;
            }
            set
            {
                process = value;
            }
        }
        
        public virtual Process SubProcess
        {
            get
            {
                return subprocess;
            }
            set
            {
                subprocess = value;
            }
        }
    }   
}
