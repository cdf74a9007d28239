/*
 * Holds one schedule row for a document detail. It carries a party and branch, a scheduled date
 * and quantity, the good, rejected, rework and other quantities against it, remarks, and a week, a
 * month and a second date. Each member is a field behind a pass-through property, and the
 * quantities are never summed or compared with the scheduled quantity here. Only PartyId and
 * PartyBranchId have initializers, set to -1, while every other value type starts at 0.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMDocumentScheduleDTO
    {
        private int mmscheduleid;
        public int MMScheduleId
        {
            get { return mmscheduleid; }
            set { mmscheduleid = value; }
        }

        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private Int16 mmscheduleslno;
        public Int16 MMScheduleSlNo
        {
            get { return mmscheduleslno; }
            set { mmscheduleslno = value; }
        }

        /// <summary>
        /// The -1 initializer runs before any constructor body or object initializer, so a new
        /// instance reads -1 until PartyId is assigned. Any test that treats -1 as no party set
        /// depends on this line, because the default would otherwise be 0.
        /// </summary>
        private int partyid = -1;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private int partybranchid = -1;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private string partybranchcode;
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        private string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        private string partybranchshortname;
        public string PartyBranchShortName
        {
            get { return partybranchshortname; }
            set { partybranchshortname = value; }
        }

        /// <summary>
        /// MMScheduleScheduleDate and MMScheduleDate are separate DateTime fields, each starting at
        /// DateTime.MinValue, and setting one does not change the other.
        /// </summary>
        private DateTime mmschedulescheduledate;
        public DateTime MMScheduleScheduleDate
        {
            get { return mmschedulescheduledate; }
            set { mmschedulescheduledate = value; }
        }

        /// <summary>
        /// The quantities are double, so good 0.1 plus rejected 0.2 sums to 0.30000000000000004,
        /// which is not equal to a scheduled 0.3 under ==.
        /// </summary>
        private double mmscheduleschedulequantity;
        public double MMScheduleScheduleQuantity
        {
            get { return mmscheduleschedulequantity; }
            set { mmscheduleschedulequantity = value; }
        }

        private double mmschedulegoodquantity;
        public double MMScheduleGoodQuantity
        {
            get { return mmschedulegoodquantity; }
            set { mmschedulegoodquantity = value; }
        }

        private double mmschedulerejectedquantity;
        public double MMScheduleRejectedQuantity
        {
            get { return mmschedulerejectedquantity; }
            set { mmschedulerejectedquantity = value; }
        }

        private double mmschedulereworkquantity;
        public double MMScheduleReworkQuantity
        {
            get { return mmschedulereworkquantity; }
            set { mmschedulereworkquantity = value; }
        }

        private double mmscheduleotherquantity;
        public double MMScheduleOtherQuantity
        {
            get { return mmscheduleotherquantity; }
            set { mmscheduleotherquantity = value; }
        }

        private string mmscheduleremarks;
        public string MMScheduleRemarks
        {
            get { return mmscheduleremarks; }
            set { mmscheduleremarks = value; }
        }

        /// <summary>
        /// Week is an int and Month a string, stored with no range or format check and never
        /// derived from either date.
        /// </summary>
        private int week;
        public int Week
        {
            get { return week; }
            set { week = value; }
        }

        private string month;
        public string Month
        {
            get { return month; }
            set { month = value; }
        }

        private DateTime mmscheduledate;
        public DateTime MMScheduleDate
        {
            get { return mmscheduledate; }
            set { mmscheduledate = value; }
        }
    }
}
