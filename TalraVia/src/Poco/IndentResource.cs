/*
 * Records one resource assigned to an IndentDetail line. It holds the bill of resource, resource
 * type, machine, employee or general resource, the planned window, the calendar detail and the
 * planned quantity. Each property is a one-line virtual accessor over its field, with nothing
 * computed and no check that the start comes before the end. Unlike IndentDetail and
 * IndentMaterial, the class carries no [Serializable] attribute.
 */
using System;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.PayrollDAL.Poco;

namespace TalraVia.Poco
{
    public class IndentResource
    {
        #region Declarations

        private int id;
        private IndentDetail indentdetail;
        /// <summary>
        /// A 32-bit serial number, while IndentDetail and IndentMaterial use Int16 for theirs.
        /// </summary>
        private int slno;

        // Bill of Resource
        private BillOfResource billofresource;

        // Resource Type
        private ResourceType resourcetype;

        //Machine
        private Machine machine;

        //Employee
        private Employee employee;

        // Planning
        private int planduration;
        /// <summary>
        /// Dates and times of day are held in separate fields. The dates read DateTime.MinValue and
        /// the times read 0 until set.
        /// </summary>
        private System.DateTime planstartdate;
        /// <summary>
        /// The fields are Int16 and the properties are typed short, which is the same type, so no
        /// conversion takes place.
        /// </summary>
        private Int16 planstarttime;
        private System.DateTime planenddate;
        private Int16 planendtime;

        //Resources
        private Resource resource;

        // Calendar Detail
        private CalendarDetail calendardetail;

        // quantities and time
        private double plannedquantity;
        /// <summary>
        /// Per-quantity value, kept apart from plannedquantity. Neither is derived from the other.
        /// </summary>
        private double perquantity;
        /// <summary>
        /// Byte code for the time unit, 0 on a new instance, with no enum behind it.
        /// </summary>
        private byte timeuom;
        private string remarks;
        #endregion

        #region Properties

        public virtual int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public virtual IndentDetail IndentDetail
        {
            get { return this.indentdetail; }
            set { this.indentdetail = value; }
        }

        public virtual int SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        public virtual BillOfResource BillofResource
        {
            get { return this.billofresource; }
            set { this.billofresource = value; }
        }

        public virtual ResourceType ResourceType
        {
            get { return this.resourcetype; }
            set { this.resourcetype = value; }
        }

        public virtual Machine Machine
        {
            get { return this.machine; }
            set { this.machine = value; }
        }

        public virtual Employee Employee
        {
            get { return this.employee; }
            set { this.employee = value; }
        }

        /// <summary>
        /// Stored separately from the start and end fields. It is not recomputed when those change.
        /// </summary>
        public virtual int PlanDuration
        {
            get { return this.planduration; }
            set { this.planduration = value; }
        }

        public virtual System.DateTime PlanStartDate
        {
            get { return this.planstartdate; }
            set { this.planstartdate = value; }
        }

        public virtual short PlanStartTime
        {
            get { return this.planstarttime; }
            set { this.planstarttime = value; }
        }

        public virtual System.DateTime PlanEndDate
        {
            get { return this.planenddate; }
            set { this.planenddate = value; }
        }

        public virtual short PlanEndTime
        {
            get { return this.planendtime; }
            set { this.planendtime = value; }
        }

        public virtual Resource Resource
        {
            get { return this.resource; }
            set { this.resource = value; }
        }

        public virtual CalendarDetail CalendarDetail
        {
            get { return this.calendardetail; }
            set { this.calendardetail = value; }
        }

        public virtual double PlannedQuantity
        {
            get { return this.plannedquantity; }
            set { this.plannedquantity = value; }
        }

        /// <summary>
        /// Reads and writes perquantity. The property is spelled PERQuantity.
        /// </summary>
        public virtual double PERQuantity
        {
            get { return this.perquantity; }
            set { this.perquantity = value; }
        }

        public virtual byte TimeUOM
        {
            get { return this.timeuom; }
            set { this.timeuom = value; }
        }
        public virtual string Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
        #endregion
    }
}
