/*
 * One entry of a ProcessType, pairing it with a Process under an Int16 serial number. It has only
 * plain virtual properties.
 */
using System;

namespace TalraVia.Poco
{
    public class ProcessTypeDetail
    {
        private int id;
        /// <summary>
        /// Back-reference to the owning type. The owner's ProcessTypeDetailArray is not updated
        /// when this is set.
        /// </summary>
        private ProcessType processtype;
        private Int16 slno;
        private Process process;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual ProcessType ProcessType
        {
            get { return processtype; }
            set { processtype = value; }
        }

        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

    }
}
