/*
 * Holds one resource line of an indent for reporting: the resource type, machine, employee and
 * resource it refers to, and its planned duration, start and end. Every member is a virtual
 * property over a private field, and no related values are converted into one another.
 */
namespace TalraVia.Poco.Reporting
{
    using System;
    using Evrenia.CostingDAL.Poco.Reporting;
    using Evrenia.PayrollDAL.Poco.Reporting;

    public class IndentResourceReport
    {
        #region Private Variables
        int id;
        int slno;
        /// <summary>
        /// Resource type, machine, employee and resource are separate references. Any mix of them
        /// may be null, and this class requires none of them.
        /// </summary>
        ResourceTypeReport resourcetype;
        MachineReport machine;
        EmployeeReport employee;
        int planduration;
        /// <summary>
        /// Dates and times are split: the DateTime fields and the short time fields are set
        /// separately, and an unset DateTime stays at DateTime.MinValue.
        /// </summary>
        DateTime planstartdate;
        short planstarttime;
        DateTime planenddate;
        short planendtime;
        ResourceReport resource;
        /// <summary>
        /// The string forms of start and end time are stored beside the short values and are not
        /// derived from them, so a caller that reads both must assign both.
        /// </summary>
        string plancalcstarttime;
        string plancalcendtime;
        #endregion

        #region Public Variables
        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual int SlNo
        {
            get { return slno; }
            set { this.slno = value; }
        }
        public virtual ResourceTypeReport ResourceType
        {
            get { return resourcetype; }
            set { this.resourcetype = value; }
        }
        public virtual MachineReport Machine
        {
            get { return machine; }
            set { this.machine = value; }
        }
        public virtual EmployeeReport Employee
        {
            get { return employee; }
            set { this.employee = value; }
        }
        public virtual int PlanDuration
        {
            get { return planduration; }
            set { this.planduration = value; }
        }
        public virtual DateTime PlanStartDate
        {
            get { return planstartdate; }
            set { this.planstartdate = value; }
        }
        public virtual short PlanStartTime
        {
            get { return planstarttime; }
            set { this.planstarttime = value; }
        }
        public virtual DateTime PlanEndDate
        {
            get { return planenddate; }
            set { this.planenddate = value; }
        }
        public virtual short PlanEndTime
        {
            get { return planendtime; }
            set { this.planendtime = value; }
        }
        public virtual ResourceReport Resource
        {
            get { return resource; }
            set { this.resource = value; }
        }
        public virtual string PlanCalcStartTime
        {
            get { return plancalcstarttime; }
            set { this.plancalcstarttime = value; }
        }
        public virtual string PlanCalcEndTime
        {
            get { return plancalcendtime; }
            set { this.plancalcendtime = value; }
        }
        #endregion
    }
}
