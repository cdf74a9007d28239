/*
 * Holds one processing detail line. It links to the production entry, job card process, process,
 * process type, shift, machine and in-charge, and records start and end times and a speed. Every
 * property returns or stores its field with no checks. Most link ids start at -1 instead of 0, and
 * the start and end times are set to the current UTC time when the instance is built. Linked
 * records are kept as an id with code and name (or description) strings, which are not kept in
 * step with the id.
 */
using System;

namespace TalraVia.DTO.ProcessingProduction
{
    public class ProcessingDetailDTO
    {
        #region private member variables

        /// <summary>
        /// The line's own id starts at 0, unlike the link ids below, which start at -1.
        /// </summary>
        private int processingdetailid;
        /// <summary>
        /// -1 on a fresh instance, so a check for 0 does not show the line as unlinked.
        /// </summary>
        private int processingproductionid = -1;
        /// <summary>
        /// No initializer, so this date is DateTime.MinValue until set, unlike the start and end
        /// times.
        /// </summary>
        private DateTime processingproductionprocessingproductiondate;
        private string processingproductionprocessingproductionnumber;
        /// <summary>
        /// Serial number as a short. Nothing here orders or renumbers lines.
        /// </summary>
        private short processingdetailslno;
        /// <summary>
        /// Job card process, process, process type, shift, machine and in-charge ids all start at
        /// -1.
        /// </summary>
        private int jobcardprocessid = -1;
        private int processid = -1;
        private string processcode;
        private string processname;
        private int processtypeid = -1;
        private string processtypecode;
        private string processtypename;
        private int shiftid = -1;
        private string shiftcode;
        private string shiftdescription;
        /// <summary>
        /// DateTime.UtcNow is read separately for each instance when its field initializers run,
        /// and Kind is Utc.
        /// </summary>
        private DateTime processingdetailstartdatetime = DateTime.UtcNow;
        /// <summary>
        /// A separate UtcNow read from the start field, so on a fresh instance the end can be a few
        /// ticks later than the start. DateTime comparison ignores Kind, so a local-time start
        /// compared with this UTC end compares raw ticks. For example, 10:00 local at UTC+5:30 set
        /// as the start against 08:00 UTC here would read as the start being later.
        /// </summary>
        private DateTime processingdetailenddatetime = DateTime.UtcNow;
        private int machineid = -1;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// Speed is a short, so it holds -32768 to 32767. The sign is not checked.
        /// </summary>
        private short processingdetailspeed;
        private int inchargeid = -1;
        private string inchargecode;
        private string inchargename;
        #endregion

        #region public properties

        public int ProcessingDetailId
        {
            get
            {
                return processingdetailid;
            }
            set
            {
                processingdetailid = value;
            }
        }
        public int ProcessingProductionId
        {
            get
            {
                return processingproductionid;
            }
            set
            {
                processingproductionid = value;
            }
        }
        public DateTime ProcessingProductionProcessingProductionDate
        {
            get
            {
                return processingproductionprocessingproductiondate;
            }
            set
            {
                processingproductionprocessingproductiondate = value;
            }
        }
        /// <summary>
        /// Reads and writes the processingproductionprocessingproductionnumber field.
        /// </summary>
        public string ProcessingProductionProductionNumber
        {
            get
            {
                return processingproductionprocessingproductionnumber;
            }
            set
            {
                processingproductionprocessingproductionnumber = value;
            }
        }
        public short ProcessingDetailSlNo
        {
            get
            {
                return processingdetailslno;
            }
            set
            {
                processingdetailslno = value;
            }
        }
        public int JobCardProcessId
        {
            get
            {
                return jobcardprocessid;
            }
            set
            {
                jobcardprocessid = value;
            }
        }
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
        public int ShiftId
        {
            get
            {
                return shiftid;
            }
            set
            {
                shiftid = value;
            }
        }
        public string ShiftCode
        {
            get
            {
                return shiftcode;
            }
            set
            {
                shiftcode = value;
            }
        }
        public string ShiftDescription
        {
            get
            {
                return shiftdescription;
            }
            set
            {
                shiftdescription = value;
            }
        }
        /// <summary>
        /// The setter replaces the UtcNow default and keeps the Kind of the value it is given.
        /// </summary>
        public DateTime ProcessingDetailStartDateTime
        {
            get
            {
                return processingdetailstartdatetime;
            }
            set
            {
                processingdetailstartdatetime = value;
            }
        }
        public DateTime ProcessingDetailEndDateTime
        {
            get
            {
                return processingdetailenddatetime;
            }
            set
            {
                processingdetailenddatetime = value;
            }
        }
        public int MachineId
        {
            get
            {
                return machineid;
            }
            set
            {
                machineid = value;
            }
        }
        public string MachineCode
        {
            get
            {
                return machinecode;
            }
            set
            {
                machinecode = value;
            }
        }
        public string MachineName
        {
            get
            {
                return machinename;
            }
            set
            {
                machinename = value;
            }
        }
        public short ProcessingDetailSpeed
        {
            get
            {
                return processingdetailspeed;
            }
            set
            {
                processingdetailspeed = value;
            }
        }
        public int InchargeId
        {
            get
            {
                return inchargeid;
            }
            set
            {
                inchargeid = value;
            }
        }
        public string InchargeCode
        {
            get
            {
                return inchargecode;
            }
            set
            {
                inchargecode = value;
            }
        }
        public string InchargeName
        {
            get
            {
                return inchargename;
            }
            set
            {
                inchargename = value;
            }
        }
        #endregion

    }
}
