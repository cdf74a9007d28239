/*
 * Holds one routing step's scheduling values for a process and item: identifiers, start and end
 * dates and times, setup and required time, available and cumulative minutes, and a per-day detail
 * row. Every property is a plain get/set over a private field with no checks and no derived
 * values, so the class carries only what the caller assigns. Unset DateTime members stay at
 * DateTime.MinValue, numbers at zero and strings at null.
 */
using System;

namespace TalraVia.DTO.Routing
{
    public class AutoRoutingDTO
    {
        private int processid;
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private string processname;
        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        /// <summary>
        /// StartDate, StartTime and StartDateTime are three separate fields, and setting one never
        /// updates the others. Code that fills StartDateTime has to combine the date and time
        /// itself, and readers must know which of the three was filled.
        /// </summary>
        private DateTime startdate;
        public DateTime StartDate
        {
            get { return startdate; }
            set { startdate = value; }
        }

        private DateTime starttime;
        public DateTime StartTime
        {
            get { return starttime; }
            set { starttime = value; }
        }

        /// <summary>
        /// The end values follow the same pattern: EndDate, EndTime and EndDateTime are stored
        /// apart and are not kept in step.
        /// </summary>
        private DateTime enddate;
        public DateTime EndDate
        {
            get { return enddate; }
            set { enddate = value; }
        }

        private DateTime endtime;
        public DateTime EndTime
        {
            get { return endtime; }
            set { endtime = value; }
        }

        /// <summary>
        /// SetupTime is a double while RequiredTime, AvailableMinutes and CumulativeMinutes are
        /// decimal, so arithmetic that mixes them needs an explicit conversion, for example
        /// (decimal)SetupTime.
        /// </summary>
        private double setuptime;
        public double SetupTime
        {
            get { return setuptime; }
            set { setuptime = value; }
        }

        /// <summary>
        /// LeadUOM is a byte, so it holds only 0 through 255.
        /// </summary>
        private byte leaduom;
        public byte LeadUOM
        {
            get { return leaduom; }
            set { leaduom = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private int workcenterid;
        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        private int resourcetypeid;
        public int ResourceTypeId
        {
            get { return resourcetypeid; }
            set { resourcetypeid = value; }
        }

        private int routingdetailid;
        public int RoutingDetailId
        {
            get { return routingdetailid; }
            set { routingdetailid = value; }
        }

        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private int routingid;
        public int RoutingId
        {
            get { return routingid; }
            set { routingid = value; }
        }

        private decimal requiredtime;
        public decimal RequiredTime
        {
            get { return requiredtime; }
            set { requiredtime = value; }
        }

        private DateTime startdatetime;
        public DateTime StartDateTime
        {
            get { return startdatetime; }
            set { startdatetime = value; }
        }

        private DateTime enddatetime;
        public DateTime EndDateTime
        {
            get { return enddatetime; }
            set { enddatetime = value; }
        }

        private decimal availableminutes;
        public decimal AvailableMinutes
        {
            get { return availableminutes; }
            set { availableminutes = value; }
        }

        private string detailday;
        public string DetailDay
        {
            get { return detailday; }
            set { detailday = value; }
        }

        private int detailtype;
        public int DetailType
        {
            get { return detailtype; }
            set { detailtype = value; }
        }

        private string particulars;
        public string Particulars
        {
            get { return particulars; }
            set { particulars = value; }
        }

        private decimal dayquantity;
        public decimal DayQuantity
        {
            get { return dayquantity; }
            set { dayquantity = value; }
        }

        /// <summary>
        /// Nothing here computes CumulativeMinutes from AvailableMinutes or RequiredTime; any
        /// running total must be assigned by the caller.
        /// </summary>
        private decimal cumulativeminutes;
        public decimal CumulativeMinutes
        {
            get { return cumulativeminutes; }
            set { cumulativeminutes = value; }
        }
    }
}
