/*
 * Carries one day of a working calendar along with its calendar's id, code and name, so each day
 * row can be shown on its own. Every member is a plain get/set over a private field, with no
 * checks or derived values.
 */
using System;

namespace Evrenia.AdminDAL.DTO.Calendar
{
    /// <summary>
    /// One day of a working calendar: its date, weekday, kind (working day, holiday, ...) and remarks.
    /// </summary>
    public class CalendarDetailDTO
    {
        #region Private Variables

        private int calendardetailid;
        private int calendarid;
        private string calendarcode;
        private string calendarname;
        private int calendardetailslno;
        private DateTime calendardetaildate;
        /// <summary>
        /// The weekday is stored as text beside the date; nothing here keeps the two in step.
        /// </summary>
        private string calendardetailday;
        private byte calendardetailtype;
        private string calendardetailparticulars;
        #endregion

        #region Public Properties

        public int CalendarDetailId { get { return calendardetailid; } set { calendardetailid = value; } }
        public int CalendarId { get { return calendarid; } set { calendarid = value; } }
        public string CalendarCode { get { return calendarcode; } set { calendarcode = value; } }
        public string CalendarName { get { return calendarname; } set { calendarname = value; } }
        public int CalendarDetailSlNo { get { return calendardetailslno; } set { calendardetailslno = value; } }
        /// <summary>
        /// A DateTime, so any time part the source gives is kept; matching days needs .Date, as the
        /// lock check does.
        /// </summary>
        public DateTime CalendarDetailDate { get { return calendardetaildate; } set { calendardetaildate = value; } }
        public string CalendarDetailDay { get { return calendardetailday; } set { calendardetailday = value; } }
        public byte CalendarDetailType { get { return calendardetailtype; } set { calendardetailtype = value; } }
        public string CalendarDetailParticulars { get { return calendardetailparticulars; } set { calendardetailparticulars = value; } }
        #endregion
    }
}
