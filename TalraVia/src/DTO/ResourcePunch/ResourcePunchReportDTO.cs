/*
 * One flat report row that joins a resource punch with its indent, resource, resource item,
 * resource type, machine, employee, allocation and task, each given by id and by code or name. It
 * derives from ReportPaginationDTO, so the row also carries whatever members that base declares.
 * Every property is a plain accessor over a field with no initialiser. Ids therefore start at 0,
 * strings at null and dates at DateTime.MinValue, and a value never set looks the same as a real 0
 * or MinValue.
 */
using System;

namespace TalraVia.DTO.ResourcePunch
{
    public class ResourcePunchReportDTO : Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO
    {
        /// <summary>
        /// IndentNumber and IndentDate mirror two of ResourcePunchTempDTO's fields, but this row
        /// has no indent id.
        /// </summary>
        private string indentnumber;
        private DateTime indentdate;
        private int resourcepunchid;
        private DateTime punchdatetime;
        private string resourcecode;
        private string resourcename;
        /// <summary>
        /// ServiceFromDate and ServiceToDate are set separately, and nothing checks that From is
        /// not after To.
        /// </summary>
        private DateTime servicefromdate;
        private DateTime servicetodate;
        /// <summary>
        /// ResourceItemId, ItemCode and ItemName form their own group, separate from the resource's
        /// code and name above.
        /// </summary>
        private int resourceitemid;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Only the resource type's code and name are kept here; there is no resource type id,
        /// unlike ResourcePunchDTO.ResourceTypeId.
        /// </summary>
        private string resourcetypecode;
        private string resourcetypename;
        private int machineid;
        private string machinecode;
        private string machinename;
        private int employeeid;
        private string employeecode;
        private string employeename;
        private int allocationid;
        private string allocationname;
        private int taskid;
        private string tasknumber;
        private string taskdescription;
        private DateTime taskdate;

        public string IndentNumber
        {
            get
            {
                return this.indentnumber;
            }
            set
            {
                this.indentnumber = value;
            }
        }


        public DateTime IndentDate
        {
            get
            {
                return this.indentdate;
            }
            set
            {
                this.indentdate = value;
            }
        }


        public int ResourcePunchId
        {
            get
            {
                return this.resourcepunchid;
            }
            set
            {
                this.resourcepunchid = value;
            }
        }


        public DateTime PunchDateTime
        {
            get
            {
                return this.punchdatetime;
            }
            set
            {
                this.punchdatetime = value;
            }
        }


        public string ResourceCode
        {
            get
            {
                return this.resourcecode;
            }
            set
            {
                this.resourcecode = value;
            }
        }


        public string ResourceName
        {
            get
            {
                return this.resourcename;
            }
            set
            {
                this.resourcename = value;
            }
        }


        public DateTime ServiceFromDate
        {
            get
            {
                return this.servicefromdate;
            }
            set
            {
                this.servicefromdate = value;
            }
        }


        public DateTime ServiceToDate
        {
            get
            {
                return this.servicetodate;
            }
            set
            {
                this.servicetodate = value;
            }
        }


        public int ResourceItemId
        {
            get
            {
                return this.resourceitemid;
            }
            set
            {
                this.resourceitemid = value;
            }
        }


        public string ItemCode
        {
            get
            {
                return this.itemcode;
            }
            set
            {
                this.itemcode = value;
            }
        }


        public string ItemName
        {
            get
            {
                return this.itemname;
            }
            set
            {
                this.itemname = value;
            }
        }


        public string ResourceTypeCode
        {
            get
            {
                return this.resourcetypecode;
            }
            set
            {
                this.resourcetypecode = value;
            }
        }


        public string ResourceTypeName
        {
            get
            {
                return this.resourcetypename;
            }
            set
            {
                this.resourcetypename = value;
            }
        }


        public int MachineId
        {
            get
            {
                return this.machineid;
            }
            set
            {
                this.machineid = value;
            }
        }


        public string MachineCode
        {
            get
            {
                return this.machinecode;
            }
            set
            {
                this.machinecode = value;
            }
        }


        public string MachineName
        {
            get
            {
                return this.machinename;
            }
            set
            {
                this.machinename = value;
            }
        }


        /// <summary>
        /// EmployeeId, MachineId and AllocationId here are plain ints that default to 0. A -1
        /// copied in from a ResourcePunchDTO stays -1, so a row can show either 0 or -1 for an id
        /// that was never assigned.
        /// </summary>
        public int EmployeeId
        {
            get
            {
                return this.employeeid;
            }
            set
            {
                this.employeeid = value;
            }
        }


        public string EmployeeCode
        {
            get
            {
                return this.employeecode;
            }
            set
            {
                this.employeecode = value;
            }
        }


        public string EmployeeName
        {
            get
            {
                return this.employeename;
            }
            set
            {
                this.employeename = value;
            }
        }


        public int AllocationId
        {
            get
            {
                return this.allocationid;
            }
            set
            {
                this.allocationid = value;
            }
        }


        public string AllocationName
        {
            get
            {
                return this.allocationname;
            }
            set
            {
                this.allocationname = value;
            }
        }


        /// <summary>
        /// TaskId, TaskNumber and TaskDescription describe one task; none is filled from the
        /// others.
        /// </summary>
        public int TaskId
        {
            get
            {
                return this.taskid;
            }
            set
            {
                this.taskid = value;
            }
        }


        public string TaskNumber
        {
            get
            {
                return this.tasknumber;
            }
            set
            {
                this.tasknumber = value;
            }
        }


        public string TaskDescription
        {
            get
            {
                return this.taskdescription;
            }
            set
            {
                this.taskdescription = value;
            }
        }


        /// <summary>
        /// TaskDate is independent of PunchDateTime and IndentDate. The three can differ, and each
        /// reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime TaskDate
        {
            get
            {
                return this.taskdate;
            }
            set
            {
                this.taskdate = value;
            }
        }
    }
}
