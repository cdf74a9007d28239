/*
 * Holds one row of an allocation-wise production detail report as plain get/set pairs over private
 * fields. There is no validation, computation or event, so each property returns exactly what was
 * last assigned. Unset strings stay null, numbers stay 0 and dates stay DateTime.MinValue, so a
 * consumer that prints or compares them sees those defaults rather than an error.
 */
using System;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Unlike the other report rows in the same namespace, it has no base type, so it carries only
    /// the members declared here.
    /// </summary>
    public class AllocationWiseProductionDetailReportDTO
    {
        private int allocationid;

        public int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }

        private string allocationname;

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }

        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private string bomcode;

        public string BOMCode
        {
            get { return bomcode; }
            set { bomcode = value; }
        }

        private string bomname;

        public string BOMName
        {
            get { return bomname; }
            set { bomname = value; }
        }

        private string processcode;

        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private string processname;

        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        private string employeecode;

        public string EmployeeCode
        {
            get { return employeecode; }
            set { employeecode = value; }
        }

        private string employeename;

        public string EmployeeName
        {
            get { return employeename; }
            set { employeename = value; }
        }

        private string productionnumber;

        public string ProductionNumber
        {
            get { return productionnumber; }
            set { productionnumber = value; }
        }

        private string indentnumber;

        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        /// <summary>
        /// StartDate and EndDate are full DateTime values while StartTime and EndTime are plain
        /// int, so the time is stored apart from the date, and nothing here ties the two together
        /// or checks that the end follows the start.
        /// </summary>
        private DateTime startdate;

        public DateTime StartDate
        {
            get { return startdate; }
            set { startdate = value; }
        }

        private DateTime enddate;

        public DateTime EndDate
        {
            get { return enddate; }
            set { enddate = value; }
        }

        private int starttime;

        public int StartTime
        {
            get { return starttime; }
            set { starttime = value; }
        }

        private int endtime;

        public int EndTime
        {
            get { return endtime; }
            set { endtime = value; }
        }

        /// <summary>
        /// Decimal, so fractional quantities and hours such as 1.25 keep their exact value;
        /// TotalHours is stored as assigned, not derived from the start and end members.
        /// </summary>
        private decimal resourcequantity;

        public decimal ResourceQuantity
        {
            get { return resourcequantity; }
            set { resourcequantity = value; }
        }

        private decimal totalhours;

        public decimal TotalHours
        {
            get { return totalhours; }
            set { totalhours = value; }
        }
    }
}
