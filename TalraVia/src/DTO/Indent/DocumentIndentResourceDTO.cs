/*
 * Holds one resource line of an indent, meaning a resource type plan for an indent detail row, as
 * plain get/set properties. The row can carry an employee and a machine side by side, plus a
 * general resource id, code and name. It also holds a planned window split into dates, short time
 * values and string forms of those times. No member converts between the numeric and string time
 * forms, so the code that fills the object must set both.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// There are no initializers: ids and durations start at 0, strings at null, and dates at
    /// DateTime.MinValue.
    /// </summary>
    public class DocumentIndentResourceDTO
    {
        private int indentresourceid;
        public int IndentResourceId
        {
            get { return indentresourceid; }
            set { indentresourceid = value; }
        }
        private int indentdetailid;
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        private int indentid;
        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
        /// <summary>
        /// A short serial number, limited to 32767.
        /// </summary>
        private short slno;
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// Links the row to a bill-of-resource entry by id only; nothing here loads or checks that
        /// entry.
        /// </summary>
        private int billofresourceid;
        public int BillOfResourceId
        {
            get { return billofresourceid; }
            set { billofresourceid = value; }
        }
        private int resourcetypeid;
        public int ResourceTypeId
        {
            get { return resourcetypeid; }
            set { resourcetypeid = value; }
        }
        private String resourcetypecode;
        public String ResourceTypeCode
        {
            get { return resourcetypecode; }
            set { resourcetypecode = value; }
        }
        private String resourcetypename;
        public String ResourceTypeName
        {
            get { return resourcetypename; }
            set { resourcetypename = value; }
        }
        /// <summary>
        /// A raw byte code for the resource nature, stored without an enum; the class stores both
        /// the employee fields and the machine fields below whatever this value is.
        /// </summary>
        private byte resourcenature;
        public byte ResourceNature
        {
            get { return resourcenature; }
            set { resourcenature = value; }
        }
        private int employeeid;
        public int EmployeeId
        {
            get { return employeeid; }
            set { employeeid = value; }
        }
        private String employeecode;
        public String EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }
        private String employeename;
        public String EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }
        private int machineid;
        public int MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }
        private String machinecode;
        public String MachineCode
        {
            get { return machinecode; }
            set { machinecode = value; }
        }
        private String machinename;
        public String MachineName
        {
            get { return machinename; }
            set { machinename = value; }
        }
        /// <summary>
        /// The planned duration is a bare int with no unit fixed by this class.
        /// </summary>
        private int planduration;
        public int PlanDuration
        {
            get { return planduration; }
            set { planduration = value; }
        }
        private String calplanduration;
        /// <summary>
        /// The plan start and end are each split into a DateTime date, a short time value and a
        /// String time text; for example, setting PlanStartTime leaves CalPlanStartTime unchanged.
        /// </summary>
        private DateTime planstartdate;
        public DateTime PlanStartDate
        {
            get { return planstartdate; }
            set { planstartdate = value; }
        }
        /// <summary>
        /// A short, so the stored time value must fit in -32768 to 32767.
        /// </summary>
        private short planstarttime;
        public short PlanStartTime
        {
            get { return planstarttime; }
            set { planstarttime = value; }
        }
        private String calplanstarttime;
        public String CalPlanStartTime
        {
            get { return calplanstarttime; }
            set { calplanstarttime = value; }
        }
        private DateTime planenddate;
        public DateTime PlanEndDate
        {
            get { return planenddate; }
            set { planenddate = value; }
        }
        private short planendtime;
        public short PlanEndTime
        {
            get { return planendtime; }
            set { planendtime = value; }
        }
        private String calplanendtime;
        public String CalPlanEndTime
        {
            get { return calplanendtime; }
            set { calplanendtime = value; }
        }
        /// <summary>
        /// A generic resource id, code and name, kept apart from the employee and machine pairs
        /// above.
        /// </summary>
        private int resourceid;
        public int ResourceId
        {
            get { return resourceid; }
            set { resourceid = value; }
        }
        private String resourcecode;
        public String ResourceCode
        {
            get { return resourcecode; }
            set { resourcecode = value; }
        }
        private String resourcename;
        public String ResourceName
        {
            get { return resourcename; }
            set { resourcename = value; }
        }
        /// <summary>
        /// Points to a calendar detail row by id; 0 when unset.
        /// </summary>
        private int calendardetailid;
        public int CalendarDetailId
        {
            get { return calendardetailid; }
            set { calendardetailid = value; }
        }
    }
}
