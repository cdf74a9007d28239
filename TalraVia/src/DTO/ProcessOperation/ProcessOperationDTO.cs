/*
 * Holds one process operation record tied to a process, which is carried as an id plus code and
 * name strings. Every property returns or stores its field with no checks and no links between
 * fields. The creator and the modifier are each kept as an id, a name and a timestamp. All fields
 * start at 0, null or DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.ProcessOperation
{
    public class ProcessOperationDTO
    {
        #region private member variables
        private int processoperationid;
        private string processoperationcode;
        private string processoperationname;
        /// <summary>
        /// Starts at 0, whereas in ProcessingDetailDTO and ProductionPlanDTO the process id starts
        /// at -1.
        /// </summary>
        private int processid;
        private string processcode;
        private string processname;
        private int processoperationcreatedbyid;
        /// <summary>
        /// DateTime.MinValue until set, with Kind Unspecified.
        /// </summary>
        private DateTime processoperationcreatedon;
        private int processoperationmodifiedbyid;
        /// <summary>
        /// The modified timestamp is not updated when other properties change; it only changes when
        /// it is set.
        /// </summary>
        private DateTime processoperationmodifiedon;
        private string processoperationcreatedbyname;
        private string processoperationmodifiedbyname;
        /// <summary>
        /// Short sort order, range -32768 to 32767.
        /// </summary>
        private short processoperationsortorder;
        /// <summary>
        /// The byte status and short version get no meaning or checks here.
        /// </summary>
        private byte processoperationstatus;
        private short processoperationversion;
        #endregion
        #region public properties

        public int ProcessOperationId
        {
            get
            {
                return processoperationid;
            }
            set
            {
                processoperationid = value;
            }
        }
        public string ProcessOperationCode
        {
            get
            {
                return processoperationcode;
            }
            set
            {
                processoperationcode = value;
            }
        }
        public string ProcessOperationName
        {
            get
            {
                return processoperationname;
            }
            set
            {
                processoperationname = value;
            }
        }
        /// <summary>
        /// Setting this leaves ProcessCode and ProcessName unchanged, so all three must be assigned
        /// together to stay consistent.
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
        public int ProcessOperationCreatedById
        {
            get
            {
                return processoperationcreatedbyid;
            }
            set
            {
                processoperationcreatedbyid = value;
            }
        }
        public DateTime ProcessOperationCreatedOn
        {
            get
            {
                return processoperationcreatedon;
            }
            set
            {
                processoperationcreatedon = value;
            }
        }
        public int ProcessOperationModifiedById
        {
            get
            {
                return processoperationmodifiedbyid;
            }
            set
            {
                processoperationmodifiedbyid = value;
            }
        }
        public DateTime ProcessOperationModifiedOn
        {
            get
            {
                return processoperationmodifiedon;
            }
            set
            {
                processoperationmodifiedon = value;
            }
        }
        public string ProcessOperationCreatedByName
        {
            get
            {
                return processoperationcreatedbyname;
            }
            set
            {
                processoperationcreatedbyname = value;
            }
        }
        public string ProcessOperationModifiedByName
        {
            get
            {
                return processoperationmodifiedbyname;
            }
            set
            {
                processoperationmodifiedbyname = value;
            }
        }
        public short ProcessOperationSortOrder
        {
            get
            {
                return processoperationsortorder;
            }
            set
            {
                processoperationsortorder = value;
            }
        }
        public byte ProcessOperationStatus
        {
            get
            {
                return processoperationstatus;
            }
            set
            {
                processoperationstatus = value;
            }
        }
        public short ProcessOperationVersion
        {
            get
            {
                return processoperationversion;
            }
            set
            {
                processoperationversion = value;
            }
        }
        #endregion

    }
}
