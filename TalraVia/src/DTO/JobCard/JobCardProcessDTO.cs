/*
 * Holds one process row of a job card: its serial number and type, the process type and process, a
 * rate, and the work centre and machine used. It also repeats the parent card's id, number, date
 * and reference as separate fields. These are not drawn from the JobCardDTO that lists the row, so
 * they have to be set along with it.
 */
using System;

namespace TalraVia.DTO.JobCard
{
    public class JobCardProcessDTO
    {
        #region Members
        private int jobcardprocessid;
        /// <summary>
        /// The owning card id defaults to 0, while the lookup ids below start at -1. A new row
        /// therefore reads JobCardId 0 and ProcessId -1.
        /// </summary>
        private int jobcardid;
        private string jobcardjobcardnumber;
        private DateTime jobcardjobcarddate;
        private string jobcardreferencenumber;
        private DateTime jobcardreferencedate;
        /// <summary>
        /// Serial number is a short. Numbering is not assigned here, so two rows can hold the same
        /// value.
        /// </summary>
        private short jobcardprocessslno;
        /// <summary>
        /// Row type is a raw byte stored without checks, separate from the ProcessTypeId lookup.
        /// </summary>
        private byte jobcardprocesstype;
        /// <summary>
        /// Process type and process are independent ids, and nothing checks that the process
        /// belongs to the chosen type.
        /// </summary>
        private int processtypeid = -1;
        private string processtypecode;
        private string processtypename;
        private int processid = -1;
        private string processcode;
        private string processname;
        /// <summary>
        /// Rate is a double for this row only and is not multiplied by any quantity here.
        /// </summary>
        private double jobcardprocessrate;
        /// <summary>
        /// Work centre and machine may differ from those on the card itself. Each row keeps its
        /// own, and both are -1 until set.
        /// </summary>
        private int workcenterid = -1;
        private string workcentercode;
        private string workcentername;
        private int machineid = -1;
        private string machinecode;
        private string machinename;
        #endregion

        #region Properties

        public int JobCardProcessId
        {
            get { return jobcardprocessid; }
            set { jobcardprocessid = value; }
        }

        public int JobCardId
        { 
            get { return jobcardid; }
            set { jobcardid = value; }
        }

        public string JobCardJobCardNumber
        { 
            get { return jobcardjobcardnumber; }
            set { jobcardjobcardnumber = value; }
        }

        public DateTime JobCardJobCardDate
        { 
            get { return jobcardjobcarddate; }
            set { jobcardjobcarddate = value; }
        }

        public string JobCardReferenceNumber
        { 
            get { return jobcardreferencenumber; }
            set { jobcardreferencenumber = value; }
        }

        public DateTime JobCardReferenceDate
        { 
            get { return jobcardreferencedate; }
            set { jobcardreferencedate = value; }
        }

        public short JobCardProcessSlNo
        { 
            get { return jobcardprocessslno; }
            set { jobcardprocessslno = value; }
        }

        public byte JobCardProcessType
        { 
            get { return jobcardprocesstype; }
            set { jobcardprocesstype = value; }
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

        public int ProcessTypeId
        { 
            get { return processtypeid; }
            set { processtypeid = value; }
        }

        public string ProcessTypeCode
        { 
            get { return processtypecode; }
            set { processtypecode = value; }
        }

        public string ProcessTypeName
        { 
            get { return processtypename; }
            set { processtypename = value; }
        }

        public double JobCardProcessRate
        { 
            get { return jobcardprocessrate; }
            set { jobcardprocessrate = value; }
        }

        public int WorkCenterId
        { 
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        public string WorkCenterCode
        { 
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        public string WorkCenterName
        { 
            get { return workcentername; }
            set { workcentername = value; }
        }

        public int MachineId
        { 
            get { return machineid; }
            set { machineid = value; }
        }

        public string MachineCode
        { 
            get { return machinecode; }
            set { machinecode = value; }
        }

        public string MachineName
        { 
            get { return machinename; }
            set { machinename = value; }
        }
        #endregion
    }
}
