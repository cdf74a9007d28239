/*
 * Carries one flattened row of an indent resource report: indent number and detail, resource type,
 * process, employee, machine, allocation, generic resource and item, with the planned window and
 * the detail's planned quantity. Properties are plain pass-throughs over private fields, and
 * nothing is computed or validated here.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// This class has no base class and no constructor, so starting values come only from the field
    /// initializers.
    /// </summary>
    public class IndentResourceReportDTO
    {
        private int indentresourceid;
        private string indentnumber;
        /// <summary>
        /// Detail, process, employee, machine, allocation, resource and item ids start at -1.
        /// ResourceTypeId and IndentResourceId start at 0, unlike IndentResourceDTO, where the
        /// resource type id also starts at -1.
        /// </summary>
        private int indentdetailid = -1;
        private int indentresourceslno;
        private int resourcetypeid;
        private string resourcetypecode;
        private string resourcetypename;
        private int processid = -1;
        private string processcode;
        private string processname;
        private int employeeid = -1;
        private string employeecode;
        private string employeename;
        private int machineid = -1;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// Duration is Int16 here but int in IndentResourceDTO. Copying from that class needs a
        /// narrowing cast, and a duration above 32767 does not fit.
        /// </summary>
        private Int16  indentresourceplanduration;
        private DateTime indentresourceplanstartdate;
        private Int16 indentresourceplanstarttime;
        private DateTime indentresourceplanenddate;
        private Int16 indentresourceplanendtime;
        /// <summary>
        /// The planned quantity is a double and belongs to the indent detail, not to this resource
        /// row.
        /// </summary>
        private double indentdetailplannedquantity;
        private int allocationid = -1;
        private string allocationname;
        private int resourceid = -1;
        private string resourcecode;
        private string resourcename;

        /// <summary>
        /// Item fields are declared last but exposed mid-list; declaration order has no effect on
        /// behaviour.
        /// </summary>
        private int itemid = -1;
        private string itemcode;
        private string itemname;

        public int IndentResourceId { get => indentresourceid; set => indentresourceid = value; }
        public int IndentDetailId { get => indentdetailid; set => indentdetailid = value; }
        public int IndentResourceSlNo { get => indentresourceslno; set => indentresourceslno = value; }
        public int ResourceTypeId { get => resourcetypeid; set => resourcetypeid = value; }
        public string ResourceTypeCode { get => resourcetypecode; set => resourcetypecode = value; }
        public string ResourceTypeName { get => resourcetypename; set => resourcetypename = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int EmployeeId { get => employeeid; set => employeeid = value; }
        public string EmployeeCode { get => employeecode; set => employeecode = value; }
        public string EmployeeName { get => employeename; set => employeename = value; }
        public int MachineId { get => machineid; set => machineid = value; }
        public string MachineCode { get => machinecode; set => machinecode = value; }
        public string MachineName { get => machinename; set => machinename = value; }
        public int ProcessId { get => processid; set => processid = value; }
        public string ProcessCode { get => processcode; set => processcode = value; }
        public string ProcessName { get => processname; set => processname = value; }
        public Int16 IndentResourcePlanDuration { get => indentresourceplanduration; set => indentresourceplanduration = value; }
        public DateTime IndentResourcePlanStartDate { get => indentresourceplanstartdate; set => indentresourceplanstartdate = value; }
        public Int16 IndentResourcePlanStartTime { get => indentresourceplanstarttime; set => indentresourceplanstarttime = value; }
        public DateTime IndentResourcePlanEndDate { get => indentresourceplanenddate; set => indentresourceplanenddate = value; }
        public Int16 IndentResourcePlanEndTime { get => indentresourceplanendtime; set => indentresourceplanendtime = value; }
        public double IndentDetailPlannedQuantity { get => indentdetailplannedquantity; set => indentdetailplannedquantity = value; }
        /// <summary>
        /// IndentNumber is the only virtual property, so a derived class can override how it is
        /// read and stored. All other properties cannot be overridden.
        /// </summary>
        public virtual string IndentNumber { get => indentnumber; set => indentnumber = value; }
        /// <summary>
        /// The allocation id defaults to -1 and the allocation name to null until set.
        /// </summary>
        public int AllocationId { get => allocationid; set => allocationid = value; }
        public string AllocationName { get => allocationname; set => allocationname = value; }
        public int ResourceId { get => resourceid; set => resourceid = value; }
        public string ResourceCode { get => resourcecode; set => resourcecode = value; }
        public string ResourceName { get => resourcename; set => resourcename = value; }

    }
    
}
