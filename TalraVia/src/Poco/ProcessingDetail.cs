/*
 * One run line of a ProcessingProduction. It records the job-card process, process type and
 * process, plus shift, start and end times, machine, speed and the user in charge. It is
 * [Serializable] and consists only of virtual get/set properties without validation.
 */
using System;

namespace TalraVia.Poco
{
    [Serializable]
    public class ProcessingDetail
    {
        private int id;
        /// <summary>
        /// Back-reference to the header. It is not added to
        /// ProcessingProduction.ProcessingDetailArray automatically.
        /// </summary>
        private ProcessingProduction processingproduction;
        private Int16 slno;

        private JobCardProcess jobcardprocess;
        /// <summary>
        /// ProcessType and Process are independent references. Nothing checks that the Process
        /// appears in the type's detail list.
        /// </summary>
        private ProcessType processtype;
        private Process process;

        private Shift shift;
        /// <summary>
        /// Start and end are not checked for order. EndDateTime minus StartDateTime would be
        /// negative if End is set earlier, and unset values read as DateTime.MinValue.
        /// </summary>
        private DateTime startdatetime;
        private DateTime enddatetime;
        private Machine machine;
        /// <summary>
        /// An Int16, so values above 32767 cannot be stored.
        /// </summary>
        private Int16 speed;
        private Evrenia.FrameworkDAL.Poco.User.User incharge;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual ProcessingProduction ProcessingProduction
        {
            get { return processingproduction; }
            set { processingproduction = value; }
        }

        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public virtual JobCardProcess JobCardProcess
        {
            get { return jobcardprocess; }
            set { jobcardprocess = value; }
        }

        public virtual ProcessType ProcessType
        {
            get { return processtype; }
            set { processtype = value; }
        }

        public virtual Process Process
        {
            get { return process; }
            set { process = value; }
        }

        public virtual Shift Shift
        {
            get { return shift; }
            set { shift = value; }
        }

        public virtual DateTime StartDateTime
        {
            get { return startdatetime; }
            set { startdatetime = value; }
        }

        public virtual DateTime EndDateTime
        {
            get { return enddatetime; }
            set { enddatetime = value; }
        }

        public virtual Machine Machine
        {
            get { return machine; }
            set { machine = value; }
        }

        public virtual Int16 Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public virtual Evrenia.FrameworkDAL.Poco.User.User Incharge
        {
            get { return incharge; }
            set { incharge = value; }
        }



    }
}
