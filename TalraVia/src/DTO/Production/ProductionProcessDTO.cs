/*
 * Describes one process step within a production detail: its sequence number, which process it is,
 * its start and end as a date, a short time and a string, a ProcessIsDie byte, and the list of
 * ProductionOperationDTO run in it. It is the outer level of the process, operation, resource and
 * stoppage nesting. Each level repeats its parent's id rather than reading it from the containing
 * list.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Production
{
    public class ProductionProcessDTO
    {
        public int ProductionProcessId
        {
            get { return productionprocessid; }
            set { productionprocessid = value; }
        }

        public int ProductionDetailId
        {
            get { return productiondetailid; }
            set { productiondetailid = value; }
        }

        /// <summary>
        /// ProductionProcessSlNo is a short, so the sequence number is limited to -32768 through
        /// 32767.
        /// </summary>
        public short ProductionProcessSlNo
        {
            get { return productionprocessslno; }
            set { productionprocessslno = value; }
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

        /// <summary>
        /// DateTime is written fully qualified because this file imports only
        /// System.Collections.Generic.
        /// </summary>
        public System.DateTime ProductionProcessStartDate
        {
            get { return productionprocessstartdate; }
            set { productionprocessstartdate = value; }
        }

        public short ProductionProcessStartTime
        {
            get { return productionprocessstarttime; }
            set { productionprocessstarttime = value; }
        }

        public string ProductionProcessCalStartTime
        {
            get { return productionprocesscalstarttime; }
            set { productionprocesscalstarttime = value; }
        }

        public System.DateTime ProductionProcessEndDate
        {
            get { return productionprocessenddate; }
            set { productionprocessenddate = value; }
        }

        public short ProductionProcessEndTime
        {
            get { return productionprocessendtime; }
            set { productionprocessendtime = value; }
        }

        public string ProductionProcessCalEndTime
        {
            get { return productionprocesscalendtime; }
            set { productionprocesscalendtime = value; }
        }

        /// <summary>
        /// The setter stores the given list reference. Assigning null replaces the empty list
        /// created with the object, and the getter then returns null.
        /// </summary>
        public List<ProductionOperationDTO> ProductionOperationArray
        {
            get { return productionoperationarray; }
            set { productionoperationarray = value; }
        }



        /// <summary>
        /// ProcessIsDie is a byte that starts at 0, unlike the batch flags in ProductionItemsDTO,
        /// which start at 1.
        /// </summary>
        public byte ProcessIsDie
        {
            get { return processisdie; }
            set { processisdie = value; }
        }
        private int productionprocessid;
        private short productionprocessslno;
        private string processcode;
        private string processname;
        private System.DateTime productionprocessstartdate;
        private short productionprocessstarttime;
        private string productionprocesscalstarttime;
        private System.DateTime productionprocessenddate;
        private short productionprocessendtime;
        private string productionprocesscalendtime;
        /// <summary>
        /// ProductionDetailId and ProcessId start at -1. ProductionProcessId has no initializer and
        /// starts at 0.
        /// </summary>
        private int productiondetailid = -1;
        private int processid = -1;
        /// <summary>
        /// This field has no modifier, so it is private. It is created per instance, so each
        /// process begins with its own empty operation list.
        /// </summary>
        List<ProductionOperationDTO> productionoperationarray = new List<ProductionOperationDTO>();

        private byte processisdie;
    }
}
